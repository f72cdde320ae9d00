/*
 * Keeps the application's area groups in a CoreEntities collection and moves them between XML
 * files, SQLite tables, tree views and per-language translation files. Items loaded from XML are
 * attached to a named group when they carry a group GUID. ToXml writes both an item's list index
 * and its index inside its group. Translations are saved to and loaded from
 * "<code>_AreaGroups.xml" in the LanguageSupport folder under BaseStructuresFolder, or are read
 * from the translation database. Deletion is refused while any measurement still references the
 * group.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml.Linq;
using InterLayer.Common.Errors;
using InterLayer.Core;
using SqlLiteIxvoTro;

namespace InterLayer.AreaGroups
{
    [Serializable]
    public class AreaGroups : CoreEntities<AreaGroup, AreaGroups>
    {
        public const string XElementRootName = "AreaGroups";

        public override void LoadFromXml(XElement element)
        {
            // This runs before the loop, which looks up each item's group in GenericNamedGroups by
            // GUID.
            LoadHeaderAndGroupDataFromXml(element);

            foreach (var item in element.Element(XElementRootName).Elements("AreaGroup"))
            {
                var dataContainer = new AreaGroup(item);

                if (!string.IsNullOrEmpty(dataContainer.groupGuIdCode))
                {
                    // SingleOrDefault passes null when no group has the GUID and throws when
                    // several groups share it.
                    Add(dataContainer, GenericNamedGroups.SingleOrDefault(x => x.GroupGuId == dataContainer.groupGuIdCode));
                }
                else
                {
                    Add(dataContainer);
                }
            }
        }

        public override XElement ToXml()
        {
            var xmlBase = CreateBaseXmlNode(ObjectHeaderDataValues, "AreaGroupsObjects");
            var groupNode = new XElement(XElementRootName);

            // Items are written sorted by Id, but each keeps its list position. For a list holding
            // Ids 5 then 2, Id 2 is written first with index 1, then Id 5 with index 0.
            foreach (var item in this.OrderBy(x => x.Id))
            {
                if (string.IsNullOrEmpty(item.groupGuIdCode))
                {
                    groupNode.Add(item.ToXml(IndexOf(item)));
                }
                else
                {
                    // Single throws unless exactly one named group has the item's GUID, so each
                    // grouped item's group must be present before saving.
                    var group = GenericNamedGroups.Single(x => x.GroupGuId == item.groupGuIdCode);
                    groupNode.Add(item.ToXml(IndexOf(item), group.IndexOf(item)));
                }
            }

            xmlBase.Add(groupNode);

            return xmlBase;
        }

        public override CTreeNode ToTreeViewStructure(BaseClasses.Regions.SimpleRegions regions = null, System.Drawing.Font baseFont = null)
        {
            // The root node carries a new AreaGroup with Id -1 named after the XML root; this
            // object is not a member of the collection.
            var vs = new AreaGroup(-1, XElementRootName);
            var ss = new CTreeNode(vs.Name) { Tag = vs };

            CreateGroupParameterTreeView(ss, "AreaGroupGroups", regions);

            return ss;
        }

        /// <summary>
        /// Builds the same root as ToTreeViewStructure and differs only in passing allowedIds on to
        /// CreateGroupParameterTreeView.
        /// </summary>
        public CTreeNode ToTreeViewStructureFilteredWithIds(BaseClasses.Regions.SimpleRegions regions = null, List<int> allowedIds = null)
        {
            var vs = new AreaGroup(-1, XElementRootName);
            var ss = new CTreeNode(vs.Name) { Tag = vs };

            CreateGroupParameterTreeView(ss, "AreaGroupGroups", regions, allowedIds);

            return ss;
        }

        public override void LoadFromSqLite(string path)
        {
            // The integrated password mode comes from the database settings, so DataBaseAppConfig
            // must already be loaded.
            var useIntegratedPasswordManaging = InterLayer.AppConfigInstance.DataBaseAppConfig.PasswordManaging ==
                AppConfiguration.DataBaseAppConfig.DataBaseSchemaPasswordManaging.Integrated;

            var sqLite = (SqLiteLogic)ToSqlInterface.ConnectToTheDataBase(path, false, useIntegratedPasswordManaging, SqliteDataBaseType.GeneralDataBase);

            DataTable dataTable = sqLite.GetDataTable(String.Format("SELECT * FROM {0}", XElementRootName));

            // Each row is passed to Add as read; nothing is removed from the collection
            // beforehand.
            foreach (DataRow dr in dataTable.Rows)
            {
                var data = AreaGroup.FromDataRow(dr);
                Add(data);
            }
        }

        public override SavableErrors SaveList()
        {
            // Nothing is written unless IsSavable reports no errors; the errors are returned
            // either way, so the caller can show why.
            var errors = IsSavable(true);
            if (errors.Count == 0)
            {
                ToXml().Save(InterLayer.AppConfigInstance.XmlAppConfig.SupportStructures.XMLAreaGroupsFilePath);
            }

            return errors;
        }

        public override bool SaveTranslatedLanguage(LanguageSupport.Language language)
        {
            // The folder string ends with a separator, for example BaseStructuresFolder +
            // "\LanguageSupport\German\"; LoadTranslatedLanguage builds the same string, so both
            // methods use one file.
            var exportDirStr = InterLayer.AppConfigInstance.XmlAppConfig.BaseStructuresFolder +
                               $"\\LanguageSupport\\{language.LanguagePackFolder}\\" + "";
            var exportDir = new System.IO.DirectoryInfo(exportDirStr);
            if (!exportDir.Exists)
            {
                exportDir.Create();
            }

            var groupRootNode = new XElement("AreaGroupsTranslatedObjects");
            groupRootNode.Add(new XElement("DataDisplayVersion", ObjectHeaderDataValues.InterLayerVersion));
            groupRootNode.Add(new XElement("TranslateVersion", "1"));
            var translateGroupsForReport = TranslateGroups(language);
            if (translateGroupsForReport.Elements().Any())
                groupRootNode.Add(translateGroupsForReport);

            var transformedRootNode = new XElement("AreaGroupsTranslated");
            foreach (var systemObject in this)
            {
                var translatedElement = systemObject.TranslateElement(language, "AreaGroupTranslated");
                if (translatedElement == null) continue;

                transformedRootNode.Add(translatedElement);
            }

            // When no area group yields a translation, no file is written and true is returned,
            // even if group translations were produced above.
            if (!transformedRootNode.Elements().Any())
                return true;

            groupRootNode.Add(transformedRootNode);

            try
            {
                // For the file code "de" the name is "de_AreaGroups.xml"; any exception while
                // saving is reported as false.
                var path = string.Format("{0}\\{1}.xml", exportDirStr, language.LanguageCodeForFiles + "_AreaGroups");
                groupRootNode.Save(path);
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        public override bool LoadTranslatedLanguage(LanguageSupport.Language language)
        {
            var dirStr = InterLayer.AppConfigInstance.XmlAppConfig.BaseStructuresFolder +
                         $"\\LanguageSupport\\{language.LanguagePackFolder}\\" + "";
            var dir = new System.IO.DirectoryInfo(dirStr);
            // A missing folder or file returns false without touching the translations already
            // held.
            if (!dir.Exists)
                return false;
            var path = string.Format("{0}\\{1}.xml", dirStr, language.LanguageCodeForFiles + "_AreaGroups");
            var file = new System.IO.FileInfo(path);
            if (!file.Exists)
                return false;

            var root = LoadGenericXml(file);
            LoadTranlatedGroups(language, root.Element("GenericGroups"));

            // SaveTranslatedLanguage writes a file only when this element has children, so files
            // it produced always contain it.
            foreach (var item in root.Element("AreaGroupsTranslated").Elements("AreaGroupTranslated"))
            {
                var id = Convert.ToInt32(item.Attribute("Id").Value);
                var areaGroup = GetById(id);

                // Translations for Ids that are no longer in the collection are skipped.
                if (areaGroup == null)
                    continue;

                areaGroup.LoadTranslatedElement(language, item);
            }

            return true;
        }

        public bool RemoveAreaGroup(AreaGroup areaGroup)
        {
            var isSaveToDelete = IsSaveToDelete(areaGroup);

            if (!isSaveToDelete) return false;

            // RemoveAll drops every entry with that Id, duplicates included, not just the instance
            // passed in.
            RemoveAll(x => x.Id == areaGroup.Id);
            return true;
        }

        public bool IsSaveToDelete(AreaGroup areaGroup)
        {
            // Matching is by Id across the area groups of all measurements, so another instance
            // with the same Id also blocks deletion.
            if (InterLayer.IntLayer.Measurements.Any(x => x.AreaGroups.Any(y => y.Id == areaGroup.Id)))
            {
                return false;
            }
            return true;
        }

        public override bool LoadTranslatedLanguageFromDataBase(LanguageSupport.Language language, string path)
        {
            var useIntegratedPasswordManaging = InterLayer.AppConfigInstance.DataBaseAppConfig.PasswordManaging ==
                AppConfiguration.DataBaseAppConfig.DataBaseSchemaPasswordManaging.Integrated;

            var sqLite = (SqLiteLogic)ToSqlInterface.ConnectToTheDataBase(path, false, useIntegratedPasswordManaging, SqliteDataBaseType.LanguageTranslationDataBase);

            // The group type is formatted by its enum member name, so only rows stored with that
            // name match.
            var dataTable = sqLite.GetDataTable(string.Format("SELECT * FROM {0} WHERE LangId = {1} AND GroupTypeId = '{2}'",
                                        "GeneralNamedGroups", language.Id, BaseClasses.EntityType.AreaGroup));

            foreach (DataRow dataRow in dataTable.Rows)
            {
                var guId = dataRow["GroupGuId"].ToString();
                var item = GenericNamedGroups.SingleOrDefault(x => x.GroupGuId == guId);
                if (item == null)
                    continue;

                item.SetTranslatedCaption(language, dataRow["Caption"].ToString());
                item.SetTranslatedDescription(language, dataRow["Description"].ToString());
            }

            // Item rows are matched by numeric Id and unknown Ids are skipped; the method returns
            // true whether or not anything matched.
            dataTable = sqLite.GetDataTable(string.Format("SELECT * FROM {0} WHERE LangId = {1}",
                                        "TableAreaGroups", language.Id));

            foreach (DataRow dataRow in dataTable.Rows)
            {
                var id = Convert.ToInt32(dataRow["Id"]);
                var item = GetById(id);
                if (item == null)
                    continue;

                item.SetTranslatedCaption(language, dataRow["Caption"].ToString());
                item.SetTranslatedDescription(language, dataRow["Description"].ToString());
            }

            return true;
        }
    }
}
