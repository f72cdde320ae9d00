/*
 * Models PatLink downloads. PatLinkData keeps each instrument both in the shared list and in a
 * dictionary keyed by internal id, and it holds PatLinkObject entries. A PatLinkObject is built
 * from a PatLinkRawObject by copying the shared base data, then gains a list of functions whose
 * parameters can be acknowledged one by one.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using IxvoTro.BaseStructures;

namespace IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.RawData;

public class PatLinkData : RawDataBase<PatLinkObject>
{
    public Dictionary<int, StructureInstrument> InstDictionary { get; } = new();

    public void AddStructureInstrument(int internalId, StructureInstrument inst)
    {
        // The dictionary is filled first, so a duplicate internalId throws before the list
        // changes, and the two collections stay in step.
        InstDictionary.Add(internalId, inst);
        StructureInstruments.Add(inst);
    }
}

public class PatLinkObject : PatLinkObjectBaseData
{
    public List<PatLinkSingleFunction> Functions { get; } = new List<PatLinkSingleFunction>();

    public PatLinkObject()
    { }

    public PatLinkObject(PatLinkRawObject rowObject)
    {
        // Reflects over PatLinkObjectBaseData only, so just the shared fields are copied and
        // Functions starts empty.
        foreach (var prop in typeof(PatLinkObjectBaseData).GetProperties())
        {
            var value = prop.GetValue(rowObject, null);
            prop.SetValue(this, value, null);
        }
    }

    public string GetGuId()
    {
        // Dash-joined ids in project, location, premises, appliance, function order: ids 3, 5, 7,
        // 9 and 11 give "3-5-7-9-11". PatLinkRawObject builds the same key, so raw and built
        // objects can be matched on it.
        return ProjectId.ToString() + "-" + LocationId.ToString() + "-" + PremisesId.ToString() + "-" + ApplianceId.ToString() + "-" + FunctionId.ToString();
    }

    public string GetPath()
    {
        // Uses the names for project, location and premises but the numeric appliance id, then the
        // function name, all joined by '/'.
        return this.Project + "/" + this.Location + "/" + this.Premises + "/" + this.ApplianceId.ToString() + "/" + this.FunctionName;
    }
}

public class PatLinkRawObject : PatLinkObjectBaseData
{
    public string GetGuId()
    {
        return ProjectId.ToString() + "-" + LocationId.ToString() + "-" + PremisesId.ToString() + "-" + ApplianceId.ToString() + "-" + FunctionId.ToString();
    }
}

public class PatLinkObjectBaseData
{
    public string Project { get; set; }
    public int ProjectId { get; set; }
    public string Premises { get; set; }
    public int PremisesId { get; set; }
    public string Location { get; set; }
    public int LocationId { get; set; }
    public string ApplianceTag { get; set; }
    public string ApplianceName { get; set; }
    public int ApplianceId { get; set; }
    public int ApplianceStatus { get; set; }
    public DateTime TestDate { get; set; }
    public DateTime? RetestDate { get; set; }
    public string Comment { get; set; }
    public string FunctionName { get; set; }
    public int FunctionId { get; set; }
    public StructureInstrument Instrument { get; set; }
    /// <summary>
    /// -1 marks that no instrument is assigned, for the first and the second instrument alike.
    /// </summary>
    public int InstrumentId { get; set; } = -1;
    public StructureInstrument Instrument2 { get; set; }
    public int InstrumentId2 { get; set; } = -1;
}

public class PatLinkSingleFunction
{
    public List<PatLinkParameter> ParameterList { get; set; } = new List<PatLinkParameter>();
    public int FunctionStatus { get; set; }
    public string Result { get; set; }
    public string Quantity { get; set; }
    public string Limit { get; set; }
}

public class PatLinkParameter
{
    public PatLinkParameter(int possId, string val, string name)
    {
        PossId = possId;
        Value = val;
        Name = name;
    }

    public string Name { get; }
    public int PossId { get; }
    public string Value { get; }
    /// <summary>
    /// Starts false and can only be set to true through AckParameter; name, position and value are
    /// fixed at construction.
    /// </summary>
    public bool Ack { get; private set; }

    public void AckParameter()
    {
        Ack = true;
    }
}
