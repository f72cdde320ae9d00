/*
 * Holds the logic behind the new-item dialog. It picks a caption from the item type, stores the
 * typed name in NewItemViewModel and checks that name against the model's existing names.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Manager.Database.FileSystemItem;

namespace CommonControls.Forms.WinExplorer
{
    public class NewItemPresenter
    {
        private INewItemView _view;
        private NewItemViewModel _model;

        public NewItemPresenter(INewItemView view, NewItemViewModel model)
        {
            _view = view;
            _view.Presenter = this;
            _model = model;
        }

        internal string GetFormName()
        {
            // Project gives the NewProject resource and Folder gives NewFolder. Any other type
            // falls back to NewItem.
            switch (_model.ItemType)
            {
                case FileSystemItemType.Project:
                    return ResourceDealer.Properties.Resources.NewProject;
                case FileSystemItemType.Folder:
                    return ResourceDealer.Properties.Resources.NewFolder;
                default:
                    return ResourceDealer.Properties.Resources.NewItem;
            }
        }

        internal string GetNewName()
        {
            return _model.NewName;
        }

        public DialogResult ShowDialog(Point location)
        {
            return _view.ShowDialog(location);
        }

        internal void SetName(string editValue)
        {
            _model.NewName = editValue;
        }

        internal bool NameAlreadyExists()
        {
            // Uses case-sensitive string equality. For example, with List {"Docs", "Data"}, the
            // name "docs" gives false and "Docs" gives true.
            return _model.List.Any((x => x == _model.NewName));
        }
    }
}
