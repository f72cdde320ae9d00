/*
 * Models one photovoltaic module as a set of PvModuleProp objects, each holding a value, a unit
 * and its property type. Each setter wired in Init calls back into the module to clear its cached
 * GuId. The GuId getter recomputes the id through GuIdCalculator whenever that cache is empty, so
 * the id follows the current values unless SetGuId has stored one. Init also builds the ordered
 * property list returned by GetAllProperties.
 */
using Ion.PvDb.Core.Logic;
using Ion.PvDb.Core.Models;
using Newtonsoft.Json;

namespace Ion.PvDb.Core.Models;

public class PvModule
{
    /// <summary>
    /// Holds the 18 properties stored in the database, in the same order as the PvPanels columns;
    /// BifacialityFactor is not in it.
    /// </summary>
    private readonly List<PvModuleBase> _pvModules = new();
    private string _guId = string.Empty;

    [JsonIgnore]
    public string GuId
    {
        get
        {
            // The first read after a change hashes all values. Later reads return the cached
            // string until a wired setter clears it again.
            if (string.IsNullOrEmpty(_guId))
            {
                _guId = GuIdCalculator.CalculatePvModuleGuId(this);
            }

            return _guId;
        }
    }

    public PvModuleProp<string> Supplier { get; } = new PvModuleProp<string>(PvModulePropertyType.Supplier, "");

    /// <summary>
    /// JsonIgnore keeps these string shortcuts and GuId out of Newtonsoft output, so serialized
    /// JSON holds only the PvModuleProp objects.
    /// </summary>
    [JsonIgnore]
    public string SupplierName => Supplier.Value;

    public PvModuleProp<string> ModuleType { get; } = new PvModuleProp<string>(PvModulePropertyType.ModuleType, "");
    [JsonIgnore]
    public string ModuleTypeName => ModuleType.Value;

    public PvModuleProp<string> ShortName { get; } = new PvModuleProp<string>(PvModulePropertyType.ShortName, "");
    [JsonIgnore]
    public string ModuleShortName => ShortName.Value;

    public PvModuleProp<double> NominalPower { get; } = new PvModuleProp<double>(PvModulePropertyType.NominalPower, "W");

    public PvModuleProp<double> Vmpp { get; } = new PvModuleProp<double>(PvModulePropertyType.Vmpp, "V");

    public PvModuleProp<double> Impp { get; } = new PvModuleProp<double>(PvModulePropertyType.Impp, "A");

    public PvModuleProp<double> Voc { get; } = new PvModuleProp<double>(PvModulePropertyType.Voc, "V");

    public PvModuleProp<double> Isc { get; } = new PvModuleProp<double>(PvModulePropertyType.Isc, "A");

    public PvModuleProp<double?> Noct { get; } = new PvModuleProp<double?>(PvModulePropertyType.Noct, "°C");

    public PvModuleProp<double> CurrentCoefficient { get; } =
        new PvModuleProp<double>(PvModulePropertyType.CurrentCoefficient, "A/⁰C");

    public PvModuleProp<double> VoltageCoefficient { get; } =
        new PvModuleProp<double>(PvModulePropertyType.VoltageCoefficient, "V/⁰C");

    public PvModuleProp<double?> PowerCoefficient { get; } =
        new PvModuleProp<double?>(PvModulePropertyType.PowerCoefficient, "%/⁰C");

    public PvModuleProp<double?> SerialResistance { get; } =
        new PvModuleProp<double?>(PvModulePropertyType.SerialResistance, "Ω");

    public PvModuleProp<double?> PosPowerTolerance { get; } =
        new PvModuleProp<double?>(PvModulePropertyType.PosPowerTolerance, "%");

    public PvModuleProp<double?> NegPowerTolerance { get; } =
        new PvModuleProp<double?>(PvModulePropertyType.NegPowerTolerance, "%");

    public PvModuleProp<string> CellType { get; } = new PvModuleProp<string>(PvModulePropertyType.CellType, "");

    public PvModuleProp<long?> NumberOfCells { get; } =
        new PvModuleProp<long?>(PvModulePropertyType.NumberOfCells, "");

    public PvModuleProp<double?> MaxSystemVoltageEu { get; } =
        new PvModuleProp<double?>(PvModulePropertyType.MaxSystemVoltageEu, "V");

    /// <summary>
    /// Share of rear-side power of a bifacial module; the instruments carry it, the database does not.
    /// </summary>
    public PvModuleProp<double?> BifacialityFactor { get; } =
        new PvModuleProp<double?>(PvModulePropertyType.BifacialityFactor, "");

    public PvModule()
    {
        Init();
    }

    public PvModule(string shortModuleName)
    {
        Init();

        // ShortName gets no clear callback in Init, so this assignment leaves the id cache alone,
        // matching its exclusion from the hash.
        ShortName.Value = shortModuleName;
    }

    /// <summary>
    /// A setter invokes its callback only after SetDelegate, so Init runs first in both
    /// constructors. Every wired property clears the id when it changes.
    /// </summary>
    private void Init()
    {
        Supplier.SetDelegate(ClearGuId);
        ModuleType.SetDelegate(ClearGuId);
        NominalPower.SetDelegate(ClearGuId);
        Vmpp.SetDelegate(ClearGuId);
        Impp.SetDelegate(ClearGuId);
        Voc.SetDelegate(ClearGuId);
        Isc.SetDelegate(ClearGuId);
        Noct.SetDelegate(ClearGuId);
        CurrentCoefficient.SetDelegate(ClearGuId);
        VoltageCoefficient.SetDelegate(ClearGuId);
        CurrentCoefficient.SetDelegate(ClearGuId);
        PowerCoefficient.SetDelegate(ClearGuId);
        SerialResistance.SetDelegate(ClearGuId);
        PosPowerTolerance.SetDelegate(ClearGuId);
        NegPowerTolerance.SetDelegate(ClearGuId);
        CellType.SetDelegate(ClearGuId);
        NumberOfCells.SetDelegate(ClearGuId);
        MaxSystemVoltageEu.SetDelegate(ClearGuId);

        _pvModules.Add(Supplier);
        _pvModules.Add(ModuleType);
        _pvModules.Add(ShortName);
        _pvModules.Add(NominalPower);
        _pvModules.Add(Vmpp);
        _pvModules.Add(Impp);
        _pvModules.Add(Voc);
        _pvModules.Add(Isc);
        _pvModules.Add(Noct);
        _pvModules.Add(CurrentCoefficient);
        _pvModules.Add(VoltageCoefficient);
        _pvModules.Add(PowerCoefficient);
        _pvModules.Add(SerialResistance);
        _pvModules.Add(PosPowerTolerance);
        _pvModules.Add(NegPowerTolerance);
        _pvModules.Add(CellType);
        _pvModules.Add(NumberOfCells);
        _pvModules.Add(MaxSystemVoltageEu);
    }


    private void ClearGuId()
    {
        _guId = string.Empty;
    }

    /// <summary>
    /// Returns a read-only view over the internal list. Callers can read and set each property's
    /// Value but cannot add or remove entries.
    /// </summary>
    public IList<PvModuleBase> GetAllProperties()
    {
        return _pvModules.AsReadOnly();
    }

    /// <summary>
    /// Stores a known id, such as one read from the database. A later change to any wired property
    /// clears it, after which GuId is recomputed.
    /// </summary>
    internal void SetGuId(string guId)
    {
        _guId = guId;
    }
}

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
    MaxSystemVoltageEu,
    BifacialityFactor
}

public abstract class PvModuleBase
{
    protected Action? ClearGuid;

    public PvModulePropertyType PropertyType { get; }

    /// <summary>
    /// The enum member's text, e.g. PvModulePropertyType.Vmpp gives "Vmpp".
    /// </summary>
    public string Name => PropertyType.ToString();

    public string? Unit { get; set; }

    protected PvModuleBase(PvModulePropertyType type, string unit)
    {
        PropertyType = type;
        // Unit has no initializer, so it is always null here and the given unit is always stored.
        // The matching check in PvModuleProp then only repeats the assignment when the unit is
        // empty.
        if (string.IsNullOrEmpty(Unit))
        {
            Unit = unit;
        }
    }
}

public class PvModuleProp<T> : PvModuleBase
{
    /// <summary>
    /// default! leaves strings and nullable numbers null and plain numbers 0 until set;
    /// GuIdCalculator skips the nulls but hashes the zeros.
    /// </summary>
    private T _value = default!;

    public T Value
    {
        get => _value;
        // Every assignment, even of an equal value, clears the owner's cached GuId once a callback
        // is set. Before SetDelegate the callback is null, and nothing else happens.
        set
        {
            _value = value;
            ClearGuid?.Invoke();
        }
    }

    public PvModuleProp(PvModulePropertyType type, string unit) : base(type, unit)
    {
        if (string.IsNullOrEmpty(Unit))
        {
            Unit = unit;
        }
    }

    internal void SetDelegate(Action clearGuid)
    {
        ClearGuid = clearGuid;
    }
}
