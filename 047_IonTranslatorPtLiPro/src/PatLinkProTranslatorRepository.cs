/*
 * Turns downloaded PatLink data into a BaseStructureProject. On the first call, while the shared
 * static enum translator list is still empty, it fills that list. Each downloaded object then has
 * its instrument family chosen from the instrument name prefix and is matched to a measurement or
 * inspection translator. The object is then placed in a project, premises, location and appliance
 * tree that is reused across objects with equal ids. The translated measurement or inspection is
 * attached to the appliance node. Unsupported instruments, unknown function names and broken
 * translation rules become entries in PositionErrorList, and that object is skipped rather than
 * stopping the run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using IxvoTro.StructureTranslator.BaseObjectsAndInterfaces;
using static IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.CallBackObjects.GeneralCallBackObjects;
using IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.Interfaces;
using IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.RawData;
using IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.BrokenRules;
using IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties;
using IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties.BaseStructureCommon;
using IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties.BaseStructureInspections;
using IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties.BaseStructureMeasurements;
using IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties.BaseStructureObjects;
using InterLayer.DBParameters.DataSets.StructureParameters;
using Ion.Translator.PtLiPro.Model;
using IxvoTro.StructureTranslator.Helpers;

namespace Ion.Translator.PtLiPro
{
    /// <summary>
    /// Holds no state of its own besides the id translator repository, so it can translate several
    /// downloads in turn; only the static translation dictionaries are shared between calls.
    /// </summary>
    public class PatLinkProTranslatorRepository :
        IObsoletePatLinkProProjectTranslator
    {
        #region Variables

        /// <summary>
        /// Used only to load the enum translators from the ENUMTR_PatLinkPro.xml resource of this
        /// assembly.
        /// </summary>
        private readonly IObjectIdTranslatorRepository _idTranslatorRepository;
        #endregion

        #region Construct
        public PatLinkProTranslatorRepository(IObjectIdTranslatorRepository idTranslatorRepository)
        {
            _idTranslatorRepository = idTranslatorRepository;
        }
        #endregion

        #region Interface Methods
        /// <summary>
        /// Returns a project even when every object fails, in which case it holds only errors. The
        /// optional stepCallBack runs once per downloaded object, before any check, so skipped
        /// objects count towards progress too.
        /// </summary>
        public BaseStructureProject TranslateInstrumentStructure(PatLinkData downloadedData,
            DownloadStep stepCallBack)
        {
            #region Check and load translation dictionaries

            // The list is static and shared, so later calls reuse what the first call loaded
            // instead of reading the resource again.
            if (!TranslationDictionaries.StaticValueDictionaries.EnumTranslators.Any())
            {
                var loadedTranslators =
                    _idTranslatorRepository.GetEnumTraslatedDataWithFullFileName(Assembly.GetExecutingAssembly(),
                        "ENUMTR_PatLinkPro.xml");
                TranslationDictionaries.StaticValueDictionaries.EnumTranslators.AddRange(loadedTranslators);
            }
            #endregion
            var resultProject = new BaseStructureProject();
            // Keyed by ProjectId and local to this call, so all objects of one project in this
            // download share a single root node.
            var projectDictionary = new Dictionary<int, TrStructureObject>();

            foreach (var patLinkObject in downloadedData.ObjectList)
            {
                if (stepCallBack != null)
                    stepCallBack();

                // Both sides are upper-cased before the ordinal comparison, so function names
                // match regardless of case.
                var fName = patLinkObject.FunctionName.ToUpper();
                var iFam = patLinkObject.Instrument.InsFamily;
                // Only these four prefixes are accepted, and MI 3311 and MI 3309 both map to
                // FreJa1Family; any other name ends in the branch below.
                if (patLinkObject.Instrument.MiName.StartsWith("MI 3321"))
                {
                    iFam = IxvoTro.BaseStructures.InstrumentsDefinitions.InstrumentFamily.FreJa5Family;
                }
                else if (patLinkObject.Instrument.MiName.StartsWith("MI 3311"))
                {
                    iFam = IxvoTro.BaseStructures.InstrumentsDefinitions.InstrumentFamily.FreJa1Family;
                }
                else if (patLinkObject.Instrument.MiName.StartsWith("MI 3310"))
                {
                    iFam = IxvoTro.BaseStructures.InstrumentsDefinitions.InstrumentFamily.FreJa2Family;
                }
                else if (patLinkObject.Instrument.MiName.StartsWith("MI 3309"))
                {
                    iFam = IxvoTro.BaseStructures.InstrumentsDefinitions.InstrumentFamily.FreJa1Family;
                }
                else
                {
                    // No structure nodes are created for an unsupported instrument; the error is
                    // tagged with the function name and the loop moves on.
                    var ex = "MTxt: " + patLinkObject.FunctionName +
                             " :: Instrument: " + patLinkObject.Instrument.MiName + " not supported!";
                    PossitionError exErr = new PossitionError(patLinkObject.ApplianceId, TranslateErrors.InstrumentNotConfigured, ex);
                    exErr.Tag = patLinkObject.FunctionName;
                    resultProject.PositionErrorList.Add(exErr);
                    continue;
                }
                // SingleOrDefault throws if two translators share a function name and family; that
                // exception is not caught here and ends the whole translation.
                var trObject =
                        TranslationDictionaries.MeasurementTranslationDictionary.IdTranslator.SingleOrDefault(
                            x => x.FunctionNames.Any(s => String.CompareOrdinal(s.ToUpper(), fName) == 0) && 
                                 x.InstFamily == iFam);

                // This check runs before the project node is made, so a project whose objects all
                // fail here never appears in the result tree.
                if (trObject == null)
                {
                    var ex = "MTxt: " + patLinkObject.FunctionName + " :: trObject == null";
                    PossitionError exErr = new PossitionError(patLinkObject.ApplianceId, TranslateErrors.DownObjectIdRecognise, ex);
                    exErr.Tag = patLinkObject.FunctionName;
                    resultProject.PositionErrorList.Add(exErr);
                    continue;
                }

                // The translator must be one of these two types; otherwise the else branch at the
                // end throws after the tree nodes for this object were already added.
                var measTranslator = trObject as MeasurementTranslation;
                var inspTranslator = trObject as InspectionTranslation;

                TrStructureObject pjObj = null;
                // A project node is made once per ProjectId and becomes a root of resultProject;
                // every other node hangs below it through ChildList and Parrent.
                if (!projectDictionary.ContainsKey(patLinkObject.ProjectId))
                {
                    var projObj = new TrStructureObject(patLinkObject.Instrument, "ProjObj-" + patLinkObject.ProjectId);
                    projObj.SetBaseObjectId(36);
                    projObj.Name = patLinkObject.Project;
                    projectDictionary.Add(patLinkObject.ProjectId, projObj);

                    resultProject.AddObject(projObj);
                }
                pjObj = projectDictionary[patLinkObject.ProjectId];

                // An id of zero or less means the level is absent, and the next level attaches to
                // the current parent. For example, PremisesId 0 with LocationId 5 puts the
                // location directly under the project.
                if (patLinkObject.PremisesId > 0)
                {
                    // A premises node is looked up only among the children of its own project. The
                    // same PremisesId under another project makes a separate node. Each lookup
                    // matches only children of its own kind, so a location or an appliance with an
                    // equal InternalId is not taken for it.
                    var premObj =
                        pjObj.ChildList.SingleOrDefault(
                            x => x.BaseId == 36 && x.GuIds.InternalId == patLinkObject.PremisesId);
                    if (premObj == null)
                    {
                        premObj = new TrStructureObject(patLinkObject.Instrument, "PremObj-" + patLinkObject.PremisesId);
                        premObj.SetBaseObjectId(36);
                        premObj.Name = patLinkObject.Premises;
                        premObj.GuIds.InternalId = patLinkObject.PremisesId;
                        premObj.Parrent = pjObj;
                        pjObj.ChildList.Add(premObj);
                    }
                    pjObj = premObj;
                }

                if (patLinkObject.LocationId > 0)
                {
                    // Looked up under the current node, which is the premises or the project, so
                    // an equal LocationId under two premises gives two separate nodes.
                    var locObj =
                        pjObj.ChildList.SingleOrDefault(
                            x => x.BaseId == 37 && x.GuIds.InternalId == patLinkObject.LocationId);
                    if (locObj == null)
                    {
                        locObj = new TrStructureObject(patLinkObject.Instrument, "LocObj-" + patLinkObject.LocationId);
                        locObj.SetBaseObjectId(37);
                        locObj.Name = patLinkObject.Location;
                        locObj.GuIds.InternalId = patLinkObject.LocationId;
                        locObj.Parrent = pjObj;
                        pjObj.ChildList.Add(locObj);
                    }
                    pjObj = locObj;
                }

                // Several downloaded objects with the same ApplianceId under the same parent merge
                // into one appliance node, and only the first of them supplies its name, comment
                // and dates.
                var appObj =
                    pjObj.ChildList.SingleOrDefault(
                        x => x.BaseId == 42 && x.GuIds.InternalId == patLinkObject.ApplianceId);
                if (appObj == null)
                {
                    appObj = CreateApplianceStructureObject(patLinkObject);
                    appObj.Parrent = pjObj;
                    pjObj.ChildList.Add(appObj);
                }

                pjObj = appObj;

                // Instruments are deduplicated by GuId, so one instrument appears once however
                // many objects it produced.
                if (!resultProject.StructureInstruments.Exists(s => s.GuId == patLinkObject.Instrument.GuId))
                {
                    resultProject.StructureInstruments.Add(patLinkObject.Instrument);
                }



                // Any broken rule discards the whole measurement list for this object, so partial
                // results are never attached; all messages go into a single error entry.
                if (measTranslator != null)
                {
                    var mo = new List<TrMeasurementStructureObject>();
                    var pResult = measTranslator.Translate(patLinkObject, mo);
                    if (pResult.Any())
                    {
                        var sMessages = "";
                        foreach (var errorLineMessage in pResult)
                        {
                            // Each message gets one line, ending in "\n\r", with instrument name,
                            // serial number, function name, rule type and text.
                            sMessages += String.Format("Inst.: {0}-{1} :: MTxt: {2} :: {3} - {4} \n\r",
                                patLinkObject.Instrument.MiName,
                                patLinkObject.Instrument.SerialNumber,
                                patLinkObject.FunctionName,
                                errorLineMessage.RuleType, 
                                errorLineMessage.Text);
                        }
                        PossitionError pex = new PossitionError(patLinkObject.ApplianceId, TranslateErrors.TransferObjectFormat, sMessages);
                        pex.Tag = patLinkObject.FunctionName;
                        resultProject.PositionErrorList.Add(pex);
                    }
                    else
                    {
                        pjObj.MeasurementObjects.AddRange(mo);    
                    }
                    
                }
                else if (inspTranslator != null)
                {
                    // The inspection is attached only when the translator reports no broken rules.
                    TrInspectionStructureObject insp;
                    var inspResult = inspTranslator.Translate(patLinkObject, out insp);
                    if (inspResult.Any())
                    {
                        var sMessages = "";
                        foreach (var errorLineMessage in inspResult)
                        {
                            sMessages += String.Format("InspTxt: {0} :: {1} - {2} \n\r",
                                patLinkObject.FunctionName,
                                errorLineMessage.RuleType,
                                errorLineMessage.Text);
                        }
                        PossitionError pex = new PossitionError(patLinkObject.ApplianceId, TranslateErrors.TransferObjectFormat, sMessages);
                        pex.Tag = patLinkObject.FunctionName;
                        resultProject.PositionErrorList.Add(pex);
                    }
                    else
                    {
                        pjObj.InspectionObjects.Add(insp);
                    }
                }
                else
                {
                    throw new Exception("Translator exception: measTranslator != null && inspTranslator != null");
                }
            }

            return resultProject;
        }

        #endregion

        #region Object creator
        /// <summary>
        /// Builds an appliance node. Each Single call below needs the node to carry exactly one
        /// parameter with that BaseObject.Id, or it throws InvalidOperationException.
        /// </summary>
        private static TrStructureObject CreateApplianceStructureObject(PatLinkObject patLinkObject)
        {
            var resultObject = new TrStructureObject(patLinkObject.Instrument, "AppObj-" + patLinkObject.ApplianceId);
            resultObject.SetBaseObjectId(42);
            resultObject.GuIds.InternalId = patLinkObject.ApplianceId;
            if (!StringHelpers.IsNullOrEmptyOrWhiteSpace(patLinkObject.Comment))
            {
                resultObject.Comment = patLinkObject.Comment;
            }
            // The name falls back from tag to appliance name to the generated id. For example, a
            // blank tag with name "Kettle" gives "Kettle", and both blank with id 12 gives
            // "AppObj-12".
            if (!StringHelpers.IsNullOrEmptyOrWhiteSpace(patLinkObject.ApplianceTag))
            {
                resultObject.Name = patLinkObject.ApplianceTag;
            }
            else if (!StringHelpers.IsNullOrEmptyOrWhiteSpace(patLinkObject.ApplianceName))
            {
                resultObject.Name = patLinkObject.ApplianceName;
            }
            else
            {
                resultObject.Name = "AppObj-" + patLinkObject.ApplianceId;
            }
            // A new GUID is made for every appliance node, so translating the same data twice
            // gives different values here.
            var guid = Guid.NewGuid().ToString();
            resultObject.ParameterStructureObjects.Single(
                x => x.BaseObject.Id == 64)
                .AddValue(new TrDataValue(guid, false));

            if (!StringHelpers.IsNullOrEmptyOrWhiteSpace(patLinkObject.ApplianceName))
            {
                resultObject.ParameterStructureObjects.Single(
                    x => x.BaseObject.Id == 195)
                    .AddValue(new TrDataValue(patLinkObject.ApplianceName, false));
            }

            // The test date is always stored; the retest date and interval below are stored only
            // when a retest date exists.
            resultObject.ParameterStructureObjects.Single(
                x => x.BaseObject.Id == 261)
                .AddValue(new TrDataValue(ElsalixDateTimeHelper.ToElsalixDateTime(patLinkObject.TestDate), false));

            if (patLinkObject.RetestDate.HasValue)
            {
                resultObject.ParameterStructureObjects.Single(
                x => x.BaseObject.Id == 257)
                .AddValue(new TrDataValue(ElsalixDateTimeHelper.ToElsalixDateTime(patLinkObject.RetestDate.Value), true));
                // The interval is the month difference between test and retest date, stored as a
                // string.
                var rInt = DateTimeHelpers.MonthDifference(patLinkObject.TestDate, patLinkObject.RetestDate.Value);
                resultObject.ParameterStructureObjects.Single(
                x => x.BaseObject.Id == 215)
                .AddValue(new TrDataValue(rInt.ToString(), true));
            }
            

            return resultObject;
        }
        #endregion
    }
}
