/*
 * Reads and writes the Marcas table in SQLite, mapping each row to an E_Marca and collecting read
 * results in an E_Marcas. Every method opens its own connection from
 * Kiosco.D_GeneralBD.CreateConnectionLite2, runs one command and disposes everything before
 * returning, so no connection or transaction is shared between calls and no call order is
 * required. Reads return a collection even when they match nothing, and writes take their values
 * from E_Marca properties through named parameters.
 */
using System;
using System.Data.SQLite;
using Selnelio.Entidades;

namespace Selnelio.Datos 
{
  public class D_Marcas
  {
    private Kiosco.D_GeneralBD.TipoProveedorDatos mOperacion;
    /// <summary>
    /// Returns every brand ordered by Nombre, filling only Nombre and Id; Descuento and the other
    /// properties keep their defaults. An empty table gives an empty collection.
    /// </summary>
    public E_Marcas GetAll()
    {
      using(SQLiteConnection sqConnection = Kiosco.D_GeneralBD.CreateConnectionLite2())
      {
        sqConnection.Open();
        using(SQLiteCommand sqCommand = new SQLiteCommand())
        {
          sqCommand.Connection = sqConnection;
          sqCommand.CommandText = "SELECT * FROM Marcas order by Nombre";
          E_Marcas marcas = new E_Marcas();
          using (SQLiteDataReader sqDataReader = sqCommand.ExecuteReader())
          {
            while (sqDataReader.Read())
            {
              E_Marca mar = new E_Marca
              {
                Nombre = Convert.ToString(sqDataReader["Nombre"]),
                Id = Convert.ToInt32(sqDataReader["Id"]),
              };
              marcas.Add(mar);
            }
            // Returning inside the using blocks still disposes the reader, the command and the
            // connection.
            return marcas;
          }
        }
      }
    }

    /// <summary>
    /// Reads at most one row because of limit 1. With no ORDER BY, the query does not specify which
    /// row comes back, and an empty table gives an empty collection.
    /// </summary>
    public E_Marcas GetFirst()
    {
      using(SQLiteConnection sqConnection = Kiosco.D_GeneralBD.CreateConnectionLite2())
      {
        sqConnection.Open();
        using(SQLiteCommand sqCommand = new SQLiteCommand())
        {
          sqCommand.Connection = sqConnection;
          sqCommand.CommandText = "SELECT * FROM Marcas limit 1";
          E_Marcas marcas = new E_Marcas();
          using (SQLiteDataReader sqDataReader = sqCommand.ExecuteReader())
          {
            while (sqDataReader.Read())
            {
              E_Marca mar = new E_Marca
              {
                Nombre = Convert.ToString(sqDataReader["Nombre"]),
                Id = Convert.ToInt32(sqDataReader["Id"]),
                Descuento = Convert.ToDouble(sqDataReader["Descuento"])
              };
              marcas.Add(mar);
            }
            return marcas;
          }
        }
      }
    }

    /// <summary>
    /// Returns a collection holding every row whose ID equals id, so callers take the match from
    /// the collection and get an empty one when nothing matches.
    /// </summary>
    public E_Marcas GetOne(decimal id)
    {
      using (SQLiteConnection sqConnection = Kiosco.D_GeneralBD.CreateConnectionLite2())
      {
        sqConnection.Open();
        using (SQLiteCommand sqCommand = new SQLiteCommand())
        {
          sqCommand.Connection = sqConnection;
          sqCommand.CommandText = "SELECT * FROM Marcas where ID=@id";
          // The decimal argument is bound as an Int32 parameter, so ID is compared as an integer.
          sqCommand.Parameters.Add("@id", System.Data.DbType.Int32).Value = id;
          E_Marcas marcas = new E_Marcas();
          using (SQLiteDataReader sqDataReader = sqCommand.ExecuteReader())
          {
            while (sqDataReader.Read())
            {
              E_Marca mar = new E_Marca
              {
                Nombre = Convert.ToString(sqDataReader["Nombre"]),
                Id = Convert.ToInt32(sqDataReader["Id"]),
                Descuento = Convert.ToDouble(sqDataReader["Descuento"])
              };
              marcas.Add(mar);
            }
            return marcas;
          }
        }
      }
    }

    /// <summary>
    /// Inserts one brand from seven properties of item; Id is not supplied in the insert.
    /// </summary>
    public int Add(E_Marca item)
    {
      var strSql = "";
      using (SQLiteConnection sqLiteConnection = Kiosco.D_GeneralBD.CreateConnectionLite2())
      {
        sqLiteConnection.Open();

        using (SQLiteCommand sqCommand = new SQLiteCommand())
        {
          sqCommand.Connection = sqLiteConnection;
          strSql = @"INSERT INTO Marcas (Nombre,Descuento,Coef1,Coef2,ListaId,MarcaId,Fijo) 
                        VALUES (@Nombre,@Descuento,@Coef1,@Coef2,@ListaId,@MarcaId,@Fijo)";    
          sqCommand.CommandText = strSql;
          sqCommand.Parameters.AddWithValue("@Nombre", item.Nombre);
          sqCommand.Parameters.AddWithValue("@Descuento", item.Descuento);
          sqCommand.Parameters.AddWithValue("@Coef1", item.Coef1);
          sqCommand.Parameters.AddWithValue("@Coef2", item.Coef2);
          sqCommand.Parameters.AddWithValue("@ListaId", item.ListaId);
          sqCommand.Parameters.AddWithValue("@MarcaId", item.MarcaId);
          sqCommand.Parameters.AddWithValue("@Fijo", item.Fijo);
          sqCommand.ExecuteNonQuery();
          // The constant 1 is not the new Id or the affected-row count; a failed insert throws
          // from ExecuteNonQuery instead.
          return 1;
        }
      }
    }

    /// <summary>
    /// Overwrites all seven columns of the row whose id equals item.Id. When no row matches,
    /// nothing changes and no error is raised.
    /// </summary>
    public void Update(E_Marca item)
    {
      var strSql = "";
      using (SQLiteConnection sqLiteConnection = Kiosco.D_GeneralBD.CreateConnectionLite2())
      {
        sqLiteConnection.Open();

        using (SQLiteCommand sqCommand = new SQLiteCommand())
        {
          sqCommand.Connection = sqLiteConnection;
          strSql = @"Update Marcas                    
                    set Nombre=@Nombre, Descuento=@Descuento ,
                    Coef1=@Coef1,
                    Coef2=@Coef2,
                    ListaId=@ListaId,
                    Fijo=@Fijo,
                    MarcaId=@MarcaId
                    where id=@Id";
          sqCommand.CommandText = strSql;
          sqCommand.Parameters.AddWithValue("@Nombre", item.Nombre);
          // Parameters are matched by name, so the order of these AddWithValue calls need not
          // follow the order in the SQL text.
          sqCommand.Parameters.AddWithValue("@Id", item.Id);
          sqCommand.Parameters.AddWithValue("@Descuento", item.Descuento);
          sqCommand.Parameters.AddWithValue("@Coef1", item.Coef1);
          sqCommand.Parameters.AddWithValue("@Coef2", item.Coef2);
          sqCommand.Parameters.AddWithValue("@ListaId", item.ListaId);
          sqCommand.Parameters.AddWithValue("@Fijo", item.Fijo);
          sqCommand.Parameters.AddWithValue("@MarcaId", item.MarcaId);
          sqCommand.ExecuteNonQuery();
        }
      }
    }
    /// <summary>
    /// Removes the rows whose id matches; a missing id deletes nothing and raises no error.
    /// </summary>
    public void Delete(int id)
    {
      var strSql = "";
      using (SQLiteConnection sqLiteConnection = Kiosco.D_GeneralBD.CreateConnectionLite2())
      {
        sqLiteConnection.Open();

        using (SQLiteCommand sqCommand = new SQLiteCommand())
        {
          sqCommand.Connection = sqLiteConnection;
          strSql = @"delete from Marcas                   
                    where id=@Id";
          sqCommand.CommandText = strSql;
          sqCommand.Parameters.AddWithValue("@Id", id);
          // ExecuteScalar still runs the delete; its returned value is ignored.
          sqCommand.ExecuteScalar();
        }
      }
    }
  }
}
