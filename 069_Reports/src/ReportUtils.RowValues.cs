/*
 * Fills DevExpress report grids, WinForms editors and wizard stored data from design-time controls
 * and from measurement rows. UpdateColumn turns a RichEditControl template into a grid column.
 * createControl and UpdateControl copy template editors down the form, one per row index. The Add…
 * methods reduce a set of RowDataValueObject items to one value and write it into the DataRow
 * column named by the wizard parameter id, adding that column first when it is missing. The best
 * and worst methods choose an IStatusRule from the first item's limits and use it to rank every
 * item; all of them except AddWorstLimitValue keep their pick in the class-level resultOld, not in
 * a local, so the last pick stays there after each call.
 */
using Common;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraRichEdit;
using InterLayer.Common.Statuses;
using static InterLayer.InterLayer;
using InterLayer.Measurements.DataSets.Measurement;
using InterLayer.Measurements.DataSets.Result;
using InterLayer.Wizard.WizardParameters;
using Manager.AppUtility;
using Manager.Database.Rules;
using Manager.Util;
using Reports.CustomControls;
using Reports.Helper;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using WData;

namespace Reports
{
    /// <summary>
    /// Zakladna trieda pre definovanie pomocnych metod pre tvorbu zostav
    /// </summary>
    public static partial class ReportUtils
    {
        /// <summary>
        /// Zmeni rovno vizual v grid-e +
        /// Zaregistruje - aby sa dokázali vo WSP-e niektore TAG-y od stareho flexgridu, vyhodnotit aj v denovom grid-e 
        /// </summary>
        public static void UpdateColumn(CertificatePage page, GridColumn newColumn, RichEditControl control, GridControl grid, WizardParameter wParameter)
        {
            // The Tag is split on ';' and info[0] names the column, binds it to the data column of
            // that name and gives its caption. A Tag without ';' still gives one part, but a null
            // Tag throws here.
            string[] info = control.Tag.ToString().Split(';');

            newColumn.Name = info[0];
            newColumn.FieldName = info[0];
            newColumn.Caption = info[0];
            newColumn.Visible = true;
            // The column order follows the TabIndex of the design controls.
            newColumn.VisibleIndex = control.TabIndex;
            newColumn.OptionsColumn.AllowMove = false;
            newColumn.AppearanceCell.TextOptions.WordWrap = WordWrap.NoWrap;
            newColumn.AppearanceCell.FontStyleDelta = control.Font.Style;
            newColumn.AppearanceCell.Options.UseFont = true;
            // The font family is always replaced by fontFamilyName, while the size and style of
            // the template control are kept.
            newColumn.AppearanceCell.Font = new Font(fontFamilyName, control.Font.Size, control.Font.Style);                                                              
            newColumn.AppearanceHeader.FontStyleDelta = control.Font.Style;
            newColumn.AppearanceHeader.Options.UseFont = true;
            newColumn.OptionsColumn.FixedWidth = true;

            // This applies only to banded columns whose Tag has at least five parts. For example
            // "Name;a;b;c;2" gives RowCount 2, and AutoFillDown stays off so the cell does not
            // stretch. int.Parse throws when that part is not a number.
            if (newColumn is BandedGridColumn && info.Length > 4)
            {
                (newColumn as BandedGridColumn).RowCount = int.Parse(info[4]);
                (newColumn as BandedGridColumn).AutoFillDown = false;
            }
            
            // Width and MaxWidth both come from the template, and together with FixedWidth they
            // hold the column at its design width.
            newColumn.Width = control.Width;
            newColumn.MaxWidth = control.Width;

            // This compares against an exact type-name string, so the branch runs only when
            // ToString yields that text.
            if (control.ToString() == "DevExpress.XtraRichEdit.RichEditControl")
            {
                // The cells get a rich-text editor with both scrollbars hidden. It is added to the
                // grid's repository before it becomes the ColumnEdit, and its EditValueChanging
                // events go to the page.
                RepositoryItemRichTextEdit editElement = new RepositoryItemRichTextEdit();
                editElement.OptionsHorizontalScrollbar.Visibility = DevExpress.XtraRichEdit.RichEditScrollbarVisibility.Hidden;
                editElement.OptionsVerticalScrollbar.Visibility = DevExpress.XtraRichEdit.RichEditScrollbarVisibility.Hidden;
                grid.RepositoryItems.Add(editElement);
                newColumn.ColumnEdit = editElement;
                editElement.EditValueChanging += page.OnEditValueChanging;
                editElement.Appearance.Font = new Font(fontFamilyName, control.Font.Size, control.Font.Style);
            }
        }
        /// <summary>
        /// The signature matches a repository item's value-conversion event, and the work is handed
        /// to Format_Parse_EditValue.
        /// </summary>
        private static void Repository_FormatEditValue(object sender, ConvertEditValueEventArgs e)
        {
            Format_Parse_EditValue(e);
        }
        private static void Format_Parse_EditValue(ConvertEditValueEventArgs e)
        {
            try
            {
                // A null or empty value leaves e unhandled, so the editor keeps its own
                // conversion.
                object content = e.Value;
                if (content == null || content.ToString() == "")
                    return;
                DateTime d;
                // On a successful parse the value becomes a DateTime and Handled is set, which
                // stops the default conversion. Otherwise e is left as it came in.
                if (MDateTime.TryParseSOLRERELDateTime(content.ToString(), out d))
                {
                    e.Value = d;
                    e.Handled = true;
                }
            }
            catch (Exception err)
            {
                // Failures are logged and then swallowed, so the editor still gets a value.
                MLogger.WriteError("Format_Parse_EditValue", err, true);
            }
        }
        private static void TryConvertEditValue(object sender)
        {
            try
            {
                var edit = sender as BaseEdit;
                // The wizard parameter is taken from the editor's Tag, or from the Tag of a
                // RepositoryItem stored in that Tag. When neither holds one, or sender is not a
                // BaseEdit, the value is left unchanged.
                var wp = (edit?.Tag as WizardParameter) ??
                         ((edit?.Tag as RepositoryItem)?.Tag as WizardParameter);
                if (wp != null)
                {
                    // The current text is passed back through DataConverter.ConvertStoredValue, so
                    // the editor holds the converted form for this parameter.
                    edit.EditValue = DataConverter.ConvertStoredValue(wp, edit.EditValue?.ToString());
                }
            }
            catch (Exception ex)
            {
                MLogger.WriteError("TryConvertEditValue", ex, true);
            }
        }
        private static void table_RowChanged(object sender, DataRowChangeEventArgs e)
        {
            // Any pending change is accepted at once, so rows do not stay Added or Modified after
            // this handler runs for them.
            if (e.Row.RowState != DataRowState.Unchanged)
            {
                e.Row.AcceptChanges();
            }
        }
        /// <summary>
        /// This overload only asks the grid to reload from its data source; the table argument
        /// plays no part.
        /// </summary>
        private static void table_RowChanged(GridControl grid, DataTable table)
        {
            grid.RefreshDataSource();
        }

        private static BaseControl createControl(BaseControl control, int i, double dy, int offset)
        {
            // The new editor has the same kind as the template and sits at row i with y = (int)(i
            // * dy). For example, with i = 3 and dy = 22.5 a TextEdit lands at y 67, and a
            // MemoEdit with offset 10 lands at 77. The left edge always comes from the template.
            switch (control.ToString())
            {
                case "DevExpress.XtraEditors.MemoEdit":
                    MemoEdit newMemo = new MemoEdit();
                    UpdateControl(newMemo, control, (int)(i * dy) + offset, control.Left);
                    return newMemo;
                case "DevExpress.XtraEditors.TextEdit":
                    TextEdit newEdit = new TextEdit();
                    UpdateControl(newEdit, control, (int)(i * dy), control.Left);
                    return newEdit;
                case "DevExpress.XtraEditors.ComboBoxEdit":  
                // The custom combo type is rebuilt as a plain ComboBoxEdit.
                case "Reports.CustomControls.NoUnitComboBoxEdit":  
                    ComboBoxEdit newCombo = new ComboBoxEdit();
                    UpdateControl(newCombo, control, (int)(i * dy), control.Left);
                    return newCombo;
                case "DevExpress.XtraEditors.CheckEdit":
                    CheckEdit newCombo1 = new CheckEdit();
                    UpdateControl(newCombo1, control, (int)(i * dy), control.Left);
                    return newCombo1;
                default:
                    // Types not listed here give null, so callers must check the result before
                    // using it.
                    return null;
            }
        }

        private static void UpdateControl(BaseControl newControl, BaseControl oldControl, int y, int x)
        {
            // Only location, width and font are copied. Height, Tag and editor properties stay at
            // the new control's defaults.
            newControl.Location = new Point(x, y);
            newControl.Width = oldControl.Width;
            newControl.Font = new Font(fontFamilyName, oldControl.Font.Size, oldControl.Font.Style);
        }

        public static void AppendValueToSpecifiedControl(ReportPageInfo pageInfo, List<Control> ctrls, WizardParameter wp, string value)
        {
            // For each control the value is appended to the control's current text with the
            // configured delimiter. With text "A", delimiter ";" and value "B" the result is
            // "A;B"; with empty text the result is just "B".
            var delimiter = ApplicationSettings.GetDelimiterCharacter();
            StoredData store = null;
            string newvalue = null;
            foreach (var c in ctrls)
            {
                //INFO: toto nastavi focus, aby sa v prvom formulari nastavila hodnota typu od odberatela, aj po zmene je potreba kliknut do pola
                //kde sa nastavuje hodnota odberatela
                c.Focus();
                newvalue = c.Text;
                if (string.IsNullOrEmpty(newvalue))
                {
                    newvalue += value;
                }
                else
                {
                    newvalue = $"{newvalue}{delimiter}{value}";
                }
                // A stored-data entry for wp.Id must already exist, because its Value is set
                // without a null check. When several controls are passed, the entry ends up
                // holding the text built for the last control.
                store = pageInfo.WizardObject.WizardObjectData.WizardStoredData.GetById(wp.Id);
                store.Value = newvalue;
                // setEditValue runs after store.Value is set, so it sees the new combined text.
                setEditValue(pageInfo.WizardObject, store, c, wp);
            }
        }
        public static void ClearControlValue(Control.ControlCollection controlCollection, int wParameterId)
        {
            // Controls match when their Tag text equals the parameter id as text, so a Tag holding
            // the int id and a Tag holding the string id both match.
            foreach (var c in controlCollection.Where(
                         (Control obj) => obj.Tag != null && obj.Tag.ToString() == wParameterId.ToString(), true))
            {
                c.Text = string.Empty;
            }
        }
        public static void SetControlValue(Control.ControlCollection controlCollection, int wParameterId, string value)
        {
            // Every match gets the same raw text, with no conversion through DataConverter.
            foreach (var c in controlCollection.Where(
                         (Control obj) => obj.Tag != null && obj.Tag.ToString() == wParameterId.ToString(), true))
            {
                c.Text = value;
            }
        }
        public static void AddRowParameterValue(DataRow row, WizardParameter wizardParameter, IEnumerable<RowDataValueObject> parameterlist)
        {
            // An empty list leaves the row unchanged.
            if (parameterlist.Count() != 0)
            {
                // The first item's Name is written only when every item has the same pair Value.
                // If any Value differs, the first item's own pair is replaced by ("???", "???"),
                // so "???" is what gets written and the caller's first item stays changed
                // afterwards. For example, Values "1", "1", "2" give "???".
                var tmpRowData = parameterlist.First();
                foreach (var item in parameterlist)
                {
                    if (item.ParameterNameValuePair?.Value != tmpRowData.ParameterNameValuePair?.Value)
                    {
                        tmpRowData.ParameterNameValuePair = new NameValuePair("???", "???");
                        break;
                    }
                }

                if (!row.Table.Columns.Contains(wizardParameter.Id.ToString()))
                {
                    // A missing column is added untyped, which means as a string column.
                    row.Table.Columns.Add(wizardParameter.Id.ToString());
                }

                // The pair's Name is converted here, not its Value.
                row[wizardParameter.Id.ToString()] = DataConverter.ConvertStoredValue(wizardParameter,
                    tmpRowData.ParameterNameValuePair?.Name);
            }
        }
        public static void AddRowParameterValueWithAddText(DataRow row, WizardParameter wizardParameter, IEnumerable<RowDataValueObject> parameterlist, string addString)
        {
            // The same agreement rule as AddRowParameterValue applies, and the first item's pair
            // is again overwritten with "???" on disagreement.
            if (parameterlist.Count() != 0)
            {
                var tmpRowData = parameterlist.First();
                foreach (var item in parameterlist)
                {
                    if (item.ParameterNameValuePair?.Value != tmpRowData.ParameterNameValuePair?.Value)
                    {
                        tmpRowData.ParameterNameValuePair = new NameValuePair("???", "???");
                        break;
                    }
                }

                if (!row.Table.Columns.Contains(wizardParameter.Id.ToString()))
                {
                    row.Table.Columns.Add(wizardParameter.Id.ToString());
                }

                // Unlike AddRowParameterValue, this writes the pair's Value and puts addString in
                // front. For example, addString "x" and a converted value "5" give "x5".
                row[wizardParameter.Id.ToString()] = addString + DataConverter.ConvertStoredValue(wizardParameter,
                    tmpRowData.ParameterNameValuePair?.Value);
            }
        }
        public static void AddParameterValue(WizardStructureObject objekt, int WizId, IEnumerable<RowDataValueObject> parameterlist)
        {
            // A stored-data entry for WizId is created with a null value when none exists, so the
            // lookup below always finds one.
            var data = objekt.WizardObjectData.WizardStoredData.FirstOrDefault(x => x.WizardParameterId == WizId);
            if (data == null)
            {
                objekt.WizardObjectData.WizardStoredData.Add(new StoredData(WizId, null));
                data = objekt.WizardObjectData.WizardStoredData.FirstOrDefault(x => x.WizardParameterId == WizId);
            }
            // An entry that already has a value is never overwritten, and an empty list changes
            // nothing.
            if (string.IsNullOrEmpty(data.Value) && parameterlist.Count() != 0)
            {   
                // Items whose pair Value is "" are skipped. An item with a null pair is still
                // counted, because null is not equal to "".
                RowDataValueObject tmpRowData = parameterlist.FirstOrDefault(x => x.ParameterNameValuePair?.Value != "");
                foreach (var item in parameterlist.Where(x => x.ParameterNameValuePair?.Value != ""))
                {
                    // When the remaining items disagree, the first kept item's pair becomes
                    // ("???", "???"), and that item is changed for the caller too.
                    if (item.ParameterNameValuePair?.Value != tmpRowData.ParameterNameValuePair?.Value)
                    {
                        tmpRowData.ParameterNameValuePair = new NameValuePair("???", "???");
                        break;
                    }
                }
                // When every item was skipped, tmpRowData is null and nothing is stored. A "???"
                // pair passes this test, so disagreement stores "???".
                if (!string.IsNullOrEmpty(tmpRowData?.ParameterNameValuePair?.Value))
                {
                    objekt.WizardObjectData.WizardStoredData.FirstOrDefault(x => x.WizardParameterId == WizId).Value =
                        tmpRowData.ParameterNameValuePair?.Name;
                }
            }
        }
        /// <summary>
        /// The rule is chosen from the first item only. By default it is AboveLimitStatusRule. If
        /// the first item's result has limits, the rule comes from the comparer of the limit whose
        /// id equals that item's LimitId; with no limit of that id the default stays. That one rule
        /// then ranks every item, and an item replaces the current pick only when it compares Better.
        /// </summary>
        public static void AddWorstLimitValue(DataRow row, WizardParameter wizardParameter, IEnumerable<RowDataValueObject> items)
        {
            RowDataValueObject result = null;
            int index = 0;
            IStatusRule statusRule = new AboveLimitStatusRule();
            foreach (var item in items)
            {
                if (index == 0)
                {
                    if (item.ResultId != null)
                    {
                        result = item;
                        var limits = IntLayer.Measurements.GetById(item.FunctionId)
                            .GetLimitsWithResultId((int)item.ResultId);
                        if (limits.Count != 0)
                        {
                            statusRule =
                                StatusRules.ParseComparer(limits
                                    .FirstOrDefault(x => x.ResultLimitId == item.LimitId)?.Comparer);
                        }
                    }
                }

                // The first item is compared with itself, and every later item takes over the pick
                // only when the rule reports IsBetter. On a tie the earlier item stays.
                if (statusRule.CompareResults(item.LimitValue, result.LimitValue) == ResultComparison.IsBetter)
                {
                    result = item;
                }
                index++;
            }
            if ((result != null) && (wizardParameter != null))
            {
                if (!row.Table.Columns.Contains(wizardParameter.Id.ToString()))
                {
                    row.Table.Columns.Add(wizardParameter.Id.ToString());
                }

                // The pick's LimitValue is converted and written, and the column is added
                // beforehand if the table lacks it.
                row[wizardParameter.Id.ToString()] = DataConverter.ConvertStoredValue(wizardParameter, result.LimitValue);
            }
        }
        public static void AddWorstResult(DataRow row, WizardParameter wizardParameter, IEnumerable<RowDataValueObject> items)
        {
            // resultOld is reset on each call, and the first item always becomes the starting
            // pick. The comparer of limits[0] replaces the default BelowLimitStatusRule when the
            // first item has a ResultId and its result has any limits.
            resultOld = null;
            int index = 0;
            IStatusRule statusRule = new BelowLimitStatusRule();
            foreach (var item in items)
            {
                if (index == 0)
                {
                    resultOld = item;
                    if (item.ResultId != null)
                    {
                        resultOld = item;
                        var limits = IntLayer.Measurements.GetById(item.FunctionId).GetLimitsWithResultId((int)item.ResultId);
                        var result = IntLayer.MeasurementResults.FirstOrDefault(r => r.Id == item.ResultId);
                        if (limits.Count != 0)
                        {
                            statusRule = StatusRules.ParseComparer(limits[0].Comparer);
                        }
                    }
                }
                // Later items replace the pick only when the rule reports IsBetter, so ties keep
                // the earlier item. An empty list leaves resultOld null and the row unchanged.
                if (statusRule.CompareResults(item.ResultValue, resultOld.ResultValue) == ResultComparison.IsBetter)
                {
                    resultOld = item;
                }
                index++;
            }
            if ((resultOld != null) && (wizardParameter != null))
            {
                if (!row.Table.Columns.Contains(wizardParameter.Id.ToString()))
                {
                    row.Table.Columns.Add(wizardParameter.Id.ToString());
                }

                // The pick's ResultValue is converted and written, not its LimitValue.
                row[wizardParameter.Id.ToString()] = DataConverter.ConvertStoredValue(wizardParameter, resultOld.ResultValue);
            }
        }
        public static void AddWorstResultTo(DataRow row, WizardParameter wizardParameter, IEnumerable<RowDataValueObject> items)
        {
            // This follows the same steps as AddWorstResult: resultOld is reset, the rule comes
            // from limits[0] or defaults to BelowLimitStatusRule, and the pick's ResultValue is
            // written.
            resultOld = null;
            int index = 0;
            IStatusRule statusRule = new BelowLimitStatusRule();
            foreach (var item in items)
            {
                if (index == 0)
                {
                    resultOld = item;
                    if (item.ResultId != null)
                    {
                        resultOld = item;
                        var limits = IntLayer.Measurements.GetById(item.FunctionId).GetLimitsWithResultId((int)item.ResultId);
                        var result = IntLayer.MeasurementResults.FirstOrDefault(r => r.Id == item.ResultId);
                        if (limits.Count != 0)
                        {
                            statusRule = StatusRules.ParseComparer(limits[0].Comparer);


                        }
                    }
                }
                if (statusRule.CompareResults(item.ResultValue, resultOld.ResultValue) == ResultComparison.IsBetter)
                {
                    resultOld = item;
                }
                index++;
            }
            if ((resultOld != null) && (wizardParameter != null))
            {
                if (!row.Table.Columns.Contains(wizardParameter.Id.ToString()))
                {
                    row.Table.Columns.Add(wizardParameter.Id.ToString());
                }

                row[wizardParameter.Id.ToString()] = DataConverter.ConvertStoredValue(wizardParameter, resultOld.ResultValue);
            }
        }
        public static void AddPFStatusToTableColumn(DataRow row, WizardParameter wizardParameter, IEnumerable<RowDataValueObject> items)
        {
            // With no items nothing happens. Otherwise the statuses are folded pairwise through
            // MStatus.CalculateStatus, starting from the first item's status, which is therefore
            // combined with itself once.
            if (items.Count() > 0)
            {
                GeneralStatusWraper tmpStatus = items.First().Status;

                foreach (var item in items)
                {
                    tmpStatus = MStatus.CalculateStatus(item.Status, tmpStatus);       
                }
                if (tmpStatus != null)
                {
                    if (!row.Table.Columns.Contains(wizardParameter.Id.ToString()))
                    {
                        // For a parameter of the Status data type the new column is typed bool, so
                        // the converted caption must fit a bool. Other parameters get a string
                        // column.
                        if (wizardParameter.ValueDataType.Id == (int)WizardParameterValueDataTypes.Status)
                        {
                            row.Table.Columns.Add(wizardParameter.Id.ToString(), typeof(bool));
                        }
                        else
                        {
                            row.Table.Columns.Add(wizardParameter.Id.ToString());
                        }
                    }

                    // When the fold gives noStatus the column may still be added, but the cell
                    // keeps its old value.
                    if (tmpStatus != GeneralStatus.noStatus)
                    {
                        row[wizardParameter.Id.ToString()] =
                            DataConverter.ConvertStoredValue(wizardParameter, tmpStatus.Caption);
                    }


                }
            }
        }
        public static void AddBestResult(DataRow row, WizardParameter wizardParameter, IEnumerable<RowDataValueObject> items)
        {
            // The default rule here is AboveLimitStatusRule, where the worst methods use
            // BelowLimitStatusRule. When the first item's result has limits, the rule comes from
            // limits[0] in both cases, and the default then plays no part.
            resultOld = null;
            int index = 0;
            IStatusRule statusRule = new AboveLimitStatusRule();
            foreach (var item in items)
            {
                if (index == 0)
                {
                    resultOld = item;
                    if (item.ResultId != null)
                    {
                        resultOld = item;
                        var limits = IntLayer.Measurements.GetById(item.FunctionId).GetLimitsWithResultId((int)item.ResultId);
                        var result = IntLayer.MeasurementResults.FirstOrDefault(r => r.Id == item.ResultId);
                        if (limits.Count != 0)
                        {
                            statusRule = StatusRules.ParseComparer(limits[0].Comparer);
                        }
                    }
                }
                // Replacement again happens only on IsBetter, so the earliest of equal values is
                // kept.
                if ((statusRule.CompareResults(item.ResultValue, resultOld.ResultValue) == ResultComparison.IsBetter))
                {
                    resultOld = item;
                }
                index++;
            }
            if ((resultOld != null) && (wizardParameter != null))
            {
                if (!row.Table.Columns.Contains(wizardParameter.Id.ToString()))
                {
                    row.Table.Columns.Add(wizardParameter.Id.ToString());
                }

                row[wizardParameter.Id.ToString()] = DataConverter.ConvertStoredValue(wizardParameter, resultOld.ResultValue);
            }
        }
        public static void AddWorstResultAndAnotherResult(DataRow row, WizardParameter wizardParameter, WizardParameter anotherWizardParameter, IEnumerable<RowDataValueObject> items)
        {
            // The pick is made just as in AddWorstResult and stays in resultOld.
            resultOld = null;
            int index = 0;
            IStatusRule statusRule = new BelowLimitStatusRule();
            foreach (var item in items)
            {
                if (index == 0)
                {
                    resultOld = item;
                    if (item.ResultId != null)
                    {
                        resultOld = item;
                        var limits = IntLayer.Measurements.GetById(item.FunctionId).GetLimitsWithResultId((int)item.ResultId);
                        var result = IntLayer.MeasurementResults.FirstOrDefault(r => r.Id == item.ResultId);
                        if (limits.Count != 0)
                        {
                            statusRule = StatusRules.ParseComparer(limits[0].Comparer);
                        }
                    }
                }
                if (statusRule.CompareResults(item.ResultValue, resultOld.ResultValue) == ResultComparison.IsBetter)
                {
                    resultOld = item;
                }
                index++;
            }
            if ((resultOld != null) && (wizardParameter != null))
            {
                if (!row.Table.Columns.Contains(wizardParameter.Id.ToString()))
                {
                    row.Table.Columns.Add(wizardParameter.Id.ToString());
                }

                row[wizardParameter.Id.ToString()] = DataConverter.ConvertStoredValue(wizardParameter, resultOld.ResultValue);

                // The second column is filled from the same picked item, so both cells describe
                // one measurement. It is written only when that item has an AditionResultValue and
                // a second parameter is given.
                if ((resultOld.AditionResultValue != null) && (anotherWizardParameter != null))
                {
                    if (!row.Table.Columns.Contains(anotherWizardParameter.Id.ToString()))
                    {
                        row.Table.Columns.Add(anotherWizardParameter.Id.ToString());
                    }

                    row[anotherWizardParameter.Id.ToString()] = DataConverter.ConvertStoredValue(anotherWizardParameter, resultOld.AditionResultValue);
                }
            }
        }
    }
}
