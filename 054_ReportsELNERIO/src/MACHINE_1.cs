using Reports.Helper;

namespace Reports.ELNERIO
{
    /// <summary>
    /// First page of the MACHINE certificate: the machine, customer and test data.
    /// The page shows the template's page image; the fields it holds are filled from the
    /// wizard data by ReportUtils.FillAndModifyPageControls and drawn on the page PDF.
    /// </summary>
    public class MACHINE_1 : PageA4Portrait
    {
        public MACHINE_1()
        {
            PdfPageFilePath = "MACHINE_1_ENG.pdf";
            PageStreamNumber = "1";
            InitializeComponent();
        }

        /// <summary>
        /// One field for each wizard parameter of the certificate that this page shows (the project):
        /// its Tag is the parameter id that the fill code and the PDF look up; a caption stands
        /// beside it.
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();
            var row = 0;
            foreach (var (id, name, caption) in new[]
            {
                ("75", "Project", "Project")
            })
            {
                Controls.Add(new DevExpress.XtraEditors.LabelControl { Name = "_lbl" + name, Text = caption, Location = new System.Drawing.Point(60, 160 + row * 40), Size = new System.Drawing.Size(160, 20) });
                Controls.Add(new DevExpress.XtraEditors.ComboBoxEdit { Name = "cbe_" + name, Tag = id, Location = new System.Drawing.Point(230, 156 + row * 40), Size = new System.Drawing.Size(400, 24) });
                row++;
            }
            ResumeLayout(false);
        }

        public MACHINE_1(ReportPageInfo info)
            : this()
        {
            ReportPageInfo = info;
            Text = info.WizardObject.Name;
        }
    }
}
