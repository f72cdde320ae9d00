/*
 * Closed set of string tokens for instrument fields: the private constructor limits instances to
 * the two static fields, and ToString returns each one's StringValue.
 */
namespace Manager.Util
{
    public sealed class MInstrumentStructure
    {
        private MInstrumentStructure(string value)
        {
            StringValue= value;
        }

        public string StringValue { get; private set; }

        public override string ToString()
        {
            return StringValue;
        }

        public static readonly MInstrumentStructure Serial = new MInstrumentStructure("Serial");
        public static readonly MInstrumentStructure LastCalibrationDate = new MInstrumentStructure("LCD");
    }
}
