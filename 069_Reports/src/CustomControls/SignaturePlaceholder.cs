/*
 * Hidden, light-yellow text box whose text and width are reset on every paint.
 */
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Utils;

namespace Reports.CustomControls
{
    public class SignaturePlaceholder : DevExpress.XtraEditors.TextEdit
    {
        private System.ComponentModel.IContainer components;

        public SignaturePlaceholder()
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
            this.SuspendLayout();
            // 
            // signaturePlaceholder
            // 
            this.BackColor = System.Drawing.Color.LightYellow;
            this.AutoSize = true; 
            this.Tag = "tbSignPlaceholder";
            this.Name = "SignaturePlaceholder";
            this.Visible = false;            
            this.ResumeLayout(false);

        }

       
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // Text is replaced on each paint with the resource string in angle brackets, whatever
            // it held before.
            Text = "<" + ResourceDealer.Properties.Resources.SignatureInserted + ">";
            using (var gfx = CreateGraphics())
            {                
                var flags = TextFormatFlags.LeftAndRightPadding;
                // Measures the text within a 1000 by 100 proposed area, with left and right
                // padding, and makes the control exactly that wide.
                var fontSize = TextRenderer.MeasureText(gfx, Text, Font, new System.Drawing.Size(1000, 100), flags);                
                Width = fontSize.Width;
            }            
        }

    }
}
