using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.BandedGrid.ViewInfo;
using DevExpress.XtraGrid.Views.Grid.Drawing;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace Manager.DevHelper.AdvancedGUI
{
    /// <summary>
    /// An advanced banded view whose row preview can be drawn and edited through an editor
    /// (PreviewRowEdit). MyBandedGridInfoRegistrator registers it under the name MyBandedGridView.
    /// </summary>
    public class MyBandedGridView : AdvBandedGridView
    {
        public MyBandedGridView() { }
        public MyBandedGridView(GridControl grid) : base(grid) { }

        protected override string ViewName { get { return "MyBandedGridView"; } }

        /// <summary>
        /// The editor the row preview is drawn and edited with. Null draws the plain preview text.
        /// </summary>
        public RepositoryItem PreviewRowEdit { get; set; }

        /// <summary>
        /// Set by the row navigator: true when the last click hit the row preview.
        /// </summary>
        public bool IsRowPreviewSelected { get; set; }

        /// <summary>
        /// Opens the preview editor on the focused row. Without a PreviewRowEdit or a valid focused
        /// row nothing happens.
        /// </summary>
        public void ActivatePreviewEditor()
        {
            if (PreviewRowEdit == null || !IsValidRowHandle(FocusedRowHandle)) return;
            ShowEditor();
        }
    }

    /// <summary>
    /// The view info of MyBandedGridView: gives the preview editor's view info for a row.
    /// </summary>
    public class MyBandedGridViewInfo : AdvBandedGridViewInfo
    {
        public MyBandedGridViewInfo(MyBandedGridView view) : base(view) { }

        /// <summary>
        /// The preview editor's view info for the row: the row's preview field value in the preview
        /// bounds.
        /// </summary>
        public BaseEditViewInfo GetRowPreviewViewInfo(GridViewDrawArgs e, GridDataRowInfo ri)
        {
            var view = (MyBandedGridView)View;
            var viewInfo = new BaseEditViewInfo(view.PreviewRowEdit);
            viewInfo.Bounds = ri.PreviewBounds;
            if (!string.IsNullOrEmpty(view.PreviewFieldName))
                viewInfo.EditValue = view.GetRowCellValue(ri.RowHandle, view.PreviewFieldName);
            return viewInfo;
        }
    }
}
