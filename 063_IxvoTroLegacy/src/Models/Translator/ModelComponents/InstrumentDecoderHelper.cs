using IxvoTro.BaseStructures.InstrumentsDefinitions;
using IxvoTro.Legacy.Primitives;

namespace IxvoTro.Legacy.Models.Translator.ModelComponents
{
    public static class InstrumentDecoderHelper
    {
        /// <summary>
        /// Looks the profile code up in the supported-instrument definitions and names the old
        /// program family of its group: the PAT testers were read with EuroLink, the Eurotests
        /// are the classic ones, PatLink Pro exports are PatLink; a code the definitions do not
        /// hold is Unknown.
        /// </summary>
        public static OldInstrumentFamilyId DecodeOldInstrumentFamilyFromProfileCode(string profileCode)
        {
            var supportInfo = InstrumentsCompatibilityDefinitios.GetInstrumentSupportInfo(profileCode);
            if (supportInfo == null)
            {
                return OldInstrumentFamilyId.Unknown;
            }

            switch (supportInfo.InstrumentGroupCode)
            {
                case InstrumentFamily.DeltaPat:
                case InstrumentFamily.SigmaPat:
                case InstrumentFamily.GammaPat:
                    return OldInstrumentFamilyId.EuroLink;
                case InstrumentFamily.EurotestXe:
                case InstrumentFamily.ObsoleteEurotestsAtXa:
                case InstrumentFamily.MultiserviserXa:
                    return OldInstrumentFamilyId.Classic;
                case InstrumentFamily.PatLinkPro:
                case InstrumentFamily.PatLinkProImport:
                    return OldInstrumentFamilyId.PatLink;
                case InstrumentFamily.UnknownFamily:
                    return OldInstrumentFamilyId.Unknown;
                default:
                    return OldInstrumentFamilyId.Other;
            }
        }
    }
}
