using System;
using System.IO;
using System.Windows.Forms;
using Microsoft.Extensions.Configuration;

namespace DbConnection
{
    /// <summary>
    /// Does what a program of the suite does at its start: reads its settings file, asks
    /// JallaRel.SqlDatabaseConnector.GetConnectionToken for a working connection (the dialog opens
    /// when the saved one is missing or fails) and prints the connection string it ends with.
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: mono DbConnection.exe <settings.json> [prefix]");
                return 2;
            }
            string path = Path.GetFullPath(args[0]);
            if (!File.Exists(path))
            {
                File.WriteAllText(path, "{}");
            }
            IConfiguration configuration = new ConfigurationBuilder().AddJsonFile(path, optional: false, reloadOnChange: false).Build();

            Application.EnableVisualStyles();
            var token = JallaRel.SqlDatabaseConnector.GetConnectionToken(configuration, args.Length > 1 ? args[1] : "",
                (provider, dbName, server) => null, (provider, dbName) => null, (provider, dbName) => null);
            Console.WriteLine(token.GetConnectionString_ByVars_Decoded());
            return 0;
        }
    }
}
