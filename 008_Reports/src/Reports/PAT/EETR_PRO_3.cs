/*
 * Defines one A4 portrait report page: a fixed form with header combo boxes, two logos, a
 * signature image and a banded grid inside a table panel. The constructors build the controls,
 * point the page at its PDF file and stream number, and can attach a ReportPageInfo whose wizard
 * object name becomes the page text. Dispose releases the signature picture and its image before
 * the designer components and the base page. The grid's row-height handler catches and logs any
 * exception.
 */
using System;
using System.Drawing;
using System.IO;
using DevExpress.XtraEditors;
using Manager.Util;
using Reports.Helper;
using DevExpress.XtraGrid.Columns;
using DevExpress.Utils;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace Reports.PAT
{
    /// <summary>
    /// Summary description for EETR_PRO_3.
    /// </summary>
    public partial class EETR_PRO_3 : Reports.PageA4Portrait
    {
        #region Beginn Designer / @Design

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxEdit0;
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxEdit1;
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxEdit2;
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxEdit3;
        /// <summary>
        /// Logo picture in the header, next to the fixed logo; it cannot take focus and shows no
        /// context menu.
        /// </summary>
        private DevExpress.XtraEditors.PictureEdit _pictLogo;
        private DevExpress.XtraEditors.PictureEdit _fixedLogo_ECheck;
        /// <summary>
        /// Holds both the hidden row template panel and the grid.
        /// </summary>
        private DevExpress.XtraEditors.PanelControl t_tablePanel;
        private DevExpress.XtraGrid.GridControl gridControl3;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEdit;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryItemComboBox;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit1;
        /// <summary>
        /// Has three bands and no column headers. Scrolling, sorting, filtering, grouping, column
        /// moving and adding or deleting rows are all switched off. Rows start at 50 pixels high.
        /// </summary>
        private DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView advBandedGridView3;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn Icon;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn Path;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn Number;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn Picture;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn Description;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn Correction;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn Blanck;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn DateLabel;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn Date;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn SignatureLabel;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn Signature;
        /// <summary>
        /// Starts hidden. Its three sub-panels sit side by side in the same left-to-right order as
        /// the grid's three bands.
        /// </summary>
        private DevExpress.XtraEditors.PanelControl _rowPanel;
        private DevExpress.XtraEditors.PanelControl pnc_Correction;
        private DevExpress.XtraEditors.LabelControl lbl_Signature;
        private DevExpress.XtraEditors.LabelControl lbl_Date;
        private DevExpress.XtraRichEdit.RichEditControl re_Correction;
        private DevExpress.XtraEditors.PanelControl pnc_PictureDescription;
        private DevExpress.XtraRichEdit.RichEditControl re_Description;
        private DevExpress.XtraEditors.PictureEdit pe_Picture;
        private DevExpress.XtraEditors.PanelControl pnc_IconID;
        private Manager.WindowsComponents.MemoEditMWheel me_No;
        private DevExpress.XtraEditors.PictureEdit pe_Icon;
        private DevExpress.XtraEditors.ComboBoxEdit cbe_Date;
        private DevExpress.XtraEditors.ComboBoxEdit cbe_Empty;
        private DevExpress.XtraEditors.ComboBoxEdit cbe_Path;
        private DevExpress.XtraEditors.ComboBoxEdit cbe_Signature;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand2;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand3;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand4;
        /// <summary>
        /// Disposed explicitly in Dispose, together with its Image.
        /// </summary>
        private Reports.CustomControls.SignaturePictureEdit _pictSignature;
        /// <summary>
        /// Starts hidden, on a light yellow background with the text "&lt;Signature Inserted&gt;".
        /// </summary>
        private Reports.CustomControls.SignaturePlaceholder signaturePlaceholder1;

        #endregion Ende Designer / @Design

        public EETR_PRO_3()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // Set after InitializeComponent, so these values are in place before any caller uses
            // the page.
            this.PdfPageFilePath = "PAT_DEU_2.pdf";
            this.PageStreamNumber = "3";
        }

        /// <summary>
        /// Initializes a new instance of <see cref="EETR_PRO_3"/> class using ReportPageInfo.
        /// </summary>
        /// <param name="info">An instance of ReportPageInfo class.</param>
        public EETR_PRO_3(ReportPageInfo info) : this()
        {
            // info must not be null, because info.WizardObject is read on the next line.
            ReportPageInfo = info;
            Text = info.WizardObject.Name;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Runs outside the disposing check, so it also runs when Dispose(false) is called. The
            // image is released before its control. The null-conditional calls skip a missing
            // control or image.
            _pictSignature?.Image?.Dispose();
            _pictSignature?.Dispose();
            if (disposing)
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            // Called last, so the base page is disposed only after this page's own controls.
            base.Dispose(disposing);
        }
        /// <summary>
        /// Wired to advBandedGridView3.CalcRowHeight in InitializeComponent.
        /// </summary>
        private void advBandedGridView3_CalcRowHeight(object sender, RowHeightEventArgs e)
        {
            try
            {
                e.RowHeight = e.RowHeight;
            }
            catch (Exception ex)
            {
                // Errors are logged here rather than rethrown, so a failure while measuring a row
                // does not stop the grid from drawing.
                MLogger.WriteError("Error on calculate row height", ex, true);
            }
        }
        #region Beginn Methoden / @Methods

        #endregion Ende Methoden / @Methods
    }
}
