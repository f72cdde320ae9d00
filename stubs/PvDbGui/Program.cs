// Stand-in for the PV module database explorer (Ion.PvDbGui.exe), an outside program: shows the
// PV modules of the database it is given, in the culture it is given.
using System;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Mono.Data.Sqlite;

namespace PvDbGuiStandIn
{
    internal static class Program
    {
        /// <summary>
        /// Arguments as the main window passes them: database file, settings folder, database
        /// password (plain SQLite here, so it is not used), culture name.
        /// </summary>
        [STAThread]
        private static void Main(string[] args)
        {
            string dbPath = args.Length > 0 ? args[0].Replace('\\', '/') : "";
            if (args.Length > 3)
                Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture = new CultureInfo(args[3]);

            var list = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };
            list.Columns.Add("Supplier", 160);
            list.Columns.Add("Module type", 160);
            list.Columns.Add("Short name", 160);
            if (File.Exists(dbPath))
            {
                using (var connection = new SqliteConnection("Data Source=" + dbPath + ";Read Only=True"))
                {
                    connection.Open();
                    using (var reader = new SqliteCommand("SELECT Supplier, ModuleType, ShortName FROM PvPanels ORDER BY Supplier", connection).ExecuteReader())
                        while (reader.Read())
                            list.Items.Add(new ListViewItem(new[] { Convert.ToString(reader[0]), Convert.ToString(reader[1]), Convert.ToString(reader[2]) }));
                }
            }

            var form = new Form { Text = "PV modules - " + Path.GetFileName(dbPath), Width = 520, Height = 400 };
            form.Controls.Add(list);
            Application.Run(form);
        }
    }
}
