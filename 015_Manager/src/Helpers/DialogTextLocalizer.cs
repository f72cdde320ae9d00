/*
 * Replaces selected DevExpress dialog texts with resource strings. The new-folder placeholder and
 * the default folder name both use the NewFolder resource, and the save, cancel and file buttons
 * use their own resources. Every other dialog string id falls back to the base localizer.
 */
using DevExpress.Dialogs.Core.Localization;
using ResourceDealer.Properties;

namespace Manager.Helpers
{
    public class DialogTextLocalizer : DialogsLocalizer
    {
        public override string GetLocalizedString(DialogsStringId id)
        {
            switch (id)
            {
                case DialogsStringId.NewFolderPlaceholder:
                    return Resources.NewFolder;
                case DialogsStringId.NewFolderDefaultName:
                    return Resources.NewFolder;
                case DialogsStringId.SaveFileButtonText:
                    return Resources.Save;
                case DialogsStringId.CancelButtonText:
                    return Resources.Cancel;
                case DialogsStringId.FileButtonText:
                    return Resources.File;
            }
            return base.GetLocalizedString(id);
        }
    }
}
