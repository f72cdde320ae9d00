using System.Collections.Generic;
using System.Linq;

namespace Ion.Sdk.Ici
{
    public interface IInstrumentInfo
    {
        /// <summary>
        /// The properties as the instrument sent them, by numeric id; an id may repeat (17, one
        /// line per licence).
        /// </summary>
        IEnumerable<KeyValuePair<int, string>> GetAllRawProperties();

        /// <summary>
        /// The same properties by name (KnownIds.GetName of the id).
        /// </summary>
        IEnumerable<KeyValuePair<string, string>> GetAllProperties();
    }

    /// <summary>
    /// What an instrument tells about itself: numbered properties, the same numbers as its
    /// "NN:value" identity lines.
    /// </summary>
    public class InstrumentInfo : IInstrumentInfo
    {
        private readonly List<KeyValuePair<int, string>> properties;

        public InstrumentInfo(IEnumerable<KeyValuePair<int, string>> properties)
        {
            this.properties = properties.ToList();
        }

        public IEnumerable<KeyValuePair<int, string>> GetAllRawProperties() => properties;

        public IEnumerable<KeyValuePair<string, string>> GetAllProperties()
            => properties.Select(p => new KeyValuePair<string, string>(KnownIds.GetName(p.Key), p.Value));

        public static class KnownIds
        {
            public const int InstrumentCode = 1;
            public const int Name = 2;
            public const int MiName = 3;
            public const int SoftwareVersion = 4;
            public const int HardwareVersion = 5;
            public const int Language = 6;
            public const int SerialNumber = 7;
            public const int UserData = 8;
            public const int DocVersion = 9;
            public const int CalibrationDate = 11;
            public const int MemoryLevels = 12;
            public const int StructureGuid = 13;
            public const int ProfileCode = 14;
            public const int IppProtocolVersion = 15;
            public const int BinaryMemoryVersion = 16;
            public const int Licence = 17;
            public const int DatabaseId = 20;

            private static readonly Dictionary<int, string> Names = typeof(KnownIds).GetFields()
                .Where(f => f.IsLiteral)
                .ToDictionary(f => (int)f.GetRawConstantValue(), f => f.Name);

            /// <summary>
            /// The name of a known id; an unknown id is named by its number.
            /// </summary>
            public static string GetName(int id) => Names.TryGetValue(id, out var name) ? name : id.ToString();
        }
    }
}
