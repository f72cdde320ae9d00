/*
 * A user control that lets the user pick a serial port from a dropdown, acting as one step control
 * in a step sequence. On load it fills the list and shows an error if no port is available.
 * Otherwise it preselects the last used port from the serial helper. The list is rebuilt each time
 * the popup opens, and each valid new choice is stored as the last used port. Settings are saved
 * when the list loses focus, and other code reads the choice through GetSelectedComPort.
 */
using Common;
using DevExpress.XtraEditors;
using Manager.Main.Communication;
using Manager.Util;
using Manager.WindowsComponents;
using ResourceDealer.Properties;
using System;
using System.ComponentModel;

namespace Manager.Communication
{
    public partial class ComPortSelection : XtraUserControl, IStepControl
    {
        #region Members
        private IStep step;
        #endregion

        #region ctor / finalizer
        /// <summary>
        /// Reached through the public constructor, which chains here so the designer-built
        /// components exist before the step is stored.
        /// </summary>
        private ComPortSelection() {
            InitializeComponent();
        }
        public ComPortSelection(IStep step)
            : this() {
            this.step = step;
        }
        #endregion

        #region IStepControl implementation
        /// <summary>
        /// These step-control members do nothing here, and WaitForUser is never set in this class,
        /// so it stays false.
        /// </summary>
        public void FillStepData() { }
        public void UpdateCounter(long number, long total, string progressName) { }
        public bool WaitForUser { get; private set; }
        public void StopControlAnimation() { }
        #endregion

        #region Class handlers
        private void ComPortSelection_Load(object sender, EventArgs e) {
            try {
                LoadAvailablePorts();
                var serialHelper = CommunicationHelper.SerialHelper as SerialHelper;
                if (!serialHelper.ComPortsAvailable()) {
                    Prompt.ShowMessageBoxError(Messages.NoAvailablePort);
                    return;
                }
                comPortList.EditValue = serialHelper.GetLastUsedComPort();
            } catch (Exception ex) {
                // Errors are logged rather than rethrown, so a failure leaves the control open
                // with whatever the list holds.
                MLogger.WriteError("Error loading com port selection control", ex, true);
            }
        }
        private void LoadAvailablePorts() {
            // A new list is built on each call from the current available ports, showing the
            // Caption column, so newly attached ports appear.
            var portList = new TypedBindingList<MSerialPorts.Port>(MSerialPorts.AvailablePorts, new[] { "Caption" }, "SPorts.Port");
            comPortList.Properties.DataSource = portList;
        }
        private void comPortList_QueryPopUp(object sender, CancelEventArgs e) {
            // Refreshes the port list just before the dropdown opens.
            LoadAvailablePorts();
        }
        private void comPortList_CustomDisplayText(object sender, DevExpress.XtraEditors.Controls.CustomDisplayTextEventArgs e) {
            // Port values display their Caption; any other value keeps the editor's default text.
            if (e.Value != null && e.Value is Manager.Util.MSerialPorts.Port) {
                e.DisplayText = (e.Value as Manager.Util.MSerialPorts.Port).Caption;
            }
        }
        #endregion

        #region Public interface
        internal Manager.Util.MSerialPorts.Port GetSelectedComPort() {
            // Returns null when nothing is selected or the value is not a Port.
            return comPortList.EditValue as Manager.Util.MSerialPorts.Port;
        }
        #endregion

        #region Component handlers
        private void comPortLookupEdit_EditValueChanged(object sender, EventArgs e) {
            var port = GetSelectedComPort();
            var serialHelper = CommunicationHelper.SerialHelper as SerialHelper;
            // Invalid selections leave the stored last-used port unchanged.
            if (serialHelper.IsComPortValid(port)) {
                serialHelper.SaveLastUsedComPort(port);
            }
        }

        private void comPortList_Leave(object sender, EventArgs e) {
            // Settings are written when focus leaves the list, not on each selection change.
            CommunicationHelper.SaveSettings();
        }
        #endregion
    }
}
