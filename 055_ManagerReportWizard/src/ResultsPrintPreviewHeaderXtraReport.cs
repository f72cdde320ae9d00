/*
 * Prints a set of WinForms controls, typically grids, as a DevExpress report whose header lists
 * instruments and their users. The constructors record the controls, set whether grids print only
 * selected rows, and can apply one font family throughout. When printing starts, the detail band
 * is rebuilt with one sub-band per control, each grid's Comment column is shown and sized by
 * whether any data row has a comment, and an optional logo is loaded. The header handler adds one
 * block of labels per instrument serial, and FillParameters sets the operator, location and
 * creation-date labels. After printing, the first grid's Comment columns are hidden again.
 */
using Manager.AppUtility;
using Manager.Database.GUIDataHelper;
using Manager.Database.Interfaces;
using Manager.Util;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils.Extensions;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using ResourceDealer.Properties;

namespace Manager.ReportWizard
{
    public class ResultsPrintPreviewHeaderXtraReport : XtraReport
    {
        /// <summary>
        /// Controls printed in list order; AfterPrint resets only the first one.
        /// </summary>
        private readonly List<Control> controls = new List<Control>();
        /// <summary>
        /// User and instrument pairs; the header groups them by instrument serial, so this must not
        /// be null when the header prints.
        /// </summary>
        private readonly List<Tuple<UserData, Instrument>> _instruments;
        /// <summary>
        /// Set only when a font family is passed to the grid constructor; otherwise stays null.
        /// </summary>
        private readonly Font regularFont;
        private readonly Font boldFontUnderline;
        /// <summary>
        /// Top-left corner of the first instrument block in the report header.
        /// </summary>
        private readonly Point startPoint = new Point(10, 280);

        private ResultsPrintPreviewHeaderXtraReport()
        {
            InitializeComponent();
        }

        public ResultsPrintPreviewHeaderXtraReport(GridControl gridC, bool printOnlySelected,
            List<Tuple<UserData, Instrument>> _instrmts, FontFamily fontFamily = null)
        {
            // The grid is recorded before InitializeComponent; fonts below are applied only when a
            // family is given, so the early return leaves designer fonts in place.
            controls.Add(gridC);
            setPrintOnlySelectedOnViews(gridC.Views, printOnlySelected);
            InitializeComponent();
            _instruments = _instrmts;

            if (fontFamily == null)
                return;

            regularFont = new Font(fontFamily, 7f, FontStyle.Regular);
            boldFontUnderline = new Font(fontFamily, 9f, FontStyle.Bold | FontStyle.Underline);
            ApplySpecialFontsToControls();
        }

        /// <summary>
        /// Sets the regular font on the style sheet, every report control and each printed control,
        /// then makes xrLabel4 bold and underlined; xrLabel4 must come after the loop, which would
        /// otherwise reset it to regular.
        /// </summary>
        private void ApplySpecialFontsToControls()
        {
            foreach (XRControlStyle s in StyleSheet)
                s.Font = regularFont;

            foreach (var label in AllControls<XRControl>())
                label.Font = regularFont;

            foreach (var control in controls)
                control.Font = regularFont;

            xrLabel4.Font = boldFontUnderline;
            // Grid print appearances are separate from the control font, so each GridView's
            // header, footer, group and row print fonts are set as well.
            foreach (var control in controls.Where(c => c is GridControl))
                foreach (GridView view in ((GridControl)control).ViewCollection.Where(c => c is GridView))
                {
                    view.AppearancePrint.HeaderPanel.Font = regularFont;
                    view.AppearancePrint.FooterPanel.Font = regularFont;
                    view.AppearancePrint.GroupFooter.Font = regularFont;
                    view.AppearancePrint.GroupRow.Font = regularFont;
                    view.AppearancePrint.Preview.Font = regularFont;
                    view.AppearancePrint.Row.Font = regularFont;
                }
        }

        /// <summary>
        /// Changes only the first view of the collection, so the collection needs at least one
        /// view.
        /// </summary>
        private void setPrintOnlySelectedOnViews(GridControlViewCollection views, bool printOnlySelected)
        {
            if (views[0] is GridView)
                (views[0] as GridView).OptionsPrint.PrintSelectedRowsOnly = printOnlySelected;
        }

        /// <summary>
        /// Selected-only printing is kept only for grids bound to an ICollection; any other grid
        /// gets false. This constructor applies no special fonts.
        /// </summary>
        public ResultsPrintPreviewHeaderXtraReport(IEnumerable<Control> cntrls, bool printOnlySelected,
            List<Tuple<UserData, Instrument>> _instrmts)
        {
            foreach (var i in cntrls)
                if (i is GridControl)
                {
                    bool b = (i as GridControl).DataSource is System.Collections.ICollection;
                    setPrintOnlySelectedOnViews(((GridControl)i).Views, printOnlySelected && b);
                }

            controls.AddRange(cntrls);
            InitializeComponent();
            _instruments = _instrmts;
        }

        protected override void OnBeforePrint(PrintEventArgs e)
        {
            base.OnBeforePrint(e);
            // UpdateGridControl adds new sub-bands on every print, so clearing first stops a
            // repeated print or export from duplicating the controls.
            Detail.SubBands.Clear();
            UpdateGridControl(controls);

            try
            {
                var logoFile = new FileInfo(Path.Combine(Constants.ApplicationDataFolder, Constants.PrintoutLogoFileName));
                if (logoFile.Exists)
                {
                    using (var fs = new FileStream(logoFile.FullName, FileMode.Open, FileAccess.Read))
                    {
                        // Image.FromStream needs its stream to stay open, so a Bitmap copy is kept
                        // and the stream and source image are disposed; a read failure is logged
                        // and the report prints without a logo.
                        using (var i = Image.FromStream(fs))
                            picBoxLogo.Image = new Bitmap(i);
                    }
                }
            }
            catch (Exception x)
            {
                MLogger.WriteError("ResultsPrintPreviewHeaderXtraReport.OnBeforePrint", x, true);
            }
        }

        private void UpdateGridControl(List<Control> cntrls)
        {
            // The first container sits at the top of its sub-band; each later one is offset by 10.
            float locY = 0;
            foreach (var t in cntrls)
            {
                var c = t as GridControl;
                if (c != null)
                {
                    foreach (GridView view in c.ViewCollection)
                    {
                        var comment = view.Columns.ColumnByFieldName("Comment");
                        var baseView = view as GridView;
                        if (baseView != null && comment != null)
                        {
                            // The column panel width from the current view layout is the base for
                            // the Comment column width.
                            var gridViewInfo = baseView.GetViewInfo() as GridViewInfo;
                            int ColumnPanelWidth = gridViewInfo.ViewRects.ColumnPanelWidth;

                            var sbol = c.DataSource as StructureBaseObjectList;
                            if (sbol != null)
                            {
                                // Each named view checks comments at a different depth: top-level
                                // objects, their single tests, or the base objects inside those
                                // tests.
                                switch (baseView.Name)
                                {
                                    case "gridView1":
                                        comment.Visible = sbol.Any(structureElement => !string.IsNullOrWhiteSpace(((StructureBaseObject)structureElement).Comment));
                                        break;
                                    case "gridView2":
                                        comment.Visible = sbol.Any(x =>
                                            x.SingleTestCollection.Any(seq => !string.IsNullOrWhiteSpace(seq.Comment)));
                                        break;
                                    case "gridView5":
                                        comment.Visible = sbol.Any(x =>
                                            x.SingleTestCollection.Any(seq => seq.BaseObjectList != null && seq.BaseObjectList.Any(bol => !string.IsNullOrWhiteSpace(bol.Comment))));
                                        break;
                                }

                                // With a panel width of 1000, a visible Comment column in
                                // gridView1 gets 1000*35/100 = 350; every other case gets 600. The
                                // width is set even when the column is hidden.
                                comment.Width = ColumnPanelWidth * (baseView.Name == "gridView1" && comment.Visible ? 35 : 60) / 100;
                            }
                            else if (c.DataSource is BindingList<IBaseObject> sbol1)
                            {
                                comment.Visible = sbol1.Any(item => !string.IsNullOrWhiteSpace(item.Comment));
                                // Flat lists of base objects give the Comment column 80% of the
                                // panel width.
                                comment.Width = ColumnPanelWidth * 80 / 100;
                            }

                            // Lets rows grow so long comments wrap instead of being cut off.
                            baseView.OptionsView.RowAutoHeight = true;
                        }
                    }
                }

                // AsBricks prints the control's content as report elements; KeepTogether tries to
                // keep each control on one page.
                var cont = new WinControlContainer
                {
                    LocationF = new PointF(0, locY),
                    PrintMode = WinControlPrintMode.AsBricks,
                    KeepTogether = true,
                    WinControl = t,
                };

                var sub = new SubBand { KeepTogether = true, Controls = { cont } };
                Detail.SubBands.Add(sub);
                locY = 10;
            }
        }

        /// <summary>
        /// Missing or non-string Operator and Location entries leave the labels unchanged; strings
        /// have carriage returns removed and are split on newlines into label lines. The date is
        /// today's, in the current culture's short format.
        /// </summary>
        public void FillParameters(Dictionary<string, object> ps)
        {
            if (ps.ContainsKey("Operator") && ps["Operator"] is string)
                txtField2.Lines = MXElement.RemoveCarriageReturn(ps["Operator"] as string).Split('\n');

            if (ps.ContainsKey("Location") && ps["Location"] is string)
                txtField1.Lines = MXElement.RemoveCarriageReturn(ps["Location"] as string).Split('\n');


            lblCreatedDate.Text = Resources.CreatedDate + ": " + DateTime.Today.ToString("d", CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Each serial yields four labels: model at the left, users 18 below and 20 to the right,
        /// serial at x=300 and calibration date at x=500.
        /// </summary>
        private void ReportHeader_BeforePrint(object sender, PrintEventArgs e)
        {
            var band = (ReportHeaderBand)sender;
            int xDateLocation = 300;
            int xCalibDateLocation = 500;
            // Pairs with the same serial form one block, with model, name and calibration date
            // taken from the group's first instrument.
            var names = _instruments.GroupBy(x => x.Item2.Serial);
            int locY = startPoint.Y;
            foreach (var group in names)
            {
                var modelL = new XRLabel
                {
                    AutoWidth = true,
                    Width = 200,
                    LocationF = new PointF(startPoint.X, locY),
                    HeightF = 18,
                    Text = Resources.Model + ": " + group.First().Item2.Name + " " + group.First().Item2.MIName
                };
                band.Controls.Add(modelL);

                string userstr = "";
                // Each user name appears once, joined with ", ", for example "A, B".
                foreach (var d in group.DistinctBy(y => y.Item1.Name))
                {
                    if (!string.IsNullOrEmpty(userstr))
                        userstr += ", ";
                    userstr += d.Item1.Name;
                }

                var userL = new XRLabel
                {
                    AutoWidth = false,
                    Width = 600,
                    WordWrap = true,
                    LocationF = new PointF(startPoint.X + 20, locY + 18),
                    HeightF = 18,
                    Text = Resources.User + ": " + userstr
                };
                // The model label is widened to 600 after creation.
                modelL.Width = 600;
                band.Controls.Add(userL);

                var serialL = new XRLabel
                {
                    AutoWidth = true,
                    Width = 300,
                    LocationF = new PointF(xDateLocation, locY),
                    HeightF = 18,
                    Text = Resources.SerialNumber + ": " + group.First().Item2.Serial
                };
                band.Controls.Add(serialL);

                // A missing calibration date prints the label with an empty value.
                var date = "";
                if (group.First().Item2.CalibrationDate != null)
                    date = group.First().Item2.CalibrationDate.Value.ToString("d", CultureInfo.CurrentCulture);
                var calibL = new XRLabel
                {
                    AutoWidth = true,
                    Width = 300,
                    LocationF = new PointF(xCalibDateLocation, locY),
                    HeightF = 18,
                    Text = Resources.CalibrationDate + ": " + date

                };
                band.Controls.Add(calibL);
                // The next block starts 5 below the user label; from Y 280 the user label spans
                // 298 to 316, so the next block starts at 321.
                locY = userL.Bottom + 5;
            }

        }

        /// <summary>
        /// Undoes the Comment column visibility set during printing, but only for the first control
        /// and only when it is a grid.
        /// </summary>
        private void ResultsPrintPreviewHeaderXtraReport_AfterPrint(object sender, EventArgs e)
        {
            var c = controls.First() as GridControl;
            if (c != null)
                c.ViewCollection.ForEach(view =>
                {
                    var comment = ((GridView)view).Columns.ColumnByFieldName("Comment");
                    if (comment != null)
                        comment.Visible = false;
                });
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: localized resources set sizes and text, the header and after-print
        /// handlers are wired here, and the report binds to Instrument through bindingSource1.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            var resources = new ComponentResourceManager(typeof(ResultsPrintPreviewHeaderXtraReport));
            this.Detail = new DetailBand();
            this.TopMargin = new TopMarginBand();
            this.xrLabel4 = new XRLabel();
            this.BottomMargin = new BottomMarginBand();
            this.ReportHeader = new ReportHeaderBand();
            this.picBoxLogo = new XRPictureBox();
            this.txtField2 = new XRLabel();
            this.txtField1 = new XRLabel();
            this.xrLine1 = new XRLine();
            this.PageFooter = new PageFooterBand();
            this.xrLabel2 = new XRLabel();
            this.lblCreatedDate = new XRLabel();
            this.xrPageInfo1 = new XRPageInfo();
            this.bindingSource1 = new BindingSource(this.components);
            ((ISupportInitialize)(this.bindingSource1)).BeginInit();
            ((ISupportInitialize)(this)).BeginInit();
            // 
            // Detail
            // 
            resources.ApplyResources(this.Detail, "Detail");
            this.Detail.Name = "Detail";
            this.Detail.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // TopMargin
            // 
            resources.ApplyResources(this.TopMargin, "TopMargin");
            this.TopMargin.Name = "TopMargin";
            this.TopMargin.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // xrLabel4
            // 
            this.xrLabel4.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            resources.ApplyResources(this.xrLabel4, "xrLabel4");
            this.xrLabel4.Name = "xrLabel4";
            this.xrLabel4.StylePriority.UseFont = false;
            // 
            // BottomMargin
            // 
            resources.ApplyResources(this.BottomMargin, "BottomMargin");
            this.BottomMargin.Name = "BottomMargin";
            this.BottomMargin.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // ReportHeader
            // 
            this.ReportHeader.Controls.AddRange(new XRControl[] {
            this.picBoxLogo,
            this.txtField2,
            this.txtField1,
            this.xrLine1,
            this.xrLabel4});
            resources.ApplyResources(this.ReportHeader, "ReportHeader");
            this.ReportHeader.Name = "ReportHeader";
            this.ReportHeader.BeforePrint += ReportHeader_BeforePrint;
            // 
            // picBoxLogo
            // 
            resources.ApplyResources(this.picBoxLogo, "picBoxLogo");
            this.picBoxLogo.Name = "picBoxLogo";
            this.picBoxLogo.Sizing = ImageSizeMode.ZoomImage;
            // 
            // txtField2
            // 
            this.txtField2.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            resources.ApplyResources(this.txtField2, "txtField2");
            this.txtField2.Multiline = true;
            this.txtField2.Name = "txtField2";
            // 
            // txtField1
            // 
            this.txtField1.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            resources.ApplyResources(this.txtField1, "txtField1");
            this.txtField1.Multiline = true;
            this.txtField1.Name = "txtField1";
            // 
            // xrLine1
            // 
            this.xrLine1.BorderWidth = 0;
            this.xrLine1.LineWidth = 2F;
            resources.ApplyResources(this.xrLine1, "xrLine1");
            this.xrLine1.Name = "xrLine1";
            this.xrLine1.StylePriority.UseBorderWidth = false;
            // 
            // PageFooter
            // 
            this.PageFooter.Controls.AddRange(new XRControl[] {
			this.xrLabel2,
            this.lblCreatedDate,
            this.xrPageInfo1});
            resources.ApplyResources(this.PageFooter, "PageFooter");
            this.PageFooter.Name = "PageFooter";
            // 
            // xrLabel2
            // 
            this.xrLabel2.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            resources.ApplyResources(this.xrLabel2, "xrLabel2");
            this.xrLabel2.Name = "xrLabel2";
            // 
            // lblCreatedDate
            // 
            this.lblCreatedDate.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            resources.ApplyResources(this.lblCreatedDate, "lblCreatedDate");
            this.lblCreatedDate.Name = "lblCreatedDate";
            // 
            // xrPageInfo1
            // 
            this.xrPageInfo1.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            resources.ApplyResources(this.xrPageInfo1, "xrPageInfo1");
            this.xrPageInfo1.Name = "xrPageInfo1";
            this.xrPageInfo1.StylePriority.UseTextAlignment = false;
            // 
            // bindingSource1
            // 
            this.bindingSource1.DataSource = typeof(Manager.Database.GUIDataHelper.Instrument);
            // 
            // ResultsPrintPreviewHeaderXtraReport
            // 
            this.Bands.AddRange(new Band[] {
            this.Detail,
            this.TopMargin,
            this.BottomMargin,
            this.ReportHeader,
            this.PageFooter});
            resources.ApplyResources(this, "$this");
            this.DataSource = this.bindingSource1;
            this.Version = "20.2";
            this.AfterPrint += ResultsPrintPreviewHeaderXtraReport_AfterPrint;
            ((ISupportInitialize)(this.bindingSource1)).EndInit();
            ((ISupportInitialize)(this)).EndInit();
        }

        private IContainer components;
        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private XRLabel xrLabel4;
        private ReportHeaderBand ReportHeader;
        private XRLine xrLine1;
        private XRLabel txtField1;
        private XRLabel txtField2;
        private PageFooterBand PageFooter;
        private XRPageInfo xrPageInfo1;
        private BindingSource bindingSource1;
        private XRPictureBox picBoxLogo;
        private XRLabel xrLabel2;
        private XRLabel lblCreatedDate;
    }
}
