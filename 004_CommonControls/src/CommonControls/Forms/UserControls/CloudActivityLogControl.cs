using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using Manager.Cloud;

namespace CommonControls.Forms.UserControls
{
    /// <summary>
    /// Lists the session's cloud files and their sync state (CloudAgent.ActivityLog), one row
    /// each; the list updates itself as the log changes. Shown in the cloud status popups and
    /// the sync error dialog.
    /// </summary>
    public class CloudActivityLogControl : XtraUserControl
    {
        private readonly GridControl gridControl;
        private readonly GridView gridView;

        public CloudActivityLogControl()
        {
            gridControl = new GridControl { Dock = DockStyle.Fill };
            gridView = new GridView(gridControl) { Name = "gridView" };
            gridControl.MainView = gridView;
            gridView.OptionsBehavior.Editable = false;
            gridView.Columns.AddVisible("File.Filename");
            gridView.Columns.AddVisible("Status");
            gridControl.DataSource = CloudAgent.ActivityLog;
            Controls.Add(gridControl);
            Size = new System.Drawing.Size(400, 200);
        }
    }
}
