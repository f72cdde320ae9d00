namespace IxvoTro.StructureTranslator.Models.Serial
{
    /// <summary>
    /// The serial port the user chose for the instrument: name, speed and whether it is a
    /// Bluetooth link.
    /// </summary>
    public class SerialPortProperties
    {
        public string Name { get; set; }
        public int Speed { get; set; }
        public bool IsBlueToothConnection { get; set; }
    }
}
