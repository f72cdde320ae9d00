/*
 * Shows one certificate page as a DevExpress user control and renders it into a PDF.
 * FillAndModifyPageControls sets the background from the project's image file for PageStreamNumber
 * and then fills the child controls. InitializePdfPage picks a template PDF, using the project
 * file first and an embedded resource otherwise. It derives scale factors from that template,
 * fills wizard default values, and only then passes the template's first page to
 * CreateAndFillPdfPages, which draws the controls' texts. Edits in editors and rich edits are
 * recorded as undoable actions in the page's UserActionManager, and rtfTextsBeforeChange carries
 * each rich edit's last known text between changes.
 */
namespace Reports;

using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid;
using Manager;
using Manager.Database.GUIDataHelper;
using Manager.Util.UndoRedo;
using Manager.Util;
using PdfSharp.Drawing;
using PdfSharp.Pdf.IO;
using PdfSharp.Pdf;
using PdfSharp;
using Reports.Helper;
using Reports.Interfaces;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

public class CertificatePage : XtraUserControl, ICertificatePage, IUserActionManageble
{
    private IContainer components;

    public event EventHandler<Manager.Util.EventArgs<Boolean>> PageVisibleChanged;
    private void OnPageVisibleChanged(Manager.Util.EventArgs<bool> e)
    {
        // With no subscribers the event is skipped, so setting PageVisible never fails for lack of
        // a handler.
        if (PageVisibleChanged != null)
        {
            PageVisibleChanged(this, e);
        }
    }
    private bool _PageVisible = true;
    public string PdfPageFilePath { get; set; }

    public string PageCaption { get; set; }

    public ReportPageInfo ReportPageInfo { get; set; }

    public int StartIndex { get; set; }

    public int PageNumber { get; set; }

    public int PageNumber_OverAll { get; set; }

    public Stream pageStreamPdf { get; set; }

    public string PageStreamNumber { get; set; }

    /// <summary>
    /// Both change handlers below hand their actions to this one manager, so undo and redo span all
    /// editors on the page.
    /// </summary>
    private UserActionManager userActionManager = new UserActionManager(2048);

    // The text each rich edit holds since its last recorded change, which an undo of its next change
    // puts back.
    internal readonly Dictionary<Control, string> rtfTextsBeforeChange = new Dictionary<Control, string>();
    public bool PageVisible
    {
        get
        {
            return _PageVisible;
        }
        set
        {
            // The event is raised on every set, even when the new value equals the old one.
            _PageVisible = value;
            OnPageVisibleChanged(new Manager.Util.EventArgs<Boolean>(_PageVisible));
        }
    }

    public CertificatePage()
    {
        InitializeComponent();
    }

    public virtual CertificatePage FillTable(int tableId, List<Control> controls)
    {
        throw new NotImplementedException();
    }

    public virtual void CreateAndFillNewTable()
    {
        throw new NotImplementedException();
    }

    public virtual CertificatePage CreateAndFillNewTable(int tableId)
    {
        throw new NotImplementedException();
    }


    #region Interface ICertificatePage implementation

    public virtual void FillAndModifyPageControls()
    {
        var fileStream = ReportPageInfo.IReport.CResultEntity.GetProjectFile(PageStreamNumber, Ml2Rep.FileType.Image)?.Content;
        // A page with no image of its own in the variation is shown without a background.
        if (fileStream != null)
        {
            var img = System.Drawing.Image.FromStream(fileStream);
            // Rewinds the stream after the image has been decoded, so a later read of this stream
            // starts at its beginning.
            fileStream.Position = 0;

            // Rotates a portrait image shown on a landscape page. For example, a control of 1124
            // by 796 with a 2480 by 3508 image gets the image turned 90 degrees, so the stretch
            // layout does not squeeze it.
            if (Width > Height && img.Width < img.Height)
            {
                img.RotateFlip(RotateFlipType.Rotate90FlipNone);
            }

            BackgroundImage = img;
        }

        ReportUtils.FillAndModifyPageControls(this, ReportPageInfo);
    }


    public void FillAndModifyWizardDataWithDefaultValues()
    {
        // Runs only when WizardData exists and its flag is false; a null WizardData makes the
        // nullable comparison false, so no defaults are filled.
        if (ReportPageInfo.WizardObject.WizardData?.AlreadProcessedDefaultValues == false)
        {
            using (ReportUtilsModifier reportUtilsModifier = new ReportUtilsModifier(this, this.ReportPageInfo.WizardObject, this.ReportPageInfo.IReport))
            {
                reportUtilsModifier.FillWizardDataWithDefaultValues();
            }
        }
    }

    public virtual void InitializePdfPage(PdfdocumentInfo pdfInfoDoc)
    {
        System.IO.Stream stream = null;
        // The template comes from the project file for PageStreamNumber; the embedded resource is
        // used when there is no number or no such file.
        if (PageStreamNumber != null)
        {
            stream = ReportPageInfo.IReport.CResultEntity.GetProjectFile(PageStreamNumber, Ml2Rep.FileType.Pdf)?.Content;
        }
        if (stream == null)
        {
            stream = GetPdfFromResource();
        }

        PdfSharp.Pdf.PdfPage referencedPage = null;
        try
        {
            // Import mode lets the first page be added to another document; the source document
            // stays open until the page has been added below.
            PdfSharp.Pdf.PdfDocument originalDocument = PdfSharp.Pdf.IO.PdfReader.Open(stream, PdfDocumentOpenMode.Import);
            referencedPage = originalDocument.Pages[0];
            // Rewinds the stream and drops the local reference once the first page has been taken.
            stream.Position = 0;
            stream = null;
        }
        catch (Exception ex)
        {
            // If opening fails or the document has no pages, a blank page is used instead; any
            // page that is used is set to A4, and rendering goes on after the error is logged.
            if (referencedPage == null)
            {
                referencedPage = new PdfSharp.Pdf.PdfPage();
            }
            referencedPage.Size = PdfSharp.PageSize.A4;
            MLogger.WriteError(ex.Message, true);
        }

        bool flipCertificatePage = false;

        // For a portrait template on a landscape control, PdfSharp's Landscape orientation swaps
        // the page's reported Width and Height, so the ratios below pair like sides. The
        // orientation is set back to Portrait once they are computed.
        if (Width > Height && referencedPage.Height > referencedPage.Width)
        {
            referencedPage.Orientation = PdfSharp.PageOrientation.Landscape;
            flipCertificatePage = true;
        }

        // Ratios of PDF points to control pixels, used later when the texts are placed. With an A4
        // page of 595 by 842 points on a 796 by 1124 control, CorrX is about 0.747 and CorrY about
        // 0.749.
        pdfInfoDoc.PrintSettings.CorrY = referencedPage.Height / Height;
        pdfInfoDoc.PrintSettings.CorrX = referencedPage.Width / Width;

        if (flipCertificatePage)
        {
            referencedPage.Orientation = PdfSharp.PageOrientation.Portrait;
        }

        // Defaults must be in the wizard data before the texts are generated, or the PDF would
        // show the fields without them.
        FillAndModifyWizardDataWithDefaultValues();

        CreateAndFillPdfPages(referencedPage, pdfInfoDoc, pdfInfoDoc.PrintSettings);

        // The template page is closed only after CreateAndFillPdfPages has added it to the target
        // document.
        referencedPage.Close();
    }

    public virtual void CreateAndFillPdfPages(PdfSharp.Pdf.PdfPage referencedPage, PdfdocumentInfo pdfInfoDoc, PdfPrintSettings prSettings)
    {
        // Draws on the page that AddPage returns for this page; the graphics and the helper are
        // disposed when the texts are done.
        using (PdfSharp.Drawing.XGraphics gfxCerticate = PdfSharp.Drawing.XGraphics.FromPdfPage(pdfInfoDoc.AddPage(referencedPage, this)))
        {
            using (var creatorHelper = new PdfCreatorHelper(this.ReportPageInfo, this))
            {
                creatorHelper.generatePDFTexts(this.Controls, gfxCerticate, prSettings, this.StartIndex);
            }
        }
    }

    /// <summary>
    /// The base page never continues onto further pages.
    /// </summary>
    public virtual bool CalculateContinuousPage()
    {
        return false;
    }

    public virtual bool CalculateContinuousPage(int i)
    {
        return false;
    }

    public virtual System.IO.Stream GetPdfFromResource()
    {
        Assembly assembly = Assembly.GetAssembly(GetType());
        System.IO.Stream stream = null;

        // Matches the first resource whose name ends in ".PDF." followed by PdfPageFilePath, so
        // the namespace prefix of the resource name does not matter.
        var resourceName = assembly.GetManifestResourceNames()
          .FirstOrDefault(x => x.EndsWith(@".PDF." + PdfPageFilePath));


        stream = assembly.GetManifestResourceStream(resourceName);

        if (stream == null)
        {
            throw new Exception($"Could not locate embedded resource '{this.PdfPageFilePath}' in assembly '{assembly.GetName().Name}'");
        }

        return stream;
    }

    #endregion

    public virtual void AcceptChanges()
    {
    }

    public UserActionManager UserActionManager
    {
        get { return userActionManager; }
    }

    public void OnEditValueChanging(object sender, ChangingEventArgs e)
    {
        BaseEdit baseEdit = sender as BaseEdit;
        if (baseEdit == null)
        {
            return;
        }
        // When the editor is a grid's in-place editor, the focused row and column are saved now so
        // that undo or redo can reopen an editor on the same cell and use gridView.ActiveEditor.
        GridControl gridControl = baseEdit.Parent as GridControl;
        DevExpress.XtraGrid.Views.Grid.GridView gridView = null;
        int focusedRowHandle = 0;
        DevExpress.XtraGrid.Columns.GridColumn focusedColumn = null;
        if (gridControl != null)
        {
            gridView = gridControl.MainView as DevExpress.XtraGrid.Views.Grid.GridView;
            if (gridView != null)
            {
                focusedRowHandle = gridView.FocusedRowHandle;
                focusedColumn = gridView.FocusedColumn;
            }
        }
        // The same delegate serves both undo and redo and only receives the value to set. The
        // handler is unsubscribed while setting, so replaying a value is not recorded again as a
        // new action.
        Func<object, bool> actDo = (value) =>
        {
            if (gridView != null)
            {
                gridView.FocusedColumn = focusedColumn;
                gridView.FocusedRowHandle = focusedRowHandle;
                gridView.ShowEditor();
                baseEdit = gridView.ActiveEditor;
            }

            baseEdit.EditValueChanging -= OnEditValueChanging;
            baseEdit.Focus();
            baseEdit.EditValue = value;
            // DoValidate commits the value that was set, as if the user had finished the edit.
            baseEdit.DoValidate();

            // テキストボックスの場合、カーソルを右端に移動
            if (baseEdit is TextEdit textEdit)
            {
                textEdit.SelectionStart = textEdit.Text.Length;
                textEdit.SelectionLength = 0;
                textEdit.ScrollToCaret();
            }

            baseEdit.EditValueChanging += OnEditValueChanging;

            return true;
        };

        // The new and old values of this change become the redo and undo values.
        IUserAction userAction = new CompletedUserActionWithSavedValues<object>(value: e.NewValue,
                                                                                savedValueBeforeChange: e.OldValue,
                                                                                actDo: actDo,
                                                                                actUndo: actDo);
        UserActionManager.Do(userAction);

    }

    public void OnRtfTextChanged(object sender, EventArgs e)
    {
        DevExpress.XtraRichEdit.RichEditControl richEdit = sender as DevExpress.XtraRichEdit.RichEditControl;
        if (richEdit == null)
        {
            return;
        }
        // Besides setting the text, this updates the stored before-change text, so the next
        // recorded change undoes back to the replayed text.
        Func<object, bool> actDo = (value) =>
        {
            richEdit.RtfTextChanged -= OnRtfTextChanged;
            richEdit.Focus();
            richEdit.Text = value.ToString();
            rtfTextsBeforeChange[richEdit] = richEdit.Text;
            richEdit.RtfTextChanged += OnRtfTextChanged;

            return true;
        };

        // RtfTextChanged fires after the change, so the earlier text comes from the dictionary. On
        // a rich edit's first change there is no entry and textBeforeChange stays null.
        string textBeforeChange;
        rtfTextsBeforeChange.TryGetValue(richEdit, out textBeforeChange);
        rtfTextsBeforeChange[richEdit] = richEdit.Text;
        IUserAction userAction = new CompletedUserActionWithSavedValues<object>(value: DatasourceHelper.ValueToString(richEdit.Text, null),
                                                                                savedValueBeforeChange: DatasourceHelper.ValueToString(textBeforeChange, null),
                                                                                actDo: actDo,
                                                                                actUndo: actDo);
        this.UserActionManager.Do(userAction);
    }

    protected override void OnPaintBackground(PaintEventArgs e)
    {
        base.OnPaintBackground(e);

        // Erstelle eine halbtransparente Farbfüllung
        if (!this.Enabled)
        {
            // Only a disabled page gets dimmed: black at alpha 70 of 255, about 27 percent, over
            // the repainted clip area.
            using (SolidBrush brush = new SolidBrush(Color.FromArgb(70, 0, 0, 0))) // Transparentes Schwarz
            {
                e.Graphics.FillRectangle(brush, e.ClipRectangle);
            }
        }
    }

    public void ClosePage()
    {
        // Calling ClosePage twice does no harm, since the stream is closed only while it is still
        // set.
        pageStreamPdf?.Close();
        pageStreamPdf = null;
        this.BackgroundImage = null;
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
    /// The default 796 by 1124 size is portrait, so the landscape rotation checks above apply only
    /// when the page is resized wider than tall.
    /// </summary>
    private void InitializeComponent()
    {
        this.SuspendLayout();
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
        this.DoubleBuffered = true;
        this.Name = "CertificatePage";
        this.Size = new System.Drawing.Size(796, 1124);
        this.ResumeLayout(false);
    }


}
