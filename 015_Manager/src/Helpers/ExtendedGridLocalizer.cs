/*
 * Returns a single space as the text of the grid group panel prompt. All other grid strings come
 * from the base localizer.
 */
using DevExpress.XtraGrid.Localization;

namespace Manager.Helpers
{
    public class ExtendedGridLocalizer : GridResLocalizer
    {
        public override string GetLocalizedString(GridStringId id)
        {
            switch (id)
            {
				case GridStringId.GridGroupPanelText:
					return " ";
			}
			return base.GetLocalizedString(id);
        }
    }
}
