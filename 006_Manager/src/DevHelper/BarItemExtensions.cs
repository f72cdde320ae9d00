using System;
using DevExpress.XtraBars;

namespace Manager.DevHelper
{
    public static class BarItemExtensions
    {
        /// <summary>
        /// Shows the bar item when the condition holds, hides it otherwise.
        /// </summary>
        public static void ShowIf(this BarItem item, Func<bool> condition)
        {
            item.Visibility = condition() ? BarItemVisibility.Always : BarItemVisibility.Never;
        }

        public static void SetVisibility(this BarItem item, BarItemVisibility visibility)
        {
            item.Visibility = visibility;
        }
    }
}
