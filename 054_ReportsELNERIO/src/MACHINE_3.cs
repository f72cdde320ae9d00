using Reports.Helper;

namespace Reports.ELNERIO
{
    /// <summary>
    /// Last page of the MACHINE certificate: the instruments used.
    /// The page shows the template's page image; the fields it holds are filled from the
    /// wizard data by ReportUtils.FillAndModifyPageControls and drawn on the page PDF.
    /// </summary>
    public class MACHINE_3 : PageA4Portrait
    {
        public MACHINE_3()
        {
            PdfPageFilePath = "MACHINE_3_ENG.pdf";
            PageStreamNumber = "3";
            // the fields of the certificate's wizard parameters that this page shows: the instruments
            // that the plug-in's CreateWizardData fills
            AddParameterFields(
                ("31", "Instrument1", "Instrument 1"),
                ("32", "InstrumentSerial1", "Serial number 1"),
                ("33", "Instrument2", "Instrument 2"),
                ("34", "InstrumentSerial2", "Serial number 2"));
        }

        public MACHINE_3(ReportPageInfo info)
            : this()
        {
            ReportPageInfo = info;
            Text = info.WizardObject.Name;
        }
    }
}
