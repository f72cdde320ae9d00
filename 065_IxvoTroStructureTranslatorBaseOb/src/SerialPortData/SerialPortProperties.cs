namespace IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.SerialPortData
{
    /// <summary>
    /// The serial port an instrument hangs on, and the chunk size of file transfers over it.
    /// </summary>
    public class SerialPortProperties
    {
        public string Name { get; set; }
        public int Speed { get; set; }
        /// <summary>
        /// Milliseconds to wait around opening a Bluetooth port; null for a cable.
        /// </summary>
        public int? BlueToothLagIn_ms { get; set; }
        /// <summary>
        /// Bytes per packet of a file transfer (the instrument's COM_BUF_SIZE).
        /// </summary>
        public int UploadDownloadBufferSize { get; set; }
    }
}
