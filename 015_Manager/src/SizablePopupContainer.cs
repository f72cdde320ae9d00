using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraBars;

namespace Manager
{
    /// <summary>
    /// A popup container with a size grip whose open popup follows the size its content asks for.
    /// </summary>
    public class SizablePopupContainer : PopupControlContainer
    {
        public SizablePopupContainer()
        {
            ShowSizeGrip = true;
        }

        public SizablePopupContainer(IContainer container) : this()
        {
            container?.Add(this);
        }

        /// <summary>
        /// Sizes the container and, while the popup is open, the window that shows it.
        /// </summary>
        public void ResizeForm(Size size)
        {
            ClientSize = size;
            if (IsOpened && Parent is Form popupForm)
            {
                popupForm.ClientSize = size;
            }
        }
    }
}
