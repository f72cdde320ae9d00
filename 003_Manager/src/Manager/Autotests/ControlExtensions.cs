using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars;
using Manager.AppUtility;
using Manager.Database.Autotests;

namespace Manager.Autotests
{
    public static class ControlExtensions
    {
        /// <summary>
        /// Removes every control from the collection and disposes it.
        /// </summary>
        public static void ClearAndDispose(this Control.ControlCollection controls)
        {
            foreach (Control control in controls.Cast<Control>().ToList())
            {
                controls.Remove(control);
                control.Dispose();
            }
        }

        /// <summary>
        /// Moves the step at one index to another, as a drag in the step grid does.
        /// </summary>
        public static void Move(this Steps steps, int oldIndex, int newIndex)
        {
            IATStep step = steps[oldIndex];
            steps.RemoveAt(oldIndex);
            steps.Insert(newIndex, step);
        }

        public static BarItemVisibility GetVisibility(this bool visible)
        {
            return visible ? BarItemVisibility.Always : BarItemVisibility.Never;
        }

        /// <summary>
        /// Fills the work scope menu with one sub-menu per visible region (clicking it picks the
        /// scope), holding the region's visible children (clicking one picks that child). Each
        /// item's Tag holds its region.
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
                    var childItem = new BarButtonItem { Caption = child.Caption, Tag = child };
                    childItem.ItemClick += childClick;
                    scopeItem.AddItem(childItem);
                }
                menu.AddItem(scopeItem);
            }
        }

        /// <summary>
        /// Fills the work scope menu with the visible children of the visible regions alone, as
        /// where only one region is shown. Each item's Tag holds its child region.
        /// </summary>
        public static void ReloadPopupScopeWorkOnlyChilds(this PopupMenu menu, ItemClickEventHandler childClick)
        {
            menu.ClearLinks();
            foreach (var region in InterlayerUtils.GetSupportedRegions().Where(x => x.IsVisible))
            {
                foreach (var child in region.ChildRegions.Where(x => x.IsVisible))
                {
                    var childItem = new BarSubItem { Caption = child.Caption, Tag = child };
                    childItem.ItemClick += childClick;
                    menu.AddItem(childItem);
                }
            }
        }
    }
}
