/*
 * Tests the PV module SQLite database. It covers DataBaseWorker creating, filling and listing it,
 * MigrationUtility updating an old PvPanels table, and a query through SqlLiteIxvoTro. Each test
 * gets its own temp database path, which Dispose deletes afterwards.
 */
using System;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using Ion.PvDb.Core.DbContext;
using Ion.PvDb.Core.Models;
using Xunit;

namespace Manager.Tests.SdkAggregator
{
    public class PvDatabaseTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so the GUID in the name gives every test its
        /// own file.
        /// </summary>
        private readonly string _file = Path.Combine(Path.GetTempPath(), "pv-" + Guid.NewGuid().ToString("N") + ".db");

        public void Dispose()
        {
            File.Delete(_file);
        }

        private static PvModule Module(string name)
        {
            // The nested initializers set Value on each module's existing value holders; only the
            // name differs between the modules built here.
            return new PvModule(name)
            {
                Supplier = { Value = "Sun" }, ModuleType = { Value = "Mono 300" }, ShortName = { Value = name },
                NominalPower = { Value = 300 }, Vmpp = { Value = 32.5 }, Impp = { Value = 9.23 }, Voc = { Value = 39.8 },
                Isc = { Value = 9.75 }, CurrentCoefficient = { Value = 0.05 }, VoltageCoefficient = { Value = -0.29 },
                CellType = { Value = "mono" }, NumberOfCells = { Value = 60 }
            };
        }

        [Fact]
        public void DatabaseIsCreatedOnceFilledAndListed()
        {
            using (var worker = new DataBaseWorker(_file, ""))
            {
                Assert.True(worker.CreateDataBase().IsSuccess);
                // A second CreateDataBase on the same file fails, so creation succeeds only once.
                Assert.True(worker.CreateDataBase().IsFailed);
                Assert.True(worker.FillDataBase(new[] { Module("SP-300"), Module("SP-310") }.ToList()).IsSuccess);

                var modules = worker.GetAllModules().Value;
                // Modules come back in the order they were filled, each with the shared supplier.
                Assert.Equal(new[] { "SP-300", "SP-310" }, modules.Select(m => m.ShortName.Value));
                Assert.All(modules, m => Assert.Equal("Sun", m.Supplier.Value));
            }
        }

        [Fact]
        public void MigrationAddsGuIdsAndConvertsCurrentCoefficientOnlyOnce()
        {
            using (var connection = new SQLiteConnection("Data Source=" + _file + ";"))
            {
                connection.Open();
                // Builds the old layout by hand, with no GuId column and one row whose
                // CurrentCoefficient is 5.5.
                new SQLiteCommand("CREATE TABLE PvPanels (Id INTEGER PRIMARY KEY, Supplier TEXT, ModuleType TEXT, ShortName TEXT, " +
                                  "NominalPower DOUBLE, Vmpp DOUBLE, Impp DOUBLE, Voc DOUBLE, Isc DOUBLE, Noct DOUBLE, CurrentCoefficient DOUBLE, " +
                                  "VoltageCoefficient DOUBLE, PowerCoefficient DOUBLE, SerialResistance DOUBLE, PosPowerTolerance DOUBLE, " +
                                  "NegPowerTolerance DOUBLE, CellType TEXT, NumberOfCells INTEGER, MaxSystemVoltageEu DOUBLE); " +
                                  "INSERT INTO PvPanels (Supplier, ModuleType, ShortName, NominalPower, Vmpp, Impp, Voc, Isc, CurrentCoefficient, " +
                                  "VoltageCoefficient, CellType, NumberOfCells) VALUES ('Sun', 'Mono', 'SP', 300.0, 32.5, 9.23, 39.8, 9.75, 5.5, -0.29, 'mono', 60);",
                    connection).ExecuteNonQuery();
            }

            // Migration runs twice, yet the row must end at 0.0055 (5.5 divided by 1000) and not
            // at 0.0000055, so the conversion applies only once.
            new MigrationUtility(_file, "").Migrate();
            new MigrationUtility(_file, "").Migrate();

            using (var db = new Ion.PvDb.Core.DbContext.SqlLiteIxvoTro(_file, "", true))
            {
                var row = db.GetDataTable("SELECT GuId, CurrentCoefficient FROM PvPanels").Rows[0];
                Assert.Equal(0.0055, Convert.ToDouble(row["CurrentCoefficient"]), 10);
                // The GuId added by migration is P followed by 32 uppercase hex digits.
                Assert.Matches("^P[0-9A-F]{32}$", (string)row["GuId"]);
            }
        }

        [Fact]
        public void QueryRepeatingAKeyValueIsRead()
        {
            using (var db = new Ion.PvDb.Core.DbContext.SqlLiteIxvoTro(_file, "", false, true, false))
            {
                db.ExecuteNonQuery("CREATE TABLE Cells (Id INTEGER PRIMARY KEY, Name TEXT); INSERT INTO Cells VALUES (1, 'mono'); INSERT INTO Cells VALUES (2, 'poly');");

                // The self join pairs each Id with each Name, so each key value appears in two
                // rows; all four rows must be read, in order, with their values.
                var table = db.GetDataTable("SELECT a.Id, b.Name FROM Cells a, Cells b ORDER BY a.Id, b.Name");

                Assert.Equal(new[] { "1 mono", "1 poly", "2 mono", "2 poly" }, table.Rows.Cast<System.Data.DataRow>().Select(r => r["Id"] + " " + r["Name"]));
            }
        }
    }
}
