/*
 * Holds the raw data of a EuroLink download: the shared RawDataBase lists plus the text encoding.
 * EuroLinkObjects is the entry type, carrying each object's ids, parent links, name, type,
 * measurement time, protocol version and raw strings.
 */
using System;
using System.Collections.Generic;
using System.Text;
using IxvoTro.BaseStructures;

namespace IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.RawData
{
    public class EuroLinkRawData : RawDataBase<EuroLinkObjects>
    {
        public Encoding Encoding { get; set; }

        public EuroLinkRawData()
        {

        }

        /// <summary>
        /// Seeds the instrument list with the given instrument; the parameterless constructor
        /// leaves the list empty.
        /// </summary>
        public EuroLinkRawData(StructureInstrument instrument)
        {
            StructureInstruments.Add(instrument);
        }
    }

    public class EuroLinkObjects
    {
        public List<string> FpStrings { get; set; } = new List<string>();
        public int Id { get; set; }
        public int ParrentId { get; set; }
        public int ParrentInPossitionId { get; set; }
        public string Name { get; set; }
        public int ObjectType { get; set; }
        public DateTime MeasDateTime { get; set; }
        public int ProtocolVersion { get; set; }
        public string AutotestSeq { get; set; }

    }
}
