/*
 * Turns downloaded instrument text into a tree of structure objects, and turns a project back into
 * one upload line per object. On download, the text is split into blocks at blank lines, and each
 * block is sorted by its prefix. SER blocks become position errors, P blocks become objects with
 * measurements, and S blocks become names. Then ConnectParents and ConnectParentsNames create any
 * missing ancestors and link them, and the roots are sorted recursively by level index. On upload,
 * guid lengths, name lengths and depth are checked before PrepareOldInstrumentsUploadData builds
 * each line.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using InterLayer;
using IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.Interfaces;
using IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.RawData;
using IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties;
using IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties.BaseStructureObjects;
using IxvoTro.BaseStructures;

namespace Ion.Translator.TrDvDePeM
{
    public class StepContactMeterProjectRepository : IInstrumentFamilyProjectTranslator
    {
        public BaseStructureProject TranslateDownloadedDataToProject(DownloadedRawData downloadedRaw)
        {
            // The whole download is read as one string and cut into blocks; a single line break
            // stays inside a block.
            var originalStrings = DevideStringToChunks(downloadedRaw.DownloadedDataStrings.ToString());

            var baseStructureProject = new BaseStructureProject();
            baseStructureProject.AddInstrument(downloadedRaw.StructureInstrument);

            var structureObjects = new List<TrStructureObject>();
            var structureNames = new List<StructureObjectName>();

            var measGuids = new List<string>();

            for (var iSnip = 0; iSnip < originalStrings.Count; iSnip++)
            {
                // Blocks that match none of the prefixes below, including empty ones, fall through
                // the loop and are ignored.
                var wholeSnip = originalStrings[iSnip];

                //SER1 or SER2 at the beginning
                if (wholeSnip.StartsWith("SER1") || wholeSnip.StartsWith("SER2"))
                {
                    baseStructureProject.PositionErrorList.Add(new PossitionError(iSnip, TranslateErrors.NotStructural));
                    continue;
                }

                //measurements (starts with P or P2)
                if (wholeSnip.StartsWith("P") || wholeSnip.StartsWith("P2"))
                {
                    // A non-null result is fatal: the project is returned with only its instrument
                    // and this error, and all objects parsed so far are dropped.
                    var wasErrorInTrStructureNumbering = Ion.Translator.TrDvDePeM.Translator.TranslatorWorker.ParseAndTranslateStructureObjectWithMeasurements(wholeSnip, downloadedRaw.StructureInstrument, out TrStructureObject structureObg);
                    if (wasErrorInTrStructureNumbering != null)
                    {
                        baseStructureProject.GeneralErrorsList.Add(new GeneralError(wasErrorInTrStructureNumbering));

                        return baseStructureProject;
                    }

                    foreach (var structureMeasurement in structureObg.MeasurementObjects)
                    {
                        measGuids.Add(structureMeasurement.MeasurementId);
                    }

                    // Blocks that share a position guid are merged into the first object, so the
                    // list holds each position guid once and the SingleOrDefault lookups here and
                    // in the connect methods find at most one match.
                    var exiting = structureObjects.SingleOrDefault(c => c.GuIds.PossitionGuId == structureObg.GuIds.PossitionGuId);

                    if (exiting != null)
                    {
                        exiting.MeasurementObjects.AddRange(structureObg.MeasurementObjects);
                    }
                    else
                    {
                        structureObjects.Add(structureObg);
                    }

                    continue;
                }

                //structure naming (starts with S or S2)
                if (wholeSnip.StartsWith("S") || wholeSnip.StartsWith("S2"))
                {
                    // Names are decoded with the instrument's own encoding.
                    var wasErrorInTrStructureNumbering = Ion.Translator.TrDvDePeM.Translator.TranslatorWorker.ParseSimpleObjectName(wholeSnip, downloadedRaw.StructureInstrument.GetInstrumentEncoding(), out StructureObjectName structureObjName);

                    // The name is kept only when the parse reports NoError and yields an object;
                    // otherwise the translation stops with that error.
                    if (wasErrorInTrStructureNumbering.Error == TranslateErrors.NoError &&
                        structureObjName != null)
                    {
                        structureNames.Add(structureObjName);

                        continue;
                    }
                    else
                    {
                        baseStructureProject.GeneralErrorsList.Add(new GeneralError(wasErrorInTrStructureNumbering));

                        return baseStructureProject;
                    }
                }
            }

            // This is the same list, not a copy, so the ancestors that the connect methods create
            // are added to it.
            var allObjectsList = structureObjects;

            // The ?? runs name linking only when parent linking returned no error, and the first
            // error stops the translation.
            var connectError = ConnectParents(downloadedRaw.StructureInstrument, allObjectsList) ??
                               ConnectParentsNames(downloadedRaw.StructureInstrument, allObjectsList, structureNames);
            if (connectError != null)
            {
                baseStructureProject.GeneralErrorsList.Add(new GeneralError(connectError));

                return baseStructureProject;
            }

            // After linking, only parentless objects go into the project; all deeper objects are
            // reached through their ChildList.
            var toplevelObjList = allObjectsList.Where(x => x.Parrent == null).ToList();
            SortChildsByLevelPossition(toplevelObjList);

            baseStructureProject.StructureObjects.AddRange(toplevelObjList);

            return baseStructureProject;
        }

        /// <summary>
        /// Sorts each sibling list by IndexOfLevel, then recurses into every child list, so the
        /// whole tree is ordered level by level.
        /// </summary>
        private static void SortChildsByLevelPossition(List<TrStructureObject> objects)
        {
            objects.Sort((obj1, obj2) => obj1.IndexOfLevel.CompareTo(obj2.IndexOfLevel));

            foreach (var structureObject in objects)
            {

                if (structureObject.ChildList.Any())
                {
                    SortChildsByLevelPossition(structureObject.ChildList);
                }
            }
        }

        /// <summary>
        /// Walks each object's level path from the root and builds the guid prefix one level at a
        /// time; for example, levels 2 then 5 give start+"002", then start+"002005". Any prefix
        /// with no object gets a new object of type -1, which is added to the list. OrderBy buffers
        /// the list when enumeration starts, so added objects are not visited.
        /// </summary>
        private static TranslateErrorWithInternalException ConnectParents(StructureInstrument instrument, List<TrStructureObject> objects)
        {
            // The root prefix is the guid built from an empty level list.
            string startGuid = Ion.Translator.TrDvDePeM.Translator.TranslatorWorker.CreateStructureMeasurementGuId(instrument, new List<LevelIndexAndType>());
            foreach (var objectMeasurement in objects.OrderBy(c => c.IndexLevelsAndTypes.Count))
            {
                TrStructureObject prev = null;
                string currGuid = startGuid;
                var levelsList = new List<LevelIndexAndType>();
                for (var ilevel = 0; ilevel < objectMeasurement.IndexLevelsAndTypes.Count; ilevel++)
                {
                    var level = objectMeasurement.IndexLevelsAndTypes[ilevel];
                    levelsList.Add(level);

                    // D3 pads to three digits (7 gives "007") but does not cut longer values (1234
                    // stays "1234"). Lookups match only objects whose position guid has this same
                    // form.
                    currGuid += level.LevelIndex.ToString("D3");
                    
                    //egész guid
                    TrStructureObject exitingObject = objects.SingleOrDefault(c => c.GuIds.PossitionGuId == currGuid);
                    if (exitingObject == null)
                    {
                        var error = Ion.Translator.TrDvDePeM.Translator.TranslatorWorker.CreateStructureObject(out exitingObject, instrument, levelsList, -1);
                        if (error != null)
                        {
                            return error;
                        }

                        objects.Add(exitingObject);
                    }

                    if (prev == null)
                    {
                        prev = exitingObject;
                    }
                    else
                    {
                        // Only an object with no parent is linked, so an object reached along
                        // several paths keeps its first parent and is added to a ChildList once.
                        if (exitingObject.Parrent == null)
                        {
                            prev.ChildList.Add(exitingObject);
                            exitingObject.Parrent = prev;
                        }

                        prev = exitingObject;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Does the same walk as ConnectParents, but over the parsed names: missing objects are
        /// created with the name's Type. The object at the end of each name's path receives the
        /// name and the original id.
        /// </summary>
        private static TranslateErrorWithInternalException ConnectParentsNames(StructureInstrument instrument, List<TrStructureObject> objects, List<StructureObjectName> names)
        {
            string startGuid = Ion.Translator.TrDvDePeM.Translator.TranslatorWorker.CreateStructureMeasurementGuId(instrument, new List<LevelIndexAndType>());

            foreach (var objectMeasurement in names.OrderBy(c => c.IndexLevelsAndTypes.Count))
            {
                TrStructureObject prev = null;
                string currGuid = startGuid;
                var levelsList = new List<LevelIndexAndType>();
                TrStructureObject lastObject = null;
                for (var ilevel = 0; ilevel < objectMeasurement.IndexLevelsAndTypes.Count; ilevel++)
                {
                    var level = objectMeasurement.IndexLevelsAndTypes[ilevel];
                    levelsList.Add(level);

                    currGuid += level.LevelIndex.ToString("D3");

                    //egész guid
                    lastObject = objects.SingleOrDefault(c => c.GuIds.PossitionGuId == currGuid);
                    if (lastObject == null)
                    {
                        var error = Ion.Translator.TrDvDePeM.Translator.TranslatorWorker.CreateStructureObject(out lastObject, instrument, levelsList, objectMeasurement.Type);
                        if (error != null)
                        {
                            return error;
                        }

                        objects.Add(lastObject);
                    }

                    if (prev == null)
                    {
                        prev = lastObject;
                    }
                    else
                    {
                        if (lastObject.Parrent == null)
                        {
                            prev.ChildList.Add(lastObject);
                            lastObject.Parrent = prev;
                        }

                        prev = lastObject;
                    }
                }

                // lastObject is the object found or created at the deepest level of this name's
                // path.
                lastObject.Name = objectMeasurement.Name;
                lastObject.GuIds.OriginalGuId = objectMeasurement.OriginalId;
            }

            return null;
        }

        /// <summary>
        /// Runs the checks in order and returns the code of the first one that fails. The results
        /// go into the caller's errors and uploadDataList.
        /// </summary>
        public GeneralDownloadUploadErrors UploadDatatoTheInstrument(BaseStructureProject project, List<TrStructureObjectWithUploadString> uploadDataList, List<TrBaseStructureErrorHolder> errors)
        {
            StructureInstrument instrument = project.GetLastInstrument();

            //if there is some items with guids to long
            if (project.EnumerateAllObjectsInProject().Any(x => x.GuIds.GuId.Length > 36))
            {
                errors.AddRange(project.EnumerateAllObjectsInProject().Where(x => x.GuIds.GuId.Length > 36).Select(structureObject => new TrBaseStructureErrorHolder(GeneralDownloadUploadErrors.NullReferenceObject, structureObject, "Guid to long!")));

                return GeneralDownloadUploadErrors.MissingDataToTranslate;
            }

            //if there is some items with original guids to long
            if (project.EnumerateAllObjectsInProject().Any(x => !string.IsNullOrEmpty(x.GuIds.OriginalGuId) && x.GuIds.OriginalGuId.Length > 36))
            {
                errors.AddRange(project.EnumerateAllObjectsInProject().Where(x => !string.IsNullOrEmpty(x.GuIds.OriginalGuId) && x.GuIds.OriginalGuId.Length > 36).Select(structureObject => new TrBaseStructureErrorHolder(GeneralDownloadUploadErrors.NullReferenceObject, structureObject, "OriginalGuid to long!")));

                return GeneralDownloadUploadErrors.MissingDataToTranslate;
            }

            project.CreateUploadTree();

            // Objects with a naming parameter are checked against a 21-character limit on the last
            // value of that parameter.
            if (project.EnumerateAllObjectsInProject().Any(x => x.BaseObject.ObjectNamingParameter != null))
            {
                foreach (var structureObject in project.EnumerateAllObjectsInProject().Where(x => x.BaseObject.ObjectNamingParameter != null))
                {
                    var param = structureObject.ParameterStructureObjects.Single(x => x.BaseObject.Id == structureObject.BaseObject.ObjectNamingParameter.Id);

                    if (param.DataValues.Any() && param.DataValues.Last().Value.Length > 21)
                    {
                        errors.Add(new TrBaseStructureErrorHolder(GeneralDownloadUploadErrors.ObjectNameTooLong, structureObject, null));
                    }
                }

                if (errors.Any())
                {
                    return GeneralDownloadUploadErrors.ObjectNameTooLong;
                }
            }

            // When ProjectMaximumDepth(3) returns true, the upload stops with MissingLevel.
            if (project.ProjectMaximumDepth(3))
            {
                errors.Add(new TrBaseStructureErrorHolder(GeneralDownloadUploadErrors.MissingLevel));

                return GeneralDownloadUploadErrors.MissingLevel;
            }

            // A failed object does not stop the loop, so every failure is collected, and the
            // objects that succeed still go into uploadDataList.
            foreach (var structureObject in project.EnumerateAllObjectsInProject())
            {
                var error = PrepareOldInstrumentsUploadData(structureObject, instrument, out string forTransfer);
                if (error != null)
                {
                    errors.Add(error);

                    continue;
                }

                uploadDataList.Add(new TrStructureObjectWithUploadString(structureObject, forTransfer));
            }

            if (errors.Any())
            {
                return GeneralDownloadUploadErrors.NullReferenceObject;
            }

            return GeneralDownloadUploadErrors.NoError;
        }

        /// <summary>
        /// Builds "MAS;", then the three level fields, a property code chosen by depth, the name
        /// and the hex-encoded guid, ended by "\r". For example, levels (0,4) and (1,2) give
        /// "MAS;4;2;0;39;" before the name.
        /// </summary>
        public TrBaseStructureErrorHolder PrepareOldInstrumentsUploadData(TrStructureObject trStructureObject, StructureInstrument instrument, out string uploadString)
        {
            uploadString = "MAS;";
            uploadString += "L1;L2;L3;";

            foreach (var level in trStructureObject.UploadIndexLevelsAndTypes)
            {
                // Level n replaces the placeholder L(n+1), so level 0 fills L1.
                var item = $"L{level.Level + 1}";
                uploadString = uploadString.Replace(item, level.LevelIndex.ToString());
            }

            var levelsCount = trStructureObject.UploadIndexLevelsAndTypes.Count;
            var propertyStr = "";
            // Only depths of 1 to 3 have a property code (38, 39 or 40); any other count returns
            // an error and leaves uploadString partly built.
            if (levelsCount == 1)
            {
                propertyStr = "38;";
            }
            else if (levelsCount == 2)
            {
                propertyStr = "39;";
            }
            else if (levelsCount == 3)
            {
                propertyStr = "40;";
            }
            else
            {
                return new TrBaseStructureErrorHolder(GeneralDownloadUploadErrors.ObjectNameTooLong, trStructureObject, $"trStructureObject.UploadIndexLevelsAndTypes.Count missmatch; Cnt = {levelsCount}");
            }

            uploadString += propertyStr;
            // Placeholders for levels the object lacks become "0". This runs before the name is
            // appended, so an "L2" inside a name is left unchanged.
            uploadString = uploadString.Replace("L2", "0").Replace("L3", "0").Replace("L4", "0");

            if (trStructureObject.BaseObject.ObjectNamingParameter != null)
            {
                var param = trStructureObject.BaseObject.ObjectNamingParameter;
                var trParamObjName = trStructureObject.ParameterStructureObjects.Single(x => x.BaseObject.Id == param.Id);

                // The name parameter's last value wins; without values, the caption plus the
                // three-digit numbering index is used.
                if (trParamObjName.DataValues.Any())
                {
                    uploadString += trParamObjName.DataValues.Last().Value + ";";
                }
                else
                {
                    var name = trStructureObject.BaseObject.Caption + " " + trStructureObject.GetNumberingIndex("D3");
                    uploadString += name + ";";
                }
            }
            else if (trStructureObject.BaseObject != null)
            {
                var name = trStructureObject.BaseObject.Caption + " " + trStructureObject.GetNumberingIndex("D3");
                uploadString += name + ";";
            }
            else
            {
                uploadString += "OBJ_N;";
            }

            // The original guid is preferred; each character is written as its hex character code,
            // so 'A' gives "41". Codes above 0xFF give more than two digits.
            if (!string.IsNullOrEmpty(trStructureObject.GuIds.OriginalGuId))
            {
                uploadString += string.Join("", trStructureObject.GuIds.OriginalGuId.Select(c => ((int)c).ToString("X2")));
            }
            else
            {
                uploadString += string.Join("", trStructureObject.GuIds.GuId.Select(c => ((int)c).ToString("X2")));
            }

            uploadString += "\r";

            return null;
        }

        private List<string> DevideStringToChunks(string dataIn)
        {
            // Splits at two or more consecutive CRLF or CR breaks, so "a\r\n\r\nb" gives "a" and
            // "b". Lone "\n" characters are not treated as breaks.
            return Regex.Split(dataIn, @"(?:\r\n|\r){2,}").ToList();
        }

    }
}
