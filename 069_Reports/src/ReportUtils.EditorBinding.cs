/*
 * Moves stored wizard values between report form editors and their StoredData objects, and builds
 * grid columns modelled on template controls. setEditValue writes a StoredData value into a
 * control in the form that control's editor type needs. It then subscribes a handler that copies
 * later edits back into that same StoredData object: Leave for most editors, EditValueChanged for
 * picture editors. UpdateColumn copies a template control's Tag name, tab order, size, font and
 * alignment onto a GridColumn. It then registers a new repository item of the matching kind on the
 * grid. Both methods choose their branch by comparing the control's ToString() with full type
 * names, so a control whose ToString() matches no case gets only the default treatment.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraRichEdit;
using InterLayer.Common.CommonSimpleNodes;
using InterLayer.Core;
using InterLayer.Wizard.WizardParameters;
using Manager.AppUtility;
using Manager.Util;
using Manager.WindowsComponents;
using Reports.Interfaces;
using ResourceDealer;
using Properties = ResourceDealer.Properties;
using System;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Globalization;
using System.Linq;
using WData;
using WData.Interfaces;
using C = Manager.AppUtility.Constants;

namespace Reports
{
    public static partial class ReportUtils
    {
        /// <summary>
        /// Binds dataValue to control c in both directions; the handlers capture dataValue, so
        /// later edits go into that same instance. Any exception inside the try block is caught and
        /// ignored, so a failing conversion or cast stops binding partway without reaching the
        /// caller.
        /// </summary>
        public static Manager.Util.StoredValue setEditValue(IWizardObject wizardObject, StoredData dataValue, System.Windows.Forms.Control c, WizardParameter wParameter)
        {
            // A null StoredData returns before any handler is attached, leaving the control
            // unbound.
            if (dataValue == null)
                return null;

            StoredValue value2 = null;
            try
            {
                #region TEST EDIT TYPE AND SET EDIT VALUE RESPECTIVELY
                // Rich text controls receive the stored text as RTF markup, and only when it is
                // non-null.
                if (c is RichEditControl)
                {
                    if (dataValue != null && dataValue.Value != null)
                        (c as RichEditControl).RtfText = dataValue.Value;
                    leaveRtfTextEventHandler = new EventHandler(delegate
                    {
                    });
                    (c as RichEditControl).Leave += leaveRtfTextEventHandler;
                }
                if (c is BaseEdit)
                {
                    // Values flagged IsModified are highlighted by painting the editor's
                    // background yellow.
                    if (dataValue.IsModified)
                        c.BackColor = Color.Yellow;
                    switch (c.ToString())
                    {
                        // The text editor shows the value converted through DataConverter for this
                        // parameter; dataValue itself is not changed here.
                        case "DevExpress.XtraEditors.TextEdit":
                            (c as TextEdit).EditValue = DataConverter.ConvertStoredValue(wParameter, dataValue.Value);
                            break;

                        // CR and LF are each replaced by a space before conversion, so "a\r\nb"
                        // becomes "a  b" with two spaces. The converted text is stored back into
                        // dataValue.Value before display, so the flattened form persists even if
                        // the user never edits the field.
                        case "Reports.CustomControls.NewLocationToPdfTextEdit":
                        case "DevExpress.XtraEditors.ComboBoxEdit":
                        case "Reports.CustomControls.NoUnitComboBoxEdit":
                            dataValue.Value = (DataConverter.ConvertStoredValue(wParameter, dataValue.Value?.Replace("\r"," ")?.Replace("\n"," "))?.ToString());
                            (c as ComboBoxEdit).EditValue = dataValue.Value;
                            break;

                        // A null value leaves the memo editor untouched; otherwise the text goes
                        // through MXElement.AddCarriageReturnNearLF before display.
                        case "DevExpress.XtraEditors.MemoEdit":
                        case "Manager.WindowsComponents.MemoEditMWheel":
                            if (dataValue == null || dataValue.Value == null)
                                break;
                            (c as MemoEdit).EditValue = MXElement.AddCarriageReturnNearLF(dataValue.Value.ToString());
                            break;

                        // An empty or unparsable value leaves the date editor as it was. The Leave
                        // handler below writes dates back with MDateTime.GetSolrerelFormat, so
                        // this parse reads the same format it writes.
                        case "DevExpress.XtraEditors.DateEdit":
                            if (string.IsNullOrEmpty(dataValue.Value) || !MDateTime.TryParseSOLRERELDateTime(dataValue.Value, out DateTime date))
                                break;
                            (c as DateEdit).EditValue = date;
                            break;

                        // A null value leaves the box as it was. Any other text except the exact,
                        // case-sensitive "False" checks it. This branch only ever checks the box
                        // and never unchecks it.
                        case "DevExpress.XtraEditors.CheckEdit":
                            if (dataValue.Value == null)
                                break;
                            if (dataValue.Value != false.ToString())
                                (c as CheckEdit).Checked = true;
                            break;

                        // The raw stored text is handed to the rotated text control without
                        // conversion.
                        case "Reports.RotatedTextEdit":
                            (c as RotatedTextEdit).NewText = dataValue.Value;
                            break;

                        case "DevExpress.XtraEditors.PictureEdit":
                        case "Reports.CustomControls.SignaturePictureEdit":
                            // Looks up the GUI setting tied to the repair-report logo. It is used
                            // only when the parameter is named Fixed_Logo.
                            var Fixed_Logo = wizardObject.WizardData.WizardGuiSettings.FirstOrDefault(p => p.Dependency == "SW Logo for repair report");
                            // The fixed logo is decoded from the C.Fixed_Logo_Base64 constant only
                            // when the setting exists and its Value converts to true. Otherwise
                            // the image is cleared. A Value that Convert.ToBoolean cannot parse
                            // throws, and the outer catch absorbs it.
                            if (wParameter?.Name == "Fixed_Logo")
                            {
                                if (Fixed_Logo != null && Convert.ToBoolean(Fixed_Logo.Value))
                                    (c as PictureEdit).Image = MImage.Base64ToImage(C.Fixed_Logo_Base64);
                                else
                                    (c as PictureEdit).Image = null;
                            }
                            else
                            {
                                // Other picture editors keep their current image when the stored
                                // Base64 text is null or empty. Otherwise they show the decoded
                                // image after CropResizeMakeTransparent and become visible.
                                if (dataValue == null || String.IsNullOrEmpty(dataValue.Value))
                                    break;
                                MImage.Base64ToImage(dataValue.Value);
                                (c as PictureEdit).Image = CropResizeMakeTransparent(MImage.Base64ToImage(dataValue.Value), 800, 300, 200);
                                (c as PictureEdit).Visible = true;
                            }
                            break;

                        // Generic editors are overwritten only when they already hold a non-null
                        // EditValue and the stored text is non-empty. An editor whose EditValue is
                        // null stays empty.
                        default:
                            if ((c as BaseEdit).EditValue != null && !String.IsNullOrEmpty(dataValue.Value))
                                (c as BaseEdit).EditValue = dataValue.Value;
                            break;
                    }
                    // Picture editors write back as Base64 on EditValueChanged. All other editors
                    // write back on Leave, storing EditValue as its text form: a DateTime in the
                    // project's date format (which the DateEdit branch reads back), anything else,
                    // such as a bool, via ToString().
                    if (c.ToString() != "DevExpress.XtraEditors.PictureEdit" && c.ToString() != "Reports.CustomControls.SignaturePictureEdit")
                    {
                        // Each call replaces the shared static field leaveBaseEditEventHandler, so
                        // it refers only to the latest handler. Every handler subscribed earlier
                        // stays attached to its own control.
                        leaveBaseEditEventHandler = new EventHandler(delegate
                        {
                            // On Leave, a DateTime is stored in the SOLREREL format that the
                            // DateEdit branch parses. Any other value is stored through
                            // ToString(), and a null EditValue stores null.
                            dataValue.Value = (c as BaseEdit).EditValue is DateTime editDate ? MDateTime.GetSolrerelFormat(editDate) : (c as BaseEdit).EditValue?.ToString();
                        });
                        (c as BaseEdit).Leave += leaveBaseEditEventHandler;
                    }
                    else if (c.ToString() == "DevExpress.XtraEditors.PictureEdit" || c.ToString() == "Reports.CustomControls.SignaturePictureEdit")
                    {
                        (c as PictureEdit).EditValueChanged += delegate
                        {
                            // A cleared picture stores null; any other image is stored as
                            // Base64-encoded PNG, which the branch above decodes on the next load.
                            dataValue.Value = (c as PictureEdit).Image == null ? null : MImage.ImageToBase64((c as PictureEdit).Image, System.Drawing.Imaging.ImageFormat.Png);
                        };
                    }
                }
                #endregion
            }
            catch
            { }
            return value2;
        }

        #region QualificationPage

        #region Columns
        /// <summary>
        /// Configures newColumn to mirror template control and attaches a repository item of the
        /// matching kind to grid. The attribute silences the IDE0060 unused-parameter analyzer
        /// rule. Unlike setEditValue there is no catch here, so a null Tag, a bad number or a
        /// failed cast reaches the caller.
        /// </summary>
        [SuppressMessage("Style", "IDE0060:Nicht verwendete Parameter entfernen", Justification = "<Ausstehend>")]
        public static void UpdateColumn(IReportPlugin iReportPlugin, CertificatePage page, GridColumn newColumn, BaseControl control, GridControl grid, WizardParameter wParameter)
        {
            // Tag must be a non-null, semicolon-separated string. Field 0 becomes the column's
            // name, field name and caption, and field 4, when present, is a row count. For
            // example, "Serial;a;b;c;2" yields FieldName "Serial" and RowCount 2.
            var splitted = control.Tag.ToString().Split(';');
            newColumn.Name = newColumn.FieldName = newColumn.Caption = splitted[0];
            newColumn.Visible = true;
            // The template's TabIndex sets the column order, so templates with equal tab indexes
            // compete for the same position.
            newColumn.VisibleIndex = control.TabIndex;
            newColumn.OptionsColumn.AllowMove = false;

            // Cell text wraps and uses ReportUtils.fontFamilyName with the template's font size
            // and style. The header takes over only the style through FontStyleDelta.
            newColumn.AppearanceCell.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            newColumn.AppearanceCell.FontStyleDelta = control.Font.Style;
            newColumn.AppearanceCell.Options.UseFont = true;
            newColumn.AppearanceCell.Font = new Font(ReportUtils.fontFamilyName, control.Font.Size, control.Font.Style);

            newColumn.AppearanceHeader.FontStyleDelta = control.Font.Style;
            newColumn.AppearanceHeader.Options.UseFont = true;
            // Columns are locked to the template width: FixedWidth and AllowSize=false stop user
            // resizing, and Width and MaxWidth below are both set to control.Width.
            newColumn.OptionsColumn.FixedWidth = true;
            newColumn.OptionsColumn.AllowSize = false;
            // RowCount is applied only to banded columns whose Tag has at least five fields.
            // int.Parse throws if that field is not an integer.
            if (newColumn is DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn && splitted.Length > 4)
            {
                (newColumn as DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn).RowCount = int.Parse(splitted[4]);
                (newColumn as DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn).AutoFillDown = false;
            }
            newColumn.Width = control.Width;
            newColumn.MaxWidth = control.Width;

            // Picks the repository item from the template's ToString(). An unmatched control type
            // leaves the column with its default editor.
            switch (control.ToString())
            {
                // Only this branch stores wParameter on the column's Tag. EditValueChanging is
                // forwarded to the page only when a parameter exists.
                case "DevExpress.XtraEditors.TextEdit":
                    RepositoryItemTextEdit textItem = new RepositoryItemTextEdit();
                    if (wParameter != null)
                        textItem.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(page.OnEditValueChanging);
                    grid.RepositoryItems.Add(textItem);
                    newColumn.ColumnEdit = textItem;
                    newColumn.Tag = wParameter;
                    break;

                case "DevExpress.XtraEditors.ComboBoxEdit":
                case "Reports.CustomControls.NoUnitComboBoxEdit":
                    RepositoryItemComboBox comboItem = new RepositoryItemComboBox();
                    // For Name and Status columns, NullText shows the localized caption with a
                    // colon while the cell is empty.
                    switch (splitted[0])
                    {
                        case nameof(ColumnName.Name):
                            comboItem.NullText = Properties.Resources.Name + ":";
                            break;
                        case nameof(ColumnName.Status):
                            comboItem.NullText = Properties.Resources.Status + ":";
                            break;
                        default:
                            break;
                    }
                    if (wParameter != null)
                    {
                        // Drop-down entries are the parameter's node captions, each passed through
                        // MString.ConvertToSpecialCharacter.
                        foreach (WizardSimpleNode node in wParameter.Values)
                        {
                            comboItem.Items.Add(MString.ConvertToSpecialCharacter(node.Caption));
                        }
                        if (control is ComboBoxEdit)
                            comboItem.Appearance.TextOptions.HAlignment = (control as ComboBoxEdit).Properties.Appearance.TextOptions.HAlignment;
                        // A disabled template makes the column read-only and unfocusable; enabled
                        // templates leave the defaults untouched.
                        if (control.Enabled == false)
                        {
                            comboItem.ReadOnly = !control.Enabled;
                            comboItem.AllowFocused = control.Enabled;
                            newColumn.OptionsColumn.AllowEdit = control.Enabled;
                            newColumn.OptionsColumn.AllowFocus = control.Enabled;
                        }
                        // Hides the first button, so the list opens only through ImmediatePopup
                        // and the click handler when the parameter is a drop-down. The same hide
                        // is repeated after this block so it also applies when wParameter is null.
                        comboItem.Buttons[0].Visible = false;

                        if (wParameter.IsObjectADropDown)
                        {
                            comboItem.ImmediatePopup = true;
                            comboItem.Click += comboBoxEdit_Properties_Click;
                        }

                        // Each call overwrites the static field tryConvertEditValueHandler, while
                        // items created earlier keep their own subscription.
                        tryConvertEditValueHandler = new EventHandler((sender, e) => TryConvertEditValue(sender));
                        comboItem.SelectedIndexChanged += tryConvertEditValueHandler;
                    }
                    // Unlike the text and date branches, combo edits reach
                    // page.OnEditValueChanging even without a parameter.
                    comboItem.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(page.OnEditValueChanging);
                    comboItem.Buttons[0].Visible = false;
                    // Alignment is read from the template as a ComboBoxEdit, so a combo template
                    // that is not a ComboBoxEdit makes the cast yield null and this line throw.
                    newColumn.AppearanceCell.TextOptions.HAlignment = (control as ComboBoxEdit).Properties.Appearance.TextOptions.HAlignment;
                    newColumn.AppearanceCell.TextOptions.VAlignment = (control as ComboBoxEdit).Properties.Appearance.TextOptions.VAlignment;
                    // The parameter is kept on the repository item's Tag here, not on the column.
                    comboItem.Tag = wParameter;
                    grid.RepositoryItems.Add(comboItem);
                    newColumn.ColumnEdit = comboItem;
                    break;

                case "DevExpress.XtraEditors.CheckEdit":
                    RepositoryItemCheckEdit checkItem = new RepositoryItemCheckEdit();
                    grid.RepositoryItems.Add(checkItem);
                    newColumn.ColumnEdit = checkItem;
                    // A null cell value is drawn as unchecked rather than indeterminate.
                    checkItem.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
                    checkItem.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(page.OnEditValueChanging);
                    break;

                // The date editor has its button hidden and shows and edits in the short date
                // pattern "d" under a DateTime mask.
                case "DevExpress.XtraEditors.DateEdit":
                    RepositoryItemDateEdit dateItem = new RepositoryItemDateEdit();
                    dateItem.Buttons[0].Visible = false;
                    dateItem.MaxLength = 100;
                    // With no NullDate and empty NullText, a null cell shows as blank.
                    dateItem.NullDate = null;
                    dateItem.NullText = String.Empty;
                    dateItem.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
                    dateItem.DisplayFormat.FormatString = "d";
                    dateItem.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
                    dateItem.EditFormat.FormatString = "d";
                    dateItem.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTime;
                    dateItem.ShowPopupShadow = true;
                    dateItem.Click += dateEdit_Properties_Click;
                    // FormatEditValue converts a cell value for display and ParseEditValue
                    // converts typed text back. Both are routed through the shared handlers, so
                    // display and parsing stay consistent.
                    dateItem.FormatEditValue += new DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler(Repository_FormatEditValue);
                    dateItem.ParseEditValue += new DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler((sender, e) => Format_Parse_EditValue(e));
                    if (wParameter != null)
                        dateItem.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(page.OnEditValueChanging);
                    grid.RepositoryItems.Add(dateItem);
                    newColumn.ColumnEdit = dateItem;
                    break;

                // Label columns are display-only: the item is read-only and unfocusable, and the
                // column below disallows edit and focus.
                case "DevExpress.XtraEditors.LabelControl":
                    RepositoryItemTextEdit labelItem = new RepositoryItemTextEdit()
                    {
                        ReadOnly = true,
                        AllowFocused = false
                    };
                    // Captions use the report's culture when a plugin with an MlReport is
                    // supplied; otherwise they use the current UI culture.
                    CultureInfo culture = (iReportPlugin != null && iReportPlugin.MlReport != null) ? iReportPlugin.MlReport?.CultureInfo : CultureInfo.CurrentCulture;
                    // NullText is the resource string for the column name, upper-cased and
                    // followed by a colon. It is looked up by key, so a key missing from the
                    // resources returns null and ToUpper throws.
                    switch (splitted[0])
                    {
                        case nameof(ColumnName.Name):
                            labelItem.NullText = Properties.Resources.ResourceManager.GetString("Name", culture).ToUpper() + ":";
                            break;
                        case nameof(ColumnName.Type):
                            labelItem.NullText = Properties.Resources.ResourceManager.GetString("Type", culture).ToUpper() + ":";
                            break;
                        case nameof(ColumnName.TestDate):
                            labelItem.NullText = Properties.Resources.ResourceManager.GetString("Testdate", culture).ToUpper() + ":";
                            break;
                        case nameof(ColumnName.RetestDate):
                            labelItem.NullText = Properties.Resources.ResourceManager.GetString("Retestdate", culture).ToUpper() + ":";
                            break;
                        case nameof(ColumnName.Comment):
                            labelItem.NullText = Properties.Resources.ResourceManager.GetString("Comment", culture).ToUpper() + ":";
                            break;
                        case nameof(ColumnName.TestSite):
                            labelItem.NullText = Properties.Resources.ResourceManager.GetString("Testsite", culture).ToUpper() + ":";
                            break;
                        case nameof(ColumnName.Serial):
                            labelItem.NullText = Properties.Resources.ResourceManager.GetString("Serial", culture).ToUpper() + ":";
                            break;
                        case nameof(ColumnName.User):
                            labelItem.NullText = Properties.Resources.ResourceManager.GetString("User", culture).ToUpper() + ":";
                            break;
                        case nameof(ColumnName.ApplianceID):
                            labelItem.NullText = Properties.Resources.ResourceManager.GetString("ApplianceID", culture).ToUpper() + ":";
                            break;
                        case nameof(ColumnName.EquipmentUser):
                            labelItem.NullText = Properties.Resources.ResourceManager.GetString("EquipmentUser", culture).ToUpper() + ":";
                            break;
                        case nameof(ColumnName.Location):
                            labelItem.NullText = Properties.Resources.ResourceManager.GetString("Location", culture).ToUpper() + ":";
                            break;
                        case nameof(ColumnName.InventoryNumber):
                            labelItem.NullText = Properties.Resources.ResourceManager.GetString("InventoryNumber", culture).ToUpper() + ":";
                            break;
                        case nameof(ColumnName.RetestPeriod):
                            labelItem.NullText = Properties.Resources.ResourceManager.GetString("RetestPeriod", culture).ToUpper() + ":";
                            break;
                        case nameof(ColumnName.NextTest):
                            labelItem.NullText = Properties.Resources.ResourceManager.GetString("NextTest", culture).ToUpper() + ":";
                            break;
                        case nameof(ColumnName.Group):
                            labelItem.NullText = Properties.Resources.ResourceManager.GetString("Group", culture).ToUpper() + ":";
                            break;
                        case nameof(ColumnName.Producer):
                            labelItem.NullText = Properties.Resources.ResourceManager.GetString("Producer", culture).ToUpper() + ":";
                            break;
                        case nameof(ColumnName.YearOfProduction):
                            labelItem.NullText = Properties.Resources.ResourceManager.GetString("YearOfProduction", culture).ToUpper() + ":";
                            break;
                        case nameof(ColumnName.NominalVoltage):
                            labelItem.NullText = Properties.Resources.ResourceManager.GetString("NominalVoltage", culture).ToUpper() + ":";
                            break;
                        case nameof(ColumnName.NominalFrequency):
                            labelItem.NullText = Properties.Resources.ResourceManager.GetString("NominalFrequency", culture).ToUpper() + ":";
                            break;
                        case nameof(ColumnName.NominalPower):
                            labelItem.NullText = Properties.Resources.ResourceManager.GetString("NominalPower", culture).ToUpper() + ":";
                            break;
                        case nameof(ColumnName.FuseRating):
                            labelItem.NullText = Properties.Resources.ResourceManager.GetString("FuseRating", culture).ToUpper() + ":";
                            break;
                        case nameof(ColumnName.Current):
                            labelItem.NullText = Properties.Resources.ResourceManager.GetString("Current", culture).ToUpper() + ":";
                            break;
                        case nameof(ColumnName.CosPhi):
                            labelItem.NullText = Properties.Resources.ResourceManager.GetString("CosPhi", culture).ToUpper() + ":";
                            break;
                        case nameof(ColumnName.NumberOfPhases):
                            labelItem.NullText = Properties.Resources.ResourceManager.GetString("NumberOfPhases", culture).ToUpper() + ":";
                            break;
                        case nameof(ColumnName.Inspector):
                            labelItem.NullText = Properties.Resources.ResourceManager.GetString("Inspector", culture).ToUpper() + ":";
                            break;
                        case nameof(ColumnName.TestStandard):
                            labelItem.NullText = Properties.Resources.ResourceManager.GetString("TestStandard", culture).ToUpper() + ":";
                            break;
                        case nameof(ColumnName.MeansOfProtection):
                            labelItem.NullText = Properties.Resources.ResourceManager.GetString("MeansOfProtection", culture).ToUpper() + ":";
                            break;
                        case nameof(ColumnName.RepairingCode):
                            labelItem.NullText = Properties.Resources.ResourceManager.GetString("RepairingCode", culture).ToUpper() + ":";
                            break;
                        // DateOfRepair and Signature use the typed resource properties, so they
                        // keep their original case and the resource class's own culture.
                        case nameof(ColumnName.DateOfRepair):
                            labelItem.NullText = Properties.Resources.DateOfRepair + ":";
                            break;
                        case nameof(ColumnName.Signature):
                            labelItem.NullText = Properties.Resources.Signature + ":";
                            break;
                        default:
                            break;
                    }
                    grid.RepositoryItems.Add(labelItem);
                    newColumn.ColumnEdit = labelItem;
                    newColumn.OptionsColumn.AllowEdit = false;
                    newColumn.OptionsColumn.AllowFocus = false;
                    newColumn.AppearanceCell.Options.UseTextOptions = true;
                    // Label alignment is read from the template as a LabelControl.
                    newColumn.AppearanceCell.TextOptions.HAlignment = (control as LabelControl).Appearance.TextOptions.HAlignment;
                    newColumn.AppearanceCell.TextOptions.VAlignment = (control as LabelControl).Appearance.TextOptions.VAlignment;
                    newColumn.AppearanceCell.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
                    break;

                case "DevExpress.XtraEditors.MemoEdit":
                case "Manager.WindowsComponents.MemoEditMWheel":
                    // Memo columns use a memo item typed as RepositoryItemTextEdit. Results,
                    // Limits and Parameters get a localized NullText caption.
                    RepositoryItemTextEdit memoItem = new RepositoryItemMemoEdit();
                    switch (splitted[0])
                    {
                        case nameof(ColumnName.Results):
                            memoItem.NullText = Properties.Resources.Results + ":";
                            break;
                        case nameof(ColumnName.Limits):
                            memoItem.NullText = Properties.Resources.Limits + ":";
                            break;
                        case nameof(ColumnName.Parameters):
                            memoItem.NullText = Properties.Resources.Parameters + ":";
                            break;
                        default:
                            break;
                    }
                    // HTML drawing, auto height and wrapping let multi-line formatted text grow
                    // the row instead of being clipped.
                    memoItem.AllowHtmlDraw = DevExpress.Utils.DefaultBoolean.True;
                    memoItem.AutoHeight = true;
                    memoItem.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;

                    grid.RepositoryItems.Add(memoItem);
                    newColumn.ColumnEdit = memoItem;
                    // Alignment comes from the template as a MemoEdit, and the cell font is set
                    // again from fontFamilyName with the template's size and style.
                    newColumn.AppearanceCell.TextOptions.HAlignment = (control as MemoEdit).Properties.Appearance.TextOptions.HAlignment;
                    newColumn.AppearanceCell.TextOptions.VAlignment = (control as MemoEdit).Properties.Appearance.TextOptions.VAlignment;
                    newColumn.AppearanceCell.Font = new Font(ReportUtils.fontFamilyName, control.Font.Size, control.Font.Style);
                    break;

                case "DevExpress.XtraEditors.PictureEdit":
                case "Reports.CustomControls.SignaturePictureEdit":
                    var editor = new RepositoryItemPictureEdit();
                    // Picture cells show nothing when empty, and every change is forwarded to
                    // page.OnEditValueChanging whether or not a parameter exists.
                    editor.NullText = "";
                    grid.RepositoryItems.Add(editor);
                    newColumn.ColumnEdit = editor;
                    editor.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(page.OnEditValueChanging);
                    break;
                default:
                    break;
            }
        }
        #endregion

        #endregion
    }
}
