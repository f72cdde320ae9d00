using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml.Linq;
using Manager.Util;
using Mo.Mesm;

namespace CommonControls.Medical
{
    /// <summary>
    /// Edits, shows or retests one function element (measurement, inspection or autotest) of the
    /// medical region in the Measurements Organizer's test runner, whose window is embedded in this
    /// dialog. OK comes with the element the organizer sends back; closing without one is Cancel.
    /// </summary>
    public class EditFunction : Form
    {
        private readonly MoView moView = new MoView { Dock = DockStyle.Fill };
        private string value = string.Empty;
        private string resourcesPath = string.Empty;
        private string groupFile = string.Empty;
        private string mode = "edit";

        public XElement FunctionElement { get; private set; }

        public EditFunction()
        {
            Controls.Add(moView);
            moView.DataReceived += MoView_DataReceived;
            moView.Closed += MoView_Closed;
            Load += EditFunction_Load;
        }

        public EditFunction WithValue(XElement element)
        {
            value = element?.ToString(SaveOptions.DisableFormatting) ?? string.Empty;
            return this;
        }

        public EditFunction WithResourcesPath(string path)
        {
            resourcesPath = path ?? string.Empty;
            return this;
        }

        /// <summary>
        /// The autotest group file is read here and handed to the organizer with the function.
        /// </summary>
        public async Task<EditFunction> WithGroupFile(string path)
        {
            using (var reader = new StreamReader(path))
            {
                groupFile = await reader.ReadToEndAsync();
            }
            return this;
        }

        public EditFunction ForView()
        {
            mode = "view";
            return this;
        }

        public EditFunction ForRetest()
        {
            mode = "retest";
            return this;
        }

        private async void EditFunction_Load(object sender, EventArgs e)
        {
            try
            {
                await moView.Init(MoUtils.Link, Thread.CurrentThread.CurrentUICulture);
                await moView.Open($"view={ViewName.TestRunner}&mode={mode}" +
                    $"&data={moView.Utility.UrlEncode(value)}" +
                    $"&resources={moView.Utility.UrlEncode(resourcesPath)}" +
                    $"&group={moView.Utility.UrlEncode(groupFile)}");
            }
            catch (Exception ex)
            {
                MLogger.WriteError("EditFunction: Measurements Organizer not available", ex);
                DialogResult = DialogResult.Cancel;
            }
        }

        private void MoView_DataReceived(object sender, string data)
        {
            FunctionElement = XElement.Parse(data);
            BeginInvoke(new Action(() => DialogResult = DialogResult.OK));
        }

        private void MoView_Closed(object sender, EventArgs e)
        {
            if (FunctionElement == null && IsHandleCreated)
                BeginInvoke(new Action(() => DialogResult = DialogResult.Cancel));
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // The organizer window is embedded in this dialog, so it is closed with it; its replies
            // no longer concern this dialog.
            moView.DataReceived -= MoView_DataReceived;
            moView.Closed -= MoView_Closed;
            if (moView.IsOpen())
                _ = moView.Close();
            base.OnFormClosing(e);
        }
    }
}
