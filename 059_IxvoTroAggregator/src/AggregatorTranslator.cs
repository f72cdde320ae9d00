/*
 * Manages the transfer of measurement and schema data between the application and an instrument
 * reached over a serial link, plus imports of project data from files. Each download path first
 * connects using the stored serial properties, checks the instrument family, and gets that
 * family's settings and serial handler from Root.Instance. Downloaded lines build up in a
 * DownloadedRawData, which TranslateAllDataFromTheInstrument then turns into a project. Uploads go
 * the opposite way: a project is turned into upload strings, the instrument memory is erased, then
 * each string is sent. Progress is reported through the DownloadCountReset and
 * DownloadStepExecuted events, and Dispose closes the shared serial port.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.CallBackObjects;
using static IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.CallBackObjects.GeneralCallBackObjects;
using IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.ObsoleteSoftware;
using IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.RawData;
using IxvoTro.GeneralInterfaces;
using IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.Interfaces;
using IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.SerialPortData;
using IxvoTro.ComRoot;
using IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.BaseObjects.TranslatorObjects;
using IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties;
using IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties.BaseStructureObjects;
using IxvoTro.Aggregator;
using IxvoTro.BaseStructures;
using IxvoTro.BaseStructures.InstrumentsDefinitions;


namespace IxvoTro.Aggregator
{
    /// <summary>
    /// Holds the serial settings and the aggregator needed to reconnect, loads region data once at
    /// construction, and raises progress callbacks while it runs.
    /// </summary>
    [System.Serializable]
    public class AggregatorTranslator : IDisposable
    {
        #region private variables

        /// <summary>
        /// Used to re-check that the instrument is still online after a read or upload step reports
        /// CannotConnectToTheInstrument; that check decides whether the whole operation stops or
        /// only the current item fails.
        /// </summary>
        private AggregatorInterface _aggregator;
        /// <summary>
        /// Supplies the port name, speed and Bluetooth lag passed to every IsInstrumentReady call.
        /// </summary>
        private SerialPortProperties _serialProperties;
        /// <summary>
        /// Stays null until LoadRegionTranslator fills it; after that it is never rebuilt for this
        /// instance.
        /// </summary>
        private List<InstrumentRegionData> _instrumentRegionDatas;
        #endregion

        #region public variables

        #endregion

        #region public properties

        /// <summary>
        /// Exposes the list itself and not a copy, so callers that change it change the
        /// translator's region data.
        /// </summary>
        public List<InstrumentRegionData> InstrumentRegionDatas
        {
            get { return _instrumentRegionDatas; }
        }
        #endregion

        #region Constructors
     
        /// <summary>
        /// The callbacks are assigned straight to the event fields, which replaces any earlier
        /// handlers; passing null leaves progress reporting off, since every raise uses a null
        /// check.
        /// </summary>
        public AggregatorTranslator(SerialPortProperties serProperties, AggregatorInterface aggregator, CountReset countReset, DownloadStep downloadStep)
        {
            _aggregator = aggregator;
            _serialProperties = serProperties;
            // Runs before the callbacks are set, so loading region data never reports progress.
            LoadRegionTranslator();
            // Progress callbacks must be in place before any download or upload call, because
            // those methods raise them only when they are non-null.
            DownloadCountReset = countReset;
            DownloadStepExecuted = downloadStep;
          
        }
        #endregion

        #region public methods

        /// <summary>
        /// Get instrument information
        /// </summary>
        public DownloadedRawData GetInstrumentInfo()
        {
            // Starts with DownloadError at its default; only the failure branches below set it, so
            // a caller detects success by finding no error set.
            var rawData = new DownloadedRawData();
            var comObject = Root.Instance.GetObject<ISerial>();
            // When connecting fails, no instrument info is read and the result reports
            // CannotConnectToTheInstrument with StructureInstrument left unset.
            if (comObject.IsInstrumentReady(_serialProperties.Name, _serialProperties.Speed,_serialProperties.BlueToothLagIn_ms, 6))
            {
                rawData.StructureInstrument = comObject.ReadInstrumentInfo();
                // An old-generation instrument whose family cannot be resolved is rejected exactly
                // like a firmware mismatch: the session is closed and InstrumentIsNotCompatible is
                // returned.
                if (rawData.StructureInstrument.IsOldGenerationInstrument && rawData.StructureInstrument.InsFamily == InstrumentFamily.Unknown)
                {
                    comObject.ExitCommunication();
                    rawData.DownloadError = GeneralDownloadUploadErrors.InstrumentIsNotCompatible;
                    return rawData;
                }
                if (!rawData.StructureInstrument.IsFirmwareCompatible)
                {
                    comObject.ExitCommunication();
                    rawData.DownloadError = GeneralDownloadUploadErrors.InstrumentIsNotCompatible;
                    return rawData;
                }
            }
            else
            {
                // Here the session was never opened, so nothing needs to be closed.
                rawData.DownloadError= GeneralDownloadUploadErrors.CannotConnectToTheInstrument;
            }
            return rawData;
        }

        /// <summary>
        /// Connects, checks the family and asks the family's serial handler how many measurements
        /// are stored; the download overloads without a range use this count as the upper bound.
        /// </summary>
        public GeneralDownloadUploadErrors GetNumberOfInstrumentItemsAvaliable(out int numberOfItems)
        {
            // Stays -1 for every failure outcome, so callers must check the returned error before
            // they use the count.
            numberOfItems = -1;
            var comObject = Root.Instance.GetObject<ISerial>();
            if (comObject.IsInstrumentReady(_serialProperties.Name, _serialProperties.Speed, _serialProperties.BlueToothLagIn_ms, 6))
            {
                var rawData = new DownloadedRawData();
                rawData.StructureInstrument = comObject.ReadInstrumentInfo();
                // Only BloodPressure, Ecg and DoubleBp instruments have stored measurements to
                // count; every other family is reported as incompatible.
                if (rawData.StructureInstrument.InsFamily != InstrumentFamily.BloodPressure && rawData.StructureInstrument.InsFamily != InstrumentFamily.Ecg
                    && rawData.StructureInstrument.InsFamily != InstrumentFamily.DoubleBp)
                {
                    return GeneralDownloadUploadErrors.InstrumentIsNotCompatible;
                }
                // The settings and serial handler are looked up by instrument family, so the
                // connected device decides which protocol implementation is used.
                var serialSettings = Root.Instance.GetInstrumentObject<IInstrumentSerialSettings>(rawData.StructureInstrument.InsFamily).Get();
                var instrument = Root.Instance.GetInstrumentObject<IInstrumentSerial>(rawData.StructureInstrument.InsFamily);
                // On success, for example with 12 stored measurements, numberOfItems becomes 12
                // and the caller downloads positions 1 to 12.
                numberOfItems = instrument.GetNumberOfMeasurementsStored(serialSettings);
                return GeneralDownloadUploadErrors.NoError;
            }
            return GeneralDownloadUploadErrors.InstrumentIsNotFound;
        }

        public GeneralDownloadUploadErrors DownloadDataFromTheInstrument(DownloadedRawData downloadedRawData, List<TrBaseStructureErrorHolder> errors)
        {
            int numberOfItems;
            // This connects and reads instrument info once to get the count; the ranged overload
            // then connects and reads instrument info a second time.
            var comErrors = GetNumberOfInstrumentItemsAvaliable(out numberOfItems);
            if (comErrors != GeneralDownloadUploadErrors.NoError)
            {
                return comErrors;
            }
            // Positions start at 1, so a count of 0 gives the range 1..0 and the measurement loop
            // runs zero times.
            return DownloadDataFromTheInstrument(1, numberOfItems, downloadedRawData, errors);
        }

        public GeneralDownloadUploadErrors DownloadDataFromTheInstrumentIgnoreErrors(DownloadedRawData downloadedRawData)
        {
            int numberOfItems;
            var comErrors = GetNumberOfInstrumentItemsAvaliable(out numberOfItems);
            if (comErrors != GeneralDownloadUploadErrors.NoError)
            {
                return comErrors;
            }
            return DownloadDataFromTheInstrumentIgnoreErrors(1, numberOfItems, downloadedRawData);
        }

        /// <summary>
        /// Strict download: a measurement or name that fails to read is left out of the data and
        /// recorded in errors, while successful lines are appended in order. The return value is
        /// NoError unless the family is unsupported or the instrument drops off the link; a failure
        /// to connect at the start is reported only through downloadedRawData.DownloadError.
        /// </summary>
        public GeneralDownloadUploadErrors DownloadDataFromTheInstrument(int fromPossition, int toPossition, DownloadedRawData downloadedRawData,
                                                                       List<TrBaseStructureErrorHolder> errors)
        {

            // The caller's list is emptied first, so errors from an earlier run never mix with
            // this run.
            errors.Clear();
            var comObject = Root.Instance.GetObject<ISerial>();
            if (comObject.IsInstrumentReady(_serialProperties.Name, _serialProperties.Speed, _serialProperties.BlueToothLagIn_ms, 6))
            {
                // Overwrites any instrument info the caller already put into downloadedRawData
                // with the connected device's details.
                downloadedRawData.StructureInstrument = comObject.ReadInstrumentInfo();
                if (downloadedRawData.StructureInstrument.InsFamily != InstrumentFamily.BloodPressure && downloadedRawData.StructureInstrument.InsFamily != InstrumentFamily.Ecg
                    && downloadedRawData.StructureInstrument.InsFamily != InstrumentFamily.DoubleBp)
                {
                    comObject.ExitCommunication();
                    return GeneralDownloadUploadErrors.InstrumentIsNotCompatible;
                }
                var serialSettings = Root.Instance.GetInstrumentObject<IInstrumentSerialSettings>(downloadedRawData.StructureInstrument.InsFamily).Get();
                var instrument = Root.Instance.GetInstrumentObject<IInstrumentSerial>(downloadedRawData.StructureInstrument.InsFamily);
                // Reports the size of the measurement range before reading starts, so the UI can
                // set its progress maximum.
                DownloadCountReset?.Invoke(toPossition - fromPossition, CallBackDownloadEvents.Measurements);
                // The range is inclusive at both ends; for fromPossition 3 and toPossition 5 this
                // reads positions 3, 4 and 5.
                for (int i = fromPossition; i <= toPossition; i++)
                {
                    string backString = "";
                    // The final true is the only difference from the ignore-errors variant, which
                    // passes false for the same argument.
                    var ret = instrument.ReadMeasurementString(serialSettings, downloadedRawData.StructureInstrument.GetInstrumentEncoding(), i, out backString, true);
                    if (ret != GeneralDownloadUploadErrors.NoError)
                    {
                        // When the instrument is still online and compatible, execution falls
                        // through and records the failure as an item error, then moves on to the
                        // next position; the whole download stops only if the instrument is gone.
                        if (ret == GeneralDownloadUploadErrors.CannotConnectToTheInstrument)  //possibly CRC error, check if instruent is instrument
                        {
                            StructureInstrument tempInstrument = new StructureInstrument();
                            if (_aggregator.IsInstrumentOnLineAndCompatible(out tempInstrument) != GeneralDownloadUploadErrors.NoError)
                            {
                                return GeneralDownloadUploadErrors.CannotConnectToTheInstrument;
                            }

                        }
                        // The message carries the failing position and whatever the instrument
                        // sent back, so a failed item can be found later in the error list.
                        errors.Add(new TrBaseStructureErrorHolder(ret, null, string.Format("P2 ==> Error possition: {0}, BackString:{1}", i, backString)));
                    }
                    else
                    {
                        // Each successful measurement becomes one line, so the order of lines
                        // follows the order of positions.
                        downloadedRawData.DownloadedDataStrings.AppendLine(backString);
                        DownloadStepExecuted?.Invoke();     //have to have here otherwise if errors the number of steps will be bigger than maximum
                    }
                }
                // The serial session is closed before measurement names are read; names are
                // fetched only through the family handler from here on.
                comObject.ExitCommunication();
                DownloadCountReset?.Invoke(0, CallBackDownloadEvents.FromReading);   //the percentage bar must go into infinity mode
                // Names are always read from index 1 up to the count the handler reports, whatever
                // measurement range was asked for.
                int number = instrument.GetNumberOfMeasurementNames(serialSettings);
                DownloadCountReset?.Invoke(number, CallBackDownloadEvents.MeasurementNames);
                for (int i = 1; i <= number; i++)
                {
                    string backString = "";
                    // Unlike the measurement loop, a failure here never triggers an online check,
                    // so a lost connection turns each remaining name into its own error entry.
                    var ret = instrument.ReadMeasurementNameString(serialSettings, downloadedRawData.StructureInstrument.GetInstrumentEncoding(), i, out backString, true);
                    if (ret != GeneralDownloadUploadErrors.NoError)
                    {
                        // Name failures are tagged S2 while measurement failures are tagged P2, so
                        // the two loops can be told apart in errors.
                        errors.Add(new TrBaseStructureErrorHolder(ret, null, string.Format("S2 ==> Error possition: {0}, BackString:{1}", i, backString)));
                    }
                    else
                    {
                        downloadedRawData.DownloadedDataStrings.AppendLine(backString);
                        DownloadStepExecuted?.Invoke();     //have to have here otherwise if errors the number of steps will be bigger than maximum
                    }
                }
                DownloadCountReset?.Invoke(0, CallBackDownloadEvents.FromReading);
            }
            else
            {
                downloadedRawData.DownloadError = GeneralDownloadUploadErrors.InstrumentIsNotFound;
            }
            comObject.ExitCommunication();      //download data is always reported
            return GeneralDownloadUploadErrors.NoError;
        }
        /// <summary>
        /// Lenient download: it follows the same steps as the strict overload, but every position
        /// appends a line even when the read failed, so the output keeps one line per position and
        /// the progress step fires every time. Nothing is collected as an item error; only losing
        /// the instrument, checked in both loops, ends the download early.
        /// </summary>
        public GeneralDownloadUploadErrors DownloadDataFromTheInstrumentIgnoreErrors(int fromPossition, int toPossition, DownloadedRawData downloadedRawData)
        {

            var comObject = Root.Instance.GetObject<ISerial>();
            if (comObject.IsInstrumentReady(_serialProperties.Name, _serialProperties.Speed, _serialProperties.BlueToothLagIn_ms, 6))
            {
                downloadedRawData.StructureInstrument = comObject.ReadInstrumentInfo();
                if (downloadedRawData.StructureInstrument.InsFamily != InstrumentFamily.BloodPressure && downloadedRawData.StructureInstrument.InsFamily != InstrumentFamily.Ecg
                    && downloadedRawData.StructureInstrument.InsFamily != InstrumentFamily.DoubleBp)
                {
                    comObject.ExitCommunication();
                    return GeneralDownloadUploadErrors.InstrumentIsNotCompatible;
                }
                var serialSettings = Root.Instance.GetInstrumentObject<IInstrumentSerialSettings>(downloadedRawData.StructureInstrument.InsFamily).Get();
                var instrument = Root.Instance.GetInstrumentObject<IInstrumentSerial>(downloadedRawData.StructureInstrument.InsFamily);
                // Progress is reported the same way as in the strict variant, so the UI behaves
                // the same in both modes.
                DownloadCountReset?.Invoke(toPossition - fromPossition, CallBackDownloadEvents.Measurements);
                for (int i = fromPossition; i <= toPossition; i++)
                {
                    string backString = "";
                    // Passes false where the strict variant passes true; this is the only
                    // difference in how each position is read.
                    var ret = instrument.ReadMeasurementString(serialSettings, downloadedRawData.StructureInstrument.GetInstrumentEncoding(), i, out backString, false);
                    if (ret != GeneralDownloadUploadErrors.NoError)
                    {
                        if (ret == GeneralDownloadUploadErrors.CannotConnectToTheInstrument)  //possibly CRC error, check if instruent is instrument
                        {
                            StructureInstrument tempInstrument = new StructureInstrument();
                            if (_aggregator.IsInstrumentOnLineAndCompatible(out tempInstrument) != GeneralDownloadUploadErrors.NoError)
                            {
                                return GeneralDownloadUploadErrors.CannotConnectToTheInstrument;
                            }

                        }
                    }
                    // A failed read still appends its backString, which may be empty or partial,
                    // so a line's index in the output stays tied to its position.
                    downloadedRawData.DownloadedDataStrings.AppendLine(backString);
                    DownloadStepExecuted?.Invoke();     //have to have here otherwise if errors the number of steps will be bigger than maximum
                }
                comObject.ExitCommunication();
                DownloadCountReset?.Invoke(0, CallBackDownloadEvents.FromReading);   //the percentage bar must go into infinity mode
                int number = instrument.GetNumberOfMeasurementNames(serialSettings);
                DownloadCountReset?.Invoke(number, CallBackDownloadEvents.MeasurementNames);
                for (int i = 1; i <= number; i++)
                {
                    string backString = "";
                    // The name loop here also re-checks the connection after
                    // CannotConnectToTheInstrument, which the strict variant's name loop does not.
                    var ret = instrument.ReadMeasurementNameString(serialSettings, downloadedRawData.StructureInstrument.GetInstrumentEncoding(), i, out backString, false);
                    if (ret != GeneralDownloadUploadErrors.NoError)
                    {
                        if (ret == GeneralDownloadUploadErrors.CannotConnectToTheInstrument)  //possibly CRC error, check if instruent is instrument
                        {
                            StructureInstrument tempInstrument = new StructureInstrument();
                            if (_aggregator.IsInstrumentOnLineAndCompatible(out tempInstrument) != GeneralDownloadUploadErrors.NoError)
                            {
                                return GeneralDownloadUploadErrors.CannotConnectToTheInstrument;
                            }

                        }
                    }
                    // Appended whether or not the read succeeded, matching how the measurement
                    // loop treats positions.
                    downloadedRawData.DownloadedDataStrings.AppendLine(backString);
                    DownloadStepExecuted?.Invoke();     //have to have here otherwise if errors the number of steps will be bigger than maximum
                }
                DownloadCountReset?.Invoke(0, CallBackDownloadEvents.FromReading);
            }
            else
            {
                downloadedRawData.DownloadError = GeneralDownloadUploadErrors.InstrumentIsNotFound;
            }
            comObject.ExitCommunication();      //download data is always reported
            return GeneralDownloadUploadErrors.NoError;
        }

      

        /// <summary>
        /// Turns a downloaded raw data set into a project, using the translator registered for the
        /// instrument's family.
        /// </summary>
        public GeneralDownloadUploadErrors TranslateAllDataFromTheInstrument(DownloadedRawData downloadedRaw, out BaseStructureProject project)
        {
            project = null;
            // A download that failed to connect carries its error here, so it is passed on and
            // project stays null.
            if (downloadedRaw.DownloadError != GeneralDownloadUploadErrors.NoError)
            {
                return downloadedRaw.DownloadError;
            }
            var InstrumentStructure = downloadedRaw.StructureInstrument;
            // The family recorded during the download decides which translator handles the text
            // lines.
            IInstrumentFamilyProjectTranslator parserTranslator =
                Root.Instance.GetInstrumentObject<IInstrumentFamilyProjectTranslator>(InstrumentStructure.InsFamily);
            // Builds the project from the accumulated DownloadedDataStrings, so the order of those
            // lines, measurements first and then names, is what the translator reads.
            project = parserTranslator.TranslateDownloadedDataToProject(downloadedRaw);
            return GeneralDownloadUploadErrors.NoError;
        }

        /// <summary>
        /// Upload sequence: connect, confirm the online instrument and its firmware, make sure the
        /// project ends with that instrument, build the upload strings, erase instrument memory,
        /// then send each string. Item failures go into errors and the loop continues; only a lost
        /// connection, an erase failure or an upload-list failure stops the upload.
        /// </summary>
        public GeneralDownloadUploadErrors UploadSchemaToTheInstrument(BaseStructureProject project, out List<TrBaseStructureErrorHolder> errors)
        {
            var comObject = Root.Instance.GetObject<ISerial>();
            errors = new List<TrBaseStructureErrorHolder>();
            // If connecting fails, nothing is built or sent and InstrumentIsNotFound is returned
            // with errors empty.
            if (comObject.IsInstrumentReady(_serialProperties.Name, _serialProperties.Speed, _serialProperties.BlueToothLagIn_ms, 6))
            {
                StructureInstrument instrumentStructure;
                // The check goes through AggregatorIterInterface, while the per-item reconnect
                // checks below call _aggregator directly.
                if (
                    _aggregator.AggregatorIterInterface.IsInstrumentOnLineAndCompatible(out instrumentStructure) !=
                    GeneralDownloadUploadErrors.NoError)
                {
                    return GeneralDownloadUploadErrors.InstrumentIsNotFound;
                }
                // A firmware mismatch returns FirmwareIsNotCompatible, a different code from the
                // download paths, which use InstrumentIsNotCompatible for the same case.
                if (!instrumentStructure.IsFirmwareCompatible)
                {
                    return GeneralDownloadUploadErrors.FirmwareIsNotCompatible;   //indirectly this is fro programmer
                }
                // The connected instrument is appended when the project has none or its last
                // instrument has a different GuId, compared ordinally and so case-sensitively;
                // CreateUploadList always targets the last instrument, so this makes it build
                // strings for the connected device.
                if (project.GetLastInstrument() == null || string.CompareOrdinal(project.GetLastInstrument().GuId, instrumentStructure.GuId) != 0)
                {
                    project.AddInstrument(instrumentStructure);
                }
                List<TrStructureObjectWithUploadString> uploadDataList;
                // Building the upload list before erasing means a translation failure leaves the
                // instrument's memory untouched.
                var ret = CreateUploadList(project, out uploadDataList, errors);
                if (ret != GeneralDownloadUploadErrors.NoError)
                {
                    return ret;
                }
                var serialSettings = Root.Instance.GetInstrumentObject<IInstrumentSerialSettings>(instrumentStructure.InsFamily).Get();
                var instrument = Root.Instance.GetInstrumentObject<IInstrumentSerial>(instrumentStructure.InsFamily);
                // The two callbacks let the erase report its own progress maximum and steps
                // through the same events the upload uses.
                var retEras = instrument.ClearInstrumentInternalMemory(serialSettings, StartEraseMemorySignalDelegate, StartUploadSchemaDownloadDelegate);
                if (retEras != GeneralDownloadUploadErrors.NoError)
                {
                    return retEras;
                }
                // The progress maximum is set to the number of strings about to be sent.
                DownloadCountReset?.Invoke(uploadDataList.Count, CallBackDownloadEvents.UploadSchema);
                foreach (var structureObjectWithUploadString in uploadDataList)
                {
                    // Strings are sent one at a time in the order the family translator produced
                    // them.
                    var erroruploadStructureString =
                        instrument.UploadStructureObject(serialSettings,
                            structureObjectWithUploadString.UploadString);
                    if (erroruploadStructureString != GeneralDownloadUploadErrors.NoError)
                    {
                        // After CannotConnectToTheInstrument the instrument is polled again; if it
                        // answers, the failure is recorded for this item and the upload goes on.
                        if (erroruploadStructureString == GeneralDownloadUploadErrors.CannotConnectToTheInstrument)  //possibly CRC error, check if instruent is instrument
                        {
                            StructureInstrument tempInstrument = new StructureInstrument();
                            if (_aggregator.IsInstrumentOnLineAndCompatible(out tempInstrument) != GeneralDownloadUploadErrors.NoError)
                            {
                                return GeneralDownloadUploadErrors.CannotConnectToTheInstrument;
                            }

                        }
                        // The error keeps both the structure object and the exact string that
                        // failed, so a caller can find which part of the project failed to upload.
                        errors.Add(new TrBaseStructureErrorHolder(erroruploadStructureString, structureObjectWithUploadString.StructureObject,
                                                                  structureObjectWithUploadString.UploadString));
                        DownloadStepExecuted?.Invoke();
                    }
                    DownloadStepExecuted?.Invoke();
                }
                DownloadCountReset?.Invoke(0, CallBackDownloadEvents.FromReading);
                return GeneralDownloadUploadErrors.NoError;
            }
            return GeneralDownloadUploadErrors.InstrumentIsNotFound;
        }

        /// <summary>
        /// Produces the upload strings for a project without connecting to any instrument, for
        /// example to inspect or save what would be sent; it uses the project's last instrument as
        /// it already stands.
        /// </summary>
        public GeneralDownloadUploadErrors GetUploadSchemaStrings(BaseStructureProject project, out List<string> outData, out List<TrBaseStructureErrorHolder> errors)
        {
            errors = new List<TrBaseStructureErrorHolder>();
            outData = new List<string>();
            List<TrStructureObjectWithUploadString> uploadDataList;
            var ret = CreateUploadList(project, out uploadDataList, errors);
            if (ret != GeneralDownloadUploadErrors.NoError)
            {
                return ret;
            }
            // Only the strings are returned, in upload order, and the structure objects paired
            // with them are dropped.
            outData.AddRange(uploadDataList.Select(structureObjectWithUploadString => structureObjectWithUploadString.UploadString));
            return GeneralDownloadUploadErrors.NoError;
        }


        /// <summary>
        /// Shared by UploadSchemaToTheInstrument and GetUploadSchemaStrings; on any error
        /// uploadDataList is returned empty or however far the translator filled it, and item
        /// problems the translator finds go into errors.
        /// </summary>
        private GeneralDownloadUploadErrors CreateUploadList(BaseStructureProject project, out List<TrStructureObjectWithUploadString> uploadDataList,
                                                             List<TrBaseStructureErrorHolder> errors)
        {
            // initializes uploadDataList 
            uploadDataList = new List<TrStructureObjectWithUploadString>();
            // The last instrument in the project decides the target family, which is why the
            // upload path appends the connected instrument beforehand.
            var instrumentStructure = project.GetLastInstrument();
            if (instrumentStructure == null)
            {
                return GeneralDownloadUploadErrors.ProjectHasNoInstrument;
            }
            IInstrumentFamilyProjectTranslator parserTranslator =
                Root.Instance.GetInstrumentObject<IInstrumentFamilyProjectTranslator>(instrumentStructure.InsFamily);
            // A family with no registered translator is reported as incompatible instead of
            // failing on a null reference.
            if (parserTranslator == null)
            {
                return GeneralDownloadUploadErrors.InstrumentIsNotCompatible;
            }
            // The translator fills uploadDataList and errors in place and returns its own overall
            // status.
            var err = parserTranslator.UploadDatatoTheInstrument(project, uploadDataList, errors);
            if (err != GeneralDownloadUploadErrors.NoError)
            {
                return err;
            }
            return GeneralDownloadUploadErrors.NoError;
        }



        #region Upload schema callback counting

        /// <summary>
        /// Handed to ClearInstrumentInternalMemory as its erase-start callback; it sets the
        /// progress maximum to countMax and returns whether any listener was there to receive it.
        /// </summary>
        private bool StartEraseMemorySignalDelegate(int countMax)
        {
            if (DownloadCountReset != null)
            {
                DownloadCountReset(countMax, CallBackDownloadEvents.Erase);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Handed to ClearInstrumentInternalMemory as its step callback; it returns false when no
        /// step listener is subscribed.
        /// </summary>
        private bool StartUploadSchemaDownloadDelegate()
        {
            if (DownloadStepExecuted != null)
            {
                DownloadStepExecuted();
                return true;
            }
            return false;
        }
        #endregion







        #region obsolete program actions

        /// <summary>
        /// Used by down form six not released yet 
        /// </summary>
        public GeneralDownloadUploadErrors GetInstrumentInfoFromFile(out StructureInstrument instrument, out GeneralDownloadUploadErrors internalError, FileInfo fileInfo, ImportingFileTypeEnum importingType)
        {
            // The parser is chosen by importingType but is typed for EuroLinkRawData, and only its
            // instrument list is used here.
            var objectParser = Root.Instance.GetObsoleteSoftwareObject<IObsoleteSoftwareRawDataParser<EuroLinkRawData>>(importingType);
            internalError = GeneralDownloadUploadErrors.NoError;
            // A null sequence means the file could not be recognised; instrument is then set to
            // null and a recognition error returned.
            IEnumerable<StructureInstrument> instruments = objectParser.GetStructureInstruments(fileInfo);
            if (instruments == null)
            {
                instrument = null;
                return GeneralDownloadUploadErrors.InstrumentCannotBeRecognizedOrDataIsNotCorrect;
            }
            // Only the first instrument in the file is used, and First throws if the sequence
            // exists but is empty.
            instrument = instruments.First();
            // An instrument that fails validation is still returned: the result stays NoError and
            // only internalError marks the schema as obsolete, so callers must check both outputs.
            if (!instrument.IsInstrumentValid())
            {
                internalError = GeneralDownloadUploadErrors.SchemaIsObsoleteCheckProgrammerApp;
            }
            // Reaching here means an instrument was found, whether or not it is valid.
            return GeneralDownloadUploadErrors.NoError;
        }

        /// <summary>
        /// Used by down form six, not released yet
        /// </summary>
        public GeneralDownloadUploadErrors ReadAndTranslateProjectFromFile(out BaseStructureProject project, FileInfo fileInfo, ImportingFileTypeEnum importingType, string instrumentProfileCode)
        {
            // project stays null on every early error return, so a non-null project always means
            // the import went through.
            project = null;
            var errors = new List<TrBaseStructureErrorHolder>();
            // Each import type has its own raw reader and its own translator, selected by a fixed
            // family constant, and types other than these two throw NotSupportedException.
            if (importingType == ImportingFileTypeEnum.EuroLink)
            {
                EuroLinkRawData analyzerRawData;
                var ret = ReadEuroLinkDataFromTheFile(fileInfo, out analyzerRawData, errors, instrumentProfileCode);
                if (ret != GeneralDownloadUploadErrors.NoError)
                {
                    return ret;
                }
                if (analyzerRawData.DownloadError != GeneralDownloadUploadErrors.NoError)
                {
                    return analyzerRawData.DownloadError;
                }
                var parserTranslator =
                    Root.Instance.GetInstrumentObject<IObsoleteSoftwareProjectTranslator>(InstrumentFamily.ObsoleteBloodPressure);
                // The second argument is true whenever a non-empty profile code was given, so a
                // missing and an empty code are handled the same way.
                project = parserTranslator.TranslateInstrumentStructure(analyzerRawData,
                                                                        !string.IsNullOrEmpty(instrumentProfileCode));
                return GeneralDownloadUploadErrors.NoError;
            }
            else if (importingType == ImportingFileTypeEnum.PatLink)
            {
                PatLinkData analyzerRawData;
                // The profile code is not used for this import type; null is always passed.
                var ret = ReadPatLinkProDataFromTheFile(fileInfo, out analyzerRawData, errors, null);
                if (ret != GeneralDownloadUploadErrors.NoError)
                {
                    return ret;
                }
                // The progress maximum is the number of imported objects, and the translator
                // receives DownloadStepExecuted so it can advance one step per object.
                DownloadCountReset?.Invoke(analyzerRawData.ObjectList.Count, CallBackDownloadEvents.ImportedObjects);
                var parserTranslator =
                    Root.Instance.GetInstrumentObject<IObsoletePatLinkProProjectTranslator>(InstrumentFamily.ObsoleteEcg);
                // The step event is passed as a delegate, so the translator raises progress
                // directly; the event is read at this point, and handlers added later are not
                // seen.
                project = parserTranslator.TranslateInstrumentStructure(analyzerRawData, DownloadStepExecuted);
                 DownloadCountReset?.Invoke(0, CallBackDownloadEvents.FromReading);
                return GeneralDownloadUploadErrors.NoError;
            }
            else
            {
                // Reached for any import type other than the two above.
                throw new NotSupportedException();
            }

        }

        /// <summary>
        /// not released, available from programmer App
        /// </summary>
        private GeneralDownloadUploadErrors ReadEuroLinkDataFromTheFile(FileInfo fileInfo, out EuroLinkRawData downloadedRaw,
                                                                        List<TrBaseStructureErrorHolder> errors, string instrumentProfileCode)
        {
            // The list is cleared before parsing, so results from an earlier call never remain in
            // it.
            if (errors == null)
            {
                errors = new List<TrBaseStructureErrorHolder>();
            }
            errors.Clear();
            var parser = Root.Instance.GetObsoleteSoftwareObject<IObsoleteSoftwareRawDataParser<EuroLinkRawData>>(ImportingFileTypeEnum.EuroLink);
            // The parser's result is returned as is, and this method always reports NoError; parse
            // problems have to show up in downloadedRaw's own DownloadError.
            downloadedRaw = parser.GetObsoleteSoftwareRawData(fileInfo, instrumentProfileCode);
            return GeneralDownloadUploadErrors.NoError;
        }

        /// <summary>
        /// not released, available from programmer App, new data
        /// </summary>
        private GeneralDownloadUploadErrors ReadPatLinkProDataFromTheFile(FileInfo fileInfo, out PatLinkData downloadedRaw,
                                                                          List<TrBaseStructureErrorHolder> errors, string instrumentProfileCode)
        {
            if (errors == null)
            {
                errors = new List<TrBaseStructureErrorHolder>();
            }
            errors.Clear();
            var parser = Root.Instance.GetObsoleteSoftwareObject<IObsoleteSoftwareRawDataParser<PatLinkData>>(ImportingFileTypeEnum.PatLink);
            downloadedRaw = parser.GetObsoleteSoftwareRawData(fileInfo, instrumentProfileCode);
            return GeneralDownloadUploadErrors.NoError;
        }
        #endregion

        /// <param name="project">Out Project</param>
        /// <param name="fileInfo">FileInfo of the android generated file </param>
        public GeneralDownloadUploadErrors ReadAndroidPatDataFromTheFile(out BaseStructureProject project, FileInfo fileInfo)
        {
            // The parser returns a pair: Item1 is the status returned to the caller and Item2 is
            // the project, which is passed on whether or not the status is an error.
            var ret= Root.Instance.GetObsoleteSoftwareObject <IAPatSoftwareParser>( ImportingFileTypeEnum.AndroidProject).ParseAndroidPatProject(fileInfo);
            project = ret.Item2;
            return ret.Item1;
        }

        /// <summary>
        /// Builds the region list once by converting each base region entry, keeping the source
        /// order.
        /// </summary>
        private void LoadRegionTranslator()
        {
            // The null check makes a repeat call return early, so the first loaded list stays in
            // place for the life of the instance.
            if (_instrumentRegionDatas != null)
            {
                return;
            }
            // The list is created only after the source returns its entries, so
            // _instrumentRegionDatas is never left half-built by a failing source call.
            var allRegions = Root.Instance.GetObject<IBaseRegionInstrumentTranslator>().LoadRegionTranslator();
            _instrumentRegionDatas = new List<InstrumentRegionData>();
            foreach (var baseRegionData in allRegions)
            {
                _instrumentRegionDatas.Add(InstrumentRegionData.FromBaseInstrumentRegionData(baseRegionData));
            }
        }
        #endregion

        #region event
     
        //provides for row and percentage bar of instrument downoad operation
        internal event CountReset DownloadCountReset;

        //provides for row and percentage bar of instrument downoad operation
        internal event DownloadStep DownloadStepExecuted;
          
        /// <summary>
        /// Closes the serial port held by the shared ISerial object, so other users of that object
        /// lose the port as well.
        /// </summary>
        public void Dispose()
        {
            Root.Instance.GetObject<ISerial>().DisposeComPort();
            // Clearing both events releases the progress handlers, so no callback can fire or keep
            // its subscriber alive after disposal.
            DownloadCountReset = null;
            DownloadStepExecuted = null;
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
