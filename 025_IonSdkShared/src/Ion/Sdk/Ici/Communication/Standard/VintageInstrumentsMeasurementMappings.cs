namespace Ion.Sdk.Ici.Communication.Standard
{
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Maps the measurement ids that the vintage instruments write into their records to the
    /// instrument-independent ids (OriginalId) the translators work with, per decoding type.
    /// </summary>
    public class VintageInstrumentsMeasurementMappings
    {
        public enum DecodingType
        {
            NotDefined,
            Combo,
            EurotestXe,
            EurotestPv
        }

        public class MeasurementInfo
        {
            public DecodingType Type { get; set; }

            public int InstrumentId { get; set; }

            public int OriginalId { get; set; }
        }

        public static VintageInstrumentsMeasurementMappings Instance { get; } = new VintageInstrumentsMeasurementMappings();

        /// <summary>
        /// The mapping rows. The instruments' code tables are not part of this code base, so the
        /// list starts empty and every id decodes as unknown until rows are added.
        /// </summary>
        public List<MeasurementInfo> Mappings { get; } = new List<MeasurementInfo>();

        /// <summary>
        /// Null when the id is unknown for the decoding type.
        /// </summary>
        public MeasurementInfo DecodeMeas(DecodingType type, int instrumentId)
        {
            return Mappings.FirstOrDefault(x => x.Type == type && x.InstrumentId == instrumentId);
        }
    }
}
