using System.Collections.Generic;

namespace IxvoTro.Legacy.Software.Models
{
    /// <summary>
    /// One instrument row of an aPAT export's InstrumentsExport.json.
    /// </summary>
    internal class JsonInstrument
    {
        public string GuId { get; set; }
        public string Producer { get; set; }
        public string Name { get; set; }
        public string MiName { get; set; }
        public string InstrumentCode { get; set; }
        public string SerialNumber { get; set; }
        public string SwVersion { get; set; }
        public string HwVersion { get; set; }
        public string CalibrationDate { get; set; }
        public string Language { get; set; }
        public string FirmData { get; set; }
        public string User { get; set; }
        public string Profile { get; set; }
    }

    /// <summary>
    /// One structure row of an aPAT export's StrucutureExport.json: the object, its parameters,
    /// the instrument's raw measurement lines and the attached files.
    /// </summary>
    internal class JsonStructureObject
    {
        public string GuId { get; set; }
        public string ParentId { get; set; }
        public int BaseObjectId { get; set; }
        public string Name { get; set; }
        public string Comment { get; set; }
        public List<JsonParameter> Parameters { get; set; } = new List<JsonParameter>();
        public List<JsonMeasurement> Measurements { get; set; } = new List<JsonMeasurement>();
        public List<string> FileAttachments { get; set; } = new List<string>();
    }

    /// <summary>
    /// A parameter holds one value (V) or several id/value pairs (Values).
    /// </summary>
    internal class JsonParameter
    {
        public int Id { get; set; }
        public string V { get; set; }
        public List<JsonArrayIdVal> Values { get; set; } = new List<JsonArrayIdVal>();
    }

    internal class JsonArrayIdVal
    {
        public string Id { get; set; }
        public string V { get; set; }
    }

    internal class JsonMeasurement
    {
        public string StructureInstrumentGuId { get; set; }
        public string OldRawString { get; set; }
    }
}
