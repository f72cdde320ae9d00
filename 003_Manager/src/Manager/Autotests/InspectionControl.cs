/*
 * A rounded user control that shows an inspection's caption and lets the user move it up or down.
 * Clicking the arrow areas near the top-right corner, or pressing the Up or Down key, raises
 * UpDownButtonClicked with the direction. The arrow images are drawn only while the control has
 * focus, and focus swaps the background between SandyBrown and the color captured at construction.
 * The control's rounded region and arrow rectangles are recomputed on every resize.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Common;
using AutoSequenceEditor.Properties;
using Manager.Database.DataSets;
using Manager.DevHelper;

namespace Manager.Autotests
{
    public class InspectionControl : RoundedUserControl
    {
        public delegate void UpDownBtnHandler(object myObject, UpDownArgs myArgs);

        private System.Drawing.Rectangle upRect;
        private System.Drawing.Rectangle downRect;

        private InspectionViewObject inspection;
        public event UpDownBtnHandler UpDownButtonClicked;

        public InspectionViewObject Inspection
        {
            get => inspection;
            set
            {
                // Setting the property turns dragging off. The interlayer constructor assigns the
                // field directly and bypasses this.
                AllowDrag = false;
                inspection = value;
            }
        }
        /// <summary>
        /// Constructor
        /// </summary>
        public InspectionControl()
        {
            InitializeComponent();
            // Captured after InitializeComponent, so losing focus restores the designer's color.
            DefaultColor = this.BackColor;
            this.Region = GraphicsExtension.GetRoundedRegion(Width, Height);
            // Both arrow areas are 16 px squares at fixed offsets from the right edge, set here
            // and again on resize; for a width of 200 the up area starts at x 158 and the down area at x 175.
            upRect = new Rectangle(Width - 42, 2, 16, 16);
            downRect = new Rectangle(Width - 25, 2, 16, 16);
        }
        public InspectionControl(InspectionViewObject insp):this()
        {
            // Stores the result of DeepCopy instead of the passed object.
            Inspection = insp.DeepCopy();
        }
        /// <summary>
        /// Copies from another control by copying its inspection again.
        /// </summary>
        public InspectionControl(InspectionControl data) : this(data.Inspection) { }
        public InspectionControl(InterLayer.Measurements.DataSets.Inspections.Inspection insp) : this()
        {
            inspection = new InspectionViewObject(insp);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            try
            {
                // The caption is drawn at x 17, y 3. Any exception while drawing is caught and
                // ignored.
                e.Graphics.DrawString(Inspection.BaseInterlayerObjectDefinition.Caption, DevExpress.Utils.AppearanceObject.DefaultFont, Brushes.DimGray, 17f, 3f);

                if (Focused)
                {
                    e.Graphics.DrawImage(Resources.arrowhead_down_16, downRect);
                    e.Graphics.DrawImage(Resources.arrowhead_up_16, upRect);
                }
            }
            catch (Exception)
            {
            }
        }

        private void CommandControl_Resize(object sender, EventArgs e)
        {
            // The region is rebuilt so the rounded corners match the new size.
            Invalidate();
            this.Region = GraphicsExtension.GetRoundedRegion(Width, Height);
            upRect = new Rectangle(Width - 42, 2, 16, 16);
            downRect = new Rectangle(Width - 25, 2, 16, 16);
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Returning true consumes the key, so Up and Down raise the event and the control
            // keeps focus instead of handing it to another control.
            if (keyData == Keys.Up)
            {
                OnUpDownButtonClicked(new UpDownArgs(UpDownBtn.Up));
                Focus();
                return true;
            }
            else if (keyData == Keys.Down)
            {
                OnUpDownButtonClicked(new UpDownArgs(UpDownBtn.Down));
                Focus();
                return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void CommandControl_MouseUp(object sender, MouseEventArgs e)
        {
            // Hit testing uses the rectangles whether or not the arrows are currently drawn.
            if (upRect.Contains(e.Location))
            {
                OnUpDownButtonClicked(new UpDownArgs(UpDownBtn.Up));
            }
            else if (downRect.Contains(e.Location))
            {
                OnUpDownButtonClicked(new UpDownArgs(UpDownBtn.Down));
            }
        }

        /// <summary>
        /// Occurs when the control gets focus
        /// </summary>
        /// <param name="e"></param>
        protected override void OnGotFocus(EventArgs e)
        {
            this.BackColor = Color.SandyBrown;
            base.OnGotFocus(e);
        }
        /// <summary>
        /// Occurs when the control loses focus
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLostFocus(EventArgs e)
        {
            this.BackColor = DefaultColor;
            base.OnLostFocus(e);
        }
        /// <summary>
        /// Occurs when up or down buttons are clicked
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnUpDownButtonClicked(UpDownArgs e)
        {
            // Raising the event is skipped when no handler is attached.
            if (UpDownButtonClicked != null)
                UpDownButtonClicked(this, e);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Wires the MouseUp and Resize handlers and loads the background color from resources.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CommandControl));
            this.SuspendLayout();

            this.AllowDrag = false;
            this.AllowDrop = true;
            this.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("CommandControl.Appearance.BackColor")));
            this.Appearance.Options.UseBackColor = true;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoValidate = System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
            this.Name = "CommandControl";
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.CommandControl_MouseUp);
            this.Resize += new System.EventHandler(this.CommandControl_Resize);
            this.ResumeLayout(false);
        }
        #endregion
        #endregion
    }
}
