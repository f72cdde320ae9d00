/*
 * Prepares report form controls for data entry. Each editor is cleared and styled by its type and
 * name prefix, and every BaseEdit is linked to a wizard parameter whose Id matches the control's
 * Tag. Editors are then filled with localized list items and default values, with the handling
 * chosen by the control's ToString text. Grid tables get a preset number of empty rows and fixed,
 * non-scrolling view options. Row and cell style handlers highlight modified rows and rows whose
 * RowSourceType is 1. The rich edit and bold combo font come from the class-level fontFamilyName.
 */
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraRichEdit;
using InterLayer.BaseClasses;
using InterLayer.Common.CommonSimpleNodes;
using InterLayer.Certificates;
using InterLayer.Wizard.WizardParameters;
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Text;
using System.Linq;
using System.Windows.Forms;
using Convert = System.Convert;
using Manager.DevHelper.AdvancedGUI;
using Manager.Util;
using ResourceDealer.Properties;
using WData;

namespace Reports
{
    public static partial class ReportUtils
    {
        #region MODIFY_EDIT_CONTROLS

        /// <summary>
        /// Resets the control and styles it by its type and name prefix. For any BaseEdit it also
        /// returns, through controlWPar, the first wizard parameter whose Id text equals the
        /// control's Tag text, or null when none matches. Such a control therefore needs a non-null
        /// Tag.
        /// </summary>
        private static void ModifyEditControls(Certificate certificateDefinition, Color ControlBackColor,
            ref WizardParameter controlWPar, Control c)
        {
            // Only picture edits named with the "_pict" prefix are cleared; NullText " " shows a
            // blank instead of the editor's default empty-value text.
            if (c is PictureEdit && ((PictureEdit) c).Name.StartsWith("_pict"))
            {
                ((PictureEdit) c).EditValue = null;
                ((PictureEdit) c).Properties.NullText = " ";
                if (c.Name == "_pictLogo") c.Height = 65;
            }

            // Hides bookmarks, comments, hyperlinks, rulers and scrollbars and uses the Simple
            // view. New text takes fontFamilyName and the control's own font size, so typed text
            // matches the layout.
            if (c is RichEditControl)
            {
                ((RichEditControl) c).Options.DocumentCapabilities.Bookmarks = DocumentCapability.Hidden;
                ((RichEditControl) c).Options.DocumentCapabilities.Comments = DocumentCapability.Hidden;
                ((RichEditControl) c).Options.DocumentCapabilities.Hyperlinks = DocumentCapability.Hidden;
                ((RichEditControl) c).Options.HorizontalRuler.Visibility = RichEditRulerVisibility.Hidden;
                ((RichEditControl) c).Options.HorizontalScrollbar.Visibility = RichEditScrollbarVisibility.Hidden;
                ((RichEditControl) c).Options.VerticalRuler.Visibility = RichEditRulerVisibility.Hidden;
                ((RichEditControl) c).Options.VerticalScrollbar.Visibility = RichEditScrollbarVisibility.Hidden;
                ((RichEditControl) c).ActiveViewType = RichEditViewType.Simple;
                ((RichEditControl) c).Document.DefaultCharacterProperties.FontName = fontFamilyName;
                ((RichEditControl) c).Document.DefaultCharacterProperties.FontSize = ((RichEditControl) c).Font.Size;
            }

            if (c is BaseEdit)
            {
                // The text is cleared before the parameter lookup, so any value shown later comes
                // from default filling rather than from the designer.
                c.Text = "";
                ((BaseEdit) c).Properties.Appearance.BackColor = ControlBackColor;
                // The comparison is done on strings: a Tag of "12" matches a parameter whose Id is
                // 12.
                controlWPar = certificateDefinition.WizardParameters.FirstOrDefault(p => p.Id.ToString().Equals(c.Tag.ToString()));

                if (c is ComboBoxEdit)
                {
                    ((ComboBoxEdit) c).Properties.AllowMouseWheel = false;
                    ((ComboBoxEdit) c).BorderStyle = BorderStyles.NoBorder;
                    // Only combos whose names start with "d_" keep their dropdown button visible.
                    if (!c.Name.StartsWith("d_")) ((ComboBoxEdit) c).Properties.Buttons[0].Visible = false;
                    c.Tag = c.Tag;
                    ((ComboBoxEdit) c).Properties.MaxLength = 200;
                    // This dereferences controlWPar, so a combo must have matched a parameter. The
                    // popup opens on first input, and the list copies the editor's horizontal
                    // alignment.
                    if (controlWPar.IsObjectADropDown)
                    {
                        ((ComboBoxEdit) c).Properties.ImmediatePopup = true;
                        ((ComboBoxEdit) c).Properties.Click += comboBoxEdit_Properties_Click;
                        ((ComboBoxEdit) c).Properties.AppearanceDropDown.TextOptions.HAlignment =
                            ((ComboBoxEdit) c).Properties.Appearance.TextOptions.HAlignment;
                        ((ComboBoxEdit) c).Properties.AllowMouseWheel = false;
                    }

                    if (!c.Name.StartsWith("a_")) ((ComboBoxEdit) c).BorderStyle = BorderStyles.NoBorder;
                    // Combos with the "c_" prefix get a bold 9-point centered font. AutoHeight is
                    // turned off so the font does not resize the control.
                    if (c.Name.StartsWith("c_"))
                    {
                        ((ComboBoxEdit) c).Properties.Appearance.Font = new Font(fontFamilyName, 9F,
                            FontStyle.Bold, GraphicsUnit.Point, ((byte) (238)));
                        ((ComboBoxEdit) c).Properties.Appearance.TextOptions.HAlignment = HorzAlignment.Center;
                        ((ComboBoxEdit) c).Properties.AutoHeight = false;
                    }

                    // Without custom values, typing is disabled and only list items can be chosen.
                    if (!controlWPar.AllowCustomValues)
                        ((ComboBoxEdit) c).Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
                }

                if (c is ComboFieldsEdit) ((ComboFieldsEdit) c).BorderStyle = BorderStyles.NoBorder;

                if (c is MemoEdit)
                {
                    ((MemoEdit) c).BorderStyle = BorderStyles.NoBorder;
                    ((MemoEdit) c).Properties.MaxLength = 2000;

                    // A memo Tag of the form "x;n" carries a line limit in its second part, for
                    // example "7;3" gives maxLines 3. Without a ';' no limit is attached.
                    string[] par = (((MemoEdit) c).Tag as string)?.Split(';');
                    if (par != null && par.Length >= 2)
                    {
                        // Int32.Parse throws a FormatException if the second part is not a whole
                        // number.
                        int maxLines = Int32.Parse(par[1]);
                        ((MemoEdit) c).EditValueChanging += (object sender, ChangingEventArgs e) =>
                        {
                            var memoEdit = c as MemoEdit;
                            var txt = e.NewValue as string;
                            // GetLineFromCharIndex returns a zero-based index of displayed lines,
                            // so wrapped text counts as extra lines. With maxLines 3, a change is
                            // rejected once the index reaches 3, the fourth line.
                            var lines = ((TextBoxBase) GetMemoTextBox(memoEdit)).GetLineFromCharIndex(txt.Length);
                            if (lines >= maxLines) e.Cancel = true;
                        };
                    }
                }

                if (c is CheckEdit)
                    ((CheckEdit) c).Properties.Appearance.TextOptions.HAlignment = HorzAlignment.Center;
                // The button is hidden and null dates show as empty text, so an unset date prints
                // blank. Clicks go to dateEdit_Properties_Click.
                if (c is DateEdit)
                {
                    ((DateEdit) c).Properties.Buttons[0].Visible = false;
                    ((DateEdit) c).BorderStyle = BorderStyles.NoBorder;
                    ((DateEdit) c).Properties.MaxLength = 100;
                    ((DateEdit) c).Properties.NullDate = null;
                    ((DateEdit) c).Properties.NullText = string.Empty;
                    ((DateEdit) c).Properties.Click += dateEdit_Properties_Click;
                }

                // Rotated text keeps its own NewText besides Text, so both are cleared.
                if (c is RotatedTextEdit)
                {
                    ((RotatedTextEdit) c).BorderStyle = BorderStyles.NoBorder;
                    ((RotatedTextEdit) c).NewText = "";
                }
            }
        }

        #endregion

        #region COMBO_BOXES_DROPDOWN

        /// <summary>
        /// Fills a control with list items and a default value from the parameter. The case is
        /// chosen by the string c.ToString() returns, and the cases compare it with full type
        /// names. A control whose string matches no case is left as it is.
        /// </summary>
        private static void fillDefaultValues(Control c, WizardParameter wParameter, System.Globalization.CultureInfo cultInfo)
        {
            // Only the first default value is used, except in the memo case; df stays null when
            // there are no defaults.
            SimpleNode df = null;
            if (wParameter.DefaultValues.Count != 0)
                df = wParameter.DefaultValues[0];
            switch (c.ToString())
            {
                // For ProtocolHierarchy parameters, each caption loses the "ApplyForReport_%"
                // marker and the rest is used as a resource key in cultInfo. For example,
                // "ApplyForReport_%Abc" looks up "Abc". ResourceManager.GetString returns null for
                // a missing key.
                case "Manager.DevHelper.AdvancedGUI.MultiLineButtonEdit":
                    // multiline combobox
                    if (wParameter.ValueDataType.Id == (int)Ml2.Val.ValueType.ProtocolHierarchy)
                    {
                        foreach (SimpleNode sm in wParameter.Values)
                            ((MultiLineButtonEdit)c).Properties.Items.Add(Resources.ResourceManager.GetString(sm.Caption.Replace("ApplyForReport_%", ""), cultInfo));
                    }

                    // The stored default key is converted to the editor's value type by
                    // DataConverter.ConvertStoredValue.
                    if (df != null)
                    {
                        ((BaseEdit) c).EditValue = DataConverter.ConvertStoredValue(wParameter, df.KeyStringName);
                    }
                    break;
                case "DevExpress.XtraEditors.TextEdit":
                    // textbox
                    if (wParameter.ValueDataType.Id == (int)Ml2.Val.ValueType.ProtocolHierarchy)
                    {
                        // Plain text edits get no list. Instead, the localized captions become a
                        // suggest-and-append autocomplete source on the inner text box.
                        var autocompleteSource = new AutoCompleteStringCollection();
                        foreach (SimpleNode sm in wParameter.Values)
                            autocompleteSource.Add(Resources.ResourceManager.GetString(sm.Caption.Replace("ApplyForReport_%", ""), cultInfo));
                        ((TextBox) ((TextEdit) c).MaskBox).AutoCompleteSource = AutoCompleteSource.CustomSource;
                        ((TextBox) ((TextEdit) c).MaskBox).AutoCompleteMode = AutoCompleteMode.SuggestAppend;
                        ((TextBox) ((TextEdit) c).MaskBox).AutoCompleteCustomSource = autocompleteSource;
                    }

                    if (df != null)
                    {
                        ((BaseEdit) c).EditValue = DataConverter.ConvertStoredValue(wParameter, df.KeyStringName);
                    }
                    break;
                // These three types share the combobox handling and are cast to ComboBoxEdit, so
                // each must derive from it.
                case "Reports.CustomControls.NewLocationToPdfTextEdit":
                case "Reports.CustomControls.NoUnitComboBoxEdit":
                case "DevExpress.XtraEditors.ComboBoxEdit":
                    // combobox
                    if (wParameter.IsObjectADropDown)
                    {
                        ((ComboBoxEdit) c).Properties.Items.BeginUpdate();

                        // Protocol hierarchy items are added as localized strings. Other items are
                        // added as CaptionNamePair, which pairs a display text converted by
                        // MString.ConvertToSpecialCharacter with the raw caption. BeginUpdate and
                        // EndUpdate bracket the adds so the list refreshes once.
                        if (wParameter.ValueDataType.Id == (int)Ml2.Val.ValueType.ProtocolHierarchy)
                            foreach (SimpleNode sm in wParameter.Values)
                                ((ComboBoxEdit) c).Properties.Items.Add(Resources.ResourceManager.GetString(
                                    sm.Caption.Replace("ApplyForReport_%", ""), cultInfo));
                        else
                            foreach (SimpleNode sm in wParameter.Values)
                                ((ComboBoxEdit) c).Properties.Items.Add(
                                    new CaptionNamePair(MString.ConvertToSpecialCharacter(sm.Caption), sm.Caption));
                        // The dropdown height is the item count capped at 8: 5 items show 5 rows,
                        // while 12 items show 8 rows and scroll.
                        if (((ComboBoxEdit) c).Properties.Items.Count <= 8)
                            ((ComboBoxEdit) c).Properties.DropDownRows = ((ComboBoxEdit) c).Properties.Items.Count;
                        else
                            ((ComboBoxEdit) c).Properties.DropDownRows = 8;
                        ((ComboBoxEdit) c).Properties.Items.EndUpdate();
                    }

                    if (df != null)
                    {
                        // For protocol hierarchies the default key is localized the same way as
                        // the items, so the value equals a list entry's text.
                        if (wParameter.ValueDataType.Id == (int)Ml2.Val.ValueType.ProtocolHierarchy)
                        {
                            ((BaseEdit) c).EditValue = WData.DataConverter.ConvertStoredValue(wParameter, Resources.ResourceManager.GetString(df.KeyStringName.Replace("ApplyForReport_%", ""), cultInfo));
                        }
                        else
                        {
                            ((BaseEdit) c).EditValue = WData.DataConverter.ConvertStoredValue(wParameter, df.KeyStringName);
                        }
                    }
                    break;
                case "DevExpress.XtraEditors.MemoEdit":
                case "Manager.WindowsComponents.MemoEditMWheel":
                    // text area
                    if (df != null)
                    {
                        // All default values are appended to the memo's existing text, separated
                        // by "\n" with no trailing newline; for example, A, B and C give
                        // "A\nB\nC". The index i reads each value by position, and the foreach
                        // over WizardSimpleNode drives the count.
                        int i = 0;
                        foreach (WizardSimpleNode sn in wParameter.DefaultValues)
                        {
                            ((MemoEdit) c).Text += wParameter.DefaultValues[i].ToString();
                            if (i < wParameter.DefaultValues.Count - 1)
                                ((MemoEdit) c).Text += "\n";
                            i++;
                        }
                    }
                    break;
                case "DevExpress.XtraEditors.DateEdit":
                    // date chooser.
                    // No default values.
                    break;
                case "DevExpress.XtraEditors.CheckEdit":
                    // checkbox.
                    // No default values.
                    break;
                // Picture editors get no default: they are emptied and show a blank.
                case "Reports.CustomControls.SignaturePictureEdit":
                case "DevExpress.XtraEditors.PictureEdit":
                    ((PictureEdit) c).EditValue = null;
                    ((PictureEdit) c).Properties.NullText = " ";
                    break;
            }
        }

        #endregion

        #region DATASOURCE_MANIPULATION

        /// <summary>
        /// Appends empty rows to the table's existing rows. The count is the number after the ';'
        /// in the panel's Tag, for example "x;4" adds 4 rows and sets BestFitMaxRowCount to 4. A
        /// Tag without a second part throws IndexOutOfRangeException, and a non-numeric part makes
        /// Convert.ToInt32 throw.
        /// </summary>
        public static void CreateEmptyDataSource(WData.WizardTable table, PanelControl tablePanel, GridView gridView1)
        {
            string[] par = tablePanel.Tag.ToString().Split(';');
            gridView1.BestFitMaxRowCount = Convert.ToInt32(par[1]);

            for (int i = 0; i < gridView1.BestFitMaxRowCount; i++)
            {
                table.Table.Rows.Add();
            }
        }

        #endregion

        #region GRID_VIEW_SETTINGS

        /// <summary>
        /// Turns the grid into a fixed form table. It has no scrollbars and no row adding or
        /// deleting. Users cannot move, resize, sort, filter or group columns or resize rows, and
        /// no headers, group panel or row indicator are shown.
        /// </summary>
        private static void modifyGridControlOptions(GridView grid)
        {
            grid.HorzScrollVisibility = ScrollVisibility.Never;
            grid.VertScrollVisibility = ScrollVisibility.Never;
            grid.ScrollStyle = ScrollStyleFlags.None;

            grid.OptionsBehavior.AllowAddRows = DefaultBoolean.False;
            grid.OptionsBehavior.AllowDeleteRows = DefaultBoolean.False;
            grid.OptionsBehavior.AllowFixedGroups = DefaultBoolean.True;
            grid.OptionsCustomization.AllowColumnMoving = false;
            grid.OptionsCustomization.AllowColumnResizing = false;
            grid.OptionsCustomization.AllowFilter = false;
            grid.OptionsCustomization.AllowGroup = false;
            grid.OptionsCustomization.AllowQuickHideColumns = false;
            grid.OptionsCustomization.AllowRowSizing = false;
            grid.OptionsCustomization.AllowSort = false;
            grid.OptionsView.ColumnAutoWidth = false;
            grid.OptionsView.ShowColumnHeaders = false;
            grid.OptionsView.ShowGroupPanel = false;
            grid.OptionsView.ShowIndicator = false;
            grid.OptionsView.RowAutoHeight = false;
        }

        /// <summary>
        /// Sets the same behavior, customization and view options as modifyGridControlOptions but
        /// leaves the scroll settings unchanged.
        /// </summary>
        private static void modifyGridControlOptionsForEditi(GridView grid)
        {
            grid.OptionsBehavior.AllowAddRows = DefaultBoolean.False;
            grid.OptionsBehavior.AllowDeleteRows = DefaultBoolean.False;
            grid.OptionsBehavior.AllowFixedGroups = DefaultBoolean.True;
            grid.OptionsCustomization.AllowColumnMoving = false;
            grid.OptionsCustomization.AllowColumnResizing = false;
            grid.OptionsCustomization.AllowFilter = false;
            grid.OptionsCustomization.AllowGroup = false;
            grid.OptionsCustomization.AllowQuickHideColumns = false;
            grid.OptionsCustomization.AllowRowSizing = false;
            grid.OptionsCustomization.AllowSort = false;
            grid.OptionsView.ColumnAutoWidth = false;
            grid.OptionsView.ShowColumnHeaders = false;
            grid.OptionsView.ShowGroupPanel = false;
            grid.OptionsView.ShowIndicator = false;
            grid.OptionsView.RowAutoHeight = false;
        }

        #endregion

        #region TABLE_UPDATING

        /// <summary>
        /// Negative row handles, such as group rows, are skipped. A modified data row turns yellow.
        /// A row whose RowSourceType column holds the int 1 turns AliceBlue instead, because that
        /// check runs after the yellow one.
        /// </summary>
        private static void gridView1_RowStyle(object sender, RowStyleEventArgs e)
        {
            try
            {
                DataRow dr = null;
                GridView currentGrid = sender as GridView;
                if (e.RowHandle > -1)
                {
                    dr = currentGrid.GetDataRow(e.RowHandle);
                    if (currentGrid.GetDataRow(e.RowHandle).RowState == DataRowState.Modified)
                        e.Appearance.BackColor = Color.Yellow;

                    if (dr != null)
                    {
                        if (dr.Table.Columns.Contains("RowSourceType"))
                        {
                            // The "as int?" gives null for DBNull or a value of another type, such
                            // as long, so such rows keep their color.
                            int? sourcetype = dr["RowSourceType"] as int?;
                            if (sourcetype == 1)
                            {
                                e.Appearance.BackColor = Color.AliceBlue;
                            }
                        }
                    }
                }
            }
            catch (Exception xc)
            {
                // Errors are logged and not rethrown, so one bad row does not stop the grid from
                // painting.
                MLogger.WriteError("Error on rowstyle", xc, true);
            }
        }

        //Colours of updated cells
        private static void gridView1_RowCellStyle(object sender, RowCellStyleEventArgs e)
        {
            try
            {
                GridView currentGrid = sender as GridView;
                if (e.RowHandle > -1)
                {
                    // Every cell of a modified data row gets a yellow background. Negative handles
                    // are skipped, as in the row handler.
                    if (currentGrid.GetDataRow(e.RowHandle).RowState == DataRowState.Modified)
                        e.Appearance.BackColor = Color.Yellow;
                }
            }
            catch (Exception xc)
            {
                MLogger.WriteError("Error on rowstyle", xc, true);
            }
        }

        #endregion

        /// <summary>
        /// The text box inside a memo editor, which tells the line of a character position.
        /// </summary>
        private static Control GetMemoTextBox(MemoEdit memoEdit)
        {
            return memoEdit.MaskBox;
        }
    }
}
