using DevExpress.XtraGrid.Views.Grid;
using InterLayer.BaseClasses.Regions;

namespace Manager.Autotests
{
    /// <summary>
    /// Keeps a palette grid of area group items (grouped by its group column in the designer)
    /// opened: every new data source shows with all its groups expanded.
    /// </summary>
    public class AreaGroupGridHandler
    {
        private readonly GridView view;

        public AreaGroupGridHandler(GridView view, SimpleRegion region)
        {
            this.view = view;
            Region = region;
            view.GridControl.DataSourceChanged += (sender, e) => this.view.ExpandAllGroups();
        }

        public SimpleRegion Region { get; }
    }
}
