/*
 * Holds the collection of structure objects together with a set of named groups that tie each
 * object to some of its parameters. It moves both to and from an XML file, an SQLite database, and
 * per-language translation files or tables. Loading from either source first fills the groups. It
 * then builds each object, registers its grouped parameters into the matching group and adds the
 * object to the collection. Parent links are resolved by Id only after every object exists. Saving
 * writes the header, the non-empty groups and the objects sorted by Id, each carrying its position
 * in the collection. At run time, group membership is edited through the add and remove methods,
 * which keep each parameter's group GUID in step with the group contents.
 */
using static InterLayer.InterLayer;
using InterLayer.BaseClasses;
using InterLayer.BaseClasses.GenericGroups;
using InterLayer.BaseClasses.Regions;
using InterLayer.Common.Errors;
using InterLayer.Core;
using InterLayer.DBParameters.DataSets.StructureParameters;
using InterLayer.LanguageSupport;
using SmartHelpers;
using static SmartHelpers.Randomizer;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using static InterLayer.AppConfiguration.DataBaseAppConfig;
using System.Security.AccessControl;
using Ion.Tools.IonLogger;
using InterLayer.DBParameters;

namespace InterLayer.DBParameters.DataSets.StructureObjects
{
    /// <summary>
    /// Collection of StructureObject items whose internal parameter groups are shared by loading,
    /// saving, tree building and the group editing methods, so every path sees the same group set.
    /// </summary>
    [Serializable]
    public class StructureObjects : CoreEntities<StructureObject, StructureObjects>
    {
        /// <summary>
        /// Главный путь отображения справочника
        /// </summary>
        public const string c_root = "BaseObjects";
        /// <summary>
        /// Под путь отображения справочника
        /// </summary>
        public const string c_Element = "BaseObject";

        /// <summary>
        /// Тэг лога
        /// </summary>
        const string TAG = "DataObjects";

        /// <summary>
        /// Элемент перевода для справочника
        /// </summary>
        public const string c_root_Translated = "BaseObjectsTranslated";

        /// <summary>
        /// Элемент перевода для справочника
        /// </summary>
        public const string c_Element_Translated = "BaseObjectTranslated";

        /// <summary>
        /// Группы внутренних идентификаторов объектов
        /// <para>См. <see cref="InterLayer.GenericGroups"/></para>
        /// </summary>
        GenericNamedGroups<DataBaseObjectParameterWithBaseObject> _internalDataBaseParameterGroups = new GenericNamedGroups<DataBaseObjectParameterWithBaseObject>();

        #region Строковые константы
        /// <summary>
        /// Корень перевода
        /// </summary>
        public const string c_root_Base_translated = "DataBaseBaseObjectsTranslated";

        /// <summary>
        /// Группы внутренних идентификаторов объектов. <para>См. <see cref="InterLayer.GenericGroups"/></para>
        /// </summary>
        public GenericNamedGroups<DataBaseObjectParameterWithBaseObject> InternalDataBaseParameterGroups
        {
            get
            {
                return _internalDataBaseParameterGroups;
            }

            set
            {
                // Replacing the group set here leaves the group GUIDs stored on the objects'
                // parameters unchanged, so they keep pointing at whatever GUIDs the new set
                // contains.
                _internalDataBaseParameterGroups = value;
            }
        }

        #endregion
        #region Конструкторы
        /// <summary>
        /// Создает список базовых объектов
        /// </summary>
        public StructureObjects() : base()
        {

        }
        #endregion

        #region Сохранение и загрузка
        /// <summary>
        /// Сохраняет данные в файл XML
        /// </summary>
        public override SavableErrors SaveList()
        {
            // Validation runs first and its error list is returned to the caller in every case;
            // the file is written only when that list is empty.
            SavableErrors isSavable = IsSavable(true);
            if (isSavable.Count == 0)
            {
                // The whole collection, including its groups, is serialized through ToXml and
                // overwrites the configured base structures file.
                ToXml().Save(AppConfigInstance.XmlAppConfig.BaseStructures.XMLDataBaseBaseFilePath);
            }

            return isSavable;
        }

        /// <summary>
        /// Проверяет, есть ли объект, у которого присутсвует этот параметр
        /// </summary>
        /// <param name="paraId">Id Параметра</param>
        /// <returns>True - есть объекты с данным параметром</returns>
        internal bool IsParameterConnected(int paraId)
        {
            // Linear scan that stops at the first object with a parameter of this Id; an empty
            // collection gives false.
            foreach (StructureObject dataBaseObject in this)
            {
                if (dataBaseObject.Parameters.Any(x => x.Parameter.Id == paraId))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        ///Выдает список объектов справочника с указанным внутреннем идентификатором
        /// </summary>
        /// <param name="Id"> внутренний идентификатор</param>
        /// <returns> список объектов справочника</returns>
        public List<StructureObject> GetByParameterId(int Id)
        {
            // Same match as IsParameterConnected but collects every matching object in collection
            // order; no match gives an empty list.
            return (this.Where(y => y.Parameters.Any(x => x.Parameter.Id == Id))).ToList();
        }

        /// <summary>
        /// Загружает данные из файла XML
        /// </summary>
        public override void LoadFromXml(XElement element)
        {
            // Each object is paired with its saved position so the collection can be rebuilt in
            // saved order, since ToXml writes objects sorted by Id rather than by position.
            List<Tuple<int, StructureObject>> sortableData = new List<Tuple<int, StructureObject>>();
            // Groups must exist before objects are read, because each parameter below is attached
            // to its group by GUID.
            LoadHeaderAndGroupDataFromXml(element);
            foreach (XElement e in element.Element(c_root).Elements(c_Element))
            {
                StructureObject newData = StructureObject.FromXml(e);
                // An object without pIndex keeps -1 and, as OrderBy is stable, lands before
                // indexed objects in file order; for example indexes 2, -1, 0 are added as -1, 0,
                // 2.
                int i = -1;
                if (!e.Attribute("pIndex").IsObjNullOrEmpty())
                {
                    i = Convert.ToInt32(e.Attribute("pIndex").Value);
                }

                foreach (DataBaseBaseObjectParameter parameter in newData.Parameters)
                {
                    // A parameter whose GUID matches no group stays ungrouped; two groups sharing
                    // one GUID would make SingleOrDefault throw.
                    GenericNamedGroup <DataBaseObjectParameterWithBaseObject> group = InternalDataBaseParameterGroups.SingleOrDefault(x => x.GroupGuId == parameter.ParameterBaseObjectsGroupGuId);
                    if (group != null)
                    {

                        // A group holds one entry per object: the object's first grouped parameter
                        // creates the entry and later parameters of the same object reuse it.
                        if (group.All(x => x.BaseObject.Id != newData.Id))
                        {
                            group.Add(new DataBaseObjectParameterWithBaseObject(newData));
                        }

                        group.Single(x => x.BaseObject.Id == newData.Id).AddToGroup(newData, parameter);
                    }

                }


                sortableData.Add(new Tuple<int, StructureObject>(i, newData));
            }

            // Add order decides IndexOf, which ToXml writes back as each object's position, so a
            // load and save round trip keeps the order.
            foreach (Tuple<int, StructureObject> sordedData in sortableData.OrderBy(x => x.Item1))
            {
                Add(sordedData.Item2);
            }

            // Second pass over the same elements: parents are looked up only now, so a parent
            // listed after its child in the file is still found by Id.
            foreach (XElement e in element.Element(c_root).Elements(c_Element))
            {
                StructureObject curentObject = GetById(Convert.ToInt32(e.Attribute("Id").Value));
                foreach (XElement pe in e.Element("Parents").Elements("Parent"))
                {
                    StructureObject parentObject = GetById(Convert.ToInt32(pe.Attribute("Id").Value));

                    ParentNode parentNode = new ParentNode(curentObject, parentObject);
                    // The region restriction is optional; without an InRegions element the node
                    // keeps what the ParentNode constructor set.
                    if (!pe.Element("InRegions").IsObjNullOrEmpty())
                    {
                        parentNode.InRegions = new SimpleRegions(pe.Element("InRegions"));
                    }

                    curentObject.Parents.Add(parentNode);
                }
            }
        }

        private void LoadHeaderAndGroupDataFromXml(XElement xElementIn)
        {
            // The header is read first; a missing or empty group element simply adds no groups.
            ObjectHeaderDataValues = LoadHeaderDataFromXmlNode(xElementIn);
            if (!xElementIn.Element("InternalParameterGenericGroups").IsObjNullOrEmpty())
            {
                foreach (XElement group in xElementIn.Element("InternalParameterGenericGroups").Elements("GenericGroup"))
                {
                    // GroupGuId and GroupName are required here; caption and description fall back
                    // to an empty string when their elements are missing or empty.
                    GenericNamedGroup<DataBaseObjectParameterWithBaseObject> newGroup = new GenericNamedGroup<DataBaseObjectParameterWithBaseObject>(group.Element("GroupGuId").Value)
                    {
                        GroupName = group.Element("GroupName").Value,
                        GroupCaption = !group.Element("GroupCaption").IsObjNullOrEmpty() ? group.Element("GroupCaption").Value : string.Empty,
                        GroupDescription = !group.Element("GroupDescription").IsObjNullOrEmpty() ? group.Element("GroupDescription").Value : string.Empty
                    };

                    // Groups are appended to the existing set rather than replacing it.
                    _internalDataBaseParameterGroups.Add(newGroup);
                }
            }
        }

        /// <summary>
        /// Переопределяет родительский метод для загрузки данных SqLite
        /// </summary>
        /// <param name="path">Путь к файлу</param>
        public override void LoadFromSqLite(string path)
        {
            // The password is used only when the configuration selects integrated password
            // managing.
            bool password = AppConfigInstance.DataBaseAppConfig.PasswordManaging == DataBaseSchemaPasswordManaging.Integrated;
            SqlLiteIxvoTro.SqlLiteIxvoTro sqlInterface = ToSqlInterface.ConnectToTheDataBase(path, false, password, SqliteDataBaseType.GeneralDataBase);

            // Rows of group type 101 are the parameter groups of this collection; they are loaded
            // before objects for the same GUID matching as in the XML path.
            DataTable masterBaseObjectParameterGroupsTable = sqlInterface.GetDataTable("SELECT * FROM GeneralNamedGroups WHERE GroupTypeId = 101");
            LoadGroupDataFromSql(masterBaseObjectParameterGroupsTable.Rows);

            // The object, parameter link and area group link tables are each read once and
            // filtered in memory per object instead of querying per object.
            DataTable dataBaseObjectTable = sqlInterface.GetDataTable($"SELECT * FROM {c_root}");
            DataTable dataBaseObjectParameterConnectionTable = sqlInterface.GetDataTable("SELECT * FROM BaseObjectsParameterConnections");

            // Only area group links whose family is the structure object entity type are read.
            DataTable dataBaseObjectAreaGroupConnectionsTable = sqlInterface.GetDataTable("SELECT * FROM AreaGroupsConnections " +
                $" WHERE FamilyId = {EntityType.StructureObject.ToIntString()}");

            foreach (DataRow dataBaseObjectRow in dataBaseObjectTable.Rows)
            {
                // The Id is compared with Field<long> below, so the DataBaseObjectId and
                // ConnectedObjectId columns have to hold 64-bit integer values for the filters to
                // work.
                int baseObjectId = Convert.ToInt32(dataBaseObjectRow["Id"].ToString());

                // The filter is lazy and runs when FromSqLite enumerates it.
                EnumerableRowCollection<DataRow> dataBaseObjectParameterConnectionTableRows = dataBaseObjectParameterConnectionTable.AsEnumerable()
               .Where(selectedRow => selectedRow.Field<long>("DataBaseObjectId") == baseObjectId);

                EnumerableRowCollection<DataRow> dataBaseAreaGroupTableRows = dataBaseObjectAreaGroupConnectionsTable.AsEnumerable()
              .Where(selectedRow => selectedRow.Field<long>("ConnectedObjectId") == baseObjectId);

                StructureObject newDataBaseObject = StructureObject.FromSqLite(dataBaseObjectRow, dataBaseObjectParameterConnectionTableRows);

                foreach (DataRow groupRow in dataBaseAreaGroupTableRows)
                {
                    int groupId = Convert.ToInt32(groupRow["AreaGroupId"].ToString());
                    // Area groups are resolved by Id from the global AreaGroups collection, so the
                    // referenced groups have to be present there already.
                    newDataBaseObject.AreaGroups.Add(IntLayer.AreaGroups.GetById(groupId));
                }

               // Same group registration as in LoadFromXml: one entry per object per group, with
               // each grouped parameter added to it.
               foreach (DataBaseBaseObjectParameter parameter in newDataBaseObject.Parameters)
                {
                    GenericNamedGroup<DataBaseObjectParameterWithBaseObject> group = InternalDataBaseParameterGroups.SingleOrDefault(x => x.GroupGuId == parameter.ParameterBaseObjectsGroupGuId);
                    if (group != null)
                    {

                        if (group.All(x => x.BaseObject.Id != newDataBaseObject.Id))
                        {
                            group.Add(new DataBaseObjectParameterWithBaseObject(newDataBaseObject));
                        }

                        group.Single(x => x.BaseObject.Id == newDataBaseObject.Id).AddToGroup(newDataBaseObject, parameter);
                    }

                }

                // Objects are added in table row order, since the database rows carry no saved
                // position.
                Add(newDataBaseObject);
            }

            // Parent links are read after all objects are in the collection, so both ends of each
            // link can be found by Id.
            DataTable dataBaseObjectsParentConnectionsTable = sqlInterface.GetDataTable("SELECT * FROM BaseObjectsParentConnections");
            foreach (DataRow parentConnectionsRow in dataBaseObjectsParentConnectionsTable.Rows)
            {
                StructureObject currentDataBaseObject = GetById(Convert.ToInt32(parentConnectionsRow["DataBaseObjectId"].ToString()));
                StructureObject parentDataBaseObject = GetById(Convert.ToInt32(parentConnectionsRow["DataBaseParentObjectId"].ToString()));
                ParentNode parentNode = new ParentNode(currentDataBaseObject, parentDataBaseObject);
                // A null column converts to an empty string through DBNull.ToString, so both null
                // and empty masks leave the link without regions.
                if (!string.IsNullOrEmpty(parentConnectionsRow["InRegionMask"].ToString()))
                {
                    // Parsed regions are appended to the node's existing InRegions, whereas the
                    // XML path assigns a new region set.
                    SimpleRegions simpleRegions = SimpleRegions.GetRegionsFromStringLine(parentConnectionsRow["InRegionMask"].ToString());
                    parentNode.InRegions.AddRange(simpleRegions);
                }
                currentDataBaseObject.Parents.Add(parentNode);
            }
        }

        /// <summary>
        /// Загружает из БД двнные о группах
        /// </summary>
        /// <param name="rows">Таблица</param>
        private void LoadGroupDataFromSql(DataRowCollection rows)
        {
            // Each row becomes one group; missing optional columns are tolerated.
            foreach (DataRow dr in rows)
            {
                // Without a GroupGuId column the group gets a random 32-character GUID, which
                // differs on every load, so stored parameter GUIDs cannot match it.
                GenericNamedGroup<DataBaseObjectParameterWithBaseObject> newGroup = new GenericNamedGroup<DataBaseObjectParameterWithBaseObject>(dr.Table.Columns.Contains("GroupGuId") ? dr["GroupGuId"].ToString() : StringRandomizer.RandomStringUpperLower(32, true))
                {
                    GroupName = dr["Name"].ToString()
                };

                // Caption and description fall back to the group name only when the column is
                // absent; a present but empty column gives an empty text.
                if (dr.Table.Columns.Contains("Caption"))
                {
                    newGroup.GroupCaption = dr["Caption"].ToString();
                }
                else
                {
                    newGroup.GroupCaption = newGroup.GroupName;
                }

                if (dr.Table.Columns.Contains("Description"))
                {
                    newGroup.GroupDescription = dr["Description"].ToString();
                }
                else
                {
                    newGroup.GroupDescription = newGroup.GroupName;
                }

                _internalDataBaseParameterGroups.Add(newGroup);
            }
        }

        /// <summary>
        /// Переводит данные в XML Node
        /// </summary>
        /// <returns>XML Node</returns>
        public override XElement ToXml() // root - Data -> BaseObjects 
        {
            // The header node is built with the log tag, then the groups and the objects are
            // appended as children.
            XElement root = CreateBaseXmlNode(ObjectHeaderDataValues, TAG);
            root.Add(CreateInternalParameterGroupsXmlNode());

            XElement dataBaseObjectsRoot = new XElement(c_root);
            // Objects are written sorted by Id, but each carries its IndexOf position, which
            // LoadFromXml reads back as pIndex to restore collection order.
            foreach (StructureObject dataBaseObject in this.OrderBy(x => x.Id))
            {
                dataBaseObjectsRoot.Add(dataBaseObject.ToXml(c_Element, InternalDataBaseParameterGroups, IndexOf(dataBaseObject)));

            }
            root.Add(dataBaseObjectsRoot);
            return root;
        }

        /// <summary>
        /// Создает группы параметров базовых объектов
        /// </summary>
        /// <returns>Елемент XML</returns>
        public XElement CreateInternalParameterGroupsXmlNode()
        {
            XElement result = new XElement("InternalParameterGenericGroups");
            foreach (GenericNamedGroup<DataBaseObjectParameterWithBaseObject> group in _internalDataBaseParameterGroups)
            {
                // Groups without entries are not written and so are lost after an XML reload; the
                // index passed is the position in the full set, counting skipped groups.
                if (group.Count > 0)
                {
                    result.Add(group.ToXML(_internalDataBaseParameterGroups.IndexOf(group)));
                }
            }
            return result;
        }
        /// <summary>
        /// Переводит данные в структуру дерева
        /// </summary>
        public override CTreeNode ToTreeViewStructure(SimpleRegions regions = null, Font baseFont = null)
        {
            // A placeholder object with Id -1 serves as the root's Tag, so the root node also
            // carries a StructureObject like every other node.
            StructureObject fakeHeaderDataBaseObject = new StructureObject(-1, "DataBaseObjects");
            CTreeNode myRoot = new CTreeNode("DataBaseObjects")
            {
                Name = "-1",
                Tag = fakeHeaderDataBaseObject
            };

            foreach (StructureObject dataBaseObject in this)
            {
                // Objects are added in collection order, each building its own subtree with the
                // shared groups passed in.
                myRoot.Nodes.Add(dataBaseObject.ToTreeViewNodes(null, InternalDataBaseParameterGroups, false, null));
            }

            return myRoot;
        }

        /// <summary>
        /// Проверяет есть ли такой объект внутри указанной группы
        /// </summary>
        /// <param name="baseObjectId">Id объекта</param>
        /// <param name="parameterId">Id параметра</param>
        public bool IsParameterInGroup(int baseObjectId, int parameterId)
        {
            // Groups that hold any entry for the object are collected first; if none exist the
            // answer is false at once.
            List<GenericNamedGroup<DataBaseObjectParameterWithBaseObject>> groupList = _internalDataBaseParameterGroups.Where(x => x.Any(y => y.BaseObject.Id == baseObjectId)).ToList();

            if (!groupList.Any())
            {
                return false;
            }


            foreach (GenericNamedGroup<DataBaseObjectParameterWithBaseObject> nameGroup in groupList)
            {
                // True only when the object's entry in some group lists a parameter with this Id.
                if (nameGroup.Any(x => x.BaseObject.Id == baseObjectId && x.ParameterList.Any(y => y.Id == parameterId)))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Удаляет параметр из группы
        /// </summary>
        public void RemoveParameterFromGroup(StructureObject baseObject, DataBaseBaseObjectParameter parameter)
        {
            // Single throws when the parameter's GUID matches no group or the object has no entry
            // in that group, so this is only for parameters that are currently grouped.
            DataBaseObjectParameterWithBaseObject baseObjectParameter = _internalDataBaseParameterGroups.Single(x => x.GroupGuId == parameter.ParameterBaseObjectsGroupGuId).ToList().Single(x => x.BaseObject.Id == baseObject.Id);
            baseObjectParameter.RemoveFromGroup(baseObject, parameter);

            // Once both lists of the entry are empty, the entry is removed, so groups never keep
            // empty entries from here.
            if (!baseObjectParameter.BaseObjectParameterList.Any() && !baseObjectParameter.ParameterList.Any())
            {
                _internalDataBaseParameterGroups.Single(x => x.GroupGuId == parameter.ParameterBaseObjectsGroupGuId).Remove(baseObjectParameter);
            }

            // A cleared GUID marks the parameter as ungrouped, and the loaders' SingleOrDefault
            // lookup then skips it.
            parameter.ParameterBaseObjectsGroupGuId = string.Empty;
        }

        /// <summary>
        /// Добавляет базовый объект и Id параметра в группу
        /// </summary>
        public void AddParameterToGroup(string groupId, StructureObject baseObject, DataBaseBaseObjectParameter parameter)
        {
            // Single throws for an unknown group GUID; the result is a snapshot list of the
            // group's entries.
            List<DataBaseObjectParameterWithBaseObject> baseObjectParameterList = _internalDataBaseParameterGroups.Single(x => x.GroupGuId == groupId).ToList();

            if (baseObjectParameterList.All(x => x.BaseObject.Id != baseObject.Id))
            {
                _internalDataBaseParameterGroups.Single(x => x.GroupGuId == groupId).Add(new DataBaseObjectParameterWithBaseObject(baseObject));
                // The snapshot is taken again because the earlier one was built before the new
                // entry was added and would not contain it.
                baseObjectParameterList = _internalDataBaseParameterGroups.Single(x => x.GroupGuId == groupId).ToList();
            }
            
            baseObjectParameterList.Single(x => x.BaseObject.Id == baseObject.Id).AddToGroup(baseObject, parameter);
            // Storing the GUID on the parameter lets RemoveParameterFromGroup and the loaders find
            // this group again.
            parameter.ParameterBaseObjectsGroupGuId = groupId;
        }
        #endregion

        #region Специфичные
        #region Перевод
        /// <summary>
        /// Writes this language's captions to the language pack folder under the base structures
        /// folder, creating the folder when needed, as the file named by the language code plus
        /// _BaseObjects.xml.
        /// </summary>
        public override bool SaveTranslatedLanguage(Language language)
        {
            string groupDirectoryPath = $"{AppConfigInstance.XmlAppConfig.BaseStructuresFolder}\\LanguageSupport\\{language.LanguagePackFolder}\\";
            DirectoryInfo dirInfo = new DirectoryInfo(groupDirectoryPath);
            if (!dirInfo.Exists)
            {
                dirInfo.Create();
            }

            XElement uMRoot = new XElement(c_root_Base_translated);
            // The data version comes from the header values and the translation version is fixed
            // at 1.
            uMRoot.Add(new XElement("DataDisplayVersion", ObjectHeaderDataValues.InterLayerVersion));
            uMRoot.Add(new XElement("TranslateVersion", "1"));

            XElement baseobjectsroot = new XElement("InternalParameterGenericGroups");
            uMRoot.Add(baseobjectsroot);
            foreach (GenericNamedGroup<DataBaseObjectParameterWithBaseObject> group in InternalDataBaseParameterGroups)
            {
                // Groups without a caption in this language are left out; a written group always
                // includes its description element.
                string groupCaption = group.GetGroupCaption(language);
                if (!string.IsNullOrEmpty(groupCaption))
                {
                    XElement group_xml = new XElement("GenericGroup");
                    group_xml.Add(new XElement("GroupGuId", group.GroupGuId));
                    group_xml.Add(new XElement("GroupCaption", groupCaption));
                    group_xml.Add(new XElement("GroupDescription", group.GetGroupDescription(language)));

                    baseobjectsroot.Add(group_xml);
                }
            }

            XElement objRoot = new XElement(c_root_Translated);
            uMRoot.Add(objRoot);

            foreach (StructureObject obj in this)
            {
                // Objects without a caption in this language are left out, and the description is
                // written only when it is non-empty.
                string baseobjectcaption = obj.GetCaption(language, true);
                if (!string.IsNullOrEmpty(baseobjectcaption))
                {
                    XElement objectXml = new XElement(c_Element_Translated);
                    objectXml.Add(new XElement("Id", obj.Id));
                    objectXml.Add(new XElement("Caption", baseobjectcaption));
                    string descrString = obj.GetDescription(language, true);
                    if (!string.IsNullOrEmpty(descrString))
                    {
                        objectXml.Add(new XElement("Description", descrString));
                    }

                    objRoot.Add(objectXml);
                }
            }

            try
            {
                // When no object has a caption, nothing is written and true is returned, even if
                // some groups had captions; any existing file stays as it was.
                if (!objRoot.Elements().Any())
                {
                    return true;
                }

                string settingFilePath = $"{groupDirectoryPath}\\{language.LanguageCodeForFiles + "_BaseObjects"}.xml";
                uMRoot.Save(settingFilePath);
            }
            catch (Exception)
            {
                // Only errors from the check or the save become false; folder creation above is
                // outside the try, so its exceptions reach the caller.
                return false;
            }
            return true;
        }

        public override bool LoadTranslatedLanguage(Language language)
        {
            // Uses the same folder and file naming as SaveTranslatedLanguage; a missing folder or
            // file returns false and changes nothing.
            string groupDirectoryPath = $"{AppConfigInstance.XmlAppConfig.BaseStructuresFolder}\\LanguageSupport\\{language.LanguagePackFolder}\\";

            DirectoryInfo dirInfo = new DirectoryInfo(groupDirectoryPath);
            if (!dirInfo.Exists)
            {
                return false;
            }

            FileInfo settingFileInfo = new FileInfo($"{groupDirectoryPath}\\{language.LanguageCodeForFiles + "_BaseObjects"}.xml");
            if (!settingFileInfo.Exists)
            {
                return false;
            }

            // Both the group section and the translated objects section are read without a
            // presence check, matching the layout SaveTranslatedLanguage writes whenever it saves.
            XElement doc = LoadGenericXml(settingFileInfo);

            foreach (XElement group_xml in doc.Element("InternalParameterGenericGroups").Elements("GenericGroup"))
            {
                string intGuid = group_xml.Element("GroupGuId").Value;
                // Entries whose GUID matches no loaded group are skipped, and a missing or empty
                // caption or description leaves that text unchanged.
                GenericNamedGroup<DataBaseObjectParameterWithBaseObject> matchingGroup = InternalDataBaseParameterGroups.SingleOrDefault(x => x.GroupGuId == intGuid);
                if (matchingGroup != null)
                {
                    if (!group_xml.Element("GroupCaption").IsObjNullOrEmpty())
                    {
                        string caption = group_xml.Element("GroupCaption").Value;
                        matchingGroup.SetTranslatedCaption(language, caption);
                    }

                    if (!group_xml.Element("GroupDescription").IsObjNullOrEmpty())
                    {
                        string description = group_xml.Element("GroupDescription").Value;
                        matchingGroup.SetTranslatedDescription(language, description);
                    }
                }
            }

            foreach (XElement obj_xml in doc.Element(c_root_Translated).Elements(c_Element_Translated))
            {
                // The Id has to parse as an integer; entries with no matching object are skipped.
                StructureObject matchingObject = GetById(Convert.ToInt32(obj_xml.Element("Id").Value));
                if (matchingObject != null)
                {
                    if (!obj_xml.Element("Caption").IsObjNullOrEmpty())
                    {
                        string caption = obj_xml.Element("Caption").Value;
                        matchingObject.SetTranslatedCaption(language, caption);
                    }

                    if (!obj_xml.Element("Description").IsObjNullOrEmpty())
                    {
                        string description = obj_xml.Element("Description").Value;
                        matchingObject.SetTranslatedDescription(language, description);
                    }
                }
            }

            return true;
        }

        public override bool LoadTranslatedLanguageFromDataBase(Language language, string path)
        {
            // The translation database is opened with the same password rule as LoadFromSqLite.
            bool password = AppConfigInstance.DataBaseAppConfig.PasswordManaging == DataBaseSchemaPasswordManaging.Integrated;
            SqlLiteIxvoTro.SqlLiteIxvoTro sqlInterface = ToSqlInterface.ConnectToTheDataBase(path, false, password, SqliteDataBaseType.LanguageTranslationDataBase);

            // Rows of group type 100 for this language are matched to loaded groups by GUID.
            DataTable masterBaseObjectParameterGroupsTable = sqlInterface.GetDataTable($"SELECT * FROM GeneralNamedGroups WHERE " +
                $"LangId = {language.Id} AND " +
                "GroupTypeId = 100");

            foreach (DataRow dr in masterBaseObjectParameterGroupsTable.Rows)
            {
                string guid = dr["GroupGuId"].ToString();

                GenericNamedGroup<DataBaseObjectParameterWithBaseObject> baseObjectGroup = InternalDataBaseParameterGroups.SingleOrDefault(x => x.GroupGuId == guid);

                if (baseObjectGroup != null)
                {
                    // Caption and description are set without an emptiness check, so a null or
                    // empty column sets an empty translation.
                    baseObjectGroup.SetTranslatedCaption(language, dr["Caption"].ToString());
                    baseObjectGroup.SetTranslatedDescription(language, dr["Description"].ToString());
                }
            }

            // Object rows are filtered by language Id and by a Type column equal to the enum name
            // text.
            DataTable structureObjectsTable = sqlInterface.GetDataTable($"SELECT * FROM {c_root} WHERE LangId = {language.Id}" +
                 $" AND Type ='{EntityType.StructureObjects.ToString()}'");

            foreach (DataRow dr in structureObjectsTable.Rows)
            {
                // Rows whose Id matches no object are skipped; the method returns true whenever
                // the queries complete.
                int id = Convert.ToInt32(dr["Id"]);
                StructureObject baseObject = GetById(id);
                if (baseObject != null)
                {
                    baseObject.SetTranslatedCaption(language, dr["Caption"].ToString());
                    baseObject.SetTranslatedDescription(language, dr["Description"].ToString());
                }
            }

            return true;
        }
        #endregion
    }

    #endregion
}
