/*
 * Holds inspection entries as a collection that is filled from XML or a SQLite database, written
 * back to XML, shown as a tree and translated. Entries may belong to a named group and may form a
 * parent-child tree; on load they are first added to the collection, and parent links are set in a
 * later pass, since a parent may come after its child. Removal walks that tree so a node leaves
 * together with all its descendants. Translations per language live either in an XML file under
 * the language pack folder or in a translation database.
 */
using InterLayer.BaseClasses;
using InterLayer.BaseClasses.GenericGroups;
using InterLayer.BaseClasses.Regions;
using InterLayer.Common;
using InterLayer.Common.Errors;
using InterLayer.Core;
using InterLayer.LanguageSupport;
using SqlLiteIxvoTro;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using SmartHelpers;

namespace InterLayer.Measurements.DataSets.Inspections
{
    [Serializable]
    public class Inspections : CoreEntities<Inspection, Inspections>
    {
        private const string root = "InspectionTests";

        public override void LoadFromXml(XElement element)
        {
            LoadHeaderAndGroupDataFromXml(element);

            // Each entry is kept with its group code (null when ungrouped) and its position, so
            // groups and ungrouped entries can each be added in position order once all elements
            // are read.
            List<Tuple<string, int, Inspection>> objectsWithParentGroupIdAndPossitionIndex = new List<Tuple<string, int, Inspection>>();
            List<AddingHelper<Inspection>> addingHelper = new List<AddingHelper<Inspection>>();

            foreach (XElement xmlInspection in element.Element(root).Elements("InspectionBaseTest"))
            {
                int? parentId, possitionIndex;

                Inspection inspection = Inspection.FromXml(xmlInspection, out parentId, out possitionIndex);

                // Entries with a parent are only remembered here and linked after every entry is
                // in the collection, because GetById finds a parent only once it has been added.
                if (parentId != null)
                {
                    addingHelper.Add(new AddingHelper<Inspection>() { InspectionItem = inspection, ParrentId = parentId.Value, ParrentPossition = possitionIndex.Value });
                }

                // For grouped entries the position is the pIndex attribute on the GroupGuId
                // element, i.e. the place within the group; when absent it stays -1 and the entry
                // sorts ahead of those with a position.
                if (inspection.groupGuIdCode != null)
                {
                    int possition = -1;

                    if (xmlInspection.Element("GroupGuId").IsObjNullOrEmpty() == false &&
                                xmlInspection.Element("GroupGuId").Attribute("pIndex").IsObjNullOrEmpty() == false)
                    {
                        possition = Convert.ToInt32(xmlInspection.Element("GroupGuId").Attribute("pIndex").Value);
                    }
                    objectsWithParentGroupIdAndPossitionIndex.Add(new Tuple<string, int, Inspection>(inspection.groupGuIdCode, possition, inspection));
                    inspection.GenericGroup = GenericNamedGroups.SingleOrDefault(x => string.CompareOrdinal(x.GroupGuId, inspection.groupGuIdCode) == 0);
                }
                else
                {
                    // Ungrouped entries take their position from the element's own pIndex
                    // attribute, again -1 when absent.
                    int possition = -1;
                    if (xmlInspection.Attribute("pIndex").IsObjNullOrEmpty() == false)
                    {
                        possition = Convert.ToInt32(xmlInspection.Attribute("pIndex").Value);
                    }
                    objectsWithParentGroupIdAndPossitionIndex.Add(new Tuple<string, int, Inspection>(null, possition, inspection));
                }
            }
            //first add these with groups
            foreach (GenericNamedGroup<Inspection> @group in GenericNamedGroups)
            {
                var inObjectList = objectsWithParentGroupIdAndPossitionIndex.Where(x => x.Item1 == @group.GroupGuId).OrderBy(x => x.Item2);
                foreach (Tuple<string, int, Inspection> p in inObjectList)
                {
                    Add(p.Item3, group);
                }
            }
            //than non-grouped
            foreach (Tuple<string, int, Inspection> p in objectsWithParentGroupIdAndPossitionIndex.Where(x => string.IsNullOrEmpty(x.Item1)).OrderBy(x => x.Item2))
            {
                Add(p.Item3);
            }

            // Puts the loaded entry into its parent's Childs at the stored position by removing
            // whatever sits at that index and inserting this instance there, so the child count is
            // unchanged; RemoveAt throws when the position is past the end of Childs. A parent id
            // not in the collection leaves the entry unlinked.
            foreach (AddingHelper<Inspection> helper in addingHelper)
            {
                Inspection parent = GetById(helper.ParrentId);
                if (parent != null)
                {
                    helper.InspectionItem.Parrent = parent;
                    parent.Childs.RemoveAt(helper.ParrentPossition);
                    parent.Childs.Insert(helper.ParrentPossition, helper.InspectionItem);
                }
            }
        }

        /// <summary>
        /// Entries are written in Id order with their index in this collection and, when grouped,
        /// their index inside the group (else -1); Single throws unless exactly one group carries
        /// the entry's code.
        /// </summary>
        public override XElement ToXml()
        {
            XElement element = CreateBaseXmlNode(ObjectHeaderDataValues, "InspectionTestObjects");

            XElement inspections = new XElement(root);

            foreach (Inspection funtObject in this.OrderBy(x => x.Id))
            {
                if (string.IsNullOrEmpty(funtObject.groupGuIdCode) == false)
                {
                    GenericNamedGroup<Inspection> group = GenericNamedGroups.Single(x => x.GroupGuId == funtObject.groupGuIdCode);
                    inspections.Add(funtObject.ToXml("InspectionBaseTest", IndexOf(funtObject), group.IndexOf(funtObject)));
                }
                else
                {
                    inspections.Add(funtObject.ToXml("InspectionBaseTest", IndexOf(funtObject), -1));
                }
            }
            element.Add(inspections);

            return element;
        }

        /// <summary>
        /// The root is a placeholder inspection with id -1 that is not in the collection; only
        /// entries without a parent are passed as top-level nodes.
        /// </summary>
        public override CTreeNode ToTreeViewStructure(SimpleRegions regions = null, Font baseFont = null)
        {
            Inspection groupObject = new Inspection(-1, "Inspections");

            CTreeNode root = new CTreeNode(groupObject.Name) { Tag = groupObject, NodeKey = "-1", ForeColor = TreeViewColorsDefinition.ColInspection };

            CreateParametersTreeViewWithWhere(root, "InspectionGroups", regions, x => x.Parrent == null);

            return root;
        }

        /// <summary>
        /// The XML file is written only when IsSavable(true) returns no errors; the errors are
        /// returned either way.
        /// </summary>
        public override SavableErrors SaveList()
        {
            SavableErrors result = IsSavable(true);
            if (result.Count == 0)
            {
                ToXml().Save(AppConfigInstance.XmlAppConfig.InspectionTests.XMLInspectionsFilePath);
            }

            return result;
        }

        /// <summary>
        /// Drops the node from its parent's Childs, then gathers the node and all its descendants
        /// and removes each from the collection by Id. For A with child B, and B with child C, the
        /// list is [A, C, B].
        /// </summary>
        public void RemoveNodeWithChilds(Inspection inspection)
        {
            if (inspection.Parrent != null)
            {
                GetById(inspection.Parrent.Id).Childs.RemoveAll(x => x.Id == inspection.Id);
            }
            List<Inspection> allDeletables = new List<Inspection>() { inspection };
            foreach (Inspection node in inspection.Childs)
            {
                ItterateChildsForDelete(node, allDeletables);
                allDeletables.Add(node);
            }
            foreach (Inspection item in allDeletables)
            {
                RemoveAll(x => x.Id == item.Id);
            }
        }

        /// <summary>
        /// Depth first: each child is added only after its own descendants, so deeper nodes come
        /// earlier in the list.
        /// </summary>
        private void ItterateChildsForDelete(Inspection inspection, List<Inspection> inspectionsToBeDeleted)
        {
            foreach (Inspection node in inspection.Childs)
            {
                ItterateChildsForDelete(node, inspectionsToBeDeleted);
                inspectionsToBeDeleted.Add(node);
            }
        }

        /// <summary>
        /// Entries are added as rows are read; parent links are kept as id pairs and applied
        /// afterwards, because a parent row may follow its child row.
        /// </summary>
        public override void LoadFromSqLite(string path)
        {
            bool isIntegratedSecurity = AppConfigInstance.DataBaseAppConfig.PasswordManaging ==
                                        AppConfiguration.DataBaseAppConfig.DataBaseSchemaPasswordManaging.Integrated;

            SqlLiteIxvoTro.SqlLiteIxvoTro sqliteBase =
                ToSqlInterface.ConnectToTheDataBase(path, false, isIntegratedSecurity, SqliteDataBaseType.GeneralDataBase);
            //get tables
            string baseTable = "InspectionTests";
            List<Tuple<int, int>> childIdParentIdPair = new List<Tuple<int, int>>();
            DataTable parameterTable = sqliteBase.GetDataTable($"SELECT * FROM {baseTable}");

            // Group and header data are loaded before any entry, so GenericNamedGroups can be
            // searched while rows are read.
            DataTable groupsTable = sqliteBase.GetDataTable("SELECT * FROM GeneralNamedGroups WHERE GroupTypeId = 1300");
            LoadHeaderAndGroupDataFromSqLite(groupsTable);

            DataTable areaConnectionTable = sqliteBase.GetDataTable("SELECT * FROM AreaGroupsConnections  WHERE FamilyId = " + EntityTypeOverload.ToIntString(EntityType.Inspection));

            //Itterate all rows
            foreach (DataRow row in parameterTable.Rows)
            {
                Inspection inspection = Inspection.FromDataRow(row);

                // A database NULL gives an empty string through ToString, so such rows count as
                // having no parent.
                if (row["ParentId"] != null && !string.IsNullOrEmpty(row["ParentId"].ToString()))
                {
                    childIdParentIdPair.Add(new Tuple<int, int>(inspection.Id, Convert.ToInt32(row["ParentId"])));
                }

                if (!string.IsNullOrEmpty(inspection.groupGuIdCode))
                {
                    inspection.GenericGroup = GenericNamedGroups.SingleOrDefault(x => string.CompareOrdinal(x.GroupGuId, inspection.groupGuIdCode) == 0);
                    Add(inspection, inspection.GenericGroup);
                }
                else
                {
                    Add(inspection);
                }

                // Attaches every area group whose connection row points at this entry's Id; the
                // query above already limited the rows to the inspection family.
                foreach (DataRow selectedRow in areaConnectionTable.AsEnumerable().Where(selectedRow => selectedRow.Field<long>("ConnectedObjectId") == inspection.Id))
                {
                    int areaGroupId = Convert.ToInt32(selectedRow["AreaGroupId"].ToString());
                    inspection.AreaGroups.Add(IntLayer.AreaGroups.GetById(areaGroupId));
                }
            }

            foreach (Tuple<int, int> ii in childIdParentIdPair)
            {
                Inspection item = GetById(ii.Item1);
                Inspection parrent = GetById(ii.Item2);
                // A pair whose child or parent id is not in the collection is skipped, leaving the
                // child at top level.
                if (item == null || parrent == null)
                {
                    continue;
                }
                item.Parrent = parrent;
                parrent.Childs.Add(item);
            }
        }

        /// <summary>
        /// Returns true without writing a file when no entry yields a translation element, even if
        /// groups have translations; returns false only when saving the file throws. The folder is
        /// created when it does not exist.
        /// </summary>
        public override bool SaveTranslatedLanguage(Language language)
        {
            string filesStructureDirectory = string.Format("{0}\\LanguageSupport\\{1}\\",
                AppConfigInstance.XmlAppConfig.BaseStructuresFolder,
                language.LanguagePackFolder);

            DirectoryInfo di = new DirectoryInfo(filesStructureDirectory);
            if (!di.Exists)
            {
                di.Create();
            }

            XElement root = new XElement("AreaGroupsTranslatedObjects");
            root.Add(new XElement("DataDisplayVersion", ObjectHeaderDataValues.InterLayerVersion));
            root.Add(new XElement("TranslateVersion", "1"));

            var groupElement = TranslateGroups(language);
            if (groupElement.Elements().Any())
            {
                root.Add(groupElement);
            }
            XElement baseObject = new XElement("AreaGroupsTranslated");

            foreach (Inspection btm in this)
            {
                XElement element = btm.TranslateElement(language, "AreaGroupTranslated");
                if (element != null)
                {
                    baseObject.Add(element);
                }
            }
            if (!baseObject.Elements().Any())
            {
                return true;
            }
            root.Add(baseObject);

            try
            {
                // The file name is the language's file code followed by _Inspections.xml, the same
                // name LoadTranslatedLanguage looks for.
                string fileName = string.Format("{0}\\{1}.xml", filesStructureDirectory, language.LanguageCodeForFiles + "_Inspections");
                root.Save(fileName);
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns false when the language folder or the file is missing; elements whose Id is not
        /// in the collection are skipped through the null-conditional call.
        /// </summary>
        public override bool LoadTranslatedLanguage(Language language)
        {
            string filesStructureDirectory = string.Format("{0}\\LanguageSupport\\{1}\\",
                AppConfigInstance.XmlAppConfig.BaseStructuresFolder,
                language.LanguagePackFolder);
            if (new DirectoryInfo(filesStructureDirectory).Exists == false)
            {
                return false;
            }
            FileInfo fi = new FileInfo(string.Format("{0}\\{1}.xml", filesStructureDirectory, language.LanguageCodeForFiles + "_Inspections"));
            if (fi.Exists == false)
            {
                return false;
            }
            XElement xMeasurementDescriptors = LoadGenericXml(fi);

            //here goes group loading
            LoadTranlatedGroups(language, xMeasurementDescriptors.Element("GenericGroups"));



            foreach (XElement xElement in xMeasurementDescriptors.Element("AreaGroupsTranslated").Elements("AreaGroupTranslated"))
            {
                int id = Convert.ToInt32(xElement.Attribute("Id").Value);
                Inspection bti = GetById(id);
                bti?.LoadTranslatedElement(language, xElement);
            }
            return true;
        }

        /// <summary>
        /// Applies caption and description from the translation database to groups matched by
        /// GroupGuId and to entries matched by Id; rows with no match are ignored, and true is
        /// returned once both tables are read.
        /// </summary>
        public override bool LoadTranslatedLanguageFromDataBase(Language language, string path)
        {
            bool isIntegratedSecurity = AppConfigInstance.DataBaseAppConfig.PasswordManaging ==
                                        AppConfiguration.DataBaseAppConfig.DataBaseSchemaPasswordManaging.Integrated;
            SqlLiteIxvoTro.SqlLiteIxvoTro sqliteBase =
                ToSqlInterface.ConnectToTheDataBase(path, false, isIntegratedSecurity, SqliteDataBaseType.LanguageTranslationDataBase);
            DataTable groupTextInfoTable = sqliteBase.GetDataTable($"SELECT * FROM GeneralNamedGroups WHERE LangId = {language.Id} AND GroupTypeId = '{EntityType.Inspection}'");
            foreach (DataRow row in groupTextInfoTable.Rows)
            {
                string guid = row["GroupGuId"].ToString();
                GenericNamedGroup<Inspection> group = GenericNamedGroups.SingleOrDefault(x => x.GroupGuId == guid);
                if (group != null)
                {
                    group.SetTranslatedCaption(language, row["Caption"].ToString());
                    group.SetTranslatedDescription(language, row["Description"].ToString());
                }
            }

            DataTable textInfoTable = sqliteBase.GetDataTable($"SELECT * FROM TableInspections WHERE LangId = {language.Id}");
            foreach (DataRow row in textInfoTable.Rows)
            {
                int id = Convert.ToInt32(row["Id"]);
                Inspection item = GetById(id);
                if (item != null)
                {
                    item.SetTranslatedCaption(language, row["Caption"].ToString());
                    item.SetTranslatedDescription(language, row["Description"].ToString());
                }
            }

            return true;
        }

    }
}
