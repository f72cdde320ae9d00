using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using InterLayer.BaseClasses;
using InterLayer.BaseClasses.GenericGroups;
using InterLayer.BaseClasses.Regions;
using InterLayer.Common;
using InterLayer.Common.Errors;
using InterLayer.Common.HeaderData;
using InterLayer.LanguageSupport;
using SmartHelpers;
using static SmartHelpers.Randomizer;

namespace InterLayer.Core
{
    /// <summary>
    /// Abstract base for an item list that also keeps named groups of those same items. T must be a
    /// CoreEntity that can check whether it is savable; TList is the concrete list type returned by
    /// the region filters.
    /// </summary>
    [Serializable]
    public abstract class CoreEntities<T, TList> : List<T>, IGeneralDataSet, IParameterGroups<T>, ILoadFromTheList, ISavableList
        where T : CoreEntity<T>, IObjectSavable
        where TList : List<T>, new()
    {

        /// <summary>
        /// Header data of datapath
        /// </summary>
        public ObjectHeaderData ObjectHeaderDataValues { get; protected set; }
        /// <summary>
        /// The full type name of T. It is used as the source label on every savable error this list
        /// reports.
        /// </summary>
        private String Tag = typeof(T).ToString();

        /// <summary>
        /// Declaration of  Generic groups for dataPaht
        /// </summary>
        public GenericNamedGroups<T> GenericNamedGroups { get; set; }


        /// <summary>
        /// Used to construct  a new base entity  
        /// </summary>
        protected CoreEntities()
        {
            // No initializer is declared for this property, so the check always passes here. After
            // construction the group collection is never null unless a derived class or caller
            // assigns null.
            if (GenericNamedGroups == null)
            {
                GenericNamedGroups = new GenericNamedGroups<T>();
            }
        }

        #region Generic list functionality

        #region Functionalities

        /// <summary>
        /// Loads a list of parameter from an XML object
        /// </summary>
        public virtual void LoadFromXml(XElement element)
        {
            throw new NotSupportedException(typeof(TList).Name + " is not loaded from XML");
        }

        /// <summary>
        /// Removed item by its id from the list
        /// </summary>
        /// <param name="Id">id of the item to be removed</param>
        /// <returns>if removal was sucessfuly TRUW else FALSE</returns>
        public bool RemoveById(int Id)
        {
            if (this.Any(x => x.Id == Id))
            {
                T node = this.GetById(Id);
                if (node.GenericGroup != null)
                {
                    // Single throws if the item's group GuId is missing from GenericNamedGroups,
                    // or appears there more than once. An item must therefore never point at a
                    // group that is not in this collection.
                    GenericNamedGroups.Single(x => x.GroupGuId == node.GenericGroup.GroupGuId).RemoveAll(x => x.Id == Id);
                }

                // The item is removed from its group first and from the list second, so no group
                // is left holding an item the list no longer owns.
                this.RemoveAll(x => x.Id == Id);

                return true;
            }

            return false;
        }

        /// <summary>
        /// Removes item by its  refrence 
        /// </summary>
        /// <param name="Entity">Entity pointer to be removed</param>
        /// <returns>if removal was sucessfulyu TRUE<br/>otherwise FALSE</returns>
        public bool RemoveByEntity(T Entity)
        {
            return RemoveById(Entity.Id);
        }


        /// <summary>
        /// Returns entity by its ID provided as integer<br/>
        /// if not found returns NULL
        /// </summary>
        /// <param name="Id">Id of the entity to be found</param>
        /// <returns>NULL if not found</returns>
        public T GetById(int Id)
        {
            // SingleOrDefault throws if two items share an Id. Uniqueness of Id is therefore a
            // rule of this list, and the Add overloads keep it.
            return this.SingleOrDefault(x => x.Id == Id);
        }

        /// <summary>
        /// Returns  entity by its name <br/>
        /// if not found returns NULL
        /// </summary>
        public T GetByName(string name, bool ignoreCase = false)
        {
            // Case-insensitive ordinal match. Like the case-sensitive branch, it throws if more
            // than one item matches, so names must be unique under the comparison used.
            if (ignoreCase == true)
                return this.SingleOrDefault(x => string.Compare(x.Name, name, StringComparison.OrdinalIgnoreCase) == 0);

            // The default is case-sensitive, so "Abc" and "abc" are different names here.
            return this.SingleOrDefault(x => string.CompareOrdinal(x.Name, name) == 0);
        }


        /// <summary>
        /// Returns a list of  item with selected name<br/>
        /// </summary>
        public List<T> GetListByName(string name, bool ignoreCase = false)
        {
            if (ignoreCase)
                return this.Where(x => string.Compare(x.Name, name, StringComparison.OrdinalIgnoreCase) == 0).ToList();

            return this.Where(x => string.CompareOrdinal(x.Name, name) == 0).ToList();
        }

        /// <summary>
        /// Connverts the regions in to a tree list<br/>
        /// For treeviews <br/>
        /// for primary  useage witj datapath
        /// </summary>
        /// <param name="regions">regions selector for regions</param>
        public virtual CTreeNode ToTreeViewStructure(SimpleRegions regions = null, Font baseFont = null)
        {
            throw new NotSupportedException(typeof(TList).Name + " has no tree view");
        }

        /// <summary>
        /// Converts the list into an XML node
        /// </summary>
        public virtual XElement ToXml()
        {
            throw new NotSupportedException(typeof(TList).Name + " is not written to XML");
        }

        /// <summary>
        /// Saves the list and returns the errors found
        /// </summary>
        public virtual SavableErrors SaveList()
        {
            throw new NotSupportedException(typeof(TList).Name + " is not saved");
        }

        /// <summary>
        /// Loads the list from the SQLite database at path
        /// </summary>
        public virtual void LoadFromSqLite(string path)
        {
            throw new NotSupportedException(typeof(TList).Name + " is not loaded from SQLite");
        }

        /// <summary>
        /// Writes the translations of the language; false when the list has none to write
        /// </summary>
        public virtual bool SaveTranslatedLanguage(Language language)
        {
            return false;
        }

        /// <summary>
        /// Reads the translations of the language from the XML language pack; false when not found
        /// </summary>
        public virtual bool LoadTranslatedLanguage(Language language)
        {
            return false;
        }

        /// <summary>
        /// Reads the translations of the language from the translation database at path; false when not found
        /// </summary>
        public virtual bool LoadTranslatedLanguageFromDataBase(Language language, string path)
        {
            return false;
        }

        #endregion

        #region List savable 

        /// <summary>
        /// Returns errors if not savable <br/>
        /// </summary>
        public SavableErrors IsSavable(bool checkForMultiplesWithSameName = true)
        {
            SavableErrors errors = new SavableErrors();


            // Requires ObjectHeaderDataValues to be set, for example by one of the header loaders
            // or CopyHeaderData. If it is null this line throws.
            if (ObjectHeaderDataValues.IsComptabileVersion() == false)
            {
                errors.Add(new ClasicSavableError(Tag, "Null", -2, -2, SavableErrorEnum.InterLayerVersionMissmatch, "InterLayer saved with newer version than yours!"));
            }

            if (IntLayer.LockedLanguage != null)
            {
                // Only a locked language with a negative Id allows saving. Any Id from 0 upwards
                // adds an error.
                if (IntLayer.LockedLanguage.Id > -1)
                {
                    errors.Add(new ClasicSavableError(Tag, "Null", -2, -2, SavableErrorEnum.GeneralError, "Can only save when locked base language!"));
                }
            }

            // With the name check turned off, the items' own IsSavable checks are skipped as well.
            // Only the version and language errors are returned.
            if (checkForMultiplesWithSameName == false) return errors;
            
            foreach (var parameter in this)
            {
                // Duplicates are found case-insensitively even though GetByName defaults to
                // case-sensitive. Every member of a duplicate set reports its own error, so the
                // items "A" and "a" give two errors. Each item scans the whole list, so the cost
                // grows with the square of Count.
                var multipleItemsByName = GetListByName(parameter.Name, true);
                if (multipleItemsByName.Count > 1)
                {
                    string parName = "null";
                    int parID = -1;

                    // If the item has no parent, the error carries the name "null" and parent id
                    // -1.
                    if (parameter.Parrent != null)
                    {
                        parName = parameter.Parrent.Name;
                        parID = parameter.Parrent.Id;
                    }

                    errors.Add
                    (
                        new ClasicSavableError(Tag, parName, parameter.Id,parID,
                            SavableErrorEnum.Duplicates, "Multiple items with name:[" + parameter.Name + "]" )
                    );
                }

                // check it self
                errors.AddRange(parameter.IsSavable());
            }

            return errors;
        }
        #endregion

        #region IO Functionality

        /// <summary>
        /// Creats a basic skeleton for an xml node for modules and interface
        /// </summary>
        public XElement CreateBaseXmlNode(ObjectHeaderData header, string baseName)
        {
            XElement objInterface = new XElement(baseName);
            if (header == null)
                header = new ObjectHeaderData();

            // Max would throw on an empty list, hence the Count guard.
            if (Count > 0)
            {
                // The header's id counter is raised to the highest Id, never lowered. Example: ids
                // 3 and 7 with LastCreatedParameterId 5 gives 7; with 9 it stays 9. The header
                // passed in is changed in place.
                int maxId = this.Max(x => x.Id);
                if (maxId > header.LastCreatedParameterId)
                    header.LastCreatedParameterId = maxId;
            }


            // Child order is header first, then groups. The group list is written even when it is
            // empty.
            objInterface.Add(header.ToXml());
            objInterface.Add(CreateGroupsXmlNode());


            return objInterface;
        }


      
        /// <summary>
        /// Loads header data form nde by the name<br/>
        /// or by the incrimentel option
        /// </summary>
        public ObjectHeaderData LoadHeaderDataFromXmlNode(XElement xElementIn)
        {
            ObjectHeaderData headerData = null;
            if (xElementIn.Element("HeaderData") != null)
            {
                // If several HeaderData elements exist, each one is parsed and the last one wins.
                foreach (XElement headDataXelem in xElementIn.Elements("HeaderData"))
                {
                    headerData = ObjectHeaderData.FromXml(headDataXelem);
                }
            }
            else
            {
                // A missing HeaderData element gives a default header instead of null, so
                // IsSavable and GetNewObjectSavingId can still use it.
                headerData = new ObjectHeaderData();
            }

            return headerData;
        }

      
        #endregion



        #region Datapath unique

        #region Header data saving/editin

        /// <summary>
        /// Returns flag for getting new object id in cosnistency<br/>
        /// deprotead might give bugs
        /// </summary>
        /// <returns></returns>
        public int GetNewObjectSavingId()
        {
            int id = 0;

            if (this.Any())
            {
                // The next id is one past the highest Id in use, and 0 for an empty list.
                id = this.Max(x => x.Id) + 1;
            }

            // The header counter also holds ids of items that may have been removed, so a new id
            // never reuses one. Example: max Id 7 with LastCreatedParameterId 9 gives 10. An empty
            // list with counter 0 gives 1. Requires ObjectHeaderDataValues to be non-null.
            if (id <= ObjectHeaderDataValues.LastCreatedParameterId)
                return ObjectHeaderDataValues.LastCreatedParameterId + 1;


            return id;
        }


     
        #endregion
        #region Generic groups features

        /// <summary>
        /// Adds nespecified typoe into achine group by nmae <br/>
        /// for GUI functonality
        /// </summary>
        /// <param name="param">Parameter to be ddeed to group</param>
        /// <param name="groupGui">Name of the group</param>
        public void AddNodeToGroupByGui(T param, string groupGui)
        {
            // The string is matched against the group GuId, ordinally and case-sensitively, and
            // then against the group name, ignoring case as GenericNamedGroups.Add does.
            GenericNamedGroup<T> group = GenericNamedGroups.SingleOrDefault(x => string.CompareOrdinal(x.GroupGuId, groupGui) == 0)
                ?? GenericNamedGroups.FirstOrDefault(x => string.Compare(x.GroupName, groupGui, StringComparison.OrdinalIgnoreCase) == 0);
            if (group == null)
            {
                // When no group has this GuId or name, a new group is made with a random
                // 32-character GuId. The string passed in becomes its GroupName, so a later call
                // with the same string finds that group by name.
                group = new GenericNamedGroup<T>(StringRandomizer.RandomStringUpperLower(32, true))
                {
                    GroupName = groupGui
                };
                GenericNamedGroups.Add(group);
            }


            // Any group the item was in before is not cleared here. MoveNodeToGroup removes it
            // first so the item ends up in only one group.
            param.GenericGroup = group;
            group.Add(param);

        }

        /// <summary>
        /// Sadds nespecified typoe into achine group by nmae <br/>
        /// for GUI functonality
        /// </summary>
        /// <param name="param">Paarameter to be added to ggroup</param>
        /// <param name="genericNamedGroup">Group to be added to</param>
        public void AddNodeToGroup(T param, GenericNamedGroup<T> genericNamedGroup)
        {
            if (genericNamedGroup != null)
            {
                // A null group is ignored and the item stays ungrouped.
                AddNodeToGroupByGui(param, genericNamedGroup.GroupGuId);
            }
        }

        /// <summary>
        /// Remomoves nodes from a group bty its name <br/>
        /// for GUI functonality
        /// </summary>
        /// <param name="param">paramteter to be removed</param>
        /// <param name="groupGui">Gui strjing of the group</param>
        public void RemoveNodeFromGroupByGui(T param, string groupGui)
        {
            // Both Single calls throw if the group does not exist or does not hold an item with
            // this Id.
            var paramG = GenericNamedGroups.Single(x => string.CompareOrdinal(x.GroupGuId, groupGui) == 0);
            paramG.Remove(paramG.Single(x => x.Id == param.Id));

            // A group left empty is dropped from the collection.
            if (paramG.Count < 1)
            {
                // The group already found by GuId is the one dropped.
                GenericNamedGroups.Remove(paramG);
            }


            // The link is cleared only after the group has been updated, because the lookup above
            // relies on the GuId read from it.
            param.GenericGroup = null;
        }


        /// <summary>
        /// Rreoves type from its gruop <br/>
        /// for GUI functonality
        /// </summary>
        /// <param name="param">paremter to be removed</param>
        public void RemoveNodeFromGroup(T param)
        {
            if (param.GenericGroup != null)
                RemoveNodeFromGroupByGui(param, param.GenericGroup.GroupGuId);
        }

        /// <summary>
        /// GUI 2 group mover <br/>
        /// for GUI functonality
        /// </summary>
        /// <param name="param">paremetr to be moved</param>
        /// <param name="toGroupGui">group to which it will be ,moved</param>
        public void MoveNodeToGroup(T param, string toGroupGui)
        {
            // Removing first keeps the item from sitting in two groups. If this left the old group
            // empty, that group is deleted.
            RemoveNodeFromGroup(param);
            AddNodeToGroupByGui(param, toGroupGui);
        }

        /// <summary>
        /// gure group committer by node <br/>
        /// for GUI functonality
        /// </summary>
        public string IsInGroup(T param)
        {
            foreach (var group in GenericNamedGroups)
            {
                // Matches on the item's groupGuIdCode, not on its GenericGroup reference. An empty
                // string is returned when the item is in no group.
                if (string.CompareOrdinal(param.groupGuIdCode, group.GroupGuId) == 0)
                    return group.GroupGuId;
            }

            return string.Empty;
        }

        #endregion

        #region Tree view functionalities

        /// <summary>
        /// Create parameters treeview <br/>
        /// For datapath only
        /// </summary>
        /// <param name="parentNode">Tree where additional map will be added</param>
        /// <param name="groupLeadingName">Group name for teh prefix reallocation<br/>
        /// for nodes Names and duplicates of its kind</param>
        /// <param name="regions">Which regiolns will be put in the dataPath</param>
        /// <param name="funct">For additional where conditions</param>
        public void CreateParametersTreeViewWithWhere(CTreeNode parentNode, string groupLeadingName, SimpleRegions regions = null, Func<T, bool> funct = null)
        {
            IEnumerable<T> parameterWhere;
            if (funct == null)
                parameterWhere = this;
            else
                parameterWhere = this.Where(funct);

            var parametersList = new List<T>();

            // A copy is used so grouped items can be taken out without touching this list.
            // Whatever is left over is shown at the root.
            parametersList.AddRange(parameterWhere);


            foreach (var group in GenericNamedGroups)
            {
                // Name, Tag and key share the "GeneralGroup.<leading>.<group>" form. Two groups
                // with the same GroupName under the same prefix give equal keys.
                var groupNode = new CTreeNode(string.Format("GeneralGroup.{0}.{1}", groupLeadingName, group.GroupName))
                {
                    Name = string.Format("GeneralGroup.{0}.{1}", groupLeadingName, group.GroupName),
                    ForeColor = Color.SlateGray,
                    Text = "Group:" + group.GroupName,
                    Tag = string.Format("GeneralGroup.{0}.{1}", groupLeadingName, group.GroupName),
                };


                foreach (var param in group)
                {
                    if (regions != null)
                    {
                        if (param.InRegions.ContainsRegions(regions))
                        {
                            groupNode.Nodes.Add(param.ToTreeViewNodes(new TreeViewNodesSettings() { Regions = regions, Coloring = true }));
                        }
                    }
                    else
                    {
                        groupNode.Nodes.Add(param.ToTreeViewNodes(new TreeViewNodesSettings() { Regions = regions, Coloring = true }));
                    }

                    // Grouped items are removed from the leftover list even when the region filter
                    // hides them. A filtered-out grouped item therefore never shows up at the root
                    // instead. Items in a group that fail funct still appear in that group.
                    parametersList.Remove(param);
                }

                // The group node is added even when the filter leaves it with no children.
                parentNode.Nodes.Add(groupNode);
            }


            foreach (var param in parametersList)
            {
                if (regions != null)
                {
                    if (param.InRegions.ContainsRegions(regions))
                    {
                        parentNode.Nodes.Add(param.ToTreeViewNodes(new TreeViewNodesSettings() { Regions = regions, Coloring = true }));
                    }
                }
                else
                {
                    parentNode.Nodes.Add(param.ToTreeViewNodes(new TreeViewNodesSettings() { Regions = regions, Coloring = true }));
                }
            }
        }

        /// <summary>
        /// Create parameters treeview <br/>
        /// For datapath only
        /// </summary>
        /// <param name="parentNode">Tree where additional map will be added</param>
        /// <param name="groupLeadingName">Group name for teh prefix reallocation<br/>
        /// for nodes Names and duplicates of its kind</param>
        /// <param name="regions">Which regiolns will be put in the dataPath</param>
        /// <param name="allowedIds">Which ids are allowed to be shown</param>
        public void CreateGroupParameterTreeView(CTreeNode parentNode, string groupLeadingName, SimpleRegions regions = null, List<int> allowedIds = null)
        {
            // Same layout as CreateParametersTreeViewWithWhere, but filtered by region and an Id
            // list. A null filter means no filtering on that criterion.
            var parametersList = new List<T>();

            parametersList.AddRange(this);

            foreach (var group in GenericNamedGroups)
            {
                var groupNode = new CTreeNode(string.Format("GeneralGroup.{0}.{1}", groupLeadingName, group.GroupName))
                {
                    Name = string.Format("GeneralGroup.{0}.{1}", groupLeadingName, group.GroupName),
                    ForeColor = Color.SlateGray,
                    Text = "Group:" + group.GroupName,
                    Tag = string.Format("GeneralGroup.{0}.{1}", groupLeadingName, group.GroupName),
                };


                foreach (var param in group)
                {
                    bool add = true;

                    if (regions != null)
                    {
                        if (param.InRegions.ContainsRegions(regions) == false)
                            add = false;
                    }

                    if (allowedIds != null)
                    {
                        if (allowedIds.Contains(param.Id) == false)
                            add = false;
                    }

                    if (add)
                    {
                        groupNode.Nodes.Add(param.ToTreeViewNodes(new TreeViewNodesSettings() { Regions = regions, Coloring = true }));
                    }

                    // As in the other builder, grouped items leave the root list whether or not
                    // they were shown.
                    parametersList.Remove(param);
                }

                parentNode.Nodes.Add(groupNode);
            }


            foreach (var param in parametersList)
            {
                bool add = true;

                if (regions != null)
                {
                    if (param.InRegions.ContainsRegions(regions) == false)
                        add = false;
                }

                if (allowedIds != null)
                {
                    if (allowedIds.Contains(param.Id) == false)
                        add = false;
                }

                if (add)
                {
                    parentNode.Nodes.Add(param.ToTreeViewNodes(new TreeViewNodesSettings() { Regions = regions, Coloring = true }));
                }
            }
        }

        #endregion

        #region Groups IO

        /// <summary>
        /// Converts genric nodes to XML
        /// </summary>
        /// <returns></returns>
        public XElement CreateGroupsXmlNode()
        {
            var node = new XElement("GenericGroups");
            foreach (var group in GenericNamedGroups)
            {
                // Empty groups are not written. pIndex keeps each group's index in the full
                // collection, so gaps can appear, for example 0 and 2 when group 1 is empty.
                if (group.Count > 0)
                    node.Add((group.ToXML(GenericNamedGroups.IndexOf(group))));
            }

            return node;
        }

        /// <summary>
        /// Loads generic groups from XMl node to teh class
        /// </summary>
        /// <param name="xElementIn">Xnode to be converted</param>
        public GenericNamedGroups<T> LoadGroupsDataFromXmlNode(XElement xElementIn)
        {
            var list = new GenericNamedGroups<T>();

            var unsortedArray = new List<Tuple<int, GenericNamedGroup<T>>>();

            if (xElementIn.Element("GenericGroups") != null)
            {
                foreach (var xmlGroup in xElementIn.Element("GenericGroups").Elements("GenericGroup"))
                {
                    // A group without pIndex gets -1, so it sorts ahead of all indexed groups.
                    int possition = -1;
                    if (xmlGroup.Attribute("pIndex").IsObjNullOrEmpty() == false)
                    {
                        // A pIndex that is not an integer makes Convert throw, and loading stops.
                        possition = Convert.ToInt32(xmlGroup.Attribute("pIndex").Value);
                    }

                    unsortedArray.Add(new Tuple<int, GenericNamedGroup<T>>(possition, GenericNamedGroup<T>.FromXML(xmlGroup)));
                }
            }

            // OrderBy is stable, so groups with equal indexes keep their file order. Gaps in the
            // indexes close up in the loaded list.
            var sortedArray = unsortedArray.OrderBy(x => x.Item1);


            foreach (var tup in sortedArray)
            {
                list.Add(tup.Item2);
            }


            return list;
        }

        /// <summary>
        /// Loads Generic groups from sqlllite databse
        /// </summary>
        /// <param name="groups">Database table</param>
        public GenericNamedGroups<T> LoadGroupsFromSqLite(DataTable groups)
        {
            var list = new GenericNamedGroups<T>();

            // A null table gives an empty group collection, not null.
            if (groups == null)
                return list;


            foreach (DataRow row in groups.Rows)
            {
                list.Add(GenericNamedGroup<T>.FromSqLite(row));
            }

            return list;
        }

        /// <summary>
        /// Loads header datas from sqlLIte database
        /// </summary>
        /// <param name="headerDatas">Database table</param>
        public ObjectHeaderData LoadHeaderDataFromSqLite(DataTable headerDatas)
        {
            // The header table must hold exactly one row. An empty or multi-row table gives null,
            // and that null is then stored by LoadHeaderAndGroupDataFromSqLite.
            if (headerDatas == null || headerDatas.Rows.Count != 1)
                return null;

            return ObjectHeaderData.FromSqLite(headerDatas.Rows[0]);
        }


        /// <summary>
        /// Copies header data form nonspecific object,<br/>
        /// ensures interface of attributes is not violated
        /// </summary>
        /// <param name="headerData">Objects header data</param>
        public bool CopyHeaderData(ObjectHeaderData headerData)
        {
            if (ObjectHeaderDataValues == null)
                ObjectHeaderDataValues = new ObjectHeaderData();

            // Throws if headerData is null. The true return value holds no other outcome.
            UpdateForType(headerData, ObjectHeaderDataValues);

            return true;
        }




        /// <summary>
        /// Uses reflection to copy attributes form thing to thing<br/>
        /// with this binding flags:<br/>
        /// BindingFlags.Public|BindingFlags.NonPublic|BindingFlags.Instance
        /// </summary>
        /// <typeparam name="TChData">Any .net object</typeparam>
        /// <param name="source">Source objects</param>
        /// <param name="destination">Destination object</param>
        private static void UpdateForType<TChData>(TChData source, TChData destination)
        {
            // Throws a plain Exception, not ArgumentNullException, when either argument is null.
            if (source == null || destination == null)
            {
                throw new Exception("UpdateForType Argument(s) NULL");
            }
            var bindingFlags = System.Reflection.BindingFlags.Public |
                               System.Reflection.BindingFlags.NonPublic |
                               System.Reflection.BindingFlags.Instance;
            // Fields are read from the source's runtime type and copied as-is. Referenced objects
            // end up shared between source and destination. Properties are reached only through
            // their backing fields.
            System.Reflection.FieldInfo[] fieldInfoArray = source.GetType().GetFields(bindingFlags);
            foreach (var info in fieldInfoArray)
            {
                info.SetValue(destination, info.GetValue(source));
            }
        }

        #endregion

        #region List specific add remove 

        /// <summary>
        /// Addas a pointer to a objcet into a list<br/>
        /// and puts it into a generic group
        /// </summary>
        /// <param name="parameter">Pointer to object</param>
        public new bool Add(T parameter)
        {
            // The new modifier hides List<T>.Add. A call made through a List<T> or IList<T>
            // reference skips this duplicate-Id check.
            if (this.Any(x => x.Id == parameter.Id))
                return false;

            base.Add(parameter);

            return true;
        }

        /// <summary>
        /// Inserts it inte the list at the secified index<br/>
        /// into list
        /// </summary>
        /// <param name="index">WHere to put it into the list</param>
        /// <param name="parameter">Pointer to the given object</param>
        public new void Insert(int index, T parameter)
        {
            // An index at or past Count appends instead of throwing. A negative index still
            // throws. No Id check is done here, unlike Add.
            if (index >= Count)
            {
                base.Add(parameter);
            }
            else
            {
                base.Insert(index, parameter);
            }
        }

        /// <summary>
        /// Addas a pointer to a objcet into a list<br/>
        /// and puts it into a generic group
        /// </summary>
        /// <param name="parameter">Pointer to object</param>
        /// <param name="groupName">NAme of tge generic group to be put into</param>
        /// <param name="possition">IS includesd only for header consistency</param>
        public void Add(T parameter, string groupName, int possition = -1)
        {
            // A duplicate Id is ignored silently, and the item is not grouped either. The position
            // argument is not used.
            if (this.Any(x => x.Id == parameter.Id))
                return;

            // The item is added to the list before it is grouped, so a group only ever holds items
            // the list owns.
            base.Add(parameter);

            AddNodeToGroupByGui(parameter, groupName);
        }


        /// <summary>
        /// Addas a pointer to a objcet into a list<br/>
        /// and puts it into a generic group
        /// </summary>
        /// <param name="parameter">Pointer to object</param>
        /// <param name="genericNamedGroup">Group to put it into</param>
        /// <param name="possition">IS includesd only for header consistency</param>
        public void Add(T parameter, GenericNamedGroup<T> genericNamedGroup, int possition = -1)
        {
            if (this.Any(x => x.Id == parameter.Id))
                return;

            base.Add(parameter);

            if (genericNamedGroup != null)
            {
                AddNodeToGroupByGui(parameter, genericNamedGroup.GroupGuId);
            }
        }

        /// <summary>
        /// Removes object from list  <br/>
        /// with group and all 
        /// </summary>
        /// <param name="parameter">Pointer to object</param>
        public new bool Remove(T parameter)
        {
            // Presence is checked by Id.
            if (this.All(x => x.Id != parameter.Id))
                return false;


            List<string> removed = new List<string>();

            foreach (var group in GenericNamedGroups)
            {
                if (group.Any(x => x.Id == parameter.Id))
                {
                    group.Remove(group.Single(x => x.Id == parameter.Id));
                }

                // Every group that is empty after this pass is removed, not only the one that held
                // the item.
                if (group.Count < 1)
                {
                    removed.Add(group.GroupGuId);
                }
            }

            // Empty groups are collected first and removed after the loop, because removing while
            // enumerating GenericNamedGroups would throw.
            foreach (string remove in removed)
            {
                GenericNamedGroups.Remove(GenericNamedGroups.SingleOrDefault(x => x.GroupGuId == remove));
            }

            base.Remove(parameter);

            return true;
        }

        /// <summary>
        /// Moves in the teh list on specified positiom<br/>
        /// deprecated mught be buggy
        /// </summary>
        /// <param name="parameter">Pointer to teh pbject</param>
        /// <param name="possition">Possition to be put onto</param>
        public void Move(T parameter, int possition = -1)
        {
            var parameterNow = GetById(parameter.Id);
            if (parameterNow == null)
                return;

            // A negative position, including the default, makes this a no-op.
            if (possition < 0)
                return;

            // This is the overridden Remove, so the item also leaves its group, and a group left
            // empty is deleted. The item is not put back into any group.
            Remove(parameterNow);

            // Count is read after the removal, so a position past the end appends.
            if (possition > Count)
                possition = Count;


            base.Insert(possition, parameter);
        }

        /// <summary>
        /// Moves in the teh list on specified positiom<br/>
        /// deprecated mught be buggy
        /// </summary>
        /// <param name="parameter">Pointer to teh pbject</param>
        /// <param name="group">Generic group in which it will be moved</param>
        /// <param name="possition">Possition to be put onto</param>
        public void Move(T parameter, GenericNamedGroup<T> group, int possition = -1)
        {
            if (group == null)
                return;

            // A position below 0, including the default -1, makes Insert throw. MoveUp and
            // MoveDown only pass indexes found in the group.
            group.Remove(parameter);

            if (possition > group.Count)
                possition = group.Count;


            group.Insert(possition, parameter);
        }

        /// <summary>
        /// Moves the node up in the list <br/>
        /// universai mover
        /// </summary>
        /// <param name="node">Node to be moved</param>
        public void MoveUp(T node)
        {

            if (string.IsNullOrEmpty(node.groupGuIdCode))
            {
                List<T> list = this.Where(x => string.IsNullOrEmpty(x.groupGuIdCode)).ToList();

                int index = list.FindIndex(x => x.Id == node.Id);
                // Also returns when the item is not found (-1) or is already first among the
                // ungrouped items.
                if (index < 1)
                    return;

                var nextItem = list[index - 1];

                // The target is the neighbour's index in the full list, so grouped items that lie
                // in between are skipped. Example: in [A, g1, B] where only g1 is grouped,
                // MoveUp(B) finds A at 0, and the result is [B, A, g1].
                int oldIndex = this.FindIndex(x => x.Id == nextItem.Id);

                Move(node, oldIndex);
                return;
            }
            else
            {
                GenericNamedGroup<T> group = GenericNamedGroups.SingleOrDefault(x => x.GroupGuId == node.groupGuIdCode);
                if (group == null) return;

                int index = group.FindIndex(x => x.Id == node.Id);
                if (index < 1)
                    return;


                var nextItem = group[index - 1];

                // This is the same as index - 1, found again by Id.
                int oldIndex = group.FindIndex(x => x.Id == nextItem.Id);

                Move(node, group, oldIndex);
            }
        }

        /// <summary>
        ///  Moves the node down in the list <br/>
        /// universai mover
        /// </summary>
        /// <param name="node">Node to be moved</param>
        public void MoveDown(T node)
        {
            if (string.IsNullOrEmpty(node.groupGuIdCode))
            {
                List<T> list = this.Where(x => string.IsNullOrEmpty(x.groupGuIdCode)).ToList();

                int index = list.FindIndex(x => x.Id == node.Id);
                if (index == list.Count - 1)
                    return;


                var nextItem = list[index + 1];

                // The index is taken before Move removes the node, so the node lands just after
                // its neighbour. Example: [A, B, C] with MoveDown(A) finds B at 1. Removing A
                // gives [B, C], and inserting at 1 gives [B, A, C].
                int oldIndex = this.FindIndex(x => x.Id == nextItem.Id);

                Move(node, oldIndex);
                return;
            }
            else
            {
                GenericNamedGroup<T> group = GenericNamedGroups.SingleOrDefault(x => x.GroupGuId == node.groupGuIdCode);
                if (group == null) return;

                int index = group.FindIndex(x => x.Id == node.Id);
                if (index == group.Count - 1)
                    return;

                var nextItem = group[index + 1];

                // This is the same as index + 1. After the group removal inside Move, inserting
                // there puts the node just past its neighbour.
                int oldIndex = group.FindIndex(x => x.Id == nextItem.Id);

                this.Move(node, group, oldIndex);
            }
        }

        /// <summary>
        /// Moves an entire group to a desired postion in the list
        /// </summary>
        /// <param name="group">Generic group</param>
        /// <param name="possition">Desired possition</param>
        public void Move(GenericNamedGroup<T> group, int possition = -1)
        {
            GenericNamedGroup<T> groupNow = GenericNamedGroups.SingleOrDefault(x => x.GroupGuId == group.GroupGuId);
            if (groupNow == null)
                return;

            if (possition < 0)
                return;

            // The instance passed in is removed, while the one found by GuId is re-inserted.
            GenericNamedGroups.Remove(group);

            // Count is read after the removal, so an index past the end appends.
            if (possition > GenericNamedGroups.Count)
                possition = GenericNamedGroups.Count;

            GenericNamedGroups.Insert(possition, groupNow);

            return;
        }

        /// <summary>
        /// Moves a generic group up by one<br/>
        /// in the list (up = towards 0)
        /// </summary>
        /// <param name="group">Generic group</param>
        public void MoveUp(GenericNamedGroup<T> group)
        {
            int index = GenericNamedGroups.IndexOf(group);
            // Also returns when the group is not in the collection (-1) or is already first.
            if (index < 1)
                return;

            Move(group, index - 1);
        }

        /// <summary>
        /// Moves a generic group down by one<br/>
        /// in the list (down = towards count of the array)
        /// </summary>
        /// <param name="group">Generic group</param>
        public void MoveDown(GenericNamedGroup<T> group)
        {
            int index = GenericNamedGroups.IndexOf(group);
            if (index == GenericNamedGroups.Count - 1)
                return;

            Move(group, index + 1);

        }



        #endregion
      

        #endregion

        #region Load combiinations
        /// <summary>
        /// Loads all things froim the xml database
        /// </summary>
        /// <param name="xElementIn">Xml noder to be loaded</param>
        protected void LoadHeaderAndGroupDataFromXml(XElement xElementIn)
        {
            // The header is loaded first, then the groups. Each one replaces the current value, so
            // any groups held before are dropped.
            ObjectHeaderDataValues = LoadHeaderDataFromXmlNode(xElementIn);
            GenericNamedGroups = LoadGroupsDataFromXmlNode(xElementIn);
        }

     

        /// <summary>
        /// Loads all things fron sql lite database
        /// </summary>
        /// <param name="groups">Data table with groups</param>
        /// <param name="headerDatas">Data table with single row HeaderData</param>
        protected void LoadHeaderAndGroupDataFromSqLite(DataTable groups, DataTable headerDatas = null)
        {
            // Unlike the XML path, a header table without exactly one row leaves
            // ObjectHeaderDataValues null.
            GenericNamedGroups = LoadGroupsFromSqLite(groups);
            ObjectHeaderDataValues = LoadHeaderDataFromSqLite(headerDatas);
        }

        /// <summary>
        /// Translates all data form database to translated language 
        /// </summary>
        /// <param name="language">Given language</param>
        /// <param name="groups">Generic groups data table</param>
        /// <param name="headerDatas">Header datas data table</param>
        /// <param name="groupsIn">Loaded list of the generic groups</param>
        protected void TranslateHeaderAndGroupDataFromSqlLite(Language language, DataTable groups, DataTable headerDatas, GenericNamedGroups<T> groupsIn)
        {
            foreach (DataRow groupRow in groups.Rows)
            {
                // Rows are matched to loaded groups by GroupGuId. Rows with no matching group are
                // skipped. The table must have Caption and Description columns.
                string groupId = groupRow["GroupGuId"].ToString();
                GenericNamedGroup<T> loadedGroup = groupsIn.SingleOrDefault(x => x.GroupGuId == groupId);
                if(loadedGroup != null)
                {
                    loadedGroup.SetTranslatedCaption(language, groupRow["Caption"].ToString());
                    loadedGroup.SetTranslatedDescription(language, groupRow["Description"].ToString());
                }
            }
        }


        /// <summary>
        /// Loads mit  from a file strem <br/>
        /// UNIVERSAL LOADER
        /// </summary>
        /// <param name="strmIn"></param>
        public void LoadFromStream(Stream strmIn)
        {
            var objectElement = XElement.Load(strmIn);
            // The stream is closed only after a successful load. If XElement.Load or LoadFromXml
            // throws, this method does not close it.
            if (objectElement != null)
                this.LoadFromXml(objectElement);
            strmIn.Close();
        }


        /// <summary>
        /// Loads module form file <br/>
        /// UNIVERSA LOADER
        /// </summary>
        /// <param name="filePath">Path where the file is located</param>
        public void LoadList(string filePath)
        {
            // Opens the file and leaves closing it to LoadFromStream.
            FileStream fStreamIn = new FileStream(filePath, FileMode.Open);

            this.LoadFromStream(fStreamIn);
        }
        #endregion

        #endregion

        #region instance methods

        /// <summary>
        /// Returns all items in the list which have given regions
        /// </summary>
        /// <param name="regions">Search regions</param>
        /// <param name="eliminateItemsInDevelopmentRegion">false if satisfy only search<br/>
        ///  If true will elliminate anything in the development master region</param>
        public TList GetByRegions(SimpleRegions regions, bool eliminateItemsInDevelopmentRegion = false)
        {
            TList returnList = new TList();

            // Items whose InRegions is null make ContainsRegions fail here. GetByRegion guards
            // against that case, and this method does not.
            var whereCondition = this.Where(x => x.InRegions.ContainsRegions(regions));
            if (eliminateItemsInDevelopmentRegion)
                whereCondition = whereCondition.Where(x => x.InRegions.ContainsMasterRegion(-1000) == false);


            returnList.AddRange(whereCondition);

            return returnList;
        }

        /// <summary>
        /// Returns all items in the list which have simple region
        /// </summary>
        /// <param name="region">Search region</param>
        /// <param name="eliminateItemsInDevelopmentRegion">false if satisfy only search<br/>
        ///  If true will elliminate anything in the development master region</param>
        public TList GetByRegion(SimpleRegion region, bool eliminateItemsInDevelopmentRegion = false)
        {
            TList returnList = new TList();

            var whereCondition = this.Where(x => (x.InRegions != null && x.InRegions.ContainsRegion(region)));
            if (eliminateItemsInDevelopmentRegion)
                whereCondition = whereCondition.Where(x => x.InRegions.ContainsMasterRegion(-1000) == false);

            returnList.AddRange(whereCondition);

            return returnList;
        }


        protected XElement LoadGenericXml(FileInfo fileInfo)
        {
            XElement document = null;
            // The using block closes the file even when parsing throws.
            using (FileStream fileStream = new FileStream(fileInfo.FullName, FileMode.Open))
            {
                document = XElement.Load(fileStream);
                fileStream.Close();
            }

            return document;
        }
        #endregion

        #region Translated Language

        /// <summary>
        /// Trnaslates generic groups into XMl
        /// </summary>
        /// <param name="language">Given languge commiter</param>
        /// <returns></returns>
        protected XElement TranslateGroups(Language language)
        {
            XElement groups = new XElement("GenericGroups");
            foreach (var group in this.GenericNamedGroups)
            {
                string caption = group.GetGroupCaption(language);
                string description = group.GetGroupDescription(language);

                // A group with neither caption nor description in this language is left out of the
                // output.
                if(!string.IsNullOrEmpty(caption) || !string.IsNullOrEmpty(description))
                {
                    XElement groupNode = new XElement("GenericGroup");

                    // The GuId is the key LoadTranlatedGroups uses to find the group again.
                    groupNode.Add(new XElement("GroupGuId", group.GroupGuId));

                    if(!string.IsNullOrEmpty(caption))
                        groupNode.Add(new XElement("GroupCaption", caption));

                    if (!string.IsNullOrEmpty(description))
                        groupNode.Add(new XElement("GroupDescription", description));

                    groups.Add(groupNode);
                }
            }

            return groups;
        }

        /// <summary>
        /// Loads gruops in to translated langiage
        /// </summary>
        /// <param name="language">Given language</param>
        /// <param name="element">Xml node</param>
        protected void LoadTranlatedGroups(Language language, XElement element)
        {
            // Returns early when there are no GenericGroup children.
            if (element == null || element.Elements("GenericGroup").IsObjNullOrEmpty())
                return;

            foreach (var xGroup in element.Elements("GenericGroup"))
            {
                string groupId = xGroup.Element("GroupGuId").Value;
                // GroupCaption is required. Without it, Element returns null and reading Value
                // throws. GroupDescription is optional.
                string groupCaption = xGroup.Element("GroupCaption").Value;
                string groupDesc = String.Empty;

                if (xGroup.Element("GroupDescription").IsObjNullOrEmpty() == false)
                {
                    groupDesc = xGroup.Element("GroupDescription").Value;
                }


                GenericNamedGroup<T> source = GenericNamedGroups.SingleOrDefault(x => x.GroupGuId == groupId);
                if(source != null)
                {
                    source.SetTranslatedCaption(language, groupCaption);
                    // An empty description leaves any translated description already stored
                    // unchanged.
                    if(string.IsNullOrEmpty(groupDesc) == false)
                        source.SetTranslatedDescription(language, groupDesc);
                }
            }

            return;
        }


        /// <summary>
        /// Universal form of traslating elemnts for translated language<br/>
        /// workstration with newer language commiter<br/>
        /// ONLY FOR DATAPATH
        /// </summary>
        /// <param name="language">Language to convert to</param>
        /// <param name="elementName">Name of the elements</param>
        /// <param name="elementsName">Mane of the parents</param>
        /// <returns></returns>

        protected XElement TranslateElements(Language language,string elementName, string elementsName)
        {
            XElement xElement = new XElement(elementName);

            // Items are written in Id order, so the output does not depend on the list order.
            foreach (var param in this.OrderBy(x=>x.Id))
            {
                xElement.Add(param.TranslateElement(language, elementsName));
            }


            return xElement;
        }

        /// <summary>
        /// Universal form of trnaslated loader for datapath <br/>
        /// with new type language commiter
        /// </summary>
        /// <param name="language">Language to load to</param>
        /// <param name="xElementIn">Xml node</param>
        protected void LoadTranslatedElements(Language language, XElement xElementIn)
        {
            foreach (var xParam in xElementIn.Elements())
            {
                // Every child must have Caption and Description elements and an integer Id
                // attribute, or this throws. Ids not in the list are skipped.
                string caption = xParam.Element("Caption").Value;
                string description = xParam.Element("Description").Value;

                var param = this.GetById(Convert.ToInt32(xParam.Attribute("Id").Value));
                if(param != null)
                {
                    param.SetTranslatedCaption(language, caption);
                    param.SetTranslatedDescription(language, description);
                }
            }
        }

        #endregion
    }




}
