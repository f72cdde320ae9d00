using DevExpress.XtraTreeList.Nodes;
using InterLayer.Measurements.DataSets.Inspections;
using InterLayer.Measurements.DataSets.Measurement;
using Manager.AppUtility;
using Manager.Controls.Browser;
using Manager.Database;
using Manager.Database.DataSets;
using Manager.Database.GUIDataHelper;
using Manager.Database.Interfaces;
using Manager.InspectionControls;
using Manager.ReportWizard;
using Manager.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraPrinting;
using Ion.Tools.Results;
using CommonControls.ExtendedControls;

namespace Manager.Helpers
{
    public static class TableViewControlHelper
    {
        #region IBaseObject Creation Methods

        /// <summary>
        /// creates a <see cref="BaseObjects"/> out of the <see cref="TreeListNode"/> and the <see cref="ITreeViewData"/>
        /// </summary>
        /// <param name="treelistNode">the object containing the Header information to be converted</param>
        /// <param name="treeViewdata">the Element to be converted</param>
        public static IBaseObject CreateCustomInspectionObject(TreeListNode treelistNode, ITreeViewData treeViewdata)
        {
            return CustomInspectionUpdate(GetFunctionPath(treelistNode), treeViewdata);
        }

        /// <summary>
        /// creates a new <see cref="BaseObjects"/> out of the <see cref="TreeListNode"/> and the <see cref="ITreeViewData"/>
        /// </summary>
        /// <param name="functionPath">the data to be transferred to the IBaseObject </param>
        /// <param name="treeViewdata">the object containing the Header information to be converted </param>
        /// <returns>IBaseObject data(Function Header ) with the newly updated Paths </returns>
        private static IBaseObject CustomInspectionUpdate(string functionPath, ITreeViewData treeViewdata)
        {
            try
            {
                CustomInspectionViewObject temp = new CustomInspectionViewObject(treeViewdata)
                {
                    FunctionPath = functionPath
                };
                return temp;
            }
            catch (Exception e)
            {
                throw new Exception("error on update Function", e);
            }
        }

        /// <summary>
        /// Get the functionpath of a node
        /// </summary>
        public static string GetFunctionPath(TreeListNode node)
        {
            // The path is built from the node up to the root, joining display texts of column 1
            // with '/'. For example, root "A", child "B" and node "C" give "A/B/C", and a null
            // node gives an empty string.
            string functionPath = string.Empty;
            while (node != null)
            {
                if (string.IsNullOrEmpty(functionPath))
                {
                    functionPath = node.GetDisplayText(1);
                }
                else
                {
                    // Each ancestor's text is put in front, so the root ends up first.
                    functionPath = functionPath.Insert(0, node.GetDisplayText(1) + "/");
                }

                node = node.ParentNode;
            }
            return functionPath;
        }

        /// <summary>
        /// Fills an functionView with <see cref="TreeListNode"/> data and <see cref="ITreeViewData"/> data, <see cref="ITreeViewData"/> inherits from <see cref="FunctionViewObject"/> 
        /// </summary>
        /// <param name="treelistNode">the object containing the Header information to be converted </param>
        /// <param name="treeViewData">FunctionViewObject child </param>
        public static IBaseObject FillFunctionViewData(TreeListNode treelistNode, ITreeViewData treeViewData)
        {
            return FunctionUpdate(GetFunctionPath(treelistNode), treeViewData);
        }

        /// <summary>
        /// creates a new <see cref="BaseObjects"/> out of the <see cref="TreeListNode"/> and the <see cref="ITreeViewData"/>
        /// </summary>
        /// <param name="functionPath">the data to be transferred to the <see cref="BaseObjects"/> </param>
        /// <param name="treeViewData">the object containing the Header information to be converted </param>
        /// <returns>IBaseObject data(Function Header ) with the newly updated Paths </returns>
        private static IBaseObject FunctionUpdate(string functionPath, ITreeViewData treeViewData)
        {
            try
            {
                // When no measurement matches the id, FirstOrDefault passes null to the
                // constructor.
                MeasurementInterlayerObject temp = new MeasurementInterlayerObject(InterLayer.InterLayer.IntLayer.Measurements.FirstOrDefault(item => item.Id == treeViewData.ObjectID), treeViewData)
                {
                    FunctionPath = functionPath
                };
                return temp;
            }
            catch (Exception e)
            {
                throw new Exception("error on update Function", e);
            }
        }

        /// <summary>
        /// creates a <see cref="InspectionViewObject"/> out of the <see cref="TreeListNode"/> and the <see cref="ITreeViewData"/>
        /// </summary>
        /// <param name="treelistNode">the object containing the Header information to be converted</param>
        /// <param name="treeViewData">FunctionViewObject child </param>
        public static IBaseObject CreateInspectionObject(TreeListNode treelistNode, ITreeViewData treeViewData)
        {
            return InspectionUpdate(GetFunctionPath(treelistNode), treeViewData);
        }

        /// <summary>
        /// creates a new <see cref="InspectionViewObject"/> out of the <see cref="TreeListNode"/> and the <see cref="ITreeViewData"/>
        /// </summary>
        /// <param name="functionPath">the data to be transferred to the BaseObjects </param>
        /// <param name="treeViewData"> FunctionViewObject child </param>
        /// <returns>IBaseObject data(Function Header ) with the newly updated Paths </returns>
        private static IBaseObject InspectionUpdate(string functionPath, ITreeViewData treeViewData)
        {
            try
            {
                // When no inspection matches the id, null is passed to the constructor.
                InspectionViewObject temp = new InspectionViewObject(InterLayer.InterLayer.IntLayer.Inspections.FirstOrDefault(item => item.Id == treeViewData.ObjectID), treeViewData)
                {
                    FunctionPath = functionPath
                };

                // The XML is loaded after FunctionPath is set, because the initializer runs before
                // this call.
                temp.LoadFromXML();

                return temp;
            }
            catch (Exception e)
            {
                throw new Exception("error on update Function", e);
            }
        }

        /// <summary>
        /// creates a new <see cref="AutotestlayerObject"/> with the function path of the node
        /// </summary>
        /// <param name="treelistNode">the node whose path is used</param>
        /// <param name="treeViewData">the autotest data</param>
        /// <param name="children">the child elements of the autotest</param>
        public static IBaseObject CreateAutotestObject(TreeListNode treelistNode, ITreeViewData treeViewData, List<ITreeViewData> children)
        {

            return AutotestsUpdate(GetFunctionPath(treelistNode), treeViewData, children);
        }

        /// <summary>
        /// creates a new <see cref="IBaseObject"/> out of the <see cref="TreeListNode"/> and the <see cref="ITreeViewData"/>
        /// </summary>
        /// <param name="functionPath">the data to be transferred to the IBaseObject </param>
        /// <param name="treeViewData">the object containing the Header information to be converted </param>
        /// <returns>IBaseObject data(Function Header ) with the newly updated Paths </returns>
        private static IBaseObject AutotestsUpdate(string functionPath, ITreeViewData treeViewData, List<ITreeViewData> children)
        {
            try
            {
                AutotestlayerObject temp = new AutotestlayerObject(treeViewData, children)
                {
                    FunctionPath = functionPath
                };

                return temp;
            }
            catch (Exception e)
            {
                throw new Exception("error on update AutotestData", e);
            }
        }
        /// <summary>
        /// creates a new <see cref="AutotestlayerObject"/> without a function path
        /// </summary>
        /// <param name="treeViewData">the autotest data</param>
        /// <param name="children">the child elements of the autotest</param>
        public static IBaseObject CreateAutotestObject(ITreeViewData treeViewData, List<ITreeViewData> children)
        {
            return AutotestsUpdate(treeViewData, children);
        }

        /// <summary>
        /// creates a new <see cref="IBaseObject"/> out of the <see cref="ITreeViewData"/>
        /// </summary>
        /// <param name="treeViewData">the object containing the Header information to be converted </param>
        /// <returns>IBaseObject data(Function Header ) </returns>
        private static IBaseObject AutotestsUpdate(ITreeViewData treeViewData, List<ITreeViewData> children)
        {
            try
            {
                return new AutotestlayerObject(treeViewData, children);
            }
            catch (Exception e)
            {
                throw new Exception("error on update AutotestData", e);
            }
        }

        #endregion

        #region EDIT Inspection

        public static void ShowEditInspectionForm(InspectionViewObject inspection, bool editable = true)
        {
            var imported = new InspectionInterlayerObject(inspection);
            // Non-medical regions use the edit form with commit or rollback; medical regions use
            // the function editor.
            if (!CommonControls.Medical.MoUtils.IsMedicalRegion(Constants.CurrentRegion))
            {
                using (var form = new EditInspection(imported, editable))
                {
                    form.ShowDialog();
                    if (form.DialogResult == DialogResult.OK)
                    {
                        // The changes are committed first, then the view object reloads its XML so
                        // that it shows them.
                        form.CommitChanges();
                        inspection.LoadFromXML();
                    }
                    else
                    {
                        form.RollBackChanges();
                    }
                }
            }

            else
            {
                var inspectionForm = new CommonControls.Medical.EditFunction().WithValue(inspection.xInspection).ForView();
                // Cancel leaves the inspection untouched; any other result applies the edited
                // function element.
                if (inspectionForm.ShowDialog() == DialogResult.Cancel)
                    return;

                inspection.LoadFromXML(inspectionForm.FunctionElement);
                // The tree data is updated from the inspection after the reload, so it receives
                // the new status and element.
                inspection.TreeVieeDataInfo.Status = inspection.Status;
                inspection.TreeVieeDataInfo.Element = inspection.xInspection;
            }
        }

        public static void ShowCustomEditInspectionForm(CustomInspectionViewObject inspection, bool editable = true)
        {
            using (var form = new EditCustomInspection(new CustomInspectionBaseObject(inspection), FunctionControlEditMode.View))
            {
                form.ShowDialog();
                if (form.DialogResult == DialogResult.OK)
                {
                    // On OK the value is only reloaded; no commit is called here.
                    inspection.ReloadDataValue();
                }
                else
                {
                    form.RollBackChanges();
                }
            }
        }
        #endregion

        #region PrintPreview

        /// <summary>
        /// Returns the dialog result, or Abort when there is no graph row with XML or when an error
        /// occurs.
        /// </summary>
        public static DialogResult ShowGraphDialog(IBaseObject selectedIBaseObject, object focusedRowObject)
        {
            try
            {
                using (var form = new EditFunctionContainer(selectedIBaseObject.TreeVieeDataInfo))
                {
                    // This check does not use the value test that CreateGraphForms applies, so the
                    // container can open with no graph forms.
                    if (selectedIBaseObject.RowDataSets.Any(x => x.CategoryIndex == DataHelper.CategoryIndex.Graphs && x.Xml != null))
                    {
                        var forms = CreateGraphForms(selectedIBaseObject);

                        foreach (var graph in forms)
                        {
                            graph.MdiParent = form;
                            graph.Show();
                        }

                        // The graph whose row object is the focused row becomes the active child;
                        // with no match, null is passed.
                        form.SetSelectedMdiChild(forms.FirstOrDefault(x => x.TableRowGraph == focusedRowObject));

                        return form.ShowDialog();
                    }
                }

            }
            catch (Exception ex)
            {
                MLogger.WriteError("Error on function edit click", ex, true);
            }
            return DialogResult.Abort;
        }

        /// <summary>
        /// Creates one form for each graph row whose XML has values; if the value check fails, the
        /// graph is still included.
        /// </summary>
        public static List<GraphRibbonForm> CreateGraphForms(IBaseObject selectedIBaseObject)
        {
            var graphForms = new List<GraphRibbonForm>();
            if (selectedIBaseObject.RowDataSets == null)
                return graphForms;
            foreach (var tableRowData in selectedIBaseObject.RowDataSets.Where(x => x.CategoryIndex == DataHelper.CategoryIndex.Graphs))
            {
                if (tableRowData.Xml != null)
                {
                    var hasValues = Database.Graphs.GraphHelper.GraphHasValues(tableRowData.Xml);
                    if (!hasValues.IsSuccess || hasValues.Value)
                    {
                        var graphForm = new GraphRibbonForm(tableRowData);
                        graphForms.Add(graphForm);
                    }

                }
            }
            return graphForms;
        }


        public static void ShowPrintPreview(List<IPrintable> printableControls, ITreeViewData tvData)
        {
            var dataToPrint = new List<Tuple<UserData, Instrument>>();
            foreach (var instrument in tvData.GetInstrumentInfo())
                dataToPrint.Add(new Tuple<UserData, Instrument>(((tvData as TVDMeasurementWithUserData))?.GetUserData(), instrument));
            var report = new ResultsPrintPreviewHeaderXtraReport(printableControls.Select(x => x as Control), true, dataToPrint);
            report.RequestParameters = false;
            var parms = new System.Collections.Generic.Dictionary<string, object>();
            parms.Add("Operator", ApplicationSettings.ApplicationSettingsPoco.Operator);
            parms.Add("Location", ApplicationSettings.ApplicationSettingsPoco.Location);
            // The measurement is passed as a parameter only for measurements whose instruments are
            // not virtual.
            if (tvData is TVDMeasurement && !((tvData as TVDMeasurement).Instruments.IsVirtual() ))
                parms.Add("Measurement", tvData);
            // The parameters must be filled before CreateDocument so that the header uses them.
            report.FillParameters(parms);
            report.CreateDocument();
            var tool = new ReportPrintToolEx(report, false);
            DevHelper.PrintHelper.SetPrintingCommand(tool.PrintingSystem);
            tool.ShowRibbonPreview();
        }
        #endregion
    }
}
