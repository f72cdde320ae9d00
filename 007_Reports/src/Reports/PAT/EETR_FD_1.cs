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
            // the fields of the certificate's wizard parameters that this page shows: the instruments
            // that the plug-in's SetInstruments fills
            AddParameterFields(
                ("30", "Instrument1", "Instrument 1"),
                ("31", "InstrumentSerial1", "Serial number 1"),
                ("32", "Instrument2", "Instrument 2"),
                ("33", "InstrumentSerial2", "Serial number 2"),
                ("34", "Instrument3", "Instrument 3"),
                ("35", "InstrumentSerial3", "Serial number 3"));
        }

        public EETR_FD_1(ReportPageInfo info)
            : this()
        {
            ReportPageInfo = info;
            Text = info.WizardObject.Name;
        }
    }
}
