/*
 * Turns downloaded instrument text into a structure project, and declines every other translator
 * operation. ObjectTranslatorRepository throws NotSupportedException from both lookup methods.
 * PatProjectCreatorRepository splits the raw download into records separated by blank lines. It
 * parses each record that begins with "A;" into a measurement object and records SER1/SER2 records
 * and failed parses as position errors. Uploading to the instrument is reported as not supported.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using IxvoTro.BaseStructures.InstrumentsDefinitions;
using IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.Interfaces;
using IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.RawData;
using IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties;
using IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties.BaseStructureObjects;
using IxvoTro.TraceAndConsoleHelper;
using Ion.Translator.Base;
using System.Text.RegularExpressions;

namespace Ion.Translator.TrTrNiDe
{


    public class ObjectTranslatorRepository:IObjectIdTranslatorRepository
    {
        #region implementation of IObjectIdTranslatorRepository

        public List<TrBaseObjectIdTranslator> GetData(Assembly assembly, string schemafileName,
                                                      IntRegionRep intReg = null)
        {
            throw new NotSupportedException();
        }

        public List<BaseEnumTranslatorObject> GetEnumTraslatedDataWithFullFileName(Assembly asm, string fulFileName)
        {
            throw new NotSupportedException();
        }
        #endregion
    }
    public class PatProjectCreatorRepository : IInstrumentFamilyProjectTranslator
    {
        private readonly IObjectIdTranslatorRepository _idTranslatorRepository;

        public PatProjectCreatorRepository(IObjectIdTranslatorRepository idTranslatorRepository)
        {
            this._idTranslatorRepository = idTranslatorRepository;
        }


        public BaseStructureProject TranslateDownloadedDataToProject(DownloadedRawData downloadedRaw)
        {
            

           var tr = new DeltaPatRawMeasurementTranslatorRepository();

            // The whole download is flattened to one string first, so records are found only by
            // the blank-line separators in DevideStringToChunks.
            List<string> rawStrings = DevideStringToChunks(downloadedRaw.DownloadedDataStrings.ToString());
            var structureProject = new EurotestStructureProject();
            var info = InstrumentsCompatibilityDefinitios.GetInstrumentSupportInfo(downloadedRaw.StructureInstrument.ProfileCode);
            structureProject.AddInstrument(downloadedRaw.StructureInstrument);
            // Index is the 1-based number of the chunk and goes up for every chunk, including ones
            // that are skipped, so error positions match record order in the download. Chunks that
            // start with neither SER1, SER2 nor "A;" add no object and no error.
            int index = 0;
            foreach (var s in rawStrings)
            {
                index++;
                // Test-card records are not parsed; each one is logged as UnknownObject at its
                // chunk index.
                if (s.StartsWith("SER1") || s.StartsWith("SER2")) //test card we will skip it
                {
                    structureProject.PositionErrorList.Add(new PossitionError(index,TranslateErrors.UnknownObject));
                }
                else if (s.StartsWith("A;"))
                {
                    TraceAndConsoleHelper.TraceWriteLine("M:{0}/{1}--::-- \r\n{2}\r\n", index, rawStrings.Count, s.Replace("\r", "\r\n"));


                    var element = tr.ParseSimpleMeasurement(s, info.InstrumentBaseXml, downloadedRaw.StructureInstrument);

                    TraceAndConsoleHelper.TraceWriteLine("DataBackIndication: {0} [{1} // {2}]",element.Item1.Error,element.Item1.ExceptionText,element.Item1.InternalException!=null ? element.Item1.InternalException.InnerException:null);
                    if (element.Item1.Error == TranslateErrors.NoError && element.Item2 != null)
                    {
                        // Possition counts only the objects added so far, so it can differ from
                        // index. For example, if chunk 2 failed, chunk 3 gets Possition 2.
                        element.Item2.Possition = structureProject.StructureObjects.Count + 1;
                        structureProject.AddObject(element.Item2);
                    }
                    else
                    {
                        // An error result and a success result with no object are both logged here
                        // with the chunk index.
                        structureProject.PositionErrorList.Add(new PossitionError(index, element.Item1.Error,element.Item1.InternalException,element.Item1.ExceptionText));
                    }


                }
            }

            return structureProject;
        }

        public List<string> DevideStringToChunks(string dataIn)
        {
            // Two or more consecutive line breaks end a record, each being "\r\n" or a lone "\r".
            // For example, "A;1\r\n\r\nA;2" gives ["A;1", "A;2"], and a single "\r\n" stays inside
            // a chunk.
            return Regex.Split(dataIn, @"(?:\r\n|\r){2,}").ToList();
        }

        public GeneralDownloadUploadErrors UploadDatatoTheInstrument(BaseStructureProject project, List<TrStructureObjectWithUploadString> uploadDataList, List<TrBaseStructureErrorHolder> errors)
        {
            return GeneralDownloadUploadErrors.NotSupported;
        }
    }
}
