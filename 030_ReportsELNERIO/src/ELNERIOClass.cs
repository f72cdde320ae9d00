/*
 * Builds the wizard data for a report from a selected tree node. The focused measurement,
 * inspection or autotest is first resolved to the structure object that owns it, and then the
 * visible subtree is walked to fill an in-memory DataSet of appliance rows and measurement rows.
 * CreateWizardData drives the work and creates the shared DataSet that FillStructureCollection,
 * fillTables, fillTableWithMeasurment and the calculated-property helpers all write into, so those
 * helpers rely on it existing first. Measurement and inspection rows are written as multi-line
 * text with results, limits and statuses lined up, and they are numbered into zero-padded groups.
 */
using InterLayer.BaseClasses;
using InterLayer.Common.Statuses;
using InterLayer.Common.CommonSimpleNodes;
using InterLayer.DBParameters.DataSets.StructureObjects;
using static InterLayer.InterLayer;
using InterLayer.Measurements.DataSets.Measurement;
using InterLayer.Wizard.WizardParameters;
using Manager.AppUtility;
using Manager.Database;
using Manager.Database.DataSets;
using Manager.Database.GUIDataHelper;
using Manager.Database.Interfaces;
using Reports.Components;
using ResourceDealer.Properties;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text;
using WData;
using WData.Exceptions;
using WData.Interfaces;




namespace Reports.ELNERIO

{
    public abstract class ELNERIOClass : ReportPlugin
    {
        #region fields
        /// <summary>
        /// Structure-object IDs that CreateWizardData climbs past to reach the structure above
        /// them. FillStructureCollection also adds children with these IDs as their own appliance
        /// rows.
        /// </summary>
        private int[] ObjectIds = new[] { 117, 115, 113 };
        private int[] ParentIds = new[] { 0, 1, 2, 9, 10, 36, 37, 72, 74 };

        /// <summary>
        /// Structure-object IDs that may anchor a report. CreateWizardData throws if the resolved
        /// node has none of them, and the path-building loops in fillTableWithMeasurment stop
        /// climbing at the first ancestor that has one.
        /// </summary>
        private int[] SupportedObjectIds = new[] { 109, 111, 74 };

        /// <summary>
        /// Replaced on every CreateWizardData call, then returned to the caller and linked back
        /// from the page object.
        /// </summary>
        protected WizardData wizard;
        /// <summary>
        /// Shared DataSet that all row-filling helpers write into. It is recreated per
        /// CreateWizardData call, so the helpers must not run before that call has assigned it.
        /// </summary>
        private WizardApplianceCollection applDataSets;
        #endregion
        #region abstract methods

        /// <summary>
        /// Entry point. It resolves the anchor structure object, fills one WizardPATObject and the
        /// shared DataSet from its subtree, then trims and reassigns the rows before returning the
        /// wizard data.
        /// </summary>
        public override WizardData CreateWizardData(RecursiveTreeViewdataCollection recursiveColl, IEnumerable<ITreeViewData> focusedTVD, string certName)
        {
            this.wizard = new WizardData
            {
                ReportFilter = recursiveColl.ReportFilter,
                RecursiveTVDColl = recursiveColl
            };

            // "-1" means nothing of that kind is focused. fillTableWithMeasurment checks these
            // sentinels to decide whether to emit every item or only the focused one.
            string measID = "-1";
            string autotstID = "-1";
            string visinpID = "-1";

            try
            {
                // Only the first focused node is used; an empty focusedTVD makes First throw.
                RecursiveTreeViewData itvd = recursiveColl.FindById(focusedTVD.First().Id);

                // Steps up from a focused measurement or inspection, and through an enclosing
                // autotest, recording each ID on the way. Example: measurement M under autotest A
                // under structure S gives measID = M, autotstID = A and itvd = S.
                if (itvd.iTVD is TVDMeasurement)
                {
                    measID = itvd.Id;
                    itvd = itvd.Parent;
                    if (itvd.iTVD is TVDAutotest)
                    {
                        autotstID = itvd.Id;
                        itvd = itvd.Parent;
                    }
                }
                else if (itvd.iTVD is TVDInspection)
                {
                    visinpID = itvd.Id;
                    itvd = itvd.Parent;
                    if (itvd.iTVD is TVDAutotest)
                    {
                        autotstID = itvd.Id;
                        itvd = itvd.Parent;
                    }
                }
                else if (itvd.iTVD is TVDAutotest)
                {
                    autotstID = itvd.Id;
                    itvd = itvd.Parent;
                }

                // Set here to the node reached after leaving the measurement, inspection or
                // autotest, so the certificate creator ID comes from that node. FocusedData is set
                // again later after the climb past virtual structure objects.
                FocusedData = itvd;
                this.wizard.Header.CertificateCreatorId.Add(FocusedData.iTVD.Id);



                // Wenn ausgewähltes Objekt in der Liste vom "VirtualStructureobject" ist wird die überliegende Struktur verwendet

                if (ObjectIds.Contains(itvd.iTVD.ObjectID))
                {
                    // Virtual Structureobject
                    while (ObjectIds.Contains(itvd.iTVD.ObjectID))
                    {
                        itvd = itvd.Parent;
                    }
                }

                // After the climb the node must carry one of the supported IDs; anything else
                // aborts with a WizardDataException before any rows are built.
                if (!SupportedObjectIds.Contains(itvd.iTVD.ObjectID))
                {
                    throw new WizardDataException(WizardDataErrorType.InvalidData, 109, this.wizard);
                }

                // Must come before FillStructureCollection, which writes into this DataSet through
                // several helpers.
                this.applDataSets = this.createDataSet();

                WizardPATObject wOject = new WizardPATObject();

                // Group counter shared by reference across the whole recursive fill, so group
                // numbers keep rising across structure objects and autotests.
                int groupValue = 0;
                this.FillStructureCollection(itvd, wOject, measID, autotstID, visinpID, true, ref groupValue);

                // Reattaches every measurement row to the anchor object, whichever child object it
                // was first recorded under. Because of this, the cleanup below keeps at most the
                // anchor's appliance row.
                for (int ai = 0; ai < applDataSets.Tables["Measurements"].Rows.Count; ai++)
                {
                    applDataSets.Tables["Measurements"].Rows[ai].SetField("applianceid", itvd.Id);
                }

                // Removes appliance rows that no measurement row points to. The rows were only
                // added, never accepted, so Delete detaches them from the collection, and i--
                // stops the next row, which moves into slot i, from being skipped.
                for (int i = 0; i < this.applDataSets.Tables["Appliances"].Rows.Count; i++)
                {
                    DataRow row = applDataSets.Tables["Appliances"].Rows[i];
                    if (!applDataSets.Tables["Measurements"].AsEnumerable().Any(x => x.Field<string>("applianceid") == row["applianceid"].ToString()))
                    {
                        row.Delete();
                        i--;
                    }
                }

                // Collects name and serial of each non-virtual instrument met while filling
                // measurements and inspections.
                List<Tuple<string, string>> instIdent = new List<Tuple<string, string>>();

                foreach (Instrument instrument in wOject.Instruments)
                {
                    if (!instrument.IsVirtual)
                    {
                        instIdent.Add(new Tuple<string, string>(instrument.MIName, instrument.Serial));
                    }
                }

                // Tuple compares by value, so repeated name/serial pairs collapse and only
                // distinct physical instruments stay in encounter order.
                instIdent = instIdent.Distinct().ToList();

                // The first distinct instrument fills one pair of wizard parameters and a second
                // instrument fills another pair; any further instruments are not stored.
                if (instIdent.Count > 0)
                {
                    WizardDataHelper.addStoredData(CertificateDefinition.WizardParameters.GetById(31), wOject, instIdent[0].Item1);
                    WizardDataHelper.addStoredData(CertificateDefinition.WizardParameters.GetById(32), wOject, instIdent[0].Item2);
                }

                if (instIdent.Count > 1)
                {
                    WizardDataHelper.addStoredData(CertificateDefinition.WizardParameters.GetById(33), wOject, instIdent[1].Item1);
                    WizardDataHelper.addStoredData(CertificateDefinition.WizardParameters.GetById(34), wOject, instIdent[1].Item2);
                }

                // Links the page object and the wizard data in both directions, and names the page
                // object after the anchor structure object.
                this.wizard.WizardStructureObjectList.Add(wOject);
                wOject.WizardData = this.wizard;
                wOject.Id = itvd?.Id;

                FocusedData = itvd;
            }
            catch (Exception e)
            {
                throw e;
            }

            return this.wizard;
        }

        /// <summary>
        /// Recursive walk over one structure node. A supported node with visible children becomes
        /// an appliance row with its properties and measurements. Children with the virtual IDs are
        /// handled the same way, and the walk then recurses into every structure-object child.
        /// </summary>
        protected virtual void FillStructureCollection(RecursiveTreeViewData recursiveData, WizardPATObject pageObject, string measID, string autotstID, string visinpID, bool isFirst, ref int groupValue)
        {
            ITreeViewData itvd = null;
            try
            {
                itvd = recursiveData.iTVD;
                // Replaces the node's children with only the visible ones, so later code that
                // reads Children or counts them sees just what the report shows.
                itvd.Children = recursiveData.TvdVisibleChildren;

                // Skips supported nodes with no visible children, so they get no appliance row and
                // no measurements at this level.
                if (itvd is TVDStructureObject && SupportedObjectIds.Contains(itvd.ObjectID) && itvd.Children.Count != 0)
                {
                    PropertyParameterCollection collection = ParameterHelper.getParameterCollection(
                        new SelectedObject
                        {
                            TvData = itvd,
                            ShownObjectDefinition = IntLayer.StructureObjects.GetById(itvd.ObjectID)
                        },
                        false);

                    // Copies the node's database properties into the page object's stored data;
                    // fillTables below then maps them into the node's appliance row.
                    this.addPropertiesToStoredDataCollection(
                        pageObject.WizardObjectData.WizardStoredData,
                        collection);

                    // Also creates the appliance row if missing. fillTableWithMeasurment later
                    // adds measurement rows that point at this key, so this call must come first.
                    this.fillTables(this.applDataSets, collection, itvd, itvd.Id);

                    // Selects wizard parameters of one data type to be computed from the tree
                    // rather than read from the database.
                    IEnumerable<WizardParameter> wizardCalcGeneralPars = CertificateDefinition.WizardParameters.Where(x => x.ValueDataType.Id == 24);

                    // Override general informations from DB with Calculated Parameters
                    this.addWizardCalculatedProperties(wizardCalcGeneralPars, itvd, itvd);

                    // The last argument is true, so when an autotest is focused the measurements
                    // and inspections sitting directly under this node are left out; only those
                    // inside the focused autotest are emitted.
                    this.fillTableWithMeasurment(pageObject, recursiveData, itvd, measID, autotstID, visinpID, true, ref groupValue);
                }

                // Each recursive call overwrites this value, so after the walk it holds the last
                // structure object entered in depth-first order.
                pageObject.MainWizardStructureObjectId = recursiveData.iTVD.Id;
                // Only children marked visible in the report are processed; hidden subtrees are
                // skipped entirely, including their descendants.
                foreach (RecursiveTreeViewData RecursiveChild in recursiveData.Children.Where(x => x.VisibleInReport))
                {
                    itvd = RecursiveChild.iTVD;
                    itvd.Children = RecursiveChild.TvdVisibleChildren;

                    // A virtual child with visible children gets its own appliance row and its own
                    // measurement pass under its own ID. CreateWizardData later moves those
                    // measurement rows to the anchor object.
                    if (itvd is TVDStructureObject && ObjectIds.Contains(itvd.ObjectID) && itvd.Children.Count != 0)
                    {
                        PropertyParameterCollection collection = ParameterHelper.getParameterCollection(
                            new SelectedObject
                            {
                                TvData = itvd,
                                ShownObjectDefinition = IntLayer.StructureObjects.GetById(itvd.ObjectID)
                            },
                            false);
                        this.addPropertiesToStoredDataCollection(
                            pageObject.WizardObjectData.WizardStoredData,
                            collection);
                        this.fillTables(
                            this.applDataSets,
                            collection,
                            itvd,
                            itvd.Id);

                        this.fillTableWithMeasurment(pageObject, RecursiveChild, itvd, measID, autotstID, visinpID, true, ref groupValue);
                    }



                    // Recursion covers every structure-object child, virtual or not. The recursive
                    // call repeats the supported-ID check before adding anything for the child
                    // itself.
                    if (itvd is TVDStructureObject)
                    {
                        this.FillStructureCollection(RecursiveChild, pageObject, measID, autotstID, visinpID, true, ref groupValue);

                    }
                }
                (pageObject.WizardObjectData as WizardObjectDataClassPAT).ApplianceList = this.applDataSets;
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }

        /// <summary>
        /// Adds one Measurements row per visible inspection or measurement under recursiveData and
        /// recurses into autotests. Each row gets a formatted name, aligned results, limits and
        /// statuses, and a group name; groupValue is advanced as the kind of item or the structure
        /// path changes. The return value equals the updated groupValue.
        /// </summary>
        private int fillTableWithMeasurment(WizardPATObject srtucturePatObject, RecursiveTreeViewData recursiveData, ITreeViewData applianceObject, string measID, string autotestID, string visualID, bool isFirst, ref int groupValue)
        {
            DataRow dataRow = null;

            // Caption placed before each item's test date in the name suffix, for example
            // "(Caption:date)".
            string measParameter = IntLayer.MeasurementParameters.GetById(1).Caption;

            // Stays the node passed in. Inside an autotest recursion this is the autotest, which
            // is why group names there include the autotest's name.
            ITreeViewData itvd = recursiveData.iTVD;

            RecursiveTreeViewData RecursiveTvdParent = recursiveData;




            // Kind of the previous row ("Vis" or "Mes") and its structure path. Both are local, so
            // each recursive call starts a fresh comparison.
            string type = "";
            string lastStructureOject = "";
            string userAdd = "";


            foreach (RecursiveTreeViewData RecursiveChild in recursiveData.Children.Where(x => x.VisibleInReport))
            {
                StringBuilder results = new StringBuilder();
                StringBuilder limits = new StringBuilder();
                StringBuilder parameters = new StringBuilder();
                StringBuilder status = new StringBuilder();
                string groupName = "";

                string structureObject = "";

                ITreeViewData iTVDM = RecursiveChild.iTVD;

                string name = "";
                string sParam = "";

                // When the child carries user data with a name, a new line with the localized
                // "User" label and the trimmed name is appended after the row name; otherwise
                // nothing is added.
                userAdd = string.IsNullOrEmpty(RecursiveChild.iTVD.GetUserData()?.Name)
                    ? ""
                    : "\r\n" + Resources.ResourceManager.GetString("User", this.MlReport?.CultureInfo ?? CultureInfo.CurrentCulture) + ": " + RecursiveChild.iTVD.GetUserData().Name.Trim();


                // An inspection is taken only when no measurement is focused, and not at the top
                // level of a focused autotest. If an inspection is focused, only that one is
                // emitted; otherwise all visible inspections are.
                if (iTVDM is TVDInspection && measID == "-1" && !((autotestID != "-1") && isFirst))
                {
                    if (visualID == "-1" || (iTVDM.Id == visualID))
                    {
                        Instruments instList;
                        Instruments decodedInst = iTVDM.GetInstrumentInfo();
                        instList = srtucturePatObject.Instruments;
                        // Adds only instruments whose GuId is not already in the page object's
                        // list, so the same instrument from several items is gathered once.
                        IEnumerable<Instrument> tt = decodedInst.Where(i => instList.All(l => l.GuId != i.GuId));

                        srtucturePatObject.Instruments.AddRange(tt);

                        // The new row references applianceObject.Id. The DataSet relation needs a
                        // matching Appliances row, which fillTables adds before this method runs.
                        dataRow = applDataSets.Tables["Measurements"].Rows.Add(new object[] { iTVDM.Id, applianceObject.Id });
                        ITreeViewData treeVisNodeData = RecursiveChild.iTVD;
                        if (iTVDM is TVDCustomInspection)
                        {
                            // Custom inspections read their rows and test date from their own
                            // object model; standard inspections below load theirs from the
                            // inspection definition and XML.
                            CustomInspectionBaseObject cIDRootObject = new CustomInspectionBaseObject(iTVDM as TVDCustomInspection);

                            name = iTVDM.Name ?? "";

                            sParam = "(" + measParameter + ":" + DatasourceHelper.ValueToCaption(cIDRootObject.TestDate) + ")";

                            foreach (IRowObject row in cIDRootObject.Values)
                            {
                                string empty = "";
                                // Indents each row name six spaces per level, for example
                                // LevelIndent 2 gives twelve spaces. Each row adds one line to
                                // results and one to status, so both columns stay aligned.
                                for (int i = 0; i < (row as CIDRowObject).Definition.LevelIndent; i++)
                                {
                                    empty += "      ";
                                }
                                results.AppendLine(empty + (row as CIDRowObject).Name);

                                status.AppendLine((row as CIDRowObject).Value.GetCaption(MlReport?.Language));

                            }
                        }
                        else
                        {
                            InspectionViewObject inspection = new InspectionViewObject(IntLayer.Inspections.FirstOrDefault(f => f.Id == treeVisNodeData.ObjectID), treeVisNodeData);

                            name = IntLayer.Inspections.GetById(iTVDM.ObjectID).GetCaption(MlReport?.Language, false);

                            sParam = "(" + measParameter + ":" + DatasourceHelper.ValueToCaption(inspection.TestDate) + ")";
                            inspection.LoadFromXML();

                            foreach (object row in inspection.Values.OfType<InspectionRowObject>())
                            {
                                string empty = "";
                                for (int i = 0; i < (row as InspectionRowObject).LevelIndent; i++)
                                {
                                    empty += "      ";
                                }
                                results.AppendLine(empty + (row as InspectionRowObject).InspectionDefinition.GetCaption(MlReport?.Language, false));

                                // A row with no value still adds an empty status line, so the
                                // status text stays aligned with the result lines.
                                if ((row as InspectionRowObject).Value != null)
                                {
                                    status.AppendLine((row as InspectionRowObject).Value.GetCaption(MlReport?.Language));
                                }
                                else
                                {
                                    status.AppendLine("");
                                }

                            }
                        }

                        // Builds the structure path shown in the row name: start with the parent's
                        // own name if it is a structure object, then climb to the first supported
                        // ancestor, prepending names. Example: virtual X under supported S gives
                        // "S/X".
                        RecursiveTvdParent = recursiveData;
                        if (RecursiveTvdParent.iTVD is TVDStructureObject)
                        {
                            structureObject = RecursiveTvdParent.iTVD.Name;
                        }

                        while (!SupportedObjectIds.Contains(RecursiveTvdParent.iTVD.ObjectID))
                        {
                            RecursiveTvdParent = RecursiveTvdParent.Parent;

                            // A non-structure ancestor, or a still-empty path, replaces the path
                            // with that ancestor's name instead of prepending to it.
                            if (RecursiveTvdParent.iTVD is TVDStructureObject && structureObject != "")
                            {
                                structureObject = RecursiveTvdParent.iTVD.Name + "/" + structureObject;
                            }
                            else
                            {
                                structureObject = RecursiveTvdParent.iTVD.Name;
                            }

                        }
                        // A new group starts when the previous row was a measurement or the
                        // structure path changed. Example: starting at 0, the first inspection
                        // under "S" differs from the empty last path, so groupValue becomes 1.
                        if (type == "Mes")
                        {
                            groupValue++;
                        }
                        else if (lastStructureOject != structureObject)
                        {
                            groupValue++;
                        }
                        lastStructureOject = structureObject;
                        type = "Vis";

                        this.fillWizardRowData("mid", dataRow, iTVDM.Id);
                        this.fillWizardRowData("Name", dataRow, $"{name}  {sParam}  {structureObject}{userAdd}");
                        this.fillWizardRowData("Results", dataRow, results.ToString());

                        // Unknown and Invalid statuses are left blank; any other overall status is
                        // shown as its localized caption.
                        this.fillWizardRowData("StatusAll", dataRow, iTVDM.Status == GeneralStatus.Unknown || iTVDM.Status == GeneralStatus.Invalid ? "" : iTVDM.Status.GetCaption(MlReport?.Language, false));
                        this.fillWizardRowData("Status", dataRow, status.ToString());
                        this.fillWizardRowData("Comment", dataRow, iTVDM.Comment);

                        // Zero-pads the group number to three digits so group names sort in order
                        // as text: 7 gives "007", 42 gives "042", and 100 or more is not padded.
                        groupName = "";
                        if (groupValue < 10)
                        {
                            groupName = "00";
                        }
                        else if (groupValue < 100)
                        {
                            groupName = "0";
                        }

                        // Rows inside an autotest add the autotest's name before the localized
                        // "VisualInspections" caption. Both forms place the padded number before
                        // the "?_%" marker.
                        if (itvd is TVDAutotest)
                        {
                            this.fillWizardRowData("GroupName", dataRow, $"{groupName}{groupValue.ToString()}?_%{itvd.Name}  -  {Resources.ResourceManager.GetString("VisualInspections", this.MlReport?.CultureInfo ?? CultureInfo.CurrentCulture)}");
                        }
                        else
                        {
                            this.fillWizardRowData("GroupName", dataRow, $"{groupName}{groupValue.ToString()}?_%{Resources.ResourceManager.GetString("VisualInspections", this.MlReport?.CultureInfo ?? CultureInfo.CurrentCulture)}");
                        }

                        this.fillWizardRowData("RowType", dataRow, TableRowType.VisualInspection.ToString());
                    }
                }
                else if (iTVDM is TVDMeasurement && visualID == "-1" && !((autotestID != "-1") && isFirst))
                {
                    if (measID == "-1" || (iTVDM.Id == measID))
                    {
                        Instruments instList;
                        Instruments decodedInst = iTVDM.GetInstrumentInfo();

                        instList = srtucturePatObject.Instruments;
                        IEnumerable<Instrument> tt = decodedInst.Where(i => instList.All(l => l.GuId != i.GuId));

                        srtucturePatObject.Instruments.AddRange(tt);

                        // Skips a measurement whose ID already has a row, so the same measurement
                        // reached twice adds only one row.
                        if (!applDataSets.Tables["Measurements"].AsEnumerable().Any(x => x.Field<string>("mid") == iTVDM.Id))
                        {
                            dataRow = applDataSets.Tables["Measurements"].Rows.Add(
                                new object[] { iTVDM.Id, applianceObject.Id });

                            // Loads the measurement's view values from its stored element. Only
                            // visible results, parameters and limits are passed on to the switch
                            // below.
                            ObjectFunctionViewData function = new ObjectFunctionViewData(
                                iTVDM.ObjectID,
                                Constants.CurrentRegion, this.MlReport?.Language);

                            function.LoadXMLData(iTVDM.Element);
                            foreach (IMeasurementViewValue item in function.Values.Where(x => x.Visible && (x is MvvResult || x is MvvParameter || x is MvvLimit)))
                            {
                                switch (item.CategoryIndex)
                                {
                                    case DataHelper.CategoryIndex.Results:
                                    case DataHelper.CategoryIndex.Limits:
                                        // Non-string values count as filled here, because `as
                                        // string` turns them into null, which is not "".
                                        if (item.Value != null && item.Value as string != "")
                                        {
                                            results.AppendLine(item.GetCaption(MlReport?.Language) + ":    " + item.Value?.ToString());
                                            status.AppendLine((item.Status == GeneralStatus.Unknown || item.Status == GeneralStatus.Invalid) ? "" : item.Status.GetCaption(MlReport?.Language, false));

                                            // Writes one limits line per limit whose value is not
                                            // an empty string, labelled with the limit's caption
                                            // only when the result has several limits. A
                                            // null-valued limit writes a blank line.
                                            if (item is MvvResult)
                                            foreach (IMeasurementViewValue subitem in (item as MvvResult).Limits.Where(x => x.Value as string != ""))
                                            {
                                                if (subitem.Value != null)
                                                {
                                                    if ((item as MvvResult).Limits.Count > 1)
                                                    {
                                                        limits.AppendLine(item.GetCaption(MlReport?.Language) + " (" + subitem.GetCaption(MlReport?.Language) + "):    " + subitem.Value?.ToString());
                                                    }
                                                    else
                                                    {
                                                        limits.AppendLine(item.GetCaption(MlReport?.Language) + ":    " + subitem.Value?.ToString());
                                                    }

                                                }
                                                else
                                                {
                                                    limits.AppendLine("");
                                                }

                                            }
                                            // Keeps the three columns aligned. With no usable
                                            // limits, limits gets one blank line to match the
                                            // result line; with n of them, results and status get
                                            // n-1 blank lines. Example: 3 limits give 1 result
                                            // line plus 2 blanks.
                                            if (!(item is MvvResult) || (item as MvvResult).Limits.Where(x => x.Value as string != "").Count() == 0)
                                            {

                                                limits.AppendLine("");
                                            }
                                            else
                                            {
                                                for (int i = 1; i <= (item as MvvResult).Limits.Where(x => x.Value as string != "").Count() - 1; i++)
                                                {
                                                    status.AppendLine();
                                                    results.AppendLine();
                                                }
                                            }



                                        }
                                        else
                                        {
                                            // A result with no value is still listed when a limit
                                            // has a value: a caption-only result line, a blank
                                            // status line and the limit's line.
                                            if (item is MvvResult)
                                            foreach (IMeasurementViewValue subitem in (item as MvvResult).Limits)
                                            {
                                                if (subitem.Value != null && subitem.Value as string != "")
                                                {
                                                    results.AppendLine(item.GetCaption(MlReport?.Language) + ":");
                                                    status.AppendLine("");
                                                    limits.AppendLine(item.GetCaption(MlReport?.Language) + ":    " + subitem.Value.ToString());
                                                }
                                            }

                                        }

                                        break;
                                    case DataHelper.CategoryIndex.Parameters:
                                        // Each filled parameter writes its own line, followed by
                                        // the lines of its chain of child values from
                                        // GetChildValue.
                                        if (item.Value != null && item.Value as string != "")
                                        {
                                            parameters.AppendLine(item.GetCaption(MlReport?.Language) + ":    " + item.Value.ToString());
                                            this.GetChildValue(item, parameters);
                                        }

                                        break;
                                }
                            }

                            // Builds the structure path and group number exactly as in the
                            // inspection branch, with the roles of "Vis" and "Mes" swapped.
                            RecursiveTvdParent = recursiveData;
                            if (RecursiveTvdParent.iTVD is TVDStructureObject)
                            {
                                structureObject = RecursiveTvdParent.iTVD.Name;
                            }

                            while (!SupportedObjectIds.Contains(RecursiveTvdParent.iTVD.ObjectID))
                            {
                                RecursiveTvdParent = RecursiveTvdParent.Parent;

                                if (RecursiveTvdParent.iTVD is TVDStructureObject && structureObject != "")
                                {
                                    structureObject = RecursiveTvdParent.iTVD.Name + "/" + structureObject;
                                }
                                else
                                {
                                    structureObject = RecursiveTvdParent.iTVD.Name;
                                }

                            }

                            if (type == "Vis")
                            {
                                groupValue++;
                            }
                            else if (lastStructureOject != structureObject)
                            {
                                groupValue++;
                            }
                            lastStructureOject = structureObject;
                            type = "Mes";

                            this.fillWizardRowData("mid", dataRow, iTVDM.Id);
                            this.fillWizardRowData("Name", dataRow, IntLayer.Measurements.GetById(iTVDM.ObjectID).Caption + "     " + structureObject + userAdd);
                            this.fillWizardRowData("Results", dataRow, results.ToString());
                            this.fillWizardRowData("Limits", dataRow, limits.ToString());
                            // Unlike the inspection branch, this takes the status's plain Caption
                            // rather than a caption looked up for the report language.
                            this.fillWizardRowData("StatusAll", dataRow, iTVDM.Status == GeneralStatus.Unknown || iTVDM.Status == GeneralStatus.Invalid ? "" : iTVDM.Status.Caption);

                            this.fillWizardRowData("Status", dataRow, status.ToString());
                            this.fillWizardRowData("Parameters", dataRow, parameters.ToString());
                            this.fillWizardRowData("Comment", dataRow, iTVDM.Comment);

                            groupName = "";
                            if (groupValue < 10)
                            {
                                groupName = "00";
                            }
                            else if (groupValue < 100)
                            {
                                groupName = "0";
                            }

                            if (itvd is TVDAutotest)
                            {
                                this.fillWizardRowData("GroupName", dataRow, $"{groupName}{groupValue.ToString()}?_%{itvd.Name}  -  {Resources.ResourceManager.GetString("Singletests", this.MlReport?.CultureInfo ?? CultureInfo.CurrentCulture)}");
                            }
                            else
                            {
                                this.fillWizardRowData("GroupName", dataRow, $"{groupName}{groupValue.ToString()}?_%{Resources.ResourceManager.GetString("Singletests", this.MlReport?.CultureInfo ?? CultureInfo.CurrentCulture)}");
                            }
                            this.fillWizardRowData("RowType", dataRow, TableRowType.Measurement.ToString());

                        }
                    }
                }
                else if (iTVDM is TVDAutotest)
                {
                    // An autotest is entered when none is focused or it is the focused one. It
                    // gets its own group range: the counter rises before and after it, and the
                    // recursion passes isFirst false so its measurements and inspections are
                    // emitted.
                    if (autotestID == "-1" || (iTVDM.Id == autotestID))
                    {
                        groupValue++;
                        this.fillTableWithMeasurment(srtucturePatObject, RecursiveChild, applianceObject, measID, autotestID, visualID, false, ref groupValue);
                        groupValue++;
                    }
                }
            }
            return groupValue;
        }


        /// <summary>
        /// Walks down the chain of child view values, appending one caption-and-value line per
        /// level to parameters, and stops at the first level with no child.
        /// </summary>
        private void GetChildValue(IMeasurementViewValue item, StringBuilder parameters)
        {
            object x = item.GetChildViewValue();
            if (x != null)
            {
                parameters.AppendLine((item.GetChildViewValue() as MvvParameter).GetCaption(MlReport?.Language) + ":    " + (item.GetChildViewValue() as MvvParameter)?.Value);
                this.GetChildValue(x as MvvParameter, parameters);
            }
        }

        /// <summary>
        /// Fills calculated wizard parameters from the tree. Each value node's caption selects the
        /// rule; unrecognised captions are ignored.
        /// </summary>
        private void addWizardCalculatedProperties(IEnumerable<WizardParameter> listWizardCalcPars, ITreeViewData treeViewDataParent, ITreeViewData treeViewData)
        {
            foreach (WizardParameter wizardParameter in listWizardCalcPars)
            {
                foreach (WizardSimpleNode item in wizardParameter.Values)
                {
                    switch (item.Caption)
                    {
                        case "BaseObject_Name":

                            // Writes the localized caption of the parent's structure-object type,
                            // in upper case with a trailing colon, into the appliance row for
                            // treeViewData, overwriting any value already there.
                            this.addWizardCalculatedPropertyToTable(this.applDataSets, wizardParameter, IntLayer.StructureObjects.GetById(treeViewDataParent.ObjectID).GetCaption(MlReport?.Language, false).ToUpper() + ":", treeViewData.Id, true);

                            break;
                        case "Root_Caption":

                            // The node's own name is written only for object ID 0; for any other
                            // object this caption is left unset.
                            if (treeViewDataParent.ObjectID == 0) //Root
                            {
                                this.addWizardCalculatedPropertyToTable(applDataSets, wizardParameter, treeViewDataParent.Name, treeViewData.Id, true);

                            }

                            break;
                        default:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Finds or creates the appliance row keyed by rowKeyString, using the primary key set in
        /// createDataSet. An empty property is not written, so an existing value is never blanked.
        /// </summary>
        private void addWizardCalculatedPropertyToTable(DataSet appsDataset, WizardParameter wParam, string property, string rowKeyString, bool overwrite)
        {
            DataRow objectDataRow = null;

            if (!appsDataset.Tables["Appliances"].Rows.Contains(rowKeyString))
            {
                objectDataRow = appsDataset.Tables["Appliances"].Rows.Add(rowKeyString);
            }
            else
            {
                objectDataRow = appsDataset.Tables["Appliances"].Rows.Find(rowKeyString);
            }

            if (property != "")
            {
                this.fillWizardRowData(wParam, objectDataRow, property, overwrite);
            }
        }

        /// <summary>
        /// Maps one structure object's database properties into its appliance row, which is created
        /// on first use. Each property writes to every wizard parameter that references it.
        /// </summary>
        private void fillTables(DataSet appsDataset, PropertyParameterCollection coll, ITreeViewData treeViewData, string rowKeyString)
        {
            DataRow objectDataRow = null;

            if (!appsDataset.Tables["Appliances"].Rows.Contains(rowKeyString))
            {
                objectDataRow = appsDataset.Tables["Appliances"].Rows.Add(rowKeyString);
            }
            else
            {
                objectDataRow = appsDataset.Tables["Appliances"].Rows.Find(rowKeyString);
            }

            new TreeViewDataMask(treeViewData);

            List<ReferenceWizardData> wReferences = null;
            foreach (PropertyParameter parameter in coll)
            {
                wReferences = this.CertificateDefinition.WizardParameters.GetWizardTParameterReferenceById(parameter.ParameterDefinition.Id);

                if (wReferences != null && wReferences.Count != 0)
                {
                    foreach (ReferenceWizardData item in wReferences)
                    {
                        // References tied to a database attribute only take the raw value when the
                        // chosen list entry's ID matches their attribute ID. Plain references take
                        // the display caption.
                        if (item.DataBaseAttributeId != null && parameter.Value != null)
                        {
                            // Looks up the list entry whose name equals the property's current
                            // value; when there is none, this reference writes nothing.
                            SimpleNode simplNode = parameter.ParameterDefinition.Values.GetByName(parameter.Value.ToString());
                            if (simplNode != null)
                            {
                                foreach (ReferenceWizardData data in wReferences.Where(f => f.DataBaseAttributeId == simplNode?.Id))
                                {
                                    if (data != null)
                                    {
                                        this.fillWizardRowData(data.WizardParameter, objectDataRow, parameter.Value, true);
                                    }
                                }
                            }
                        }
                        else
                        {
                            this.fillWizardRowData(item.WizardParameter, objectDataRow, parameter.ValueCaption, true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Creates the two-table DataSet shared by the fill helpers. Appliances is keyed by
        /// applianceid so Rows.Contains and Rows.Find work on it.
        /// </summary>
        private WizardApplianceCollection createDataSet()
        {
            WizardApplianceCollection dataSet = new WizardApplianceCollection();

            DataTable objectDataTable = new DataTable("Appliances");
            dataSet.Tables.Add(objectDataTable);
            objectDataTable.Columns.Add("applianceid", typeof(string));
            objectDataTable.PrimaryKey = new DataColumn[] { objectDataTable.Columns["applianceid"] };

            DataTable measurementDataTable = new DataTable("Measurements");
            dataSet.Tables.Add(measurementDataTable);
            // Column order matters: rows are added elsewhere as { mid, applianceid } object arrays
            // that fill these columns by position.
            measurementDataTable.Columns.Add("mid", typeof(string));
            measurementDataTable.Columns.Add("applianceid", typeof(string));

            // The relation ties each measurement's applianceid to an appliance row, which is why
            // appliance rows are created before the measurement rows that point at them.
            dataSet.Relations.Add("SingleAutoVisualCollection", dataSet.Tables["Appliances"].Columns["applianceid"], dataSet.Tables["Measurements"].Columns["applianceid"]);

            return dataSet;
        }

        /// <summary>
        /// These base versions throw NotSupportedException; they are virtual so a subclass can
        /// supply an implementation.
        /// </summary>
        protected virtual void addResultsToStoredDataCollection(WizardPATObject objekt, RecursiveTreeViewData data) => throw new System.NotSupportedException();

        protected virtual void fillStructureObjectWithResults(DataRow row, RecursiveTreeViewData viewdata) => throw new System.NotSupportedException();

        protected virtual void addResultsToTable(DataRow dataRow, ITreeViewData meas) => throw new System.NotSupportedException();
        #endregion
    }
}
