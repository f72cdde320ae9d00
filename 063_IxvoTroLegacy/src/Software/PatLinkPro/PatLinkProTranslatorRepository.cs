using Ion.Sdk.Ici.Data;
using Ion.Sdk.Ici.Data.Common;
using Ion.Sdk.Ici.Data.Measurements;
using Ion.Sdk.Ici.Data.Projects;
using Ion.Sdk.Ici.Data.StructureObjects;
using Ion.Sdk.Ici.Data.Tests;
using Ion.Tools.Results;
using IxvoTro.Legacy.Instruments;
using IxvoTro.Legacy.Models;
using IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.RawData;
using IxvoTro.Legacy.Models.Interfaces;
using IxvoTro.Legacy.Software.Models;
using IxvoTro.StructureTranslator.Helpers;
using IxvoTro.StructureTranslator.Interfaces;
using IxvoTro.StructureTranslator.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace IxvoTro.Legacy.Software.PatLinkPro
{
    /// <summary>
    /// Turns the flat list of parsed objects into one structure tree: Node, then project, premises,
    /// location and appliance, with the tests attached to the appliance.
    /// </summary>
    internal class PatLinkProTranslatorRepository : IObsoletePatLinkProProjectParser
    {
        private readonly IXmlParser _xmlParser;

        public PatLinkProTranslatorRepository(IXmlParser xmlParser)
        {
            this._xmlParser = xmlParser;
        }

        /// <summary>
        /// Objects whose instrument is not recognised or whose function cannot be translated are
        /// skipped and reported as warnings, so a partial project is still returned.
        /// </summary>
        public Result<IciProject> TranslateInstrumentStructure(PatLinkData downloadedData, Action<int, int> progressCallBack)
        {
            var reasons = new List<Reason>();
            // Every project produced here gets the same fixed region pair.
            var resultDto = new IciProject { InRegion = { RegionId = 2000, ChildRegionId = 1 } };

            // Dictionary of extended ICI structure objects corresponding to the Project objects
            var extProjectDictionary = new Dictionary<int, ExtendedIciStructureObject>();

            // Objects are visited in list order. The first object seen for each id fixes the name
            // of that project, premises, location or appliance.
            var objList = downloadedData.ObjectList;

            // The structure -> "Node" object
            var io = new IciStructureObject(0, RandomGenerator.Generate(16)) { Name = "Node" };

            // The single root. Each project object is attached under it.
            resultDto.StructureObjects.Add(io);

            // The progress callback receives the zero-based index before each object is processed.
            // The final call reports count - 1, never count.
            var count = objList.Count;
            var counter = 0;

            foreach (var patLinkObject in objList)
            {
                // pass info about the progress
                progressCallBack?.Invoke(counter++, count);

                // Function name ToUpper
                var fName = patLinkObject.FunctionName.ToUpper();

                // Instrument type
                var iFam = InstrumentFamilyHelper.GetInstrumentFamily(patLinkObject.Instrument.ProfileCode);

                // source: Ion.PatLinkProV2 
                //      PatLinkPro.d.dll ->
                //          MI.Comm.FormatParser.PatLinkPro -|class|->
                //              PatLinkObject.cs -|Property|-> MIName
                if (patLinkObject.Instrument.MiName.StartsWith("MI 3321"))
                {
                    // The MiName prefix overrides whatever family the profile code gave. Both MI
                    // 3311 and MI 3309 map to the same family.
                    iFam = InstrumentFamily.MiNetSw420B;
                }
                else if (patLinkObject.Instrument.MiName.StartsWith("MI 3311"))
                {
                    iFam = InstrumentFamily.MiCorder420S;
                }
                else if (patLinkObject.Instrument.MiName.StartsWith("MI 3310"))
                {
                    iFam = InstrumentFamily.MiCorderIso420;
                }
                else if (patLinkObject.Instrument.MiName.StartsWith("MI 3309"))
                {
                    iFam = InstrumentFamily.MiCorder420S;
                }
                else
                {
                    // Any other instrument name skips the object entirely, so none of its
                    // structure or instrument is added.
                    var msg = $"AppId: {patLinkObject.ApplianceId}, MTxt: {patLinkObject.FunctionName} :: Instrument: {patLinkObject.Instrument.MiName} not supported!";

                    reasons.Add(new Warning().CausedBy(new Error.InstrumentNotSupported().WithMessage(msg)));
                    continue;
                }

                //IDE0045 disabled, because if I change it, it won't be readable
#pragma warning disable IDE0045 // Convert to conditional expression
                var trObject = MeasurementTranslationDictionary.IdTranslator.SingleOrDefault(x => x.FunctionNames.Any(y => string.CompareOrdinal(y.ToUpper(), fName) == 0) && x.InstFamily == iFam);

#pragma warning restore IDE0045 // Convert to conditional expression

                // SingleOrDefault throws if two table entries match the same function name and
                // family, so each pair must appear at most once in the table.
                if (trObject == null)
                {
#pragma warning disable CA1307 // Specify StringComparison
                    var msg = $"AppId: {patLinkObject.ApplianceId}, MTxt: {patLinkObject.FunctionName} :: trObject == null";
#pragma warning restore CA1307 // Specify StringComparison
                    reasons.Add(new Warning().WithMetadata("context", "TranslatingObject").CausedBy(new Error.CannotTranslate().WithMessage(msg)));
                    continue;
                }

                var measTranslator = trObject as MeasurementTranslation;

                var inspTranslator = trObject as InspectionTranslation;

                ExtendedIciStructureObject extStructObj = null;

                // prenesiem objekty do Project ICI Node
                // first we have to check if project object exists in the dictionary
                if (!extProjectDictionary.ContainsKey(patLinkObject.ProjectId))
                {
                    //create new ici structure project and add it to the node children
                    var o = new ExtendedIciStructureObject()
                    {
                        Obj = new IciStructureObject(TranslatorStructureObjects.Project.Index, "ProjObj-" + patLinkObject.ProjectId) { Name = patLinkObject.Project },
                        InternalId = patLinkObject.PremisesId
                    };
                    // Projects are keyed by ProjectId, but InternalId holds PremisesId. Premises
                    // lookups below therefore use the Children list, not this value.
                    extProjectDictionary.Add(patLinkObject.ProjectId, o);
                    //the projectObject will be in ICI table only if it has child objects
                    io.Children.Add(o.Obj);
                    o.Obj.Parent = io;
                }

                // Assign the extended structure object corresponding to the "Project" value of PatLink Object
                extStructObj = extProjectDictionary[patLinkObject.ProjectId];

                // pridat premises
                if (patLinkObject.PremisesId > 0)
                {
                    // check if object exists in ProjObj
                    var prObj = extStructObj.Children.SingleOrDefault(x => x.Obj.StructureObjectId == TranslatorStructureObjects.Project.Index && x.InternalId == patLinkObject.PremisesId);
                    // A PremisesId or LocationId of zero or less skips that level, so the
                    // appliance hangs directly off the higher node.
                    if (prObj == null)
                    {
                        //create new ici structure object and add it to the node children
                        prObj = new ExtendedIciStructureObject()
                        {
                            Obj = new IciStructureObject(TranslatorStructureObjects.Project.Index, "PremObj-" + patLinkObject.PremisesId) { Name = patLinkObject.Premises, Parent = extStructObj.Obj },
                            InternalId = patLinkObject.PremisesId
                        };
                        extStructObj.Children.Add(prObj);
                        extStructObj.Obj.Children.Add(prObj.Obj);
                    }

                    //set extStructObj to premises object
                    extStructObj = prObj;
                }

                // pridat location
                if (patLinkObject.LocationId > 0)
                {
                    // check if object exists in ProjObj
                    var locObj = extStructObj.Children.SingleOrDefault(x => x.Obj.StructureObjectId == TranslatorStructureObjects.Location.Index && x.InternalId == patLinkObject.LocationId);
                    // Locations are looked up only under the current premises, so the same
                    // LocationId under different premises becomes separate nodes.
                    if (locObj == null)
                    {
                        //create new ici structure object and add it to the node children
                        locObj = new ExtendedIciStructureObject()
                        {
                            Obj = new IciStructureObject(TranslatorStructureObjects.Location.Index, "LocObj-" + patLinkObject.LocationId) { Name = patLinkObject.Location, Parent = extStructObj.Obj },
                            InternalId = patLinkObject.LocationId
                        };
                        extStructObj.Children.Add(locObj);
                        extStructObj.Obj.Children.Add(locObj.Obj);
                    }

                    //set extStructObj to location object
                    extStructObj = locObj;
                }

                // add appliance
                // check if object exists in ProjObj
                var appObj = extStructObj.Children.FirstOrDefault(x => x.Obj.StructureObjectId == TranslatorStructureObjects.Appliance.Index && x.InternalId == patLinkObject.ApplianceId);
                // Each lookup matches only children of its own kind, so a premises, location and
                // appliance with equal ids under the same parent are not taken for each other.
                if (appObj == null)
                {
                    //create new ici structure object and add it to the node children
                    appObj = CreateApplianceStructureObject(patLinkObject);

                    appObj.Obj.Parent = extStructObj.Obj; // addition to appObj at Ici Structure Object

                    extStructObj.Children.Add(appObj);
                    extStructObj.Obj.Children.Add(appObj.Obj);
                }

                //set extStructObj to appliance object
                extStructObj = appObj;

                // create an instance of ICI instrument and update the ICI structure for it
                // Actualy it is not ICI structure, because it isn't added into list of ici structure

                var transInst = patLinkObject.Instrument.ToIciInstrument();

                // find if instrument with same guid already exists in the project
                var inMi = resultDto.Instruments.Exists(x => x.Guid == transInst.Guid);

                // Instruments are de-duplicated by Guid across the whole project.
                if (!inMi)
                {
                    // Add current instrument with unique GUID
                    resultDto.Instruments.Add(transInst);
                }

                if (measTranslator != null)
                {
                    var measurementList = new List<IciMeasurement>();

                    // Measurement translator
                    var thisResult = measTranslator.Translate(patLinkObject, measurementList);

                    // If the translator reports any reason, none of its measurements are added,
                    // even ones already in the list. The appliance node and the instrument stay in
                    // place.
                    if (thisResult.Reasons.Any())
                    {
                        // Load all reasons
                        reasons.AddRange(thisResult.Reasons);

                        // Move to the next item in the collection
                        continue;
                    }

                    // Each measurement becomes its own single test on the appliance.
                    foreach (var meas in measurementList)
                    {
                        // create a SingleTest from each measurement and add it to the current project
                        extStructObj.Obj.Tests.Add(new IciSingleTest(meas));
                    }
                }
                else if (inspTranslator != null)
                {
                    var thisResult = inspTranslator.Translate(patLinkObject, out var inspection);

                    if (thisResult.Reasons.Any())
                    {
                        // Load all reasons
                        reasons.AddRange(thisResult.Reasons);

                        // Move to the next item in the collection
                        continue;
                    }

                    // Add all inspections
                    extStructObj.Obj.Tests.Add(inspection);
                }
                else
                {
                    // Only reached when the table entry is neither a measurement nor an inspection
                    // translation.
                    throw new Exception("Translator exception: measTranslator != null && inspTranslator != null");
                }
            }

            return new Result<IciProject>().WithValue(resultDto)
                                            .WithReasons(reasons);
        }

        /// <summary>
        /// Builds the appliance node from the first object seen for that appliance. Later objects
        /// with the same ApplianceId reuse the node unchanged.
        /// </summary>
        private static ExtendedIciStructureObject CreateApplianceStructureObject(PatLinkObject patLinkObject)
        {
            var appObj = new ExtendedIciStructureObject()
            {
                Obj = new IciStructureObject(TranslatorStructureObjects.Appliance.Index, "AppObj-" + patLinkObject.ApplianceId),
                InternalId = patLinkObject.ApplianceId,
            };

            // comment
            if (!StringHelpers.IsNullOrEmptyOrWhiteSpace(patLinkObject.Comment))
            {
                appObj.Obj.Comment = patLinkObject.Comment;
            }

            // compare ApplianceTag or ApplianceName to null
            if (!StringHelpers.IsNullOrEmptyOrWhiteSpace(patLinkObject.ApplianceTag))
            {
                // The name is taken from the tag first, then the appliance name, and finally the
                // node key.
                appObj.Obj.Name = patLinkObject.ApplianceTag;
            }
            else if (!StringHelpers.IsNullOrEmptyOrWhiteSpace(patLinkObject.ApplianceName))
            {
                appObj.Obj.Name = patLinkObject.ApplianceName;
            }
            else
            {
                appObj.Obj.Name = "AppObj-" + patLinkObject.ApplianceId;
            }

            // Generate a random GUID
            var guid = Guid.NewGuid().ToString();

            // Appliance » AppIdCode
            appObj.Obj.Parameters.Add(new IciBaseParameterWithGeneralValue(TranslatorStructureParameters.AppIdCod, guid));

            // Appliance » AppName
            if (!StringHelpers.IsNullOrEmptyOrWhiteSpace(patLinkObject.ApplianceName))
            {
                appObj.Obj.Parameters.Add(new IciBaseParameterWithGeneralValue(TranslatorStructureParameters.AppName, patLinkObject.ApplianceName));
            }

            // Appliance » LastTestDate
            appObj.Obj.Parameters.Add(new IciBaseParameterWithGeneralValue(TranslatorStructureParameters.LastTestDate, ElsalixDateTimeHelper.ToElsalixDateTime(patLinkObject.TestDate)));

            // Appliance » RetestDate
            if (patLinkObject.RetestDate != null)
            {
                appObj.Obj.Parameters.Add(new IciBaseParameterWithGeneralValue(TranslatorStructureParameters.RetestDate, ElsalixDateTimeHelper.ToElsalixDateTime((DateTime)patLinkObject.RetestDate)));

                // The test interval in months is stored only when a retest date exists.
                var testDiff = DateTimeHelpers.MonthDifference(patLinkObject.TestDate, (DateTime)patLinkObject.RetestDate);

                // Appliance » TestInterval
                appObj.Obj.Parameters.Add(new IciBaseParameterWithGeneralValue(TranslatorStructureParameters.TestInterval, testDiff.ToString()));
            }

            return appObj;
        }
    }

    /// <summary>
    /// Pairs a structure node with the source id used to find it again, plus a parallel child list
    /// kept in step with Obj.Children.
    /// </summary>
    internal class ExtendedIciStructureObject
    {
        internal int InternalId { get; set; }

        internal IciStructureObject Obj { get; set; }

        internal List<ExtendedIciStructureObject> Children { get; set; } = new List<ExtendedIciStructureObject>();
    }
}
