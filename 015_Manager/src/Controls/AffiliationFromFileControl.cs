using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using Manager.Database.AffiliationFromFile;

namespace Manager.Controls
{
    /// <summary>
    /// A grid of the user's value list of one parameter (AffiliationObjectCollection), as the
    /// list organizer shows it; the settings page picks a row of it for operator and location.
    /// </summary>
    public class AffiliationFromFileControl : XtraUserControl
    {
        private readonly PanelControl upperPanelControl;
        public GridControl gridControl1;
        public GridView gridView1;

        public AffiliationFromFileControl()
        {
            gridControl1 = new GridControl { Dock = DockStyle.Fill };
            gridView1 = new GridView(gridControl1) { Name = "gridView1" };
            gridControl1.MainView = gridView1;
            upperPanelControl = new PanelControl { Dock = DockStyle.Top };
            Controls.Add(gridControl1);
            Controls.Add(upperPanelControl);
        }

        /// <summary>
        /// Shows the value list of the parameter with the given id.
        /// </summary>
        public void SetDataSource(int parameterId)
        {
            var coll = AffiliationObjectCollection.AffObjectColl;
            coll.FilterParameterId = parameterId;
            gridControl1.DataSource = coll;
            gridView1.PopulateColumns();
        }

        public void HideUpperPanelControl()
        {
            upperPanelControl.Visible = false;
        }
    }
}
