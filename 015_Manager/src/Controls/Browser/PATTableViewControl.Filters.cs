using System.Collections.Generic;
using System.Linq;
using Manager.Controls.Browser.Filters;

namespace Manager.Controls.Browser
{
    public partial class PATTableViewControl
    {
        /// <summary>
        /// After the filter list changed: the ribbon's filter drop-down is offered when a saved
        /// filter exists, and clearing when the grid is filtered.
        /// </summary>
        private void InitializeFilterButton(IEnumerable<Filter> filters)
        {
            filterPopupBarButtonItem.Enabled = filters.Any(f => !f.IsNew);
            clearFiltersButton.Enabled = !string.IsNullOrEmpty(gridView1.ActiveFilterString);
        }
    }
}
