/*
 * Migrates a PvPanels database once. Migrate asks AddColumnIfNotExists for a TEXT column GuId, and
 * only when that column is missing does the utility add it, fill it row by row and then divide
 * every CurrentCoefficient by 1000. An existing GuId column is the only marker that the migration
 * already ran, so later calls change nothing. All SQL goes through one SqlLiteIxvoTro opened in
 * the constructor, and any row that fails to update throws.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Ion.PvDb.Core.Models;

namespace Ion.PvDb.Core.DbContext
{
    /// <summary>
    /// Class used to migrate a database: adds the GuId column and converts CurrentCoefficient from mA/K to A/K.
    /// </summary>
    public class MigrationUtility
    {
        private readonly SqlLiteIxvoTro _sqlLiteIxvoTro;

        /// <summary>
        /// Opens the file writable. The three-argument constructor treats a non-empty pass as the
        /// encryption key, while an empty pass leaves the file unencrypted with its journal turned
        /// off.
        /// </summary>
        public MigrationUtility(string filePathName, string pass)
        {
            _sqlLiteIxvoTro = new SqlLiteIxvoTro(filePathName, pass, false);
        }

        /// <summary>
        /// Adds a new column to the specified table if it does not exist.
        /// </summary>
        /// <param name="tableName">The name of the table.</param>
        /// <param name="newColumnName">The name of the new column.</param>
        /// <param name="columnDefinition">The definition of the new column (e.g., "TEXT").</param>
        public void AddColumnIfNotExists(string tableName, string newColumnName, string columnDefinition)
        {
            // Check if the column already exists
            var columns = _sqlLiteIxvoTro.GetDataTable($"PRAGMA table_info({tableName});");
            var columnExists = false;

            foreach (DataRow column in columns.Rows)
            {
                if (column["name"].ToString().Equals(newColumnName, StringComparison.OrdinalIgnoreCase))
                {
                    columnExists = true;
                    break;
                }
            }

            // Both data steps sit inside this branch, so they run only on the call that actually
            // adds the column; the ALTER must come first because AddGuidToAllRows writes into the
            // new column.
            if (!columnExists)
            {
                //Create new column GuId and generate data for it
                _sqlLiteIxvoTro.ExecuteNonQuery($"ALTER TABLE {tableName} ADD COLUMN {newColumnName} {columnDefinition};");
                // The conversion that follows always works on PvPanels, whatever tableName is, so
                // adding a missing column to any other table would also divide the PvPanels
                // coefficients again.
                AddGuidToAllRows(tableName);

                //Convert CurrentCoefficient column from mA/K to A/K
                ConvertCurrentCoefficientFrommAtoA();
            }
        }

        /// <summary>
        /// Can run on every open: once PvPanels has GuId it returns without changes.
        /// </summary>
        public void Migrate()
        {
            AddColumnIfNotExists("PvPanels", "GuId", "TEXT");
        }

        private void AddGuidToAllRows(string tableName)
        {
            var checkCurrentCoefTypeData= _sqlLiteIxvoTro.GetDataTable($"SELECT * FROM {tableName}");
            foreach (DataRow dbRow in checkCurrentCoefTypeData.Rows)
            {
                int id = Convert.ToInt32(dbRow["Id"]);
                // The GuId written back is whatever the PvModule built from this row holds; the
                // row's other values are only read.
                var dataFromDb = ConvertDataRowToPvModule(dbRow);

                bool result = _sqlLiteIxvoTro.Update(
                    tableName,
                    new Dictionary<string, string> { { "GuId", dataFromDb.GuId } },
                    $"Id={id}");

                // Update reports failure as false instead of throwing, so it is turned into an
                // exception here, stopping the loop at the first failing row.
                if (!result)
                {
                    throw new Exception($"Error updating CurrentCoefficient for row with Id ={id} in the table!");
                }
            }
        }

        /// <summary>
        /// Converts the CurrentCoefficient column from mA/K to A/K.
        /// </summary>
        private void ConvertCurrentCoefficientFrommAtoA()
        {
            // Select the data to check CurrentCoefficient data type
            var checkCurrentCoefTypeData = _sqlLiteIxvoTro.GetDataTable("SELECT Id, CurrentCoefficient FROM PvPanels");

            foreach (DataRow row in checkCurrentCoefTypeData.Rows)
            {
                int id = Convert.ToInt32(row["Id"]);
                double currentCoefficient = Convert.ToDouble(row["CurrentCoefficient"]) / 1000.0;

                // Update the CurrentCoefficient to A/K data type
                bool result = _sqlLiteIxvoTro.Update(
                    "PvPanels",
                    new Dictionary<string, string> { { "CurrentCoefficient", currentCoefficient.ToString(System.Globalization.CultureInfo.InvariantCulture) } },
                    $"Id={id}");

                if (!result)
                {
                    throw new Exception($"Error updating CurrentCoefficient for row with Id={id} in the table!");
                }
            }
        }

        /// <summary>
        /// Direct casts need each stored value to have exactly that type: a NULL in a non-nullable
        /// field such as NominalPower throws InvalidCastException, the nullable fields map NULL to
        /// null, and CellType turns NULL into an empty string.
        /// </summary>
        private PvModule ConvertDataRowToPvModule(DataRow row)
        {
            var foundModule = new PvModule
            {
                ShortName = { Value = (string)row["ShortName"] },
                ModuleType = { Value = (string)row["ModuleType"] },
                Supplier = { Value = (string)row["Supplier"] },
                NominalPower = { Value = (double)row["NominalPower"] },
                Vmpp = { Value = (double)row["Vmpp"] },
                Impp = { Value = (double)row["Impp"] },
                Voc = { Value = (double)row["Voc"] },
                Isc = { Value = (double)row["Isc"] },
                Noct = { Value = row["Noct"] is DBNull ? null : (double?)row["Noct"] },
                CurrentCoefficient = { Value = (double)row["CurrentCoefficient"] },
                VoltageCoefficient = { Value = (double)row["VoltageCoefficient"] },
                PowerCoefficient = { Value = row["PowerCoefficient"] is DBNull ? null : (double?)row["PowerCoefficient"] },
                SerialResistance = { Value = row["SerialResistance"] is DBNull ? null : (double?)row["SerialResistance"] },
                PosPowerTolerance = { Value = row["PosPowerTolerance"] is DBNull ? null : (double?)row["PosPowerTolerance"] },
                NegPowerTolerance = { Value = row["NegPowerTolerance"] is DBNull ? null : (double?)row["NegPowerTolerance"] },
                CellType = { Value = row["CellType"].ToString() },
                NumberOfCells = { Value = row["NumberOfCells"] is DBNull ? null : (long?)row["NumberOfCells"] },
                MaxSystemVoltageEu = { Value = row["MaxSystemVoltageEu"] is DBNull ? null : (double?)row["MaxSystemVoltageEu"] }
            };

            return foundModule;
        }
    }
}
