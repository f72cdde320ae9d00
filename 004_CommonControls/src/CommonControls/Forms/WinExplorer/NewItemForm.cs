/*
 * Dialog that asks for a new item name. On load it takes its caption and its starting text from
 * NewItemPresenter, and each edit pushes the typed text into the presenter's model.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Manager.Controls;
using ResourceDealer.Properties;

namespace CommonControls.Forms.WinExplorer
{
    public partial class NewItemForm : OKCancelForm, INewItemView
    {
        public NewItemPresenter Presenter { get;  set; }

        public NewItemForm()
        {
            InitializeComponent();
        }

        private void NewItemForm_Load(object sender, EventArgs e)
        {
            Text = Presenter.GetFormName();
            // Setting Text fires txtName_EditValueChanged, so the model's NewName starts out equal
            // to the caption.
            txtName.Text = Presenter.GetFormName();
        }

        public DialogResult ShowDialog(System.Drawing.Point location)
        {
            Location = location;
            return ShowDialog();
        }

        /// <summary>
        /// The explicit interface version calls base.ShowDialog. The location overload above uses
        /// the class's own ShowDialog.
        /// </summary>
        DialogResult INewItemView.ShowDialog()
        {
            return base.ShowDialog();
        }

        private void txtName_EditValueChanged(object sender, EventArgs e)
        {
            var te = sender as TextEdit;
            Presenter.SetName(te?.Text);
        }

        private void NewItemForm_BtnOkClickHandler(object sender, EventArgs e)
        {
            // Only an exact match counts as an existing name. When there is one, the OK click is
            // flagged as handled.
            if (Presenter.NameAlreadyExists())
            {
                this.Handled = true;
            }
        }
    }
}
