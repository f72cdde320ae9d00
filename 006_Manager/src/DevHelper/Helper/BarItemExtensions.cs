using System;
using DevExpress.XtraBars;

namespace Manager.DevHelper
{
    /// <summary>
    /// Ribbon and menu items shown only while a condition holds.
    /// </summary>
    public static class BarItemExtensions
    {
        /// <summary>
        /// Shows the item when the condition is true and hides it otherwise.
        /// </summary>
        public static void ShowIf(this BarItem item, Func<bool> condition)
        {
            item.Visibility = condition() ? BarItemVisibility.Always : BarItemVisibility.Never;
        }
    }
}
