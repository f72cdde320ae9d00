using System.Drawing;
using System.Windows.Forms;

namespace CommonControls.Forms.WinExplorer
{
    /// <summary>
    /// The dialog that asks for the name of a new cloud project or folder.
    /// </summary>
    public interface INewItemView
    {
        NewItemPresenter Presenter { get; set; }

        DialogResult ShowDialog(Point location);

        DialogResult ShowDialog();
    }
}
