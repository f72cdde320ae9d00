/*
 * Fluent shorthands that set IsSelected to true or false on any selectable object.
 */
namespace Ion.Tools.Common
{
    public static class SelectableExtensions
    {
        public static void Select(this ISelectable selectableObject)
        {
            selectableObject.IsSelected = true;
        }

        public static void Deselect(this ISelectable selectableObject)
        {
            selectableObject.IsSelected = false;
        }
    }
}
