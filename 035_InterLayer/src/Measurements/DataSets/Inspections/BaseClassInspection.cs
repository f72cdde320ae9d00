using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using InterLayer.AppConfiguration;
using InterLayer.AreaGroups;
using InterLayer.BaseClasses;
using InterLayer.BaseClasses.GenericGroups;
using InterLayer.BaseClasses.Regions;
using InterLayer.Common;
using InterLayer.Core;
using static InterLayer.InterLayer;
using InterLayer.LanguageSupport;
using SmartHelpers;
using InterLayer.Common.Errors;
using System.Windows.Forms;
using System.Xml.Linq;

namespace InterLayer.Measurements.DataSets.Inspections
{
    /// <summary>
    /// Represents baseclass for all inspections
    /// </summary>
    /// <typeparam name="T">You must enter only visual test</typeparam>
    [Serializable]
    public class BaseClassInspection<T> : CoreEntity<T> where T : BaseClassInspection<T>
    {

        #region properties

        private GlobalParameterDataType _globalParameterDataType;

        /// <summary>
        /// Gets or sets the type of the parameter value.
        /// </summary>
        /// <value>
        /// The type of the parameter value.
        /// </value>
        /// <exception cref="Exception">Only VisualTestDataType allowed in public class VisualTest!</exception>
        public GlobalParameterDataType ParameterValueDataType
        {
            get => _globalParameterDataType;
            set
            {
                // Null is allowed and clears the type; any other value must be flagged as an
                // inspection test data type.
                if (value != null && !value.BoolProperties.IsInspectionTestDataType)
                {
                    throw new Exception("Only VisualTestDataType allowed in public class VisualTest!");
                }
                _globalParameterDataType = value;
            }
        }

        public InspectionTypes InspectionType { get; set; }

        public AreaGroupsOnCient AreaGroups { get; internal set; }

        #endregion

        #region constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="BaseClassInspection{T}"/> class.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <param name="name">The name.</param>
        public BaseClassInspection(int id, string name) : base(id, name)
        {
            Init();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BaseClassInspection{T}"/> class.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <param name="name">The name.</param>
        /// <param name="parrent">The parrent.</param>
        public BaseClassInspection(int id, string name, T parrent): base(id, name, parrent)
        {
            Init();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BaseClassInspection{T}"/> class.
        /// </summary>
        /// <param name="xElement">The x element.</param>
        public BaseClassInspection(XElement xElement): base(xElement)
        {
            Init();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BaseClassInspection{T}"/> class.
        /// </summary>
        /// <param name="row">The row.</param>
        public BaseClassInspection(DataRow row) : base(row)
        {
            Init();
        }

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        private void Init()
        {
            AreaGroups = new AreaGroupsOnCient();
        }

        #endregion

        #region inputs and outputs

        /// <summary>
        /// Loads the class element from xml element
        /// </summary>
        /// <typeparam name="TElement">Generic type of element that inherits from BaseClassInspection</typeparam>
        /// <param name="visualTest">The visual test.</param>
        /// <param name="xElement">The XML element.</param>
        /// <param name="parrentNode">The parrent node.</param>
        /// <param name="inParrentPossitionIndex">The in parrent possition.</param>
        public static void FromXml<TElement>(TElement visualTest, XElement xElement, out int? parrentNode, out int? inParrentPossitionIndex) where TElement : BaseClassInspection<TElement>
        {
            parrentNode = null; inParrentPossitionIndex = null;
            if (!xElement.Element("ParameterValueType").IsObjNullOrEmpty())
            {
                visualTest.ParameterValueDataType = IntLayer.ParameterDataTypes.GetById(Convert.ToInt32(xElement.Element("ParameterValueType").Value));
                // A data type without a key string also clears any key string read by the base
                // constructor.
                if (!visualTest.ParameterValueDataType.BoolProperties.HasKeyString)
                {
                    visualTest.KeyString = null;
                }
            }

            if (!xElement.Element("ParrentNode").IsObjNullOrEmpty())
            {
                parrentNode = Convert.ToInt32(xElement.Element("ParrentNode").Value);
                if (!xElement.Element("ParrentNode").Attribute("pIndex").IsObjNullOrEmpty())
                {
                    inParrentPossitionIndex = Convert.ToInt32(xElement.Element("ParrentNode").Attribute("pIndex").Value);
                }
            }

            if (!xElement.Element("InspectionType").IsObjNullOrEmpty())
            {
                visualTest.InspectionType = (InspectionTypes)Convert.ToInt32(xElement.Element("InspectionType").Value);
            }

            if (!xElement.Element("NumberOfChilds").IsObjNullOrEmpty())
            {
                // NumberOfChilds pre-fills Childs with that many null slots, e.g. 3 gives [null,
                // null, null]; BaseInspections.LoadFromXml later replaces each slot by index, so
                // the count and the saved pIndex values must agree.
                visualTest.Childs = new TElement[Convert.ToInt32(xElement.Element("NumberOfChilds").Value)].ToList();
            }

            visualTest.AreaGroups.AddRange(AreaGroupsOnCient.FromXml(xElement));

        }

        /// <summary>
        /// Converts the class element to xml element.
        /// </summary>
        /// <param name="baseElement">The base element.</param>
        /// <param name="possitionIndex">Index of the possition.</param>
        /// <param name="groupPossitionIndex">Index of the group possition.</param>
        /// <returns>XML element.</returns>
        public XElement ToXml(string baseElement, int possitionIndex, int groupPossitionIndex)
        {
            XElement xElement = ToXmlCommon(baseElement, possitionIndex, groupPossitionIndex);
            // ParameterValueDataType must be set before saving; a null type throws here.
            xElement.Add(new XElement("ParameterValueType", ParameterValueDataType.Id));

            xElement.Add(new XElement("InspectionType", (int)InspectionType));


            if (Parrent != null)
            {
                // pIndex records the position among the parent's children; loading puts the child
                // back at that slot. FindIndex gives -1 if the parent does not list this child.
                var y = Parrent.Childs.FindIndex(x => x.Id == Id);
                var yParrent = new XElement("ParrentNode", Parrent.Id);
                yParrent.Add(new XAttribute("pIndex", y));
                xElement.Add(yParrent);

            }

            if (Childs.Any())
            {
                xElement.Add(new XElement("NumberOfChilds", Childs.Count));
            }

            xElement.Add(AreaGroups.ToXml("AreaGroups", "AreaGroup"));

            return xElement;
        }

        #endregion

        #region treeview

        /// <summary>
        /// Converts the current class to a tree view node representation.
        /// </summary>
        /// <param name="treeNodeSettings">The tree node settings.</param>
        /// <param name="possitionIndex">Index of the possition.</param>
        /// <returns>CTreeNode.</returns>
        public override CTreeNode ToTreeViewNodes(TreeViewNodesSettings treeNodeSettings, int? possitionIndex = null)
        {
            string treeviewName = TreeViewName;
            if(!string.IsNullOrEmpty(treeNodeSettings.NodePrependix))
            {
                treeviewName = treeNodeSettings.NodePrependix + "." + treeviewName;
            }

            CTreeNode node = new CTreeNode(ToTreeViewName(possitionIndex)) {Name = treeviewName, Tag = this};
            if(treeNodeSettings.Coloring)
            {
                node.ForeColor = TreeViewColorsDefinition.ColInspection;
            }
            // An override color wins over the default inspection color.
            if (treeNodeSettings.OverridedColor != null)
            {
                node.ForeColor = (Color)treeNodeSettings.OverridedColor;
            }


            // Children are always colored, and they do not inherit the prefix or the color
            // override given to this node.
            foreach (T inspection in Childs)
            {
                node.Nodes.Add(inspection.ToTreeViewNodes(new TreeViewNodesSettings(){Regions = treeNodeSettings.Regions, Coloring = true}));
            }

            // areagroup is interesting only for the top layer
            if (Parrent == null)
            {
                var agNode = new CTreeNode("AreaGroups") { Name = $"BaseClassInspection.{InspectionType}.AGr.{Id}", Tag = AreaGroups, ForeColor = Color.DarkBlue };

                foreach (AreaGroup ag in AreaGroups)
                {
                    agNode.Nodes.Add(ag.ToTreeViewNodes(new TreeViewNodesSettings() { Coloring = true, NodePrependix = "AreaGroups." }));
                }
                node.Nodes.Add(agNode);
            }
            

            return node;

        }

        #endregion

        /// <summary>
        /// Every node in the subtree gets its own clone of the regions, so later changes to one
        /// node do not reach the others.
        /// </summary>
        public void AssignRegionToNodeAndChilds(SimpleRegions regions)
        {
            // The old region set is cleared before replacement, so any other holder of that same
            // instance sees it empty.
            InRegions.Clear();
            InRegions = regions.Clone();
            foreach (T child in Childs)
            {
                AssignRegionToChilds(child, regions);
            }
        }

        internal void AssignRegionToChilds<TChild>(TChild child, SimpleRegions regions) where TChild: BaseClassInspection<TChild>
        {
            child.InRegions.Clear();
            child.InRegions = regions.Clone();
            foreach (TChild subchild in child.Childs)
            {
                AssignRegionToChilds(subchild, regions);
            }
        }


        /// <summary>
        /// Sets the class element from sql data row
        /// </summary>
        /// <param name="dataIn">Input object</param>
        /// <param name="sqlDataRow">Sql data row from a database</param>
        public static void SetFromDataRow(T dataIn, DataRow sqlDataRow)
        {
            dataIn.InspectionType = (InspectionTypes)Convert.ToInt32(sqlDataRow["InspectionType"]); ;
            // add reference to type of the parameter
            dataIn.ParameterValueDataType = IntLayer.ParameterDataTypes.GetById(Convert.ToInt32(sqlDataRow["DataType"]));
        }

        /// <summary>
        /// Moves the item up.
        /// </summary>
        /// <param name="item">The item.</param>
        public void MoveChildUp(T item)
        {
            // Contains compares by reference, but the index is looked up by Id, so the item must
            // be the instance held in the list.
            if (!Childs.Contains(item))
                return;
            int itemIndex = Childs.FindIndex(x => x.Id == item.Id);
            // The first child, at index 0, cannot move further up.
            if (itemIndex <= 0)
                return;
            T nextItem = Childs[itemIndex - 1];
            int nextIndex = Childs.FindIndex(x => x.Id == nextItem.Id);
            ChildMove(item, nextIndex);
        }

        /// <summary>
        /// Moves the item down.
        /// </summary>
        /// <param name="item">The item.</param>
        public void MoveChildDown(T item)
        {
            if (!Childs.Contains(item))
                return;
            int itemIndex = Childs.FindIndex(x => x.Id == item.Id);
            // The last child cannot move further down.
            if (itemIndex == Childs.Count - 1)
                return;
            T nextItem = Childs[itemIndex + 1];
            int nextIndex = Childs.FindIndex(x => x.Id == nextItem.Id);
            ChildMove(item, nextIndex);

        }

        /// <summary>
        /// Moves the child.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <param name="possition">The possition.</param>
        public void ChildMove(T parameter, int possition = -1)
        {
            // SingleOrDefault throws if two children share the Id.
            var oldValue = Childs.SingleOrDefault(x => x.Id == parameter.Id);
            if (oldValue == null)
                return;
            // A negative position, including the default -1, leaves the list unchanged.
            if (possition < 0)
                return;
            Childs.Remove(oldValue);
            // After removal the list is one shorter, so a position past the end is clamped to
            // append, e.g. position 5 in a list now of 3 inserts at 3.
            if (possition > Childs.Count)
                possition = Childs.Count;
            Childs.Insert(possition, parameter);
        }
    }

    internal class AddingHelper<T>
    {
        public T InspectionItem { get; set; }
        public int ParrentId { get; set; }
        public int ParrentPossition { get; set; }
    }

    /// <summary>
    /// Represents the class that serves for inspection tests
    /// </summary>
    [Serializable]
    public class BaseInspection : BaseClassInspection<BaseInspection>
    {
        public const string baseTAG = "InspectionBaseTest";
        #region constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="BaseInspection"/> class.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <param name="name">The name.</param>
        public BaseInspection(int id, string name) : base(id, name)
        {

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BaseInspection"/> class.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <param name="name">The name.</param>
        /// <param name="parrent">The parrent.</param>
        public BaseInspection(int id, string name, BaseInspection parrent) : base(id, name, parrent)
        {

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BaseInspection"/> class.
        /// </summary>
        /// <param name="xElement">The x element.</param>
        public BaseInspection(XElement xElement) : base(xElement)
        {
            
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BaseInspection"/> class.
        /// </summary>
        /// <param name="row">The row.</param>
        public BaseInspection(DataRow row) : base(row)
        {

        }

        #endregion

        #region inputs and outputs

        /// <summary>
        /// Loads the class element from xml element.
        /// </summary>
        /// <param name="xElement">The XML element.</param>
        /// <param name="parrentNode">The parrent node.</param>
        /// <param name="inParrentPossitionIndex">Index of the in parrent possition.</param>
        /// <returns>BaseInspection.</returns>
        public static BaseInspection FromXml(XElement xElement, out int? parrentNode, out int? inParrentPossitionIndex)
        {
            var watch = new System.Diagnostics.Stopwatch();
            watch.Start();
            var visualTest = new BaseInspection(xElement);
            FromXml(visualTest, xElement, out parrentNode, out inParrentPossitionIndex);
            watch.Stop();
            return visualTest;
        }

        /// <summary>
        /// Froms the data row.
        /// </summary>
        /// <param name="sqlDataRow">The SQL data row.</param>
        /// <returns>BaseInspection.</returns>
        public static BaseInspection FromDataRow(DataRow sqlDataRow)
        {
            BaseInspection visualTest = new BaseInspection(sqlDataRow);
            SetFromDataRow(visualTest, sqlDataRow);
            return visualTest;
        }

        #endregion
    }

    /// <summary>
    /// Represents data set of visual test of specific element
    /// </summary>
    [Serializable]
    public class BaseInspections : CoreEntities<BaseInspection, BaseInspections>, IBaseInterfaces.IGetByPrimaryKey<int, BaseInspection>
    {

        #region constructors

        #endregion

        #region inputs and outputs

        private const string root = "InspectionBaseTests";

        /// <summary>
        /// Loads the visual tests from some XML element
        /// </summary>
        /// <param name="element">Input element</param>
        public override void LoadFromXml(XElement element)
        {
            // Groups must be loaded before the tests so that GenericNamedGroups can be matched
            // against each test's group code below.
            LoadHeaderAndGroupDataFromXml(element);
            LoadHeaderAndGroupDataFromXml(element);


                Clear();
                _hashHolder.Clear();

                List<Tuple<string, int, BaseInspection>> tmpList = new List<Tuple<string, int, BaseInspection>>();
                List<AddingHelper<BaseInspection>> addingHelpers = new List<AddingHelper<BaseInspection>>();
                foreach (var element01 in element.Element(root).Elements($"{BaseInspection.baseTAG}"))
                {
                    BaseInspection visualTest = BaseInspection.FromXml(element01, out int? parrentNodeId, out int? inParrentPosition);


                    if (parrentNodeId != null)
                    {
                        // inParrentPosition is cast without a check; a ParrentNode element without
                        // a pIndex attribute makes the cast throw InvalidOperationException.
                        addingHelpers.Add(new AddingHelper<BaseInspection>()
                        { InspectionItem = visualTest, ParrentId = (int)parrentNodeId, ParrentPossition = (int)inParrentPosition });

                    }


                    if (visualTest.groupGuIdCode != null)
                    {
                        var posIndex = -1;
                        if (!element01.Element("GroupGuId").IsObjNullOrEmpty() &&
                            !element01.Element("GroupGuId").Attribute("pIndex").IsObjNullOrEmpty())
                        {
                            posIndex = Convert.ToInt32(element01.Element("GroupGuId").Attribute("pIndex").Value);
                        }
                        tmpList.Add(new Tuple<string, int, BaseInspection>(visualTest.groupGuIdCode, posIndex, visualTest));
                        visualTest.GenericGroup = GenericNamedGroups.SingleOrDefault(x => string.CompareOrdinal(x.GroupGuId, visualTest.groupGuIdCode) == 0);

                    }
                    else
                    {
                        // the parameter has no group definition then should be added to the begining
                        var posIndex = -1;
                        if (!element01.Attribute("pIndex").IsObjNullOrEmpty())
                        {
                            posIndex = Convert.ToInt32(element01.Attribute("pIndex").Value);
                        }
                        tmpList.Add(new Tuple<string, int, BaseInspection>(null, posIndex, visualTest));
                    }





                }

                // Adding parameters that re in some group preper Id
                foreach (var item in GenericNamedGroups)
                {
                    // Grouped tests are added group by group in the order of GenericNamedGroups,
                    // and within a group by their saved position; a test whose group code matches
                    // no loaded group is never added by this loop or the next.
                    foreach (var item02 in tmpList.Where(x => x.Item1 == item.GroupGuId).OrderBy(x => x.Item2))
                    {
                        Add(item02.Item3, item);
                    }
                }
                // The following parameters are not associated to any group preper type id
                foreach (var item02 in tmpList.Where(x => string.IsNullOrEmpty(x.Item1)).OrderBy(x => x.Item2))
                {
                    // It means the paramter is not in any group
                    Add(item02.Item3);
                }


                foreach (var item in addingHelpers)
                {
                    // Parents are resolved only after every element is added, because a child
                    // element may appear before its parent in the file.
                    var parrent = GetById(item.ParrentId);
                    if (parrent != null)
                    {
                        item.InspectionItem.Parrent = parrent;
                        // The child goes into the placeholder slot at its saved index: RemoveAt
                        // then Insert keeps the list length equal to the saved NumberOfChilds. An
                        // index at or past the slot count throws ArgumentOutOfRangeException.
                        parrent.Childs.RemoveAt(item.ParrentPossition);
                        parrent.Childs.Insert(item.ParrentPossition, item.InspectionItem);
                    }
                }
        }

        /// <summary>
        /// Saves the class to XML visual tests file location
        /// </summary>
        /// <returns>SavableErrors.</returns>
        public override SavableErrors SaveList()
        {
            var savableErrors = IsSavable(false);
            if (savableErrors.Count == 0)
            {
                ToXml().Save(AppConfigInstance.XmlAppConfig.InspectionTests.XMLInspectionTestsBaseFilePath);
            }
            return savableErrors;
        }

        /// <summary>
        /// Converts the class into XML element.
        /// </summary>
        /// <returns>Xml element.</returns>
        public override XElement ToXml()
        {
            XElement bigXElement = CreateBaseXmlNode(ObjectHeaderDataValues, "InspectionBaseTestObjects");
            XElement xElement = new XElement(root);
            // Elements are written in Id order, but each carries its list index and group index so
            // that load can restore both orders.
            foreach (BaseInspection funtObject in this.OrderBy(x => x.Id).ToList())
            {
                if (string.IsNullOrEmpty(funtObject.groupGuIdCode))
                {
                    xElement.Add(funtObject.ToXml($"{BaseInspection.baseTAG}", this.IndexOf(funtObject), -1));
                } 
                else
                {
                    // Single throws when no group or more than one group has this code, so the
                    // group list must hold each referenced group exactly once.
                    var genericGroup = GenericNamedGroups.Single(x => x.GroupGuId == funtObject.groupGuIdCode);
                    xElement.Add(funtObject.ToXml($"{BaseInspection.baseTAG}", this.IndexOf(funtObject), genericGroup.IndexOf(funtObject)));
                }
                
            }
            bigXElement.Add(xElement);

            return bigXElement;
        }

        #endregion

        #region treeview

        public override CTreeNode ToTreeViewStructure(SimpleRegions regions = null, Font baseFont = null)
        {
            BaseInspection indexLayer = new BaseInspection(-1, "InspectionTests");

            CTreeNode node = new CTreeNode(indexLayer.Name) { Tag = indexLayer, NodeKey = "-1", ForeColor = TreeViewColorsDefinition.ColInspection };

            // Only root tests are listed at the top; children appear under their parents.
            CreateParametersTreeViewWithWhere(node, "InspectionTestGroups", regions, x => x.Parrent == null);

            return node;

        }

        #endregion

        #region class fill

        public void Add(BaseInspection inspection)
        {
            base.Add(inspection);
            // The dictionary throws on a duplicate Id, so each Id may be added only once; the base
            // list has already received the item by then.
            _hashHolder.Add(inspection.Id, inspection);
        }

        public void AddRange(IEnumerable<BaseInspection> inspections)
        {
            foreach (BaseInspection inspection in inspections)
            {
                Add(inspection);
            }
        }

        private Dictionary<int, BaseInspection> _hashHolder = new Dictionary<int, BaseInspection>();


        /// <summary>
        /// Lookup by key through the dictionary instead of a list search; only items added through
        /// Add or AddRange are found here.
        /// </summary>
        public BaseInspection GetByPrimaryKey(int key)
        {
            if (_hashHolder.ContainsKey(key))
                return _hashHolder[key];

            return null;
        }

        #endregion

        /// <summary>
        /// The item is first detached from its parent, then it and every descendant are removed
        /// from the list by Id.
        /// </summary>
        public void RemoveNodeWithChilds(BaseInspection inspection)
        {
            if(inspection.Parrent != null)
            {
                var parrent = GetById(inspection.Parrent.Id);
                parrent.Childs.RemoveAll(x => x.Id == inspection.Id);
            }

            List<BaseInspection> inspectionsToBeDeleted = new List<BaseInspection>() { inspection };
            // Descendants are gathered depth-first, with deeper nodes listed before their parents.
            foreach (var item in inspection.Childs)
            {
                ItterateChildsForDelete(item, inspectionsToBeDeleted);
                inspectionsToBeDeleted.Add(item);
            }


            foreach (var item in inspectionsToBeDeleted)
            {
                RemoveAll(x => x.Id == item.Id);
            }
        }

        private void ItterateChildsForDelete(BaseInspection inspection, List<BaseInspection> inspectionsToBeDeleted)
        {
            foreach (BaseInspection item in inspection.Childs)
            {
                ItterateChildsForDelete(item, inspectionsToBeDeleted);
                inspectionsToBeDeleted.Add(item);
            }
        }


        public override void LoadFromSqLite(string path)
        {
            bool passwordProtected = AppConfigInstance.DataBaseAppConfig.PasswordManaging == DataBaseAppConfig.DataBaseSchemaPasswordManaging.Integrated;
            var xlt = ToSqlInterface.ConnectToTheDataBase(path, false, passwordProtected, SqliteDataBaseType.GeneralDataBase);
            List<Tuple<int, int>> parentChildRelationsships = new List<Tuple<int, int>>();
            // Only named groups with type id 1501 are read for this catalogue.
            var groupsDataTable = xlt.GetDataTable($"SELECT * FROM {"GeneralNamedGroups"} WHERE GroupTypeId = {1501}");
            LoadHeaderAndGroupDataFromSqLite(groupsDataTable);

            foreach (DataRow dataRow in xlt.GetDataTable("SELECT * FROM InspectionBaseTests").Rows)
            {
                BaseInspection dbParam = BaseInspection.FromDataRow(dataRow);
                if (dataRow["ParentId"] != null && !string.IsNullOrEmpty(dataRow["ParentId"].ToString()))
                {
                    parentChildRelationsships.Add(new Tuple<int, int>(dbParam.Id, Convert.ToInt32(dataRow["ParentId"])));
                }
                if (!string.IsNullOrEmpty(dbParam.groupGuIdCode))
                {
                    dbParam.GenericGroup = GenericNamedGroups.SingleOrDefault(x => string.CompareOrdinal(x.GroupGuId, dbParam.groupGuIdCode) == 0);
                    Add(dbParam, dbParam.GenericGroup);
                }
                else
                {
                    // It means the paramter is not in any group
                    Add(dbParam);
                }
            }

            // Handle parent Child relationships
            foreach (var pair in parentChildRelationsships)
            {
                var child = GetById(pair.Item1);
                var parent = GetById(pair.Item2);
                if (child == null || parent == null)
                {
                    // The first pair with an unknown child or parent ends the whole linking pass,
                    // so later pairs stay unlinked.
                    return;
                }
                child.Parrent = parent;
                // Children are appended in row order, so sibling order follows the order the table
                // returns.
                parent.Childs.Add(child);
            }

        }

        public override bool SaveTranslatedLanguage(Language language)
        {
            return true;
        }

        public override bool LoadTranslatedLanguage(Language language)
        {
            return true;
        }

        public override bool LoadTranslatedLanguageFromDataBase(Language language, string path)
        {
            return true;
        }
    }

    [Serializable]
    public class Inspection : BaseClassInspection<Inspection>, ISpecialShalowCopies<Inspection>
    {
        #region constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Inspection"/> class.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <param name="name">The name.</param>
        public Inspection(int id, string name) : base(id, name)
        {
            SetKeyString();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Inspection"/> class.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <param name="name">The name.</param>
        /// <param name="parrent">The parrent.</param>
        public Inspection(int id, string name, Inspection parrent) : base(id, name, parrent)
        {
            SetKeyString();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Inspection"/> class.
        /// </summary>
        /// <param name="xElement">The x element.</param>
        public Inspection(XElement xElement) : base(xElement)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Inspection"/> class.
        /// </summary>
        /// <param name="row">The row.</param>
        public Inspection(DataRow row) : base(row)
        {

        }

        private void SetKeyString()
        {
        }

        #endregion

        #region inputs and outputs

        /// <summary>
        /// Loads the cass element from xml element
        /// </summary>
        /// <param name="xElement">Input element</param>
        /// <param name="parrentNode">Id of a parrent</param>
        public static Inspection FromXml(XElement xElement, out int? parrentNode, out int? inParrentPossition)
        {
            Inspection inspection = new Inspection(xElement);
            FromXml(inspection, xElement, out parrentNode, out inParrentPossition);
            return inspection;
        }

        /// <summary>
        /// load from the BaseInspection
        /// </summary>
        /// <param name="baseInspection">Input object</param>
        /// <param name="childs">Indicates if child objects schould be created or not</param>
        public static Inspection FromBaseInspection(BaseInspection baseInspection, bool childs = true)
        {
            // The root takes a fresh saving id and each copied descendant takes the next id in
            // turn through the ref counter, e.g. root 100 gives children 101, 102 and so on in
            // depth-first order.
            int savingId = IntLayer.Inspections.GetNewObjectSavingId();
            Inspection inspection = new Inspection(savingId, baseInspection.Name);
            RecFromBaseInspection(ref savingId, inspection, baseInspection, childs);
            return inspection;
        }

        /// <summary>
        /// Recursively merges the baseInspection element to inspection object
        /// </summary>
        /// <param name="savingId">Id of a element</param>
        /// <param name="inspection">Castinp output object</param>
        /// <param name="baseInspection">Input object</param>
        /// <param name="childs">Indicates if child objects schould be created or not</param>
        private static void RecFromBaseInspection(ref int savingId, Inspection inspection, BaseInspection baseInspection, bool childs = true)
        {
            var thisPropInfo = inspection.GetType().GetProperties();
            foreach (var itemProp in baseInspection.GetType().GetProperties())
            {
                var pName = itemProp.Name;
                // Tree links and group membership are not copied; the copy builds its own children
                // and gets no group.
                if (pName == nameof(Childs) || pName == nameof(Parrent) || pName == nameof(GenericGroup) || pName == nameof(groupGuIdCode))
                    continue;
                var pValue = itemProp.GetValue(baseInspection, null);
                // Single throws if Inspection lacks a property that BaseInspection has, so both
                // types must keep the same public property names.
                var thisPropProp = thisPropInfo.Single(x => x.Name == pName);
                // Read-only properties are skipped; values are assigned as they are, so reference
                // values end up shared between catalogue test and copy.
                if (thisPropProp.GetSetMethod() != null)
                    thisPropProp.SetValue(inspection, pValue, null);
            }
            if (childs)
            {
                // makes childs aas well
                foreach (var itemChild in baseInspection.Childs)
                {
                    savingId = savingId + 1;
                    // The child is created with the parent's name, but the property copy that
                    // follows overwrites Name if it has a public setter.
                    var childInspection = new Inspection(savingId, baseInspection.Name);
                    RecFromBaseInspection(ref savingId, childInspection, itemChild, true);
                    childInspection.Parrent = inspection;
                    inspection.Childs.Add(childInspection);
                }
            }
        }

        /// <summary>
        /// Loads the cass element from sql data row
        /// </summary>
        /// <param name="sqlDataRow">sql data row from a database</param>
        public static Inspection FromDataRow(DataRow sqlDataRow)
        {
            Inspection inspection = new Inspection(sqlDataRow);
            SetFromDataRow(inspection, sqlDataRow);
            return inspection;
        }

        #endregion

        #region methods
        public Inspection SpecialShalowCopy()
        {
            // add refs from actual object
            var result = (Inspection)this.MemberwiseClone();
            // The copy gets new Childs and AreaGroups lists holding the same elements, so adding
            // or removing on one list does not affect the other, while the elements themselves are
            // shared.
            result.Childs = new List<Inspection>();
            result.Childs.AddRange(Childs);
            result.AreaGroups = new AreaGroupsOnCient();
            result.AreaGroups.AddRange(this.AreaGroups);

            return result;
        }

        #endregion
    }
}
