/*
 * Converts downloaded instrument data into an IciProject. The instruments are copied, and the
 * first one picks the instrument variant, the main region and the child region. When measurement
 * translation is requested for a supported family, measurement objects (types 23 and 24) are
 * rebuilt into tests by a family-specific translator. All other objects are mapped to structure
 * ids through an XML table and receive the tests of their measurement children. They are then
 * linked to their parents, objects with id 38 are moved under their nearest id-1 ancestor, and
 * everything is hung under one new root node. Untranslatable objects are skipped and reported as
 * CannotTranslate warnings in the returned Result, while a missing variant or a missing id-1
 * ancestor throws.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using Ion.Sdk.Ddr;
using Ion.Sdk.Ici.Communication.Standard;
using Ion.Sdk.Ici.Communication.Standard.BaseTranslator;
using Ion.Sdk.Ici.Communication.Standard.CommonPocoObjects;
using Ion.Sdk.Ici.Communication.Standard.Interfaces;
using Ion.Sdk.Ici.Communication.Standard.MI3102.Translator;
using Ion.Sdk.Ici.Communication.Standard.MI3108.Translator;
using Ion.Sdk.Ici.Data;
using Ion.Sdk.Ici.Data.Common;
using Ion.Sdk.Ici.Data.Measurements;
using Ion.Sdk.Ici.Data.Projects;
using Ion.Sdk.Ici.Data.StructureObjects;
using Ion.Sdk.Ici.Data.Tests;
using Ion.Tools.Results;
using IxvoTro.Legacy.Models;
using IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.RawData;
using IxvoTro.Legacy.Models.Interfaces;
using IxvoTro.StructureTranslator.Helpers;
using IxvoTro.StructureTranslator.Models;

namespace IxvoTro.Legacy.Instruments
{
    /// <summary>
    /// Stateless apart from its two fields, so one instance can serve repeated translations.
    /// </summary>
    internal class ObsoleteEulProjectCreatorRepository : IObsoleteEulProjectParser
    {
        /// <summary>
        /// Supplies the table that maps raw object types to translated structure ids, with optional
        /// region settings per entry.
        /// </summary>
        private readonly IXmlParser _xmlParser;

        /// <summary>
        /// Assembly handed to the XML parser as the source of the mapping file.
        /// </summary>
        private readonly Assembly _assembly = Assembly.GetExecutingAssembly();

        public ObsoleteEulProjectCreatorRepository(IXmlParser xmlParser)
        {
            _xmlParser = xmlParser;
        }

        /// <summary>
        /// Warnings for skipped objects accumulate in reasons and are returned alongside the
        /// project, so a partial translation still yields a value. With translateMeas false, no
        /// measurement objects are translated and no tests are attached.
        /// </summary>
        public Result<IciProject> TranslateInstrumentStructure(EuroLinkRawData downloadedData, bool translateMeas)
        {
            var project = new IciProject();
            var reasons = new List<Reason>();

            // get parse inst structure
            foreach (var streamInstrument in downloadedData.StructureInstruments)
            {
                project.Instruments.Add(streamInstrument.ToIciInstrument());
            }

            // Find ABAL variant - for setting the main region
            var inst = project.Instruments[0];

            // Load Translate configuration help
            var instrumentRealIdToTranslatedIds = _xmlParser.GetData(_assembly, "OBJT_MI_3105_TF_1_0_1.xml");

            // Family, variant, region and instrument code below all come from the first instrument
            // only.
            var instF = InstrumentFamilyHelper.GetInstrumentFamily(inst.ProfileCode);
            // SingleOrDefault throws if the variant list holds two entries with the same code; an
            // unknown profile code falls back to the ABAL entry.
            var iv = DataDisplayInfos.InstrumentVariantInfoList.SingleOrDefault(x => x.Code == inst.ProfileCode);
            if (iv == null)
            {
                iv = DataDisplayInfos.InstrumentVariantInfoList.SingleOrDefault(x => x.Code == "ABAL");
            }

            if (iv == null)
            {
                throw new Exception("Instrument variant info not found!");
            }

            // The first region of the variant is the main region; its child mask drives the child
            // region id and the object filtering later on.
            var mainRegion = iv.SimpleRegionInfoList.First();
            var chMask = mainRegion.ChildMask;
            project.Creator = "PC";
            // The owner comes from the resolved variant code, which is ABAL when the fallback was
            // used.
            project.Owner = Ion.Sdk.Ici.Communication.Standard.BaseTranslator.FileOwnerDecoder.GetFileOwnerFromProfile(iv.Code);

            var region = project.InRegion;
            region.RegionId = (uint)mainRegion.Id;
            // For region 7000 the child region is set to 1 only for the ABAL variant with mask bit
            // 0x01. Otherwise it keeps whatever the new IciProject started with. The assembly
            // version is recorded only in this branch.
            if (project.InRegion.RegionId == 7000)
            {
                if ((chMask & 0x01) > 0 && iv.Code == "ABAL")
                {
                    project.InRegion.ChildRegionId = 1;
                }

                var version = typeof(ObsoleteEulProjectCreatorRepository).Assembly.GetName().Version;
                if (version != null)
                {
                    project.AssemblyVersion = version.ToString();
                }
            }
            else
            {
                // Outside region 7000 the child id is the position of the lowest set mask bit from
                // 0x02 upward.
                project.InRegion.ChildRegionId = DecodeChildRegionId(chMask);
            }

            var measStorage = new List<TmpMeasStorage>();

            // The numeric instrument code selects the measurement decoding type; a code outside
            // the listed values leaves it NotDefined while still choosing a translator.
            var instFirstDigits = Convert.ToInt32(inst.InstrumentCode);
            var mDt = VintageInstrumentsMeasurementMappings.DecodingType.NotDefined;
            IMainProjectTranslator? converter = null;
            // MI3102 family: codes 54 and 70 decode as Combo, codes 80 to 86 as EurotestXe. For
            // example, code 83 gives EurotestXe and code 60 gives NotDefined.
            if (translateMeas && instF == InstrumentFamily.MI3100_Mi3102)
            {
                if (instFirstDigits == 54 || instFirstDigits == 70)
                {
                    mDt = VintageInstrumentsMeasurementMappings.DecodingType.Combo;
                }
                else if (instFirstDigits >= 80 && instFirstDigits <= 86)
                {
                    mDt = VintageInstrumentsMeasurementMappings.DecodingType.EurotestXe;
                }

                converter = new Mi3102MainProjectTranslator();
            }
            else if (translateMeas && instF == InstrumentFamily.MI3108_EuropePv)
            {
                if (instFirstDigits == 70 || instFirstDigits == 72)
                {
                    mDt = VintageInstrumentsMeasurementMappings.DecodingType.EurotestPv;
                }

                converter = new Mi3108MainProjectTranslator();
            }

            if (converter != null)
            {
                var measurementObjects = downloadedData.ObjectList.Where(x => x.ObjectType == 23 || x.ObjectType == 24).ToList();
                // The region and child region decided above are passed to every measurement line
                // translation.
                var rChMask = new RegionChildMask((int)project.InRegion.RegionId, (long)project.InRegion.ChildRegionId);

                foreach (var obj in measurementObjects)
                {
                    var tmpMeasStorage = new TmpMeasStorage()
                    {
                        BaseObject = obj
                    };
                    
                    var storedInBigUnit = false;
                    var prepString = FixAndCombineFpStrings(obj, mDt);
                    // This repeated marker in the combined string marks a measurement stored in
                    // the larger unit; the flag is passed on as skipCrcCheck.
                    if (prepString != null && prepString.Contains("#S272#S272#S272"))
                    {
                        storedInBigUnit = true;
                    }

                    // A null result means some measurement id had no mapping; an empty one means
                    // the object had neither an autotest sequence nor fp strings. Either way the
                    // object is skipped with a warning.
                    if (string.IsNullOrEmpty(prepString))
                    {
                        var infoString = $"ID:{obj.Id},PID:{obj.ParrentId},BID:{obj.ParrentInPossitionId},T:{obj.ObjectType}";
                        var message = $"EUL Object - Can not translate to oldId: {obj.Id} [InstC:{inst.InstrumentCode}]: {infoString}";
                        reasons.Add(new Warning.CannotTranslate()
                            .WithMetadata("context", Context.TranslatingMeasurement)
                            .CausedBy(new Error(message).WithMetadata("value", string.Join("|", obj.FpStrings.ToArray()))));
                        continue;
                    }

                    var translatedErrors = new List<MeasurementTranslateError>();
                    var parsingResult = ParseMeasurements(prepString, obj.ProtocolVersion, obj.Id, downloadedData.Encoding ?? Encoding.UTF8, obj.MeasDateTime,
                        inst, rChMask, translatedErrors, converter, storedInBigUnit);
                    if (parsingResult.Item1 != TranslateErrors.NoError)
                    {
                        var infoString = $"ID:{obj.Id},PID:{obj.ParrentId},BID:{obj.ParrentInPossitionId},T:{obj.ObjectType}";
                        var message = $"EUL Object - Core translate problem: {obj.Id} [InstC:{inst.InstrumentCode}]: {infoString}";
                        reasons.Add(new Warning.CannotTranslate()
                            .WithMetadata("context", Context.TranslatingMeasurement)
                            .CausedBy(new Error(message).WithMetadata("value", string.Join("|", obj.FpStrings.ToArray()))));
                        continue;
                    }

                    // Only successfully parsed measurement objects reach measStorage, so failed
                    // ones add no tests to their parent.
                    tmpMeasStorage.Measurements = new List<IciTest>();
                    tmpMeasStorage.Measurements.AddRange(parsingResult.Item2);
                    measStorage.Add(tmpMeasStorage);
                }
            }

            // The query is ordered by Id and enumerated twice, once to build the structure objects
            // and once to link them.
            var objects = downloadedData.ObjectList.Where(x => x.ObjectType != 23 && x.ObjectType != 24).ToList()
                .OrderBy(x => x.Id);
            var iciObjectList = new List<TmpDataStorage>();
            foreach (var euroLinkObject in objects)
            {
                var tmpStruct = new TmpDataStorage()
                {
                    PossitionId = euroLinkObject.ParrentInPossitionId,
                    TemporaryInternalId = euroLinkObject.Id,
                };

                // Object types absent from the table fall back to the entries registered under
                // -1000.
                var ltId = instrumentRealIdToTranslatedIds.Where(x => x.RealId == euroLinkObject.ObjectType).ToList();
                if (!ltId.Any())
                {
                    ltId = instrumentRealIdToTranslatedIds.Where(x => x.RealId == -1000).ToList();
                }

                // A single candidate is taken without checking its region settings.
                if (ltId.Count == 1)
                {
                    tmpStruct.BaseObjectId = ltId[0].TranslatedId;
                }
                else
                {
                    // Several candidates are narrowed to the one whose first region setting has
                    // the instrument's master region and covers all of its child-mask bits. The
                    // region is taken from the variant found above, including the ABAL fallback.
                    var instRegion = iv.SimpleRegionInfoList[0];
                    // Zero candidates also end up here and always produce a warning. Example: for
                    // a variant child mask 0x06, a candidate with mask 0x0E passes (0x0E & 0x06 =
                    // 0x06), while one with mask 0x02 fails.
                    var ltIdRegion = ltId.Where(x => x.RegionSettings != null).Where(x => x.RegionSettings[0].MasterRegion == instRegion.Id).ToList().Where(x => (x.RegionSettings[0].ChildRegionMask & instRegion.ChildMask) == instRegion.ChildMask).ToList();
                    if (ltIdRegion.Count != 1)
                    {
                        var infoString = $"Object with ObjectType:{euroLinkObject.ObjectType} and region mask:{instRegion.Id}:{instRegion.ChildMask} translating Error!";
                        reasons.Add(new Warning.CannotTranslate()
                            .WithMetadata("context", Context.TranslatingObject)
                            .CausedBy(new Error(infoString)));
                        continue;
                    }

                    tmpStruct.BaseObjectId = ltIdRegion[0].TranslatedId;
                }

                tmpStruct.ParrentInPossitionId = euroLinkObject.ParrentInPossitionId;
                // Each structure object gets a fresh GUID string as its identifier, so repeated
                // translations of the same data yield different identifiers.
                tmpStruct.BaseObject = new IciStructureObject(tmpStruct.BaseObjectId, Guid.NewGuid().ToString())
                {
                    Name = euroLinkObject.Name,
                };

                // Tests are attached by matching a measurement object's ParrentId to this object's
                // Id; measurements whose parent was skipped are dropped.
                var testObj = measStorage.Where(x => x.BaseObject.ParrentId == euroLinkObject.Id).ToList();
                foreach (var tObj in testObj)
                {
                    tmpStruct.BaseObject.Tests.AddRange(tObj.Measurements);
                }

                iciObjectList.Add(tmpStruct);
            }

            // Links are made in a second pass because a parent may have a higher Id than its
            // child. Objects skipped by the region rule are passed over, and a child of a skipped
            // parent stays a root. Single throws if two objects share an Id.
            foreach (var euroLinkObjects in objects)
            {
                var parrentStruct = iciObjectList.SingleOrDefault(x => x.TemporaryInternalId == euroLinkObjects.Id);
                if (parrentStruct == null)
                {
                    continue;
                }
                // A ParrentId below 1 marks a root object.
                if (euroLinkObjects.ParrentId >= 1)
                {
                    var parrent = iciObjectList.SingleOrDefault(x => x.TemporaryInternalId == euroLinkObjects.ParrentId);
                    if (parrent != null)
                    {
                        parrentStruct.BaseObject.Parent = parrent.BaseObject;
                        parrent.BaseObject.Children.Add(parrentStruct.BaseObject);
                    }
                }
            }

            // Each object translated to id 38 is moved to its nearest ancestor with structure id
            // 1. If its direct parent already has id 1, the object is only moved to the end of
            // that parent's children. The walk runs before the root node exists, so it cannot stop
            // at that node.
            foreach (var instl in iciObjectList.Where(x => x.BaseObjectId == 38).ToList())
            {
                var parent = instl.BaseObject.Parent;
                while (parent.StructureObjectId != 1)
                {
                    parent = parent.Parent;
                    if (parent == null)
                    {
                        throw new Exception("Appropriate parent not found (“Install.earth el.”  (Id 38) rule)");
                    }
                }

                // The object is detached from its current parent before being added to the found
                // ancestor, so it never appears twice in the tree.
                instl.BaseObject.Parent.Children.Remove(instl.BaseObject);
                instl.BaseObject.Parent = parent;
                parent.Children.Add(instl.BaseObject);
            }

            // Artificial root with structure id 0 and a generated identifier; all parentless
            // objects, including children of skipped parents, are moved under it.
            var organizationLayer = new IciStructureObject(0, RandomGenerator.Generate(16))
            {
                Name = "Node",
            };

            var tmpList = iciObjectList.Where(x => x.BaseObject.Parent == null).Select(x => x.BaseObject).ToList();
            foreach (var iciStructureObject in tmpList)
            {
                organizationLayer.Children.Add(iciStructureObject);
                iciStructureObject.Parent = organizationLayer;
            }

            // The project ends with exactly one top-level structure object.
            project.StructureObjects.Add(organizationLayer);
            return new Result<IciProject>()
                .WithValue(project)
                .WithReasons(reasons);
        }

        /// <summary>
        /// Returns the position of the lowest set bit among 0x02 to 0x800, as 1 to 11; bit 0x01 is
        /// ignored and 0 means none of those bits is set. Example: mask 0x0C fails the 0x02 test,
        /// passes the 0x04 test and returns 2.
        /// </summary>
        private uint DecodeChildRegionId(long childRegionMask)
        {
            if ((childRegionMask & 0x02) > 0)
            {
                return 1;
            }

            if ((childRegionMask & 0x04) > 0)
            {
                return 2;
            }

            if ((childRegionMask & 0x08) > 0)
            {
                return 3;
            }

            if ((childRegionMask & 0x10) > 0)
            {
                return 4;
            }

            if ((childRegionMask & 0x20) > 0)
            {
                return 5;
            }

            if ((childRegionMask & 0x40) > 0)
            {
                return 6;
            }

            if ((childRegionMask & 0x80) > 0)
            {
                return 7;
            }

            if ((childRegionMask & 0x100) > 0)
            {
                return 8;
            }

            if ((childRegionMask & 0x200) > 0)
            {
                return 9;
            }

            if ((childRegionMask & 0x400) > 0)
            {
                return 10;
            }

            if ((childRegionMask & 0x800) > 0)
            {
                return 11;
            }

            return 0;
        }

        /// <summary>
        /// Two-step translation: raw data into an intermediate object, then its lines into tests.
        /// The measurement date and object id are stamped between the steps. On a raw-data error
        /// the test list is null, and the caller checks only the error code. Line-level problems go
        /// into errors instead of failing the call.
        /// </summary>
        private (TranslateErrors, List<IciTest>) ParseMeasurements(string strToDecode, int protVer, int id, Encoding encoding,
            DateTime measDateTime, IciInstrument instrument, RegionChildMask regionChMask,
            List<MeasurementTranslateError> errors, IMainProjectTranslator translator, bool skipCrcCheck)
        {
            var translateError = translator.TranslateRawData(strToDecode, encoding, out var euroXeObject, skipCrcCheck);
            euroXeObject.MeasurementDateTime = measDateTime;
            euroXeObject.Id = id;

            if (translateError != TranslateErrors.NoError)
            {
                return (translateError, null);
            }

            var r = translator.TranslateMeasurementLines(euroXeObject, protVer, instrument, regionChMask, errors);
            return (TranslateErrors.NoError, r);
        }

        /// <summary>
        /// Builds one carriage-return separated string: the autotest sequence first, if present,
        /// then each fp string with its second field replaced by the mapped original id. Example:
        /// "A;12;B" where 12 maps to OriginalId 5 becomes "A;5;B". One unmapped id makes the whole
        /// result null.
        /// </summary>
        private static string FixAndCombineFpStrings(EuroLinkObjects euroLinkObjects, VintageInstrumentsMeasurementMappings.DecodingType type)
        {
            var modStr = "";
            if (!string.IsNullOrEmpty(euroLinkObjects.AutotestSeq))
            {
                modStr += euroLinkObjects.AutotestSeq + "\r";
            }

            foreach (var fpString in euroLinkObjects.FpStrings)
            {
                // Each fp string needs at least two semicolon-separated fields with a numeric
                // second field, otherwise the indexing or conversion below throws.
                var splitStr2 = fpString.Split(';');

                var tmpMi = VintageInstrumentsMeasurementMappings.Instance.DecodeMeas(type, Convert.ToInt32(splitStr2[1]));
                if (tmpMi == null)
                {
                    return null;
                }

                splitStr2[1] = tmpMi.OriginalId.ToString();
                modStr += string.Join(";", splitStr2) + "\r";
            }

            // Removes the separator left after the last line.
            return modStr.TrimEnd('\r');
        }

        /// <summary>
        /// Adapts a comparison delegate to IComparer so a lambda can be passed where a comparer
        /// object is required; Create is a shorthand for the constructor.
        /// </summary>
        public class FunctionalComparer<T> : IComparer<T>
        {
            private Func<T, T, int> comparer;

            public FunctionalComparer(Func<T, T, int> comparer)
            {
                this.comparer = comparer;
            }

            public static IComparer<T> Create(Func<T, T, int> comparer)
            {
                return new FunctionalComparer<T>(comparer);
            }

            public int Compare(T x, T y)
            {
                return comparer(x, y);
            }
        }

        /// <summary>
        /// Pairs a measurement object with the tests parsed from it until they are attached to the
        /// parent structure object.
        /// </summary>
        private class TmpMeasStorage
        {
            public EuroLinkObjects BaseObject { get; set; }

            public List<IciTest> Measurements { get; set; }
        }

        /// <summary>
        /// Working record for one structure object: TemporaryInternalId holds the source Id used to
        /// resolve parent links, and BaseObjectId the translated structure id. Both position fields
        /// are filled from the source object's ParrentInPossitionId.
        /// </summary>
        private class TmpDataStorage
        {
            public int PossitionId { get; set; }

            public int TemporaryInternalId { get; set; }

            public int ParrentInPossitionId { get; set; }

            public int BaseObjectId { get; set; }

            public IciStructureObject BaseObject { get; set; }
        }

        public static class Warning
        {
            /// <summary>
            /// Warning without a value and with message code CannotTranslate; the caller adds
            /// context metadata and the underlying error.
            /// </summary>
            public sealed class CannotTranslate : Ion.Tools.Results.Warning
            {
                public CannotTranslate() : base(ResultWarningErrorValueBase.NoValue)
                {
                    this.MessageCode = "CannotTranslate";
                }
            }
        }

        /// <summary>
        /// Values for the context metadata, telling whether a warning came from the measurement
        /// pass or the structure object pass.
        /// </summary>
        public static class Context
        {
            public const string TranslatingMeasurement = "TranslatingMeasurement";

            public const string TranslatingObject = "TranslatingObject";
        }
    }
}
