/*
 * Maps rows of the SQLite articulos table to E_Articulo objects and back, and adjusts stock after
 * a sale. Every method opens its own connection from D_GeneralBD.CreateConnectionLite, runs one
 * command, and disposes the connection, command and reader through nested using blocks. No state
 * is kept between calls, so the methods can be called in any order. The Get methods differ only in
 * their filter and in which columns they copy, and each returns an E_Articulos that is empty when
 * nothing matches. Values are bound as named parameters, except in GetOne's no-list branch and in
 * ActualizarStock, which paste the id into the SQL text; ActualizarStock also runs its statements
 * through D_Manager.SQLExecuteLite instead.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.SQLite;
namespace Kiosco.Datos
{
    public class D_Articulos
    {
        private D_GeneralBD.TipoProveedorDatos mOperacion = D_GeneralBD.TipoProveedorDatos.Lite; 
        /// <summary>
        /// Reads the whole articulos table. Only Nombre and Precio are filled, and every other
        /// property keeps its default.
        /// </summary>
        public E_Articulos GetAll()
        {
            // The connection is closed when this using block ends, and that includes the return
            // made from inside the reader block further down.
            using (SQLiteConnection SqlConn = D_GeneralBD.CreateConnectionLite())
            {
                SqlConn.Open();
                using (SQLiteCommand SqlCmd = new SQLiteCommand())
                {
                    SqlCmd.Connection = SqlConn;
                    // SELECT * is read by column name below, so the table's column order does not
                    // matter, but renaming the Nombre or Precio column would break the read.
                    SqlCmd.CommandText = "SELECT * FROM articulos";
                    // The collection is created before reading, so an empty table returns an empty
                    // collection rather than null.
                    E_Articulos Articulos = new E_Articulos();
                    using (SQLiteDataReader SqlDr = SqlCmd.ExecuteReader())
                    {
                        while (SqlDr.Read())
                        {
                            E_Articulo Articulo = new E_Articulo();
                            Articulo.Nombre = Convert.ToString(SqlDr["Nombre"]);
                            Articulo.Precio = Convert.ToDouble(SqlDr["Precio"]);
                            Articulos.Add(Articulo);
                        }
                        return Articulos;
                    }
                }
            }
        }

        /// <summary>
        /// Returns at most one article with every mapped column filled, Activo included. LIMIT 1
        /// has no ORDER BY, so SQLite decides which row comes back, and callers cannot count on a
        /// particular article; an empty table gives an empty collection.
        /// </summary>
        public E_Articulos GetFirst()
        {
            using (SQLiteConnection SqlConn = D_GeneralBD.CreateConnectionLite())
            {
                SqlConn.Open();
                using (SQLiteCommand SqlCmd = new SQLiteCommand())
                {
                    SqlCmd.Connection = SqlConn;
                    SqlCmd.CommandText = "SELECT * FROM articulos limit 1";
                    E_Articulos Articulos = new E_Articulos();
                    using (SQLiteDataReader SqlDr = SqlCmd.ExecuteReader())
                    {
                        while (SqlDr.Read())
                        {
                            E_Articulo Articulo = new E_Articulo();
                            Articulo.Nombre = Convert.ToString(SqlDr["Nombre"]);
                            Articulo.Codigo = Convert.ToString(SqlDr["Codigo"]);
                            Articulo.CodigoBarra = Convert.ToString(SqlDr["CodigoBarra"]);
                            Articulo.Id = Convert.ToInt32(SqlDr["Id"]);
                            // Activo is read as an integer, not a bool, unlike Iva and SePesa.
                            Articulo.Activo = Convert.ToInt32(SqlDr["Activo"]);
                            Articulo.Costo= Convert.ToDouble(SqlDr["Costo"]);
                            // When the column holds a number, Convert.ToBoolean gives true for any
                            // nonzero value and false for 0.
                            Articulo.Iva = Convert.ToBoolean(SqlDr["Iva"]);
                            Articulo.Precio = Convert.ToDouble(SqlDr["Precio"]);
                            Articulo.ProveedorId = Convert.ToInt32(SqlDr["ProveedorId"]);
                            Articulo.RubroId = Convert.ToInt32(SqlDr["RubroId"]);
                            // Each of these Int32 conversions throws on NULL and on values outside
                            // the Int32 range, so these columns need non-null integers that fit.
                            Articulo.Stock = Convert.ToInt32(SqlDr["Stock"]);
                            Articulo.StockMinimo = Convert.ToInt32(SqlDr["StockMinimo"]);
                            Articulo.StockPedido = Convert.ToInt32(SqlDr["StockPedido"]);
                            Articulo.UnidadesBulto = Convert.ToInt32(SqlDr["UnidadesBulto"]);
                            Articulo.PuntoPedido = Convert.ToInt32(SqlDr["PuntoPedido"]);
                            Articulo.SePesa = Convert.ToBoolean(SqlDr["SePesa"]);
                            Articulo.PrecioNeto = Convert.ToDouble(SqlDr["PrecioNeto"]);
                            Articulo.Utilidad = Convert.ToDouble(SqlDr["Utilidad"]);
                            Articulo.Recargo = Convert.ToDouble(SqlDr["Recargo"]);
                            Articulo.PjeIva = Convert.ToDouble(SqlDr["PjeIva"]);
                            Articulos.Add(Articulo);
                        }
                        return Articulos;
                    }
                }
            }
        }
        /// <summary>
        /// Reads an article by id. With ListaPrecioId 0 it reads the row straight from articulos
        /// whatever its activo value. With any other value it reads only an active article and
        /// joins its entry in that price list. Activo is not read in either branch, so it keeps the
        /// E_Articulo default.
        /// </summary>
        public E_Articulos GetOne(decimal id, int ListaPrecioId)
        {
            using (SQLiteConnection SqlConn = D_GeneralBD.CreateConnectionLite())
            {
                SqlConn.Open();
                using (SQLiteCommand SqlCmd = new SQLiteCommand())
                {
                    SqlCmd.Connection = SqlConn;
                    // In this branch the id is appended to the SQL text, so the parameters added
                    // below are not referenced by it; they are still added for both branches.
                    if (ListaPrecioId == 0)
                        SqlCmd.CommandText = "Select * from articulos where id=" + id;
                    else
                        SqlCmd.CommandText = @"SELECT a.codigo,sepesa,puntopedido,Unidadesbulto,stockpedido,stockminimo,stock,precioneto,utilidad,
                        rubroid,a.id, a.Nombre, a.CodigoBarra, a.Precio, a.Iva AS Iva, a.Costo, a.proveedorId,a.pjeiva,
                        a.Precio * case when lpa.ArticuloId is null then 1 else lpa.FactorPrecio end as PrecioLista,
                        case when lpa.ArticuloId is null then 0 else lpa.FactorPrecio end as FactorPrecio,
                        case when lp.Id is null then 0 else lp.DescuentoVisible end as PjeDtoVisible,a.recargo
                        FROM Articulos a LEFT OUTER JOIN
                        ListasPreciosArticulos lpa ON a.id = lpa.ArticuloId AND lpa.ListaPreciosId = @intListaPrecios 
                        LEFT OUTER JOIN   ListasPrecios lp ON lpa.ListaPreciosId = lp.Id   where a.activo= 1 and a.ID=@id";
                    // In the list branch the left joins keep the article even when
                    // ListasPreciosArticulos has no row for it in this list; then PrecioLista
                    // equals Precio, and FactorPrecio and PjeDtoVisible are 0. With a row, for
                    // example Precio 100 and FactorPrecio 1.2, PrecioLista is 120 and
                    // PjeDtoVisible is that list's DescuentoVisible.
                    SqlCmd.Parameters.Add("@id", DbType.Int32).Value = id;
                    // The list id appears only in the join condition, so a list with no entry for
                    // the article never filters it out; only activo and id do.
                    SqlCmd.Parameters.Add("@intListaPrecios", DbType.Int32).Value = ListaPrecioId;
                    E_Articulos Articulos = new E_Articulos();
                    using (SQLiteDataReader SqlDr = SqlCmd.ExecuteReader())
                    {
                        // Only the article's own columns are copied. The computed list columns are
                        // selected by the query but not mapped here, so callers get Precio, not
                        // PrecioLista.
                        while (SqlDr.Read())
                        {
                            E_Articulo Articulo = new E_Articulo();
                            Articulo.Nombre = Convert.ToString(SqlDr["Nombre"]);
                            Articulo.CodigoBarra = Convert.ToString(SqlDr["CodigoBarra"]);
                            Articulo.Id = Convert.ToInt32(SqlDr["Id"]);

                            Articulo.Codigo = Convert.ToString(SqlDr["Codigo"]);
                            Articulo.Costo = Convert.ToDouble(SqlDr["Costo"]);
                            Articulo.Iva = Convert.ToBoolean(SqlDr["Iva"]);
                            Articulo.Precio = Convert.ToDouble(SqlDr["Precio"]);
                            Articulo.ProveedorId = Convert.ToInt32(SqlDr["ProveedorId"]);
                            Articulo.RubroId = Convert.ToInt32(SqlDr["RubroId"]);
                            Articulo.Stock = Convert.ToInt32(SqlDr["Stock"]); 
                            Articulo.StockMinimo = Convert.ToInt32(SqlDr["StockMinimo"]);
                            Articulo.StockPedido = Convert.ToInt32(SqlDr["StockPedido"]);
                            Articulo.UnidadesBulto = Convert.ToInt32(SqlDr["UnidadesBulto"]);
                            Articulo.PuntoPedido = Convert.ToInt32(SqlDr["PuntoPedido"]);
                            Articulo.SePesa = Convert.ToBoolean(SqlDr["SePesa"]);
                            Articulo.PrecioNeto = Convert.ToDouble(SqlDr["PrecioNeto"]);
                            Articulo.Utilidad = Convert.ToDouble(SqlDr["Utilidad"]);
                            Articulo.Recargo = Convert.ToDouble(SqlDr["Recargo"]);
                            Articulo.PjeIva = Convert.ToDouble(SqlDr["PjeIva"]);
                            Articulos.Add(Articulo);
                        }
                        return Articulos;
                    }
                }
            }
        }

        /// <summary>
        /// Filters on the bulk code (dun). It does not filter on activo, so inactive articles are
        /// returned too.
        /// </summary>
        public E_Articulos GetOnebyDun(decimal id)
        {
            using (SQLiteConnection SqlConn = D_GeneralBD.CreateConnectionLite())
            {
                SqlConn.Open();
                using (SQLiteCommand SqlCmd = new SQLiteCommand())
                {
                    SqlCmd.Connection = SqlConn;
                    SqlCmd.CommandText = "SELECT * FROM articulos where dun=@id";
                    SqlCmd.Parameters.Add("@id", DbType.Int32).Value = id;
                    E_Articulos Articulos = new E_Articulos();
                    using (SQLiteDataReader SqlDr = SqlCmd.ExecuteReader())
                    {
                        while (SqlDr.Read())
                        {
                            E_Articulo Articulo = new E_Articulo();
                            Articulo.Nombre = Convert.ToString(SqlDr["Nombre"]);
                            Articulo.Codigo = Convert.ToString(SqlDr["Codigo"]);
                            Articulo.CodigoBarra = Convert.ToString(SqlDr["CodigoBarra"]);
                            Articulo.Id = Convert.ToInt32(SqlDr["Id"]);
                            // Unlike GetOne and GetOnebyEan, Activo is read from the row here, so
                            // callers can tell an inactive match apart.
                            Articulo.Activo = Convert.ToInt32(SqlDr["Activo"]);
                            Articulo.Costo = Convert.ToDouble(SqlDr["Costo"]);
                            Articulo.Iva = Convert.ToBoolean(SqlDr["Iva"]);
                            Articulo.Precio = Convert.ToDouble(SqlDr["Precio"]);
                            Articulo.ProveedorId = Convert.ToInt32(SqlDr["ProveedorId"]);
                            Articulo.RubroId = Convert.ToInt32(SqlDr["RubroId"]);
                            Articulo.Stock = Convert.ToInt32(SqlDr["Stock"]);
                            Articulo.StockMinimo = Convert.ToInt32(SqlDr["StockMinimo"]);
                            Articulo.StockPedido = Convert.ToInt32(SqlDr["StockPedido"]);
                            Articulo.UnidadesBulto = Convert.ToInt32(SqlDr["UnidadesBulto"]);
                            Articulo.PuntoPedido = Convert.ToInt32(SqlDr["PuntoPedido"]);
                            Articulo.SePesa = Convert.ToBoolean(SqlDr["SePesa"]);
                            Articulo.PrecioNeto = Convert.ToDouble(SqlDr["PrecioNeto"]);
                            Articulo.Utilidad = Convert.ToDouble(SqlDr["Utilidad"]);
                            Articulo.Recargo = Convert.ToDouble(SqlDr["Recargo"]);
                            Articulo.PjeIva = Convert.ToDouble(SqlDr["PjeIva"]);
                            // Several articles sharing a dun all end up in the collection, in the
                            // order SQLite returns them.
                            Articulos.Add(Articulo);
                        }
                        return Articulos;
                    }
                }
            }
        }
        /// <summary>
        /// Returns active articles whose codigobarra equals the given text. An inactive article
        /// with that barcode gives an empty collection.
        /// </summary>
        public E_Articulos GetOnebyEan(string id)
        {
            using (SQLiteConnection SqlConn = D_GeneralBD.CreateConnectionLite())
            {
                SqlConn.Open();
                using (SQLiteCommand SqlCmd = new SQLiteCommand())
                {
                    SqlCmd.Connection = SqlConn;
                    // The join to ListasPreciosArticulos has no list condition. An article that
                    // appears in two price lists yields two rows and is added twice. One with no
                    // list entry yields a single row, with FactorPrecio 0 and PrecioLista equal to
                    // Precio.
                    SqlCmd.CommandText = "SELECT codigo,sepesa,puntopedido,Unidadesbulto,stockpedido,stockminimo,stock,precioneto,utilidad,\r\n                        rubroid,a.id, a.Nombre, a.CodigoBarra, a.Precio, a.Iva AS Iva, a.Costo, a.proveedorId,a.pjeiva,\r\n                        a.Precio * case when lpa.ArticuloId is null then 1 else lpa.FactorPrecio end as PrecioLista,\r\n                        case when lpa.ArticuloId is null then 0 else lpa.FactorPrecio end as FactorPrecio,\r\n                        case when lp.Id is null then 0 else lp.DescuentoVisible end as PjeDtoVisible,a.recargo\r\n                        FROM Articulos a LEFT OUTER JOIN\r\n                        ListasPreciosArticulos lpa ON a.id = lpa.ArticuloId \r\n                        LEFT OUTER JOIN   ListasPrecios lp ON lpa.ListaPreciosId = lp.Id   where a.activo= 1 and codigobarra=@id";
                    SqlCmd.Parameters.Add("@id", DbType.String).Value = id;
                    E_Articulos Articulos = new E_Articulos();
                    using (SQLiteDataReader SqlDr = SqlCmd.ExecuteReader())
                    {
                        while (SqlDr.Read())
                        {
                            E_Articulo Articulo = new E_Articulo();
                            Articulo.Nombre = Convert.ToString(SqlDr["Nombre"]);
                            Articulo.CodigoBarra = Convert.ToString(SqlDr["CodigoBarra"]);
                            Articulo.Codigo = Convert.ToString(SqlDr["Codigo"]);
                            // Id is converted with Convert.ToInt64 here, while the other readers
                            // use Convert.ToInt32.
                            Articulo.Id = Convert.ToInt64(SqlDr["Id"]);
                            // Activo is set to 1 without reading it, since the WHERE clause
                            // returns only rows with activo = 1.
                            Articulo.Activo = 1;
                            Articulo.Costo = Convert.ToDouble(SqlDr["Costo"]);
                            Articulo.Iva = Convert.ToBoolean(SqlDr["Iva"]);
                            Articulo.Precio = Convert.ToDouble(SqlDr["Precio"]);
                            Articulo.ProveedorId = Convert.ToInt32(SqlDr["ProveedorId"]);
                            Articulo.RubroId = Convert.ToInt32(SqlDr["RubroId"]);
                            Articulo.Stock = Convert.ToInt32(SqlDr["Stock"]);
                            Articulo.StockMinimo = Convert.ToInt32(SqlDr["StockMinimo"]);
                            Articulo.StockPedido = Convert.ToInt32(SqlDr["StockPedido"]);
                            Articulo.UnidadesBulto = Convert.ToInt32(SqlDr["UnidadesBulto"]);
                            Articulo.PuntoPedido = Convert.ToInt32(SqlDr["PuntoPedido"]);
                            Articulo.SePesa = Convert.ToBoolean(SqlDr["SePesa"]);
                            Articulo.PrecioNeto = Convert.ToDouble(SqlDr["PrecioNeto"]);
                            Articulo.Utilidad = Convert.ToDouble(SqlDr["Utilidad"]);
                            Articulo.Recargo = Convert.ToDouble(SqlDr["Recargo"]);
                            Articulo.PjeIva = Convert.ToDouble(SqlDr["PjeIva"]);
                            Articulos.Add(Articulo);
                        }
                        return Articulos;
                    }
                }
            }
        }
        /// <summary>
        /// Returns every article, active or not, whose nombre contains the given text anywhere.
        /// SQLite's LIKE ignores case for ASCII letters by default, so 'coca' matches 'Coca Cola'.
        /// A '%' or '_' in the input acts as a wildcard, and an empty string matches every article
        /// with a non-null name.
        /// </summary>
        public E_Articulos GetOnebyName(string id)
        {
            using (SQLiteConnection SqlConn = D_GeneralBD.CreateConnectionLite())
            {
                SqlConn.Open();
                using (SQLiteCommand SqlCmd = new SQLiteCommand())
                {
                    SqlCmd.Connection = SqlConn;
                    SqlCmd.CommandText = "SELECT * FROM articulos where nombre like '%' || @id || '%' ";
                    SqlCmd.Parameters.Add("@id", DbType.String).Value = id;
                    E_Articulos Articulos = new E_Articulos();
                    using (SQLiteDataReader SqlDr = SqlCmd.ExecuteReader())
                    {
                        while (SqlDr.Read())
                        {
                            E_Articulo Articulo = new E_Articulo();
                            Articulo.Nombre = Convert.ToString(SqlDr["Nombre"]);
                            Articulo.Codigo = Convert.ToString(SqlDr["Codigo"]);
                            Articulo.CodigoBarra = Convert.ToString(SqlDr["CodigoBarra"]);
                            Articulo.Id = Convert.ToInt32(SqlDr["Id"]);
                            Articulo.Activo = Convert.ToInt32(SqlDr["Activo"]);
                            Articulo.Costo = Convert.ToDouble(SqlDr["Costo"]);
                            Articulo.Iva = Convert.ToBoolean(SqlDr["Iva"]);
                            Articulo.Precio = Convert.ToDouble(SqlDr["Precio"]);
                            Articulo.ProveedorId = Convert.ToInt32(SqlDr["ProveedorId"]);
                            Articulo.RubroId = Convert.ToInt32(SqlDr["RubroId"]);
                            Articulo.Stock = Convert.ToInt32(SqlDr["Stock"]);
                            Articulo.StockMinimo = Convert.ToInt32(SqlDr["StockMinimo"]);
                            Articulo.StockPedido = Convert.ToInt32(SqlDr["StockPedido"]);
                            Articulo.UnidadesBulto = Convert.ToInt32(SqlDr["UnidadesBulto"]);
                            Articulo.PuntoPedido = Convert.ToInt32(SqlDr["PuntoPedido"]);
                            Articulo.SePesa = Convert.ToBoolean(SqlDr["SePesa"]);
                            Articulo.PrecioNeto = Convert.ToDouble(SqlDr["PrecioNeto"]);
                            Articulo.Utilidad = Convert.ToDouble(SqlDr["Utilidad"]);
                            Articulo.Recargo = Convert.ToDouble(SqlDr["Recargo"]);
                            Articulo.PjeIva = Convert.ToDouble(SqlDr["PjeIva"]);
                            Articulos.Add(Articulo);
                        }
                        return Articulos;
                    }
                }
            }
        }

        /// <summary>
        /// Inserts a new row from item and returns 1 once ExecuteNonQuery completes; failures
        /// surface as exceptions rather than as another return value. item.Id is not written, so
        /// the database assigns the row's id and item is not updated with it.
        /// </summary>
        public int Add(E_Articulo item)
        {
            string strSql = "";
            using (SQLiteConnection SqlConn = D_GeneralBD.CreateConnectionLite())
            {
                SqlConn.Open();
                using (SQLiteCommand SqlCmd = new SQLiteCommand())
                {
                    SqlCmd.Connection = SqlConn;
                    strSql = @"INSERT INTO Articulos (codigo,SePesa,CodigoBarra, Nombre, Precio,Costo,Activo,Iva,Proveedorid,RubroId,Stock,StockMinimo,StockPedido,UnidadesBulto,PuntoPedido,PrecioNeto,Utilidad,recargo,pjeiva)
                        VALUES (@codigo,@SePesa,@CodigoBarra, @Nombre, @Precio,@Costo,@Activo,@Iva,@Proveedorid,@RubroId,@Stock,@StockMinimo,@StockPedido,@UnidadesBulto,@PuntoPedido,@PrecioNeto,@Utilidad,@recargo,@PjeIva)";
                    SqlCmd.CommandText = strSql;
                    // Parameters are matched by name, so their order here need not follow the
                    // column list, but each placeholder in the SQL text needs a parameter of the
                    // same name. AddWithValue takes each parameter's type from the property's CLR
                    // type.
                    SqlCmd.Parameters.AddWithValue("@codigo", item.Codigo);
                    SqlCmd.Parameters.AddWithValue("@CodigoBarra", item.CodigoBarra);
                    SqlCmd.Parameters.AddWithValue("@Nombre", item.Nombre);
                    SqlCmd.Parameters.AddWithValue("@Precio", item.Precio);
                    SqlCmd.Parameters.AddWithValue("@Costo", item.Costo);
                    SqlCmd.Parameters.AddWithValue("@Activo", item.Activo);
                    SqlCmd.Parameters.AddWithValue("@Iva", item.Iva);
                    SqlCmd.Parameters.AddWithValue("@Proveedorid", item.ProveedorId);
                    SqlCmd.Parameters.AddWithValue("@RubroId", item.RubroId);
                    SqlCmd.Parameters.AddWithValue("@Stock", item.Stock);
                    SqlCmd.Parameters.AddWithValue("@StockMinimo", item.StockMinimo);
                    SqlCmd.Parameters.AddWithValue("@StockPedido", item.StockPedido);
                    SqlCmd.Parameters.AddWithValue("@UnidadesBulto", item.UnidadesBulto);
                    SqlCmd.Parameters.AddWithValue("@PuntoPedido", item.PuntoPedido);
                    SqlCmd.Parameters.AddWithValue("@SePesa", item.SePesa);
                    SqlCmd.Parameters.AddWithValue("@PjeIva", item.PjeIva);
                    
                    SqlCmd.Parameters.AddWithValue("@PrecioNeto", item.PrecioNeto);
                    SqlCmd.Parameters.AddWithValue("@Utilidad", item.Utilidad);
                    SqlCmd.Parameters.AddWithValue("@recargo", item.Recargo);

                    SqlCmd.ExecuteNonQuery();
                    return 1;
                }
            }
        }

        /// <summary>
        /// Overwrites every mapped column of the row whose id equals item.Id with the values in
        /// item, so item must be fully loaded first. An item taken from GetAll has only Nombre and
        /// Precio set, and saving it would write default values into the other columns. If no row
        /// has that id, nothing changes and no error is raised.
        /// </summary>
        public void Update(E_Articulo item)
        {
            string strSql = "";
            using (SQLiteConnection SqlConn = D_GeneralBD.CreateConnectionLite())
            {
                SqlConn.Open();
                using (SQLiteCommand SqlCmd = new SQLiteCommand())
                {
                    SqlCmd.Connection = SqlConn;
                    strSql = @"Update Articulos 
                    set CodigoBarra=@CodigoBarra, 
                    codigo=@codigo,
                    Nombre=@Nombre,Precio=@Precio,
                    Costo=@Costo,Activo=@Activo,                 
                    Iva=@Iva,Proveedorid=@Proveedorid,
                    RubroId=@RubroId,Stock=@Stock,
                    StockMinimo=@StockMinimo,StockPedido=@StockPedido,
                    UnidadesBulto=@UnidadesBulto,
                    SePesa=@SePesa,
                    PjeIva=@PjeIva,
                    recargo=@recargo,
                    PuntoPedido=@PuntoPedido,
                    precioneto=@PrecioNeto,
                    Utilidad=@Utilidad
                    where id=@Id";
                    SqlCmd.CommandText = strSql;
                    SqlCmd.Parameters.AddWithValue("@CodigoBarra", item.CodigoBarra);
                    SqlCmd.Parameters.AddWithValue("@codigo", item.Codigo);
                    SqlCmd.Parameters.AddWithValue("@Nombre", item.Nombre);
                    SqlCmd.Parameters.AddWithValue("@Precio", item.Precio);
                    // @Id only drives the WHERE clause; the id column itself is never changed.
                    SqlCmd.Parameters.AddWithValue("@Id", item.Id);
                    SqlCmd.Parameters.AddWithValue("@Costo", item.Costo);
                    SqlCmd.Parameters.AddWithValue("@Activo", item.Activo);
                    SqlCmd.Parameters.AddWithValue("@Iva", item.Iva);
                    SqlCmd.Parameters.AddWithValue("@Proveedorid", item.ProveedorId);
                    SqlCmd.Parameters.AddWithValue("@RubroId", item.RubroId);
                    SqlCmd.Parameters.AddWithValue("@Stock", item.Stock);
                    SqlCmd.Parameters.AddWithValue("@StockMinimo", item.StockMinimo);
                    SqlCmd.Parameters.AddWithValue("@StockPedido", item.StockPedido);
                    SqlCmd.Parameters.AddWithValue("@UnidadesBulto", item.UnidadesBulto);
                    SqlCmd.Parameters.AddWithValue("@PuntoPedido", item.PuntoPedido);
                    SqlCmd.Parameters.AddWithValue("@SePesa", item.SePesa);
                    SqlCmd.Parameters.AddWithValue("@PrecioNeto", item.PrecioNeto);
                    SqlCmd.Parameters.AddWithValue("@Utilidad", item.Utilidad);
                    SqlCmd.Parameters.AddWithValue("@recargo", item.Recargo);
                    SqlCmd.Parameters.AddWithValue("@PjeIva", item.PjeIva);
                    
                    SqlCmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Sets Stock to item.Stock as an absolute value, not an increment, and reads only Id and
        /// Stock from item. For example, an item with Stock 8 leaves the row at 8 whatever it held
        /// before.
        /// </summary>
        public void UpdateStock(E_Articulo item)
        {
            string strSql = "";
            using (SQLiteConnection SqlConn = D_GeneralBD.CreateConnectionLite())
            {
                SqlConn.Open();
                using (SQLiteCommand SqlCmd = new SQLiteCommand())
                {
                    SqlCmd.Connection = SqlConn;
                    strSql = @"Update Articulos 
                    set Stock=@Stock where id=@Id";
                    SqlCmd.CommandText = strSql;
                    SqlCmd.Parameters.AddWithValue("@Stock", item.Stock);
                    SqlCmd.Parameters.AddWithValue("@Id", item.Id);
                    SqlCmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Writes only the Precio column for item.Id. PrecioNeto, Utilidad and the other stored
        /// columns are left unchanged.
        /// </summary>
        public void UpdatePrecio(E_Articulo item)
        {
            string strSql = "";
            using (SQLiteConnection SqlConn = D_GeneralBD.CreateConnectionLite())
            {
                SqlConn.Open();
                using (SQLiteCommand SqlCmd = new SQLiteCommand())
                {
                    SqlCmd.Connection = SqlConn;
                    strSql = @"Update Articulos 
                    set Precio=@Precio where id=@Id";
                    SqlCmd.CommandText = strSql;
                    SqlCmd.Parameters.AddWithValue("@Precio", item.Precio);
                    SqlCmd.Parameters.AddWithValue("@Id", item.Id);
                    SqlCmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Writes only the Costo column for item.Id. Precio is not recomputed from it here.
        /// </summary>
        public void UpdateCosto(E_Articulo item)
        {
            string strSql = "";
            using (SQLiteConnection SqlConn = D_GeneralBD.CreateConnectionLite())
            {
                SqlConn.Open();
                using (SQLiteCommand SqlCmd = new SQLiteCommand())
                {
                    SqlCmd.Connection = SqlConn;
                    strSql = @"Update Articulos 
                    set Costo=@Costo where id=@Id";
                    SqlCmd.CommandText = strSql;
                    SqlCmd.Parameters.AddWithValue("@Costo", item.Costo);
                    SqlCmd.Parameters.AddWithValue("@Id", item.Id);
                    SqlCmd.ExecuteNonQuery();
                }
            }
        }



        /// <summary>
        /// Applies a sale's quantities to article stock when strOperacion is "V"; for any other
        /// operation no statement runs. dblId is the sale id and is pasted into each SQL statement.
        /// </summary>
        public bool ActualizarStock(double dblId, string Signo, string strOperacion, bool blnSinStock, int intStockActualizadoId)
        {
            string strSql;
            // Each statement below is run through this D_Manager's SQLExecuteLite, not through a
            // connection opened by this class.
            D_Manager mydata = new D_Manager();
            if (strOperacion == "V")
            {
                // Signo "-" multiplies every quantity by -1, so the sale is subtracted from stock.
                // Any other value, null included, leaves the factor at 1 and adds the quantities.
                string strSigno = Signo == "-" ? "-" : "";
                // The inner SELECT sums the sale's lines per article. For example, lines of 2 and
                // 3 units of one article with Signo "-" give -5, so Stock 10 becomes 5. The outer
                // IN limits the update to articles in the sale; for any other article the sum is
                // NULL, and Stock + NULL would set its stock to NULL.
                strSql =
                    "UPDATE Articulos SET Stock =STOCK+ (SELECT SUM(vr.cantidad* " + strSigno +
                    "1)  FROM VentasRenglones vr,VENTAS V  WHERE articulos.Id=Vr.ArticuloId and v.id=vr.ventaid and VR.VentaId = '" + dblId +
                    "') WHERE ARTICULOS.ID IN(SELECT A.ID  FROM VentasRenglones vr,articulos A,VENTAS V  WHERE articulos.Id=Vr.ArticuloId and v.id=vr.ventaid and VR.VentaId = '" + dblId +
                    "')";
                mydata.SQLExecuteLite(strSql);
            }
            // This branch runs after the update above, not in place of it. Take one article with 3
            // units sold, Signo "-" and blnSinStock true: the first statement takes Stock from 10
            // to 7, this one takes it from 7 to 4, and stockenduda rises by 3.
            if (blnSinStock && strOperacion == "V")
            {
                // quita de stock y envia a stock en duda
                strSql = @"update articulos as a set stock= stock- vr.cantidad, stockenduda= stockenduda+ vr.cantidad
                              from (select a.Id as ArticuloId, sum(vr.Cantidad) as Cantidad
                              from articulos a inner join ventasrenglones vr on a.id=vr.articuloid
                              where vr.cantidad <> 0 and vr.ventaid=" + dblId + " group by a.id) as vr where a.Id=vr.ArticuloId";
                // The grouped subquery skips zero-quantity lines and yields one row per article,
                // so each article is updated once even if it appears on several lines of the sale.
                mydata.SQLExecuteLite(strSql);

                // genera movimiento de stock interno STOCKENDUDA
                strSql = @"insert into stockmovimientosinternos (ArticuloId, Fecha, ArticuloEstadoId, Cantidad, StockOrigenId, StockDestinoId, FechaVencimiento)
                             select a.Id, date(), 7, vr.Cantidad, 1, 7, date() from articulos a inner join
                             (select vr.ArticuloId, sum(vr.Cantidad) as Cantidad, max(v.comprobantetipo) as Comprobantetipo, max(v.Id) as ComprobanteId
                             from ventas v inner join ventasrenglones vr on v.id=vr.ventaid where vr.cantidad<>0 and vr.ventaid= " + dblId + " group by vr.ArticuloId)  as vr on a.Id= vr.ArticuloId";
                // Inserts one movement per article in the sale with its summed quantity, and
                // date() as both Fecha and FechaVencimiento. Only the article id and the quantity
                // come from the sale; the other inserted values are fixed in the statement.
                mydata.SQLExecuteLite(strSql);
            }

            // Returns true on every path, including when strOperacion is not "V" and nothing ran.
            return true;
        }
         

        /// <summary>
        /// Deletes the row with the given id. ExecuteScalar yields no row for a DELETE and its
        /// result is discarded, so an id with no row changes nothing and raises no error.
        /// </summary>
        public void Delete(int id)
        {
            string strSql;
            using (SQLiteConnection SqlConn = D_GeneralBD.CreateConnectionLite())
            {
                SqlConn.Open();
                using (SQLiteCommand SqlCmd = new SQLiteCommand())
                {
                    SqlCmd.Connection = SqlConn;
                    strSql = @"delete from Articulos                     
                    where id=@Id";
                    SqlCmd.CommandText = strSql;
                    SqlCmd.Parameters.AddWithValue("@Id", id);
                    SqlCmd.ExecuteScalar();
                }
            }
        }


    }
}
