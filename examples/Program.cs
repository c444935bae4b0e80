using System;
using System.Globalization;
using System.IO;
using System.Threading;
using Kiosco;
using Kiosco.Datos;
using Kiosco.Negocios;

namespace Kiosco.Example
{
    /// <summary>
    /// The start: builds both databases from the schema when they are missing, adds a cash register
    /// and prints the first one.
    /// </summary>
    class Program
    {
        static void Main(string[] args)
        {
            // Mono's es-AR writes d/M/yyyy and a 12-hour clock; the code cuts dates as a Windows
            // es-AR machine writes them ('01/12/2026 0:00:00').
            var cultura = (CultureInfo)new CultureInfo("es-AR").Clone();
            cultura.DateTimeFormat.ShortDatePattern = "dd/MM/yyyy";
            cultura.DateTimeFormat.LongTimePattern = "H:mm:ss";
            Thread.CurrentThread.CurrentCulture = cultura;
            string carpeta = AppDomain.CurrentDomain.BaseDirectory;
            string esquema = File.ReadAllText(Path.Combine(carpeta, "schema.sql"));
            var bd = new D_Manager();
            if (!File.Exists(Path.Combine(carpeta, "saasBritevo.sqlite")))
                bd.SQLExecuteLite(esquema);
            if (!File.Exists("c:\\Grupo3Pedidos\\Grupo3lupa.sqlite"))
                bd.SQLExecuteLite2(esquema);

            var cajas = new N_Cajas();
            cajas.Add(new E_Caja { Nombre = args.Length > 0 ? args[0] : "Caja de ejemplo" });
            foreach (E_Caja caja in cajas.GetFirst())
                Console.WriteLine("Caja " + caja.Id + ": " + caja.Nombre);
        }
    }
}
