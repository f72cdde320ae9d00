using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace Manager.DevHelper.AdvancedGUI
{
    /// <summary>
    /// A multi-line combo box of the report parameter pages: the text takes several lines and the
    /// button lists Properties.Items; choosing an item puts its text into the editor, where it can
    /// still be edited.
    /// </summary>
    public class MultiLineButtonEdit : ButtonEdit
    {
        public MultiLineButtonEdit()
        {
            TextBox.Multiline = true;
            TextBox.AcceptsReturn = true;
            TextBox.WordWrap = true;
            ApplyScrollBars();
            Properties.ButtonClick += OnButtonClick;
        }

        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemMultiLineButtonEdit(); }

        public new RepositoryItemMultiLineButtonEdit Properties { get { return (RepositoryItemMultiLineButtonEdit)base.Properties; } }

        internal void ApplyScrollBars()
        {
            TextBox.ScrollBars = Properties.ScrollBars;
        }

        /// <summary>
        /// Lists the items under the editor; the chosen one becomes the edit value.
        /// </summary>
        private void OnButtonClick(object sender, ButtonPressedEventArgs e)
        {
            if (Properties.ReadOnly || Properties.Items.Count == 0) return;
            var menu = new ContextMenuStrip();
            foreach (var item in Properties.Items)
            {
                var value = item;
                menu.Items.Add(item?.ToString() ?? string.Empty, null, (s, a) => EditValue = value?.ToString());
            }
            menu.Closed += (s, a) => BeginInvoke(new MethodInvoker(menu.Dispose));
            menu.Show(this, 0, Height);
        }
    }

    /// <summary>
    /// The settings of MultiLineButtonEdit: the button settings with the items to choose from and
    /// the memo's line count and scroll bars.
    /// </summary>
    public class RepositoryItemMultiLineButtonEdit : RepositoryItemButtonEdit
    {
        private ScrollBars scrollBars = ScrollBars.Vertical;

        public ComboBoxItemCollection Items { get; } = new ComboBoxItemCollection();

        /// <summary>
        /// The number of text lines the editor shows; 0 lets the editor's height decide.
        /// </summary>
        public int LinesCount { get; set; }

        public ScrollBars ScrollBars
        {
            get { return scrollBars; }
            set
            {
                scrollBars = value;
                (OwnerEdit as MultiLineButtonEdit)?.ApplyScrollBars();
            }
        }

        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            if (item is RepositoryItemMultiLineButtonEdit m)
            {
                Items.Clear();
                foreach (var i in m.Items) Items.Add(i);
                LinesCount = m.LinesCount;
                ScrollBars = m.ScrollBars;
            }
        }
    }
}
