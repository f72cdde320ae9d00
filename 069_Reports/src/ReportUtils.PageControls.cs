/*
 * Fills report page editors from stored wizard data or from a row of affiliation values,
 * subscribes the page's change-tracking events, and removes those subscriptions when the page is
 * torn down. FillAndModifyPageControls starts a recursive walk over the page's controls. Each
 * qualifying tagged control is mapped to a wizard parameter through the first ';'-separated part
 * of its Tag, given stored or default data, and filled through setEditValue. The same walk
 * subscribes the page's OnEditValueChanging and OnRtfTextChanged handlers, which DisposePage later
 * removes, children first, along with handlers held in static fields such as
 * leaveBaseEditEventHandler. fillControlWithAffiliationFromFileRow writes joined affiliation
 * values into stored data and tagged controls, with the matching rule chosen by an application
 * setting; WizardData must be set before the page fill, which throws otherwise.
 */
using DevExpress.XtraGrid.Views.Grid;
using InterLayer.BaseClasses;
using InterLayer.Common.CommonSimpleNodes;
using InterLayer.Core;
using InterLayer.Wizard;
using InterLayer.Wizard.WizardParameters;
using Ml2Rep;
using NLog;
using NLog.Fluent;
using PdfSharp.Pdf;
using DevExpress.Pdf;
using DevExpress.XtraPrinting;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using WData;
using Manager.Database;
using Manager.AppUtility;

namespace Reports
{
    public static partial class ReportUtils
    {
        /// <summary>
        /// Each entry of fields is parsed with int.Parse as a wizard parameter id, so a non-numeric
        /// entry throws FormatException. For every parameter, the controls tagged with its id are
        /// cleared first. Memo editors then receive the value through the stored data, while the
        /// other tagged editors get it through AppendValueToSpecifiedControl. When the setting is
        /// neither Automatic nor Custom, nothing is changed.
        /// </summary>
        public static void fillControlWithAffiliationFromFileRow(Manager.Database.StructureDefinition.Parameters.GenericValueParameter obj, string[] fields, Helper.ReportPageInfo pageInfo, System.Windows.Forms.Control.ControlCollection Controls)
        {
            WData.StoredData n_storedData = null;
            if (Manager.AppUtility.ApplicationSettings.ApplicationSettingsPOCO.ProReportAffiliationDataSelection == Manager.AppUtility.ProReportAffiliationDataSelection.Automatic)
            {
                foreach (string field in fields)
                {
                    var wizParam = pageInfo.IReport.CertificateDefinition.WizardParameters.GetById(int.Parse(field));
                    SimpleSingleWizardAttributeReference refByPar = wizParam.DataParameterAttributePointer;
                    ClearControlValue(Controls, wizParam.Id);
                    var editControls = Controls.Where(cntrl => cntrl is DevExpress.XtraEditors.MemoEdit && (string)cntrl.Tag == wizParam.Id.ToString(), true);
                    List<SimpleWizardAttributeReferenceIdName> atrRef = refByPar.AttributeReferenceDataBase;
                    // Matches row values to the parameter's attribute references by attribute id.
                    // Enumerable.Join keeps the order of obj.Values, and row values without a
                    // matching reference drop out.
                    var joinResult = from val in obj.Values join att in atrRef on val.Id equals att.AttributeId select new { val, att };
                    n_storedData = pageInfo.WizardObject.WizardObjectData.WizardStoredData.GetById(wizParam.Id);
                    // Each value is trimmed and empty ones are left out before joining. For
                    // example, values "  North ", "" and "Lab" in that order, with "," as the
                    // delimiter, give "North,Lab".
                    n_storedData.Value = string.Join(Manager.AppUtility.ApplicationSettings.GetDelimiterCharacter(), joinResult.Select(x => x.val.Value.Trim()).Where(s => !string.IsNullOrEmpty(s)));
                    foreach (var cntrl in editControls)
                    {
                        setEditValue(pageInfo.WizardObject, n_storedData, cntrl, wizParam);
                    }
                    // Non-memo editors for the same parameter get the same joined text, produced
                    // by running the join query again.
                    editControls = Controls.Where(cntrl => !(cntrl is DevExpress.XtraEditors.MemoEdit) && (string)cntrl.Tag == wizParam.Id.ToString(), true);
                    AppendValueToSpecifiedControl(pageInfo, editControls, wizParam, string.Join(Manager.AppUtility.ApplicationSettings.GetDelimiterCharacter(), joinResult.Select(x => x.val.Value.Trim()).Where(s => !string.IsNullOrEmpty(s))));
                }
                return;
            }
            else if (Manager.AppUtility.ApplicationSettings.ApplicationSettingsPOCO.ProReportAffiliationDataSelection == Manager.AppUtility.ProReportAffiliationDataSelection.Custom)
            {
                foreach (string field in fields)
                {
                    var wizParam = pageInfo.IReport.CertificateDefinition.WizardParameters.GetById(int.Parse(field));
                    SimpleSingleWizardAttributeReference refByPar = wizParam.DataParameterAttributePointer;
                    ClearControlValue(Controls, wizParam.Id);
                    // Parameters carrying a value named OnlyAutomaticData skip the configured
                    // file-attribute mapping. Each database attribute reference found in the row
                    // appends the first row value with that id, separately, to every control
                    // tagged with the parameter, memo or not, and the stored data is not written.
                    if (wizParam.Values.Any(x => x.Name == OnlyAutomaticData))
                    {
                        foreach (SimpleWizardAttributeReferenceIdName refId in refByPar.AttributeReferenceDataBase)
                        {
                            if (obj.Values.Any(x => x.Id == refId.AttributeId))
                            {
                                var editControl2 = Controls.Where(cntrl => (string)cntrl.Tag == wizParam.Id.ToString(), true);
                                AppendValueToSpecifiedControl(pageInfo, editControl2, wizParam, obj.Values.First(x => x.Id == refId.AttributeId).Value);
                            }
                        }
                        // This continue moves on to the next parameter in fields, so later
                        // parameters are still filled.
                        continue;
                    }
                    var editControls = Controls.Where(cntrl => cntrl is DevExpress.XtraEditors.MemoEdit && (string)cntrl.Tag == wizParam.Id.ToString(), true);
                    // Otherwise Custom mode uses the attribute list from application settings,
                    // keeping the entries whose TableId equals the id of the parameter's database
                    // reference. The row is then joined on ParameterId rather than AttributeId.
                    List<Manager.AppUtility.AffFromFileAttElement> linkedAtts = Manager.AppUtility.ApplicationSettings.ApplicationSettingsPOCO.AffiliationFromFileAttributes.Where(x => x.TableId == refByPar.DbParameterRef.Id).ToList();
                    var joinResult2 = from val in obj.Values join att in linkedAtts on val.Id equals att.ParameterId select new { val, att };
                    n_storedData = pageInfo.WizardObject.WizardObjectData.WizardStoredData.GetById(wizParam.Id);
                    n_storedData.Value = string.Join(Manager.AppUtility.ApplicationSettings.GetDelimiterCharacter(), joinResult2.Select(x => x.val.Value.Trim()).Where(s => !string.IsNullOrEmpty(s)));
                    foreach (var cntrl in editControls)
                    {
                        setEditValue(pageInfo.WizardObject, n_storedData, cntrl, wizParam);
                    }
                    editControls = Controls.Where(cntrl => !(cntrl is DevExpress.XtraEditors.MemoEdit) && (string)cntrl.Tag == wizParam.Id.ToString(), true);
                    AppendValueToSpecifiedControl(pageInfo, editControls, wizParam, string.Join(Manager.AppUtility.ApplicationSettings.GetDelimiterCharacter(), joinResult2.Select(x => x.val.Value.Trim()).Where(s => !string.IsNullOrEmpty(s))));
                }
            }
            return;
        }

        /// <summary>
        /// Click handlers that open the editor's drop-down at once; DisposeControls removes them
        /// from editor properties and from grid column editors.
        /// </summary>
        private static void comboBoxEdit_Properties_Click(object sender, System.EventArgs e)
        {
            (sender as DevExpress.XtraEditors.ComboBoxEdit).ShowPopup();
        }

        private static void dateEdit_Properties_Click(object sender, EventArgs e)
        {
            (sender as DevExpress.XtraEditors.DateEdit).ShowPopup();
        }

        public static void FillAndModifyPageControls(CertificatePage page, Helper.ReportPageInfo reportPageInfo)
        {
            // The walk later reads SavedByPageParameters from WizardData, so an empty report is
            // logged and raised as an exception before any control is touched.
            if (reportPageInfo.WizardObject.WizardData == null)
            {
                Manager.Util.MLogger.WriteError($"WizardData is empty in {page.Name}", true);
                throw new Exception("Report data is empty");
            }
            // The walk starts with no tag parts and no current parameter; both are set per control
            // as the recursion proceeds.
            controlMofifications(page, reportPageInfo, page.Controls, null, null);
        }

        /// <summary>
        /// Recurses only into panels that pass the tag test, so controls inside other containers
        /// are neither filled nor subscribed. ModifyEditControls updates controlWPar through ref,
        /// and that value carries over to later siblings and into nested panels.
        /// </summary>
        private static void controlMofifications(CertificatePage page, Helper.ReportPageInfo reportPageInfo, Control.ControlCollection controlCollection, string[] tagAttributes, WizardParameter controlWPar)
        {
            StoredData storedData = null;
            foreach (Control control in controlCollection)
            {
                #region "Handlers Assignment"
                // Reset so that a value found for the previous control is never written into this
                // one.
                storedData = null;
                // && binds tighter than ||. A control qualifies if it has a non-empty tag and none
                // of the excluded name prefixes, or if its name starts with "_pict" or "_fixed"
                // and it has a tag at all.
                if (!control.Name.StartsWith("_") && !control.Name.StartsWith("bt_") && !control.Name.StartsWith("t_") && !string.IsNullOrEmpty((string)control.Tag) || (control.Name.StartsWith("_pict") || control.Name.StartsWith("_fixed")) && control.Tag != null)
                {
                    // A panel's children are processed before the panel itself, which then
                    // continues through the remaining steps using its own tag.
                    if (control is DevExpress.XtraEditors.PanelControl)
                    {
                        controlMofifications(page, reportPageInfo, control.Controls, tagAttributes, controlWPar);
                    }
                    if (control is DevExpress.XtraBars.PopupControlContainer)
                    {
                        (control as DevExpress.XtraBars.PopupControlContainer).AutoSize = false;
                        (control as DevExpress.XtraBars.PopupControlContainer).Size = new System.Drawing.Size(600, 155);
                    }
                    // The tag holds ';'-separated parts and only the first, the parameter id, is
                    // used here; for example, "42;x" looks up parameter 42.
                    tagAttributes = ((string)control.Tag).Split(';');
                    WizardParameter objectWPar = reportPageInfo.IReport.CertificateDefinition.WizardParameters.FirstOrDefault(p => p.Id.ToString().Equals(tagAttributes[0]));
                    // Signature controls skip filling, and because continue ends this iteration,
                    // they also skip the event subscriptions at the bottom of the loop.
                    if (control.Name.ToLower().Contains("signature"))
                    {
                        continue;
                    }
                    ModifyEditControls(reportPageInfo.IReport.CertificateDefinition, reportPageInfo.IReport.EditControlBackColor, ref controlWPar, control);
                    try
                    {
                        // Default-value filling is allowed to fail: the error is logged and the
                        // control still gets its stored data below.
                        fillDefaultValues(control, objectWPar, reportPageInfo.IReport.MlReport?.CultureInfo);
                    }
                    catch
                    {
                        Manager.Util.MLogger.WriteError("Error - FillDefVals", true);
                    }
                    bool isSavedByPage = false;
                    if (objectWPar != null)
                    {
                        // Parameters flagged SavedByPage keep one value per page index in
                        // WizardData.SavedByPageParameters instead of one shared entry in
                        // WizardStoredData.
                        isSavedByPage = objectWPar.Values.Any(z => z.KeyStringName.Equals("SavedByPage"));
                    }
                    // Because of int.Parse, a qualifying control needs a numeric first tag part,
                    // or a FormatException ends the walk. For SavedByPage parameters of type
                    // BaseWizardSimpleNode no lookup happens, so storedData stays null and is
                    // rebuilt from defaults each time.
                    if (!isSavedByPage)
                        storedData = reportPageInfo.WizardObject.WizardObjectData.WizardStoredData.GetById(int.Parse(tagAttributes[0]));
                    else if (objectWPar?.ValueDataType.Id != (int)Ml2.Val.ValueType.BaseWizardSimpleNode)
                        storedData = reportPageInfo.WizardObject.WizardData.SavedByPageParameters.FirstOrDefault(o => o.StoredData.WizardParameterId.ToString().Equals(tagAttributes[0]) && o.PageIndex == reportPageInfo.PageIndex)?.StoredData;
                    string z1 = null;
                    int k = 0;
                    // With no saved data, a value is built from the parameter's defaults, which
                    // requires objectWPar to be found for this tag.
                    if (storedData == null)
                    {
                        if (objectWPar.DefaultValues.Count != 0)
                        {
                            if (objectWPar.ValueDataType.Id == (int)Ml2.Val.ValueType.Simple)
                            {
                                // For the Simple type, a default carrying multiline text wins.
                                // Otherwise several defaults are joined by newlines: keys "A",
                                // "B", "C" give "A\nB\nC", with no trailing newline because none
                                // is added at the last index. A single default gives its own key.
                                if (objectWPar.DefaultValues.Where(x => x.MultilineStringData != null).Count() != 0)
                                {
                                    storedData = new StoredData(objectWPar.Id, objectWPar.DefaultValues.FirstOrDefault(x => x.MultilineStringData != null).MultilineStringData);
                                }
                                else
                                {
                                    if (objectWPar.DefaultValues.Count > 1)
                                    {
                                        foreach (WizardSimpleNode z in objectWPar.DefaultValues)
                                        {
                                            z1 += objectWPar.DefaultValues[k].KeyStringName;
                                            if (k < objectWPar.DefaultValues.Count - 1)
                                                z1 += "\n";
                                            k++;
                                        }
                                        storedData = new StoredData(objectWPar.Id, z1);
                                    }
                                    else
                                    {
                                        storedData = new StoredData(objectWPar.Id, objectWPar.DefaultValues.FirstOrDefault().KeyStringName);
                                    }
                                }
                            }
                            else if (objectWPar.ValueDataType.Id == (int)Ml2.Val.ValueType.ProtocolHierarchy)
                            {
                                // Protocol hierarchy defaults are resource keys:
                                // "ApplyForReport_%" is removed and the rest is looked up in the
                                // resources with the report's culture. ResourceManager.GetString
                                // returns null for a missing key.
                                storedData = new StoredData(objectWPar.Id, ResourceDealer.Properties.Resources.ResourceManager.GetString(objectWPar.DefaultValues.FirstOrDefault().KeyStringName.Replace("ApplyForReport_%",""), reportPageInfo.IReport.MlReport?.CultureInfo));
                            }
                            else
                            {
                                storedData = new StoredData(objectWPar.Id, objectWPar.DefaultValues.FirstOrDefault().KeyStringName);
                            }
                        }
                        else
                        {
                            // With no defaults, an entry with a null value is still created so the
                            // parameter has stored data.
                            storedData = new StoredData(objectWPar.Id, null);
                        }
                    }
                    if (isSavedByPage)
                    {
                        // Writes back per page: an existing entry for this page and parameter
                        // takes the new value, otherwise a new entry is added.
                        var tmp = reportPageInfo.WizardObject.WizardData.SavedByPageParameters.FirstOrDefault(x => (x.PageIndex == reportPageInfo.PageIndex) && (x.StoredData.WizardParameterId == storedData.WizardParameterId));
                        if (tmp == null)
                        {
                            reportPageInfo.WizardObject.WizardData.SavedByPageParameters.Add(new SavedByPageParameter(storedData, reportPageInfo.PageIndex));
                        }
                        else
                        {
                            tmp.StoredData.Value = storedData.Value;
                        }
                    }
                    else
                        reportPageInfo.WizardObject.WizardObjectData.WizardStoredData.Add(storedData);
                    if (storedData != null)
                    {
                        setEditValue(reportPageInfo.WizardObject, storedData, control, objectWPar);
                    }
                }
                // This runs for every control in the walked collection, tagged or not, except
                // those skipped by the signature continue; DisposeControls removes these
                // subscriptions.
                if (control is DevExpress.XtraEditors.BaseEdit)
                {
                    (control as DevExpress.XtraEditors.BaseEdit).EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(page.OnEditValueChanging);
                }
                else if (control is DevExpress.XtraRichEdit.RichEditControl)
                {
                    (control as DevExpress.XtraRichEdit.RichEditControl).RtfTextChanged += new System.EventHandler(page.OnRtfTextChanged);
                    // The text at subscription time is kept in rtfTextsBeforeChange, keyed by the
                    // control.
                    page.rtfTextsBeforeChange[control] = control.Text;
                };
                #endregion
            }
        }


        /// <summary>
        /// Clears events
        /// </summary>
        public static void DisposePage(CertificatePage page)
        {
            // A null page is accepted and left alone.
            if (page == null)
            {
                return;
            }

            // Events are removed from the whole control tree before the background image is
            // disposed and the reference cleared.
            DisposeControls(page.Controls, page);

            page.BackgroundImage?.Dispose();
            page.BackgroundImage = null;
        }

        /// <summary>
        /// Children are handled before their parent, so nested editors are unhooked at every depth.
        /// Controls are matched by the exact string their ToString returns; any other string falls
        /// through with nothing removed.
        /// </summary>
        private static void DisposeControls(Control.ControlCollection controls, CertificatePage page)
        {
            foreach (Control control in controls)
            {
                DisposeControls(control.Controls, page);

                switch (control.ToString())
                {
                    case "DevExpress.XtraEditors.CheckEdit":
                    case "DevExpress.XtraEditors.ComboBoxEdit":
                    case "Reports.CustomControls.NoUnitComboBoxEdit":
                    case "DevExpress.XtraEditors.DateEdit":
                    case "DevExpress.XtraEditors.MemoEdit":
                    case "Reports.CustomControls.SignaturePictureEdit":
                    case "DevExpress.XtraEditors.PictureEdit":
                        (control as DevExpress.XtraEditors.BaseEdit).EditValueChanging -= page.OnEditValueChanging;

                        DevExpress.XtraEditors.BaseEdit editControl = (control as DevExpress.XtraEditors.BaseEdit);
                        // Both click handlers are removed whichever one was attached; removing a
                        // delegate that was never added has no effect.
                        editControl.Properties.Click -= comboBoxEdit_Properties_Click;
                        editControl.Properties.Click -= dateEdit_Properties_Click;

                        editControl.Leave -= leaveBaseEditEventHandler;
                        leaveBaseEditEventHandler = null;

                        // Finally, the event list that DevExpress keeps for the editor is
                        // disposed.
                        DevExpress.Utils.Helpers.ComponentEventsHelper.Events(editControl).Dispose();
                        break;
                    case "DevExpress.XtraRichEdit.RichEditControl":
                        (control as DevExpress.XtraRichEdit.RichEditControl).RtfTextChanged -= page.OnRtfTextChanged;

                        (control as DevExpress.XtraRichEdit.RichEditControl).Leave -= leaveRtfTextEventHandler;

                        break;
                    case "DevExpress.XtraGrid.GridControl":
                        // In grids the handlers sit on each column's repository editor, so the
                        // column editors of every non-null view are unhooked.
                        foreach(GridView view in (control as DevExpress.XtraGrid.GridControl).Views)
                        {
                            if (view != null)
                            {
                                foreach (DevExpress.XtraGrid.Columns.GridColumn col in view.Columns)
                                {
                                    if (col.ColumnEdit != null)
                                    {
                                        col.ColumnEdit.EditValueChanged -= tryConvertEditValueHandler;
                                        col.ColumnEdit.Click -= comboBoxEdit_Properties_Click;
                                        col.ColumnEdit.EditValueChanging -= page.OnEditValueChanging;
                                    }
                                }
                            }
                        }
                        break;
                }
            }
        }

    }
}
