using System.Collections.Generic;
using System.Xml.Linq;
using InterLayer.Common.Statuses;
using InterLayer.Core;
using IxvoTro.BaseStructures;

namespace IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties.Common
{
    /// <summary>
    /// What a measurement and an inspection of the structure share: the id the instrument's record
    /// gives it, its name and status, the instrument that made it and how it is written to XML.
    /// </summary>
    public abstract class TrMeasStructureObjectCommon<T> : StructureBaseCommon<T> where T : BaseCoreEntity
    {
        public string GuId { get; protected set; }

        public string Name { get; set; }

        public GeneralStatusWraper Status { get; set; }

        public StructureInstrument Instrument { get; private set; }

        /// <summary>
        /// The id built from the record (date, time and instrument), by which the same measurement
        /// is known across downloads.
        /// </summary>
        public string MeasurementId { get; private set; }

        public void SetInstrument(StructureInstrument instrument)
        {
            Instrument = instrument;
        }

        public void SetMeasurementId(string measurementId)
        {
            MeasurementId = measurementId;
        }

        /// <summary>
        /// Writes the object; its instrument is added to instruments once.
        /// </summary>
        public abstract XElement ToXml(List<StructureInstrument> instruments);
    }
}
