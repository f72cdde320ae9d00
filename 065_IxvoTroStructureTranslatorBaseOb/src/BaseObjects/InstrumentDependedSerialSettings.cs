using System.Collections.Generic;

namespace IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.BaseObjects
{
    /// <summary>
    /// The legacy text commands of one instrument family and the reply endings and timeouts they
    /// use. "#num" in a read command stands for the 1-based record number.
    /// </summary>
    public class InstrumentDependedSerialSettings
    {
        public string InstrumentSupported { get; set; }
        public string InstrumentSupportedCode { get; set; }
        public List<string> InstrumentEndLineCommand { get; set; }
        public string ReadMeasurementCommand { get; set; }
        public string ReadMeasurementNameCommand { get; set; }
        public string NumberOfStoredMeasurementsCommand { get; set; }
        public string NumberOfStoredMeasurementNamesCommand { get; set; }
        public string ClearInternalMemoryCommand { get; set; }
        /// <summary>
        /// The command word of one uploaded structure object line.
        /// </summary>
        public string UploadSchemaStructureObject { get; set; }
        public int InstrumentSerialPortTimeOutMiliSeconds { get; set; }
        public int InstrumentUploadSerialPortTimeOutMiliSeconds { get; set; }
    }
}
