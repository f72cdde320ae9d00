/*
 * Builds a printable DevExpress report that shows one risk analysis node as a two-column
 * label/value table, with an address label above it. The parameterless constructor only lays out
 * the bands, table and cells. The data constructor fills in the texts from a RiskAnalysisNodeData.
 * SetAddressLbl can then set the address text. Sizes, positions, column weights and fonts are set
 * through LocalizationItems for the "Default" culture, not through direct properties.
 */
using System;
using System.Collections.Generic;
using DevExpress.XtraReports.UI;
using Manager.Controls.Browser;
using System.Drawing;
using System.Drawing.Printing;
using DevExpress.XtraPrinting;
using System.Windows.Forms;

namespace Manager.Controls.RiskAnalysis
{
    public class RiskAnalysisPrintPreview : XtraReport
    {
        /// <summary>
        /// Chains to the parameterless constructor first so that InitializeComponent creates every
        /// cell before any Text is assigned. Captions come from RiskAnalysisReport resources. The
        /// counts are printed with ToString in the current culture.
        /// </summary>
        public RiskAnalysisPrintPreview(RiskAnalysisNodeData riskAnalysisData) : this()
        {
            lblRiskNodeName.Text = string.Format(RiskAnalysisReport.lblRiskNodeName_Text, riskAnalysisData.Name.ToUpper());
            cellTotalLabel.Text = RiskAnalysisReport.cellTotalLabel_Text;
            cellTestedLabel.Text = RiskAnalysisReport.cellTestedLabel_Text;
            cellPassedLabel.Text = RiskAnalysisReport.cellPassedLabel_Text;
            cellFailedLabel.Text = RiskAnalysisReport.cellFailedLabel_Text;
            cellErrorRateLabel.Text = RiskAnalysisReport.cellErrorRateLabel_Text;
            cellTotalValue.Text = riskAnalysisData.Total.ToString();
            cellTestedValue.Text = riskAnalysisData.Tested.ToString();
            cellPassedValue.Text = riskAnalysisData.Passes.ToString();
            cellFailedValue.Text = riskAnalysisData.Fails.ToString();
            // A null ErrorRatePercent leaves the value cell with its empty layout text. For
            // example, 12.3456 is rounded to 12.35 and formatted with N, giving "12.35%" in a
            // culture whose decimal separator is a dot.
            if (riskAnalysisData.ErrorRatePercent != null)
            {
                cellErrorRateValue.Text = string.Format("{0:N}%", Math.Round((decimal)riskAnalysisData.ErrorRatePercent.Value, 2));
            }
            cellDateLabel.Text = RiskAnalysisReport.cellDateLabel_Date_Text ?? "";

            try
            {

                // Three cases. With no start date, the value cell is empty. With no end date, or
                // an end on the same calendar day (times are ignored), it shows a single date.
                // Otherwise the label switches to the period caption and the value shows "start -
                // end".
                if (riskAnalysisData.EvaluationDateStart == null)
                {
                    cellDateValue.Text = string.Empty;
                }
                else if (riskAnalysisData.EvaluationDateEnd == null || riskAnalysisData.EvaluationDateStart.Value.Date == riskAnalysisData.EvaluationDateEnd.Value.Date)
                {
                    cellDateValue.Text = riskAnalysisData.EvaluationDateStart.Value.ToString("yyyy-MMM-dd", System.Globalization.CultureInfo.CurrentCulture) ?? "";
                }
                else
                {
                    cellDateLabel.Text = RiskAnalysisReport.cellDateLabel_Period_Text ?? "";
                    cellDateValue.Text = riskAnalysisData.EvaluationDateStart.Value.ToString("yyyy-MMM-dd", System.Globalization.CultureInfo.CurrentCulture) + " - "
                                       + riskAnalysisData.EvaluationDateEnd.Value.ToString("yyyy-MMM-dd", System.Globalization.CultureInfo.CurrentCulture);
                }
            }
            catch (Exception e)
            {
                // Logs the exception to the console and rethrows it with its stack intact, so
                // construction of the report still fails.
                Console.WriteLine(e);
                throw;
            }

        }

        /// <summary>
        /// The label is multiline and has EditOptions enabled, so the text set here can be edited
        /// in the preview.
        /// </summary>
        public void SetAddressLbl(string content)
        {
            this.lblAddress.Text = content;
        }
        public RiskAnalysisPrintPreview()
        {
            InitializeComponent();
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Designer generated code
        /// <summary>
        /// Places the address label at the top-left origin and the table 125.8 units below it. Each
        /// data row divides its width between label and value in a ratio of roughly 1.55 to 0.45.
        /// </summary>
        private void InitializeComponent()
        {
            this.TopMargin = new DevExpress.XtraReports.UI.TopMarginBand();
            this.lblAddress = new DevExpress.XtraReports.UI.XRLabel();
            this.BottomMargin = new DevExpress.XtraReports.UI.BottomMarginBand();
            this.VerticalDetail = new DevExpress.XtraReports.UI.VerticalDetailBand();
            this.xrTable1 = new DevExpress.XtraReports.UI.XRTable();
            this.xrTableRow1 = new DevExpress.XtraReports.UI.XRTableRow();
            this.lblRiskNodeName = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell4 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableRow2 = new DevExpress.XtraReports.UI.XRTableRow();
            this.cellTotalLabel = new DevExpress.XtraReports.UI.XRTableCell();
            this.cellTotalValue = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableRow3 = new DevExpress.XtraReports.UI.XRTableRow();
            this.cellTestedLabel = new DevExpress.XtraReports.UI.XRTableCell();
            this.cellTestedValue = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableRow4 = new DevExpress.XtraReports.UI.XRTableRow();
            this.cellPassedLabel = new DevExpress.XtraReports.UI.XRTableCell();
            this.cellPassedValue = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableRow5 = new DevExpress.XtraReports.UI.XRTableRow();
            this.cellFailedLabel = new DevExpress.XtraReports.UI.XRTableCell();
            this.cellFailedValue = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableRow6 = new DevExpress.XtraReports.UI.XRTableRow();
            this.cellErrorRateLabel = new DevExpress.XtraReports.UI.XRTableCell();
            this.cellErrorRateValue = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableRow7 = new DevExpress.XtraReports.UI.XRTableRow();
            this.cellDateLabel = new DevExpress.XtraReports.UI.XRTableCell();
            this.cellDateValue = new DevExpress.XtraReports.UI.XRTableCell();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // TopMargin
            // 
            this.TopMargin.Name = "TopMargin";
            // 
            // lblAddress
            // 
            this.lblAddress.EditOptions.Enabled = true;
            this.lblAddress.Multiline = true;
            this.lblAddress.Name = "lblAddress";
            this.lblAddress.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            // 
            // BottomMargin
            // 
            this.BottomMargin.Name = "BottomMargin";
            // 
            // VerticalDetail
            // 
            this.VerticalDetail.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.lblAddress,
            this.xrTable1});
            this.VerticalDetail.Name = "VerticalDetail";
            // 
            // xrTable1
            // 
            this.xrTable1.Name = "xrTable1";
            this.xrTable1.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 96F);
            this.xrTable1.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.xrTableRow1,
            this.xrTableRow2,
            this.xrTableRow3,
            this.xrTableRow4,
            this.xrTableRow5,
            this.xrTableRow6,
            this.xrTableRow7});
            // 
            // xrTableRow1
            // 
            this.xrTableRow1.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.lblRiskNodeName,
            this.xrTableCell4});
            this.xrTableRow1.Name = "xrTableRow1";
            // 
            // lblRiskNodeName
            // 
            this.lblRiskNodeName.Multiline = true;
            this.lblRiskNodeName.Name = "lblRiskNodeName";
            // 
            // xrTableCell4
            // 
            this.xrTableCell4.Multiline = true;
            this.xrTableCell4.Name = "xrTableCell4";
            // 
            // xrTableRow2
            // 
            this.xrTableRow2.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.cellTotalLabel,
            this.cellTotalValue});
            this.xrTableRow2.Name = "xrTableRow2";
            // 
            // cellTotalLabel
            // 
            this.cellTotalLabel.Multiline = true;
            this.cellTotalLabel.Name = "cellTotalLabel";
            // 
            // cellTotalValue
            // 
            this.cellTotalValue.Multiline = true;
            this.cellTotalValue.Name = "cellTotalValue";
            this.cellTotalValue.StylePriority.UseTextAlignment = false;
            this.cellTotalValue.TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomRight;
            // 
            // xrTableRow3
            // 
            this.xrTableRow3.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.cellTestedLabel,
            this.cellTestedValue});
            this.xrTableRow3.Name = "xrTableRow3";
            // 
            // cellTestedLabel
            // 
            this.cellTestedLabel.Multiline = true;
            this.cellTestedLabel.Name = "cellTestedLabel";
            // 
            // cellTestedValue
            // 
            this.cellTestedValue.Multiline = true;
            this.cellTestedValue.Name = "cellTestedValue";
            this.cellTestedValue.StylePriority.UseTextAlignment = false;
            this.cellTestedValue.TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomRight;
            // 
            // xrTableRow4
            // 
            this.xrTableRow4.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.cellPassedLabel,
            this.cellPassedValue});
            this.xrTableRow4.Name = "xrTableRow4";
            // 
            // cellPassedLabel
            // 
            this.cellPassedLabel.Multiline = true;
            this.cellPassedLabel.Name = "cellPassedLabel";
            // 
            // cellPassedValue
            // 
            this.cellPassedValue.Multiline = true;
            this.cellPassedValue.Name = "cellPassedValue";
            this.cellPassedValue.StylePriority.UseTextAlignment = false;
            this.cellPassedValue.TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomRight;
            // 
            // xrTableRow5
            // 
            this.xrTableRow5.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.cellFailedLabel,
            this.cellFailedValue});
            this.xrTableRow5.Name = "xrTableRow5";
            // 
            // cellFailedLabel
            // 
            this.cellFailedLabel.Multiline = true;
            this.cellFailedLabel.Name = "cellFailedLabel";
            // 
            // cellFailedValue
            // 
            this.cellFailedValue.Multiline = true;
            this.cellFailedValue.Name = "cellFailedValue";
            this.cellFailedValue.StylePriority.UseTextAlignment = false;
            this.cellFailedValue.TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomRight;
            // 
            // xrTableRow6
            // 
            this.xrTableRow6.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.cellErrorRateLabel,
            this.cellErrorRateValue});
            this.xrTableRow6.Name = "xrTableRow6";
            // 
            // cellErrorRateLabel
            // 
            this.cellErrorRateLabel.Multiline = true;
            this.cellErrorRateLabel.Name = "cellErrorRateLabel";
            // 
            // cellErrorRateValue
            // 
            this.cellErrorRateValue.Multiline = true;
            this.cellErrorRateValue.Name = "cellErrorRateValue";
            this.cellErrorRateValue.StylePriority.UseTextAlignment = false;
            this.cellErrorRateValue.TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomRight;
            // 
            // xrTableRow7
            // 
            this.xrTableRow7.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.cellDateLabel,
            this.cellDateValue});
            this.xrTableRow7.Name = "xrTableRow7";
            this.xrTableRow7.StylePriority.UseTextAlignment = false;
            this.xrTableRow7.TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomLeft;
            // 
            // cellDateLabel
            // 
            this.cellDateLabel.Multiline = true;
            this.cellDateLabel.Name = "cellDateLabel";
            this.cellDateLabel.StylePriority.UseTextAlignment = false;
            this.cellDateLabel.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // cellDateValue
            // 
            this.cellDateValue.Multiline = true;
            this.cellDateValue.Name = "cellDateValue";
            this.cellDateValue.StylePriority.UseTextAlignment = false;
            this.cellDateValue.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // RiskAnalysisPrintPreview
            // 
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.TopMargin,
            this.BottomMargin,
            this.VerticalDetail});
            this.LocalizationItems.AddRange(new DevExpress.XtraReports.Localization.LocalizationItem[] {
            new DevExpress.XtraReports.Localization.LocalizationItem(this.cellDateLabel, "Default", "Text", ""),
            new DevExpress.XtraReports.Localization.LocalizationItem(this.cellDateLabel, "Default", "Weight", 0.7368420742512856D),
            new DevExpress.XtraReports.Localization.LocalizationItem(this.cellDateValue, "Default", "Text", ""),
            new DevExpress.XtraReports.Localization.LocalizationItem(this.cellDateValue, "Default", "Weight", 1.2631579257487144D),
            new DevExpress.XtraReports.Localization.LocalizationItem(this.cellErrorRateLabel, "Default", "Text", ""),
            new DevExpress.XtraReports.Localization.LocalizationItem(this.cellErrorRateLabel, "Default", "Weight", 1.5531687284885436D),
            new DevExpress.XtraReports.Localization.LocalizationItem(this.cellErrorRateValue, "Default", "Text", ""),
            new DevExpress.XtraReports.Localization.LocalizationItem(this.cellErrorRateValue, "Default", "Weight", 0.4468312715114564D),
            new DevExpress.XtraReports.Localization.LocalizationItem(this.cellFailedLabel, "Default", "Text", ""),
            new DevExpress.XtraReports.Localization.LocalizationItem(this.cellFailedLabel, "Default", "Weight", 1.5531687284885436D),
            new DevExpress.XtraReports.Localization.LocalizationItem(this.cellFailedValue, "Default", "Text", ""),
            new DevExpress.XtraReports.Localization.LocalizationItem(this.cellFailedValue, "Default", "Weight", 0.4468312715114564D),
            new DevExpress.XtraReports.Localization.LocalizationItem(this.cellPassedLabel, "Default", "Text", ""),
            new DevExpress.XtraReports.Localization.LocalizationItem(this.cellPassedLabel, "Default", "Weight", 1.5531687284885436D),
            new DevExpress.XtraReports.Localization.LocalizationItem(this.cellPassedValue, "Default", "Text", ""),
            new DevExpress.XtraReports.Localization.LocalizationItem(this.cellPassedValue, "Default", "Weight", 0.4468312715114564D),
            new DevExpress.XtraReports.Localization.LocalizationItem(this.cellTestedLabel, "Default", "Text", ""),
            new DevExpress.XtraReports.Localization.LocalizationItem(this.cellTestedLabel, "Default", "Weight", 1.5531687284885436D),
            new DevExpress.XtraReports.Localization.LocalizationItem(this.cellTestedValue, "Default", "Text", ""),
            new DevExpress.XtraReports.Localization.LocalizationItem(this.cellTestedValue, "Default", "Weight", 0.4468312715114564D),
            new DevExpress.XtraReports.Localization.LocalizationItem(this.cellTotalLabel, "Default", "Text", ""),
            new DevExpress.XtraReports.Localization.LocalizationItem(this.cellTotalLabel, "sl-SI", "Text", "Vseh elementov:"),
            new DevExpress.XtraReports.Localization.LocalizationItem(this.cellTotalLabel, "Default", "Weight", 1.5531687284885436D),
            new DevExpress.XtraReports.Localization.LocalizationItem(this.cellTotalValue, "Default", "Text", ""),
            new DevExpress.XtraReports.Localization.LocalizationItem(this.cellTotalValue, "Default", "Weight", 0.4468312715114564D),
            new DevExpress.XtraReports.Localization.LocalizationItem(this.lblAddress, "Default", "LocationFloat", new DevExpress.Utils.PointFloat(0F, 0F)),
            new DevExpress.XtraReports.Localization.LocalizationItem(this.lblAddress, "Default", "SizeF", new System.Drawing.SizeF(305.2083F, 83.37505F)),
            new DevExpress.XtraReports.Localization.LocalizationItem(this.lblAddress, "Default", "Text", ""),
            new DevExpress.XtraReports.Localization.LocalizationItem(this.lblRiskNodeName, "Default", "Text", ""),
            new DevExpress.XtraReports.Localization.LocalizationItem(this.lblRiskNodeName, "Default", "Weight", 1.9355531216533077D),
            new DevExpress.XtraReports.Localization.LocalizationItem(this, "Default", "Font", new System.Drawing.Font("Arial", 9.75F)),
            new DevExpress.XtraReports.Localization.LocalizationItem(this, "Default", "Margins", new System.Drawing.Printing.Margins(100, 100, 164, 100)),
            new DevExpress.XtraReports.Localization.LocalizationItem(this.TopMargin, "Default", "HeightF", 163.5417F),
            new DevExpress.XtraReports.Localization.LocalizationItem(this.VerticalDetail, "Default", "HeightF", 428.5417F),
            new DevExpress.XtraReports.Localization.LocalizationItem(this.VerticalDetail, "Default", "WidthF", 462.5F),
            new DevExpress.XtraReports.Localization.LocalizationItem(this.xrTable1, "Default", "LocationFloat", new DevExpress.Utils.PointFloat(0F, 125.8114F)),
            new DevExpress.XtraReports.Localization.LocalizationItem(this.xrTable1, "Default", "SizeF", new System.Drawing.SizeF(432.7082F, 227.1053F)),
            new DevExpress.XtraReports.Localization.LocalizationItem(this.xrTableCell4, "Default", "Text", ""),
            new DevExpress.XtraReports.Localization.LocalizationItem(this.xrTableCell4, "Default", "Weight", 0.06444687834669238D),
            new DevExpress.XtraReports.Localization.LocalizationItem(this.xrTableRow1, "Default", "Weight", 1.6D),
            new DevExpress.XtraReports.Localization.LocalizationItem(this.xrTableRow2, "Default", "Weight", 1.0189944883545257D),
            new DevExpress.XtraReports.Localization.LocalizationItem(this.xrTableRow3, "Default", "Weight", 1.0189944883545254D),
            new DevExpress.XtraReports.Localization.LocalizationItem(this.xrTableRow4, "Default", "Weight", 1.0189944883545254D),
            new DevExpress.XtraReports.Localization.LocalizationItem(this.xrTableRow5, "Default", "Weight", 1.0189944876725692D),
            new DevExpress.XtraReports.Localization.LocalizationItem(this.xrTableRow6, "Default", "Weight", 1.018994484262783D),
            new DevExpress.XtraReports.Localization.LocalizationItem(this.xrTableRow7, "Default", "Weight", 1.0189942967245804D)});
            this.Version = "20.2";
            ((System.ComponentModel.ISupportInitialize)(this.xrTable1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }
        private System.ComponentModel.IContainer components = null;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private VerticalDetailBand VerticalDetail;
        private XRTable xrTable1;
        private XRTableRow xrTableRow1;
        private XRTableCell lblRiskNodeName;
        private XRTableCell xrTableCell4;
        private XRTableRow xrTableRow2;
        private XRTableCell cellTotalLabel;
        private XRTableCell cellTotalValue;
        private XRTableRow xrTableRow3;
        private XRTableCell cellTestedLabel;
        private XRTableCell cellTestedValue;
        private XRTableRow xrTableRow4;
        private XRTableCell cellPassedLabel;
        private XRTableCell cellPassedValue;
        private XRTableRow xrTableRow5;
        private XRTableCell cellFailedLabel;
        private XRTableCell cellFailedValue;
        private XRTableRow xrTableRow6;
        private XRTableCell cellErrorRateLabel;
        private XRTableCell cellErrorRateValue;
        private XRTableRow xrTableRow7;
        private XRTableCell cellDateLabel;
        private XRTableCell cellDateValue;
        private XRLabel lblAddress;
        #endregion
    }

}
