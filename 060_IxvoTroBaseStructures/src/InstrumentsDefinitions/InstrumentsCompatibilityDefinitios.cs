/*
 * Holds a fixed catalogue of instrument families, with their configuration file names and the
 * profile codes of each instrument model, and finds the family that a profile code belongs to. The
 * static constructor builds the catalogue once from DefineInstruments, keyed by family enum value,
 * before any member is used. GetInstrumentSupportInfo then scans that catalogue.
 * InstrumentSupportInfo groups the models of one family, and InstrumentWithProfiles pairs a model
 * name with its profile codes. Some enum names reuse the numbers of the base families, so they
 * reach the same catalogue entries.
 */
using System.Collections.Generic;
using System.Linq;

namespace IxvoTro.BaseStructures.InstrumentsDefinitions
{
    public enum InstrumentFamily
    {
        UnknownFamily = -1,
        EurotestXe = 0,
        DeltaPat = 1,
        SigmaPat = 2,
        ObsoleteEurotestsAtXa = 3,
        PatLinkProImport = 4,
        MultiserviserXa = 5,
        GammaPat = 6,
        StepContactMeter = 7,
        PatLinkPro = 99, //assigned to dummy object
        NewGenerationInstrument = 100,

        // The names the callers use for the same families.
        Unknown = UnknownFamily,
        DeltaPAT = DeltaPat,
        SigmaPAT = SigmaPat,
        ObsoleteEurotestAtXa = ObsoleteEurotestsAtXa,
        SmartDash = EurotestXe,
        BloodPressure = EurotestXe,
        Ecg = DeltaPat,
        DoubleBp = StepContactMeter,
        ObsoleteBloodPressure = ObsoleteEurotestsAtXa,
        ObsoleteEcg = PatLinkPro
    }

    /// <summary>
    /// Latest Instrument definitions, all this informations could be extracted from sqlite spm packages
    /// >>> show instrumen name >>> show profile codes, profile code are unique codes as xml names too
    /// </summary>
    public class InstrumentsCompatibilityDefinitios
    {
        /// <summary>
        /// Only six families get entries. UnknownFamily, PatLinkProImport, MultiserviserXa,
        /// GammaPat and NewGenerationInstrument have none, so the indexer throws
        /// KeyNotFoundException for them.
        /// </summary>
        public static Dictionary<InstrumentFamily, InstrumentSupportInfo> SupportedInstruments { get; private set; }

        static InstrumentsCompatibilityDefinitios()
        {
            var definedInstruments = DefineInstruments();
            SupportedInstruments = new Dictionary<InstrumentFamily, InstrumentSupportInfo>();
            // When two definitions share a group code, the first in list order is kept and later
            // ones are skipped, instead of making Add throw inside the static constructor.
            foreach (var instrumentSupportInfo in definedInstruments)
                if (!SupportedInstruments.ContainsKey(instrumentSupportInfo.InstrumentGroupCode))
                    SupportedInstruments.Add(instrumentSupportInfo.InstrumentGroupCode, instrumentSupportInfo);
        }

        /// <summary>
        /// Returns the first family that has a model whose profile list contains the code, compared
        /// exactly and case-sensitively. For example, "AJAR" finds the Eurotest entry through its
        /// third "3125 BT" model, and "AQAD" finds Delta Pat. An unknown or null code returns null.
        /// No profile code appears in two families here, so the dictionary's enumeration order does
        /// not change the result.
        /// </summary>
        public static InstrumentSupportInfo GetInstrumentSupportInfo(string profileCode)
        {
            foreach (var instumentGroup in SupportedInstruments.Values)
            {
                if (instumentGroup.InstrumentList.Any(a => a.InstrumentProfiles.Contains(profileCode)))
                    return instumentGroup;
            }

            return null;
        }


        /// <summary>
        /// updated all profiles from 3125 rw
        /// </summary>
        /// <returns></returns>
        private static List<InstrumentSupportInfo> DefineInstruments()
        {
            var allKnownInstruments = new List<InstrumentSupportInfo>();


            // Three models in this family share the name "3125 BT" but have different profile
            // sets, so a model name does not identify a single InstrumentWithProfiles.
            var eurotests = new InstrumentSupportInfo
            {
                InstrumentFamilyName = "Eurotest",
                InstrumentBaseXml = "MI_3102_TF_1_0_0.xml",
                InstrumentBaseObjectTranslationXml = "OBJT_MI_3102_TF_1_0_0.xml",
                InstrumentAutoTestXml = string.Empty,
                InstrumentGroupCode = InstrumentFamily.EurotestXe
            };

            eurotests.InstrumentList.Add(new InstrumentWithProfiles
            {
                InstrumentName = "3102 BT",
                InstrumentProfiles = new List<string>
                    {"ABAA", "ABAB", "ABAC", "ABAD", "ABAE", "ABAG", "ABAI", "ABAJ", "ABAK", "ABAO", "ABAL", "ABAM"}
            }); //3102 BT
            eurotests.InstrumentList.Add(new InstrumentWithProfiles
            {
                InstrumentName = "3102 HBT",
                InstrumentProfiles = new List<string> {"ACAA", "ACAB", "ACAC", "ACAD", "ACAE", "ACAG", "ACAF", "ACAH"}
            }); //3102 HBT
            eurotests.InstrumentList.Add(new InstrumentWithProfiles
                {InstrumentName = "3102 HSE", InstrumentProfiles = new List<string> {"ADAA"}}); //3102 HSE
            eurotests.InstrumentList.Add(new InstrumentWithProfiles
            {
                InstrumentName = "3100 SE",
                InstrumentProfiles = new List<string>
                    {"AEAA", "AEAB", "AEAC", "AEAD", "AEAE", "AEAF", "AEAI", "AEAJ", "AEAK", "AEAG", "AEAM", "AEAL"}
            }); //3100 SE
            eurotests.InstrumentList.Add(new InstrumentWithProfiles
            {
                InstrumentName = "3100 BSE",
                InstrumentProfiles = new List<string> {"AFAA", "AFAB", "AFAC", "AFAD"}
            }); //3100 BSE
            eurotests.InstrumentList.Add(new InstrumentWithProfiles
            {
                InstrumentName = "3125 BT",
                InstrumentProfiles = new List<string> {"AJAA", "AJAB", "AJAC", "AJAJ", "AJAN"}
            }); //3125 BT EU
            eurotests.InstrumentList.Add(new InstrumentWithProfiles
                {InstrumentName = "3125 BT", InstrumentProfiles = new List<string> {"AIAA"}}); //3125 BTUS
            eurotests.InstrumentList.Add(new InstrumentWithProfiles
                {InstrumentName = "3125 BT", InstrumentProfiles = new List<string> {"AJAR"}}); //3125 BT AU


            // Set after the initializer. Eurotest stays false, like the families that never set
            // the flag, and only the two Pat families are true.
            eurotests.IsSqliteReady = false;

            var deltaPat = new InstrumentSupportInfo
            {
                InstrumentFamilyName = "Delta Pat",
                InstrumentBaseXml = "MI_3309_TF_1_0_0.xml",
                InstrumentAutoTestXml = "MI_3309_TF_A_1_0_0.xml",
                InstrumentBaseObjectTranslationXml = null,
                InstrumentGroupCode = InstrumentFamily.DeltaPat,
                IsSqliteReady = true
            };
            deltaPat.InstrumentList.Add(new InstrumentWithProfiles
            {
                InstrumentName = "MI 3309",
                InstrumentProfiles = new List<string> {"AQAA", "AQAD", "AQAH", "AQAG", "AQAF"}
            });

            // Sigma Pat gets no InstrumentList entries, so a profile code lookup never returns it;
            // it can only be reached by its family key.
            var sigmaPat = new InstrumentSupportInfo
            {
                InstrumentFamilyName = "Sigma Pat",
                InstrumentBaseXml = "MI_3310_TF_1_0_0.xml",
                InstrumentAutoTestXml = "MI_3310_TF_A_1_0_0.xml",
                InstrumentBaseObjectTranslationXml = null,
                InstrumentGroupCode = InstrumentFamily.SigmaPat,
                IsSqliteReady = true
            };

            //Obsolete Eurotests At Xa
            var MI3105obsolete = new InstrumentSupportInfo
            {
                InstrumentFamilyName = "Vintage Eurotest Xa Family",
                InstrumentBaseXml = null, //<-- obsolete instruments do not have cfg files
                InstrumentBaseObjectTranslationXml = "OBJT_MI_3105_TF_1_0_1.xml",
                InstrumentGroupCode = InstrumentFamily.ObsoleteEurotestsAtXa,
                UniqueCode = "VintageXaXt"
            };
            // This is the only family that sets UniqueCode; all the others leave it null.
            MI3105obsolete.InstrumentList.Add(new InstrumentWithProfiles
            {
                InstrumentName = "Obsolete MI3105 and MI3101",
                InstrumentProfiles = new List<string> {"ASAA", "ASAB"}
            });

            //PatLink Pro dummy object
            var patLinkPro = new InstrumentSupportInfo
            {
                InstrumentFamilyName = "MiPatLinkPro",
                InstrumentBaseXml = null,
                InstrumentBaseObjectTranslationXml = string.Empty,
                InstrumentGroupCode = InstrumentFamily.PatLinkPro
            };


            // PatLinkPro and the step contact meter use an empty translation file name where the
            // Pat families use null, so checking for null alone does not catch every family
            // without that file.
            patLinkPro.InstrumentList.Add(new InstrumentWithProfiles
            {
                InstrumentName = "MiPatLinkPro",
                InstrumentProfiles = new List<string> {"AZAA"}
            });


            //Step Contact meter
            var sceMeter = new InstrumentSupportInfo
            {
                InstrumentFamilyName = "Step Contact Meter",
                InstrumentBaseXml = null,
                InstrumentBaseObjectTranslationXml = string.Empty,
                InstrumentGroupCode = InstrumentFamily.StepContactMeter
            };
            sceMeter.InstrumentList.Add(new InstrumentWithProfiles
            {
                InstrumentName = "MI 3295M",
                InstrumentProfiles = new List<string> {"AXAA"}
            });


            // This order decides which definition the static constructor keeps when two share a
            // group code.
            allKnownInstruments.AddRange(new[] { eurotests, deltaPat, sigmaPat, MI3105obsolete, patLinkPro, sceMeter });

            return allKnownInstruments;
        }
    }

    [System.Serializable]
    public class InstrumentSupportInfo
    {
        public string InstrumentFamilyName { get; set; }
        public InstrumentFamily InstrumentGroupCode { get; set; }
        public bool IsSqliteReady { get; set; }
        public string InstrumentBaseXml { get; set; }
        public string InstrumentAutoTestXml { get; set; }
        public string InstrumentBaseObjectTranslationXml { get; set; }

        public string UniqueCode { get; set; }

        /// <summary>
        /// Starts as an empty list so the definitions can call InstrumentList.Add right after the
        /// object initializer.
        /// </summary>
        public List<InstrumentWithProfiles> InstrumentList { get; set; } =
            new List<InstrumentWithProfiles>();
    }

    [System.Serializable]
    public class InstrumentWithProfiles
    {
        public string InstrumentName { get; set; }

        /// <summary>
        /// Defaults to an empty list, so a model built without profiles matches no code instead of
        /// making the lookup's Contains call throw.
        /// </summary>
        public List<string> InstrumentProfiles { get; set; } = new List<string>();
    }
}
