/*
 * Turns text downloaded from an instrument into a project, and turns a project back into
 * per-object upload lines. On download, the raw text is split into blank-line-separated chunks and
 * each chunk is sorted by its prefix. SER chunks become position errors, P chunks are parsed into
 * objects with measurements (merged into an earlier object with matching index levels), and S
 * chunks become object names. The project's element and upload trees are then built from the
 * translation data. On upload, a fixed series of checks runs, each of which can reject the project
 * early; then every object is rendered by PrepareOldInstrumentsUploadData into one
 * semicolon-separated line.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using IxvoTro.BaseStructures;
using IxvoTro.BaseStructures.InstrumentsDefinitions;
using IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.Interfaces;
using IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.RawData;
using IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties;
using IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties.BaseStructureObjects;
using IxvoTro.TraceAndConsoleHelper;

namespace Ion.Translator.SoldeRex
{

    /// <summary>
    /// Instrument Repository -- Creates new project based on serial data!
    ///</summary>
    public class EurotestXeProjectCreatorRepository:IInstrumentFamilyProjectTranslator
    {
        #region --[Definitions]-------------------------------------------------------

        /// <summary>
        /// Supplies the base-object id translation lists. The download path uses them to build the
        /// element tree, and the upload path uses them to map each object to an instrument object
        /// id.
        /// </summary>
        private readonly IObjectIdTranslatorRepository _idTranslatorRepository;

        /// <summary>
        /// Passed as the first argument of every GetData call, together with the translation XML
        /// name taken from the instrument support info.
        /// </summary>
        private readonly Assembly _assembly = Assembly.GetExecutingAssembly();

        #endregion

        #region --[Public Constructors]-----------------------------------------------

        
        /// <summary>
        /// The repository is stored without a null check, so a null one only fails at the first
        /// GetData call in either public method.
        /// </summary>
        public EurotestXeProjectCreatorRepository(IObjectIdTranslatorRepository idTranslatorRepository)
        {
            _idTranslatorRepository = idTranslatorRepository;
        }

        #endregion

        #region --[Implemented Methods]-----------------------------------------------

        /// <summary>
        /// Builds a new project with the downloaded instrument added, fills it chunk by chunk, then
        /// builds its element tree and upload tree. Chunk parse failures do not stop the loop; they
        /// are collected in PositionErrorList with the chunk's position.
        /// </summary>
        public BaseStructureProject TranslateDownloadedDataToProject(DownloadedRawData downloadedRaw)
        {
            // A single measurement translator parses every chunk of this download.
            var mT = new EurotestXeMeasurementTranslatorRepository();

            //devides input string on several strings!
            var chunksList = DevideStringToChunks(downloadedRaw.DownloadedDataStrings.ToString());

            //Project creation!
            var project = new EurotestStructureProject();

            // Looked up by profile code; it supplies the base XML used to parse P chunks and the
            // translation XML used after the loop.
            var insSettings = InstrumentsCompatibilityDefinitios.GetInstrumentSupportInfo( downloadedRaw.StructureInstrument.ProfileCode);

            project.AddInstrument(downloadedRaw.StructureInstrument);

            // A 1-based chunk counter written into every position error. It is incremented before
            // any prefix test, so ignored chunks still count; for example, a SER1 block in the
            // third chunk is reported at position 3.
            var strNmbr = 0;
            foreach (var chnk in chunksList)
            {
                strNmbr++;

                // This test must come before the S test, because "SER1" also starts with "S" and
                // would otherwise be parsed as an object name.
                if (chnk.StartsWith("SER1") || chnk.StartsWith("SER2"))
                {
                    project.PositionErrorList.Add(new PossitionError(strNmbr, TranslateErrors.YoungInstrument));
                    continue;
                }

                if (chnk.StartsWith("P")||chnk.StartsWith("P2"))
                {
                    TraceAndConsoleHelper.TraceWriteLine("M:{0}/{1}--::-- \r\n{2}\r\n", strNmbr, chunksList.Count,chnk.Replace("\r","\r\n"));

                    TrStructureObject structuretObjectTr;
                    // A chunk is accepted only when the indication is DataOk and the out object is
                    // non-null; anything else is recorded as a position error.
                    var dataBackIndication = mT.ParseObjectWithMeasurements(chnk, insSettings.InstrumentBaseXml, downloadedRaw.StructureInstrument, out structuretObjectTr);

                    TraceAndConsoleHelper.TraceWriteLine("DataBackIndication: {0} [{1} // {2}]",dataBackIndication.Error, dataBackIndication.ExceptionText, dataBackIndication.InternalException?.InnerException);

                    if (dataBackIndication.Error==TranslateErrors.DataOk && structuretObjectTr!=null)
                    {
                        //If measurement exists in database
                        // Add measurement to already created object and remove
                        string selGui;
                        // When an existing object has the same set of index levels, the new
                        // measurements and autotests are appended to it instead of adding a second
                        // object.
                        if (IsTheSameObject(project, structuretObjectTr, out selGui) == false)
                        {
                            // Positions are 1-based, in the order objects first appear: the first
                            // new object gets 1, the next gets 2, and so on.
                            structuretObjectTr.Possition = project.StructureObjects.Count + 1;
                            project.AddObject(structuretObjectTr);
                        }
                        else
                        {
                            //update existing object!
                            var objToMutate = project.StructureObjects.Single(x => x.GuIds.GuId == selGui);
                            // The target object is found by the GuId returned from
                            // IsTheSameObject; Single throws if two project objects share that
                            // GuId.
                            foreach (var measurement in structuretObjectTr.MeasurementObjects)
                            {
                                objToMutate.MeasurementObjects.Add(measurement);
                            }
                            foreach (var autotest in structuretObjectTr.Autotests)
                            {
                                objToMutate.Autotests.Add(autotest);
                            }
                        }
                    }
                    else
                    {
                        // A failed chunk adds nothing to the project; its position, error code and
                        // exception details are kept for the caller.
                        project.PositionErrorList.Add(new PossitionError(strNmbr, dataBackIndication.Error, dataBackIndication.InternalException, dataBackIndication.ExceptionText));
                    }
                    continue;
                }
                // Object name is translatable!
                if (chnk.StartsWith("S")||(chnk.StartsWith("S2")))
                {
                    StructureObjectName structureObjectNameTrans;
                    // Names are decoded with the instrument's own encoding and kept in a separate
                    // list on the project rather than attached to an object here.
                    var dataBackIndication = mT.ParseSimpleObjectName(chnk, downloadedRaw.StructureInstrument.GetInstrumentEncoding(), out structureObjectNameTrans);
                    if (dataBackIndication.Error == TranslateErrors.DataOk && structureObjectNameTrans != null)
                    {
                        project.StructureObjectNames.Add(structureObjectNameTrans);
                    }
                    else
                    {
                        // Unlike the P branch, only the position and error code are recorded here.
                        project.PositionErrorList.Add(new PossitionError(strNmbr, dataBackIndication.Error));
                    }
                    continue;
                }
            }


            //No base translations needed, because object name and parameter name are integrated with project structure!

            var retDataTran = _idTranslatorRepository.GetData(_assembly, insSettings.InstrumentBaseObjectTranslationXml, null);
            // The element tree is built only after every chunk has been read, so merged objects
            // and collected names are all present when the translation data is applied.
            project.CreateStructureElementTree(retDataTran, true);

            project.CreateUploadTree();

            return project;
        }


        /// <summary>
        /// Two or more consecutive line ends (CRLF or lone CR) separate chunks, while single line
        /// ends stay inside a chunk. For example, "P1\r\nx\r\n\r\nS1" gives "P1\r\nx" and "S1".
        /// Lone LF characters never split. A trailing separator yields an empty last chunk, which
        /// matches no prefix.
        /// </summary>
        public List<string> DevideStringToChunks(string dataIn)
        {
            return Regex.Split(dataIn, @"(?:\r\n|\r){2,}").ToList();
        }

        #endregion

        #region --[Helper Methods]-----------------------------------------------------


        /// <summary>
        /// Only objects with the same number of index levels are candidates. A candidate matches
        /// when each of its levels has exactly one entry in objectIn with equal Level, LevelIndex
        /// and LevelType, in any order. The first match sets selGui to its GuId; with no match,
        /// selGui stays empty. Two objects with no levels at all always match.
        /// </summary>
        public static bool IsTheSameObject(BaseStructureProject projectIn, TrStructureObject objectIn, out string selGui)
        {
            selGui = string.Empty;
            foreach (var str in projectIn.StructureObjects.Where(x => x.IndexLevelsAndTypes.Count == objectIn.IndexLevelsAndTypes.Count))
            {
                var arTrue = true;
               
                foreach (var indexLevelsAndType in str.IndexLevelsAndTypes)
                {
                    //object must have same levels indexes as original
                    if (objectIn.IndexLevelsAndTypes.SingleOrDefault(x => x.Level==indexLevelsAndType.Level  && 
                                                                          x.LevelIndex==indexLevelsAndType.LevelIndex && x.LevelType==indexLevelsAndType.LevelType)
                        ==null)
                    {
                        arTrue = false;
                    }
                }
               
                if (arTrue)
                {
                    selGui = str.GuIds.GuId;
                    return true;
                }
                
            }
            return false;
        }

        #endregion

        #region --[Upload Methods]-----------------------------------------------------
        /// <summary>
        /// Appends to the caller's errors list and fills uploadDataList with one line per object
        /// that could be rendered. Every check that fails returns at once, and later checks are
        /// then skipped. Entries already in errors before the call also count toward the final
        /// result.
        /// </summary>
        public GeneralDownloadUploadErrors UploadDatatoTheInstrument(BaseStructureProject project, List<TrStructureObjectWithUploadString> uploadDataList, List<TrBaseStructureErrorHolder> errors)
        {
            var instrument = project.GetLastInstrument();

            // Thirty-six characters is the length of a hyphenated GUID string; every longer GuId
            // is reported before the project is rejected.
            if (project.EnumerateAllObjectsInProject().Any(x => x.GuIds.GuId.Length > 36))
            {
                errors.AddRange(project.EnumerateAllObjectsInProject().Where(x => x.GuIds.GuId.Length > 36).Select(structureObject => new TrBaseStructureErrorHolder(GeneralDownloadUploadErrors.ObjectNotUploadable, structureObject, "Guid to long!")));
                return GeneralDownloadUploadErrors.ProjectNotUploable;
            }

            #region tree creation
            project.CreateUploadTree();
            #endregion
            #region Handel String characters count 20 max characters
            // Every object whose naming-parameter value is longer than 20 characters is reported
            // before returning, so the caller sees all of them at once. Single throws if an object
            // lacks a parameter with the naming parameter's id.
            if (project.EnumerateAllObjectsInProject().Any(x=>x.BaseObject.ObjectNamingParameter!=null))
            {
                foreach (var structureObject in project.EnumerateAllObjectsInProject().Where(x=>x.BaseObject.ObjectNamingParameter!=null))
                {
                    var paramValue =
                        structureObject.ParameterStructureObjects.Single(
                            x => x.BaseObject.Id == structureObject.BaseObject.ObjectNamingParameter.Id);
                    if (paramValue.DataValues.Any() && paramValue.DataValues.Last().Value.Length > 20)
                    {
                        errors.Add(new TrBaseStructureErrorHolder(GeneralDownloadUploadErrors.ObjectNameTooLong, structureObject, null));
                    }
                }
                // Any entry in errors stops the upload here, including entries the caller passed
                // in.
                if (errors.Any())
                {
                    return GeneralDownloadUploadErrors.ObjectNameTooLong;
                }
            }
            #endregion
            #region Handel Object Ids!
            //If project contains other device objects(as device "EUROTEST 20A" objects) they are supported but not translatable!

            if (project.EnumerateAllObjectsInProject().Any(x => (x.BaseObject.Id == 11)))
            {
                // Every object with base id 11 is listed, and the whole project is rejected.
                errors.AddRange(project.EnumerateAllObjectsInProject().Where(x => x.BaseObject.Id == 11).Select(structureObject => new TrBaseStructureErrorHolder(GeneralDownloadUploadErrors.ProjectNotUploable, structureObject, "BaseObjectID = 11")));
                return GeneralDownloadUploadErrors.ProjectNotUploable;
            }
            #endregion
            #region Handle projects deeper than 4
            // A true result rejects the project with a single error that names no object.
            if (project.ProjectMaximumDepth(4))
            {
                errors.Add(new TrBaseStructureErrorHolder(GeneralDownloadUploadErrors.ProjectTooDeep));
                return GeneralDownloadUploadErrors.ProjectTooDeep;
            }
            #endregion
            #region Handle Guid length!

            if (project.EnumerateAllObjectsInProject().Any(x => x.GuIds.GuId.Length > 36))
            {
                errors.AddRange(project.EnumerateAllObjectsInProject().Where(x => x.GuIds.GuId.Length > 36).Select(structureObject => new TrBaseStructureErrorHolder(GeneralDownloadUploadErrors.ObjectNotUploadable, structureObject, "Guid to long!")));
                return GeneralDownloadUploadErrors.ProjectNotUploable;
            }
            #endregion
            #region Handle Obsolete Objects
            // Any object whose base object carries a non-empty ObsoleteFromVersion blocks the
            // whole upload.
            if (project.EnumerateAllObjectsInProject().Any(x => !string.IsNullOrEmpty(x.BaseObject.ObsoleteFromVersion)))
            {
                errors.AddRange(project.EnumerateAllObjectsInProject().Where(x => !string.IsNullOrEmpty(x.BaseObject.ObsoleteFromVersion)).Select(structureObject => new TrBaseStructureErrorHolder(GeneralDownloadUploadErrors.ObjectNotUploadable, structureObject, $"Object is marked as Obsolete!")));
                return GeneralDownloadUploadErrors.ProjectNotUploable;
            }
            #endregion


            //info definicijos
            var insSettings = InstrumentsCompatibilityDefinitios.GetInstrumentSupportInfo(instrument.ProfileCode);

            // įkelimui suformuoja base objektų tr sąrašą
            var retDataTran = _idTranslatorRepository.GetData(_assembly, insSettings.InstrumentBaseObjectTranslationXml, null);

            // A per-object failure is recorded and the loop moves on. Exceptions thrown by
            // PrepareOldInstrumentsUploadData are not caught and abort the whole upload.
            foreach (var structureObject in project.EnumerateAllObjectsInProject())
            {
                string uploadString;
                // kiekvienas objektas keliauja per kiekvieną projekto iteraciją!
                //translacijos ir objekto suparsinimas į bendrą semantinio projekto traktavimą
                var operationSuccess = PrepareOldInstrumentsUploadData(structureObject, instrument, retDataTran, out uploadString);
                if (operationSuccess != GeneralDownloadUploadErrors.Ok)
                {
                    errors.Add(new TrBaseStructureErrorHolder(operationSuccess, structureObject, string.Empty));
                }
                else
                {
                    uploadDataList.Add(new TrStructureObjectWithUploadString(structureObject, uploadString));
                }
            }
            // Returns Ok only when errors ends up empty; otherwise the successfully rendered lines
            // are still in uploadDataList.
            return errors.Any() ? GeneralDownloadUploadErrors.ProjectHasBeenProcessedWithErrors : GeneralDownloadUploadErrors.Ok;
            
        }
        /// <summary>
        /// First picks the translator for the object's base id, then builds the line "MAS;&lt;four
        /// level indexes&gt;;&lt;instrument object id&gt;;&lt;name&gt;;&lt;hex GUID&gt;" ending in
        /// a carriage return.
        /// </summary>
        public GeneralDownloadUploadErrors PrepareOldInstrumentsUploadData(TrStructureObject trStructureObject, StructureInstrument instrument, List<TrBaseObjectIdTranslator> baseObjectIdTranslators, out string uploadString)
        {
            uploadString = string.Empty;
            
            TrBaseObjectIdTranslator translatedObj = null;

            // With a region, only uploadable translators for this base id are considered. None at
            // all throws. A single one is the default choice. Among several, the last one whose
            // region setting matches wins.
            if (instrument.InstrumentRegion != null)//NOT NEW REGION!
            {
                var tranSettings = baseObjectIdTranslators.Where(x => x.TranslatedObjectId == trStructureObject.BaseObject.Id && x.IsUploadable).ToList();

                if (tranSettings.Count == 0)
                    throw new Exception(string.Format("Base Structure Object can not be translated :: retDataTran.Count == 0!"));

                if (tranSettings.Count == 1) //If single tranlation object is found then YOHO!
                {
                    translatedObj = tranSettings[0];
                }

                foreach (var tSetting in tranSettings)
                {
                    // A translator matches when its mask for the instrument's master region
                    // contains every bit of the child mask. For example, 0b0110 & 0b0010 gives
                    // 0b0010, which is a match. A missing region setting gives null, which never
                    // matches.
                    if ((tSetting.RegionSettings.SingleOrDefault(c => (c.MasterRegion == instrument.InstrumentRegion.Id))?.ChildRegionMask & instrument.InstrumentRegion.ChildMaskValue) == instrument.InstrumentRegion.ChildMaskValue)
                    {
                        translatedObj = tSetting;
                    }
                }

                if (translatedObj == null)
                {
                    throw new Exception(string.Format("Base Structure translation failed :: translatedObj == null!"));
                }
            }
            else //IF IT IS NEW REGION THERE CAN ONLY BE ONE TRANSLATION ID with different REGION...
            {
                // Without a region, IsUploadable is not checked. SingleOrDefault throws if several
                // translators share this base id, and returns null (leading to
                // NoPreparedTranslationsFound) if there are none.
                translatedObj = baseObjectIdTranslators.SingleOrDefault(x => x.TranslatedObjectId == trStructureObject.BaseObject.Id);
            }

            if (translatedObj == null)
                return GeneralDownloadUploadErrors.NoPreparedTranslationsFound;

            var instrumentBaseObjectId = translatedObj.InstrumentObjectId.ToString();


            //antraste
            //MAS;L1;L2;L3;L4;10;
            uploadString = "MAS;";
            // L1 to L4 are placeholders for the four level indexes and are filled in by the loop
            // below.
            uploadString += "L1;L2;L3;L4;";

            // Level n fills placeholder L(n+1), so level 0 fills L1. Unfilled L2 to L4 become 0
            // afterwards. For example, levels (0,3) and (1,7) with instrument id 10 give
            // "MAS;3;7;0;0;10;".
            foreach (var indexLvlIndex in trStructureObject.UploadIndexLevelsAndTypes)
            {
                var lvlstr = $"L{indexLvlIndex.Level + 1}";
                uploadString = uploadString.Replace(lvlstr, indexLvlIndex.LevelIndex.ToString());
            }

            uploadString += (string.IsNullOrEmpty(instrumentBaseObjectId) ? "1;" : instrumentBaseObjectId + ";");
            uploadString = uploadString.Replace("L2", "0").Replace("L3", "0").Replace("L4", "0"); //remove parallels

            // The name field is the naming parameter's latest value. When it has no values, the
            // name is the caption plus the numbering index obtained with the "D3" format.
            if (trStructureObject.BaseObject.ObjectNamingParameter != null)
            {
                var param = trStructureObject.BaseObject.ObjectNamingParameter;
                //Try to find object naming parameter in the measurememt translations!

                var singleParam = trStructureObject.ParameterStructureObjects.Single(x => x.BaseObject.Id == param.Id);

                if (singleParam.DataValues.Any())
                {
                    uploadString += singleParam.DataValues.Last().Value + ";";
                }
                else
                {
                    var str2 = trStructureObject.BaseObject.Caption + " " + trStructureObject.GetNumberingIndex("D3");
                    uploadString += str2 + ";";
                }
                
            }
            else if (trStructureObject.BaseObject != null)
            {
                //If object naming paramterer is empty make object name using object name + index string
                string str2 = trStructureObject.BaseObject.Caption + " " + trStructureObject.GetNumberingIndex("D3");
                uploadString += str2 + ";";
            }
            else
            {
                uploadString += "OBJ_N;";
            }


            //Object GUID
            if (!string.IsNullOrEmpty(trStructureObject.GuIds.OriginalGuId))
            {
                uploadString += string.Join("",trStructureObject.GuIds.OriginalGuId.Select(c =>
                {
                    var res = (int)c; return res.ToString("X2");
                }));

            }
            else
            {
                uploadString += string.Join("", trStructureObject.GuIds.GuId.Select(c =>
                {
                    var res = (int) c; return res.ToString("X2");
                }));
            }

            // The line ends with a lone carriage return and no semicolon after the GUID.
            uploadString += "\r";

            return GeneralDownloadUploadErrors.Ok;
        }
        #endregion
    }
}
