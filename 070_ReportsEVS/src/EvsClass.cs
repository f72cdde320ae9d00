/*
 * Builds the wizard data for an EVS certificate report from a tree of recursive tree-view nodes.
 * CreateWizardData first works out which measurement, inspection or autotest is focused. It then
 * moves to the tree node whose ObjectID is 0x76 and calls FillStructureCollection. That method
 * walks the structure objects below the node and fills a two-table DataSet: one "Appliances" row
 * per structure node holding property values, and one "Measurements" row per inspection or
 * measurement holding formatted text columns and a group name. The focus ids passed down the
 * recursion limit which child nodes produce rows, and a running group counter numbers consecutive
 * blocks of rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using Manager.Database;
using Manager.Database.GUIDataHelper;
using Manager.Database.Interfaces;
using Manager.AppUtility;
using WData;
using WData.Exceptions;
using WData.Interfaces;
using InterLayer.Wizard.WizardParameters;
using InterLayer.Common.CommonSimpleNodes;
using ResourceDealer.Properties;
using static InterLayer.InterLayer;
using DHelper = Manager.Database.GUIDataHelper;
using DataSets = Manager.Database.DataSets;

namespace Reports.EVS
{
    /// <summary>
    /// Base for EVS report plugins. The fields below are rebuilt on each CreateWizardData call and
    /// shared by the private fill methods during that call.
    /// </summary>
    public abstract class EVSClass : ReportPlugin
    {
        /// <summary>
        /// Wizard result of the current CreateWizardData call. It is also passed to thrown
        /// WizardDataExceptions.
        /// </summary>
        protected WizardData wizard;
        /// <summary>
        /// DataSet built by createDataSet and filled during the tree walk. The same object becomes
        /// the page object's ApplianceList.
        /// </summary>
        private WizardApplianceCollection applDataSets;
        /// <summary>
        /// ObjectIDs of child structure nodes whose properties and measurements are added in
        /// FillStructureCollection, besides the 0x76 node itself.
        /// </summary>
        private int[] ObjectIds = new int[] { 0x75, 0x73, 0x71 };
        /// <summary>
        /// ObjectIDs from which CreateWizardData searches downward, through first children, for the
        /// 0x76 node instead of climbing parents.
        /// </summary>
        private int[] ParentIds = new int[] { 0, 1, 2, 9, 10 };

        /// <summary>
        /// Returns a WizardData holding one WizardPATObject page for the 0x76 node nearest the
        /// first focused node. It throws WizardDataException NO_DATA_FOR_CERTIFICATE when no such
        /// node can be reached.
        /// </summary>
        public override WizardData CreateWizardData(DHelper.RecursiveTreeViewdataCollection recursiveColl, IEnumerable<ITreeViewData> focusedTVD,
            string certName)
        {
            this.wizard = new WizardData { ReportFilter = recursiveColl.ReportFilter };
            // "-1" means "nothing of this kind focused". The fill methods compare against this
            // literal to decide which children produce rows.
            var measId = "-1";
            var autoTstId = "-1";
            var visInpId = "-1";
            try
            {
                // Only the first focused item is used; further focused items are ignored.
                DHelper.RecursiveTreeViewData focusedRecData = recursiveColl.FindById(focusedTVD.First().Id);
                // A focused measurement records its id and steps to its parent. If that parent is
                // an autotest, the autotest id is recorded too and the walk steps up once more.
                // Example: a measurement M under autotest A leaves measId=M, autoTstId=A and
                // focusedRecData on A's parent.
                if (focusedRecData.iTVD is TVDMeasurement)
                {
                    measId = focusedRecData.Id;
                    focusedRecData = focusedRecData.Parent;
                    if (focusedRecData.iTVD is TVDAutotest)
                    {
                        autoTstId = focusedRecData.Id;
                        focusedRecData = focusedRecData.Parent;
                    }
                }
                else if (focusedRecData.iTVD is TVDInspection)
                {
                    visInpId = focusedRecData.Id;
                    focusedRecData = focusedRecData.Parent;
                    if (focusedRecData.iTVD is TVDAutotest)
                    {
                        autoTstId = focusedRecData.Id;
                        focusedRecData = focusedRecData.Parent;
                    }
                }
                else if (focusedRecData.iTVD is TVDAutotest)
                {
                    autoTstId = focusedRecData.Id;
                    focusedRecData = focusedRecData.Parent;
                }
                // From a node in ParentIds the search descends through first children only,
                // throwing when it hits a leaf. From any other node it climbs parents, throwing
                // when it reaches a node with ObjectID 0.
                if (this.ParentIds.Contains(focusedRecData.iTVD.ObjectID))
                {
                    while (focusedRecData.iTVD.ObjectID != 0x76)
                    {
                        if (focusedRecData.Children.Count() == 0)
                            throw new WizardDataException(WizardDataErrorType.NO_DATA_FOR_CERTIFICATE, 0x76, this.wizard);
                        focusedRecData = focusedRecData.Children.First();
                    }
                }
                else
                {
                    while (focusedRecData.iTVD.ObjectID != 0x76)
                    {
                        focusedRecData = focusedRecData.Parent;
                        if (focusedRecData.iTVD.ObjectID == 0)
                            throw new WizardDataException(WizardDataErrorType.NO_DATA_FOR_CERTIFICATE, 0x76, this.wizard);
                    }
                }
                this.FocusedData = focusedRecData;
                // Records the resolved 0x76 node's id as the certificate creator in the wizard
                // header.
                this.wizard.Header.CertificateCreatorId.Add(this.FocusedData.iTVD.Id);
                // A fresh DataSet is created per call, so rows from an earlier call never leak
                // into this one.
                this.applDataSets = this.createDataSet();
                WizardPATObject pageObject = new WizardPATObject();
                this.FillStructureCollection(focusedRecData, pageObject, measId, autoTstId, visInpId, true, 0);
                // Every Measurements row, including rows found under child structure nodes, is
                // reassigned to the focused 0x76 node. As a result, the report lists all of them
                // under that one Appliances row.
                for (int i = 0; i < this.applDataSets.Tables["Measurements"].Rows.Count; i++)
                {
                    this.applDataSets.Tables["Measurements"].Rows[i].SetField<string>("applianceid", focusedRecData.Id);
                }
                // Removes Appliances rows that no Measurements row now points to. Rows still in
                // the Added state are removed outright by DataRow.Delete, so j steps back to
                // revisit the row that slid into this index. Example: if rows [U, C1, C2] exist
                // and every measurement now points to U, only U remains.
                for (int j = 0; j < this.applDataSets.Tables["Appliances"].Rows.Count; j++)
                {
                    DataRow row = this.applDataSets.Tables["Appliances"].Rows[j];
                    if (!this.applDataSets.Tables["Measurements"].AsEnumerable().Any<DataRow>(x => x.Field<string>("applianceid") == row["applianceid"].ToString()))
                    {
                        row.Delete();
                        j--;
                    }
                }
                // Collects non-virtual instruments as (name, serial) tuples. Distinct then drops
                // repeats because Tuple compares by value.
                List<Tuple<string, string>> instruments = new List<Tuple<string, string>>();
                foreach (Manager.Database.GUIDataHelper.Instrument instrument in pageObject.Instruments)
                {
                    if (!instrument.IsVirtual)
                    {
                        instruments.Add(new Tuple<string, string>(instrument.MIName, instrument.Serial));
                    }
                }
                instruments = instruments.Distinct().ToList();
                // The first instrument fills wizard parameters 30 and 0x1f, the second fills 0x20
                // and 0x21. Any further instruments are not written.
                if (instruments.Count > 0)
                {
                    WizardDataHelper.addStoredData(this.CertificateDefinition.WizardParameters.GetById(30), pageObject, instruments[0].Item1);
                    WizardDataHelper.addStoredData(this.CertificateDefinition.WizardParameters.GetById(0x1f), pageObject, instruments[0].Item2);
                }
                if (instruments.Count > 1)
                {
                    WizardDataHelper.addStoredData(this.CertificateDefinition.WizardParameters.GetById(0x20), pageObject,
                                    instruments[1].Item1);
                    WizardDataHelper.addStoredData(this.CertificateDefinition.WizardParameters.GetById(0x21), pageObject,
                                    instruments[1].Item2);
                }
                // Attaches the filled page to the wizard and links it back, using the 0x76 node's
                // id as the page id.
                this.wizard.WizardStructureObjectList.Add(pageObject);
                pageObject.WizardData = wizard;
                pageObject.Id = focusedRecData?.Id;
                this.FocusedData = focusedRecData;


            }
            catch (Exception e)
            {

                throw e;

            }
            return this.wizard;
        }

        /// <summary>
        /// Recursive tree walk. It fills the page object's stored data, the Appliances rows and the
        /// Measurements rows for recData and for every visible child structure node below it. The
        /// three id strings and the group counter are threaded through every call.
        /// </summary>
        protected virtual void FillStructureCollection(DHelper.RecursiveTreeViewData recData, WizardPATObject pageObject,
            string measID, string autotstID, string visinpID, bool isFirst, int groupValue)
        {
            ITreeViewData treeData = null;
            int currentGroup = groupValue;
            try
            {
                treeData = recData.iTVD;
                // Replaces the node's children with only the visible ones before the Count checks.
                // A node whose children are all hidden therefore adds no properties or
                // measurements.
                treeData.Children = recData.TvdVisibleChildren;
                // The 0x76 node is handled here with its own properties, calculated properties and
                // measurements. Its structure-object children are handled in the loop below.
                if (((treeData is TVDStructureObject) && (treeData.ObjectID == 0x76)) && (treeData.Children.Count != 0))
                {
                    PropertyParameterCollection parameters = Manager.Database.ParameterHelper.getParameterCollection(new SelectedObject
                                    {
                                        TvData = treeData,
                                        ShownObjectDefinition = IntLayer.StructureObjects.GetById(treeData.ObjectID)
                                    });
                    // Property values go both into the page's stored-data collection and into this
                    // node's Appliances row. fillTables runs before fillTableWithMeasurment, so
                    // the Appliances row keyed by this id already exists when measurement rows
                    // referencing it are added.
                    this.addPropertiesToStoredDataCollection(pageObject.WizardObjectData.WizardStoredData, parameters);
                    this.fillTables(this.applDataSets, parameters, treeData, treeData.Id);
                    // Wizard parameters with value data type 0x18 are the calculated ones handled
                    // by addWizardCalculatedProperties.
                    IEnumerable<WizardParameter> listWizardCalcPars = from x in this.CertificateDefinition.WizardParameters
                                                                      where x.ValueDataType.Id == 0x18
                                                                      select x;
                    this.addWizardCalculatedProperties(listWizardCalcPars, treeData, treeData);
                    currentGroup = this.fillTableWithMeasurment(pageObject, recData, treeData, currentGroup, measID, autotstID, visinpID, true);
                }
                // Every call, recursive ones included, overwrites this id with its own node's id.
                pageObject.MainWizardStructureObjectId = recData.iTVD.Id;
                foreach (DHelper.RecursiveTreeViewData childRecData in from x in recData.Children
                                                                where x.VisibleInReport
                                                                select x)
                {
                    treeData = childRecData.iTVD;
                    treeData.Children = childRecData.TvdVisibleChildren;
                    ITreeViewData parentData = childRecData.Parent.iTVD;
                    // A child structure node with an ObjectID from ObjectIds and at least one
                    // visible child gets its own Appliances row and its measurements. The group
                    // counter returned is carried into the next sibling.
                    if (((treeData is TVDStructureObject) && this.ObjectIds.Contains(treeData.ObjectID)) && (treeData.Children.Count != 0))
                    {
                        PropertyParameterCollection childParameters = Manager.Database.ParameterHelper.getParameterCollection(new SelectedObject
                                        {
                                            TvData = treeData,
                                            ShownObjectDefinition = IntLayer.StructureObjects.GetById(treeData.ObjectID)
                                        });
                        this.addPropertiesToStoredDataCollection(pageObject.WizardObjectData.WizardStoredData, childParameters);
                        this.fillTables(this.applDataSets, childParameters, treeData, treeData.Id);
                        currentGroup = this.fillTableWithMeasurment(pageObject, childRecData, treeData, currentGroup, measID, autotstID, visinpID, true);
                    }
                    // Recursion goes into every structure-object child, whether or not it matched
                    // above. isFirst is false for these calls but is not used further in this
                    // method.
                    if (treeData is TVDStructureObject)
                    {
                        this.FillStructureCollection(childRecData, pageObject, measID, autotstID, visinpID, false, currentGroup);
                    }
                }
                (pageObject.WizardObjectData as WizardObjectDataClassPAT).ApplianceList = this.applDataSets;
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }

        /// <summary>
        /// Adds one Measurements row per qualifying inspection or measurement child of
        /// recursiveData, recursing into matching autotests. Returns the updated group counter so
        /// numbering continues across siblings and recursion levels.
        /// </summary>
        private int fillTableWithMeasurment(WizardPATObject srtucturePatObject, DHelper.RecursiveTreeViewData recursiveData, ITreeViewData applianceObject, int groupValue,
            string measID, string autotestID, string visualID, bool isFirst)
        {
            DataRow row = null;
            // Caption of measurement parameter 1, used as the label in front of each inspection's
            // test date.
            string dateCaption = IntLayer.MeasurementParameters.GetById(1).Caption;
            // When this call was reached through an autotest, parentData is that autotest, and its
            // name is added to the group names of the rows.
            ITreeViewData parentData = recursiveData.iTVD;
            DHelper.RecursiveTreeViewData structureRecData = recursiveData;
            // Kind ("Vis" or "Mes") and structure path of the previous row in this call. A change
            // in either starts a new group number.
            string lastRowKind = "";
            string lastStructurePath = "";
            foreach (DHelper.RecursiveTreeViewData childRecData in from x in recursiveData.Children
                                                            where x.VisibleInReport
                                                            select x)
            {
                StringBuilder resultsBuilder = new StringBuilder();
                StringBuilder limitsBuilder = new StringBuilder();
                StringBuilder statusBuilder = new StringBuilder();
                StringBuilder parametersBuilder = new StringBuilder();
                string structurePath = "";
                ITreeViewData iTVDM = childRecData.iTVD;
                string name = "";
                string valueToCaption = "";
                // Inspections are taken only when no measurement is focused. When an autotest is
                // focused, inspections directly under a structure node (isFirst true) are skipped;
                // only those reached through the autotest recursion count.
                if (((iTVDM is TVDInspection) && (measID == "-1")) && !((autotestID != "-1") & isFirst))
                {
                    // With no inspection focused every inspection qualifies, otherwise only the
                    // focused one does. Example: visualID "I7" keeps I7 and skips I8.
                    if (!(visualID != "-1") || !(iTVDM.Id != visualID))
                    {
                        Instruments instrumentInfo = iTVDM.GetInstrumentInfo();
                        Instruments instList = srtucturePatObject.Instruments;
                        // Adds only instruments whose GuId is not already in the page's instrument
                        // list.
                        IEnumerable<Instrument> collection = from i in instrumentInfo
                                                             where instList.All<Instrument>((l) => l.GuId != i.GuId)
                                                             select i;
                        srtucturePatObject.Instruments.AddRange(collection);
                        row = this.applDataSets.Tables["Measurements"].Rows.Add(new object[] { iTVDM.Id, applianceObject.Id });
                        ITreeViewData treeVisNodeData = iTVDM;
                        int level;
                        // Custom inspections read their rows from CustomInspectionBaseObject and
                        // indent 8 spaces per level. Standard inspections below indent 6 spaces
                        // per level.
                        if (iTVDM is TVDCustomInspection)
                        {
                            DataSets.CustomInspectionBaseObject cIDObject = new DataSets.CustomInspectionBaseObject(iTVDM);
                            name = iTVDM.Name ?? "";
                            valueToCaption = "(" + dateCaption + ":" + DHelper.DatasourceHelper.ValueToCaption(cIDObject.TestDate) + ")";
                            foreach (DataSets.IRowObject rowObject in cIDObject.Values)
                            {
                                string indent = "";
                                for (int i = 0; i < (rowObject as DataSets.CIDRowObject).Definition.LevelIndent; i++)
                                {
                                    indent = indent + "        ";
                                }
                                resultsBuilder.AppendLine(indent + (rowObject as DataSets.CIDRowObject).Name);
                                // Exactly one Status line is written for each Results line, empty
                                // when a row has no value, so the two columns stay aligned line by
                                // line.
                                if ((rowObject as DataSets.CIDRowObject).Value != null)
                                {
                                    statusBuilder.AppendLine((rowObject as DataSets.CIDRowObject).Value.Caption);
                                }
                                else
                                {
                                    statusBuilder.AppendLine("");
                                }
                            }
                        }
                        else
                        {
                            // The view object is built from the inspection definition whose Id
                            // equals the node's ObjectID. LoadFromXML must run before Values is
                            // read.
                            DataSets.InspectionViewObject inspectionObject = new DataSets.InspectionViewObject(IntLayer.Inspections.FirstOrDefault<InterLayer.Measurements.DataSets.Inspections.Inspection>(delegate (InterLayer.Measurements.DataSets.Inspections.Inspection f)
                            {
                                return f.Id == treeVisNodeData.ObjectID;
                            }), treeVisNodeData);
                            name = IntLayer.Inspections.GetById(iTVDM.ObjectID).Caption;
                            valueToCaption = "(" + dateCaption + ":" + DHelper.DatasourceHelper.ValueToCaption(inspectionObject.TestDate) + ")";
                            inspectionObject.LoadFromXML();
                            foreach (object inspectionRow in inspectionObject.Values.OfType<DataSets.InspectionRowObject>())
                            {
                                string indent = "";
                                for (level = 0; level < (inspectionRow as DataSets.InspectionRowObject).LevelIndent; level++)
                                {
                                    indent = indent + "      ";
                                }
                                resultsBuilder.AppendLine(indent + (inspectionRow as DataSets.InspectionRowObject).Name);
                                if ((inspectionRow as DataSets.InspectionRowObject).Value != null)
                                {
                                    statusBuilder.AppendLine((inspectionRow as DataSets.InspectionRowObject).Value.Caption);
                                }
                                else
                                {
                                    statusBuilder.AppendLine("");
                                }
                            }
                        }
                        // The loop body runs once and ends at the break. It builds the structure
                        // path by walking up to the 0x76 ancestor and prepending each
                        // structure-object name with "/". Example: recursiveData "Room" under 0x76
                        // node "Unit" gives "Unit/Room". If recursiveData is itself the 0x76 node,
                        // the path is just its name.
                        structureRecData = recursiveData;
                        while (true)
                        {
                            if (structureRecData.iTVD is TVDStructureObject)
                            {
                                structurePath = structureRecData.iTVD.Name;
                            }
                            while (structureRecData.iTVD.ObjectID != 0x76)
                            {
                                structureRecData = structureRecData.Parent;
                                if ((structureRecData.iTVD is TVDStructureObject) && (structurePath != ""))
                                {
                                    structurePath = structureRecData.iTVD.Name + "/" + structurePath;
                                    continue;
                                }
                                structurePath = structureRecData.iTVD.Name;
                            }
                            // A new group number starts when the previous row was a measurement or
                            // had a different structure path. Consecutive inspections from the
                            // same place share one number.
                            if (lastRowKind == "Mes")
                            {
                                groupValue++;
                            }
                            else if (lastStructurePath != structurePath)
                            {
                                groupValue++;
                            }
                            lastStructurePath = structurePath;
                            lastRowKind = "Vis";
                            this.fillWizardRowData("mid", row, iTVDM.Id);
                            this.fillWizardRowData("Name", row, name + "  " + valueToCaption + "  " + structurePath);
                            this.fillWizardRowData("Results", row, resultsBuilder.ToString());
                            this.fillWizardRowData("StatusAll", row, iTVDM.Status.Caption);
                            this.fillWizardRowData("Status", row, statusBuilder.ToString());
                            this.fillWizardRowData("Comment", row, iTVDM.Comment);
                            // Zero-pads the group number to three digits so group names sort in
                            // order as text. Example: 5 becomes "005", 42 becomes "042", 123 stays
                            // "123".
                            string groupPrefix = "";
                            if (groupValue < 10)
                            {
                                groupPrefix = "00";
                            }
                            else if ((groupValue >= 10) && (groupValue < 100))
                            {
                                groupPrefix = "0";
                            }
                            if (parentData is TVDAutotest)
                            {
                                // The group name is the padded number, the literal "?_%", then the
                                // autotest name when there is one, and finally the inspections
                                // resource text.
                                this.fillWizardRowData("GroupName", row, string.Concat(new object[] { groupPrefix, groupValue, "?_%", parentData.Name, "  -  ", Resources.VisualInspections }));
                            }
                            else
                            {
                                this.fillWizardRowData("GroupName", row, string.Concat(new object[] { groupPrefix, groupValue, "?_%", Resources.VisualInspections }));
                            }
                            this.fillWizardRowData("RowType", row, TableRowType.VisualInspection.ToString());
                            break;
                        }
                    }
                }
                else if (((iTVDM is TVDMeasurement) && (visualID == "-1")) && !((autotestID != "-1") & isFirst))
                {
                    // With no measurement focused every measurement qualifies, otherwise only the
                    // one whose id equals measID does.
                    if (!(measID != "-1") || !(iTVDM.Id != measID))
                    {
                        Instruments instrumentInfo = iTVDM.GetInstrumentInfo();
                        Instruments instList = srtucturePatObject.Instruments;
                        IEnumerable<Instrument> collection = from i in instrumentInfo
                                                             where instList.All<Instrument>((l) => l.GuId != i.GuId)
                                                             select i;
                        srtucturePatObject.Instruments.AddRange(collection);
                        // A measurement whose id already has a row is skipped entirely, so a
                        // repeated visit adds no duplicate row.
                        if (!this.applDataSets.Tables["Measurements"].AsEnumerable().Any<DataRow>(x => x.Field<string>("mid") == iTVDM.Id))
                        {
                            row = this.applDataSets.Tables["Measurements"].Rows.Add(new object[] { iTVDM.Id, applianceObject.Id });
                            // Measurement values are loaded from the node's XML element, using a
                            // view for its ObjectID and the current region.
                            ObjectFunctionViewData viewData = new ObjectFunctionViewData(iTVDM.ObjectID, Constants.CurrentRegion);
                            viewData.LoadXMLData(iTVDM.Element);
                            // Only visible results, parameters and limits are considered. The
                            // category index then decides which text column each one feeds.
                            foreach (IMeasurementViewValue resultViewValue in from x in viewData.Values
                                                                              where x.Visible && ((((x is MvvResult) || (x is MvvParameter)) || (x is MvvLimit)))
                                                                              select x)
                            {
                                DataHelper.CategoryIndex categoryIndex = resultViewValue.CategoryIndex;
                                // The unsigned cast folds "category is 1 or 2" into one
                                // comparison. Values below 1 wrap to large numbers and fail the
                                // test.
                                if ((uint)(categoryIndex - 1) <= 1)
                                {
                                    if (resultViewValue.Value != null && (resultViewValue.Value != ""))
                                    {
                                        resultsBuilder.AppendLine(resultViewValue.Name + ":    " + resultViewValue.Value.ToString());
                                        // Writes one Limits line per limit whose value is not
                                        // empty. A null limit value still passes the filter and is
                                        // written as an empty line.
                                        foreach (IMeasurementViewValue mvVal in (resultViewValue as MvvResult).Limits.Where(x => x.Value != ""))
                                        {
                                            if (mvVal.Value != null)
                                            {
                                                limitsBuilder.AppendLine(resultViewValue.Name + ":    " + mvVal.Value.ToString());
                                            }
                                            else
                                            {
                                                limitsBuilder.AppendLine("");
                                            }
                                        }
                                        // Keeps Results and Limits the same height. A result
                                        // without limits adds an empty Limits line, and a result
                                        // with n limits adds n-1 empty Results lines. Example: 3
                                        // limits give 1 text line plus 2 empty lines in Results.
                                        if ((resultViewValue as MvvResult).Limits.Where(x => x.Value != "").Count() == 0)
                                        {
                                            limitsBuilder.AppendLine("");
                                        }
                                        else
                                        {
                                            for (int i = 1; i <= ((resultViewValue as MvvResult).Limits.Where(x => x.Value != "").Count() - 1); i++)
                                            {
                                                resultsBuilder.AppendLine();
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // A result without a value still lists its limits. Each
                                        // limit with a non-empty value gets a "Name:" line in
                                        // Results and a matching line in Limits.
                                        foreach (IMeasurementViewValue mvVal in (resultViewValue as MvvResult).Limits)
                                        {
                                            if ((mvVal.Value != null) && (mvVal.Value != ""))
                                            {
                                                resultsBuilder.AppendLine(resultViewValue.Name + ":");
                                                limitsBuilder.AppendLine(resultViewValue.Name + ":    " + mvVal.Value.ToString());
                                            }
                                        }
                                    }
                                }
                                else if (categoryIndex == DataHelper.CategoryIndex.Parameters)
                                {
                                    // A parameter with a value is written along with its chain of
                                    // child parameters, each on its own line.
                                    if ((resultViewValue.Value != null) && (resultViewValue.Value != ""))
                                    {
                                        parametersBuilder.AppendLine(resultViewValue.Name + ":    " + resultViewValue.Value.ToString());
                                        GetChildValue(resultViewValue, parametersBuilder);
                                    }
                                }
                            }
                            // Same single-pass structure path build as for inspections, here for
                            // measurement rows.
                            structureRecData = recursiveData;
                            while (true)
                            {
                                if (structureRecData.iTVD is TVDStructureObject)
                                {
                                    structurePath = structureRecData.iTVD.Name;
                                }
                                while (structureRecData.iTVD.ObjectID != 0x76)
                                {
                                    structureRecData = structureRecData.Parent;
                                    if ((structureRecData.iTVD is TVDStructureObject) && (structurePath != ""))
                                    {
                                        structurePath = structureRecData.iTVD.Name + "/" + structurePath;
                                        continue;
                                    }
                                    structurePath = structureRecData.iTVD.Name;
                                }
                                // A new group number starts when the previous row was an
                                // inspection or came from a different structure path.
                                if (lastRowKind == "Vis")
                                {
                                    groupValue++;
                                }
                                else if (lastStructurePath != structurePath)
                                {
                                    groupValue++;
                                }
                                lastStructurePath = structurePath;
                                lastRowKind = "Mes";
                                this.fillWizardRowData("mid", row, iTVDM.Id);
                                this.fillWizardRowData("Name", row, IntLayer.Measurements.GetById(iTVDM.ObjectID).Caption + "     " + structurePath);
                                this.fillWizardRowData("Results", row, resultsBuilder.ToString());
                                this.fillWizardRowData("Limits", row, limitsBuilder.ToString());
                                this.fillWizardRowData("StatusAll", row, iTVDM.Status.Caption);
                                this.fillWizardRowData("Status", row, statusBuilder.ToString());
                                this.fillWizardRowData("Parameters", row, parametersBuilder.ToString());
                                this.fillWizardRowData("Comment", row, iTVDM.Comment);
                                string groupPrefix = "";
                                if (groupValue < 10)
                                {
                                    groupPrefix = "00";
                                }
                                else if ((groupValue >= 10) && (groupValue < 100))
                                {
                                    groupPrefix = "0";
                                }
                                if (parentData is TVDAutotest)
                                {
                                    this.fillWizardRowData("GroupName", row, string.Concat(new object[] { groupPrefix, groupValue, "?_%", parentData.Name, "  -  ", Resources.Singletests }));
                                }
                                else
                                {
                                    this.fillWizardRowData("GroupName", row, string.Concat(new object[] { groupPrefix, groupValue, "?_%", Resources.Singletests }));
                                }
                                this.fillWizardRowData("RowType", row, TableRowType.Measurement.ToString());
                                break;
                            }
                        }
                    }
                }
                else if ((iTVDM is TVDAutotest) && ((autotestID == "-1") || (iTVDM.Id == autotestID)))
                {
                    groupValue++;
                    groupValue = this.fillTableWithMeasurment(srtucturePatObject, childRecData, applianceObject, groupValue, measID, autotestID, visualID, false);
                    groupValue++;
                }
            }
            return groupValue;
        }

        /// <summary>
        /// Appends "Caption:    Value" for each parameter in the chain reached through
        /// GetChildViewValue, stopping when the next child is null.
        /// </summary>
        private static void GetChildValue(IMeasurementViewValue item, StringBuilder parameters)
        {
            object childViewValue = item.GetChildViewValue();
            if (childViewValue != null)
            {
                parameters.AppendLine(((item.GetChildViewValue() as MvvParameter).Caption + ":    ") + (item.GetChildViewValue() as MvvParameter).Value.ToString());
                GetChildValue(childViewValue as MvvParameter, parameters);
            }
        }
        /// <summary>
        /// Writes calculated wizard parameters into the Appliances row of treeViewData, chosen by
        /// the caption of each value node. "BaseObject_Name" writes the parent's structure-object
        /// caption in upper case followed by ":". "Root_Caption" writes the parent's name only when
        /// its ObjectID is 0.
        /// </summary>
        private void addWizardCalculatedProperties(IEnumerable<WizardParameter> listWizardCalcPars,
           ITreeViewData treeViewDataParent, ITreeViewData treeViewData)
        {
            foreach (WizardParameter parameter in listWizardCalcPars)
            {
                foreach (WizardSimpleNode node in parameter.Values)
                {
                    switch (node.Caption)
                    {
                        case "BaseObject_Name":
                            this.addWizardCalculatedPropertyToTable(this.applDataSets, parameter,
                                IntLayer.StructureObjects.GetById(treeViewDataParent.ObjectID).Caption.ToUpper() + ":",
                                treeViewData.Id, true);
                            break;

                        case "Root_Caption":
                            if (treeViewDataParent.ObjectID == 0)
                            {
                                this.addWizardCalculatedPropertyToTable(this.applDataSets, parameter, treeViewDataParent.Name,
                                            treeViewData.Id, true);
                            }
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Gets or creates the Appliances row keyed by rowKeyString and writes the property into
        /// it. An empty property string creates the row but writes nothing.
        /// </summary>
        void addWizardCalculatedPropertyToTable(DataSet appsDataset, WizardParameter wParam, string property,
            string rowKeyString, bool overwrite)
        {
            DataRow row = null;
            // Rows.Contains and Rows.Find work on the primary key set in createDataSet.
            if (!appsDataset.Tables["Appliances"].Rows.Contains(rowKeyString))
            {
                row = appsDataset.Tables["Appliances"].Rows.Add(new object[] { rowKeyString });
            }
            else
            {
                row = appsDataset.Tables["Appliances"].Rows.Find(rowKeyString);
            }
            if (property != "")
            {
                this.fillWizardRowData(wParam, row, property, overwrite);
            }
        }


        /// <summary>
        /// Gets or creates the Appliances row for rowKeyString. It then writes each property's
        /// ValueCaption into the wizard parameters that the certificate definition links to that
        /// property.
        /// </summary>
        void fillTables(DataSet appsDataset, PropertyParameterCollection coll, ITreeViewData treeViewData,
            string rowKeyString)
        {
            DataRow row = null;
            if (!appsDataset.Tables["Appliances"].Rows.Contains(rowKeyString))
            {
                row = appsDataset.Tables["Appliances"].Rows.Add(new object[] { rowKeyString });
            }
            else
            {
                row = appsDataset.Tables["Appliances"].Rows.Find(rowKeyString);
            }

            TreeViewDataMask tmpVisibleData = new TreeViewDataMask(treeViewData);

            List<ReferenceWizardData> tmpList = null;

            foreach (PropertyParameter item in coll)
            {
                tmpList = CertificateDefinition.WizardParameters.GetWizardTParameterReferenceById(item.ParameterDefinition.Id);
                if (tmpList != null && tmpList.Count>0)
{
                    foreach (ReferenceWizardData wizTParE in tmpList)
                    {
                        // A reference with a database attribute id applies only when the
                        // property's current value matches it. The value text is looked up among
                        // the parameter definition's value nodes, and every reference whose
                        // attribute id equals that node's id receives the caption. References
                        // without an attribute id always receive it.
                        if (wizTParE.DataBaseAttributeId.HasValue && item.Value!=null)
                        {
                            var simplNode =item.ParameterDefinition.Values.GetByName(item.Value.ToString());
                            if (simplNode!= null)
                            {
                                foreach (ReferenceWizardData features in tmpList.Where(f => f.DataBaseAttributeId.HasValue && f.DataBaseAttributeId.Value == simplNode.Id))
	                            {
                                    if (features!=null)
	                                {
                                        this.fillWizardRowData(features.WizardParameter, row, item.ValueCaption, true);	
	                                }
	                            }
                            }
	                    }
                        else
                        {
                            this.fillWizardRowData(wizTParE.WizardParameter, row, item.ValueCaption, true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds the empty DataSet used for one CreateWizardData call. "Appliances" is keyed by
        /// applianceid, and "Measurements" holds mid and applianceid, linked to it by a relation on
        /// applianceid.
        /// </summary>
        private WizardApplianceCollection createDataSet()
        {
            WizardApplianceCollection applsDataSet = new WizardApplianceCollection();
            DataTable appliancesTable = new DataTable("Appliances");
            applsDataSet.Tables.Add(appliancesTable);
            appliancesTable.Columns.Add("applianceid", typeof(string));
            // The primary key is needed by Rows.Contains and Rows.Find in fillTables and
            // addWizardCalculatedPropertyToTable.
            appliancesTable.PrimaryKey = new DataColumn[] { appliancesTable.Columns["applianceid"] };
            DataTable measurementsTable = new DataTable("Measurements");
            applsDataSet.Tables.Add(measurementsTable);
            measurementsTable.Columns.Add("mid", typeof(string));
            measurementsTable.Columns.Add("applianceid", typeof(string));
            applsDataSet.Relations.Add("SingleAutoVisualCollection", applsDataSet.Tables["Appliances"].Columns["applianceid"], applsDataSet.Tables["Measurements"].Columns["applianceid"]);
            return applsDataSet;
        }


        /// <summary>
        /// The base version throws NotSupportedException; a derived class has to override it for a
        /// call to succeed.
        /// </summary>
        protected virtual void addResultsToStoredDataCollection(WData.WizardPATObject objekt, DHelper.RecursiveTreeViewData data)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// The base version throws NotSupportedException; a derived class has to override it for a
        /// call to succeed.
        /// </summary>
        protected virtual void fillStructureObjectWithResults(DataRow row, DHelper.RecursiveTreeViewData viewdata)
        {
            throw new NotSupportedException();
        }
    }
}
