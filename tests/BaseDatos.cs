using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using Kiosco.Datos;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Kiosco.Tests
{
    /// <summary>
    /// Deletes both SQLite files and builds them again from the schema shipped with the data layer,
    /// in the es-AR culture that the code reads and writes dates and numbers in.
    /// </summary>
    public class BaseDatos
    {
        static readonly string Carpeta = Path.GetDirectoryName(new Uri(typeof(D_Manager).Assembly.CodeBase).LocalPath);
        public static readonly string Principal = Path.Combine(Carpeta, "saasBritevo.sqlite");
        public static readonly string Segunda = "c:\\Grupo3Pedidos\\Grupo3lupa.sqlite";

        public BaseDatos()
        {
            Reset();
        }

        public void Reset()
        {
            // Mono's es-AR writes d/M/yyyy and a 12-hour clock; the code cuts dates as a Windows
            // es-AR machine writes them ('01/12/2026 0:00:00').
            var cultura = (CultureInfo)new CultureInfo("es-AR").Clone();
            cultura.DateTimeFormat.ShortDatePattern = "dd/MM/yyyy";
            cultura.DateTimeFormat.LongTimePattern = "H:mm:ss";
            CultureInfo.DefaultThreadCurrentCulture = cultura;
            Thread.CurrentThread.CurrentCulture = cultura;
            foreach (var archivo in new[] { Principal, Segunda, Principal + "-journal", Segunda + "-journal" })
                File.Delete(archivo);
            string esquema = File.ReadAllText(Path.Combine(Carpeta, "schema.sql"));
            var bd = new D_Manager();
            Assert.True(bd.SQLExecuteLite(esquema), "schema on " + Principal);
            Assert.True(bd.SQLExecuteLite2(esquema), "schema on " + Segunda);
        }

        /// <summary>The first value of a query on the main database.</summary>
        public static object Valor(string sql)
        {
            return new D_Manager().GetDTLite(sql).Rows[0][0];
        }

        /// <summary>How many SQLite connections a call leaves open.</summary>
        public static long ConexionesQueDeja(Action llamada)
        {
            GC.Collect();
            GC.WaitForPendingFinalizers();
            long antes = System.Data.SQLite.SQLiteConnection.OpenCount - System.Data.SQLite.SQLiteConnection.CloseCount;
            llamada();
            return System.Data.SQLite.SQLiteConnection.OpenCount - System.Data.SQLite.SQLiteConnection.CloseCount - antes;
        }

        /// <summary>One column of a table, as text.</summary>
        public static string[] Columna(DataTable tabla, string columna)
        {
            return tabla.Rows.Cast<DataRow>().Select(r => Convert.ToString(r[columna])).ToArray();
        }
    }

    [CollectionDefinition("bd")]
    public class ColeccionBaseDatos : ICollectionFixture<BaseDatos>
    {
    }
}
