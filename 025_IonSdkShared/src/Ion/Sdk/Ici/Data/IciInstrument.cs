namespace Ion.Sdk.Ici.Data
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// An instrument as the SDK keeps it in projects and autotest groups: the identity it reports
    /// (MWH lines 01-20) and its licences. Guid is "Serial-yyyyMMdd-SW-HW" unless set otherwise.
    /// </summary>
    public class IciInstrument
    {
        public string Guid { get; set; }

        public string Producer { get; set; }

        public string Name { get; set; }

        public string MiName { get; set; }

        public string InstrumentCode { get; set; }

        public string SerialNumber { get; set; }

        public string SwVersion { get; set; }

        public string HwVersion { get; set; }

        public string Language { get; set; }

        public string UserData { get; set; }

        public string DocVersion { get; set; }

        public int NumberOfMemoryLevels { get; set; }

        public string StructureGuId { get; set; }

        public string ProfileCode { get; set; }

        public string CommProtocolVersion { get; set; }

        public string BinaryMemoryLevelSystemVersion { get; set; }

        public int InstrumentDbId { get; set; }

        public DateTime CalibrationDate { get; set; } = new DateTime(1800, 1, 1);

        public Dictionary<int, string> Licences { get; } = new Dictionary<int, string>();
    }
}
