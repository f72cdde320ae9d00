using System.Drawing;
using System.Windows.Forms;
using Manager.Database.Interfaces;

namespace Manager.Controls.Browser
{
    /// <summary>
    /// The dialog that holds a measurement's editor and its graphs as tabbed MDI children.
    /// </summary>
    public class EditFunctionContainer : DevExpress.XtraBars.Ribbon.RibbonForm
    {
        private readonly DevExpress.XtraTabbedMdi.XtraTabbedMdiManager tabbedMdiManager;
        private Form selectedMdiChild;

        public ITreeViewData TreeViewData { get; }

        public EditFunctionContainer(ITreeViewData treeViewData)
        {
            TreeViewData = treeViewData;
            IsMdiContainer = true;
            tabbedMdiManager = new DevExpress.XtraTabbedMdi.XtraTabbedMdiManager { MdiParent = this };
            ClientSize = new Size(1000, 700);
            Name = "EditFunctionContainer";
            StartPosition = FormStartPosition.CenterParent;
            Text = treeViewData?.Name;
            Shown += (sender, e) => selectedMdiChild?.Activate();
        }

        /// <summary>
        /// The child that is active when the dialog opens; null keeps the first one.
        /// </summary>
        public void SetSelectedMdiChild(Form child)
        {
            selectedMdiChild = child;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                tabbedMdiManager.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
