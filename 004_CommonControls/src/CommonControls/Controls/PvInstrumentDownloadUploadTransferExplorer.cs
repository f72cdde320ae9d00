/*
 * Shows PV modules in a DevExpress grid bound to a private list of DeserializedPvModule wrappers,
 * and moves them to and from a connected instrument. Download runs on a worker task that opens an
 * aggregator connection and replaces the list. The grid refresh is marshalled back to the UI
 * thread. Upload sends the selected rows synchronously on the UI thread. Both transfers raise
 * DownloadUploadEventStart and DownloadUploadEventFinished so a host can react around them, and
 * AbortRunningTask uses the Worker and Canceller set by the download click.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using ResourceDealer.Properties;

using Common;
using CommonControls.Communication;
using DevExpress.XtraGrid.Views.Base;
using Ion.PvDb.Core.Models;
using Ion.Tools.Status;

using Manager.AppUtility;
using Manager.DevHelper.AdvancedGUI;
using Manager.Main.Communication;
using Manager.Util;

using IxvoTro.StructureTranslator.SdkAggregator;

using Resource = ResourceDealer.Properties.Resources;

namespace CommonControls.Controls
{
	public class PvInstrumentDownloadUploadTransferExplorer : UserControl
	{
        /// <summary>
        /// The limit is 12 when the current region Id is 4000 and int.MaxValue otherwise, so
        /// outside that region no name exceeds it; it only decides whether upload shows a trimming
        /// warning.
        /// </summary>
        private int maxModuleNameLength => Constants.CurrentRegion.Id == 4000 ? 12 : int.MaxValue;

        public string InstrumentName { get; set; }

		/// <summary>
		/// The same list object is the grid's DataSource and is what GetFullDownloadedList returns,
		/// so outside changes to it show up in the grid after the next refresh.
		/// </summary>
		private List<DeserializedPvModule> _pvModules = new List<DeserializedPvModule>();

		public PvInstrumentDownloadUploadTransferExplorer()
		{
			InitializeComponent();
		}

        private void PvInstrumentDownloadUploadTransferExplorer_Load(object sender, EventArgs e)
        {
            SetStaticCaptions();
        }

        /// <summary>
        ///  Add provided to existing pv modules
        /// </summary>
        public void SetPvModules(List<PvModule> pvModules, bool updateGridView = true)
        {
            // Appends without checking names, so adding a module whose short name is already
            // listed gives two rows.
            foreach (var pvModule in pvModules)
            {
                _pvModules.Add(new DeserializedPvModule(pvModule));
            }
            if (updateGridView) UpdateGridControlWithPvModules();
        }

        /// <summary>
        ///  Remove provided from existing pv modules
        /// </summary>
        public void RemovePvModules(List<PvModule> pvModules, bool updateGridView = true)
        {
            foreach (var pvModule in pvModules)
            {
                // Matching is an ordinal, case-sensitive compare on the short name, and Find
                // returns only the first match, so with duplicate names one entry is removed per
                // module passed in.
                var foundModuleToRemove = this.GetFullDownloadedList().Find(b => string.CompareOrdinal(b.PvModuleShortName, pvModule.ModuleShortName) == 0);
                _pvModules.Remove(foundModuleToRemove);
            }
            if (updateGridView) UpdateGridControlWithPvModules();
        }

        /// <summary>
        /// Set provided modules to local list, and overide it
        /// </summary>
        /// <param name="pvModules"></param>
        public void SetPvModulesOverride(List<PvModule> pvModules, bool updateGridView = true)
        {
            // A new list instance is created rather than clearing the old one, so a list obtained
            // earlier from GetFullDownloadedList keeps the old modules.
            _pvModules = new List<DeserializedPvModule>(pvModules.Count);
            foreach (var pvModule in pvModules)
            {
                _pvModules.Add(new DeserializedPvModule(pvModule));
            }
            if (updateGridView) UpdateGridControlWithPvModules();
        }

        private void SetStaticCaptions()
        {
            // Replaces the designer caption "Name" with the localized resource once the control
            // loads.
            modulesGridView.Columns[0].Caption = Resource.InstrumentModules;
        }

        private void UpdateGridControlWithPvModules()
        {
            // The download calls this from a worker thread, so the DataSource assignment and
            // refresh are marshalled to the control's thread.
            if (this.InvokeRequired)
            {
                // Invoke is synchronous, so the calling worker thread waits until the UI thread
                // has rebound and refreshed the grid.
                InstrumentModulesGridControl.Invoke((Action)(() =>
                {
                    InstrumentModulesGridControl.DataSource = _pvModules;
                    InstrumentModulesGridControl.RefreshDataSource();
                }));
            }
            else 
            {
                InstrumentModulesGridControl.DataSource = _pvModules;
                InstrumentModulesGridControl.RefreshDataSource();
            }
        }

        public void ClearModules()
        {
            // Clears in place, so any list reference handed out earlier also becomes empty.
            _pvModules.Clear();

            if (this.InvokeRequired)
            {
                InstrumentModulesGridControl.Invoke((Action)(() =>
                {
                    InstrumentModulesGridControl.DataSource = _pvModules;
                }));
            }
            else
            {
                InstrumentModulesGridControl.DataSource = _pvModules;
            }
            InstrumentModulesGridControl.RefreshDataSource();
        }

        public List<DeserializedPvModule> GetFullDownloadedList()
        {
            return this._pvModules;
        }

        public List<PvModule> GetSelectedDownloadedList()
        {
            List<PvModule> selectedPvModules = new List<PvModule>();
            // GetSelectedRows yields row handles; GetRow maps each to its bound wrapper, and
            // GetModule unwraps the PvModule, so the result follows the grid's selection order.
            foreach (var index in this.modulesGridView.GetSelectedRows())
            {
                DeserializedPvModule selectedModulelesModule = (DeserializedPvModule)modulesGridView.GetRow(index);
                selectedPvModules.Add(selectedModulelesModule.GetModule());
            }
            return selectedPvModules;
        }

        /// <summary>
        /// Removes the selected modules from the local list only; nothing is sent to the
        /// instrument.
        /// </summary>
        private void btnDeleteInstrumentModule_Click(object sender, EventArgs e)
        {
            List<PvModule> selectedModulesToDelete = this.GetSelectedDownloadedList();
            if (selectedModulesToDelete.Count == 0)
            {
                MessageBox.Show(Messages.NoModulesToDelete, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            foreach (var module in selectedModulesToDelete)
            {
                var foundModuleToRemove = this.GetFullDownloadedList().Find(b => string.CompareOrdinal(b.PvModuleShortName, module.ModuleShortName) == 0);
                _pvModules.Remove(foundModuleToRemove);
            }
            // Selection is cleared before rebinding so no rows stay selected after the list
            // shrinks.
            this.modulesGridView.ClearSelection();
            this.UpdateGridControlWithPvModules();
        }

		public async void btnDownloadPvModules_Click(object sender, EventArgs e)
		{
			// Each click creates a fresh source and Worker, which AbortRunningTask later reads.
			Canceller = new System.Threading.CancellationTokenSource();
			// The helper is fetched on the UI thread, but its connection is loaded inside the
			// task.
			var helper = CommunicationHelper.GetConnectionHelper(null);
			// StartNew with a lambda that returns a Task yields a Task<Task>; Worker holds the
			// outer task, which completes as soon as the lambda returns, whatever inner task it
			// returns.
			Worker = System.Threading.Tasks.Task.Factory.StartNew(() =>
			{
				using (var aggregator = new SdkInstrumentAggregatorFactory(helper.LoadConnection(), true))
				{
					// Raised on the worker thread, so handlers that touch controls must marshal
					// themselves.
					DownloadUploadEventStart?.Invoke(this, new PvEventArgs(PvEventArgs.PvAction.Download));
					try
					{
						var pvModules = aggregator.DownloadPvModules();
						// InstrumentName becomes null when the connected-instrument result carries
						// no value.
						InstrumentName = aggregator.GetConnectedInstrument().Value?.MiName;
						if (pvModules.IsSuccess)
						{
							// SetPvModulesOverride rebinds via UpdateGridControlWithPvModules,
							// which marshals to the UI thread.
							SetPvModulesOverride(pvModules.Value.ToList());
						}
						else
						{
							// Only the first error message is shown.
							MessageBox.Show(Messages.DownloadingError + Environment.NewLine + pvModules.Errors[0].Message, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
						}
					}
					catch (Exception ex)
					{
						// When cancellation was requested, the exception is treated as the abort:
						// no message box and no error log.
						if (Canceller.IsCancellationRequested)
						{
							return System.Threading.Tasks.Task.FromCanceled(Canceller.Token);
						}
						MessageBox.Show(Messages.DownloadingError, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
						MLogger.WriteError("Error occurs when downloading modules:" + ex.Message, ex, true);
					}
				}
				return System.Threading.Tasks.Task.CompletedTask;
			}, Canceller.Token);
			// ContinueWith runs whether the task ran to completion, faulted or was canceled before
			// starting, so DownloadFinish is raised on every path.
			await Worker.ContinueWith((value) => { DownloadUploadEventFinished?.Invoke(this, new PvEventArgs(PvEventArgs.PvAction.DownloadFinish)); });
		}

		public void AbortRunningTask(object o, EventArgs e)
		{
			// A null Worker means no download has been started yet.
			if (this.Worker == null) return;
			try
			{
				// ThrowIfCancellationRequested throws right after Cancel, so the loop body runs at
				// most once and the method does not wait for the worker to end.
				while (!this.Worker.IsCompleted)
				{
					Canceller.Cancel();
					Canceller.Token.ThrowIfCancellationRequested();
				}
			}
			catch (OperationCanceledException ex)
			{
				MLogger.WriteTrace(ex.Message);
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex);
				throw;
			}
			finally
			{
				// Raised in finally, so a download still in progress can also raise DownloadFinish
				// again from its own continuation.
				DownloadUploadEventFinished?.Invoke(this, new PvEventArgs(PvEventArgs.PvAction.DownloadFinish));
			}
		}

		public void btnUploadPvModules_Click(object sender, EventArgs e)
		{
            // With nothing selected, no Start event is raised, so no Finished event is needed.
            if (GetSelectedDownloadedList().Count == 0)
            {
                MessageBox.Show(Messages.NoModulesToUpload, "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            
            DownloadUploadEventStart?.Invoke(this, new PvEventArgs(PvEventArgs.PvAction.Upload));
            
            // Start has already been raised, so declining raises UploadFinish to keep Start and
            // Finished paired.
            if (MessageBox.Show(Messages.OverwrittenModules, "",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
            {
	            DownloadUploadEventFinished?.Invoke(this, new PvEventArgs(PvEventArgs.PvAction.UploadFinish));

                return;
            }

            // Only a warning; for example, a 15-character name in region 4000 exceeds 12 and
            // triggers it, while in other regions it never appears. No trimming happens here.
            if (this.GetSelectedDownloadedList().Any(module => module.ModuleShortName.Length > maxModuleNameLength))
            {
                MessageBox.Show(Messages.NamesWillBeTrimmed, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

			var helper = CommunicationHelper.GetConnectionHelper(null);
			// Runs on the UI thread, so the control is unresponsive until the aggregator call
			// returns.
			using (var aggregator = new SdkInstrumentAggregatorFactory(helper.LoadConnection(), true))
			{
				try
				{
					// The selection is read again here, after the confirmation dialog.
					var modulesToUpload = this.GetSelectedDownloadedList();
					Ion.Tools.Results.Result operationStatus = aggregator.UploadPvModules(modulesToUpload);
					if (operationStatus.IsFailed)
					{
						// More modules than the instrument takes get their own message.
						if (operationStatus.HasError<Ion.Tools.Results.Error.ElementCountMismatch>())
						{
							MessageBox.Show(Messages.UploadingError + Environment.NewLine + Messages.MaximumModulesExceeded,
								"", MessageBoxButtons.OK, MessageBoxIcon.Information);
						}
						else
						{
							// Only the first error's message is shown.
							MessageBox.Show(Messages.UploadingError + Environment.NewLine + operationStatus.Errors[0].Message, "", MessageBoxButtons.OK,
								MessageBoxIcon.Information);
						}
					}
					else
					{
						MessageBox.Show(Messages.SuccessfullyUploadedModules, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
					}
				}
				catch (Exception ex)
				{
					MessageBox.Show(Messages.UploadingError, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
					MLogger.WriteError("Error occurs when uploading modules" + ex.Message, ex, true);
				}
				finally
				{
					// Raised in finally, so UploadFinish follows success, reported failure and
					// exceptions alike.
					DownloadUploadEventFinished?.Invoke(this, new PvEventArgs(PvEventArgs.PvAction.UploadFinish));
				}
			}
        }

		#region Public Events

		public event EventHandler<PvEventArgs> DownloadUploadEventStart;
		public event EventHandler<PvEventArgs> DownloadUploadEventFinished;
        #endregion

        #region Protected Methods
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so the null check keeps this call from
            // running on null.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
        #region Private Methods

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            InstrumentModulesGridControl = new Manager.DevHelper.AdvancedGUI.MyGridControl();
            modulesGridView = new Manager.DevHelper.AdvancedGUI.MyGridView();
            gridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
            panelControl9 = new DevExpress.XtraEditors.PanelControl();
            btnUploadPvModules = new DevExpress.XtraEditors.SimpleButton();
            btnDownloadPvModules = new DevExpress.XtraEditors.SimpleButton();
            btnDeleteInstrumentModule = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)InstrumentModulesGridControl).BeginInit();
            ((System.ComponentModel.ISupportInitialize)modulesGridView).BeginInit();
            ((System.ComponentModel.ISupportInitialize)panelControl9).BeginInit();
            panelControl9.SuspendLayout();
            SuspendLayout();
            // 
            // InstrumentModulesGridControl
            // 
            InstrumentModulesGridControl.Cursor = System.Windows.Forms.Cursors.Default;
            InstrumentModulesGridControl.Dock = DockStyle.Fill;
            InstrumentModulesGridControl.Location = new System.Drawing.Point(0, 29);
            InstrumentModulesGridControl.MainView = modulesGridView;
            InstrumentModulesGridControl.Name = "InstrumentModulesGridControl";
            InstrumentModulesGridControl.Size = new System.Drawing.Size(490, 406);
            InstrumentModulesGridControl.TabIndex = 3;
            InstrumentModulesGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { modulesGridView });
            // 
            // modulesGridView
            // 
            modulesGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] { gridColumn1 });
            modulesGridView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFullFocus;
            modulesGridView.GridControl = InstrumentModulesGridControl;
            modulesGridView.MaxSelectedRowsCount = -1;
            modulesGridView.Name = "modulesGridView";
            modulesGridView.OptionsBehavior.Editable = false;
            modulesGridView.OptionsCustomization.AllowGroup = false;
            modulesGridView.OptionsHint.ShowCellHints = false;
            modulesGridView.OptionsHint.ShowColumnHeaderHints = false;
            modulesGridView.OptionsHint.ShowFooterHints = false;
            modulesGridView.OptionsMenu.EnableColumnMenu = false;
            modulesGridView.OptionsMenu.EnableFooterMenu = false;
            modulesGridView.OptionsMenu.EnableGroupPanelMenu = false;
            modulesGridView.OptionsMenu.ShowAutoFilterRowItem = false;
            modulesGridView.OptionsMenu.ShowDateTimeGroupIntervalItems = false;
            modulesGridView.OptionsMenu.ShowGroupSortSummaryItems = false;
            modulesGridView.OptionsMenu.ShowSplitItem = false;
            modulesGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            modulesGridView.OptionsSelection.MultiSelect = true;
            modulesGridView.OptionsSelection.MultiSelectMode = DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode.RowSelect;
            modulesGridView.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.ShowAlways;
            modulesGridView.OptionsView.ShowGroupPanel = false;
            modulesGridView.OptionsView.ShowIndicator = false;
            // 
            // gridColumn1
            // 
            gridColumn1.Caption = "Name";
            gridColumn1.FieldName = "PvModuleShortName";
            gridColumn1.Name = "gridColumn1";
            gridColumn1.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            gridColumn1.OptionsColumn.AllowShowHide = false;
            gridColumn1.Visible = true;
            gridColumn1.VisibleIndex = 1;
            // 
            // panelControl9
            // 
            panelControl9.Controls.Add(btnUploadPvModules);
            panelControl9.Controls.Add(btnDownloadPvModules);
            panelControl9.Controls.Add(btnDeleteInstrumentModule);
            panelControl9.Dock = DockStyle.Top;
            panelControl9.Location = new System.Drawing.Point(0, 0);
            panelControl9.Name = "panelControl9";
            panelControl9.Size = new System.Drawing.Size(490, 29);
            panelControl9.TabIndex = 8;
            // 
            // btnUploadPvModules
            // 
            btnUploadPvModules.Location = new System.Drawing.Point(179, 3);
            btnUploadPvModules.Name = "btnUploadPvModules";
            btnUploadPvModules.Size = new System.Drawing.Size(81, 22);
            btnUploadPvModules.TabIndex = 9;
            btnUploadPvModules.Text = "Upload";
            btnUploadPvModules.Click += btnUploadPvModules_Click;
            // 
            // btnDownloadPvModules
            // 
            btnDownloadPvModules.Location = new System.Drawing.Point(92, 3);
            btnDownloadPvModules.Name = "btnDownloadPvModules";
            btnDownloadPvModules.Size = new System.Drawing.Size(81, 22);
            btnDownloadPvModules.TabIndex = 8;
            btnDownloadPvModules.Text = "Download";
            btnDownloadPvModules.Click += btnDownloadPvModules_Click;
            // 
            // btnDeleteInstrumentModule
            // 
            btnDeleteInstrumentModule.Location = new System.Drawing.Point(5, 3);
            btnDeleteInstrumentModule.Name = "btnDeleteInstrumentModule";
            btnDeleteInstrumentModule.Size = new System.Drawing.Size(81, 22);
            btnDeleteInstrumentModule.TabIndex = 6;
            btnDeleteInstrumentModule.Text = "Delete selected";
            btnDeleteInstrumentModule.Click += btnDeleteInstrumentModule_Click;
            // 
            // PvInstrumentDownloadUploadTransferExplorer
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(InstrumentModulesGridControl);
            Controls.Add(panelControl9);
            Name = "PvInstrumentDownloadUploadTransferExplorer";
            Size = new System.Drawing.Size(490, 435);
            Load += PvInstrumentDownloadUploadTransferExplorer_Load;
            ((System.ComponentModel.ISupportInitialize)InstrumentModulesGridControl).EndInit();
            ((System.ComponentModel.ISupportInitialize)modulesGridView).EndInit();
            ((System.ComponentModel.ISupportInitialize)panelControl9).EndInit();
            panelControl9.ResumeLayout(false);
            ResumeLayout(false);

        }
        private System.ComponentModel.IContainer components;
        private MyGridControl InstrumentModulesGridControl;
        private MyGridView modulesGridView;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
        private DevExpress.XtraEditors.PanelControl panelControl9;
        private DevExpress.XtraEditors.SimpleButton btnUploadPvModules;
        private DevExpress.XtraEditors.SimpleButton btnDownloadPvModules;
        private DevExpress.XtraEditors.SimpleButton btnDeleteInstrumentModule;

        /// <summary>
        /// this is the one that should be responsible of the connectivity and user interaction
        /// </summary>
        private System.Threading.Tasks.Task Worker { get;  set; }

        /// <summary>
        /// Shared by the download click, which replaces it, and AbortRunningTask, which cancels it.
        /// </summary>
        private System.Threading.CancellationTokenSource Canceller { get;  set; }

        #endregion
        #endregion
    }
}
