/*
 * Extends the DevExpress advanced banded grid so that a row's preview area can be drawn and
 * clicked as an in-place editor. MyBandedGridInfoRegistrator registers all four parts under the
 * name "MyBandedGridView": the view, its view info, MyBandedGridPainter and MyBandedGridHandler.
 * The painter draws the preview with the view's PreviewRowEdit when one is set. The handler's row
 * navigator then sets the view's IsRowPreviewSelected flag on each mouse down, and activates the
 * preview editor when the preview is hit. The painter casts to MyBandedGridView and
 * MyBandedGridViewInfo, so it only works with the view and view info this registrator creates.
 */
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Menu;
using DevExpress.XtraGrid.Registrator;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.BandedGrid.Drawing;
using DevExpress.XtraGrid.Views.BandedGrid.Handler;
using DevExpress.XtraGrid.Views.BandedGrid.ViewInfo;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Base.Handler;
using DevExpress.XtraGrid.Views.Base.ViewInfo;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.Drawing;
using DevExpress.XtraGrid.Views.Grid.Handler;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using System.ComponentModel;
using System.Windows.Forms;

namespace Manager.DevHelper.AdvancedGUI
{
    public class MyBandedGridPainter : AdvBandedGridPainter
    {

        public MyBandedGridPainter(AdvBandedGridView view) : base(view){}

        /// <summary>
        /// This is an explicit cast, so it throws rather than returning null if the painter is
        /// attached to a view other than MyBandedGridView.
        /// </summary>
        private MyBandedGridView View
        {
            get
            {
                return (MyBandedGridView)base.View;
            }
        }

        /// <summary>
        /// With no PreviewRowEdit on the view, the stock preview drawing is used; otherwise the
        /// preview is painted through that repository editor.
        /// </summary>
        protected override void DrawRowPreview(GridViewDrawArgs e, GridDataRowInfo ri)
        {
            var item = ((MyBandedGridView)e.ViewInfo.View).PreviewRowEdit;
            if (item == null)
            {
                base.DrawRowPreview(e, ri);
                return;
            }
            this.DrawRowPreviewEditor(e, ri, item);
        }

        private void DrawRowPreviewEditor(GridViewDrawArgs e, GridDataRowInfo ri, RepositoryItem item)
        {
            // The cell has no column and uses the row's PreviewBounds, so the editor is painted
            // across the whole preview strip.
            GridCellInfo cellInfo = new GridCellInfo(null, ri, ri.PreviewBounds);
            cellInfo.Editor = item;
            // The editor's view info comes from the custom view info, and the row's preview
            // appearance is used instead of a cell appearance.
            DrawCellEdit(e, ((MyBandedGridViewInfo)e.ViewInfo).GetRowPreviewViewInfo(e, ri), cellInfo, ri.AppearancePreview, false);
        }     

    }
    public class MyBandedGridHandler : AdvBandedGridHandler
    {
        public MyBandedGridHandler(AdvBandedGridView gridView) : base(gridView) { }

        /// <summary>
        /// Swapping the regular row navigator is what routes clicks on data rows to
        /// MyBandedGridRegularRowNavigator.
        /// </summary>
        protected override GridRowNavigator CreateRowNavigator()
        {
            return new MyBandedGridRegularRowNavigator(this);
        }
    }
    public class MyBandedGridRegularRowNavigator : GridRegularRowNavigator
    {
        public MyBandedGridRegularRowNavigator(GridHandler handler) : base(handler) { }

        MyBandedGridView View
        {
            get { return base.View as MyBandedGridView; }
        }

        /// <summary>
        /// The base handling runs first, and its result is returned unchanged on both branches, so
        /// the usual click behaviour is kept and only extended.
        /// </summary>
        public override bool OnMouseDown(GridHitInfo hitInfo, DXMouseEventArgs e)
        {
            bool retRes = base.OnMouseDown(hitInfo, e);
            if (hitInfo.HitTest == GridHitTest.RowPreview)
            {
                // A preview hit clears the focused column, activates the preview editor and then
                // marks the preview as selected; any other hit resets the flag.
                View.FocusedColumn = null;
                View.ActivatePreviewEditor();
                View.IsRowPreviewSelected = true;
                return retRes;
            }
            else
            {
                View.IsRowPreviewSelected = false;
                return retRes;
            }
        }
    }
    public class MyBandedGridInfoRegistrator : AdvBandedGridInfoRegistrator
    {
        public override BaseView CreateView(GridControl grid)
        {
            return new MyBandedGridView(grid);
        }
        // Implement this member to register the custom view in both Design-View and during run-time. 
        public override string ViewName
        {
            get { return "MyBandedGridView"; }
        }
        public override BaseViewInfo CreateViewInfo(BaseView view)
        {
            return new MyBandedGridViewInfo(view as MyBandedGridView);
        }
        public override BaseViewPainter CreatePainter(BaseView view)
        {
            // Both factory methods use "as", so a view of another type reaches the constructor as
            // null.
            return new MyBandedGridPainter(view as AdvBandedGridView);
        }
        public override BaseViewHandler CreateHandler(BaseView view)
        {
            return new MyBandedGridHandler(view as AdvBandedGridView);
        }

    }
}
