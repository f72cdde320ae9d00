/*
 * Runs an ordered list of steps against a connected instrument and tracks an overall sequence
 * state. Execute resets everything through Clear, then walks the StepCollection and decides for
 * each step whether to run, skip or cancel it. The decision uses the step's Enabled flag,
 * ExecuteCondition and GroupName, the shared executionSuccessful flag and cancelPending. Work
 * methods with the DoWorkDelegate shape, such as ReadInstrumentData, IsInstrumentReady and
 * SendFile, return a StepState and may set the step's state, clear executionSuccessful, or fill
 * shared fields like the instrument data, Status and wrongRegion. Step state changes come back
 * through the collection's StateChanged event into UpdateSequenceState and then go out to
 * subscribers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using AppUtility.Licenses;
using Common;
using Ion.Tools.Results;
using Ion.Tools.Status;
using InterLayer;
using Manager.Database;
using Manager.Database.GUIDataHelper;
using Manager.Main.Updating;
using Manager.WindowsComponents;
using Manager.AppUtility;
using IxvoTro.StructureTranslator.Models.Enums;
using IxvoTro.StructureTranslator.Models;
using IxvoTro.BaseStructures;
using IxvoTro.StructureTranslator.Models.Connection;
using Manager.Util;
using RenreNex;
using ResourceDealer.Properties;
using IxvoTro.StructureTranslator.SdkAggregator;
using InterLayer.Instruments;


namespace Manager.Main.Communication
{
    /// <summary>
    /// Kind of control a step shows. The last two members are aliases that share numeric values
    /// with earlier members, so comparisons and switches cannot tell them apart.
    /// </summary>
    public enum StepControlType
    {
        None,
        Description,
        DescriptionWithProgressBar,
        DescriptionWithContProgress,
        ProjectListSelector,
        ComPortSelector,
        AddressInput,

        /// <summary>
        /// A step with only a text, such as a confirmation, shows as a description.
        /// </summary>
        OKOnly = Description,
        /// <summary>
        /// Same value as DescriptionWithProgressBar, so a switch cannot list both as separate
        /// cases.
        /// </summary>
        Progress = DescriptionWithProgressBar
    }

    [Serializable]
    public abstract class StepSequence : IStepSequence, IStepSequenceMessage
    {
        public event StateChangedEventHandler StateChanged;
        public event ProgressEventHandler Progress;
        public event OutputEventHandler OutputData;
        public event InfoNeededEventHandler InfoNeeded;
        public event UpdateFWNeededEventHandler UpdateFWNeeded;
        /// <summary>
        /// Holds the arguments of the last completed firmware update check, written by
        /// OnUpdateFWNeeded. It is null until a check completes or a caller sets it.
        /// </summary>
        public UpdateChecker.UpdateCheckEventArgs UpdateFwNeeded { get; set; }
        /// <summary>
        /// Read from DealerSpecificPropertiesBase.Current once, when the instance is created. It is
        /// then consulted for licensing, update checks and the skin.
        /// </summary>
        protected DealerSpecificPropertiesBase DealerSpecificProperties = DealerSpecificPropertiesBase.Current;
        protected StepCollection steps = new StepCollection();
        /// <summary>
        /// Shared pass/fail flag for the run. Execute ANDs each executed step's outcome into it,
        /// and work methods such as SendFile and CheckInstrumentCompatibility clear it directly.
        /// UpdateSequenceState reads it to choose the final state.
        /// </summary>
        protected bool executionSuccessful = true;
        /// <summary>
        /// Translated name of the current aggregator action, set by AggregatorInterface_CountReset
        /// and sent with every progress report.
        /// </summary>
        protected string progressName = string.Empty;

        protected StepSequence()
        {
            // The cancellationToken field is only filled in Clear, which Execute calls before any
            // step runs.
            cts = new CancellationTokenSource();
            // Because of this subscription, every state change reported by the collection updates
            // SequenceState before StateChanged subscribers hear of it.
            steps.StateChanged += Steps_StateChanged;
        }

        public void Execute()
        {
            // Registers the bonus skins and applies the dealer's default skin and the shared
            // look-and-feel before any step runs.
            DevExpress.UserSkins.BonusSkins.Register();
            DevExpress.LookAndFeel.UserLookAndFeel.Default.SetSkinStyle(DealerSpecificProperties.DefaultSetSkinStyle);
            DevExpress.LookAndFeel.UserLookAndFeel.Default.Assign(Constants.LookAndFeel);

            // Resets every step, the cancellation source and the flags, so a sequence can run
            // again and an earlier Cancel does not carry over.
            Clear();
            // Group of the last executed step that failed, or empty while no group failure is
            // pending. A failing step with a null GroupName leaves this null, which counts as
            // empty.
            var prevGroupName = string.Empty;
            try
            {
                foreach (Step step in steps)
                {
                    currentStep = step;


                    // A disabled step is skipped whatever its condition and does not touch
                    // executionSuccessful.
                    if (!step.Enabled)
                    {
                        if (Constants.Nadstandard)
                            MLogger.WriteError("Step.Enabled=false", true);
                        step.StepState = StepState.Skipped;
                        continue;
                    }

                    // After Cancel, only steps that require a successful sequence are marked
                    // Cancelled here. Steps with other conditions go on to the checks below, where
                    // the cleared executionSuccessful flag still applies.
                    switch (cancelPending)
                    {
                        case true when step.ExecuteCondition == ExecuteCondition.SequenceSuccessful:
                            {
                                step.StepState = StepState.Cancelled;
                                continue;
                            }
                    }

                    // Once a step in a named group fails, the following steps of the same group
                    // are skipped, and prevGroupName is kept so the whole run of that group is
                    // skipped. Example: A and B are in group G and C has no group; A fails, B is
                    // Skipped, and C reaches the reset below.
                    if (!string.IsNullOrEmpty(prevGroupName) && !executionSuccessful)
                    {
                        if (string.CompareOrdinal(prevGroupName, step.GroupName ?? string.Empty) == 0)
                        {
                            if (Constants.Nadstandard)
                                MLogger.WriteError("previous step that was not executed successfully belongs to group -> skip all following steps contained in the same group.", true);
                            step.StepState = StepState.Skipped;
                            continue;
                        }
                    }
                    // The first step outside the failed group clears the failure, so a failure
                    // confined to a group does not stop later steps. An ungrouped failure never
                    // sets prevGroupName and so stays in effect for the rest of the run.
                    if (!string.IsNullOrEmpty(prevGroupName))
                    {
                        executionSuccessful = true;
                        prevGroupName = string.Empty;
                    }

                    // A step runs when nothing has failed, when its condition is Always, or when
                    // its condition is SequenceFailed after a failure. With executionSuccessful
                    // false, steps with None or SequenceSuccessful fall through and are Skipped.
                    if (executionSuccessful || step.ExecuteCondition == ExecuteCondition.Always ||
                        (!executionSuccessful && step.ExecuteCondition == ExecuteCondition.SequenceFailed))
                    {
                        step.Execute();
                        // Any outcome other than FinishedOK, including Skipped or Cancelled set by
                        // the step itself, counts as a failure for the rest of the run.
                        executionSuccessful &= step.StepState == StepState.FinishedOK;
                        prevGroupName = executionSuccessful ? string.Empty : step.GroupName;
                        continue;
                    }
                    if (Constants.Nadstandard)
                        MLogger.WriteError("Na koncu je skipped" + step.ExecuteCondition, true);
                    step.StepState = StepState.Skipped;



                }
            }
            finally
            {
                // Runs even if a step throws; the exception still leaves Execute afterwards.
                CloseCommunication();
            }

        }

        public void Clear()
        {
            foreach (var step in steps)
            {
                step.Clear();
            }

            // A cancelled CancellationTokenSource cannot be reset, so a new one is made. Its token
            // is what IsInstrumentReady passes to TryConnect.
            cts = new CancellationTokenSource();
            cancellationToken = cts.Token;

            executionSuccessful = true;
            cancelPending = false;
            sequenceState = StepState.Clear;
        }

        /// <summary>
        /// Marks the run as cancelled and failed and cancels the token given to connection
        /// attempts. This method does not call the current step's Cancel; later steps react through
        /// cancelPending and executionSuccessful in Execute.
        /// </summary>
        public virtual void Cancel()
        {
            cancelPending = true;
            cts.Cancel();

            executionSuccessful = false;
            sequenceState = StepState.Cancelled;
            MLogger.Logger.Trace(message: $"CancelSearch()");
        }

        public StepCollection Steps { get { return steps; } }

        public bool CancelPending { get { return cancelPending; } set { cancelPending = value; } }

        public CaptionNamePair Baudrate { get => baudrate; set => baudrate = value; }

        /// <summary>
        /// The step Execute reached most recently, including one it then skipped or cancelled.
        /// </summary>
        public Step CurrentStep
        {
            get { return currentStep; }
        }

        /// <summary>
        /// Written by UpdateSequenceState, Clear, Cancel and CheckInstrumentCompatibility.
        /// </summary>
        public StepState SequenceState
        {
            get { return sequenceState; }
        }

        public ListTreeViewData DatasourceTV { get => datasourceTV; set => datasourceTV = value; }
        public string SequenceName { get; set; }

        /// <summary>
        /// An upload needs its feature licensed on the connected instrument, unless the dealer has
        /// licensing disabled.
        /// </summary>
        protected StepState CheckUploadLicence(IStep step, FeatureName feature)
        {
            // With licensing disabled the result is FinishedOK, but the step's own StepState is
            // left as it was.
            if (DealerSpecificProperties.LicensingDisabled)
                return StepState.FinishedOK;

            using (var table = new LicenseTable(feature))
            {
                try
                {
                    // Uses the serial number, profile code and region of the instrument read
                    // earlier by ReadInstrumentData. Any exception, including one from missing
                    // instrument data, marks the step FinishedFailed.
                    if (!table.PreveriNaborDovoljenj(InstrumentData.SerialNumber, InstrumentData.ProfileCode, InterlayerUtils.GetInstrumentRegion(InstrumentData)))
                        step.StepState = StepState.FinishedNotLicensed;
                    else
                        step.StepState = StepState.FinishedOK;
                }
                catch (Exception e)
                {
                    step.StepState = StepState.FinishedFailed;
                    MLogger.WriteError(e.StackTrace);
                }
            }
            return step.StepState;
        }

        /// <summary>
        /// Sends a stored file to the instrument with the aggregator's upload for its kind.
        /// </summary>
        protected StepState SendFile(IStep step, Func<SdkInstrumentAggregatorFactory, System.Threading.Tasks.Task<Result>> upload, string errorText)
        {
            try
            {
                // Each call opens its own aggregator on the stored connection and disposes it when
                // done.
                using (var aggregator = new SdkInstrumentAggregatorFactory(CommunicationHelper.GetConnectionHelper(null).LoadConnection(), true))
                {
                    // Blocks until the asynchronous upload completes. GetAwaiter().GetResult()
                    // rethrows the task's own exception, which the catch below logs with
                    // errorText.
                    var result = upload(aggregator).GetAwaiter().GetResult();
                    if (result.IsFailed)
                    {
                        MLogger.WriteError("Communication error --> Status: " + result, true);
                        step.StepState = StepState.FinishedFailed;
                        // Clearing the shared flag makes Execute skip later steps that need a
                        // successful sequence.
                        executionSuccessful = false;
                        return step.StepState;
                    }
                }
                step.StepState = StepState.FinishedOK;
            }
            catch (Exception ex)
            {
                MLogger.WriteError(errorText, ex, true);
                step.StepState = StepState.FinishedFailed;
                executionSuccessful = false;
            }
            return step.StepState;
        }

        /// <summary>
        /// Compares the region of the instrument read earlier with the application's current
        /// region. A mismatch gives WrongRegion instead of a failure state.
        /// </summary>
        protected virtual StepState CheckRegion(IStep step)
        {
            if (!Manager.AppUtility.RegionHelper.Equal(Manager.AppUtility.InterlayerUtils.GetInstrumentRegion(this.InstrumentData), Constants.CurrentRegion))
            {
                step.StepState = StepState.WrongRegion;
            }
            else
            {
                step.StepState = StepState.FinishedOK;
            }
            return step.StepState;
        }


        /// <summary>
        /// Old-generation instruments need the user to agree to replacing data first, and declining
        /// returns Cancelled. The result is only returned; step.StepState is not changed here.
        /// </summary>
        protected virtual StepState checkUploadSupport(IStep step)
        {
            if (Manager.AppUtility.InterlayerUtils.IsOldGenerationInstrument(InstrumentData))
            {
                if (!Prompt.ShowMessageBoxQuestion(Messages.UploadReplaceDataMessage, null))
                    return StepState.Cancelled;
            }
            return StepState.FinishedOK;
        }

        /// <summary>
        /// Connects, reads the instrument into InstrumentData, reconciles its licences with the
        /// stored list and may start a firmware update check. It then raises OutputData with the
        /// instrument. Any exception fails the step.
        /// </summary>
        protected virtual StepState ReadInstrumentData(IStep step)
        {



            List<string> instrumentLicenses = null;
            var fullLicenseList = PomocnikZaDovoljenja.Licenses;

            InstrumentProfile _instrumentDefinition = null;
            try
            {
                using (var aa = new SdkInstrumentAggregatorFactory(CommunicationHelper.GetConnectionHelper(null).LoadConnection(), true))
                {
                    var onlineState = aa.IsInstrumentOnLineAndCompatible();
                    Thread.Sleep(300);
                    // The instrument is read only when it reports it is online and compatible. If no instrument object
                    // comes back, the step fails without raising output.
                    if (onlineState.Value.InstState == InstrumentState.OnLineAndCompatible)
                    {

                        _instrument = aa.GetConnectedInstrument().Value;
                        if (_instrument == null)
                            return StepState.FinishedFailed;

                        _instrumentDefinition = global::InterLayer.InterLayer.IntLayer.InstrumentProfiles.GetByCode(_instrument.ProfileCode);


                        if (!Manager.AppUtility.InterlayerUtils.IsOldGenerationInstrument(_instrument))
                        {
                            // New generation: collect the stored licence keys for this serial
                            // number, then store any licence the instrument reports that is not
                            // yet in that list. Together with the install loop below, both sides
                            // end up holding the keys either had.
                            instrumentLicenses = fullLicenseList
                                .Where(x => x.SerialNumber.Equals(_instrument.SerialNumber))
                                .SelectMany(y => y.LicenseKeys.Select(yy => yy.Key)).ToList();
                            if (_instrument.Licences != null)
                            {
                                foreach (var item in _instrument.Licences.Select(x => x.Value))
                                {
                                    if (!instrumentLicenses.Contains(item))
                                    {
                                        fullLicenseList.AddAndStoreLicense(_instrument.SerialNumber, item);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Old generation with licensing on: only when no stored licence exists
                            // for this serial does it look up a licence and ask for input through
                            // InfoNeeded. It passes the instrument and the licence text it found.
                            if (!DealerSpecificProperties.LicensingDisabled)
                            {
                                if (fullLicenseList.All(x => x.SerialNumber != _instrument.SerialNumber))
                                {

                                    string licenseToProvide = "";
                                    PomocnikZaDovoljenja.TryToFindEuroLinkProLicense(_instrument.SerialNumber, out licenseToProvide);
                                    using (var featureSetList = new Manager.AppUtility.Licenses.FeatureSetList())
                                    {
                                        // The instrument is unsupported when no feature set's old
                                        // region masks contain the value of the profile's first
                                        // region, so InRegions must have at least one entry here.
                                        if (!featureSetList.ListFeatureSet.Where(x => x.OldRegionScopeMasks.Contains(Manager.AppUtility.RegionHelper.GetRegionValue(_instrumentDefinition.InRegions[0]))).Any())
                                        {
                                            return StepState.InstrumentNotSupported;
                                        }

                                        OnInfoNeeded(step, _instrument, licenseToProvide);
                                    }
                                }
                            }

                        }

                    }

                    // Stored keys are normalized by removing dashes and trimming, then installed
                    // on the instrument when it does not already report them.
                    if (!Manager.AppUtility.InterlayerUtils.IsOldGenerationInstrument(_instrument))
                    {
                        foreach (var license in instrumentLicenses)
                        {
                            var tmpLicense = license.Replace("-", "").Trim();
                            if (!_instrument.Licences.Select(x => x.Value).Contains(tmpLicense))
                                aa.InstallLicense(tmpLicense);
                        }

                        try
                        {
                            VersionNumber version = null;
                            try
                            {
                                if (_instrument.SwVersion.Contains(":")) //version is in the form " x.y.z:a:b", take only the shorter part
                                    version = new VersionNumber(_instrument.SwVersion.Substring(0, _instrument.SwVersion.IndexOf(':')));
                                else
                                    version = new VersionNumber(_instrument.SwVersion);
                            }
                            catch
                            {
                                // support also instruments with version fixed in the form " 0.0.0:x"
                                string ver_subPart = _instrument.SwVersion.Substring(_instrument.SwVersion.LastIndexOf(':') + 1);
                                MLogger.WriteError("Can not read fw version" + _instrument.SwVersion, true);
                                version = new VersionNumber("0.0.0." + ver_subPart);
                            }
                           
                            // The check is tagged with "firmware" and the instrument definition's
                            // KopaItemCode, which is null when no definition is found. Its
                            // completion handler stores the result in UpdateFwNeeded.
                            if (DealerSpecificProperties.CheckForUpdates)
                            {
                                var kopaCode = Manager.AppUtility.InterlayerUtils.GetInstrumentDefinition(_instrument)?.KopaInfoData.KopaItemCode;                                
                                
                                UpdateChecker updateChecker = new UpdateChecker(new List<string> { "firmware", kopaCode }, version, Category.Firmware, FirmwareUpdateHelper.GetReleaseNotesDownloadPath(), _instrument.MiName, _instrument.HwVersion, _instrument.SerialNumber);
                                updateChecker.UpdateCheckCompleted += new EventHandler<UpdateChecker.UpdateCheckEventArgs>(OnUpdateFWNeeded);
                                if (!Manager.AppUtility.InterlayerUtils.IsOldGenerationInstrument(_instrument))
                                    updateChecker.CheckForUpdate();

                            }
                        }
                        catch (Exception ex)
                        {
                            // Version parsing and update checking are best effort: failures are
                            // only traced and the step still succeeds.
                            MLogger.WriteTrace(ex.Message);
                        }
                    }
                }
                // Subscribers receive the instrument object. FinishedOK is returned without
                // setting step.StepState here.
                OnOutputData(step, _instrument);

                return StepState.FinishedOK;
            }
            catch (Exception ex)
            {
                MLogger.WriteError("Error reading instrument Data", ex, true);
                step.StepState = StepState.FinishedFailed;
                return step.StepState;
            }

        }



        /// <summary>
        /// Called from the finally block of Execute, which discards the result.
        /// </summary>
        private StepState CloseCommunication()
        {
            return StepState.FinishedOK;
        }

        /// <summary>
        /// Attempts a connection on the stored connection with the sequence's token, so Cancel can
        /// interrupt it, and maps the reported InstrumentState to a step state.
        /// </summary>
        protected virtual StepState IsInstrumentReady(IStep step)
        {
            SdkInstrumentAggregatorFactory aa = null;
            try
            {
                IConnectionHelper conn = CommunicationHelper.GetConnectionHelper(null);
                IPhyConnection p = conn.LoadConnection();
                var res = conn.TryConnect(connection: p, cancellationToken: cancellationToken);
                if (res.IsSuccess)
                {
                    var status = res.Value;
                    step.StepState = StepState.FinishedOK;
                    switch (status)
                    {
                        case InstrumentState.Ready:
                            step.StepState = StepState.FinishedOK;
                            break;
                        case InstrumentState.NoAnswer:
                            step.StepState = StepState.InstrumentNoAnswer;
                            break;
                        case InstrumentState.Unsupported:
                            step.StepState = StepState.InstrumentNotSupported;
                            break;
                        // Any other reported state keeps the FinishedOK set before the switch.
                        default:
                            break;
                    }
                }
                else
                {
                    step.StepState = StepState.FinishedFailed;
                    
                    // A failed attempt, like an exception below, records a TryConnectFailed status
                    // whose text is the translation of InstrumentNoAnswer, for callers reading
                    // Status.
                    Status = new IonOperationStatusList(new IonOperationStatus("", OperationResult.TryConnectFailed, MessageCode.CommunicationNoResponseFromInstrument, null, StepStateHelper.Translate (StepState.InstrumentNoAnswer)));
                    MLogger.WriteError("TryConnect failed.", false);
                }
                return step.StepState;
            }
            catch
            {
                step.StepState = StepState.FinishedFailed;
                Status = new IonOperationStatusList(new IonOperationStatus("", OperationResult.TryConnectFailed, MessageCode.CommunicationNoResponseFromInstrument, null, StepStateHelper.Translate(StepState.InstrumentNoAnswer)));
                MLogger.WriteError("Instrument is not ready", true);
                return step.StepState;
            }
            finally
            {
                if (aa != null)
                {
                    aa.Dispose();
                }
            }

        }

        /// <summary>
        /// An unsupported profile fails the whole sequence at once: the flag, the sequence state
        /// and the step. A region that differs from the loaded data source's database region still
        /// passes but is recorded in wrongRegion. isOldGenerationInstrument is only updated in the
        /// last branch.
        /// </summary>
        protected virtual StepState CheckInstrumentCompatibility(IStep step)
        {
            try
            {
                if (!Manager.AppUtility.InterlayerUtils.isSupportedInstrument(this.InstrumentData.ProfileCode))
                {
                    executionSuccessful = false;
                    sequenceState = StepState.FinishedFailed;
                    step.StepState = StepState.InstrumentNotSupported;
                }
                else if (this.DatasourceTV != null && !Manager.AppUtility.RegionHelper.Equal(Manager.AppUtility.InterlayerUtils.GetInstrumentRegion(InstrumentData), DatasourceTV.Header.DatabaseRegion))
                {
                    step.StepState = StepState.FinishedOK;
                    wrongRegion = true;
                }
                else
                {

                    isOldGenerationInstrument = Manager.AppUtility.InterlayerUtils.IsOldGenerationInstrument(InstrumentData);
                    step.StepState = StepState.FinishedOK;
                }
                return step.StepState;
            }
            catch (Exception ex)
            {
                // On an exception the step's own state is not set; only the sequence state and the
                // returned value show the failure.
                MLogger.WriteError(ex.StackTrace, true);
                sequenceState = StepState.FinishedFailed;
                return StepState.FinishedFailed;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName supplies the name of the calling property, so MessageText raises its
        /// own name.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        protected void OnProgress(IStep step, long progressCount, long total, string progressName, ThreeStateStatus status)
        {
            if (Progress != null)
                Progress(this, new ProgressEventArgs(step, progressCount, total, progressName, status));
        }

        protected void OnOutputData(IStep step, object outputData)
        {
            if (OutputData != null)
                OutputData(this, new OutputEventArgs(step, outputData));
        }

        /// <summary>
        /// ReadInstrumentData passes the instrument as inData and the licence text it looked up as
        /// outData.
        /// </summary>
        protected void OnInfoNeeded(IStep step, object inData, string outData)
        {
            if (InfoNeeded != null)
                InfoNeeded(this, new InfoNeededArgs(step, inData, outData));
        }

        /// <summary>
        /// Handler for UpdateChecker.UpdateCheckCompleted; it only stores the arguments and raises
        /// no event.
        /// </summary>
        protected void OnUpdateFWNeeded(Object sender, UpdateChecker.UpdateCheckEventArgs args)
        {
            this.UpdateFwNeeded = args;
        }

        protected void OnStateChanged(Step step)
        {
            if (StateChanged != null)
                StateChanged(this, new StateChangedEventArgs(step));
        }

        /// <summary>
        /// Returns IsMergeNeeded unless overridden.
        /// </summary>
        protected virtual StepState wantMerge(IStep step)
        {
           
            return StepState.IsMergeNeeded;
        }

        /// <summary>
        /// Updates SequenceState first so that StateChanged handlers see the new sequence state.
        /// </summary>
        private void Steps_StateChanged(object sender, StateChangedEventArgs args)
        {
            UpdateSequenceState(args.Step);
            this.OnStateChanged(args.Step);
        }

        /// <summary>
        /// Only the last step in the collection can give the sequence a final state; a change on
        /// any other step sets InProgress. For the last step, Clear, InProgress and Cancelled are
        /// copied, and any other state becomes FinishedOK or FinishedFailed from
        /// executionSuccessful at that moment. For example, a last step that is Skipped after an
        /// earlier failure gives FinishedFailed.
        /// </summary>
        private void UpdateSequenceState(Step step)
        {
            try
            {
                if (steps.IndexOf(step) == steps.Count - 1)
                {

                    switch (step.StepState)
                    {
                        case StepState.Clear:
                        case StepState.InProgress:
                        case StepState.Cancelled:
                            sequenceState = step.StepState;
                            break;
                        case StepState.FinishedFailed:
                        default:
                            sequenceState = executionSuccessful ? StepState.FinishedOK : StepState.FinishedFailed;
                            break;
                    }
                }
                else sequenceState = StepState.InProgress;
            }
            catch (Exception ex)
            {
                MLogger.WriteError("StepSequence: error on updateSequenceState--> " + ex.StackTrace, true);
            }


        }

        /// <summary>
        /// Maps a boolean outcome to FinishedOK or FinishedFailed.
        /// </summary>
        public static StepState GetStepState(bool success)
        {
            return (success ? StepState.FinishedOK : StepState.FinishedFailed);
        }

        /// <summary>
        /// Aggregator progress callback: reports the count against the expected total, labelled
        /// with the progressName set by the last count reset.
        /// </summary>
        protected void AggregatorInterface_StepProgress(long itemCount, long numberOfItemsExpected, IStep step)
        {
            OnProgress(step, itemCount, numberOfItemsExpected, progressName, default(ThreeStateStatus));
        }

        /// <summary>
        /// Starts a new progress phase: the count goes to zero, the action is translated into
        /// progressName and a report of zero items is sent. numberOfItemsExpected keeps its
        /// previous value.
        /// </summary>
        protected void AggregatorInterface_CountReset(FactoryEnumActions progresName, ActionStateEnum events, IStep step)
        {
            itemCount = 0;
            progressName = ErrorTranslator.Translate(progresName);
            OnProgress(step, itemCount, numberOfItemsExpected, progressName, default(ThreeStateStatus));
        }

        private CaptionNamePair baudrate;

        /// <summary>
        /// Set by CheckInstrumentCompatibility when the instrument is supported and its region
        /// matches.
        /// </summary>
        protected bool isOldGenerationInstrument = false;

        private ListTreeViewData datasourceTV;


        protected CancellationTokenSource cts;
        protected CancellationToken cancellationToken;
        /// <summary>
        /// Used by the progress callbacks. numberOfItemsExpected is not assigned in this class
        /// beyond its initializer.
        /// </summary>
        protected int itemCount = 0;
        protected int numberOfItemsExpected = 0;
        /// <summary>
        /// Set when the instrument region differs from the data source's region; Clear does not
        /// reset it.
        /// </summary>
        protected bool wrongRegion = false;
        protected bool cancelPending = false;

        private IonOperationStatusList _Status;
        /// <summary>
        /// Created on first read, so callers never get null. Only IsInstrumentReady replaces it,
        /// through the private setter.
        /// </summary>
        public IonOperationStatusList Status
        {
            get
            {
                if (_Status == null)
                    _Status = new IonOperationStatusList();
                return _Status;
            }

            private set
            {
                _Status = value;
            }
        }

        public bool IsMultipleOperation { get { return isMultipleOpertaion; } protected set { this.isMultipleOpertaion = value; } }

        private bool isMultipleOpertaion = false;
        public MergeType MergeType { get; set; }

        public bool IsNewData { get { return isNewDatasource; } protected set { this.isNewDatasource = value; } }

        private bool isNewDatasource = false;

        private StructureInstrument _instrument = null;
        /// <summary>
        /// The instrument read by ReadInstrumentData. The licence, region and compatibility checks
        /// read it, so they depend on that step having run first.
        /// </summary>
        public StructureInstrument InstrumentData
        {
            get
            {

                return this._instrument;
            }
        }


        private string messageText = string.Empty;
        /// <summary>
        /// Null becomes empty, and PropertyChanged fires only when the text changes under ordinal
        /// comparison.
        /// </summary>
        public string MessageText { get => messageText; protected set { string val = value ?? string.Empty; if (string.CompareOrdinal(messageText, val) != 0) { messageText = val; OnPropertyChanged(); } } }

        protected Step currentStep;
        protected StepState sequenceState;
    }

    /// <summary>
    /// Signature of the work methods above: they take the step and return the state it ended in.
    /// </summary>
    public delegate StepState DoWorkDelegate(IStep step);

    public enum StepState
    {
        /// <summary>
        /// Indicates initial state.
        /// </summary>
        Clear,

        /// <summary>
        /// Indicates skipped step.
        /// </summary>
        Skipped,

        /// <summary>
        /// Indicates that the step is in progress.
        /// </summary>
        InProgress,

        /// <summary>
        /// Indicates that step was cancelled.
        /// </summary>
        Cancelled,

        /// <summary>
        /// Indicates that step finished successfully.
        /// </summary>
        FinishedOK,

        /// <summary>
        /// Indicates that step finished unsuccessfully.
        /// </summary>
        FinishedFailed,

        /// <summary>
        /// Indicates that step sequence is not valid for current instrument.
        /// </summary>
        FinishedNotLicensed,

        /// <summary>
        /// Specific outcomes. When one of these is the last step's state, UpdateSequenceState turns
        /// it into FinishedOK or FinishedFailed according to executionSuccessful, and Execute
        /// counts any of them as a failure.
        /// </summary>
        NoOpenedProject,
        DownloadingCrcError,
        FirmwareNotCompatible,
        FirmwareUpgradeNeededForBrokenIGuid,
        InstrumentNoAnswer,
        InstrumentNotReady,
        InstrumentNotSupported,
        UploadLevelsNotSupported,
        UploadStructureNameOverflow,
        UploadStructureNotSupported,
        UploadNotSupported,
        DownloadError,
        NoDownloadedData,
        WrongRegion,
        IsMergeNeeded,
        LatestFirmwareAlreadyInstalled,
        FwNotExists,
        CloseCommunicationFailed,
        IllegalCharacters,
        NotEnoughPrivileges
    }


    /// <summary>
    /// Value carried by the sequence's MergeType property.
    /// </summary>
    public enum MergeType
    {
        None,
        MergeUsingSource,
        MergeUsignDest
    }

    public enum AutoDetectionOptions
    {
        None,
        Settings,
        Instrument,
        Auto
    }

    public enum StepActionType
    {
        /// <summary>
        /// Action includes only one item for eg. one instrument
        /// </summary>
        SingleAction,

        /// <summary>
        /// Represents retrieval of 1..n items for eg. for instrument with structures.
        /// </summary>
        MultiItemAction,

        /// <summary>
        /// Shows background activity without any user interaction
        /// </summary>
        BackgroundAction
    }

    public enum ConnectionType
    {
        Serial,
        SerialAdvanced,
        Ethernet
    }

    public enum ExecuteCondition
    {
        /// <summary>
        /// Execute treats None like SequenceSuccessful when deciding to run, but after Cancel such
        /// a step is Skipped rather than Cancelled.
        /// </summary>
        None,

        /// <summary>
        /// Step will be executed only if previous steps finished successfully
        /// </summary>
        SequenceSuccessful,

        /// <summary>
        /// Step will be executed only if previous one or more steps finished with error.
        /// </summary>
        SequenceFailed,

        /// <summary>
        /// Step will be always executed, no matter of previous step result(s).
        /// </summary>
        Always
    }

    /// <summary>
    /// Public contract implemented by StepSequence for running, cancelling and resetting a sequence
    /// and observing its events and results.
    /// </summary>
    public interface IStepSequence
    {
        // events raised by sequence
        event StateChangedEventHandler StateChanged;
        event ProgressEventHandler Progress;
        event OutputEventHandler OutputData;
        event InfoNeededEventHandler InfoNeeded;
        event UpdateFWNeededEventHandler UpdateFWNeeded;
        void Execute();
        void Cancel();
        void Clear();
        StepCollection Steps { get; }
        CaptionNamePair Baudrate { get; set; }
        IonOperationStatusList Status { get; }
        StepState SequenceState { get; }
        ListTreeViewData DatasourceTV { get; set; }
        string SequenceName { get; set; }
        bool CancelPending { get; set; }

        bool IsNewData { get; }

        bool IsMultipleOperation { get; }
        MergeType MergeType { get; set; }
    }

    public interface IStepSequenceErrorInfo
    {
        void SetErrorText(IStep step, string error);
    }

    /// <summary>
    /// Status text with change notification; StepSequence raises PropertyChanged when MessageText
    /// changes.
    /// </summary>
    public interface IStepSequenceMessage : INotifyPropertyChanged
    {
        string MessageText { get; }
    }

    /// <summary>
    /// One unit of a sequence. Execute reads Enabled, ExecuteCondition, GroupName and StepState,
    /// and DoWork holds the work method.
    /// </summary>
    public interface IStep
    {
        event StateChangedEventHandler StateChanged;
        void Execute();
        void Cancel();
        void Clear();

        string Description { get; set; }
        ExecuteCondition ExecuteCondition { get; set; }
        DoWorkDelegate DoWork { get; set; }
        StepActionType StepActionType { get; set; }
        StepState StepState { get; set; }
        bool CancelPending { get; set; }
        bool Enabled { get; set; }
        TimeSpan RemainingTime { get; }
        StepControlType ControlType { get; }
        string GroupName { get; }
    }

    //------------event delegate-------
    public delegate void StateChangedEventHandler(object sender, StateChangedEventArgs args);
    /// <summary>
    /// Handler signatures for the sequence and step events. UpdateFWNeededEventHandler reuses the
    /// update checker's event arguments.
    /// </summary>
    public delegate void ProgressEventHandler(object sender, ProgressEventArgs args);
    public delegate void OutputEventHandler(object sender, OutputEventArgs args);
    public delegate void InfoNeededEventHandler(object sender, InfoNeededArgs args);
    public delegate void UpdateFWNeededEventHandler(object sender, UpdateChecker.UpdateCheckEventArgs args);
}
