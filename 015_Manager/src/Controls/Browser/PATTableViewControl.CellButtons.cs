/*
 * In medical regions, the grid's cell-drawing handler hides the in-cell button for rows bound to
 * measurement or inspection view objects. The partial class also sets the control's base size and
 * name between suspending and resuming layout, and declares two parameterless delegate types.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using CommonControls.Controls;
using CommonControls.Medical;

using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Repository;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

using Ion.Tools.Common;

using InterLayer.Common;
using InterLayer.Measurements.DataSets.Result;


using Manager.AppUtility;
using Manager.Database;
using Manager.Database.DataSets;
using Manager.Database.GUIDataHelper;
using Manager.DevHelper;
using Manager.Properties;

using ResourceDealer.Properties;




namespace Manager.Controls.Browser
{
    public partial class PATTableViewControl : BaseBrowser, ITableViewControl
    {
        private void gridView_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            // Outside medical regions the handler returns early, so every row keeps its cell
            // buttons.
            if (!MoUtils.IsMedicalRegion(Constants.CurrentRegion))
                return;

            // The `or` pattern checks the row object against all three types; an empty rectangle
            // leaves no area for the button to be drawn in.
            if (sender is GridView gridView && gridView.GetRow(e.RowHandle) is MeasurementInterlayerObject or InspectionViewObject or CustomInspectionViewObject)
                (e.Cell as GridCellInfo).CellButtonRect = Rectangle.Empty;
        }
        #region InitializeComponent

        private void InitializeComponent3()
        {
            this.SuspendLayout();
            // 
            // PATTableViewControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(1488, 1459);
            this.Name = "PATTableViewControl";
            // Passing false skips the immediate layout pass so that PerformLayout below applies
            // the new size once.
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private delegate void InvokeDelegate();
        private delegate void UpdateDataSourceDelegate();
    }
}
