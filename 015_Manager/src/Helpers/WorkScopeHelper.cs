using System.Linq;
using DevExpress.XtraBars;
using InterLayer.BaseClasses.Regions;
using Manager.AppUtility;

namespace Manager.Helpers
{
    /// <summary>
    /// The work scope menus: the regions the build offers with their child regions, each item
    /// holding its DataBaseRegion in Tag.
    /// </summary>
    public static class WorkScopeHelper
    {
        /// <summary>
        /// Caption of the region's (first) child region, as the status bar names the scope.
        /// </summary>
        public static string GetFirstChildCaption(this SimpleRegion region)
        {
            return SimpleRegionRepository.GetRegion(region)?.ChildRegions.FirstOrDefault()?.Caption;
        }

        /// <summary>
        /// One sub menu for each visible region (a click on it takes the region), holding an item
        /// for each of its visible child regions.
        /// </summary>
        public static void ReloadWorkScopes(this PopupMenu menu, ItemClickEventHandler scopeClick, ItemClickEventHandler childClick)
        {
            menu.ClearLinks();
            foreach (var region in InterlayerUtils.GetSupportedRegions().Where(x => x.IsVisible))
            {
                var scopeItem = new BarSubItem { Caption = region.Caption, Tag = region };
                scopeItem.ItemClick += scopeClick;
                foreach (var child in region.ChildRegions.Where(x => x.IsVisible))
                {
                    scopeItem.AddItem(NewChildItem(child, childClick));
                }
                menu.AddItem(scopeItem);
            }
        }

        /// <summary>
        /// An item for each visible child region of the one region the build offers. The items are
        /// sub items, as the autotest window reads every link of its scope menu as one.
        /// </summary>
        public static void ReloadPopupScopeWorkOnlyChilds(this PopupMenu menu, ItemClickEventHandler childClick)
        {
            menu.ClearLinks();
            var region = InterlayerUtils.GetSupportedRegions().First(x => x.IsVisible);
            foreach (var child in region.ChildRegions.Where(x => x.IsVisible))
            {
                var childItem = new BarSubItem { Caption = child.Caption, Tag = child };
                childItem.ItemClick += childClick;
                menu.AddItem(childItem);
            }
        }

        private static BarButtonItem NewChildItem(DataBaseRegion child, ItemClickEventHandler childClick)
        {
            var childItem = new BarButtonItem { Caption = child.Caption, Tag = child };
            childItem.ItemClick += childClick;
            return childItem;
        }
    }
}
