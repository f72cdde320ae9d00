/*
 * Shows a bottom-right error alert naming a cloud file that failed to sync, or that the cloud
 * refused because storage is full. Both Show methods store the log item, the owner form and an
 * offset point before raising the alert. Clicking the alert closes it and opens a dialog hosting a
 * cloud activity log control. That dialog's only button, OK, is relabelled Close.
 */
using CommonControls.Forms.UserControls;
using CommonControls.Forms.WinExplorer;
using CommonControls.Forms.UserControls;
using DevExpress.XtraBars.Alerter;
using DevExpress.XtraEditors;
using ResourceDealer;
using ResourceDealer.Properties;
using System.Drawing;
using System.Windows.Forms;

namespace CommonControls.ExtendedControls
{
    public class SyncErrorAlertControl : AlertControl
    {
        public CloudActivityLogItem CloudActivityLogItem { get; set; }

        public Form Owner { get; set; }

        public Point OffsetLocation { get; set; }

        public SyncErrorAlertControl()
        {
            base.AlertClick += new AlertClickEventHandler(this.SyncErrorAlertControl_AlertClick);
        }

        void SyncErrorAlertControl_AlertClick(object sender, AlertClickEventArgs e)
        {
            e.AlertForm.Close();
            CloudActivityLogControl control = new CloudActivityLogControl();
            XtraDialogForm parent = new XtraDialogForm();
            XtraDialogArgs args = new XtraDialogArgs(parent, control, Resources.CloudActivityLog, new DialogResult[] { DialogResult.OK });
            // The Showing handler renames the OK button before the dialog appears.
            args.Showing += Args_Showing;
            parent.ShowMessageBoxDialog(args);            
            // Places the dialog so its bottom-right corner lands on OffsetLocation. For example,
            // an offset of (1900, 1000) and a 600×400 form give (1300, 600).
            parent.Location = new Point(OffsetLocation.X - parent.Width,OffsetLocation.Y - parent.Height);
        }

        private void Args_Showing(object sender, XtraMessageShowingArgs e)
        {
            e.Buttons[DialogResult.OK].Text = Resources.Close;
        }

        public void Show(Form owner, CloudActivityLogItem info, Point offsetLocation)
        {
            this.CloudActivityLogItem = info;
            this.Owner = owner;
            this.OffsetLocation = offsetLocation;
            this.FormLocation = AlertFormLocation.BottomRight;
            // The message puts the file's full name, then a line break, then the click prompt.
            Show(owner, Resources.ErrorCaption, $" {Messages.SyncErrorWithFile}: {CloudActivityLogItem.File.Fullname }\r\n" + Resources.ClickToProceed);
        }

        /// <summary>
        /// The same alert for a file the cloud refused because the storage quota is used up.
        /// </summary>
        public void ShowExceededQuotaError(Form owner, CloudActivityLogItem info, Point offsetLocation)
        {
            this.CloudActivityLogItem = info;
            this.Owner = owner;
            this.OffsetLocation = offsetLocation;
            this.FormLocation = AlertFormLocation.BottomRight;
            Show(owner, Resources.ErrorCaption, $" {Messages.CloudStorageFull}: {CloudActivityLogItem.File.Fullname }\r\n" + Resources.ClickToProceed);
        }
    }
}
