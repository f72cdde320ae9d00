/*
 * Keeps the collection of measurement results and moves it between configuration XML, a SQLite
 * database and per-language translation files. Loading from XML first reads the header and group
 * data. It then buffers every result with its group GuId and stored position, and adds them
 * grouped first, then ungrouped, each in position order. Saving writes items by ascending Id,
 * along with each item's index in the collection and in its group. Translations are written to and
 * read from one XML file per language pack folder, or read from a translation database by group
 * GuId and entity id. MeasurementResults and MeasurementSubResults add nothing to the base class.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using InterLayer.BaseClasses;
using InterLayer.BaseClasses.GenericGroups;
using InterLayer.BaseClasses.Regions;
using InterLayer.Common.Errors;
using InterLayer.Core;
using static InterLayer.InterLayer;
using InterLayer.LanguageSupport;
using SmartHelpers;
using SqlLiteIxvoTro;

namespace InterLayer.DataSets.Result
{
    [Serializable]
    public class BaseMeasurementResults : CoreEntities<Measurements.DataSets.Result.MeasurementResult, MeasurementResults>
    {
        /// <summary>
        /// Validates the whole collection with IsSavable(true) and writes the XML file at the
        /// configured path only when no error came back. The error list is returned either way, so
        /// an empty list means the file was written.
        /// </summary>
        public override SavableErrors SaveList()
        {
            var errors = IsSavable(true);
            if (errors.Count == 0)
            {
                ToXml().Save(AppConfigInstance.XmlAppConfig.Measurements.XMLFunctionsResultsFilePath);
            }

            return errors;
        }

        public override void LoadFromXml(XElement element)
        {
            // Each entry holds the group GuId (null when ungrouped), the stored position (-1 when
            // none was found) and the parsed result. Buffering lets items be added in stored order
            // rather than file order.
            var pool = new List<Tuple<string, int, Measurements.DataSets.Result.MeasurementResult>>();
            LoadHeaderAndGroupDataFromXml(element);
            foreach (var node in element.Element("MeasurementResults").Elements("MeasurementResult"))
            {
                var result = Measurements.DataSets.Result.MeasurementResult.FromXml(node);
                if (result.groupGuIdCode != null)
                {
                    var positionIndex = -1;
                    // A grouped result keeps its position as the pIndex attribute of its GroupGuId
                    // child element. An ungrouped one keeps it as an attribute on its own node.
                    if (!node.Element("GroupGuId").IsObjNullOrEmpty() && !node.Element("GroupGuId").Attribute("pIndex").IsObjNullOrEmpty())
                    {
                        positionIndex = Convert.ToInt32(node.Element("GroupGuId").Attribute("pIndex").Value);
                    }

                    pool.Add(new Tuple<string, int, Measurements.DataSets.Result.MeasurementResult>(result.groupGuIdCode, positionIndex, result));
                    // The group reference is matched by ordinal comparison and set right away. It
                    // is null when no group has that GuId, and SingleOrDefault throws when several
                    // groups share it.
                    result.GenericGroup = GenericNamedGroups.SingleOrDefault(x => string.CompareOrdinal(x.GroupGuId, result.groupGuIdCode) == 0);
                }
                else
                {
                    var positionIndex = -1;
                    if (!node.Attribute("pIndex").IsObjNullOrEmpty())
                    {
                        positionIndex = Convert.ToInt32(node.Attribute("pIndex").Value);
                    }

                    pool.Add(new Tuple<string, int, Measurements.DataSets.Result.MeasurementResult>(null, positionIndex, result));
                }
            }

            // Groups are filled in the order they sit in GenericNamedGroups, each in ascending
            // position, and OrderBy keeps file order among equal positions. For example, stored
            // positions 2, -1 and 0 are added as -1, 0, 2. An entry whose non-empty GuId matches
            // no group is added by neither loop.
            foreach (var group in GenericNamedGroups)
            {
                foreach (var result in pool.Where(x => x.Item1 == group.GroupGuId).OrderBy(x => x.Item2))
                {
                    Add(result.Item3, group);
                }
            }

            // Ungrouped results, including any whose GuId is an empty string, come after all
            // grouped ones in ascending position.
            foreach (var result in pool.Where(x => string.IsNullOrEmpty(x.Item1)).OrderBy(x => x.Item2))
            {
                Add(result.Item3);
            }
        }

        /// <summary>
        /// Items are written in ascending Id, not in list order, but the index written is the
        /// item's current position in the list. For a grouped item, Single needs exactly one group
        /// with its GuId and throws otherwise.
        /// </summary>
        public override XElement ToXml()
        {
            var elementOut = CreateBaseXmlNode(ObjectHeaderDataValues, "MeasurementResultObjects");
            var resultsElement = new XElement("MeasurementResults");
            foreach (var funtObject in this.OrderBy(x => x.Id))
            {
                if (string.IsNullOrEmpty(funtObject.groupGuIdCode))
                {
                    resultsElement.Add(funtObject.ToXml(IndexOf(funtObject), -1));
                }
                else
                {
                    var group = GenericNamedGroups.Single(x => x.GroupGuId == funtObject.groupGuIdCode);
                    resultsElement.Add(funtObject.ToXml(IndexOf(funtObject), group.IndexOf(funtObject)));
                }
            }

            elementOut.Add(resultsElement);
            return elementOut;
        }

        /// <summary>
        /// The root node's text and tag come from a MeasurementResult with id -1 named
        /// FunctionResults, and the group branches are built under it.
        /// </summary>
        public override CTreeNode ToTreeViewStructure(SimpleRegions regions = null, Font baseFont = null)
        {
            var resultsElemet = new Measurements.DataSets.Result.MeasurementResult(-1, "FunctionResults");
            var node = new CTreeNode(resultsElemet.Name) { Tag = resultsElemet, NodeKey = "-1" };
            CreateGroupParameterTreeView(node, "FunctionResultsGroups");
            return node;
        }

        /// <summary>
        /// A password is requested only when password managing is set to Integrated. The four
        /// tables are each read once; the header rows are loaded before any result is created.
        /// </summary>
        public override void LoadFromSqLite(string path)
        {
            var passwordNeeded = AppConfigInstance.DataBaseAppConfig.PasswordManaging ==
                                 AppConfiguration.DataBaseAppConfig.DataBaseSchemaPasswordManaging.Integrated;
            var cnn = ToSqlInterface.ConnectToTheDataBase(path, false, passwordNeeded, SqliteDataBaseType.GeneralDataBase);

            var table = cnn.GetDataTable($"SELECT * FROM HeaderDatas WHERE HeaderType = '{EntityType.MeasurementResult}'");
            var parameterDataTable = cnn.GetDataTable("SELECT * FROM MeasurementResults");
            var attributesValuesTable = cnn.GetDataTable("SELECT * FROM AttributeValues WHERE FamilyId = 802");
            var formulasTable = cnn.GetDataTable("SELECT * FROM CustomFormulasConnections WHERE FamilyId = 801");
            LoadHeaderAndGroupDataFromSqLite(null, table);

            // For each MeasurementResults row, the attribute value rows are selected by ParentId
            // and the formula rows by EntityId, both matched to the row's Id. Where is deferred,
            // so the filtering runs when the constructor enumerates them.
            foreach (DataRow row in parameterDataTable.Rows)
            {
                var id = Convert.ToInt64(row["Id"]);
                var attributalValues = attributesValuesTable.AsEnumerable().Where(selectedRow => selectedRow.Field<long>("ParentId") == id);
                var formulas = formulasTable.AsEnumerable().Where(selectedRow => selectedRow.Field<long>("EntityId") == id);
                var exDH = new Dictionary<OnInitFinishedParameterEnum, IEnumerable<DataRow>>
                    {{OnInitFinishedParameterEnum.Values, attributalValues}, { OnInitFinishedParameterEnum.Formulas, formulas } };
                var parameter = new Measurements.DataSets.Result.MeasurementResult(row, exDH);
                Add(parameter);
            }
        }

        /// <summary>
        /// Creates the language folder when it is missing. The group element is included only when
        /// at least one group produced a translation.
        /// </summary>
        public override bool SaveTranslatedLanguage(Language language)
        {
            string folder = AppConfigInstance.XmlAppConfig.BaseStructuresFolder + @"\LanguageSupport\" +
                     language.LanguagePackFolder + @"\";
            DirectoryInfo fold = new DirectoryInfo(folder);
            if (!fold.Exists)
            {
                fold.Create();
            }

            XElement root = new XElement("MeasurementResultTranslatedObjects");
            root.Add(new XElement("DataDisplayVersion", ObjectHeaderDataValues.InterLayerVersion));
            root.Add(new XElement("TranslateVersion", 1));
            var groups = TranslateGroups(language);
            if (groups.Elements().Any())
            {
                root.Add(groups);
            }
            XElement translatedMeasurements = new XElement("MeasurementResultsTranslated");
            foreach (Measurements.DataSets.Result.MeasurementResult functionResult in this)
            {
                var translated = functionResult.TranslateWithAttributes(language, "MeasurementResultTranslated");
                if (translated != null)
                {
                    translatedMeasurements.Add(translated);
                }
            }

            // Returns true without writing a file when no result produced a translation, so any
            // existing file in the folder is left untouched.
            if (!translatedMeasurements.Elements().Any())
            {
                return true;
            }

            root.Add(translatedMeasurements);
            // A failure while saving is reported only as false; the exception is discarded.
            try
            {
                string file = folder + $@"\{language.LanguageCodeForFiles}_MeasurementsResults.xml";
                root.Save(file);
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }


        /// <summary>
        /// Returns false without changing anything when either the language folder or the file is
        /// missing. Groups are loaded before the results.
        /// </summary>
        public override bool LoadTranslatedLanguage(Language language)
        {
            string folder = AppConfigInstance.XmlAppConfig.BaseStructuresFolder + @"\LanguageSupport\" +
                            language.LanguagePackFolder + @"\";

            DirectoryInfo fold = new DirectoryInfo(folder);
            if (!fold.Exists)
            {
                return false;
            }

            var file = new FileInfo(folder + @"\" + language.LanguageCodeForFiles + "_MeasurementsResults.xml");
            if (!file.Exists)
            {
                return false;
            }

            var document = LoadGenericXml(file);
            LoadTranlatedGroups(language, document.Element("GenericGroups"));
            foreach (XElement node in document.Element("MeasurementResultsTranslated")
                         .Elements("MeasurementResultTranslated"))
            {
                // Ids with no matching entity are skipped by the null-conditional call.
                int id = Convert.ToInt32(node.Attribute("Id").Value);
                var entity = GetById(id);
                entity?.LoadTranslatedElement(language, node);
            }

            return true;
        }

        /// <summary>
        /// Group captions and descriptions are matched by GuId, and rows for unknown groups are
        /// skipped. Result rows are then matched by Id, and unknown ids are skipped too. The method
        /// returns true whenever the queries complete, even if nothing matched.
        /// </summary>
        public override bool LoadTranslatedLanguageFromDataBase(Language language, string path)
        {
            var passwordNeeded = AppConfigInstance.DataBaseAppConfig.PasswordManaging ==
                                 AppConfiguration.DataBaseAppConfig.DataBaseSchemaPasswordManaging.Integrated;
            var cnn = ToSqlInterface.ConnectToTheDataBase(path, false, passwordNeeded, SqliteDataBaseType.LanguageTranslationDataBase);

            //translating group names
            var groupTable = cnn.GetDataTable($"SELECT * FROM GeneralNamedGroups WHERE LangId = {language.Id} AND GroupTypeId = '{EntityType.MeasurementResult}'");
            foreach (DataRow raw in groupTable.Rows)
            {
                string guId = raw["GroupGuId"].ToString();
                var group = GenericNamedGroups.SingleOrDefault(x => x.GroupGuId == guId);
                if (group == null)
                {
                    continue;
                }

                group.SetTranslatedCaption(language, raw["Caption"].ToString());
                group.SetTranslatedDescription(language, raw["Description"].ToString());
            }

            var translatedTable = cnn.GetDataTable($"SELECT * FROM BaseObjects WHERE LangId = {language.Id} AND Type = '{EntityType.MeasurementResult}'");
            foreach (DataRow raw in translatedTable.Rows)
            {
                var id = Convert.ToInt32(raw["Id"]);
                var entity = GetById(id);
                if (entity == null)
                {
                    continue;
                }

                entity.SetTranslatedCaption(language, raw["Caption"].ToString());
                entity.SetTranslatedDescription(language, raw["Description"].ToString());
            }

            return true;
        }

        #region Constructors

        public BaseMeasurementResults()
        {

        }
        #endregion Constructors
    }

    /// <summary>
    /// Adds no members; all behaviour comes from BaseMeasurementResults.
    /// </summary>
    [Serializable]
    public class MeasurementResults : BaseMeasurementResults
    {
        #region Constructors

        #endregion Constructors
    }

    /// <summary>
    /// Adds no members; it differs from MeasurementResults only in type.
    /// </summary>
    [Serializable]
    public class MeasurementSubResults : BaseMeasurementResults
    {
        #region Constructors

        #endregion Constructors
    }
}
