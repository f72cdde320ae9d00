/*
 * Lets the user pick a serial baud rate from a lookup list as one step of a step sequence. On load
 * it fills the list from BaudrateList and preselects the entry whose Name matches the helper's
 * last used rate. The list is rebuilt every time the popup opens. Each selection is passed to the
 * shared step sequence and saved as last used when the helper accepts it. Settings are persisted
 * when the editor loses focus.
 */
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using Manager.Main;
using Manager.Main.Communication;
using Manager.Util;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace Manager.Communication
{
    public partial class BaudrateSelection : XtraUserControl, IStepControl
    {
        private IStepSequence stepSequence;

        public bool WaitForUser { get; private set; }

        /// <summary>
        /// The public constructor chains here, so InitializeComponent always runs before
        /// stepSequence is set.
        /// </summary>
        private BaudrateSelection()
        {
            InitializeComponent();
        }

        public BaudrateSelection(IStepSequence stepSequence) : this()
        {
            this.stepSequence = stepSequence;
        }

        public void FillStepData()
        {
        }

        public void UpdateCounter(long number, long total, string progressName)
        {
        }

        public void StopControlAnimation()
        {
        }

        private void ComPortSelection_Load(object sender, EventArgs e)
        {
            try
            {
                LoadAvailableBaudRates();

                // If the helper is not a SerialHelper, baudRate is null and no entry matches, so
                // the editor stays empty and shows NullText.
                var baudRate = (CommunicationHelper.SerialHelper as SerialHelper)?.GetLastUsedBaudRate();
                baudRateList.EditValue = (baudRateList.Properties.DataSource as TypedBindingList<CaptionNamePair>)
                    ?.FirstOrDefault(x => x.Name.Equals(baudRate));
            }
            catch (Exception ex)
            {
                MLogger.WriteError("Error loading com port selection control", ex, true);
            }
        }

        private void LoadAvailableBaudRates()
        {
            TypedBindingList<CaptionNamePair> dataSource = new TypedBindingList<CaptionNamePair>(
                new BaudrateList(), new[] { "Caption" }, "BaudrateList");

            baudRateList.Properties.DataSource = dataSource;
        }

        private void baudRateList_QueryPopUp(object sender, CancelEventArgs e)
        {
            LoadAvailableBaudRates();
        }

        private void baudRateList_CustomDisplayText(object sender, CustomDisplayTextEventArgs e)
        {
            // Shows the pair's Caption instead of the object's default text; other values keep the
            // editor's own display text.
            if (e.Value != null && e.Value is CaptionNamePair)
            {
                e.DisplayText = ((CaptionNamePair)(e.Value)).Caption;
            }
        }

        internal CaptionNamePair GetBaudRate()
        {
            return baudRateList.EditValue as CaptionNamePair;
        }

        private void baudRateList_EditValueChanged(object sender, EventArgs e)
        {
            CaptionNamePair selectedBaudRate = GetBaudRate();
            SerialHelper helper = (CommunicationHelper.SerialHelper as SerialHelper);

            if (selectedBaudRate != null && helper != null && helper.IsBaudRateValid(selectedBaudRate.Name))
            {
                helper.SaveLastUsedBaudRate(selectedBaudRate.Name);
            }

            // Set even when the value is null or the helper rejects it, so the sequence always
            // mirrors the editor.
            stepSequence.Baudrate = selectedBaudRate;
        }

        private void baudRateList_Leave(object sender, EventArgs e)
        {
            CommunicationHelper.SaveSettings();
        }
    }
}
