/*
 * Names the eighteen fields that ConvertDataRowToPvModule reads from a PvPanels row; values run
 * from Supplier = 0 to MaxSystemVoltageEu = 17.
 */
namespace Ion.PvDb.Core.Models
{
    public enum PvModulePropertyType
    {
        Supplier,
        ModuleType,
        ShortName,
        NominalPower,
        Vmpp,
        Impp,
        Voc,
        Isc,
        Noct,
        CurrentCoefficient,
        VoltageCoefficient,
        PowerCoefficient,
        SerialResistance,
        PosPowerTolerance,
        NegPowerTolerance,
        CellType,
        NumberOfCells,
        MaxSystemVoltageEu
    }
}
