/*
 * Reads and writes rows of the SQLite Clientes table, mapping each row to and from an E_Cliente.
 * Each method opens its own connection from D_GeneralBD.CreateConnectionLite, runs one
 * parameterized command, and disposes the reader, command and connection before returning. Because
 * no connection or command is kept between calls, the methods share no state and can be called in
 * any order. The two read methods build an E_Clientes collection column by column. Add and Update
 * bind each E_Cliente property to a named parameter.
 */
using System;


using System.Data.SQLite;


namespace Kiosco.Datos
{
    public class D_Clientes
    {
        private D_GeneralBD.TipoProveedorDatos mOperacion = D_GeneralBD.TipoProveedorDatos.Lite;
        


        /// <summary>
        /// Returns an E_Clientes holding at most one client, because limit 1 lets the loop run zero
        /// or one time. An empty table yields an empty collection, not null. The query has no ORDER
        /// BY, so SQLite decides which row comes first.
        /// </summary>
        public E_Clientes GetFirst()
        {
            using (SQLiteConnection con = D_GeneralBD.CreateConnectionLite())
            {
                con.Open();
                using (SQLiteCommand com = new SQLiteCommand())
                {
                    com.Connection = con;
                    com.CommandText = "SELECT * FROM Clientes limit 1";
                   
                    E_Clientes objClientes = new E_Clientes();
                    using (SQLiteDataReader dr = com.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            E_Cliente objCliente = new E_Cliente();

                            // Text columns go through Convert.ToString, so a NULL (DBNull) becomes
                            // an empty string. The Convert.ToDateTime and Convert.ToInt32 reads
                            // below throw InvalidCastException on NULL, so those columns must hold
                            // values for the read to succeed.
                            objCliente.Nombre = Convert.ToString(dr["Nombre"]);
                            objCliente.Id = Convert.ToString(dr["Id"]);
                            objCliente.Cuit = Convert.ToString(dr["Cuit"]);
                            // The Domicilio column fills the Direccion property. Add and Update
                            // write Direccion back into Domicilio, so only the names differ
                            // between the class and the table.
                            objCliente.Direccion = Convert.ToString(dr["Domicilio"]);
                            objCliente.Email = Convert.ToString(dr["Email"]);
                            objCliente.FechaAlta = Convert.ToDateTime(dr["FechaAlta"]);
                            objCliente.LocalidadId = Convert.ToString(dr["LocalidadId"]);
                            objCliente.ProvinciaId = Convert.ToString(dr["ProvinciaId"]);
                            objCliente.Telefono = Convert.ToString(dr["Telefono"]);
                            objCliente.TipoCliente = Convert.ToString(dr["TipoCliente"]);

                            objCliente.Bancos = Convert.ToString(dr["Bancos"]);
                            objCliente.Contacto = Convert.ToString(dr["Contacto"]);
                            objCliente.NumeroDeTarjeta = Convert.ToString(dr["NumeroDeTarjeta"]);
                            objCliente.DireccionDeEntrega = Convert.ToString(dr["DireccionDeEntrega"]);
                            objCliente.DireccionDeCobro = Convert.ToString(dr["DireccionDeCobro"]);
                            objCliente.CodigoPostal = Convert.ToString(dr["CodigoPostal"]);
                            objCliente.IngresosBrutos = Convert.ToString(dr["IngresosBrutos"]);
                            objCliente.Celular = Convert.ToString(dr["Celular"]);
                            objCliente.Fax = Convert.ToString(dr["Fax"]);

                            // The VendedorId column fills Vendedor and the FormaPago column fills
                            // FormaDePago. A stored value that cannot convert to Int32 throws
                            // (FormatException for non-numeric text, OverflowException when out of
                            // range) and ends the whole read with no collection returned.
                            objCliente.TipoDeNegocio = Convert.ToInt32(dr["TipoDeNegocio"]);
                            objCliente.Vendedor = Convert.ToInt32(dr["VendedorId"]);
                            objCliente.Cobrador = Convert.ToInt32(dr["Cobrador"]);
                            objCliente.Sector = Convert.ToInt32(dr["Sector"]);
                            objCliente.ClienteRestringido = Convert.ToInt32(dr["ClienteRestringido"]);
                            objCliente.FormaDePago = Convert.ToInt32(dr["FormaPago"]);
                            objCliente.PlazoDeCancelacion = Convert.ToInt32(dr["PlazoDeCancelacion"]);

                            objCliente.Observaciones = Convert.ToString(dr["Observaciones"]);
                           
                            objCliente.RazonSocial = Convert.ToString(dr["RazonSocial"]);
                            objCliente.CondicionIva = Convert.ToInt32(dr["CondicionIva"]);
                            objCliente.ListaPrecioId = Convert.ToInt32(dr["ListaPrecioId"]);

                            // Rows are added in the order the reader returns them.
                            objClientes.Add(objCliente);
                        }

                        return objClientes;
                    }
                }
            }
        }

        /// <summary>
        /// Returns every row whose ID equals id, wrapped in an E_Clientes. When no row matches, the
        /// collection is empty rather than null, so callers must check Count before taking the
        /// first element.
        /// </summary>
        public E_Clientes GetOne(decimal id)
        {
            using (SQLiteConnection con = D_GeneralBD.CreateConnectionLite())
            {
                con.Open();
                using (SQLiteCommand com = new SQLiteCommand())
                {
                    com.Connection = con;
                    com.CommandText = "SELECT * FROM Clientes where ID=@id";

                    // The value is bound as a parameter instead of being spliced into the SQL
                    // text, so the query text stays the same for every id.
                    com.Parameters.Add("@id", System.Data.DbType.Int32).Value = id;
                    E_Clientes objClientes = new E_Clientes();
                    using( SQLiteDataReader dr = com.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            // The column-to-property mapping here repeats the one in GetFirst. A
                            // column added to the table must be read in both places, or the two
                            // methods will return differently filled objects.
                            E_Cliente objCliente = new E_Cliente();

                            objCliente.Nombre = Convert.ToString(dr["Nombre"]);
                            objCliente.Id = Convert.ToString(dr["Id"]);
                            objCliente.Cuit = Convert.ToString(dr["Cuit"]);
                            objCliente.Direccion = Convert.ToString(dr["Domicilio"]);
                            objCliente.Email = Convert.ToString(dr["Email"]);
                            objCliente.FechaAlta = Convert.ToDateTime(dr["FechaAlta"]);
                            objCliente.LocalidadId = Convert.ToString(dr["LocalidadId"]);
                            objCliente.ProvinciaId = Convert.ToString(dr["ProvinciaId"]);
                            objCliente.Telefono = Convert.ToString(dr["Telefono"]);
                            objCliente.TipoCliente = Convert.ToString(dr["TipoCliente"]);
                            objCliente.CondicionIva = Convert.ToInt32(dr["CondicionIva"]);

                            objCliente.Bancos = Convert.ToString(dr["Bancos"]);
                            objCliente.Contacto = Convert.ToString(dr["Contacto"]);
                            objCliente.NumeroDeTarjeta = Convert.ToString(dr["NumeroDeTarjeta"]);
                            objCliente.DireccionDeEntrega = Convert.ToString(dr["DireccionDeEntrega"]);
                            objCliente.DireccionDeCobro = Convert.ToString(dr["DireccionDeCobro"]);
                            objCliente.CodigoPostal = Convert.ToString(dr["CodigoPostal"]);
                            objCliente.IngresosBrutos = Convert.ToString(dr["IngresosBrutos"]);
                            objCliente.Celular = Convert.ToString(dr["Celular"]);
                            objCliente.Fax = Convert.ToString(dr["Fax"]);

                            objCliente.TipoDeNegocio = Convert.ToInt32(dr["TipoDeNegocio"]);

                            objCliente.Vendedor = Convert.ToInt32(dr["VendedorId"]);

                            objCliente.Cobrador = Convert.ToInt32(dr["Cobrador"]);
                            objCliente.Sector = Convert.ToInt32(dr["Sector"]);
                            objCliente.ClienteRestringido = Convert.ToInt32(dr["ClienteRestringido"]);
                            objCliente.FormaDePago = Convert.ToInt32(dr["FormaPago"]);
                            objCliente.PlazoDeCancelacion = Convert.ToInt32(dr["PlazoDeCancelacion"]);

                            objCliente.Observaciones = Convert.ToString(dr["Observaciones"]);

                            objCliente.ListaPrecioId = Convert.ToInt32(dr["ListaPrecioId"]);
                            objCliente.CondicionIva = Convert.ToInt32(dr["CondicionIva"]);
                            objCliente.RazonSocial = Convert.ToString(dr["RazonSocial"]);

                            objClientes.Add(objCliente);
                        }

                        return objClientes;
                    }
                }
            }
           
        }

      
        /// <summary>
        /// Inserts one new Clientes row from item's properties and returns 1 once ExecuteNonQuery
        /// completes without throwing. The value returned is not the new row's id. Any database
        /// error comes out as an exception, not as a different return value.
        /// </summary>
        public int Add(E_Cliente item)
        {
            string strSql = "";

            using (SQLiteConnection con = D_GeneralBD.CreateConnectionLite())
            {
                con.Open();
                using (SQLiteCommand com = new SQLiteCommand())
                {
                    com.Connection = con;

                    // The column list and the VALUES list are matched by position. A column added
                    // to one list needs its parameter at the same position in the other, or values
                    // will land in the wrong columns.
                    strSql = @"INSERT INTO Clientes (Nombre,Domicilio,Telefono,Email,ProvinciaId,LocalidadId,TipoCliente,FechaUltimoMovimiento,FechaAlta,
                        Bancos,Contacto,NumeroDeTarjeta,DireccionDeEntrega,DireccionDeCobro,CodigoPostal,IngresosBrutos,Celular,Fax,TipoDeNegocio,Vendedorid,Cobrador,
                        Sector,ClienteRestringido,FormaPago,PlazoDeCancelacion,Observaciones,ListaPrecioId,CondicionIva,RazonSocial,CreditoMaximo,Cuit)

                        VALUES (@Nombre,@Direccion,@Telefono,@Email,@ProvinciaId,@LocalidadId,@TipoCliente,@FechaUltimoMovimiento,@FechaAlta,
                        @Bancos,@Contacto,@NumeroDeTarjeta,@DireccionDeEntrega,@DireccionDeCobro,@CodigoPostal,@IngresosBrutos,@Celular,@Fax,@TipoDeNegocio,@Vendedor,@Cobrador,
                        @Sector,@ClienteRestringido,@FormaDePago,@PlazoDeCancelacion,@Observaciones,@ListaPrecioId,@CondicionIva,@RazonSocial,@CreditoMaximo,@Cuit)";

                    com.CommandText = strSql;
                    // Parameters are bound by name, so the order of the AddWithValue calls does
                    // not have to follow the order of the placeholders in the SQL. Each
                    // placeholder, however, needs a matching parameter.
                    com.Parameters.AddWithValue("@Nombre", item.Nombre);
                    com.Parameters.AddWithValue("@Cuit", item.Cuit);
                    com.Parameters.AddWithValue("@Direccion", item.Direccion);
                    com.Parameters.AddWithValue("@Email", item.Email);
                    // FechaUltimoMovimiento is set to today's date at midnight, not to a value
                    // taken from item. Update does not touch this column.
                    com.Parameters.AddWithValue("@FechaUltimoMovimiento", DateTime.Today);
               
                    com.Parameters.AddWithValue("@LocalidadId",item.LocalidadId);
                    com.Parameters.AddWithValue("@ProvinciaId", item.ProvinciaId);                

                    com.Parameters.AddWithValue("@Telefono", item.Telefono);
                    // New rows always get TipoCliente "0" here; item.TipoCliente is not read by
                    // Add. Update, by contrast, writes item.TipoCliente.
                    com.Parameters.AddWithValue("@TipoCliente","0");
                    com.Parameters.AddWithValue("@FechaAlta", item.FechaAlta);

     
                    com.Parameters.AddWithValue("@Bancos", item.Bancos);
                    com.Parameters.AddWithValue("@Contacto", item.Contacto);
                    com.Parameters.AddWithValue("@NumeroDeTarjeta", item.NumeroDeTarjeta);
                    com.Parameters.AddWithValue("@DireccionDeEntrega", item.DireccionDeEntrega);
                    com.Parameters.AddWithValue("@DireccionDeCobro", item.DireccionDeCobro);
                    com.Parameters.AddWithValue("@CodigoPostal", item.CodigoPostal);
                    com.Parameters.AddWithValue("@IngresosBrutos", item.IngresosBrutos);
                    com.Parameters.AddWithValue("@Celular", item.Celular);
                    com.Parameters.AddWithValue("@Fax", item.Fax);
                   

                    com.Parameters.AddWithValue("@TipoDeNegocio", item.TipoDeNegocio);
                    com.Parameters.AddWithValue("@Vendedor", item.Vendedor);
                    com.Parameters.AddWithValue("@Cobrador", item.Cobrador);
                    com.Parameters.AddWithValue("@Sector", item.Sector);
                    com.Parameters.AddWithValue("@ClienteRestringido", item.ClienteRestringido);
                    com.Parameters.AddWithValue("@FormaDePago", item.FormaDePago);
                    com.Parameters.AddWithValue("@PlazoDeCancelacion", item.PlazoDeCancelacion);

                    com.Parameters.AddWithValue("@Observaciones", item.Observaciones);

                    com.Parameters.AddWithValue("@ListaPrecioId", item.ListaPrecioId);
                    com.Parameters.AddWithValue("@CondicionIva", item.CondicionIva);
                    com.Parameters.AddWithValue("@RazonSocial", item.RazonSocial);
                    // CreditoMaximo is stored, but neither GetFirst nor GetOne reads it back into
                    // the returned E_Cliente.
                    com.Parameters.AddWithValue("@CreditoMaximo", item.CreditoMaximo);

                    com.ExecuteNonQuery();

                 

                    return 1;
                  
                }
            }
        }

        /// <summary>
        /// Overwrites every listed column of the row whose id equals item.Id with item's values.
        /// When no row has that id, nothing changes and no exception is raised, so a caller cannot
        /// tell a missing client from a successful update.
        /// </summary>
        public void Update(E_Cliente item)
        {
            string strSql = "";


            using (SQLiteConnection con = D_GeneralBD.CreateConnectionLite())
            {
                con.Open();
                using (SQLiteCommand com = new SQLiteCommand())
                {
                    com.Connection = con;
                    
                    // Every listed column is rewritten, including FechaAlta. A caller that loads a
                    // client, changes one field and calls Update must therefore pass an object
                    // that carries all the other values, or those columns get overwritten.
                    strSql = @"Update Clientes                    
                    set Nombre=@Nombre,
                    Domicilio=@Domicilio,
                    Telefono=@Telefono,
                    Email=@Email,
                    cuit=@Cuit,
                    ProvinciaId=@ProvinciaId,
                    LocalidadId=@LocalidadId,
                    TipoCliente=@TipoCliente,                  
                    FechaAlta=@FechaAlta,
                    Bancos=@Bancos,
                    Contacto=@Contacto,
                    NumeroDeTarjeta=@NumeroDeTarjeta,
                    DireccionDeEntrega=@DireccionDeEntrega,
                    DireccionDeCobro=@DireccionDeCobro,
                    CodigoPostal=@CodigoPostal,
                    IngresosBrutos=@IngresosBrutos,
                    Celular=@Celular,
                    Fax=@Fax,
                    TipoDeNegocio=@TipoDeNegocio,
                    VendedorId=@Vendedor,
                    Cobrador=@Cobrador,
                    Sector=@Sector,
                    ClienteRestringido=@ClienteRestringido,
                    FormaPago=@FormaDePago,
                    PlazoDeCancelacion=@PlazoDeCancelacion,
                    ListaPrecioId=@ListaPrecioId,
                    RazonSocial=@RazonSocial,
                    CreditoMaximo=@CreditoMaximo,
                    CondicionIva=@CondicionIva,
                    Observaciones=@Observaciones
                    where id=@Id";

                    com.CommandText = strSql;
                    // item.Id is a string, as filled by the read methods through Convert.ToString.
                    // It is bound as text and compared against the id column.
                    com.Parameters.AddWithValue("@Id", item.Id);
                    com.Parameters.AddWithValue("@Nombre", item.Nombre);
                    com.Parameters.AddWithValue("@Cuit", item.Cuit);
                    // The parameter is named @Domicilio here but @Direccion in Add. Both carry
                    // item.Direccion into the Domicilio column.
                    com.Parameters.AddWithValue("@Domicilio", item.Direccion);
                    com.Parameters.AddWithValue("@Email", item.Email);
                    com.Parameters.AddWithValue("@FechaAlta", item.FechaAlta);
                  
                    com.Parameters.AddWithValue("@LocalidadId", item.LocalidadId);
                    com.Parameters.AddWithValue("@ProvinciaId", item.ProvinciaId);
                  
                    com.Parameters.AddWithValue("@Telefono", item.Telefono);
                    com.Parameters.AddWithValue("@TipoCliente", item.TipoCliente);
                   
                   
                    com.Parameters.AddWithValue("@CreditoMaximo", item.CreditoMaximo);

                    com.Parameters.AddWithValue("@Bancos", item.Bancos);
                    com.Parameters.AddWithValue("@Contacto", item.Contacto);
                    com.Parameters.AddWithValue("@NumeroDeTarjeta", item.NumeroDeTarjeta);
                    com.Parameters.AddWithValue("@DireccionDeEntrega", item.DireccionDeEntrega);
                    com.Parameters.AddWithValue("@DireccionDeCobro", item.DireccionDeCobro);
                    com.Parameters.AddWithValue("@CodigoPostal", item.CodigoPostal);
                    com.Parameters.AddWithValue("@IngresosBrutos", item.IngresosBrutos);
                    com.Parameters.AddWithValue("@Celular", item.Celular);
                    com.Parameters.AddWithValue("@Fax", item.Fax);                 
                 

                    com.Parameters.AddWithValue("@TipoDeNegocio", item.TipoDeNegocio);
                    com.Parameters.AddWithValue("@Vendedor", item.Vendedor);
                    com.Parameters.AddWithValue("@Cobrador", item.Cobrador);
                    com.Parameters.AddWithValue("@Sector", item.Sector);
                    com.Parameters.AddWithValue("@ClienteRestringido", item.ClienteRestringido);
                    com.Parameters.AddWithValue("@FormaDePago", item.FormaDePago);
                    com.Parameters.AddWithValue("@PlazoDeCancelacion", item.PlazoDeCancelacion);

                    com.Parameters.AddWithValue("@Observaciones", item.Observaciones);

                    com.Parameters.AddWithValue("@ListaPrecioId", item.ListaPrecioId);
                    com.Parameters.AddWithValue("@CondicionIva", item.CondicionIva);
                    com.Parameters.AddWithValue("@RazonSocial", item.RazonSocial);

                    com.ExecuteNonQuery();                    
                }
            }

        }

        /// <summary>
        /// Removes the Clientes row with the given id. An id that matches no row deletes nothing
        /// and raises no error.
        /// </summary>
        public void Delete(int id)
        {
            string strSql;


            using (SQLiteConnection con = D_GeneralBD.CreateConnectionLite())
            {
                con.Open();
                using (SQLiteCommand com = new SQLiteCommand())
                {
                    com.Connection = con;

                    strSql = @"delete from Clientes                   
                    where id=@Id";

                    com.CommandText = strSql;
                    com.Parameters.AddWithValue("@Id", id);

                    // ExecuteScalar runs the delete. Its result is ignored, so only the side
                    // effect on the table matters.
                    com.ExecuteScalar();
                }
            }
        }
    }
}
