/*
 * Grid control that registers the custom MyGridView alongside the standard views, so a view named
 * "MyGridView" can be created for it.
 */
using System.Collections.Generic;

namespace Reports.CustomControls
{
    using DevExpress.XtraGrid;
    using DevExpress.XtraGrid.Registrator;
    using DevExpress.XtraGrid.Views.Base;
    using DevExpress.XtraGrid.Views.Grid;

    /// <inheritdoc/>
    public class MyGridControl : GridControl
    {
        #region fields

        /// <summary>
        /// gridView1
        /// </summary>
        private GridView gridView1;

        #endregion

        #region DevExpress designer generated code

        /// <inheritdoc/>
        protected override void RegisterAvailableViewsCore(InfoCollection collection)
        {
            // The base views are registered first; the added registrator then supplies the extra
            // view name.
            base.RegisterAvailableViewsCore(collection);
            collection.Add(new MyGridViewInfoRegistrator());
        }

        private void InitializeComponent()
        {
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // gridView1
            // 
            this.gridView1.GridControl = this;
            this.gridView1.Name = "gridView1";
            // 
            // MainView
            // 
            this.MainView = this.gridView1;
            this.ViewCollection.AddRange(new BaseView[] {
            this.gridView1});
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

    }
}
