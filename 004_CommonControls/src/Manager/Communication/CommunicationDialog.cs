/*
 * Runs a step sequence in a dialog and shows the control for whichever step last changed state.
 * Before a run the same panel holds connection inputs chosen through nested tabs: serial basic,
 * serial advanced with baud rate, or Ethernet. The last choice is kept in
 * CommunicationHelper.LastConnection. Sequence events can arrive off the UI thread, so the
 * handlers marshal themselves with Invoke, which also makes the sequence wait until each handler
 * has finished. State changes are turned into messages, at most one per StepState. After a
 * completed run OnWorkerCompleted saves settings, closes the form and reports those messages
 * together with the sequence status.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.UserSkins;
using DevExpress.Utils;
using DevExpress.Utils.Extensions;
using DevExpress.XtraEditors;
using DevExpress.XtraWaitForm;

using ResourceDealer.Properties;

using NLog;

using Manager.Util;
using Manager.Controls;
using Manager.Main.Communication;
using IxvoTro.StructureTranslator.Models;
using IxvoTro.BaseStructures;
using Manager.AppUtility;
using Manager.WindowsComponents;

using Ion.Tools.Status;
using DevExpress.XtraTab;

namespace Manager.Communication
{		
	public partial class CommunicationDialog : XtraForm
	{
		private Logger logger = LogManager.GetCurrentClassLogger();

		/// <summary>
		/// Read once when the form is created. It controls whether the Ethernet tab is visible and
		/// which skin style is restored after a cancelled run.
		/// </summary>
		private DealerSpecificPropertiesBase DealerSpecificProperties = DealerSpecificPropertiesBase.Current;

        /// <summary>
        /// StepStateMessage compares by State only, so this set holds at most one message per
        /// state. The messages are cleared at the start of every run.
        /// </summary>
        private HashSet<StepStateMessage> messages = new HashSet<StepStateMessage>();

        /// <summary>
        /// Set only through enableStartButtons. While it is true, the start button works as Stop
        /// and tab switching is cancelled.
        /// </summary>
        private bool inProgres;

        private string eventName = string.Empty;

        /// <summary>
        /// Read in Load and in Initialize. It must be set before the form loads to have any effect.
        /// </summary>
        public bool AutoStart { get; set; }

        /// <summary>
        /// Filled once in the constructor. Steps whose ControlType maps to no control get no entry.
        /// </summary>
        private Dictionary<IStep, Control> stepControlDictionary;

        private IStepSequence stepSequence;

        /// <summary>
        /// The default baud rate is set before the designer runs. Handlers are attached before any
        /// step control is built. Initialize runs last, because it needs the tabs created by
        /// InitializeComponent.
        /// </summary>
        public CommunicationDialog(IStepSequence stepSequence)
        {
            this.stepSequence = stepSequence;

            //Default baudrate
            this.stepSequence.Baudrate = new BaudrateList()[0];

            // Must run before the tab, label and panel fields below are used; until then they are
            // null.
            InitializeComponent();

            //register Events
            stepSequence.StateChanged += StepSequence_StateChanged;
            stepSequence.Progress += StepSequence_Progress;
            stepSequence.OutputData += StepSequence_OutputData;
            stepSequence.InfoNeeded += StepSequence_InfoNeeded;

            // When the dealer does not support Ethernet, its tab is hidden and cannot be chosen.
            this.tabEthernet.PageVisible = DealerSpecificProperties.IsEthernetSupported;

            stepControlDictionary = new Dictionary<IStep, Control>();
            foreach (IStep step in stepSequence.Steps)
                AddStep(step); //create for every step in sequence its own control

            // The label keeps the sequence name until the sequence raises a MessageText change.
            lblComunication.Text = stepSequence.SequenceName;

            // An object initializer can only set AutoStart after the constructor returns. So here
            // AutoStart is always false, and the last used connection tab is always preselected.
            this.Initialize();
        }

        /// <summary>
        /// Selects the tab pair for the connection type. It then calls the page-changed handler
        /// directly, so the inputs are built whether or not assigning SelectedTabPage raised the
        /// event. If the event did fire, the inputs are simply rebuilt a second time, because
        /// ShowInputsFor clears the panel first.
        /// </summary>
        private void SelectConnectionTab(ConnectionType connectionType)
        {
            switch (connectionType)
            {
                case ConnectionType.Ethernet:
                    connectionTabControl.SelectedTabPage = tabEthernet;
                    break;
                case ConnectionType.Serial:
                    {
                        connectionTabControl.SelectedTabPage = tabSerial;
                        serialTabControl.SelectedTabPage = serialBasicTab;
                    }
                    break;
                case ConnectionType.SerialAdvanced:
                    {
                        connectionTabControl.SelectedTabPage = tabSerial;
                        serialTabControl.SelectedTabPage = serialAdvancedTab;
                    }
                    break;
                default:
                    break;
            }
            // Old and new page are given the same value because the handler reads only e.Page.
            this.connectionTabControl_SelectedPageChanged(null, new TabPageChangedEventArgs(this.connectionTabControl.SelectedTabPage, this.connectionTabControl.SelectedTabPage));
        }

        /// <summary>
        /// Rebuilds the connection inputs unless the dialog auto-starts. It is also reached from a
        /// thread-pool task and from PanelStepControlUpdate, so it marshals to the UI thread first.
        /// </summary>
        private void Initialize()
        {
            if (!this.AutoStart)
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new EventHandler((b, c) =>
                    {
                        this.SelectConnectionTab(CommunicationHelper.LastConnection);
                    }));
                    return;
                }
                this.SelectConnectionTab(CommunicationHelper.LastConnection);
            }
        }

        /// <summary>
        /// BeginInvoke queues the update without waiting, so a MessageText change raised during
        /// Execute does not block the raiser. A null text clears the label.
        /// </summary>
        private void ShowMessageText(string messageText) =>
            this.BeginInvoke(new MethodInvoker(() => this.lblComunication.Text = messageText ?? string.Empty));

        /// <summary>
        /// Runs on the UI thread through a blocking Invoke, so the sequence waits until the user
        /// closes the software set wizard. The old license key is filled in, and the pro checkbox
        /// is ticked when that key is non-empty. Any result other than OK sets CancelPending.
        /// </summary>
        private void StepSequence_InfoNeeded(object sender, InfoNeededArgs args)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(() => this.StepSequence_InfoNeeded(sender, args)));
                return;
            }
            // InData is cast with as, so data that is not a StructureInstrument reaches the wizard
            // as null.
            using (SelectSwSetWizardForm dlg = new SelectSwSetWizardForm(args.InData as StructureInstrument))
            {
                dlg.SwSetControl.LicenseKeyEditor.EditValue = args.OldLicenseKey;
                dlg.SwSetControl.HaveProCheckEdit.Checked = !String.IsNullOrEmpty(args.OldLicenseKey);

                if (dlg.ShowDialog() != DialogResult.OK)
                    this.stepSequence.CancelPending = true; //cancel sequence if user close dialog
            }
        }

        /// <summary>
        /// The project list step hands on the instrument's projects: its control lists them and
        /// the sequence waits here until the user has picked them or stopped the run.
        /// </summary>
        private void StepSequence_OutputData(object sender, OutputEventArgs args)
        {            
            ProjectListControl projectList = null;
            // Invoke blocks until the step's control has been filled and given the project names.
            // A step whose control is not a ProjectListControl leaves projectList null.
            Invoke(new Action(() =>
            {
                projectList = GetStepControl(args.Step) as ProjectListControl;
                projectList?.ShowProjects(args.OutputData as IList<string>);
            }));
            // The wait happens on the thread that raised the event, checking every 100 ms. It ends
            // when the control no longer waits for the user or when a cancel is pending. With no
            // project list it ends at once.
            while (projectList != null && projectList.WaitForUser && !this.stepSequence.CancelPending)
                System.Threading.Thread.Sleep(100);
        }

        /// <summary>
        /// Invoke is synchronous, so the sequence does not continue until any merge dialog here has
        /// been answered. DoEvents lets queued window messages run before the state is handled.
        /// </summary>
        private void StepSequence_StateChanged(object sender, StateChangedEventArgs args)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(() => this.StepSequence_StateChanged(sender, args)));
                return;
            }
            Application.DoEvents();

            // While a cancel is pending no message is recorded and no merge question is asked, but
            // the step's control is still shown below.
            if (!this.stepSequence.CancelPending)
            {
                StepStateMessage message = null;
                // Each listed state gets a fixed resource text. States not listed, such as
                // FinishedOK, produce no message.
                switch (args.Step.StepState)
                {
                    case StepState.IllegalCharacters:
                        message = new StepStateMessage(args.Step.StepState, ResourceDealer.Properties.Messages.IllegalCharactersInFile);
                        break;
                    case StepState.Skipped:
                        message = new StepStateMessage(args.Step.StepState, ResourceDealer.Properties.Messages.FileSkipped);
                        break;
                    case StepState.NotEnoughPrivileges:
                        message = new StepStateMessage(args.Step.StepState, ResourceDealer.Properties.Messages.NotEnoughPrivileges);
                        break;
                    case StepState.FinishedFailed:
                        message = new StepStateMessage(args.Step.StepState, ResourceDealer.Properties.ErrorMessages.FinishFailed);
                        break;
                    case StepState.NoOpenedProject:
                        message = new StepStateMessage(args.Step.StepState, ResourceDealer.Properties.Messages.NoOpenedProjects);
                        break;
                    case StepState.InstrumentNotSupported:
                        message = new StepStateMessage(args.Step.StepState, ResourceDealer.Properties.Messages.NotSupportedInstrument);
                        break;
                    case StepState.FirmwareNotCompatible:
                        message = new StepStateMessage(args.Step.StepState, ResourceDealer.Properties.Messages.OldFirmware);
                        break;
                    case StepState.NoDownloadedData:
                        message = new StepStateMessage(args.Step.StepState, ResourceDealer.Properties.Messages.NoResultsToDownload);
                        break;
                    case StepState.WrongRegion:
                        message = new StepStateMessage(args.Step.StepState, ResourceDealer.Properties.Messages.WrongInstrumentRegion);
                        break;
                    case StepState.LatestFirmwareAlreadyInstalled:
                        message = new StepStateMessage(args.Step.StepState, ResourceDealer.Properties.Messages.LatestFirmwareAlreadyInstalled);
                        break;
                    case StepState.CloseCommunicationFailed:
                        message = new StepStateMessage(args.Step.StepState, ResourceDealer.Properties.Messages.CloseCommunicationFailed);
                        break;
                    // The merge question is asked only when the sequence reports the data is not
                    // new. Cancel marks the step Cancelled and returns early, so no error
                    // text is recorded and the panel is not refreshed for this event.
                    case StepState.IsMergeNeeded:
                        if (!this.stepSequence.IsNewData)
                        {
                            using (TripleButtonDialog dlg = new TripleButtonDialog(ResourceDealer.Properties.Resources.Merge,
                                ResourceDealer.Properties.Messages.MergeDuplicatesUsingInstrument,
                                ResourceDealer.Properties.Messages.MergeDuplicatesUsingDest,
                                ResourceDealer.Properties.Messages.DoNotMerge))
                            {
                                if (dlg.ShowDialog() == DialogResult.Cancel)
                                {
                                    args.Step.StepState = StepState.Cancelled;
                                    return;
                                }

                                // The three dialog buttons are numbered 0, 1 and 2. For example,
                                // pressing the second button selects MergeUsignDest.
                                switch (dlg.ButtonPressed)
                                {
                                    case 0: //instrument setup
                                        this.stepSequence.MergeType = MergeType.MergeUsingSource;
                                        break;
                                    case 1: //device setup
                                        this.stepSequence.MergeType = MergeType.MergeUsignDest;
                                        break;
                                    case 2: //nomerge                                                                              
                                        this.stepSequence.MergeType = MergeType.None;
                                        break;
                                }
                            }
                            // After a choice the step is marked finished. When the data is new,
                            // the step keeps the IsMergeNeeded state and no question is asked.
                            args.Step.StepState = StepState.FinishedOK;
                        }
                        break;
                    default:
                        break;
                }

                // The error text is passed on only if the sequence implements
                // IStepSequenceErrorInfo.
                if (message != null)
                {
                    (this.stepSequence as IStepSequenceErrorInfo)?.SetErrorText(args.Step, message.Text);
                    // Because equality uses State only, a later message with the same state is
                    // dropped. For example, two skipped files yield a single FileSkipped line in
                    // the final report.
                    if (!this.messages.Contains(message))
                        this.messages.Add(message);
                }

            }
            // Reached on every path except the merge Cancel return.
            this.PanelStepControlUpdate(args.Step);
        }

        /// <summary>
        /// Waits until the step control has been updated on the UI thread.
        /// </summary>
        private void StepSequence_Progress(object sender, ProgressEventArgs args)
        {
            Invoke(new Action(() => this.StepControlUpdate(args)));
            Application.DoEvents();
        }

        /// <summary>
        /// GetStepControl also calls FillStepData, so the control is refilled from the step before
        /// its counter is set from Counter, Total and ProgressName. The label is refreshed even
        /// when the step has no control.
        /// </summary>
        private void StepControlUpdate(ProgressEventArgs args)
        {
            Control stepControl = GetStepControl(args.Step);
            if (stepControl != null)
            {
                (stepControl as IStepControl)?.UpdateCounter(args.Counter, args.Total, args.ProgressName);
                stepControl.Refresh();
            }
            this.lblComunication.Refresh();
        }

        private void StopControlAnimation(ProgressEventArgs args)
        {
            Control stepControl = GetStepControl(args.Step);
            if (stepControl != null)
            {
                (stepControl as IStepControl)?.StopControlAnimation();
                stepControl.Refresh();
            }
        }

        /// <summary>
        /// Puts this step's control into the panel in place of whatever was there. When the whole
        /// sequence ended with NotEnoughPrivileges, FinishedFailed or Cancelled, Start is
        /// re-enabled and the connection inputs are rebuilt so a new run can begin. Success is
        /// handled by OnWorkerCompleted instead.
        /// </summary>
        private void PanelStepControlUpdate(IStep step)
        {
            Control stepControl = GetStepControl(step);
            if (stepControl != null)
            {
                // This call can come from the sequence's thread, so the panel is changed through
                // Invoke.
                if (this.panelControl.InvokeRequired)
                {
                    this.panelControl.Invoke(new EventHandler((b, c) =>
                    {
                        this.panelControl.Controls.Clear();
                        this.panelControl.Controls.Add(stepControl);
                    }));
                }
                else
                {
                    this.panelControl.Controls.Clear();
                    this.panelControl.Controls.Add(stepControl);
                    this.panelControl.Refresh();
                }
            }
            
            if (this.stepSequence.SequenceState == StepState.NotEnoughPrivileges || this.stepSequence.SequenceState == StepState.FinishedFailed || this.stepSequence.SequenceState == StepState.Cancelled)
            {
                enableStartButtons(true);
                Initialize();
            }
        }

        /// <summary>
        /// Returns null for a null step or one without a control type. For any other step the
        /// dictionary indexer is used. A step that got no control in AddStep, for example because
        /// creating it threw, makes the indexer throw KeyNotFoundException.
        /// </summary>
        private Control GetStepControl(IStep step)
        {
            if (step is null || step.ControlType == StepControlType.None)
                return null;

            var control = this.stepControlDictionary[step] as IStepControl;
            // Each lookup refills the control from the step, so the control shown reflects the
            // step's current data.
            control?.FillStepData();

            return control as Control;
        }

        /// <summary>
        /// Creates the control that matches the step's ControlType. Every control is placed 7
        /// pixels from the left. Any exception is caught and logged, including one from adding the
        /// same step twice, and that step is then left without a control.
        /// </summary>
        private void AddStep(IStep step)
        {
            try
            {
                switch (step.ControlType)
                {
                    case StepControlType.Description:
                        DescriptionLabelControl descriptionLabel = new DescriptionLabelControl(step);
                        descriptionLabel.Left = 7;
                        stepControlDictionary.Add(step, descriptionLabel);
                        break;
                    case StepControlType.DescriptionWithProgressBar:
                        DescriptionLabelWithProgressControl descriptionWithProgress = new DescriptionLabelWithProgressControl(step);
                        descriptionWithProgress.Left = 7;
                        stepControlDictionary.Add(step, descriptionWithProgress);
                        break;
                    case StepControlType.ProjectListSelector:
                        ProjectListControl projectList = new ProjectListControl(step);
                        projectList.Left = 7;
                        stepControlDictionary.Add(step, projectList);
                        break;
                    case StepControlType.ComPortSelector:
                        ComPortSelection comPortSelection = new ComPortSelection(step);
                        comPortSelection.Left = 7;
                        this.stepControlDictionary.Add(step, comPortSelection);
                        break;
                    case StepControlType.DescriptionWithContProgress:
                        DescriptionLabelWithContProgressControl descriptionLabelWithCont = new DescriptionLabelWithContProgressControl(step);
                        descriptionLabelWithCont.Left = 7;
                        this.stepControlDictionary.Add(step, descriptionLabelWithCont);
                        break;
                    case StepControlType.None:
                    default:
                        break;
                }
            }
            catch
            {
                MLogger.WriteError("Could not create gui for step " + step.Description, true);
            }
        }        

        /// <summary>
        /// A MessageText change on the sequence updates the header label. It is matched by ordinal,
        /// case-sensitive comparison of the property name. With AutoStart set, BeginInvoke defers
        /// the run until after Load returns, so the form can appear before Execute starts.
        /// </summary>
        private void CommunicationDialog_Load(object sender, EventArgs e)
        {
            if (this.stepSequence is IStepSequenceMessage sequence)
            {
                sequence.PropertyChanged +=
                    (sequance, args) =>
                    {
                        if (string.CompareOrdinal(args.PropertyName, "MessageText") == 0)
                        {
                            this.ShowMessageText((sequance as IStepSequenceMessage)?.MessageText);
                        }
                    };
            }

            if (this.AutoStart)
            {
                //Save current culture
                var currentCulture = CultureInfo.CurrentUICulture;

                BeginInvoke(new MethodInvoker(() =>
                {
                    //set saved culture (bug fix incorrect drawing of text of buttons)
                    System.Threading.Thread.CurrentThread.CurrentCulture = currentCulture;
                    System.Threading.Thread.CurrentThread.CurrentUICulture = currentCulture;

                    try
                    {
                        // Marks the dialog as busy. The button panel is then hidden, so an
                        // auto-started run offers neither Stop nor Close.
                        enableStartButtons(false);

                        messages.Clear();
                        startButton.Visible = false;
                        buttonPanelControl.Visible = false;

                        // Here Execute runs on the UI thread, so the InvokeRequired branches of
                        // the event handlers are skipped. OnWorkerCompleted runs only if Execute
                        // returns without throwing; an exception is only logged.
                        this.stepSequence.Execute();

                        this.OnWorkerCompleted();
                    }
                    catch (Exception exc)
                    {
                        MLogger.WriteError(exc.Message, exc, true);
                    }
                }));
            }
        }

        /// <summary>
        /// The same button starts or stops the run. Stopping asks the sequence to cancel and
        /// disables the button until enableStartButtons re-enables it. The panel then shows a
        /// centered ProgressPanel, for example at Left 100 in a panel 300 wide with a progress
        /// panel 100 wide.
        /// </summary>
        private void startButton_Click(object sender, EventArgs e)
        {
            if (this.inProgres)
            {
                this.stepSequence.Cancel();
                this.startButton.Enabled = false;
                if (this.panelControl.InvokeRequired)
                {
                    this.panelControl.Invoke(new EventHandler((b, c) =>
                    {
                        this.panelControl.Controls.Clear();
                        var pnlLable = new ProgressPanel();
                        pnlLable.Left = (this.panelControl.ClientSize.Width - pnlLable.Width) / 2;
                        pnlLable.Top = (this.panelControl.ClientSize.Height - pnlLable.Height) / 2;
                        this.panelControl.Controls.Add(pnlLable);
                        this.panelControl.Refresh();
                    }));
                }
                else
                {
                    this.panelControl.Controls.Clear();
                    var pnlLable = new ProgressPanel();
                    pnlLable.Left = (this.panelControl.ClientSize.Width - pnlLable.Width) / 2;
                    pnlLable.Top = (this.panelControl.ClientSize.Height - pnlLable.Height) / 2;
                    this.panelControl.Controls.Add(pnlLable);
                    this.panelControl.Refresh();
                }
            }
            else
                StartSequence();
        }

        /// <summary>
        /// Runs the sequence on a thread-pool task. It does so only when the panel's first control
        /// is a ComPortSelection or an AddressInput, that is, connection inputs rather than a step
        /// control. Otherwise the click has no effect.
        /// </summary>
        private void StartSequence()
        {
            if (this.stepSequence is null)
                return;
            {
                Task.Run(() =>
                {
                    if (this.panelControl.Controls.Count > 0)
                        if (this.panelControl.Controls[0] is ComPortSelection || this.panelControl.Controls[0] is AddressInput)
                        {
                            this.enableStartButtons(false);
                            this.messages.Clear();
                            try
                            {
                                this.stepSequence.Execute();
                            }
                            catch (Exception exc)
                            {
                                // A failed run is logged, Start is restored and the inputs are
                                // rebuilt. OnWorkerCompleted is skipped, so the form stays open.
                                MLogger.WriteError(exc.Message, exc, true);
                                this.enableStartButtons(true);
                                this.Initialize();
                                return;
                            }
                            this.OnWorkerCompleted();
                        }
                });
            }
        }
        /// <summary>
        /// Marshals to the UI thread, then shows the buttons, enables Close and saves application
        /// settings. A cancelled run resets the skin and look and feel and shows an info box that
        /// closes itself after 3000 ms; the form stays open. Otherwise, after a one-second pause,
        /// the form is closed and any problems are reported.
        /// </summary>
        private void OnWorkerCompleted()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(() => OnWorkerCompleted()));
                return;
            }
            try 
            {
                this.buttonPanelControl.Visible = true;
                this.enableCloseButtons(true);
                ApplicationSettings.Serialize();
                if (stepSequence.SequenceState == StepState.Cancelled)
                {
                    this.Invoke(new Action(() =>
                    {
                        BonusSkins.Register();
                        UserLookAndFeel.Default.SetSkinStyle(DealerSpecificProperties.DefaultSetSkinStyle);
                        UserLookAndFeel.Default.Assign(Constants.LookAndFeel);
                        Manager.WindowsComponents.AutoCloseMessageBox.ShowInfo(ResourceDealer.Properties.Resources.OperationCanceledByUser, 3000);
                    }));
                    return;
                }
                System.Threading.Thread.Sleep(1000);
                this.closeButton_Click(null, null);
                               
                // A status other than Success shows the status box with the collected texts.
                // Messages alone show an error box. The texts are joined by newlines using each
                // message's ToString, which returns its Text.
                if (messages.Any() || stepSequence.Status.GeneralStatus != OperationResult.Success)
                {
                    string messagesText = string.Join("\n", messages);
                    if (stepSequence.Status.GeneralStatus != OperationResult.Success)
                    {
                        Manager.WindowsComponents.Prompt.ShowMessageBox(stepSequence.Status, messagesText);
                    }
                    else
                    {
                        Manager.WindowsComponents.Prompt.ShowMessageBoxError(messagesText);
                    }
                }
            }
            catch (Exception e)
            {
                MLogger.WriteError(e.Message, true);
                // Logged, then rethrown to the caller of the marshalled call.
                throw;
            }
        }
        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            this.stepSequence.Execute();
        }

        private void FinishComunicate()
        {
            System.Threading.Thread.Sleep(1000);
        }

        /// <summary>
        /// The flag is set before marshalling, so inProgres changes at once on the calling thread.
        /// Start stays enabled in both states because it doubles as Stop, and Close is enabled only
        /// when idle.
        /// </summary>
        private void enableStartButtons(bool enable)
        {
            this.inProgres = !enable;
            if (this.InvokeRequired)
            {                
                this.Invoke(new EventHandler((b, c) =>
                {
                    this.startButton.Text = enable ? ResourceDealer.Properties.Resources.Start : ResourceDealer.Properties.Resources.Stop;
                    this.startButton.Enabled = true;
                    this.closeButton.Enabled = enable;
                }));
            }
            else
            {
                this.startButton.Text = enable ? ResourceDealer.Properties.Resources.Start : ResourceDealer.Properties.Resources.Stop;
                this.startButton.Enabled = true;
                this.closeButton.Enabled = enable;
            }
        }

        /// <summary>
        /// Changes only the Close button; it leaves inProgres and the Start button alone.
        /// </summary>
        private void enableCloseButtons(bool enable)
        {
            if (this.closeButton.InvokeRequired)
            {
                this.closeButton.Invoke(new EventHandler((b, c) =>
                {
                    this.closeButton.Enabled = enable;
                }));
            }
            else
            {
                this.closeButton.Enabled = enable;
            }
        }

        /// <summary>
        /// Also called directly with null arguments from OnWorkerCompleted to close the form after
        /// a run.
        /// </summary>
        private void closeButton_Click(object sender, EventArgs e) => UIHelper.CloseFormSmooth(this);

		#region ShowInputsFor(ConnectionType connectionType)
		/// <summary>
		/// Records the choice as the last connection; null leaves the stored value as it was. It
		/// clears the panel and moves it into the chosen tab page, then adds the inputs for that
		/// connection. A null type leaves the panel empty and where it was.
		/// </summary>
		private void ShowInputsFor(ConnectionType? connectionType)
		{
            if (connectionType != null)
                CommunicationHelper.LastConnection = (ConnectionType)connectionType;
            
            panelControl.Controls.Clear();

            if (connectionType != null)
                switch (connectionType)
                {
                    case ConnectionType.Serial:
                        {
                            // A control has one parent, so adding the panel here removes it from
                            // the page it was on before.
                            serialBasicTab.Controls.Add(this.panelControl);
                            
                            // No step is passed to the selector, because it serves as a connection
                            // input rather than a step control.
                            ComPortSelection comSelection = new ComPortSelection(null);
                            comSelection.Left = 5;
                            this.panelControl.Controls.Add(comSelection);
                            break;
                        }
                    case ConnectionType.SerialAdvanced:
                        {
                            serialAdvancedTab.Controls.Add(this.panelControl);
                            
                            ComPortSelection comSelection = new ComPortSelection(null);
                            comSelection.Left = 5;
                            BaudrateSelection baudSelection = new BaudrateSelection(this.stepSequence);
                            baudSelection.Left = 5;
                            // The baud rate selector is placed one pixel below the port selector.
                            // For example, if the port selector's Bottom is 30, its Top becomes
                            // 31.
                            baudSelection.Top = comSelection.Bottom + 1;

                            this.panelControl.Controls.Add(comSelection);
                            this.panelControl.Controls.Add(baudSelection);
                            break;
                        }
                    case ConnectionType.Ethernet:
                        {
                            this.tabEthernet.Controls.Add(this.panelControl);
                            
                            var ethernetBtn = new AddressInput();
                            panelControl.Controls.Add(ethernetBtn);
                            break;
                        }
                }
        } 
        #endregion


        #region events

        /// <summary>
        /// Marshals to the UI thread. The Ethernet page gets the address input. The serial page
        /// passes the inner tab control's current page on, so the basic or advanced choice made
        /// earlier is kept. Any other page adds no inputs.
        /// </summary>
        private void connectionTabControl_SelectedPageChanged(object sender, TabPageChangedEventArgs e)
        {
            if (this.connectionTabControl.InvokeRequired)
            {
                this.connectionTabControl.Invoke(new MethodInvoker(() =>
                {
                    this.connectionTabControl_SelectedPageChanged(sender, e);
                }));
                return;
            }

            if (e.Page == tabEthernet)
            {
                ShowInputsFor(ConnectionType.Ethernet);
            }
            if (e.Page == tabSerial)
            {
                this.serialTabControl_SelectedPageChanged(
                    null,
                    new TabPageChangedEventArgs(
                        this.serialTabControl.SelectedTabPage,
                        this.serialTabControl.SelectedTabPage));
            }
        }

        /// <summary>
        /// Maps the inner serial page to its connection type. Pages other than the two serial pages
        /// change nothing.
        /// </summary>
        private void serialTabControl_SelectedPageChanged(object sender, TabPageChangedEventArgs e)
        {
            if (this.serialTabControl.InvokeRequired)
            {
                this.serialTabControl.Invoke(new MethodInvoker(() =>
                {
                    this.serialTabControl_SelectedPageChanged(sender, e);
                }));
                return;
            }

            if (e.Page == this.serialBasicTab)
            {
                ShowInputsFor(ConnectionType.Serial);
            }
            if (e.Page == this.serialAdvancedTab)
            {
                ShowInputsFor(ConnectionType.SerialAdvanced);
            }
        }

        /// <summary>
        /// Shared by both tab controls. It refuses any page change while a run is in progress.
        /// </summary>
        private void tabControl_SelectedPageChanging(object sender, TabPageChangingEventArgs e)
        {
            e.Cancel = this.inProgres;
        }

        /// <summary>
        /// Equality and hash use State only and ignore Text, which is what limits the message set
        /// to one entry per state. ToString returns Text, so the final report can join the messages
        /// directly.
        /// </summary>
        class StepStateMessage
        {
            public string Text { get; private set; }
            public StepState State { get; set; }

            public StepStateMessage(StepState state, string text)
            {
                this.State = state;
                this.Text = text;
            }

            public override string ToString()
            {
                return Text;
            }

            public override int GetHashCode()
            {
                return this.State.GetHashCode();
            }

            public override bool Equals(object obj)
            {
                return obj is StepStateMessage message && message.State == this.State;
            }

            
        }

        #endregion

    }
}
