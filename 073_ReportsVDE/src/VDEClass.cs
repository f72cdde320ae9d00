/*
 * Builds wizard data for a certificate report from a tree of report nodes. CreateWizardData picks
 * the node to report on, then fillStructureCollection walks its subtree recursively: each ObjectID
 * 1 or 2 node becomes a wizard structure object, and each matching node adds one row to that
 * object's table 1. Row cells come from node parameters mapped to wizard parameters through the
 * certificate definition's references, each followed by the node's parameter 113 text. Properties
 * and results go into the objects' stored data. Every method shares the protected wizard field,
 * which CreateWizardData replaces first, so the fill methods only make sense after it. Results
 * handling comes from two virtual methods whose base versions throw NotSupportedException.
 */
using Manager.Database;
using Manager.Database.GUIDataHelper;
using Manager.Database.Interfaces;
using Manager.Util;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Xml.Linq;
using System.Xml.XPath;
using static InterLayer.InterLayer;
using InterLayer.Wizard.WizardParameters;
using InterLayer.Common.CommonSimpleNodes;
using InterLayer.DBParameters.DataSets.StructureParameters;

namespace Reports.VDE
{
    /// <summary>
    /// Concrete subclasses inherit the wizard-building walk and supply the two results methods it
    /// calls.
    /// </summary>
    public abstract class VDEClass : Reports.ReportPlugin
    {
        /// <summary>
        /// Wizard data under construction. CreateWizardData assigns a fresh instance on each call,
        /// and the fill methods add structure objects to its WizardStructureObjectList, so one
        /// instance builds one report at a time.
        /// </summary>
        protected WData.WizardData wizard;

        #region Methods

        /// <summary>
        /// Builds and returns wizard data for the first focused node. focusedTVD must be non-empty,
        /// or First throws. Every exception reaches the caller, including WizardDataException when
        /// no usable ObjectID 1 structure object can be reached.
        /// </summary>
        public override WData.WizardData CreateWizardData(RecursiveTreeViewdataCollection recursiveColl, IEnumerable<ITreeViewData> focusedTVD,
            string certName)
        {
            this.wizard = new WData.WizardData();
            this.wizard.ReportFilter = recursiveColl.ReportFilter;

            try
            {
                // Only the first focused entry is used; any further entries in focusedTVD are
                // ignored.
                RecursiveTreeViewData objekt = recursiveColl.FindById(focusedTVD.First().Id);

                // Sollte ein VDE-Zertifikat angefordert werden, so muss dieses immer an einem Structurobjekt ansetzen, sonst wird das gesamte Objekt
                // und alle defintierten Ergebnisse mit in den Report genommen.
                if (objekt.iTVD is TVDStructureObject && objekt.iTVD.ObjectID == 0)
                {
                    // A structure root with ObjectID 0 is replaced by its first structure child,
                    // which must have ObjectID 1. A root with no structure children, or whose
                    // first one has another ObjectID, throws NoStructureObjectData.
                    if (!objekt.StructureObjectChildren.Any()) { throw new WData.Exceptions.WizardDataException(WData.Exceptions.WizardDataErrorType.NoStructureObjectData, 1, wizard); }
                    objekt = objekt.StructureObjectChildren.First();
                    if (objekt.iTVD.ObjectID != 1) { throw new WData.Exceptions.WizardDataException(WData.Exceptions.WizardDataErrorType.NoStructureObjectData, 1, wizard); }
                }
                // A measurement-type node whose parent has ObjectID 0 is rejected with the same
                // error.
                if (objekt.iTVD.IsMeasurementType && objekt.Parent.iTVD.ObjectID == 0) { throw new WData.Exceptions.WizardDataException(WData.Exceptions.WizardDataErrorType.NoStructureObjectData, 1, wizard); }
                // A structure node that is not ObjectID 1 climbs to its nearest ancestor that is
                // ObjectID 1 or not a TVDStructureObject. For example, an ObjectID 9 node under
                // ObjectID 2 under ObjectID 1 ends on the ObjectID 1 node. ObjectID 1 nodes and
                // non-structure nodes stay where they are.
                if (objekt.iTVD.ObjectID != 1 || objekt.Children.Count() == 0)
                {
                    if ((objekt.iTVD is TVDStructureObject) && objekt.iTVD.ObjectID != 1)
                    {
                        while (objekt.iTVD is TVDStructureObject && objekt.iTVD.ObjectID != 1)
                        {
                            objekt = objekt.Parent;
                        }
                    }
                }
                FocusedData = objekt;

                wizard.Header.CertificateCreatorId.Add(FocusedData.iTVD.Id);

                // pageObjekt is only a fallback page. When the chosen node has ObjectID 1,
                // fillStructureCollection swaps in a new object that it adds to the wizard list.
                // Otherwise content lands here, and this object is never added to the list.
                WData.WizardStructureObject pageObjekt = new WData.WizardStructureObject();

                fillStructureCollection(objekt, pageObjekt);

                //Laut Liste
                //Die genutzten SN der Prüfmittel übergeben
                List<Tuple<string, string>> Snlist = new List<Tuple<string, string>>();
                // Collects (MIName, Serial) pairs of non-virtual instruments from every structure
                // object in list order. The loop casts Instruments to List<Instrument>, so it
                // relies on that runtime type.
                foreach (WData.Interfaces.IWizardObject wso in (wizard.WizardStructureObjectList))
                {
                    foreach (Manager.Database.GUIDataHelper.Instrument I in (List<Manager.Database.GUIDataHelper.Instrument>)wso.Instruments)
                    {
                        if (!I.IsVirtual)
                            Snlist.Add(new Tuple<string, string>(I.MIName, I.Serial));
                    }
                }
                // Distinct compares tuples by value, so the same instrument listed under several
                // objects counts once, keeping its first position.
                Snlist = Snlist.Distinct().ToList();
                // Up to three distinct pairs become stored data of the first structure object:
                // name and serial go to wizard parameters 25/26, 27/28 and 29/30 in turn, and any
                // further pairs are dropped. For example, (M1,S1), (M1,S1), (M2,S2) reduce to two
                // pairs, which fill 25 to 28 and leave 29 and 30 unset.
                if (Snlist.Count > 0)
                {
                    WData.WizardDataHelper.addStoredData(CertificateDefinition.WizardParameters.GetById(25), wizard.WizardStructureObjectList[0], Snlist[0].Item1);
                    WData.WizardDataHelper.addStoredData(CertificateDefinition.WizardParameters.GetById(26), wizard.WizardStructureObjectList[0], Snlist[0].Item2);
                }
                if (Snlist.Count > 1)
                {
                    WData.WizardDataHelper.addStoredData(CertificateDefinition.WizardParameters.GetById(27), wizard.WizardStructureObjectList[0], Snlist[1].Item1);
                    WData.WizardDataHelper.addStoredData(CertificateDefinition.WizardParameters.GetById(28), wizard.WizardStructureObjectList[0], Snlist[1].Item2);
                }
                if (Snlist.Count > 2)
                {
                    WData.WizardDataHelper.addStoredData(CertificateDefinition.WizardParameters.GetById(29), wizard.WizardStructureObjectList[0], Snlist[2].Item1);
                    WData.WizardDataHelper.addStoredData(CertificateDefinition.WizardParameters.GetById(30), wizard.WizardStructureObjectList[0], Snlist[2].Item2);
                }
                FocusedData = objekt;
            }
            catch (Exception xc)
            {
                throw xc;
            }
            return wizard;
        }

        /// <summary>
        /// Recursively copies the subtree under recursiveData into pageObject and the wizard list.
        /// pageObject receives rows and stored data, and an ObjectID 1 or 2 node starts its own
        /// object for its subtree. Each node's Children is narrowed to its visible children before
        /// the masks and result methods read it.
        /// </summary>
        protected virtual void fillStructureCollection(RecursiveTreeViewData recursiveData, WData.WizardStructureObject pageObject)
        {
           
                ITreeViewData iTVD = null;
                WData.WizardTable Table = null;
                List<ReferenceWizardData> references = null;
                TreeViewDataMask tvdMask = null;
                TreeViewDataMask tvdStruktObjMask = null;
                DataRow row = null;
                ITreeViewData realTVD = null;

            try
            {
                iTVD = recursiveData.iTVD;
                // Overwrites the node's Children with only its visible children. This changes the
                // tree item itself, so other code reading the same ITreeViewData afterwards sees
                // the filtered list.
                iTVD.Children = recursiveData.TvdVisibleChildren;

                //if Object set actual Element to Object for WizardData
                if (iTVD.ObjectID == 1)
                {
                    // An ObjectID 1 node becomes its own structure object. Reassigning the
                    // parameter makes it the page for the rest of this call and for every
                    // recursive call made from here, while the caller's page stays unchanged.
                    WData.WizardStructureObject objekt = createObjektWizardStructureData(recursiveData);
                    wizard.WizardStructureObjectList.Add(objekt);
                    objekt.WizardData = wizard;

                    pageObject = objekt;
                }


                // realTVD is the same node as iTVD, but iTVD is reused for each child in the loop
                // below, so realTVD keeps pointing at this node.
                realTVD = recursiveData.iTVD;
                realTVD.Children = recursiveData.TvdVisibleChildren;

                //if its possible to add results they are added to the actual page or object element.
                tvdStruktObjMask = new TreeViewDataMask(realTVD);
                // When reached through case 2 below, pageObject is the object just created for
                // this node. Its own parameters then fill a new row of that object's table, and
                // its results go into the same row.
                if (realTVD != null && realTVD.ObjectID == 2)
                {
                    foreach (RecursiveTreeViewData child in recursiveData.Children)
                    {
                        // Autotest children get their Children narrowed to visible ones before
                        // this node's results are collected below.
                        if (child.iTVD.GetType() == typeof(TVDAutotest)) child.iTVD.Children = child.TvdVisibleChildren;
                    }

                    // All rows go into the table with TableId 1, which is created with an
                    // auto-increment column on first use. Each pass here appends exactly one new
                    // row for this node.
                    if (pageObject.WizardObjectData.WizardTables.Count != 0)
                    {
                        Table = pageObject.WizardObjectData.WizardTables.FirstOrDefault(t => t.TableId == 1);
                        row = Table.Table.Rows.Add();
                    }
                    else
                    {
                        Table = new WData.WizardTable();
                        WData.WizardTable.addAutoIncrementColumn(Table.Table);
                        row = Table.Table.Rows.Add();
                        Table.TableId = 1;
                        pageObject.WizardObjectData.WizardTables.Add(Table);
                    }

                    foreach (Manager.Database.PropertyParameter pp in tvdStruktObjMask.GetParameterCollection())
                    {
                        // Parameters without a value contribute nothing. A valued one is written
                        // through every reference the certificate definition holds for its
                        // definition Id.
                        if (pp.Value != null)
                        {                           
                            references = this.CertificateDefinition.WizardParameters.GetWizardTParameterReferenceById(pp.ParameterDefinition.Id);

                            if (references != null && references.Count > 0)
                            {
                                foreach (ReferenceWizardData refdata in references)
                                {
                                    if (refdata.DataBaseAttributeId != null)
                                    {
                                        // Parameters whose references carry a DataBaseAttributeId
                                        // are list values. The stored value is looked up by name
                                        // among the parameter's SimpleNodes, and only references
                                        // tied to that node's Id are filled. A value with no
                                        // matching node fills none of them.
                                        SimpleNode simplNode = pp.ParameterDefinition.Values.GetByName(pp.Value.ToString());

                                        // The filter runs over the whole reference list, not just
                                        // refdata. A matching reference is therefore written once
                                        // per attributed reference in the list, and each write
                                        // sets the same cell to the same text.
                                        var wizdataXrefList = references.Where(f => simplNode != null && f.DataBaseAttributeId == simplNode.Id);
                                        foreach (ReferenceWizardData wizdataXref in wizdataXrefList)
                                        {
                                            if (wizdataXref != null)
                                            {
                                                fillWizardRowDataWithAddParam(wizdataXref.WizardParameter, row, pp.Value, realTVD);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // References without an attribute Id receive the parameter
                                        // value directly.
                                        fillWizardRowDataWithAddParam(refdata.WizardParameter, row, pp.Value, realTVD);
                                    }
                                }
                            }
                        }
                    }

                    // Passes this node's row, the node and the page's Instruments to the subclass
                    // override of fillStructureObjectWithResults.
                    fillStructureObjectWithResults(row, recursiveData, pageObject.Instruments);
                }

                //find all objects for the structure element
                foreach (RecursiveTreeViewData rTVD in recursiveData.Children.Where(x => x.VisibleInReport))
                {
                    iTVD = rTVD.iTVD;
                    iTVD.Children = rTVD.TvdVisibleChildren;

                    foreach (RecursiveTreeViewData child in rTVD.Children.Where(x => x.VisibleInReport))
                    {
                        if (child.iTVD.GetType() == typeof(TVDAutotest)) child.iTVD.Children = child.TvdVisibleChildren;
                    }

                    tvdMask = new TreeViewDataMask(iTVD);
                    if (iTVD.GetType() == typeof(TVDStructureObject))
                    {
                        switch (iTVD.ObjectID)
                        {
                            // ObjectID 2 opens a new structure object that becomes the page for
                            // the recursive call, where the ObjectID 2 branch above adds this
                            // node's own row to it.
                            case 2:
                                WData.WizardStructureObject objekt = createObjektWizardStructureData(rTVD);
                                wizard.WizardStructureObjectList.Add(objekt);
                                objekt.WizardData = wizard;
                                fillStructureCollection(rTVD, objekt);
                                break;

                            // ObjectID 13 adds nothing itself and hands its subtree to the current
                            // page.
                            case 13:
                                fillStructureCollection(rTVD, pageObject);
                                break;

                            // These ObjectIDs only add results to the current page's stored data,
                            // and their children are not visited.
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
                                addResultsToStoredDataCollection(pageObject, rTVD);
                                break;

                            // Each of these ObjectIDs adds one row to the current page's table,
                            // then results to that row, then results to stored data, and then
                            // recurses into its own children with the same page.
                            case 9:
                            case 10:
                            case 12:
                            case 46:
                            case 48:
                            case 50:
                            case 52:
                                if (pageObject.WizardObjectData.WizardTables.Count != 0)
                                {
                                    Table = pageObject.WizardObjectData.WizardTables.FirstOrDefault(t => t.TableId == 1);
                                    row = Table.Table.Rows.Add();
                                }
                                else
                                {
                                    Table = new WData.WizardTable();
                                    WData.WizardTable.addAutoIncrementColumn(Table.Table);
                                    row = Table.Table.Rows.Add();
                                    Table.TableId = 1;
                                    pageObject.WizardObjectData.WizardTables.Add(Table);
                                }

                                foreach (Manager.Database.PropertyParameter pp in tvdMask.GetParameterCollection())
                                {
                                    if (pp.Value != null)
                                    {
                                        //Special Treatment for DataParameterChildIds
                                        if (DatasourceHelper.ValueToString(pp, pp.ParameterDefinition.ValueDataType) == "Custom")
                                        {
                                            foreach (var pv in pp.Values)
                                            {
                                                if ((pv.DataParameterChildsId != null) && (tvdMask.GetParameterCollection().FirstOrDefault(x => x.ParameterDefinition.Id == pv.DataParameterChildsId.Value) != null))
                                                {
                                                    pp.Value = tvdMask.GetParameterCollection().FirstOrDefault(x => x.ParameterDefinition.Id == pv.DataParameterChildsId.Value).ValueCaption;
                                                }
                                            }
                                        }                                       

                                        references = this.CertificateDefinition.WizardParameters.GetWizardTParameterReferenceById(pp.ParameterDefinition.Id);

                                        if (references != null && references.Count > 0)
                                        {
                                            foreach (ReferenceWizardData refdata in references)
                                            {

                                                if (refdata.DataBaseAttributeId != null)
                                                {
                                                    //Brauche SimpleNode mit diesem value
                                                    SimpleNode simplNode = pp.ParameterDefinition.Values.GetByName( pp.Value.ToString());

                                                    var wizdataXrefList = references.Where(f => simplNode != null && f.DataBaseAttributeId == simplNode.Id);
                                                    foreach(ReferenceWizardData wizdataXref in wizdataXrefList)
                                                    {
                                                        if (wizdataXref != null)
                                                        {
                                                            fillWizardRowDataWithAddParam(wizdataXref.WizardParameter, row, pp.Value, iTVD);
                                                        }
                                                    }
                                                }
                                                else 
                                                {
                                                    fillWizardRowDataWithAddParam(refdata.WizardParameter, row, pp.Value, iTVD);
                                                }
                                            }
                                        }
                                    }
                                }

                                // The order keeps one row per node: parameters first, then results
                                // into the same row, then stored results, then the subtree, which
                                // can append further rows to the same table.
                                fillStructureObjectWithResults(row, rTVD, pageObject.Instruments);
                                addResultsToStoredDataCollection(pageObject, rTVD);
                                fillStructureCollection(rTVD, pageObject);
                                break;

                            // Any other structure node adds its parameters to the page's stored
                            // data, but only if its element has a Parameters child. It then adds
                            // its results, and its children are not visited.
                            default:
                                //Only Create if it is not empty
                                if (iTVD.Element.Element(MStructure.Parameters.StringValue) != null)
                                {
                                    InterLayer.DBParameters.DataSets.StructureObjects.StructureObject strucObj = InterLayer.InterLayer.IntLayer.StructureObjects.GetById(iTVD.ObjectID);
                                    Manager.Database.SelectedObject selObj = new Manager.Database.SelectedObject() { TvData = iTVD, ShownObjectDefinition = strucObj };
                                    Manager.Database.PropertyParameterCollection collParam = ParameterHelper.getParameterCollection(selObj);
                                    base.addPropertiesToStoredDataCollection(pageObject.WizardObjectData.WizardStoredData, collParam);
                                }

                                addResultsToStoredDataCollection(pageObject, rTVD);
                                break;
                        }
                    }
                }
            }
            catch (Exception xc)
            {
                throw xc;
            }
        }

        /// <summary>
        /// Builds a wizard structure object from a node whose item is exactly TVDStructureObject
        /// and returns null for every other node type.
        /// </summary>
        protected virtual WData.WizardStructureObject createObjektWizardStructureData(RecursiveTreeViewData recursiveData)
        {
            if (recursiveData.iTVD.GetType() == typeof(TVDStructureObject))
            {
                WData.WizardStructureObject objekt = new WData.WizardStructureObject();
                objekt.Id = recursiveData.iTVD.Id;
                // MainWizardStructureObjectId defaults to the object's own Id. It changes below
                // only for an ObjectID 2 object that has an ObjectID 1 ancestor.
                objekt.MainWizardStructureObjectId = recursiveData.iTVD.Id;
                objekt.ObjectID = recursiveData.iTVD.ObjectID;
                objekt.Name = recursiveData.iTVD.Name;
                objekt.ParentId = recursiveData.iTVD.ParentID;
                RecursiveTreeViewData parent = null;
                RecursiveTreeViewData child = null;

                //Only Create if it is not empty
                if (recursiveData.iTVD.Element.Element(MStructure.Parameters.StringValue) != null)
                {
                    InterLayer.DBParameters.DataSets.StructureObjects.StructureObject strucObj = InterLayer.InterLayer.IntLayer.StructureObjects.GetById(recursiveData.iTVD.ObjectID);
                    Manager.Database.SelectedObject selObj = new Manager.Database.SelectedObject() { TvData = recursiveData.iTVD, ShownObjectDefinition = strucObj };
                    Manager.Database.PropertyParameterCollection collParam = ParameterHelper.getParameterCollection(selObj);
                    base.addPropertiesToStoredDataCollection(objekt.WizardObjectData.WizardStoredData, collParam);

                    //get Parent element of recursiveData to get OE (Product Definition)
                     parent = recursiveData.Parent;
                    // Walks up to the nearest ObjectID 1 ancestor. parent ends as null when there
                    // is none, and then no ancestor properties are added.
                    while (parent != null && parent.iTVD.ObjectID != 1)
                    {
                        parent = parent.Parent;
                    }

                    //get Parameters of the recursive Parent
                    if (parent != null && objekt.ObjectID == 2)
                    {
                        // An ObjectID 2 object also receives the ancestor's properties in its own
                        // stored data. Its main Id then becomes the ancestor's
                        // RecursiveTreeViewData Id.
                        strucObj = InterLayer.InterLayer.IntLayer.StructureObjects.GetById(parent.iTVD.ObjectID);
                        SelectedObject pSelObj = new SelectedObject() { TvData = parent.iTVD, ShownObjectDefinition = strucObj };
                        Manager.Database.PropertyParameterCollection collParam_2 = ParameterHelper.getParameterCollection(pSelObj);
                        base.addPropertiesToStoredDataCollection(objekt.WizardObjectData.WizardStoredData, collParam_2);
                        objekt.MainWizardStructureObjectId = parent.Id;
                    }

                    //get Parameters of the Children
                    foreach (var item in recursiveData.Children)
                    {
                        // Every child, visible or not, is looked up and gets a parameter
                        // collection built, but only ObjectID 2 children have their properties
                        // merged into this object.
                        child = item;
                        strucObj = InterLayer.InterLayer.IntLayer.StructureObjects.GetById(child.iTVD.ObjectID);
                        SelectedObject prSelObj = new SelectedObject() { TvData = child.iTVD, ShownObjectDefinition = strucObj };
                        Manager.Database.PropertyParameterCollection collParam_2 = ParameterHelper.getParameterCollection(prSelObj);
                        if (child.iTVD.ObjectID == 2)
                        {
                            base.addPropertiesToStoredDataCollection(objekt.WizardObjectData.WizardStoredData, collParam_2);
                        }
                    }
                }

                // Narrows Children to the visible ones before the subclass adds the object's
                // results.
                recursiveData.iTVD.Children = recursiveData.TvdVisibleChildren;
                addResultsToStoredDataCollection(objekt, recursiveData);

                return objekt;
            }

            return null;
        }

        /// <summary>
        /// Writes one cell in the column named by the wizard parameter Id, adding that column on
        /// first use. The cell text is the converted value, " / ", and the text of parameter 113 on
        /// treeViewData. For example, a converted "230" and parameter 113 text "A" give "230 / A".
        /// </summary>
        protected virtual void fillWizardRowDataWithAddParam(WizardParameter wizardParameter, DataRow row, object propertyValue, ITreeViewData treeViewData)
        {
            if (!row.Table.Columns.Contains(wizardParameter.Id.ToString()))
            {
                row.Table.Columns.Add(wizardParameter.Id.ToString());
            }

            //get AdditionalParameter
            int additionParamId = 113;
            // treeViewData needs a Parameters element holding a parameter with Id 113 that has a
            // Value child. Otherwise one of these lookups returns null, and dereferencing it
            // throws NullReferenceException.
            XElement elem = treeViewData.Element.Element(MStructure.Parameters.StringValue).Descendants(MStructure.Parameter.StringValue).FirstOrDefault(p => p.Attribute(MStructure.Id.StringValue).Value.Equals(additionParamId.ToString()));               
            string vdeScope = elem.Element(MStructure.Value.StringValue).Value.ToString();

            // A later write to the same column of the same row replaces the earlier text.
            row[wizardParameter.Id.ToString()] = WData.DataConverter.ConvertStoredValue(wizardParameter, propertyValue) +" / "+ vdeScope;
        }

        /// <summary>
        /// Flattens the subtree into tvdSource in pre-order, adding each node whose item is exactly
        /// TVDStructureObject. Other nodes are left out, but their children are still visited.
        /// Errors are written to the console and rethrown with throw;, which keeps their stack
        /// trace.
        /// </summary>
        protected void CreateDataSource(RecursiveTreeViewData recNode, ListTreeViewData tvdSource)
        {
            try
            {
                //Datenbasis ist alles was keine Bauteilvariante ist
                if (recNode.iTVD.GetType() == typeof(TVDStructureObject))
                    tvdSource.Add(recNode.iTVD);
                foreach (RecursiveTreeViewData child in recNode.Children)
                {
                    this.CreateDataSource(child, tvdSource);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                throw;
            }
        }

        /// <summary>
        /// Adds a node's results to an object's stored data. fillStructureCollection and
        /// createObjektWizardStructureData both call it, so without a subclass override those calls
        /// throw NotSupportedException.
        /// </summary>
        protected virtual void addResultsToStoredDataCollection(WData.Interfaces.IWizardObject objekt, RecursiveTreeViewData data)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Fills a table row with a node's results. fillStructureCollection calls it for ObjectID 2
        /// nodes and for each row-producing ObjectID, so without a subclass override those calls
        /// throw NotSupportedException.
        /// </summary>
        protected virtual void fillStructureObjectWithResults(DataRow row, RecursiveTreeViewData viewdata, Instruments listInstr)
        {
            throw new NotSupportedException();
        }
        #endregion Methods
    }
}
