/*
 * Reads, inserts, updates and clears company rows in the SQLite Empresa table, and counts matching
 * rows in the cliente table. Each method opens its own connection through D_GeneralBD, runs its
 * SQL and disposes the connection and command before returning. No state is shared between calls
 * beyond the database itself. Reads build one E_Empresa per row by looking up each column by name
 * and collect them in an E_Empresas. Writes copy E_Empresa properties into named parameters.
 * Exceptions from connecting, converting or executing are not swallowed and reach the caller.
 */
using System;
using System.Linq;
using Kiosco.Datos;
using System.Data.SQLite;
using System.Xml.Serialization;

namespace Kiosco.Datos
{
    /// <summary>
    /// The instance holds only mOperacion, and every method opens and closes its own connection, so
    /// one instance can serve any sequence of calls in any order.
    /// </summary>
    public class D_Empresas
    {
        /// <summary>
        /// Set to the Lite provider kind when the instance is created; the methods below all work
        /// against SQLite connections.
        /// </summary>
        D_GeneralBD.TipoProveedorDatos mOperacion = D_GeneralBD.TipoProveedorDatos.Lite;
        #region "CRUD"
        /// <summary>
        /// Despite returning a collection, it reads every row of Empresa, not only the first,
        /// adding one E_Empresa per row in whatever order SQLite returns them, since no ORDER BY is
        /// given. An empty table yields an empty collection, so a caller that takes the first
        /// element must check the count.
        /// </summary>
        public E_Empresas GetFirst()
        {

            using (SQLiteConnection cn = D_GeneralBD.CreateConnectionLite2())
            {
                // The connection must be open before ExecuteReader. It is closed when the using
                // block ends, and that includes the return from inside the loop's block below.
                cn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand())
                {
                    cmd.Connection = cn;
                    // SELECT * works here because every value below is fetched by column name, not
                    // position; any extra columns in the table are ignored, but a missing one
                    // throws during mapping.
                    cmd.CommandText = "SELECT * FROM Empresa";
                    // Created before the reader runs, so a query with no rows still returns a
                    // non-null, empty collection.
                    E_Empresas oEmpresas = new E_Empresas();
                    using (SQLiteDataReader reader = cmd.ExecuteReader())
                    {
                        // One pass per row; if a lookup or conversion throws, the exception leaves
                        // the loop and the partly filled collection is never returned.
                        while (reader.Read())
                        {
                            E_Empresa oemp = new E_Empresa();
                            // Convert.ToString turns a NULL column (DBNull) into an empty string,
                            // so the text properties set this way are never null after mapping.
                            oemp.Id = Convert.ToString(reader["Id"]);
                            oemp.Cuit = Convert.ToString(reader["Cuit"]);
                            oemp.Direccion = Convert.ToString(reader["Direccion"]);
                            oemp.Email = Convert.ToString(reader["Email"]);
                            // Convert.ToDateTime keeps a DateTime as it is but parses a text value
                            // with the machine's current culture, so the day/month order depends
                            // on regional settings. A NULL here throws InvalidCastException.
                            oemp.FechaAlta = Convert.ToDateTime(reader["FechaAlta"]);
                            oemp.Localidad = Convert.ToString(reader["Localidad"]);
                            oemp.Provincia = Convert.ToString(reader["Provincia"]);
                            oemp.Telefono = Convert.ToString(reader["Telefono"]);
                            oemp.CodigoPostal = Convert.ToString(reader["CodigoPostal"]);
                            oemp.Fantasia = Convert.ToString(reader["Fantasia"]);
                            oemp.RazonSocial = Convert.ToString(reader["RazonSocial"]);
                            oemp.CondicionIva = Convert.ToInt32(reader["CondicionIva"]);
                            oemp.IngresosBrutos = Convert.ToString(reader["IngresosBrutos"]);
                            // The property names differ from the column names: FA, FB and FC take
                            // VentasA, ventasb and ventasc, and NCA, NCB and NCC take NC_A, NC_B
                            // and NC_C. Update writes the same columns back.
                            oemp.FA = Convert.ToInt32(reader["VentasA"]);
                            oemp.FB = Convert.ToInt32(reader["ventasb"]);
                            oemp.FC = Convert.ToInt32(reader["ventasc"]);
                            oemp.NCA = Convert.ToInt32(reader["NC_A"]);
                            oemp.NCB = Convert.ToInt32(reader["NC_B"]);
                            oemp.NCC = Convert.ToInt32(reader["NC_C"]);
                            oemp.Deposito = Convert.ToString(reader["Deposito"]);
                            oemp.TipoMenu = Convert.ToInt32(reader["TipoMenu"]);
                            // Dto1 is read as text and its comma is swapped for a point before
                            // parsing, so "12,5" becomes "12.5".
                            oemp.Dto1 = Convert.ToDouble(reader["Dto1"].ToString().Replace(",", "."), System.Globalization.CultureInfo.InvariantCulture);
                            oemp.Dto2 = Convert.ToDouble(reader["Dto2"]);
                            oemp.RentabilidadGral = Convert.ToDouble(reader["RentabilidadGral"]);
                            oemp.RentabilidadGral2 = Convert.ToDouble(reader["RentabilidadGral2"]);
                            oemp.IVA = Convert.ToDouble(reader["IVA"]);
                            oemp.MostrarPDto1 = Convert.ToInt32(reader["MostrarPDto1"]);
                            oemp.MostrarPDto2 = Convert.ToInt32(reader["MostrarPDto2"]);
                            oemp.MostrarDtoxMarca = Convert.ToInt32(reader["MostrarDtoxMarca"]);
                            oemp.MPPcIva = Convert.ToInt32(reader["MPPcIva"]);
                            oemp.MPPsIva = Convert.ToInt32(reader["MPPsIva"]);
                            oemp.MPcIva = Convert.ToInt32(reader["MPcIva"]);
                            oemp.MSPico = Convert.ToInt32(reader["MSPico"]);
                            oemp.MSMDP = Convert.ToInt32(reader["MSMDP"]);
                            oemp.MPP = Convert.ToInt32(reader["MPP"]);
                            oemp.MPMDP = Convert.ToInt32(reader["MPMDP"]);
                            oemp.EnviarPedidoMDP = Convert.ToInt32(reader["EnviarPedidoMDP"]);
                            oemp.EnviarPedidoPico = Convert.ToInt32(reader["EnviarPedidoPico"]);
                            oemp.MostrarRentabilidad2 = Convert.ToInt32(reader["MostrarRentabilidad2"]);
                            oemp.Pass = Convert.ToString(reader["pass"]);
                            // The n-prefixed price columns are kept as strings, not numbers. A
                            // stored integer comes back as its digits, and NULL comes back as an
                            // empty string.
                            oemp.Preciodto = Convert.ToString(reader["npreciodto"]);
                            oemp.Preciocompraiva = Convert.ToString(reader["npreciocompraiva"]);
                            oemp.Precioventa = Convert.ToString(reader["nprecioventa"]);
                            oemp.Precioventaiva = Convert.ToString(reader["nprecioventaiva"]);
                            oemp.Precioventaiva2 = Convert.ToString(reader["nprecioventaiva2"]);
                            // Ofertas, Novedades and ComienceCon are loaded only by this method;
                            // GetOne does not read them, and neither Add nor Update writes them.
                            oemp.Ofertas = Convert.ToString(reader["ofertas"]);
                            oemp.Novedades = Convert.ToString(reader["novedades"]);
                            oemp.ComienceCon = Convert.ToString(reader["comiencecon"]);

                            oEmpresas.Add(oemp);
                        }
                        // Returning from inside the nested using blocks disposes the reader, then
                        // the command, then the connection.
                        return oEmpresas;
                    }
                }
            }
            
        }

        /// <summary>
        /// Same kind of mapping as GetFirst but filtered by id, so the collection holds the
        /// matching rows, and with no match it comes back empty rather than null. It reads fewer
        /// columns: Ofertas, Novedades and ComienceCon are left at whatever E_Empresa gives them by
        /// default.
        /// </summary>
        public E_Empresas GetOne(decimal id)
        {

            using (SQLiteConnection cn = D_GeneralBD.CreateConnectionLite2())
            {
                cn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand())
                {
                    cmd.Connection = cn;
                    cmd.CommandText = "SELECT * FROM Empresa where ID=@id";
                    // The id is sent as a parameter declared Int32 instead of being pasted into
                    // the SQL text, so a whole-number decimal such as 3 is compared against id 3.
                    cmd.Parameters.Add("@id", System.Data.DbType.Int32).Value = id;
                    E_Empresas oEmpresas = new E_Empresas();
                    using (SQLiteDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            E_Empresa oemp = new E_Empresa();
                            // The fields are assigned in a different order than in GetFirst. Order
                            // does not matter, because each value is looked up by column name.
                            oemp.RazonSocial = Convert.ToString(reader["RazonSocial"]);
                            oemp.Id = Convert.ToString(reader["Id"]);
                            oemp.Cuit = Convert.ToString(reader["Cuit"]);
                            oemp.Direccion = Convert.ToString(reader["Direccion"]);
                            oemp.Email = Convert.ToString(reader["Email"]);
                            oemp.FechaAlta = Convert.ToDateTime(reader["FechaAlta"]);
                            oemp.Localidad = Convert.ToString(reader["Localidad"]);
                            oemp.Provincia = Convert.ToString(reader["Provincia"]);
                            oemp.Telefono = Convert.ToString(reader["Telefono"]);
                            oemp.Fantasia = Convert.ToString(reader["Fantasia"]);
                            oemp.CondicionIva = Convert.ToInt32(reader["CondicionIva"]);
                            oemp.CodigoPostal = Convert.ToString(reader["CodigoPostal"]);
                            oemp.IngresosBrutos = Convert.ToString(reader["IngresosBrutos"]);
                            oemp.FA = Convert.ToInt32(reader["VentasA"]);
                            oemp.FB = Convert.ToInt32(reader["ventasb"]);
                            oemp.FC = Convert.ToInt32(reader["ventasc"]);
                            oemp.NCA = Convert.ToInt32(reader["NC_A"]);
                            oemp.NCB = Convert.ToInt32(reader["NC_B"]);
                            oemp.NCC = Convert.ToInt32(reader["NC_C"]);
                            oemp.Deposito = Convert.ToString(reader["Deposito"]);
                            oemp.TipoMenu=Convert.ToInt32(reader["TipoMenu"]);
                            oemp.RentabilidadGral2 = Convert.ToDouble(reader["RentabilidadGral2"]);
                            // Dto1 is converted directly here, without the comma-to-point swap
                            // GetFirst applies. A text value such as 12,5 is therefore parsed by
                            // the current culture instead of being normalized first.
                            oemp.Dto1 = Convert.ToDouble(reader["Dto1"]);
                            oemp.Dto2 = Convert.ToDouble(reader["Dto2"]);

                            oemp.RentabilidadGral = Convert.ToDouble(reader["RentabilidadGral"]);

                            oemp.IVA = Convert.ToDouble(reader["IVA"]);
                            oemp.MostrarPDto1 = Convert.ToInt32(reader["MostrarPDto1"]);
                            oemp.MostrarPDto2 = Convert.ToInt32(reader["MostrarPDto2"]);
                            oemp.MostrarDtoxMarca = Convert.ToInt32(reader["MostrarDtoxMarca"]);
                            oemp.MPPcIva = Convert.ToInt32(reader["MPPcIva"]);
                            oemp.MPPsIva = Convert.ToInt32(reader["MPPsIva"]);
                            oemp.MPcIva = Convert.ToInt32(reader["MPcIva"]);
                            oemp.MSPico = Convert.ToInt32(reader["MSPico"]);
                            oemp.MSMDP = Convert.ToInt32(reader["MSMDP"]);
                            oemp.MPP = Convert.ToInt32(reader["MPP"]);
                            oemp.MPMDP = Convert.ToInt32(reader["MPMDP"]);
                            oemp.MostrarRentabilidad2 = Convert.ToInt32(reader["MostrarRentabilidad2"]);
                            oemp.EnviarPedidoMDP = Convert.ToInt32(reader["EnviarPedidoMDP"]);
                            oemp.EnviarPedidoPico = Convert.ToInt32(reader["EnviarPedidoPico"]);
                            oemp.Pass = Convert.ToString(reader["pass"]);
                            oemp.Preciodto = Convert.ToString(reader["npreciodto"]);
                            oemp.Preciocompraiva = Convert.ToString(reader["npreciocompraiva"]);
                            oemp.Precioventa = Convert.ToString(reader["nprecioventa"]);
                            oemp.Precioventaiva = Convert.ToString(reader["nprecioventaiva"]);
                            oemp.Precioventaiva2 = Convert.ToString(reader["nprecioventaiva2"]);

                            oEmpresas.Add(oemp);
                        }
                        return oEmpresas;
                    }
                }
            }
        }

        /// <summary>
        /// Inserts one new Empresa row from the item and returns 1 once the statement has run. Any
        /// failure throws instead of returning some other number.
        /// </summary>
        public int Add(E_Empresa item)
        {
            string sql = "";
   
                    using (SQLiteConnection cn = D_GeneralBD.CreateConnectionLite2())
                    {
                        cn.Open();
                            using (SQLiteCommand cmd = new SQLiteCommand())
                            {
                                cmd.Connection = cn;
                                // The INSERT names fourteen columns, so only those take values
                                // from the item, and every other column gets whatever the table
                                // declares for it. No id is supplied; with id declared INTEGER
                                // PRIMARY KEY, as Delete's CREATE declares it, SQLite assigns one,
                                // and this method does not report it. The \r\n and padding inside
                                // the string are only whitespace to SQLite.
                                sql = "INSERT INTO Empresa (Deposito,TipoMenu,Fantasia,Cuit,Direccion,Email,Provincia,Localidad,Telefono,FechaAlta,\r\n" +
                                      "                    CodigoPostal, CondicionIva,RazonSocial,      IngresosBrutos )\r\n" +
                                      "                        VALUES                  (@Deposito,@TipoMenu,@Fantasia,@Cuit,@Direccion,@Email,@Provincia,@Localidad,@Telefono,@FechaAlta,\r\n" +
                                      "                    @CodigoPostal,@CondicionIva,@RazonSocial,@IngresosBrutos)";
                                
                                cmd.CommandText = sql;
                                // Parameters bind by name, so the order of these calls need not
                                // follow the column list in the statement.
                                cmd.Parameters.AddWithValue("@Fantasia", item.Fantasia);   
                                cmd.Parameters.AddWithValue("@Cuit", item.Cuit);
                                cmd.Parameters.AddWithValue("@Direccion", item.Direccion);
                                cmd.Parameters.AddWithValue("@Email", item.Email);
                                cmd.Parameters.AddWithValue("@Localidad", item.Localidad);
                                cmd.Parameters.AddWithValue("@Provincia", item.Provincia);
                                cmd.Parameters.AddWithValue("@Telefono", item.Telefono);
                                // FechaAlta is passed as a DateTime. The provider chooses its
                                // stored form, and GetFirst and GetOne later read it back through
                                // Convert.ToDateTime.
                                cmd.Parameters.AddWithValue("@FechaAlta", item.FechaAlta);
                                cmd.Parameters.AddWithValue("@CodigoPostal", item.CodigoPostal);
                                cmd.Parameters.AddWithValue("@CondicionIva", item.CondicionIva);
                                cmd.Parameters.AddWithValue("@RazonSocial", item.RazonSocial);
                                cmd.Parameters.AddWithValue("@IngresosBrutos", item.IngresosBrutos);
                                cmd.Parameters.AddWithValue("@VENTASA", item.FA);
                                cmd.Parameters.AddWithValue("@VENTASB", item.FB);
                                cmd.Parameters.AddWithValue("@VENTASC", item.FC);
                                cmd.Parameters.AddWithValue("@NC_A", item.NCA);
                                cmd.Parameters.AddWithValue("@NC_B", item.NCB);
                                cmd.Parameters.AddWithValue("@NC_C", item.NCC);
                                cmd.Parameters.AddWithValue("@Deposito", item.Deposito);
                                cmd.Parameters.AddWithValue("@TipoMenu", item.TipoMenu);
                                cmd.Parameters.AddWithValue("@Dto1", item.Dto1);
                                cmd.Parameters.AddWithValue("@Dto2", item.Dto2);
                                cmd.Parameters.AddWithValue("@RentabilidadGral", item.RentabilidadGral);
                                cmd.Parameters.AddWithValue("@RentabilidadGral2", item.RentabilidadGral2);
                                cmd.Parameters.AddWithValue("@IVA", item.IVA);
                                cmd.Parameters.AddWithValue("@MostrarPDto1", item.MostrarPDto1);
                                cmd.Parameters.AddWithValue("@MostrarPDto2", item.MostrarPDto2);
                                cmd.Parameters.AddWithValue("@MostrarDtoxMarca", item.MostrarDtoxMarca);
                                cmd.Parameters.AddWithValue("@MPPcIva", item.MPPcIva);
                                cmd.Parameters.AddWithValue("@MPPsIva", item.MPPsIva);
                                cmd.Parameters.AddWithValue("@MPcIva", item.MPcIva);
                                cmd.Parameters.AddWithValue("@MSPico", item.MSPico);
                                cmd.Parameters.AddWithValue("@MSMDP", item.MSMDP);
                                cmd.Parameters.AddWithValue("@MPP", item.MPP);
                                cmd.Parameters.AddWithValue("@MPMDP", item.MPMDP);
                                cmd.Parameters.AddWithValue("@EnviarPedidoMDP", item.EnviarPedidoMDP);
                                cmd.Parameters.AddWithValue("@EnviarPedidoPico", item.EnviarPedidoPico);
                                // The affected-row count from ExecuteNonQuery is not used.
                                // Reaching the return only means the insert ran without an
                                // exception.
                                cmd.ExecuteNonQuery();
                               
                                return 1;
                            }
                    }

        }

        /// <summary>
        /// Writes every field of the item, including the password and the price-numbering columns,
        /// to the Empresa row with the item's Id. Any exception raised while connecting or
        /// executing reaches the caller.
        /// </summary>
        public void Update(E_Empresa item)
        {
            // The catch rethrows with a bare throw, so callers get the original exception and
            // stack trace, just as if there were no try.
            try
            {
                string sql = "";

                using (SQLiteConnection cn = D_GeneralBD.CreateConnectionLite2())
                {
                    cn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand())
                    {
                        cmd.Connection = cn;
                        // SQLite column names are not case sensitive, so tipomenu and VENTASA here
                        // refer to the same columns the readers fetch as TipoMenu and VentasA.
                        // Ofertas, Novedades and ComienceCon are not in the SET list, so Update
                        // leaves their stored values unchanged.
                        sql = "Update Empresa                    \r\n" +
                       "                    set Fantasia=@Fantasia,\r\n" +
                       "                   \r\n" +
                      "                    Cuit=@Cuit,\r\n" +
                        "                    Direccion=@Direccion,\r\n" +
                        "                    Email=@Email,\r\n" +
                        "                    Provincia=@Provincia,\r\n" +
                        "                    Localidad=@Localidad,\r\n" +
                        "                    Telefono=@Telefono,\r\n" +
                        "                    FechaAlta=@FechaAlta,\r\n" +
                        "                    CodigoPostal=@CodigoPostal,\r\n" +
                        "                    IngresosBrutos=@IngresosBrutos,\r\n" +
                        "                    CondicionIva=@CondicionIva,\r\n" +
                        "                    VENTASA=@VENTASA,\r\n" +
                        "                    VENTASB=@VENTASB,\r\n" +
                        "                    VENTASC=@VENTASC,\r\n" +
                        "                    NC_A=@NC_A,\r\n" +
                        "                    NC_B=@NC_B,\r\n" +
                        "                    NC_C=@NC_C,\r\n" +
                        "                    Deposito=@Deposito,\r\n" +
                        "                    tipomenu=@TipoMenu,                  \r\n" +
                        "                    Dto1=@Dto1,\r\n" +
                        "                    Dto2=@Dto2,\r\n" +
                        "                    RentabilidadGral=@RentabilidadGral,\r\n" +
                        "                    RentabilidadGral2=@RentabilidadGral2,\r\n" +
                        "                    IVA=@IVA,\r\n" +
                        "                    MostrarPDto1=@MostrarPDto1,\r\n" +
                        "                    MostrarPDto2=@MostrarPDto2,\r\n" +
                        "                    MostrarDtoxMarca=@MostrarDtoxMarca,\r\n" +
                        "                    MPcIva=@MPcIva,\r\n" +
                        "                    MPPcIva=@MPPcIva,\r\n" +
                        "                    MPPsIva=@MPPsIva,\r\n" +
                        "                    MSPico=@MSPico,\r\n" +
                        "                    MSMDP=@MSMDP,\r\n" +
                        "                    MPP=@MPP,\r\n" +
                        "                    EnviarPedidoMDP=@EnviarPedidoMDP,\r\n" +
                        "                    EnviarPedidoPico=@EnviarPedidoPico,\r\n" +
                        "                    MostrarRentabilidad2=@MostrarRentabilidad2,\r\n" +
                        "                    MPMDP=@MPMDP,\r\n" +
                        "                    RazonSocial=@RazonSocial ,\r\n" +
                        "                    pass=@pass,\r\n" +
                        "                    npreciodto=@npreciodto,\r\n" +

                        "                    npreciocompraiva=@npreciocompraiva,\r\n" +
                        "                    nprecioventa=@nprecioventa,\r\n" +
                        "                    nprecioventaiva=@nprecioventaiva,\r\n" +
                        "                    nprecioventaiva2=@nprecioventaiva2\r\n" +
                        "                    where id=@Id";
                        cmd.CommandText = sql;
                        // item.Id is a string. Because the id column is declared INTEGER, as in
                        // Delete's CREATE, SQLite gives the bound text integer affinity before
                        // comparing, so an Id of "3" still selects row 3.
                        cmd.Parameters.AddWithValue("@Id", item.Id);
                        cmd.Parameters.AddWithValue("@Fantasia", item.Fantasia);
                        cmd.Parameters.AddWithValue("@Cuit", item.Cuit);
                        cmd.Parameters.AddWithValue("@Direccion", item.Direccion);
                        cmd.Parameters.AddWithValue("@Email", item.Email);
                        cmd.Parameters.AddWithValue("@Localidad", item.Localidad);
                        cmd.Parameters.AddWithValue("@Provincia", item.Provincia);
                        cmd.Parameters.AddWithValue("@Telefono", item.Telefono);
                        cmd.Parameters.AddWithValue("@FechaAlta", item.FechaAlta);
                        cmd.Parameters.AddWithValue("@CodigoPostal", item.CodigoPostal);
                        cmd.Parameters.AddWithValue("@IngresosBrutos", item.IngresosBrutos);
                        cmd.Parameters.AddWithValue("@CondicionIva", item.CondicionIva);
                        cmd.Parameters.AddWithValue("@RazonSocial", item.RazonSocial);
                        // FA, FB and FC feed VENTASA, VENTASB and VENTASC, the same columns
                        // GetFirst reads into them. An entity read and then passed to Update
                        // therefore keeps these counters unless they were changed.
                        cmd.Parameters.AddWithValue("@VENTASA", item.FA);
                        cmd.Parameters.AddWithValue("@VENTASB", item.FB);
                        cmd.Parameters.AddWithValue("@VENTASC", item.FC);
                        cmd.Parameters.AddWithValue("@NC_A", item.NCA);
                        cmd.Parameters.AddWithValue("@NC_B", item.NCB);
                        cmd.Parameters.AddWithValue("@NC_C", item.NCC);
                        cmd.Parameters.AddWithValue("@Deposito", item.Deposito);
                        cmd.Parameters.AddWithValue("@TipoMenu", item.TipoMenu);
                        cmd.Parameters.AddWithValue("@RentabilidadGral2", item.RentabilidadGral2);
                        cmd.Parameters.AddWithValue("@MostrarRentabilidad2", item.MostrarRentabilidad2);
                        cmd.Parameters.AddWithValue("@Dto1", item.Dto1);
                        cmd.Parameters.AddWithValue("@Dto2", item.Dto2);
                        cmd.Parameters.AddWithValue("@RentabilidadGral", item.RentabilidadGral);
                        cmd.Parameters.AddWithValue("@IVA", item.IVA);
                        cmd.Parameters.AddWithValue("@MostrarPDto1", item.MostrarPDto1);
                        cmd.Parameters.AddWithValue("@MostrarPDto2", item.MostrarPDto2);
                        cmd.Parameters.AddWithValue("@MostrarDtoxMarca", item.MostrarDtoxMarca);
                        cmd.Parameters.AddWithValue("@MPPcIva", item.MPPcIva);
                        cmd.Parameters.AddWithValue("@MPPsIva", item.MPPsIva);
                        cmd.Parameters.AddWithValue("@MPcIva", item.MPcIva);
                        cmd.Parameters.AddWithValue("@MSPico", item.MSPico);
                        cmd.Parameters.AddWithValue("@MSMDP", item.MSMDP);
                        cmd.Parameters.AddWithValue("@MPP", item.MPP);
                        cmd.Parameters.AddWithValue("@MPMDP", item.MPMDP);
                        cmd.Parameters.AddWithValue("@EnviarPedidoMDP", item.EnviarPedidoMDP);
                        cmd.Parameters.AddWithValue("@EnviarPedidoPico", item.EnviarPedidoPico);
                        // Pass and the n-prefixed price columns are written as the strings the
                        // item holds. Update is the only method here that writes them, so a row
                        // created by Add has their table defaults until Update runs.
                        cmd.Parameters.AddWithValue("@pass", item.Pass);
                        cmd.Parameters.AddWithValue("@npreciodto", item.Preciodto);
                        cmd.Parameters.AddWithValue("@npreciocompraiva", item.Preciocompraiva);
                        cmd.Parameters.AddWithValue("@nprecioventa", item.Precioventa);
                        cmd.Parameters.AddWithValue("@nprecioventaiva", item.Precioventaiva);
                        cmd.Parameters.AddWithValue("@nprecioventaiva2", item.Precioventaiva2);
                        // The number of changed rows is not returned. An Id that matches no row
                        // returns normally and leaves the table as it was.
                        cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }


        /// <summary>
        /// Returns how many cliente rows have codigoparticular equal to the item's Cuit and cuit
        /// equal to its Pass, so 0 means no match. Unlike the other methods, it opens its
        /// connection through CreateConnectionLite rather than CreateConnectionLite2.
        /// </summary>
        public int Validar(E_Empresa oEmp)
        {
            try
            {
                int cant = 0;
                string sql = "";

                using (SQLiteConnection cn = D_GeneralBD.CreateConnectionLite())
                {
                    cn.Open();
                    SQLiteTransaction sqlTrans = cn.BeginTransaction();
                    using (SQLiteCommand cmd = new SQLiteCommand())
                    {
                        cmd.Connection = cn;
                        // count(c.razonsocial) counts only rows whose razonsocial is not NULL. For
                        // example, two matching clients where one has a NULL razonsocial give 1,
                        // not 2.
                        sql = "select count(c.razonsocial) from cliente c where codigoparticular=@codigoparticular and cuit=@cuit";
                        cmd.CommandText = sql;
                        // A null Cuit or Pass is replaced by an empty string, so the query looks
                        // for empty values instead of comparing with NULL, which with = would
                        // never match any row.
                        cmd.Parameters.AddWithValue("@codigoparticular", oEmp.Cuit ?? "");
                        cmd.Parameters.AddWithValue("@cuit", oEmp.Pass ?? "");
                        // ExecuteScalar returns SQLite's count as a 64-bit integer, and
                        // Convert.ToInt32 narrows it. It throws OverflowException only for a count
                        // above Int32.MaxValue.
                        cant = System.Convert.ToInt32(cmd.ExecuteScalar());
                    }
                    return cant;
                }

            }
            catch (Exception ex)
            {
                // throw ex passes the same exception object on to the caller, with its stack trace
                // now starting in this method.
                throw ex;
            }
        }

        /// <summary>
        /// Resets the company table. It empties Empresa, so every row is lost, not just the one
        /// with the given id.
        /// </summary>
        public void Delete(int id)
        {
            string sql;

                    // Both statements below run on this one connection and command, one after the
                    // other. The CREATE is reached only if the DELETE finished without an
                    // exception.
                    using (SQLiteConnection cn = D_GeneralBD.CreateConnectionLite2())
                    {
                        cn.Open();
                 
                            using (SQLiteCommand cmd = new SQLiteCommand())
                            {
                                cmd.Connection = cn;

                                // DELETE fails if the table does not exist. The exception then stops
                                // the method before the CREATE runs.
                                sql = "delete from empresa";
                                cmd.CommandText = sql;
                                cmd.Parameters.AddWithValue("@Id", id);
                                // ExecuteScalar is used here only to run the statement; it returns
                                // no useful value for a DELETE, and the result is discarded.
                                cmd.ExecuteScalar();

                                //Creando nueva tabla
                                sql = "CREATE TABLE IF NOT EXISTS Empresa (ventaspedidosnumeracion integer DEFAULT (0) ,ventasnumeracion integer DEFAULT (0) ,comprasnumeracion integer DEFAULT (0) ,CondicionIva DOUBLE NOT NULL  DEFAULT (0) ,Fantasia VARCHAR DEFAULT ('') ,RazonSocial VARCHAR DEFAULT ('') ,ventasA INTEGER NOT NULL  DEFAULT (0) ,ventasB INTEGER NOT NULL  DEFAULT (0) ,ventasC INTEGER NOT NULL  DEFAULT (0) ,ComprasA INTEGER NOT NULL  DEFAULT (0) ,ComprasB INTEGER NOT NULL  DEFAULT (0) ,ComprasC INTEGER NOT NULL  DEFAULT (0) ,Cuit VARCHAR DEFAULT ('') ,Direccion VARCHAR DEFAULT ('') ,Email VARCHAR DEFAULT ('') ,Localidad VARCHAR DEFAULT ('') ,Provincia VARCHAR DEFAULT ('') ,Telefono VARCHAR DEFAULT ('') ,CodigoPostal VARCHAR DEFAULT ('') ,web VARCHAR DEFAULT ('') ,VentasPedidosA INTEGER NOT NULL  DEFAULT (0) ,VentasPedidosB INTEGER NOT NULL  DEFAULT (0) ,VentasPedidosC INTEGER NOT NULL  DEFAULT (0) ,FechaAlta VARCHAR DEFAULT ('01/01/1900') ,id INTEGER PRIMARY KEY ,INGRESOSBRUTOS VARCHAR DEFAULT ('')\r\n" +
                "                    ,NC_A INTEGER NOT NULL  DEFAULT 0, NC_B INTEGER NOT NULL  DEFAULT 0, NC_C INTEGER NOT NULL  DEFAULT 0)";

                                // The table holds no rows, so GetFirst returns an empty
                                // collection until Add is called again.
                                cmd.CommandText = sql;
                                // CREATE TABLE IF NOT EXISTS never alters a table that already
                                // exists, so the columns Empresa already has stay in place, and
                                // the column list above takes effect only when the table is
                                // missing.
                                cmd.ExecuteScalar();

                            }
                        }
        }
        #endregion
        
    }

}
