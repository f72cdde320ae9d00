using System.Collections.Generic;

namespace IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.BaseObjects.TranslatorObjects
{
    /// <summary>
    /// What a program object a function's record becomes.
    /// </summary>
    public enum LinkedBaseObjectType
    {
        FunctionObject,
        Instrument,
        Measurement,
        Inspection
    }

    /// <summary>
    /// Takes the link only when the record's field at IndexId holds Value.
    /// </summary>
    public class LinkedBaseObjectConditional
    {
        public int IndexId { get; set; }
        public string Value { get; set; }
    }

    /// <summary>
    /// The id of the program object (measurement or inspection) a function's record is linked to,
    /// with the conditions that select it.
    /// </summary>
    public class LinkedBaseObject
    {
        public LinkedBaseObjectType LinkType { get; set; }
        public int Id { get; set; }
        public List<LinkedBaseObjectConditional> Conditionals { get; } = new List<LinkedBaseObjectConditional>();
    }
}
