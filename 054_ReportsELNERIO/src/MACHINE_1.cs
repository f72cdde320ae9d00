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
            // the fields of the certificate's wizard parameters that this page shows: the project
            AddParameterFields(
                ("75", "Project", "Project"));
        }

        public MACHINE_1(ReportPageInfo info)
            : this()
        {
            ReportPageInfo = info;
            Text = info.WizardObject.Name;
        }
    }
}
