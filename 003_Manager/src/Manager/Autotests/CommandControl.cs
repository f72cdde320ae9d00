/*
 * Draws one IATCommand as a rounded tile showing its caption. While focused, the tile also shows
 * up and down arrows in two 16-pixel squares near its top right. Clicking those squares or
 * pressing the Up or Down keys raises UpDownButtonClicked with the direction; the subscriber
 * decides what moving means. Focus turns the tile SandyBrown, and losing it restores DefaultColor.
 * The rounded region and the arrow squares depend on the size, so the constructor and every resize
 * recompute them together.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using AutoSequenceEditor.Properties;
using Manager.Database.Autotests;

namespace Manager.Autotests
{
    /// <summary>
    /// Tile that shows one command of an autotest step (its caption) and raises up and down
    /// requests from the keyboard or from two arrow areas at its top right, like InspectionControl.
    /// </summary>
    public class CommandControl : RoundedUserControl
    {
        public delegate void UpDownBtnHandler(object myObject, UpDownArgs myArgs);

        /// <summary>
        /// These are hit areas in client coordinates. With Width 200, up spans x 158 to 173 and
        /// down spans x 175 to 190, both at y 2 to 17. The two never overlap.
        /// </summary>
        private Rectangle upRect;
        private Rectangle downRect;

        private IATCommand command;
        public event UpDownBtnHandler UpDownButtonClicked;

        public IATCommand Command
        {
            get => command;
            set
            {
                // The tile can be dragged as far as its command allows.
                AllowDrag = value?.AllowDrag ?? false;
                // A null command turns dragging off through the line above.
                command = value;
            }
        }

        public CommandControl()
        {
            InitializeComponent();
            // This is read after InitializeComponent has applied the resource back colour, so
            // OnLostFocus restores that colour.
            DefaultColor = this.BackColor;
            this.Region = GraphicsExtension.GetRoundedRegion(Width, Height);
            upRect = new Rectangle(Width - 42, 2, 16, 16);
            downRect = new Rectangle(Width - 25, 2, 16, 16);
        }

        /// <summary>
        /// With copy set the tile works on its own deep copy of the command; otherwise edits made
        /// through the tile reach the step's command.
        /// </summary>
        public CommandControl(IATCommand cmd, bool copy) : this()
        {
            // Assigning through the Command property keeps AllowDrag matched to the command
            // actually shown, including a copy.
            Command = copy ? cmd.DeepCopy() : cmd;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            try
            {
                // The caption starts at (17, 3). Any exception here, such as a null Command, is
                // caught so the rest of the paint is not interrupted.
                e.Graphics.DrawString(Command.Caption, DevExpress.Utils.AppearanceObject.DefaultFont, Brushes.DimGray, 17f, 3f);

                // The arrows are only drawn while focused. A click still works on an unfocused
                // tile because RoundedUserControl.OnMouseDown focuses it before MouseUp arrives.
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
            // Invalidate repaints the caption and arrows. The region is rebuilt because it was cut
            // for the old size.
            Invalidate();
            this.Region = GraphicsExtension.GetRoundedRegion(Width, Height);
            upRect = new Rectangle(Width - 42, 2, 16, 16);
            downRect = new Rectangle(Width - 25, 2, 16, 16);
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Up)
            {
                OnUpDownButtonClicked(new UpDownArgs(UpDownBtn.Up));
                // Focus is reclaimed after the handler, which may move the tile. Returning true
                // marks the key handled, so the base class does not process it.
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
            // A release outside both squares raises nothing.
            if (upRect.Contains(e.Location))
            {
                OnUpDownButtonClicked(new UpDownArgs(UpDownBtn.Up));
            }
            else if (downRect.Contains(e.Location))
            {
                OnUpDownButtonClicked(new UpDownArgs(UpDownBtn.Down));
            }
        }

        protected override void OnGotFocus(EventArgs e)
        {
            this.BackColor = Color.SandyBrown;
            base.OnGotFocus(e);
        }

        protected override void OnLostFocus(EventArgs e)
        {
            this.BackColor = DefaultColor;
            base.OnLostFocus(e);
        }

        protected virtual void OnUpDownButtonClicked(UpDownArgs e)
        {
            UpDownButtonClicked?.Invoke(this, e);
        }

        /// <summary>
        /// This stays null here, so Dispose only disposes the base control.
        /// </summary>
        private IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// This is designer layout. AllowDrop lets the tile receive drops, and the back colour and
        /// size come from resources.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(CommandControl));
            this.SuspendLayout();
            this.AllowDrop = true;
            this.Appearance.BackColor = ((Color)(resources.GetObject("CommandControl.Appearance.BackColor")));
            this.Appearance.Options.UseBackColor = true;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Name = "CommandControl";
            this.MouseUp += new MouseEventHandler(this.CommandControl_MouseUp);
            this.Resize += new EventHandler(this.CommandControl_Resize);
            this.ResumeLayout(false);
        }
    }
}
