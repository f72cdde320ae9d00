/*
 * Converts an instrument description both ways between the translator's StructureInstrument and
 * the SDK's IciInstrument. ToIciInstrument copies the identity and seventeen plain fields in an
 * object initializer, then writes each licence into the SDK's licence collection keyed by Id.
 * ToStructureInstrument copies the same seventeen fields around the SDK Guid, appends one licence
 * entry per key/value pair and then sets the generation flag. A field added to only one of the two
 * methods is lost on a round trip.
 */
using Ion.Sdk.Ici.Data;
using IxvoTro.BaseStructures;

namespace IxvoTro.StructureTranslator.Models
{
    /// <summary>
    /// Copies an instrument between the translator's StructureInstrument and the SDK's
    /// IciInstrument, field by field, licences included.
    /// </summary>
    public static class InstrumentExtensions
    {
        /// <summary>
        /// The virtual flag and IsOldGenerationInstrument are not written here, so a caller
        /// converting back must pass virtualInstrument again, and the generation flag is worked out
        /// anew.
        /// </summary>
        public static IciInstrument ToIciInstrument(this StructureInstrument instrument)
        {
            var iciInstrument = new IciInstrument
            {
                Guid = instrument.GuId,
                Producer = instrument.Producer,
                Name = instrument.Name,
                MiName = instrument.MiName,
                InstrumentCode = instrument.InstrumentCode,
                SerialNumber = instrument.SerialNumber,
                SwVersion = instrument.SwVersion,
                HwVersion = instrument.HwVersion,
                Language = instrument.Language,
                UserData = instrument.UserData,
                DocVersion = instrument.DocVersion,
                NumberOfMemoryLevels = instrument.NumberOfMemoryLevels,
                StructureGuId = instrument.StructureGuId,
                ProfileCode = instrument.ProfileCode,
                CommProtocolVersion = instrument.CommProtocolVersion,
                BinaryMemoryLevelSystemVersion = instrument.BinaryMemoryLevelSystemVersion,
                InstrumentDbId = instrument.InstrumentDbId,
                CalibrationDate = instrument.CalibrationDate,
            };

            foreach (var licence in instrument.Licences)
            {
                // Written through the indexer by licence Id, so entries are keyed by Id.
                iciInstrument.Licences[licence.Id] = licence.Value;
            }

            return iciInstrument;
        }

        /// <summary>
        /// The SDK's Guid becomes the overriding GuId, so the instrument keeps its identity.
        /// </summary>
        public static StructureInstrument ToStructureInstrument(this IciInstrument instrument, bool virtualInstrument)
        {
            // The constructor takes the identity and the virtual flag; virtualInstrument comes
            // only from the caller, since ToIciInstrument writes no such flag.
            var structureInstrument = new StructureInstrument(instrument.Guid, virtualInstrument)
            {
                Producer = instrument.Producer,
                Name = instrument.Name,
                MiName = instrument.MiName,
                InstrumentCode = instrument.InstrumentCode,
                SerialNumber = instrument.SerialNumber,
                SwVersion = instrument.SwVersion,
                HwVersion = instrument.HwVersion,
                Language = instrument.Language,
                UserData = instrument.UserData,
                DocVersion = instrument.DocVersion,
                NumberOfMemoryLevels = instrument.NumberOfMemoryLevels,
                StructureGuId = instrument.StructureGuId,
                ProfileCode = instrument.ProfileCode,
                CommProtocolVersion = instrument.CommProtocolVersion,
                BinaryMemoryLevelSystemVersion = instrument.BinaryMemoryLevelSystemVersion,
                InstrumentDbId = instrument.InstrumentDbId,
                CalibrationDate = instrument.CalibrationDate,
            };

            foreach (var licence in instrument.Licences)
            {
                structureInstrument.Licences.Add(new StructureInstrument.InstLicense { Id = licence.Key, Value = licence.Value });
            }

            // Licence lines mark a new-generation instrument, as they do when the instrument's
            // answer is parsed.
            if (instrument.Licences.Count > 0 || instrument.InstrumentDbId != 0)
            {
                // For example, no licences but InstrumentDbId 42 still sets the flag to false;
                // with no licences and InstrumentDbId 0 the flag keeps whatever value the
                // constructor gave it.
                structureInstrument.IsOldGenerationInstrument = false;
            }

            return structureInstrument;
        }
    }
}
