/*
 * Decodes the legacy family id from an instrument profile code and turns it into the current
 * InstrumentFamily value. The mapping does not follow the names: EuroLink becomes Pat, Classic
 * becomes Euro and AlwaysOn becomes MultiLink, while PatLink, Other and Unknown keep their names.
 */
using Ion.Sdk.Ici;
using Ion.Sdk.Ici.Data;
using IxvoTro.Legacy.Models.Translator.ModelComponents;
using IxvoTro.Legacy.Primitives;
using IxvoTro.StructureTranslator.Models;

namespace IxvoTro.Legacy.Instruments
{
    public class InstrumentFamilyHelper
    {
        public static InstrumentFamily GetInstrumentFamily(string profile)
        {
            var profileFamily = InstrumentDecoderHelper.DecodeOldInstrumentFamilyFromProfileCode(profile);
            switch (profileFamily)
            {
                case OldInstrumentFamilyId.EuroLink:
                    return InstrumentFamily.Pat;
                case OldInstrumentFamilyId.Classic:
                    return InstrumentFamily.Euro;
                case OldInstrumentFamilyId.PatLink:
                    return InstrumentFamily.PatLink;
                case OldInstrumentFamilyId.AlwaysOn:
                    return InstrumentFamily.MultiLink;
                case OldInstrumentFamilyId.Other:
                    return InstrumentFamily.Other;
                // Unknown and any legacy value not listed here both give Unknown, so every decoded
                // value gets a family.
                case OldInstrumentFamilyId.Unknown:
                    return InstrumentFamily.Unknown;
                default:
                    return InstrumentFamily.Unknown;
            }
        }
    }
}
