namespace Reports.CustomControls
{
    using DevExpress.XtraGrid;
    using DevExpress.XtraGrid.Views.Base;
    using DevExpress.XtraGrid.Views.Grid;

    // Define a custom view
    /// <summary>
    /// grid view for the <see cref="MyGridControl"/>
    /// </summary>
    public class MyGridView : GridView
    {
        /// <inheritdoc/>
        public MyGridView() : this(null)
        {
        }

        /// <inheritdoc/>
        public MyGridView(GridControl grid) : base(grid)
        { 
        }

        /// <summary>
        /// Gets the name of the View
        /// </summary>
        protected override string ViewName { get { return "MyGridView"; } }
    }
}
