using Reports.Helper;

namespace Reports.PAT
{
    /// <summary>
    /// First page of the EETR_PRO certificate: the appliance, customer and test data.
    /// The page shows the template's page image; the fields it holds are filled from the
    /// wizard data by ReportUtils.FillAndModifyPageControls and drawn on the page PDF.
    /// </summary>
    public class EETR_PRO_1 : PageA4Portrait
    {
        public EETR_PRO_1()
        {
            PdfPageFilePath = "PAT_DEU_1.pdf";
            PageStreamNumber = "1";
            InitializeComponent();
        }

        /// <summary>
        /// One field for each wizard parameter of the certificate that this page shows (the instruments that the plug-in's
        /// SetInstruments fills):
        /// its Tag is the parameter id that the fill code and the PDF look up; a caption stands
        /// beside it.
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();
            var row = 0;
            foreach (var (id, name, caption) in new[]
            {
                ("25", "Instrument1", "Instrument 1"),
                ("26", "InstrumentSerial1", "Serial number 1"),
                ("27", "Instrument2", "Instrument 2"),
                ("28", "InstrumentSerial2", "Serial number 2"),
                ("29", "Instrument3", "Instrument 3"),
                ("30", "InstrumentSerial3", "Serial number 3")
            })
            {
                Controls.Add(new DevExpress.XtraEditors.LabelControl { Name = "_lbl" + name, Text = caption, Location = new System.Drawing.Point(60, 160 + row * 40), Size = new System.Drawing.Size(160, 20) });
                Controls.Add(new DevExpress.XtraEditors.ComboBoxEdit { Name = "cbe_" + name, Tag = id, Location = new System.Drawing.Point(230, 156 + row * 40), Size = new System.Drawing.Size(400, 24) });
                row++;
            }
            ResumeLayout(false);
        }

        public EETR_PRO_1(ReportPageInfo info)
            : this()
        {
            ReportPageInfo = info;
            Text = info.WizardObject.Name;
        }
    }
}
