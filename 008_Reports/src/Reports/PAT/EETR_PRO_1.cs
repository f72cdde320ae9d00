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
            // the fields of the certificate's wizard parameters that this page shows: the instruments
            // that the plug-in's SetInstruments fills
            AddParameterFields(
                ("25", "Instrument1", "Instrument 1"),
                ("26", "InstrumentSerial1", "Serial number 1"),
                ("27", "Instrument2", "Instrument 2"),
                ("28", "InstrumentSerial2", "Serial number 2"),
                ("29", "Instrument3", "Instrument 3"),
                ("30", "InstrumentSerial3", "Serial number 3"));
        }

        public EETR_PRO_1(ReportPageInfo info)
            : this()
        {
            ReportPageInfo = info;
            Text = info.WizardObject.Name;
        }
    }
}
