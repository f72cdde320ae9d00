/*
 * Describes a serial link by port name, baud rate and a Bluetooth flag, with defaults COM1 and
 * 115200. SettingsStr gives "Serial ==> P:COM1, BR:115200, BT:False" for the defaults and leaves
 * out ShowExceptions.
 */
using IxvoTro.StructureTranslator.Models.Connection;

namespace IxvoTro.StructureTranslator.Models.Connection.Serial
{
    public class SerialPhyConnection : IPhyConnection
    {
        public string Name { get; set; } = "COM1";
        public int Speed { get; set; } = 115200;
        public bool IsBlueToothConnection { get; set; }

        public bool ShowExceptions { get; set; }
        public string SettingsStr()
        {
            return $@"Serial ==> P:{Name}, BR:{Speed}, BT:{IsBlueToothConnection}";
        }
    }
}
