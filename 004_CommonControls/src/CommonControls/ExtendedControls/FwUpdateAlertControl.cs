/*
 * Announces a firmware update for an instrument and leads the user to that instrument's info form.
 * Show returns at once when the update info holds no update. A critical update raises a
 * bottom-right alert at most once per day for each instrument serial number. Any other importance
 * opens the instrument info form modally straight away. Clicking the alert closes it and opens the
 * same form.
 */
using Manager.Forms;
using Manager.Main.Updating;
using DevExpress.XtraBars.Alerter;
using ResourceDealer;
using ResourceDealer.Properties;
using System;
using System.Windows.Forms;

namespace CommonControls.ExtendedControls
{
    public class FwUpdateAlertControl : AlertControl
    {
        public FwUpdateInfo UpdateInfo { get; set; }

        public FwUpdateAlertControl()
        {
            base.AlertClick += new AlertClickEventHandler(this.FwUpdateAlertControl_AlertClick);
        }

        void FwUpdateAlertControl_AlertClick(object sender, AlertClickEventArgs e)
        {
            e.AlertForm.Close();
            using (InstrumentInfoForm instrumentInfoForm = new InstrumentInfoForm(this.UpdateInfo.Instrument))
            {
                instrumentInfoForm.ShowDialog();
            }
        }

        public void Show(Form owner, FwUpdateInfo info)
        {
            this.UpdateInfo = info;
            if (this.UpdateInfo.IUpdate == null)
            {
                return;
            }

            if (this.UpdateInfo.IUpdate.Importance == RenreNex.Importance.Critical)
            {
                this.FormLocation = AlertFormLocation.BottomRight;
                // The alert shows when the settings hold no date for this serial number, or when
                // the stored date is not today. For example, a first call today stores today, so a
                // second call on the same day skips the alert and a call the next day shows it
                // again.
                if (!Properties.Settings.Default.FwUpdateCollection.ContainsKey(this.UpdateInfo.Instrument.SerialNumber) || (Properties.Settings.Default.FwUpdateCollection.ContainsKey(this.UpdateInfo.Instrument.SerialNumber) && DateTime.Parse(Properties.Settings.Default.FwUpdateCollection[this.UpdateInfo.Instrument.SerialNumber]).Date != DateTime.Today))
                {
                    this.Show(owner, Resources.UpdateFirmware, Messages.NewFwUpdate + " " + info.Instrument.SerialNumber + "\r\n" + Resources.ClickToProceed);
                }
            }
            else
            {
                using (InstrumentInfoForm instrumentInfoForm = new InstrumentInfoForm(this.UpdateInfo.Instrument))
                {
                    instrumentInfoForm.ShowDialog();
                }
            }

            // Both branches reach this line, so a non-critical update also stamps today's date.
            // The date is stored in round-trip "O" format, which DateTime.Parse above reads back.
            Properties.Settings.Default.FwUpdateCollection[this.UpdateInfo.Instrument.SerialNumber] = DateTime.Today.ToString("O");
            Properties.Settings.Default.Save();
        }
    }
}
