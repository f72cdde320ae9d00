/*
 * Stores photovoltaic module records in an SQLite table named PvPanels through one SqlLiteIxvoTro
 * instance that the worker creates and disposes. On a new file, CreateDataBase must run first,
 * since it creates the table the inserts target, and it refuses to touch an existing one.
 * FillDataBase turns each PvModule into pairs of column name and text, then writes the whole list
 * in one transaction. GetAllModules reads the rows back into PvModule objects.
 */
using Dapper;
using Ion.PvDb.Core.Models;
using Ion.PvDb.Core.OverLoads;
using Ion.Tools.Results;

namespace Ion.PvDb.Core.DbContext;

public class DataBaseWorker : IDisposable
{
    private readonly SqlLiteIxvoTro _sqlLiteIxvoTro;

    public DataBaseWorker(string dbFile, string pass, bool isReadOnly = false)
    {
        _sqlLiteIxvoTro = new SqlLiteIxvoTro(dbFile, pass, isReadOnly);
    }

    /// <summary>
    /// When sqlite_master already lists PvPanels, this logs a warning and returns a failure with an
    /// empty message and code -1, leaving the table and its rows untouched. The lookup runs outside
    /// the try, so its exceptions reach the caller rather than becoming a failed Result.
    /// </summary>
    public Result CreateDataBase()
    {
        var connection = _sqlLiteIxvoTro.GetConnection();
        var query = "SELECT name FROM sqlite_master WHERE type='table' AND name = 'PvPanels';";
        var result = connection.Query<string>(query).FirstOrDefault();
        if (!string.IsNullOrEmpty(result) && result == "PvPanels")
        {
            IonLogger.Logger.Warning("Table PvPanels exists!");
            return Result.Fail("", -1);
        }

        try
        {
            // Besides Id and GuId, these are the 18 properties PvModule keeps in its property
            // list. Columns without NOT NULL hold the optional values that FillDataBase may leave
            // out.
            var column = new List<string>
            {
                "Id INTEGER PRIMARY KEY",
                "GuId NVARCHAR(38) NOT NULL",
                "Supplier NVARCHAR(256) NOT NULL",
                "ModuleType NVARCHAR(256) NOT NULL",
                "ShortName NVARCHAR(14) NOT NULL",
                "NominalPower DOUBLE NOT NULL",
                "Vmpp DOUBLE NOT NULL",
                "Impp DOUBLE NOT NULL",
                "Voc DOUBLE NOT NULL",
                "Isc DOUBLE NOT NULL",
                "Noct DOUBLE",
                "CurrentCoefficient DOUBLE NOT NULL",
                "VoltageCoefficient DOUBLE NOT NULL",
                "PowerCoefficient DOUBLE",
                "SerialResistance DOUBLE",
                "PosPowerTolerance DOUBLE",
                "NegPowerTolerance DOUBLE",
                "CellType NVARCHAR(64) NOT NULL",
                "NumberOfCells INTEGER",
                "MaxSystemVoltageEu DOUBLE"
            };

            _sqlLiteIxvoTro.CreateTable("PvPanels", column);
            return Result.Ok();
        }
        catch (Exception e)
        {
            IonLogger.Logger.Error(e, "Error creating database!");
            return Result.Fail("Error creating database!", -1);
        }
    }

    /// <summary>
    /// Writes all or nothing: any failed insert throws, and the catch rolls back. An empty list
    /// commits an empty transaction and returns Ok. A null list throws inside the try and ends as a
    /// failure after rollback.
    /// </summary>
    public Result FillDataBase(List<PvModule> modules)
    {
        var transactionStarted = false;
        try
        {
            //Begin data push
            _sqlLiteIxvoTro.ExecuteNonQuery("BEGIN");
            // Set only after BEGIN succeeds, so a failed BEGIN skips a ROLLBACK that would have no
            // open transaction to end.
            transactionStarted = true;
            foreach (var module in modules)
            {
                // Reading GuId hashes the module's values when no id is cached. Numbers become
                // invariant text with up to 12 decimals, e.g. 405.0 becomes "405".
                var dataRecords = new Dictionary<string, string?>
                {
                    { "GuId", module.GuId },
                    { "Supplier", module.SupplierName },
                    { "ModuleType", module.ModuleType.Value },
                    { "ShortName", module.ShortName.Value },
                    { "NominalPower", module.NominalPower.Value.ToStringWithPrecision() },
                    { "Vmpp", module.Vmpp.Value.ToStringWithPrecision() },
                    { "Impp", module.Impp.Value.ToStringWithPrecision() },
                    { "Voc", module.Voc.Value.ToStringWithPrecision() },
                    { "Isc", module.Isc.Value.ToStringWithPrecision() },
                    { "CurrentCoefficient", module.CurrentCoefficient.Value.ToStringWithPrecision() },
                    { "VoltageCoefficient", module.VoltageCoefficient.Value.ToStringWithPrecision() },
                    { "CellType", module.CellType.Value }
                };

                // Optional values are added only when set, so an unset one has no key in the
                // record passed to Insert.
                if (module.Noct.Value is not null)
                {
                    dataRecords.Add("Noct", module.Noct.Value.Value.ToStringWithPrecision());
                }

                if (module.PowerCoefficient.Value is not null)
                {
                    dataRecords.Add("PowerCoefficient", module.PowerCoefficient.Value.Value.ToStringWithPrecision());
                }

                if (module.SerialResistance.Value is not null)
                {
                    dataRecords.Add("SerialResistance", module.SerialResistance.Value.Value.ToStringWithPrecision());
                }

                if (module.PosPowerTolerance.Value is not null)
                {
                    dataRecords.Add("PosPowerTolerance", module.PosPowerTolerance.Value.Value.ToStringWithPrecision());
                }

                if (module.NegPowerTolerance.Value is not null)
                {
                    dataRecords.Add("NegPowerTolerance", module.NegPowerTolerance.Value.Value.ToStringWithPrecision());
                }

                if (module.NumberOfCells.Value is not null)
                {
                    dataRecords.Add("NumberOfCells", module.NumberOfCells.Value.Value.ToString());
                }

                if (module.MaxSystemVoltageEu.Value is not null)
                {
                    dataRecords.Add("MaxSystemVoltageEu",
                        module.MaxSystemVoltageEu.Value.Value.ToStringWithPrecision());
                }

                // Turning false into an exception sends it through the catch, which rolls back the
                // rows this call has already inserted.
                if (!_sqlLiteIxvoTro.Insert("PvPanels", dataRecords))
                {
                    throw new Exception("Error writing to the table PvPanels!");
                }
            }

            _sqlLiteIxvoTro.ExecuteNonQuery("COMMIT");
            return Result.Ok();

            //End data push
        }
        catch (Exception e)
        {
            IonLogger.Logger.Error(e, "Error inserting data!");
            if (transactionStarted)
            {
                try
                {
                    // A failing rollback is only logged; the caller gets the same failure either
                    // way.
                    _sqlLiteIxvoTro.ExecuteNonQuery("ROLLBACK");
                }
                catch (Exception rollbackError)
                {
                    IonLogger.Logger.Error(rollbackError, "Error rolling back data!");
                }
            }
            return Result.Fail("Error inserting data!", -1);
        }
    }


    /// <summary>
    /// Each row sets only Supplier, ShortName and ModuleType, and the ShortName value replaces the
    /// one given to the constructor. The numeric properties keep their defaults;
    /// CreatePvModule.CreateFromDataRow is the method that reads every column. A table with no rows
    /// gives Ok with an empty list.
    /// </summary>
    public Result<List<PvModule>> GetAllModules()
    {
        var resultRows = _sqlLiteIxvoTro.GetDataTable("SELECT * FROM PvPanels");
        var result = new List<PvModule>();
        foreach (System.Data.DataRow row in resultRows.Rows)
        {
            var module = new PvModule(row["GuId"].ToString()!)
            {
                Supplier = { Value = row["Supplier"].ToString()! },
                ShortName = { Value = row["ShortName"].ToString()! },
                ModuleType = { Value = row["ModuleType"].ToString()! }
            };
            result.Add(module);
        }

        return Result.Ok(result);
    }

    public void Dispose()
    {
        _sqlLiteIxvoTro?.Dispose();
    }
}
