using System.Collections.Generic;
using System.Windows.Forms;
using CommonControls.Forms.MVP;
using Manager.Database.FileSystemItem;
using Manager.Database.GUIDataHelper;

namespace CommonControls.Forms.WinExplorer
{
    /// <summary>
    /// The list of cloud projects, folders and files that the explorer presenter fills.
    /// </summary>
    public interface IExplorerView : IMvpView
    {
        ExplorerFormPresenter Presenter { get; set; }

        /// <summary>
        /// The project and folder path that the view shows.
        /// </summary>
        CloudFileSystem CloudFileSystem { get; }

        void LoadItems(List<IFileSystemItem> items);

        void Show();

        DialogResult ShowDialog();
    }
}
