/*
 * A report print tool that trims the preview's options as it is built. It hides the ribbon's
 * display options menu button and stops PDF export from turning editing fields into AcroForm
 * fields. It also hides that PDF option and the CSV skip-empty-rows option from the export
 * settings.
 */
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.Control;
using DevExpress.XtraPrinting.Preview;
using DevExpress.XtraReports.UI;
using ResourceDealer;

namespace CommonControls.ExtendedControls
{
    public class ReportPrintToolEx : ReportPrintTool
    {
        public ReportPrintToolEx(IReport report, bool useAsyncDocumentCreation = false) : base(report, useAsyncDocumentCreation)
        {
            // With no preview form or no ribbon, the tool keeps the DevExpress defaults.
            if (PreviewRibbonForm?.Ribbon != null)
            {
                PreviewRibbonForm.Ribbon.ShowDisplayOptionsMenuButton = DevExpress.Utils.DefaultBoolean.False;
                PreviewRibbonForm.PrintControl.PrintingSystem.ExportOptions.Pdf.ExportEditingFieldsToAcroForms = false;
                PreviewRibbonForm.PrintControl.PrintingSystem.ExportOptions.SetOptionVisibility(ExportOptionKind.Pdf_ExportEditingFieldsToAcroForms, false);
                PreviewRibbonForm.PrintControl.PrintingSystem.ExportOptions.SetOptionVisibility(ExportOptionKind.Csv_SkipEmptyRows, false);
            }
        }
    }
}
