/*
 * Shows a value one character per box. On load the buttons are replaced by MaxLength glyph
 * buttons, and each change of EditValue puts the character at each index into that button's
 * caption. A click opens a temporary ComboBoxEdit below the control for typing. When that editor
 * is left, its value is copied back and the editor is disposed.
 */
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Reports
{
    public class ComboFieldsEdit : DevExpress.XtraEditors.ButtonEdit
    {
        protected override void OnLoaded()
        {
            base.OnLoaded();
            // Clearing first keeps the button count equal to MaxLength; a MaxLength of 0 leaves no
            // buttons.
            base.Properties.Buttons.Clear();
            var bgBrush = new SolidBrush(Color.Transparent);
            var linePen = new Pen(Color.Transparent);
            for(int i = 0; i < this.Properties.MaxLength; i++)
            {
                base.Properties.Buttons.Add(new EditorButton());
                base.Properties.Buttons[i].Appearance.TextOptions.HAlignment = HorzAlignment.Center;
                base.Properties.Buttons[i].Appearance.BackColor = System.Drawing.Color.White;
                base.Properties.Buttons[i].Appearance.Options.UseBackColor = true;
                base.Properties.Buttons[i].Kind = DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph;
                base.Properties.Buttons[i].Appearance.Options.UseBorderColor = true;
                base.Properties.Buttons[i].Appearance.BackColor =  this.BackColor;
                base.Properties.Buttons[i].Appearance.Options.UseBackColor = true;
            }
            this.BackColor = System.Drawing.Color.White;
            this.ForeColor = System.Drawing.Color.White;
            // Typing straight into the control is turned off, so input goes only through the
            // editor opened on click.
            base.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
            this.Properties.Appearance.TextOptions.HAlignment = HorzAlignment.Center;
            this.Properties.AutoHeight = false;
            this.Properties.ButtonsStyle = BorderStyles.Default;
            this.Properties.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.UltraFlat;
            this.Properties.LookAndFeel.UseDefaultLookAndFeel = true;
            this.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Office2003;
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            ComboBoxEdit editor = new ComboBoxEdit();
            editor.Parent = this.Parent;
            editor.Properties.AutoHeight = false;
            // Spaces that pad the shown text are removed, but a non-null EditValue replaces this
            // text at the end of the method.
            string text = this.Text.Replace(" ", ""); 
            editor.EditValue = text;
            editor.Properties.Buttons[0].Visible = false;
            
            editor.Properties.Leave += Properties_Leave;
            editor.Height = this.Height;
            editor.Width = this.Width;
            editor.BringToFront();
            // The editor is placed in the same parent directly under this control, with its size
            // and MaxLength.
            editor.Location = new System.Drawing.Point(this.Location.X, this.Location.Y + this.Height);
            editor.Font = this.Font;
            editor.TabIndex = 0;
            editor.Properties.MaxLength = this.Properties.MaxLength;
            editor.EnterMoveNextControl = true;
            editor.Visible = true;
            editor.Show();
            editor.Focus();
            if (this.EditValue != null)
                editor.EditValue = this.EditValue;
        }

        protected override void OnEditValueChanged()
        {            
            base.OnEditValueChanged();
            // For example, "AB" on four buttons gives the captions "A", "B", "", "". Characters
            // beyond the last button are not shown.
            string value = this.EditValue == null ? string.Empty : this.EditValue.ToString();
            for(int i = 0; i < base.Properties.Buttons.Count; i++)
            {
                if (base.Properties.Buttons.Count == 0 || base.Properties.Buttons.Count - 1 < i) break;
                if (base.Properties.Buttons[i] != null)
                {
                    (base.Properties.Buttons[i] as EditorButton).Caption = i < value.Length ? value[i].ToString() : string.Empty;
                }
            }
        }

        private void Properties_Leave(object sender, EventArgs e)
        {
            // Setting EditValue runs OnEditValueChanged, which refreshes the captions. Each click
            // then creates a fresh editor, because this one is disposed.
            this.EditValue = (sender as ComboBoxEdit).EditValue;
            (sender as ComboBoxEdit).Visible = false;
            (sender as ComboBoxEdit).Dispose();
        }
    }
}
