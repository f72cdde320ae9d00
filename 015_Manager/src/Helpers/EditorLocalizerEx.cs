/*
 * Gives the Yes, No, Cancel and OK message box buttons of DevExpress editors their captions from
 * resource strings. Any other editor string id returns the base localizer's text.
 */
using DevExpress.XtraEditors.Controls;
using ResourceDealer.Properties;

namespace Manager.Helpers
{
    public class EditorLocalizerEx : EditResLocalizer
    {
		public override string GetLocalizedString(StringId id)
		{
			switch (id)
			{
				case StringId.MessageBoxYesButtonText:
					return Resources.Yes;
				case StringId.MessageBoxCancelButtonText:
					return Resources.Cancel;
				case StringId.MessageBoxNoButtonText:
					return Resources.No;
				case StringId.MessageBoxOkButtonText:
					return Resources.OK;
			}
			return base.GetLocalizedString(id);
		}
	}
}
