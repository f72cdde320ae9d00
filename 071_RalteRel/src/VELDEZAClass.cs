/*
 * Builds the wizard data for a report from a selected node of a recursive tree. CreateWizardData
 * picks an anchor node, either the site or a node below it, and hands it to
 * fillStructureCollection. That method walks the visible tree recursively: it creates a structure
 * object for the site and for certain object kinds, adds rows to per-page tables for other kinds,
 * and sends the rest to stored data. Afterwards CreateWizardData copies up to three distinct
 * instruments into stored data and gives every structure object the first object's main id.
 * Results come from two virtual hooks that subclasses must supply, and the shared wizard field
 * carries the state between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using InterLayer;
using System.Data;
using System.Windows.Forms;

using Manager.Database;
using Manager.Database.GUIDataHelper;
using Manager.Database.Interfaces;
using Manager.Util;

using WData;
using WData.Exceptions;
using InterLayer.Wizard.WizardParameters;
using WData.Interfaces;
using Reports;

namespace RalteRel
{
    /// <summary>
    /// Abstract base for report plugins. Any run that creates a structure object calls
    /// addResultsToStoredDataCollection, and every table row is filled through
    /// fillStructureObjectWithResults, so a subclass must override both hooks; the base versions
    /// throw NotSupportedException.
    /// </summary>
    public abstract class VELDEZAClass : ReportPlugin
    {
        /// <summary>
        /// Replaced on every CreateWizardData call and read by the traversal helpers, which append
        /// structure objects to its list. The helpers therefore rely on CreateWizardData having set
        /// it before they run.
        /// </summary>
        protected WizardData wizard;

        /// <summary>
        /// Only the first focused item is used. An empty focusedTVD makes First throw, and the
        /// catch rethrows that exception to the caller.
        /// </summary>
        public override WizardData CreateWizardData(RecursiveTreeViewdataCollection recursiveColl, IEnumerable<ITreeViewData> focusedTVD, string certName)
        {
            // Created before the try block so that each WizardDataException thrown below can carry
            // it. It is stored in the field before any helper reads it.
            wizard = new WizardData() { ReportFilter = recursiveColl.ReportFilter };

            try
            {
                // Maps the focused item into the recursive collection, which gives access to
                // Parent, Children and the visible-children lists used below.
                RecursiveTreeViewData focused = recursiveColl.FindById(focusedTVD.First().Id);

                //if root object is marked, report will be created for all site objects
                if (focused.iTVD is TVDStructureObject && focused.iTVD.ObjectID == 0)
                {
                    // When the root is selected, the report is anchored on its first structure
                    // child. A root with no structure children, or whose first child is not
                    // ObjectID 1, ends in a NoContent error.
                    if (focused.StructureObjectChildren.Any())
                    {
                        //object ID = 1 is site for evaluation; 
                        focused = focused.StructureObjectChildren.First();
                        if (focused.iTVD.ObjectID != 1)
                            throw new WizardDataException(WizardDataErrorType.NoContent, 1, wizard);
                    }
                    else
                        throw new WizardDataException(WizardDataErrorType.NoContent, 1, wizard); ;
                }

                // A measurement-type node sitting directly under the root has no site above it, so
                // it is rejected before the climb.
                if (focused.iTVD.IsMeasurementType && focused.Parent.iTVD.ObjectID == 0)
                    throw new WizardDataException(WizardDataErrorType.NoContent, 1, wizard);

                //look for a highest possible structure object in hierarchy
                if (focused.iTVD is TVDStructureObject && focused.iTVD.ObjectID != 1)
                {
                    // This climbs parents until it reaches a non-structure node or the site. If no
                    // site sits above, focused becomes null and the check below catches it.
                    while (focused != null && focused.iTVD is TVDStructureObject && focused.iTVD.ObjectID != 1)
                        focused = focused.Parent;
                }

                //if found one is null, report will not be created
                if (focused == null)
                    throw new WizardDataException(WizardDataErrorType.NoContent, 1, wizard);

                // FocusedData is set before the traversal so the helpers can see it; it is
                // assigned again with the same node at the end.
                this.FocusedData = focused;

                // Records the anchor node's tree Id as the certificate creator in the wizard
                // header.
                wizard.Header.CertificateCreatorId.Add(FocusedData.iTVD.Id);

                // Acts only as the starting page object. When focused is the site,
                // fillStructureCollection swaps it for the site object it creates. Otherwise rows
                // for this level are written into this object, which the base traversal does not
                // add to the wizard list.
                WizardStructureObject structure = new WizardStructureObject();
                fillStructureCollection(focused, structure);
                
                //pickup situation and diving instruments and store it as text value
                List<Tuple<string, string>> instruments = new List<Tuple<string, string>>();
                // Gathers a (name, serial) pair from each non-virtual instrument of each structure
                // object that is now in the list.
                foreach (IWizardObject obj in wizard.WizardStructureObjectList)
                {
                    foreach (Instrument i in obj.Instruments)
                    {
                        if (!i.IsVirtual)
                        {
                            instruments.Add(new Tuple<string, string>(i.MIName, i.Serial));
                        }
                    }
                }
                // Tuple compares by value, so repeated pairs collapse. Example: (M1,"100"),
                // (M1,"100"), (M2,"200") becomes two pairs. The first pair fills parameters 34 and
                // 35, the second fills 36 and 37, and 38 and 39 stay unset.
                instruments = instruments.Distinct().ToList();
                if (instruments.Count > 0)
                {
                    // Index 0 exists here because a non-empty instrument list can only come from
                    // objects in that list. All values go to the first structure object only, and
                    // any distinct pairs after the third are dropped.
                    WizardDataHelper.addStoredData(this.CertificateDefinition.WizardParameters.GetById(34), this.wizard.WizardStructureObjectList[0], instruments[0].Item1);
                    WizardDataHelper.addStoredData(this.CertificateDefinition.WizardParameters.GetById(35), this.wizard.WizardStructureObjectList[0], instruments[0].Item2);
                }
                if (instruments.Count > 1)
                {
                    WizardDataHelper.addStoredData(this.CertificateDefinition.WizardParameters.GetById(36), this.wizard.WizardStructureObjectList[0], instruments[1].Item1);
                    WizardDataHelper.addStoredData(this.CertificateDefinition.WizardParameters.GetById(37), this.wizard.WizardStructureObjectList[0], instruments[1].Item2);
                }
                if (instruments.Count > 2)
                {
                    WizardDataHelper.addStoredData(this.CertificateDefinition.WizardParameters.GetById(38), this.wizard.WizardStructureObjectList[0], instruments[2].Item1);
                    WizardDataHelper.addStoredData(this.CertificateDefinition.WizardParameters.GetById(39), this.wizard.WizardStructureObjectList[0], instruments[2].Item2);
                }
                // createObjektWizardStructureData sets MainWizardStructureObjectId to each
                // object's own tree Id. This loop overwrites it, so every object points at the Id
                // of the first object added, which is the site whenever the anchor is the site.
                foreach (IWizardObject obj in wizard.WizardStructureObjectList)
                {
                    obj.MainWizardStructureObjectId = wizard.WizardStructureObjectList[0].MainWizardStructureObjectId;
                }
                this.FocusedData = focused;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            // Returns the same instance held in the wizard field.
            return wizard;
        }

        /// <summary>
        /// Recursive traversal. pageObject receives the tables and stored data for the current
        /// level and is replaced by a new object when the node is the site. Children are handled
        /// according to their ObjectID: some start a new structure object and recurse with it, some
        /// add table rows to the current page and recurse with the same page, and the rest only add
        /// stored data.
        /// </summary>
        protected virtual void fillStructureCollection(RecursiveTreeViewData recursiveData, WizardStructureObject pageObject)
        {
            ITreeViewData iTvd = null;
            WizardTable measurementsTable = null;
            WizardTable sampleTable = null;
            WizardTable sampleTableSmallSample = null;
            List<ReferenceWizardData> refWizData = null;
            TreeViewDataMask dataMask = null;
            DataRow currentRow = null;
            DataRow currentSamplerow = null;
            DataRow currentSampleSmallSampleRow = null;
            // Child ObjectIDs in this array also get addResultsToStoredDataCollection in the site
            // branch and in the row-producing branch below.
            int[] nonPrintTVDRootIDs = new int[] { 15, 30 }; //cela nahoda alebo poduhanie (suhanie)
            RecursiveTreeViewData recTvd = null;
            RecursiveTreeViewData ch_child = null;

            try
            {
                //structure objects (sites)
                iTvd = recursiveData.iTVD;

                // Replaces the node's Children with its visible children. This mutates the shared
                // tree node, so every later reader of iTVD.Children sees only the visible set. The
                // same assignment is repeated for each level the traversal touches.
                iTvd.Children = recursiveData.TvdVisibleChildren;
                // Only the site node creates a structure object here. It is added to the wizard
                // list and linked back to the wizard.
                if (iTvd.ObjectID == 1)
                {
                    WizardStructureObject siteStructure = createObjektWizardStructureData(recursiveData);
                    wizard.WizardStructureObjectList.Add(siteStructure);
                    siteStructure.WizardData = wizard;
                    // From here on, tables and stored data for this level go to the new site
                    // object instead of the caller's page object.
                    pageObject = siteStructure;

                    //structure objects (site objects)
                    foreach (RecursiveTreeViewData ch in recursiveData.Children.Where(x => x.VisibleInReport))
                    {
                        ch_child = ch;

                        // Children with ObjectID 13 get two passes. The first narrows Children on
                        // every TVDAutotest grandchild, visible or not; the second walks only the
                        // visible grandchildren.
                        if (ch_child.iTVD.ObjectID == 13)
                        {
                            foreach (RecursiveTreeViewData autoData in ch.Children)
                            {
                                // Uses exact type comparison, so types derived from TVDAutotest
                                // are not narrowed.
                                if (autoData.iTVD.GetType() == typeof(TVDAutotest))
                                    autoData.iTVD.Children = autoData.TvdVisibleChildren;

                            }
                        }

                        if (ch_child.iTVD.ObjectID == 13)
                        {
                            foreach (RecursiveTreeViewData autoData in ch.Children.Where(x => x.VisibleInReport))
                            {
                                ch_child = autoData;
                                ch_child.iTVD.Children = autoData.TvdVisibleChildren;

                              

                                // Grandchildren with ObjectID 15 or 30 narrow their own visible
                                // autotest children and add their results to the site object. If
                                // such a grandchild is an exact TVDStructureObject, the generic
                                // loop reaches it again under the ObjectID 13 object and adds its
                                // results there as well.
                                if (nonPrintTVDRootIDs.Contains(ch_child.iTVD.ObjectID))
                                {
                                    foreach (RecursiveTreeViewData lowerStructure in autoData.Children.Where(x => x.VisibleInReport))
                                    {
                                        if (lowerStructure.iTVD.GetType() == typeof(TVDAutotest))
                                            lowerStructure.iTVD.Children = lowerStructure.TvdVisibleChildren;
                                    }
                                }

                                //results for sample height
                                if (nonPrintTVDRootIDs.Contains(ch_child.iTVD.ObjectID))
                                {
                                    addResultsToStoredDataCollection(pageObject, ch_child);
                                }
                            }
                        }

                    }
                }

                //Table of situation (measurement objects)

                recTvd = recursiveData;

                // Narrows the current node's children again, whether or not the site branch ran,
                // so the mask and the result hook below see only visible children.
                recTvd.iTVD.Children = recTvd.TvdVisibleChildren;

                // Built after the narrowing. Its parameter collection supplies the values written
                // into this node's row.
                dataMask = new TreeViewDataMask(recTvd.iTVD);

                // ObjectIDs 2, 11 and 31 are the row-producing kinds that the generic loop below
                // also turns into their own structure objects. Their visible autotest children are
                // narrowed before the row is filled.
                if (recTvd != null && (recTvd.iTVD.ObjectID == 2 ||
                                       recTvd.iTVD.ObjectID == 11 || recTvd.iTVD.ObjectID == 31))
                {
                    foreach (RecursiveTreeViewData chd in recTvd.Children.Where(x => x.VisibleInReport))
                    {
                        if (chd.iTVD.GetType() == typeof(TVDAutotest))
                            chd.iTVD.Children = chd.TvdVisibleChildren;
                    }
                }

               

                // Adds one row for the node itself to TableId 1 of the page object. The table is
                // created on first use with an auto-increment column and the name "table_EB", and
                // later calls reuse it.
                if (recTvd != null && (recTvd.iTVD.ObjectID == 2 ||
                                       recTvd.iTVD.ObjectID == 11 || recTvd.iTVD.ObjectID == 31))
                {
                    measurementsTable = pageObject.WizardObjectData.WizardTables.FirstOrDefault(t => t.TableId == 1); //EB_Table
                    if (measurementsTable != null)
                    {
                        currentRow = measurementsTable.Table.Rows.Add();
                    }
                    else
                    {
                        measurementsTable = new WizardTable();
                        WizardTable.addAutoIncrementColumn(measurementsTable.Table);
                        currentRow = measurementsTable.Table.Rows.Add();
                        measurementsTable.TableId = 1;
                        measurementsTable.Table.TableName = "table_EB";
                        pageObject.WizardObjectData.WizardTables.Add(measurementsTable);
                    }

                    //fill measurements table with measurements describing location
                    foreach (PropertyParameter param in dataMask.GetParameterCollection())
                    {
                        // Parameters with a null value are skipped, so they neither create a
                        // column nor set a cell in this row.
                        if (param.Value != null)
                        {
                            // Looks up the wizard parameters that reference this property's
                            // definition. No references means the property is not written.
                            refWizData = CertificateDefinition.WizardParameters.GetWizardTParameterReferenceById(param.ParameterDefinition.Id);

                            if (refWizData != null && refWizData.Count > 0)
                            {
                                foreach (var item in refWizData)
                                {
                                    // A reference with a DataBaseAttributeId writes only when the
                                    // property's value names a value node whose Id matches one of
                                    // the references. Example: references A(attr 5), B(attr 7) and
                                    // C(no attr), with the value resolving to node 7. B's column
                                    // gets the caption, C's gets it directly, and A is left unset.
                                    if (item.DataBaseAttributeId != null)
                                    {
                                        var simplNode = param.ParameterDefinition.Values.GetByName(param.Value.ToString());
                                        foreach (var refWD in refWizData.Where(f => simplNode != null && f.DataBaseAttributeId == simplNode.Id))
                                        {
                                            if (refWD != null)
                                                fillWizardRowData(refWD.WizardParameter, currentRow, param.ValueCaption);
                                        }
                                        // Skips the direct write for attribute-bound references.
                                        // The loop over matching references may therefore run once
                                        // per attribute-bound item, rewriting the same cells.
                                        continue;
                                    }
                                    // References without an attribute id always receive the value
                                    // caption.
                                    fillWizardRowData(item.WizardParameter, currentRow, param.ValueCaption);
                                }
                            }
                        }
                    }

                    // The subclass hook adds the node's results into the same row, together with
                    // the page object's instruments.
                    fillStructureObjectWithResults(currentRow, recTvd, pageObject.Instruments);

                }

                // The generic loop over visible children. Each child is narrowed, including all of
                // its TVDAutotest children, before its mask is built.
                foreach (RecursiveTreeViewData ch in recursiveData.Children.Where(x => x.VisibleInReport))
                {
                    iTvd = ch.iTVD;
                    iTvd.Children = ch.TvdVisibleChildren;
                    foreach (RecursiveTreeViewData t in ch.Children)
                    {
                        if (t.iTVD.GetType() == typeof(TVDAutotest))
                            t.iTVD.Children = t.TvdVisibleChildren;
                    }

                    dataMask = new TreeViewDataMask(iTvd);

                    // Only exact TVDStructureObject children are handled; other node types produce
                    // nothing at this level and are not descended into.
                    if (iTvd.GetType() == typeof(TVDStructureObject))
                    {
                        switch (iTvd.ObjectID)
                        {
                            // These kinds become their own structure object. The non-null return
                            // is guaranteed by the type check above. Recursion uses the new object
                            // as page, so the child's rows and its descendants' rows land in the
                            // child's own tables.
                            case 2:
                            case 11:
                            case 13:
                            case 14:
                            case 31:
                                WizardStructureObject structure = createObjektWizardStructureData(ch);
                                wizard.WizardStructureObjectList.Add(structure);
                                structure.WizardData = wizard;
                                fillStructureCollection(ch, structure);
                                break;

                            // These kinds add one row to TableId 1 and one to TableId 3 of the
                            // current page. Both rows are filled from the same mask and result
                            // hook, and recursion then continues with the same page.
                            case 3:
                            case 4:
                            case 5:
                            case 6:
                            case 7:
                            case 8:
                            case 9:
                            case 10:
                            case 12:
                            case 15:
                            case 16:
                            case 17:
                            case 18:
                            case 19:
                            case 20:
                            case 21:
                            case 22:
                            case 23:
                            case 24:
                            case 25:
                            case 26:
                            case 27:
                            case 28:
                            case 29:
                            case 30:
                            case 32:
                            case 33:
                            case 40:
                            case 46:
                            case 48:
                            case 50:
                            case 52:
                                if (nonPrintTVDRootIDs.Contains(iTvd.ObjectID))
                                {
                                    addResultsToStoredDataCollection(pageObject, ch);
                                }
                                // Gets or creates the "table_EB" table (TableId 1), adding exactly
                                // one new row for this child.
                                measurementsTable = pageObject.WizardObjectData.WizardTables.FirstOrDefault(t => t.TableId == 1); //EB_Table
                                if (measurementsTable != null)
                                {
                                    currentRow = measurementsTable.Table.Rows.Add();
                                }
                                else
                                {
                                    measurementsTable = new WizardTable();
                                    WizardTable.addAutoIncrementColumn(measurementsTable.Table);
                                    measurementsTable.TableId = 1;
                                    measurementsTable.Table.TableName = "table_EB";
                                    currentRow = measurementsTable.Table.Rows.Add();
                                    pageObject.WizardObjectData.WizardTables.Add(measurementsTable);
                                }

                                // Gets or creates the "table_LP" table (TableId 3) in the same
                                // way, so each child of these kinds appears once in each table.
                                sampleTable = pageObject.WizardObjectData.WizardTables.FirstOrDefault(t => t.TableId == 3); //LP_Table
                                if (sampleTable != null)
                                {
                                    currentSamplerow = sampleTable.Table.Rows.Add();
                                }
                                else
                                {
                                    sampleTable = new WizardTable();
                                    WizardTable.addAutoIncrementColumn(sampleTable.Table);
                                    currentSamplerow = sampleTable.Table.Rows.Add();
                                    sampleTable.TableId = 3;
                                    sampleTable.Table.TableName = "table_LP";
                                    pageObject.WizardObjectData.WizardTables.Add(sampleTable);
                                }

                                //fill measurements table with measurements describing location
                                foreach (PropertyParameter param in dataMask.GetParameterCollection())
                                {
                                    if (param.Value != null)
                                    {
                                        refWizData = CertificateDefinition.WizardParameters.GetWizardTParameterReferenceById(param.ParameterDefinition.Id);

                                        if (refWizData != null && refWizData.Count > 0)
                                        {
                                            foreach (var item in refWizData)
                                            {
                                                if (item.DataBaseAttributeId != null)
                                                {
                                                    var simplNode = param.ParameterDefinition.Values.GetByName(param.Value.ToString());
                                                    foreach (var refWD in refWizData.Where(f => simplNode != null && f.DataBaseAttributeId == simplNode.Id))
                                                    {
                                                        if (refWD != null)
                                                        {
                                                            // Writes the same column and value into both rows.
                                                            // Each table gains the column independently the
                                                            // first time it is written.
                                                            fillWizardRowData(refWD.WizardParameter, currentRow, param.ValueCaption);
                                                            fillWizardRowData(refWD.WizardParameter, currentSamplerow, param.ValueCaption);
                                                        }
                                                    }
                                                    continue;
                                                }
                                                fillWizardRowData(item.WizardParameter, currentRow, param.ValueCaption);
                                                fillWizardRowData(item.WizardParameter, currentSamplerow, param.ValueCaption);
                                            }
                                        }
                                    }
                                }
                                // Fills results into both rows before recursing, so a parent's
                                // rows precede its descendants' rows in the shared tables.
                                fillStructureObjectWithResults(currentRow, ch, pageObject.Instruments);
                                fillStructureObjectWithResults(currentSamplerow, ch, pageObject.Instruments);
                                // The recursion keeps pageObject, so rows for the descendants
                                // append to the same page tables.
                                fillStructureCollection(ch, pageObject);
                                break;

                            // These kinds add only a row to TableId 3, with no row in TableId 1.
                            case 58:
                            case 59:
                                if (nonPrintTVDRootIDs.Contains(iTvd.ObjectID))
                                {
                                    addResultsToStoredDataCollection(pageObject, ch);
                                }
                                
                                sampleTable = pageObject.WizardObjectData.WizardTables.FirstOrDefault(t => t.TableId == 3); //LP_Table
                                if (sampleTable != null)
                                {
                                    currentSamplerow = sampleTable.Table.Rows.Add();
                                }
                                else
                                {
                                    sampleTable = new WizardTable();
                                    WizardTable.addAutoIncrementColumn(sampleTable.Table);
                                    currentSamplerow = sampleTable.Table.Rows.Add();
                                    sampleTable.TableId = 3;
                                    sampleTable.Table.TableName = "table_LP";
                                    pageObject.WizardObjectData.WizardTables.Add(sampleTable);
                                }

                                //fill measurements table with measurements describing location
                                foreach (PropertyParameter param in dataMask.GetParameterCollection())
                                {
                                    if (param.Value != null)
                                    {
                                        refWizData = CertificateDefinition.WizardParameters.GetWizardTParameterReferenceById(param.ParameterDefinition.Id);

                                        if (refWizData != null && refWizData.Count > 0)
                                        {
                                            foreach (var item in refWizData)
                                            {
                                                if (item.DataBaseAttributeId != null)
                                                {
                                                    var simplNode = param.ParameterDefinition.Values.GetByName(param.Value.ToString());
                                                    foreach (var refWD in refWizData.Where(f => simplNode != null && f.DataBaseAttributeId == simplNode.Id))
                                                    {
                                                        if (refWD != null)
                                                        {
                                                            fillWizardRowData(refWD.WizardParameter, currentSamplerow, param.ValueCaption);
                                                        }
                                                    }
                                                    continue;
                                                }
                                                fillWizardRowData(item.WizardParameter, currentSamplerow, param.ValueCaption);
                                            }
                                        }
                                    }
                                }
                                fillStructureObjectWithResults(currentSamplerow, ch, pageObject.Instruments);
                                fillStructureCollection(ch, pageObject);
                                break;
                            // This kind adds only a row to the "table_SA" table (TableId 2),
                            // created on first use.
                            case 120:
                                sampleTableSmallSample = pageObject.WizardObjectData.WizardTables.FirstOrDefault(t => t.TableId == 2); //SAMPLE_TABLE for small samples
                                if (sampleTableSmallSample != null)
                                {
                                    currentSampleSmallSampleRow = sampleTableSmallSample.Table.Rows.Add();
                                }
                                else
                                {
                                    sampleTableSmallSample = new WizardTable();
                                    WizardTable.addAutoIncrementColumn(sampleTableSmallSample.Table);
                                    currentSampleSmallSampleRow = sampleTableSmallSample.Table.Rows.Add();
                                    sampleTableSmallSample.TableId = 2;
                                    sampleTableSmallSample.Table.TableName = "table_SA";
                                    pageObject.WizardObjectData.WizardTables.Add(sampleTableSmallSample);
                                }

                                //fill measurements table with measurements describing location
                                foreach (PropertyParameter param in dataMask.GetParameterCollection())
                                {
                                    if (param.Value != null)
                                    {
                                        refWizData = CertificateDefinition.WizardParameters.GetWizardTParameterReferenceById(param.ParameterDefinition.Id);

                                        if (refWizData != null && refWizData.Count > 0)
                                        {
                                            foreach (var item in refWizData)
                                            {
                                                if (item.DataBaseAttributeId != null)
                                                {
                                                    var simplNode = param.ParameterDefinition.Values.GetByName(param.Value.ToString());
                                                    foreach (var refWD in refWizData.Where(f => simplNode != null && f.DataBaseAttributeId == simplNode.Id))
                                                    {
                                                        if (refWD != null)
                                                        {
                                                            fillWizardRowData(refWD.WizardParameter, currentSampleSmallSampleRow, param.ValueCaption);
                                                        }
                                                    }
                                                    continue;
                                                }
                                                fillWizardRowData(item.WizardParameter, currentSampleSmallSampleRow, param.ValueCaption);
                                            }
                                        }
                                    }
                                }
                                fillStructureObjectWithResults(currentSampleSmallSampleRow, ch, pageObject.Instruments);
                                fillStructureCollection(ch, pageObject);
                                break;
                            // Any other structure ObjectID adds no row and is not recursed into.
                            // Its properties go to the page's stored data only when its element
                            // carries a StringValue parameter, and its results are always added.
                            default:
                                if (iTvd.Element.Element(MStructure.Parameters.StringValue) != null)
                                {
                                    // Builds the property collection from the node and the
                                    // structure-object definition looked up by its ObjectID.
                                    PropertyParameterCollection parCol = ParameterHelper.getParameterCollection(new SelectedObject() { TvData = iTvd, ShownObjectDefinition = InterLayer.InterLayer.IntLayer.StructureObjects.GetById(iTvd.ObjectID) });
                                    addPropertiesToStoredDataCollection(pageObject.WizardObjectData.WizardStoredData, parCol);
                                }
                                addResultsToStoredDataCollection(pageObject, ch);
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return;
        }

        /// <summary>
        /// Returns null for any node that is not exactly a TVDStructureObject. Id and
        /// MainWizardStructureObjectId both start as the node's tree Id; CreateWizardData later
        /// overwrites the main id.
        /// </summary>
        protected virtual WizardStructureObject createObjektWizardStructureData(RecursiveTreeViewData recursiveData)
        {
            if (recursiveData.iTVD.GetType() == typeof(TVDStructureObject)) //only those obejcts can be stored into structure list
            {
                WizardStructureObject structure = new WizardStructureObject();
                structure.Id = recursiveData.iTVD.Id;
                structure.MainWizardStructureObjectId = recursiveData.iTVD.Id;
                structure.ObjectID = recursiveData.iTVD.ObjectID;
                structure.Name = recursiveData.iTVD.Name;
                structure.ParentId = recursiveData.iTVD.ParentID;

                RecursiveTreeViewData tmp = null;
                ITreeViewData tmpD = null;
                //site can assume a true structure object. In case if parent structure object wants to be stored into pageobject,
                //getParameterColl fail because parent structure object is not at the same recursionlvl as site (therefor cert should be created for
                //whole strcuture recursive tree and currently is created for visible parts of recursive tree)
                if (recursiveData.iTVD.Element.Element(MStructure.Parameters.StringValue) != null)
                {
                    // Only nodes whose element carries a StringValue parameter get their
                    // properties, the ancestor lookup and the path stored.
                    PropertyParameterCollection propertyCollection = ParameterHelper.getParameterCollection(new SelectedObject() { TvData = recursiveData.iTVD, ShownObjectDefinition = InterLayer.InterLayer.IntLayer.StructureObjects.GetById(recursiveData.iTVD.ObjectID) });
                    addPropertiesToStoredDataCollection(structure.WizardObjectData.WizardStoredData, propertyCollection);

                    //EB concept - K_n/o_k value has to contain a total number of network or bay
                    //it could not be done by regular approach (name of structure must be accesible at certificate creation), because there could be more than one 
                    //object at one top lvl of structure
                    //I've decided to reverse tree till TVDStructureObject with ROOT ID is reached and store K_n/o_k value for EB
                    tmp = recursiveData;
                    // Climbs to the nearest node, self included, with ObjectID 1. A site node
                    // itself skips the loop.
                    tmpD = recursiveData.iTVD;
                    while (tmpD != null && tmpD.ObjectID != 1)
                    {
                        tmp = tmp.Parent;
                        tmpD = tmp.iTVD;
                    }

                    // For ObjectID 2, the site's properties are appended after the object's own
                    // ones in the same stored-data collection.
                    if (tmpD != null && structure.ObjectID == 2)
                    {
                        propertyCollection = ParameterHelper.getParameterCollection(new SelectedObject() { TvData = tmpD, ShownObjectDefinition = InterLayer.InterLayer.IntLayer.StructureObjects.GetById(tmpD.ObjectID) });
                        addPropertiesToStoredDataCollection(structure.WizardObjectData.WizardStoredData, propertyCollection);
                    }

                    // Stores the name path from the site down to this object.
                    SetStructureObjectPath(recursiveData, structure);
                }

                // Narrows children before the result hook runs. The hook is called for every
                // structure object created, so subclasses must override it.
                recursiveData.iTVD.Children = recursiveData.TvdVisibleChildren;
                addResultsToStoredDataCollection(structure, recursiveData);

                return structure;
            }
            else
                return null;
        }

        /// <summary>
        /// Builds a path by prepending ancestor names until an ObjectID 1 node is reached, site
        /// name included. Example: "Bay" under "Line" under site "Station" gives "Station \ Line \
        /// Bay". A site node gets just its own name.
        /// </summary>
        private void SetStructureObjectPath(RecursiveTreeViewData recursiveData, WizardStructureObject objekt)
        {
            RecursiveTreeViewData tmp = recursiveData;
            ITreeViewData tmpD = recursiveData.iTVD;
            // Holds a single entry, so the loop stops only at ObjectID 1.
            int[] rootID = new int[] { 1 };

            string objektPath = objekt.Name;

            while (tmpD != null && !rootID.Contains(tmpD.ObjectID))
            {
                tmp = tmp.Parent;
                tmpD = tmp.iTVD;
                // Each name is prepended after moving up one level, which is why the stopping
                // ancestor's name is still included.
                objektPath = tmpD.Name + " \\ " + objektPath;
            }

            StoredData pathData = null;

            // Uses the parameter list from IntLayer for this certificate definition. If parameter
            // 305 is not found, no path is stored.
            WizardParameter pathParameter = InterLayer.InterLayer.IntLayer.WizardParameters(CertificateDefinition).GetById(305);
            if (pathParameter != null)
            {
                pathData = new StoredData();
                pathData.WizardParameterId = pathParameter.Id;
                pathData.Value = objektPath;
                objekt.WizardObjectData.WizardStoredData.Add(pathData);
            }
        }
      
        /// <summary>
        /// Appends to an existing entry instead of adding a second one. Example: storing "A" and
        /// then "B" for the same parameter leaves "A, B". A null parameter is ignored.
        /// </summary>
        private void addStoredData(WizardParameter wizardParameter, WizardStructureObject objekt, string propertyValue)
        {
            StoredData sD = null;
            if (wizardParameter != null)
            {
                sD = objekt.WizardObjectData.WizardStoredData.FirstOrDefault((x)=> x.WizardParameterId == wizardParameter.Id);                 
                if (sD == null)
                {
                    sD = new StoredData();
                    sD.WizardParameterId = wizardParameter.Id;
                    sD.Value = propertyValue;
                    objekt.WizardObjectData.WizardStoredData.Add(sD);
                }
                else
                {
                    sD.Value = sD.Value + ", " + propertyValue;
                }
            }           
        }

        /// <summary>
        /// Columns are named after the parameter Id as text and are added on first write. Rows
        /// added earlier hold DBNull in that column.
        /// </summary>
        private void fillWizardRowData(WizardParameter wizardParameter, DataRow row, object propertyValue)
        {
            if (!row.Table.Columns.Contains(wizardParameter.Id.ToString()))
            {
                row.Table.Columns.Add(wizardParameter.Id.ToString());
            }
            
            // The stored cell value is DataConverter's conversion of the raw value for this
            // parameter.
            row[wizardParameter.Id.ToString()] = DataConverter.ConvertStoredValue(wizardParameter, propertyValue);
        }

        /// <summary>
        /// Hook for adding a node's results to a structure object's stored data. Every created
        /// structure object and several traversal branches call it, so subclasses must override it.
        /// </summary>
        protected virtual void addResultsToStoredDataCollection(IWizardObject objekt, RecursiveTreeViewData data)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Hook for writing a node's results into a table row, given the page's instruments. Every
        /// row-producing branch calls it, so subclasses must override it.
        /// </summary>
        protected virtual void fillStructureObjectWithResults(DataRow row, RecursiveTreeViewData recData, Manager.Database.GUIDataHelper.Instruments listInstr)
        {
            throw new NotSupportedException();
        }
    }
}
