/*
 * Picture editor preset with a simple border, no context menu, squeeze sizing, the tag "1001" and
 * a single space as its empty text.
 */
using DevExpress.XtraEditors.Controls;
using ResourceDealer.Properties;

namespace Reports.CustomControls
{
    public class SignaturePictureEdit : DevExpress.XtraEditors.PictureEdit
    {
        private System.ComponentModel.IContainer components;

        public SignaturePictureEdit()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.Properties.ShowMenu = false;
            this.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Squeeze;
            this.Tag = "1001";
            this.Properties.NullText = " ";
            ((System.ComponentModel.ISupportInitialize)(this.Properties)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
