/*
 * Rebuilds a full PvModule from one PvPanels row, reading every stored column and keeping the
 * stored GuId instead of recomputing it.
 */
using System.Data;
using Ion.PvDb.Core.Models;

namespace Ion.PvDb.Core.Logic;

public class CreatePvModule
{
    public static PvModule CreateFromDataRow(DataRow row)
    {
        // The casts expect the DataTable to deliver strings, doubles and longs; a value of another
        // type throws InvalidCastException. Optional columns become null only when they hold
        // DBNull.
        var shortName = (string)row["ShortName"];
        var guId = (string)row["GuId"];


        var module = new PvModule(shortName)
        {
            Supplier = { Value = (string)row["Supplier"] },
            ModuleType = { Value = (string)row["ModuleType"] },
            ShortName = { Value = (string)row["ShortName"] },
            NominalPower = { Value = (double)row["NominalPower"] },
            Vmpp = { Value = (double)row["Vmpp"] },
            Impp = { Value = (double)row["Impp"] },
            Voc = { Value = (double)row["Voc"] },
            Isc = { Value = (double)row["Isc"] },
            Noct = { Value = (row["Noct"] is not DBNull) ? (double)row["Noct"] : null },
            CurrentCoefficient = { Value = (double)row["CurrentCoefficient"] },
            VoltageCoefficient = { Value = (double)row["VoltageCoefficient"] },
            PowerCoefficient = { Value = (row["PowerCoefficient"] is not DBNull) ? (double)row["PowerCoefficient"] : null },
            SerialResistance = { Value = (row["SerialResistance"] is not DBNull) ? (double)row["SerialResistance"] : null },
            PosPowerTolerance = { Value = (row["PosPowerTolerance"] is not DBNull) ? (double)row["PosPowerTolerance"] : null },
            NegPowerTolerance = { Value = (row["NegPowerTolerance"] is not DBNull) ? (double)row["NegPowerTolerance"] : null },
            CellType =  { Value = row["CellType"].ToString() },
            NumberOfCells = { Value = (row["NumberOfCells"] is not DBNull) ? (long)row["NumberOfCells"] : null },
            MaxSystemVoltageEu = { Value = (row["MaxSystemVoltageEu"] is not DBNull) ? (double)row["MaxSystemVoltageEu"] : null }
        };
        // Runs after the initializer because each wired setter clears the cached GuId. Set any
        // earlier, the stored id would be wiped and then recomputed from the values.
        module.SetGuId(guId);
        return module;
    }
}
