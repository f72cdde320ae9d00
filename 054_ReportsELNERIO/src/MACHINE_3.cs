using Reports.Helper;

namespace Reports.ELNERIO
{
    /// <summary>
    /// Last page of the MACHINE certificate: the overall result, remarks and signatures.
    /// The page shows the template's page image; the fields it holds are filled from the
    /// wizard data by ReportUtils.FillAndModifyPageControls and drawn on the page PDF.
    /// </summary>
    public class MACHINE_3 : PageA4Portrait
    {
        public MACHINE_3()
        {
            PdfPageFilePath = "MACHINE_3_ENG.pdf";
            PageStreamNumber = "3";
        }

        public MACHINE_3(ReportPageInfo info)
            : this()
        {
            ReportPageInfo = info;
            Text = info.WizardObject.Name;
        }
    }
}
