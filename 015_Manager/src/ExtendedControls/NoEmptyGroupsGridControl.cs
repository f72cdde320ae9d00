/*
 * A grid control that registers one more view type and makes it the default, so each grid built
 * from it gets a NoEmptyGroupsGridView. RegisterAvailableViewsCore adds the registrator,
 * CreateDefaultView asks for a view by the registrator's name, and the registrator builds the
 * view. The view then takes over the painting of group rows whose group value is empty.
 */
using System;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Registrator;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace Manager.ExtendedControls
{
    /// <summary>
    /// A grid whose view draws no header for the group of rows without a group value, so rows
    /// that belong to no group are not shown under an empty caption.
    /// </summary>
    public class NoEmptyGroupsGridControl : GridControl
    {
        public NoEmptyGroupsGridControl() { }

        protected override void RegisterAvailableViewsCore(InfoCollection collection)
        {
            base.RegisterAvailableViewsCore(collection);
            collection.Add(new NoEmptyGroupsGridViewInfoRegistrator());
        }

        protected override BaseView CreateDefaultView()
        {
            // The lookup goes by the name that the registrator reports, so the view, the
            // registrator and this call must all use MyGridViewName.
            return CreateView(NoEmptyGroupsGridView.MyGridViewName);
        }
    }

    public class NoEmptyGroupsGridView : GridView
    {
        internal const string MyGridViewName = "NoEmptyGroupsGridView";

        public NoEmptyGroupsGridView() : this(null) { }

        public NoEmptyGroupsGridView(GridControl grid) : base(grid)
        {
            CustomDrawGroupRow += OnCustomDrawGroupRow;
        }

        protected override string ViewName { get { return MyGridViewName; } }

        private void OnCustomDrawGroupRow(object sender, RowObjectCustomDrawEventArgs e)
        {
            // Convert.ToString gives an empty string for a null value, so both null and "" group
            // values count as empty; setting Handled stops the grid from painting that row itself.
            if (string.IsNullOrEmpty(Convert.ToString(GetGroupRowValue(e.RowHandle))))
            {
                e.Handled = true;
            }
        }
    }

    public class NoEmptyGroupsGridViewInfoRegistrator : GridInfoRegistrator
    {
        public NoEmptyGroupsGridViewInfoRegistrator() { }

        public override string ViewName
        {
            get { return NoEmptyGroupsGridView.MyGridViewName; }
        }

        public override BaseView CreateView(GridControl grid) { return new NoEmptyGroupsGridView(grid); }
    }
}
