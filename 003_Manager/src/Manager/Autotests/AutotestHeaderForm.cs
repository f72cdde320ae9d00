/*
 * Shows a header step's name, description and image in a fixed dialog and exposes the edited
 * values as read-only properties instead of writing them back. The template, autotest and step are
 * passed in only so that whoever handles OkButtonClicked can reach them together with the edited
 * values. The picture starts as the step's image and changes only when a file is picked by
 * double-clicking it. CurrentImage then holds that file. OK raises the event before setting
 * DialogResult, so the handler reads the values while the form is still open.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Common;
using DevExpress.XtraEditors;
using Manager.Database.Autotests;
using ResourceDealer.Properties;

namespace Manager.Autotests
{
    /// <summary>
    /// Edits an autotest's name, description and picture. OK raises OkButtonClicked, whose handler
    /// (HeaderFormHelper) applies the values through the undo manager, and closes with OK.
    /// </summary>
    public class AutotestHeaderForm : XtraForm
    {
        private readonly TextEdit nameEdit = new TextEdit();
        private readonly MemoEdit descriptionEdit = new MemoEdit();
        private readonly PictureEdit pictureEdit = new PictureEdit();

        public event EventHandler OkButtonClicked;

        public AutotestHeaderForm(AutotestTemplate autotestTemplate, Autotest autotest, HeaderStep headerStep)
        {
            AutotestTemplate = autotestTemplate;
            Autotest = autotest;
            HeaderStep = headerStep;
            CurrentImage = headerStep.Image;

            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.Manual;
            MinimizeBox = false;
            MaximizeBox = false;
            ClientSize = new Size(440, 330);

            Controls.Add(new LabelControl { Text = Resources.Name, Location = new Point(10, 12) });
            nameEdit.Location = new Point(110, 10);
            nameEdit.Size = new Size(320, 20);
            nameEdit.Text = headerStep.Name;
            Controls.Add(new LabelControl { Text = Resources.Comment, Location = new Point(10, 42) });
            descriptionEdit.Location = new Point(110, 40);
            descriptionEdit.Size = new Size(320, 60);
            descriptionEdit.Text = headerStep.Description;
            Controls.Add(new LabelControl { Text = Resources.Image, Location = new Point(10, 112) });
            pictureEdit.Location = new Point(110, 110);
            pictureEdit.Size = new Size(205, 120);
            pictureEdit.Image = headerStep.Image?.Image;
            pictureEdit.DoubleClick += PictureEdit_DoubleClick;

            var okButton = new SimpleButton { Text = Resources.OK, Location = new Point(270, 295), Size = new Size(75, 25) };
            // Cancel carries DialogResult.Cancel and is also the form's CancelButton, so a click
            // or Esc closes the form without raising OkButtonClicked. OK has no DialogResult of
            // its own; OkButton_Click sets it.
            var cancelButton = new SimpleButton { Text = Resources.Cancel, Location = new Point(355, 295), Size = new Size(75, 25), DialogResult = DialogResult.Cancel };
            okButton.Click += OkButton_Click;
            Controls.AddRange(new Control[] { nameEdit, descriptionEdit, pictureEdit, okButton, cancelButton });
            CancelButton = cancelButton;
        }

        public AutotestTemplate AutotestTemplate { get; }
        public Autotest Autotest { get; }
        public HeaderStep HeaderStep { get; }
        public ImageName CurrentImage { get; private set; }
        /// <summary>
        /// These read the editors when called, so they return what is typed at that moment, not the
        /// step's original text.
        /// </summary>
        public string AutotestName => nameEdit.Text;
        public string AutotestDescription => descriptionEdit.Text;

        private void PictureEdit_DoubleClick(object sender, EventArgs e)
        {
            using (var dialog = new OpenFileDialog { Filter = "Images|*.jpg;*.jpeg;*.png;*.bmp;*.gif" })
            {
                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return;
                // CurrentImage is replaced only after the file dialog returns OK. Cancelling it
                // keeps the previous image.
                CurrentImage = new ImageName(dialog.FileName);
                pictureEdit.Image = CurrentImage.Image;
            }
        }

        private void OkButton_Click(object sender, EventArgs e)
        {
            // Handlers run first, while the form is still open and its properties readable.
            // Setting DialogResult afterwards is what closes the dialog.
            OkButtonClicked?.Invoke(this, EventArgs.Empty);
            DialogResult = DialogResult.OK;
        }
    }
}
