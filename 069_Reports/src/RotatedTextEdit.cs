/*
 * An editor that paints its NewText rotated by RotateAngle and lets the user edit it through a
 * temporary combo box. OnPaint measures the text and normalises the angle. It moves the origin by
 * an amount chosen per quadrant, rotates, and draws each text piece on its own line. A click,
 * unless ReadOnly, opens a ComboBoxEdit beside the control; its changes are written back into
 * NewText and EditValue, and leaving it hides and disposes it. OnEditValueChanged keeps the text
 * field in step with EditValue without repainting.
 */
using DevExpress.XtraEditors;
using Manager.Database.GUIDataHelper;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Reports
{
    public class RotatedTextEdit : BaseEdit
    {
        /// <summary>
        /// The angle is in degrees and may be any integer; OnPaint normalises it.
        /// </summary>
        public int RotateAngle
        {
            get { return m_RotateAngle; }
            set
            {
                m_RotateAngle = value;
                Invalidate();
            }
        }
        public string NewText
        {
            get { return m_NewText; }
            set
            {
                m_NewText = value;
                Invalidate();
            }
        }
        public bool ReadOnly { get; set; }
        private string m_NewText = string.Empty;

        public RotatedTextEdit() : base()
        {
        }
        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
        }

        /// <summary>
        /// Measures through a throwaway 1×1 bitmap, so no control or handle is needed.
        /// </summary>
        public static float TextWidth(string text, Font f)
        {
            float width = 0;
            using (Bitmap bmp = new Bitmap(1, 1))
            {
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    width = g.MeasureString(text, f).Width;
                }
            }
            return width;
        }

        private int m_RotateAngle;

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Func<double, double> toRadian = (angle) =>
            {
                return (Math.PI * (angle)) / 180.0;
            };

            Brush brush = new SolidBrush(this.ForeColor);
            //calculate textsize
            SizeF textSize = e.Graphics.MeasureString(NewText, base.Font, Parent.Width);

            // Brings the angle into 0–359: -90 becomes 270 and 450 becomes 90.
            int angle = RotateAngle % 360;
            if (angle < 0)
                angle += 360;

            var radianAngle = toRadian(angle);

            // These are the sides of the rotated text box projected onto the axes. For a 100×20
            // text at 0°, newWidth is 100, newHeight is 20 and the origin stays at 0,0.
            int height = (int)Math.Ceiling(textSize.Height * Math.Sin(radianAngle));
            int width = (int)Math.Ceiling(textSize.Width * Math.Cos(radianAngle));
            int width2 = (int)Math.Ceiling(textSize.Width * Math.Sin(radianAngle));
            int height2 = (int)Math.Ceiling(textSize.Height * Math.Cos(radianAngle));

            int newWidth = Math.Abs(height) + Math.Abs(width);
            int newHeight = Math.Abs(width2) + Math.Abs(height2);

            // After normalisation one of the four ranges always matches.
            int quadrant = angle >= 0 && angle < 90 ? 1 :
                angle >= 90 && angle < 180 ? 2 :
                angle >= 180 && angle < 270 ? 3 :
                angle >= 270 && angle < 360 ? 4 : 0;
            int x = 0;
            int y = 0;

            // The origin is shifted so the rotated text starts inside its bounding box; quadrant 4
            // uses the control's own Height rather than the computed box.
            if (quadrant == 1)
            {
                x = Math.Abs(height);
            }
            else if (quadrant == 2)
            {
                x = newWidth;
                y = Math.Abs(height2);
            }
            else if (quadrant == 3)
            {
                x = Math.Abs(width);
                y = newHeight;
            }
            else if (quadrant == 4)
            {
                y = Height;
            }

            e.Graphics.TranslateTransform(x, y);
            // The raw angle is used, which gives the same rotation as the normalised one.
            e.Graphics.RotateTransform(RotateAngle);
            // Splits on the two characters backslash and r, not on a carriage return, and drops
            // empty pieces; each line moves down by the font size plus 2.
            string[] splittedText = NewText?.Split(new string[] { "\\r" }, StringSplitOptions.RemoveEmptyEntries);
            if (splittedText != null)
            {
                float y2 = 0;
                foreach (var line in splittedText)
                {
                    e.Graphics.DrawString(line, base.Font, brush, 0, y2);
                    y2 += base.Font.Size + 2; //2 is padding
                }
            }
        }
        protected override void OnClick(EventArgs e)
        {
            if (ReadOnly)
                return;

            base.OnClick(e);

            // The editor is placed just left of this control, with width and height swapped to
            // match the rotated footprint.
            var cbe = new DevExpress.XtraEditors.ComboBoxEdit();
            cbe.Parent = this.Parent;
            cbe.Properties.AutoHeight = false;
            cbe.EditValue = NewText;
            cbe.Properties.Buttons[0].Visible = false;
            cbe.Properties.EditValueChanged += Properties_EditValueChanged;
            cbe.Properties.Leave += Properties_Leave;
            cbe.Height = this.Width;
            cbe.Width = this.Height;
            cbe.BringToFront();
            cbe.Location = new Point(this.Location.X - cbe.Width, this.Location.Y);
            cbe.Font = this.Font;
            cbe.TabIndex = 0;
            cbe.Visible = true;
            cbe.Show();
            cbe.Focus();
            // Setting EditValue runs OnEditValueChanged, which copies the value into the text
            // field.
            if (NewText != null)
            {
                EditValue = NewText;
            }
        }
        /// <summary>
        /// Focus goes back to this control before the editor is hidden and disposed, then the leave
        /// handling runs.
        /// </summary>
        private void Properties_Leave(object sender, EventArgs e)
        {
            this.Focus();
            (sender as ComboBoxEdit).Visible = false;
            (sender as ComboBoxEdit).Dispose();
            OnLeave(e);
        }
        private void Properties_EditValueChanged(object sender, EventArgs e)
        {
            // NewText triggers a repaint; the EditValue assignment then rewrites the field with
            // the same string, or with an empty string when the value is null.
            NewText = (sender as ComboBoxEdit).EditValue?.ToString();
            EditValue = (sender as ComboBoxEdit).EditValue?.ToString();
        }

        protected override void OnEditValueChanged()
        {
            // The field is written directly, so no repaint is requested here, and null becomes an
            // empty string.
            m_NewText = EditValue?.ToString() ?? string.Empty;
            base.OnEditValueChanged();
        }
    }
}
