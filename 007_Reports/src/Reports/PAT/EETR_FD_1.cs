using Reports.Helper;

namespace Reports.PAT
{
    /// <summary>
    /// First page of the EETR_FD_Single certificate: the appliance, customer and test data.
    /// The page shows the template's page image; the fields it holds are filled from the
    /// wizard data by ReportUtils.FillAndModifyPageControls and drawn on the page PDF.
    /// </summary>
    public class EETR_FD_1 : PageA4Portrait
    {
        public EETR_FD_1()
        {
            PdfPageFilePath = "PAT_ENG_1.pdf";
            PageStreamNumber = "1";
        }

        public EETR_FD_1(ReportPageInfo info)
            : this()
        {
            ReportPageInfo = info;
            Text = info.WizardObject.Name;
        }
    }
}
