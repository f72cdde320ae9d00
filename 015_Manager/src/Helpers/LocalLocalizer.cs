/*
 * Supplies resource strings for the message box Yes, No, Cancel and OK buttons, and leaves every
 * other editor string to the base localizer.
 */
using DevExpress.XtraEditors.Controls;
using ResourceDealer.Properties;

namespace Manager.Helpers
{
	public class LocalLocalizer : Localizer
	{
		public override string Language
		{
			get
			{
				// This language name is fixed and does not depend on which resource strings are
				// returned.
				return "Deutsch";
			}
		}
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
