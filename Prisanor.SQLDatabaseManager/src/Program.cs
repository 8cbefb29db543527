using System;
using System.Windows.Forms;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Prisanor.Tests")]

namespace Prisanor.SQLDatabaseManager
{
    /// <summary>
    /// The values every form of the manager shares: the settings, the database and server in use,
    /// the language, the administrator and 64-bit flags, and the shared help and progress windows.
    /// </summary>
    static class Program
    {
        public static Prisanor.SQLDatabaseManager.Properties.Settings settings;
        // The database every other part of the product opens (the backup and recalculation
        // services name it too).
        public static string DBName = "MBSData";
        public static string ModuleName = "DBManager";
        public static string ServerName = "";
        public static long LanguageID = 1;
        public static bool IsComputerAdmin = false;
        public static bool Is64BitWindows = false;
        public static HelpDisplay HelpDisplay;
        public static frmInfo frmInfo;

        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new frmSQLManager());
        }
    }
}
