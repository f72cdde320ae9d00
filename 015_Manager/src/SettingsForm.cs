using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Manager.AppUtility;
using Manager.Controls;
using ResourceDealer.Properties;

namespace Manager
{
    /// <summary>
    /// The settings dialog: the settings control fills it and closes it with its own Save and
    /// Cancel buttons.
    /// </summary>
    public class SettingsForm : XtraForm
    {
        private readonly SettingsControl settingsControl;

        public SettingsForm()
        {
            settingsControl = new SettingsControl { Dock = DockStyle.Fill };
            settingsControl.BtnCloseClicked += (sender, e) => Close();

            Text = Resources.SettingsCaption;
            Icon = DealerSpecificPropertiesBase.Current.DealerIcon;
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            ClientSize = new System.Drawing.Size(900, 650);
            Controls.Add(settingsControl);
        }
    }
}
