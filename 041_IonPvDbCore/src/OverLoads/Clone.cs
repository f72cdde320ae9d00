/*
 * Copies a PvModule's values into a new instance and carries over the source's id. It reads
 * source.GuId first, so an uncomputed id is calculated once from the source rather than left
 * empty.
 */
using Ion.PvDb.Core.Models;

namespace Ion.PvDb.Core.OverLoads;

public static class Clone
{
    /// <summary>
    /// Extension form of CloneModule, callable as module.ClonePvModule().
    /// </summary>
    public static PvModule ClonePvModule(this PvModule module)
    {
        return CloneModule(module);
    }

    public static PvModule CloneModule(PvModule module)
    {
        // Read before copying, because each assignment below clears the new module's cached id;
        // that is why SetGuId has to come after all of them.
        var guId = module.GuId;
        var newModule = new PvModule();
        newModule.Supplier.Value = module.Supplier.Value;
        newModule.ModuleType.Value = module.ModuleType.Value;
        newModule.ShortName.Value = module.ShortName.Value;
        newModule.NominalPower.Value = module.NominalPower.Value;
        newModule.Vmpp.Value = module.Vmpp.Value;
        newModule.Impp.Value = module.Impp.Value;
        newModule.Voc.Value = module.Voc.Value;
        newModule.Isc.Value = module.Isc.Value;
        newModule.CurrentCoefficient.Value = module.CurrentCoefficient.Value;
        newModule.VoltageCoefficient.Value = module.VoltageCoefficient.Value;
        newModule.CellType.Value = module.CellType.Value;
        // Optional values are copied only when set. A new module already holds null for them, so
        // the copy matches either way.
        if(module.Noct.Value is not null)
        {
            newModule.Noct.Value = module.Noct.Value;
        }

        if(module.PowerCoefficient.Value is not null)
        {
            newModule.PowerCoefficient.Value = module.PowerCoefficient.Value;
        }

        if(module.SerialResistance.Value is not null)
        {
            newModule.SerialResistance.Value = module.SerialResistance.Value;
        }

        if(module.PosPowerTolerance.Value is not null)
        {
            newModule.PosPowerTolerance.Value = module.PosPowerTolerance.Value;
        }

        if(module.NegPowerTolerance.Value is not null)
        {
            newModule.NegPowerTolerance.Value = module.NegPowerTolerance.Value;
        }

        if(module.NumberOfCells.Value is not null)
        {
            newModule.NumberOfCells.Value = module.NumberOfCells.Value;
        }

        if(module.MaxSystemVoltageEu.Value is not null)
        {
            newModule.MaxSystemVoltageEu.Value = module.MaxSystemVoltageEu.Value;
        }
        newModule.SetGuId(guId);

        return newModule;
    }
}
