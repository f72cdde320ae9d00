/*
 * Lets the user edit an Ethernet host name and port as one step control, and fills both fields
 * from the stored connection when it loads. While the user types, the changing handlers check the
 * pending value through the Ethernet helper. An address that fails the check turns the text red,
 * and a parsed port that fails it is clamped to 1 or 65535. Once a value has changed and passes
 * the same check, it is kept as the last used address or port, and leaving either field saves the
 * communication settings.
 */
using System;
using System.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Manager.Main.Communication;
using Manager.Util;
using IxvoTro.StructureTranslator.Models.Connection.Ethernet;

namespace Manager.Communication
{
    public partial class AddressInput : XtraUserControl, IStepControl
    {

        #region consts

        private string ipEditValue = string.Empty;
        private string portEditValue = string.Empty;

        #endregion

        #region Properties

        public bool WaitForUser { get; private set; }

        #endregion


        internal AddressInput()
        {
            InitializeComponent();
        }

        public void FillStepData()
        {
            // Not needed for this step
        }

        public void UpdateCounter(long number, long total, string progressName)
        {
            // Not needed for this step
        }

        public void StopControlAnimation()
        {
            // Not needed for this step
        }

        /// <summary>
        /// Errors from reading the stored connection are logged and swallowed, so showing the
        /// control does not fail.
        /// </summary>
        private void AddressInput_Load(object sender, EventArgs e)
        {
            try
            {
                LoadConnectionInfo();
            }
            catch (Exception ex)
            {
                MLogger.WriteError("Error loading Ethernet connection control", ex);
            }
        }

        /// <summary>
        /// Получить порт
        /// </summary>
        private int? GetPort(string portText)
        {
            // If the registered Ethernet helper is not an EthernetHelper, the cast gives null and
            // so does the result, the same as for text that cannot be parsed.
            var helper = CommunicationHelper.EthernetHelper as EthernetHelper;
            return helper?.ParsePort(portText);
        }

        internal string GetAddress()
        {
            return ipAddressInput.Text;
        }

        public void LoadConnectionInfo()
        {
            // The cast assumes that the stored connection is an EthernetPhyConnection.
            var connection = CommunicationHelper.EthernetHelper.LoadConnection() as EthernetPhyConnection;
            ipAddressInput.Text = connection.HostName;
            portInput.Text = connection.Port.ToString();
        }

        /// <summary>
        /// Runs before new text is accepted. Text that does not parse, and so gives a null port,
        /// passes through unchanged. A parsed number the helper rejects is replaced: for example,
        /// 70000 becomes 65535, and a value below 1 becomes 1.
        /// </summary>
        private void portInput_EditValueChanging(object sender, ChangingEventArgs e)
        {
            var helper = CommunicationHelper.EthernetHelper as EthernetHelper;
            var inputtedPortStr = e.NewValue as string;
            var inputtedPortNumber = GetPort(inputtedPortStr);
            if (!helper.IsPortValid(inputtedPortNumber))
            {
                if (!inputtedPortNumber.HasValue)
                {
                    return;
                }
                if (inputtedPortNumber < 1)
                {
                    e.NewValue = 1;
                    return;
                }
                if (inputtedPortNumber > 65535)
                {
                    e.NewValue = 65535;
                }
            }
        }

        /// <summary>
        /// This only recolours the text, and rejected addresses are still accepted, so the user can
        /// go on typing.
        /// </summary>
        private void ipAddressInput_EditValueChanging(object sender, ChangingEventArgs e)
        {
            var helper = CommunicationHelper.EthernetHelper as EthernetHelper;
            var inputtedIpString = e.NewValue as string;
            var res = helper.IsAddressValid(inputtedIpString);
            if (!res)
            {
                ipAddressInput.ForeColor = Color.Red;
            }
            else
            {
                ipAddressInput.ForeColor = Color.Black;
            }
        }

        /// <summary>
        /// Only addresses that pass the helper's check are remembered, so nothing is kept while the
        /// text is red.
        /// </summary>
        private void ipAddressInput_EditValueChanged(object sender, EventArgs e)
        {
            var inputtedValue = GetAddress();
            var helper = CommunicationHelper.EthernetHelper as EthernetHelper;
            if (helper.IsAddressValid(inputtedValue))
            {
                helper.SaveLastUsedAddress(inputtedValue);
            }
        }

        /// <summary>
        /// As with the address, only a port the helper accepts is kept as the last used one.
        /// </summary>
        private void portInput_EditValueChanged(object sender, EventArgs e)
        {
            var inputtedValue = GetPort(portInput.Text);
            var helper = CommunicationHelper.EthernetHelper as EthernetHelper;
            if (helper.IsPortValid(inputtedValue))
            {
                helper.SaveLastUsedPort(inputtedValue);
            }
        }

        /// <summary>
        /// Settings are written when focus leaves the field, not on each keystroke, so values kept
        /// by the changed handlers are persisted once per edit.
        /// </summary>
        private void ipAddressInput_Leave(object sender, EventArgs e)
        {
            CommunicationHelper.SaveSettings();
        }

        private void portInput_Leave(object sender, EventArgs e)
        {
            CommunicationHelper.SaveSettings();
        }
    }
}
