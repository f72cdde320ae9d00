/*
 * Defines a measurement result limit whose values are SimpleNode items, and a collection that
 * loads and saves these limits as XML or SQLite data, builds their tree view and stores their
 * translations. On XML load the collection reads every limit first, then adds the grouped ones
 * group by group and the ungrouped ones last, each set ordered by its stored pIndex position.
 * ToXml writes that position back, so a save followed by a load restores the list order. Cloning
 * goes through a serialize and deserialize round trip. The plain clone also draws a fresh Id from
 * the global limit collection.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using InterLayer.BaseClasses;
using InterLayer.BaseClasses.Regions;
using InterLayer.Common;
using InterLayer.Common.CommonSimpleNodes;
using InterLayer.Common.Errors;
using InterLayer.Common.UnitsAndPrefixes;
using InterLayer.Core;
using SmartHelpers;

namespace InterLayer.Measurements.DataSets.Limits
{
    [Serializable]
    public class MeasurementResultLimit: BaseBuildingBlock<MeasurementResultLimit, SimpleNode, SimpleNodes>
    {
        /// <summary>
        /// Element name for one stored limit; the collection's LoadFromXml looks for children with
        /// this same name.
        /// </summary>
        const string baseElement = @"MeasurementLimit";

        /// <summary>
        /// Limits built in code allow custom values; the XML and DataRow constructors leave that
        /// flag to whatever the base loads.
        /// </summary>
        public MeasurementResultLimit(int id, string name) : base(id, name)
        {
            AllowCustomValues = true;
        }

        public MeasurementResultLimit(int id, string name, MeasurementResultLimit parrent) : base(id, name, parrent)
        {
            AllowCustomValues = true;
        }

        public MeasurementResultLimit(XElement element) : base(element)
        {
        }

        public MeasurementResultLimit(DataRow row, Dictionary<OnInitFinishedParameterEnum, IEnumerable<DataRow>> extraDataHolder = null) : base(row, extraDataHolder)
        {
        }

        /// <summary>
        /// The limit color is written into the caller's settings object itself, so that instance
        /// keeps the color after this call returns.
        /// </summary>
        public override CTreeNode ToTreeViewNodes(TreeViewNodesSettings treeNodeSettings, int? possitionIndex = null)
        {
            treeNodeSettings.OverridedColor = TreeViewColorsDefinition.ColLimits;
            return base.ToTreeViewNodes(treeNodeSettings);
        }

        /// <summary>
        /// Looks the value up by Id and renames it in place; returns false when no value has that
        /// Id, and SingleOrDefault throws if two values share it.
        /// </summary>
        public bool ModifyChild(SimpleNode node, string name, string caption, string description, object child)
        {
            SimpleNode modifiedSimpleNode = Values.SingleOrDefault(x => x.Id == node.Id);
            if(modifiedSimpleNode==null) return false;
            modifiedSimpleNode.Name = name;
            modifiedSimpleNode.Caption = caption;
            modifiedSimpleNode.Description = description;
            return true;
        }

        /// <summary>
        /// The collection passes -1 as groupPositionIndex for limits that belong to no group.
        /// </summary>
        public XElement ToXml(int possitionIndex, int groupPositionIndex)
        {
            return StoreToXml(this, baseElement, possitionIndex, groupPositionIndex);
        }

        /// <summary>
        /// Starts from an empty SimpleNodes list so LoadNormalAttributesAndPointers fills the
        /// values, then clears Parrent so the loaded limit stands at top level.
        /// </summary>
        public static MeasurementResultLimit FromXml(XElement xElement)
        {
            MeasurementResultLimit newLimits = new MeasurementResultLimit(xElement)
            {
                Values = new SimpleNodes()
            };
            newLimits.LoadNormalAttributesAndPointers(xElement);
            newLimits.Parrent = null;
            return newLimits;
        }


        /// <summary>
        /// Collects problems instead of throwing, and an empty result means the limit can be saved;
        /// the name must consist of ANSI characters only.
        /// </summary>
        public override SavableErrors IsSavable()
        {
            SavableErrors savableErrors = new SavableErrors();
            foreach (var value in Values)
            {
                // Only for the DataWithUnit type, each value name must be "OFF" in any case, begin
                // with "<@", or trimmed and translated parse as a number with a unit; the first
                // two tests short-circuit so no conversion is tried for them.
                if (value.Name.ToUpper() != @"OFF" && !value.Name.ToUpper().StartsWith(@"<@") 
                    && ValueDataType.Id == (int) BasicEnumerators.ValueDataTypesEnumerator.DataWithUnit 
                    && !UnitsAndPrefixesHashHelpers.TryConvertToDataWithUnit(Translators.TranslateLimitToName(value.Name.Trim()), out double _, out UnitsAndPrefixesHashHelpers.UnitAndPrefix _))
                {
                    savableErrors.Add(new ClasicSavableError(GetType().Name, "ResultLimit", Id, -1, SavableErrorEnum.WrongType, $"Argument {value.Name} not value-with-unit!"));
                }
            }

            if(!SmartHelpers.RegexMatch.TextContainsOnlyAnsiCcharachters(Name))
            {
                savableErrors.Add(new ClasicSavableError("ParameterBase", "ParameterBase", Id, -1, SavableErrorEnum.WrongValue, "Text (Name) contains illegal chars!"));
            }
            return savableErrors;
        }


        /// <summary>
        /// Gives a copy that is independent of this limit, with Id set to the highest Id in the
        /// global limit collection plus one (Ids 3 and 7 give 8, an empty collection gives 1). The
        /// name is prefixed with "NewLimit", four random characters and "__". The copy is not added
        /// to any collection.
        /// </summary>
        public MeasurementResultLimit DeepClone()
        {
            MeasurementResultLimit result = (MeasurementResultLimit)CloningHack.DeserializeFromStream(CloningHack.SerializeToStream(this));
            int maxId = 0;
            if (InterLayer.IntLayer.MeasurementResultLimits.Any())
                maxId = InterLayer.IntLayer.MeasurementResultLimits.Max(x => x.Id);
            result.ResetId(maxId + 1);
            result.Name = "NewLimit" + RandomGen.RandomString(4) + "__" + result.Name;
            return result;
        }

        /// <summary>
        /// Provede deep clone bez vygenerování id a jména
        /// </summary>
        public MeasurementResultLimit RawDeepClone()
        {
            return (MeasurementResultLimit)CloningHack.DeserializeFromStream(CloningHack.SerializeToStream(this));
        }
    }




    /// <summary>
    /// Ordered collection of limits plus their named groups and header data, which it can persist
    /// as XML, SQLite and translation files.
    /// </summary>
    [Serializable]
    public class MeasurementResultLimits : CoreEntities<MeasurementResultLimit, MeasurementResultLimits>
    {
        const string root = "MeasurementLimits";
        const string baseElement = "MeasurementLimit";
        /// <summary>
        /// Each limit is kept in a tuple of group GUID, position and limit so it can be added after
        /// every element has been read. A missing pIndex counts as -1 and so sorts ahead of any
        /// stored position.
        /// </summary>
        public override void LoadFromXml(XElement element)
        {
            Clear();
            List<Tuple<string, int, MeasurementResultLimit>> groups = new List<Tuple<string, int, MeasurementResultLimit>>();
            LoadHeaderAndGroupDataFromXml(element);
            Clear();
            foreach (var nodeElement in element.Element(root).Elements(baseElement))
            {
                MeasurementResultLimit nodeFactorial = MeasurementResultLimit.FromXml(nodeElement);
                // For a grouped limit the position comes from the pIndex attribute on its
                // GroupGuId child, while an ungrouped limit carries pIndex on its own element.
                if (nodeFactorial.groupGuIdCode != null)
                {
                    int groupGuPIndex = -1;
                    if ((!nodeElement.Element("GroupGuId").IsObjNullOrEmpty()) && (!nodeElement.Element("GroupGuId").Attribute("pIndex").IsObjNullOrEmpty()))
                    {
                        groupGuPIndex = Convert.ToInt32(nodeElement.Element("GroupGuId").Attribute("pIndex").Value);
                    }
                    groups.Add(new Tuple<string, int, MeasurementResultLimit>(nodeFactorial.groupGuIdCode, groupGuPIndex, nodeFactorial));
                    // Links the limit to its group by ordinal GUID match; the link is null when no
                    // loaded group has that GUID.
                    nodeFactorial.GenericGroup = GenericNamedGroups.SingleOrDefault(x => string.CompareOrdinal(x.GroupGuId, nodeFactorial.groupGuIdCode) == 0);
                }
                else
                {
                    int groupPIndex = -1;
                    if (!nodeElement.Attribute("pIndex").IsObjNullOrEmpty())
                    {
                        groupPIndex = Convert.ToInt32(nodeElement.Attribute("pIndex").Value);
                    }
                    groups.Add(new Tuple<string, int, MeasurementResultLimit>(null, groupPIndex, nodeFactorial));
                }
            }
            // Grouped limits are added in the order of GenericNamedGroups, and inside each group
            // by position. For example, positions 2, 0 and -1 are added as -1, 0 and 2. A limit
            // whose GUID matches no group is added by neither loop.
            foreach (var genericGroup in GenericNamedGroups)
            {
                foreach (var limit in groups.Where(x => x.Item1 == genericGroup.GroupGuId).OrderBy(x => x.Item2))
                {
                    Add(limit.Item3, genericGroup);
                }
            }

            // Ungrouped limits follow every grouped one, again ordered by position.
            foreach (var limit in groups.Where(x => string.IsNullOrEmpty(x.Item1)).OrderBy(x => x.Item2))
            {
                Add(limit.Item3);
            }
        }

        /// <summary>
        /// Writes limits in Id order, but each element records its list index and its index within
        /// its group. Single throws if a limit's group GUID is missing from GenericNamedGroups or
        /// appears there twice.
        /// </summary>
        public override XElement ToXml()
        {
            var header = CreateBaseXmlNode(ObjectHeaderDataValues, "MeasurementLimitObjects");
            XElement points = new XElement(root);
            foreach (var node in this.OrderBy(x => x.Id))
            {
                if (string.IsNullOrEmpty(node.groupGuIdCode))
                {
                    points.Add(node.ToXml(IndexOf(node), -1));
                }
                else
                {
                    var group = GenericNamedGroups.Single(x => x.GroupGuId == node.groupGuIdCode);
                    points.Add(node.ToXml(IndexOf(node), group.IndexOf(node)));
                }
            }
            header.Add(points);
            return header;
        }

        public override CTreeNode ToTreeViewStructure(SimpleRegions regions = null, Font baseFont = null)
        {
            // A placeholder limit with Id -1 serves as the tree root, keyed "-1";
            // CreateGroupParameterTreeView hangs the groups and limits beneath it.
            MeasurementResultLimit rootNode = new MeasurementResultLimit(-1, "FunctionResultLimits");
            CTreeNode rootCTreeNode = new CTreeNode(rootNode.Name) { Tag = rootNode, NodeKey = @"-1" };
            CreateGroupParameterTreeView(rootCTreeNode, "FunctionResultLimitsGroups");
            return rootCTreeNode;
        }

        /// <summary>
        /// Writes the XML file only when validation reports no errors; the errors are returned
        /// either way.
        /// </summary>
        public override SavableErrors SaveList()
        {
            var errors = IsSavable(true);
            if (errors.Count == 0)
                ToXml().Save(InterLayer.AppConfigInstance.XmlAppConfig.Measurements.XMLBaseFunctionLimitsFilePath);
            return errors;
        }

        /// <summary>
        /// Appends to the collection without clearing it first. Header, limit, attribute and
        /// formula tables are each queried once. Rows for each limit are then picked out in memory
        /// by Id and handed to the DataRow constructor as extra data. Field&lt;long&gt; requires
        /// these Id columns to hold 64-bit integers.
        /// </summary>
        public override void LoadFromSqLite(string path)
        {
            bool passwordManaging = InterLayer.AppConfigInstance.DataBaseAppConfig.PasswordManaging == AppConfiguration.DataBaseAppConfig.DataBaseSchemaPasswordManaging.Integrated;
            var ixvoTro = ToSqlInterface.ConnectToTheDataBase(path, false, passwordManaging);
            var groupData = ixvoTro.GetDataTable($"SELECT * FROM {ToSqlInterface.HeaderDatas} WHERE HeaderType = '{EntityType.MeasurementLimit}'");
            LoadHeaderAndGroupDataFromSqLite(null, groupData);
            var parameterData = ixvoTro.GetDataTable($"SELECT * FROM MeasurementLimits");
            var att = ixvoTro.GetDataTable($"SELECT * FROM {ToSqlInterface.AttributeValues} WHERE FamilyId = {(uint)ToSqlInterface.AttributeValuesTargets.Values}");
            var formulasAtt = ixvoTro.GetDataTable($"SELECT * FROM CustomFormulasConnections WHERE FamilyId = {(uint)ToSqlInterface.AttributeValuesTargets.CustomFormula}");
            foreach (DataRow parameterRecord in parameterData.Rows)
            {
                var parameterId = Convert.ToInt64(parameterRecord["Id"]);
                // These Where filters are lazy, so the rows are selected only when the constructor
                // enumerates them.
                var attributes = att.AsEnumerable().Where(selectedRow => selectedRow.Field<long>("ParentId") == parameterId);
                var formulas = formulasAtt.AsEnumerable().Where(selectedRow => selectedRow.Field<long>("EntityId") == parameterId);
                Dictionary<OnInitFinishedParameterEnum, IEnumerable<DataRow>> extraDatHolder = new Dictionary<OnInitFinishedParameterEnum, IEnumerable<DataRow>>()
                     { {OnInitFinishedParameterEnum.Values, attributes }, { OnInitFinishedParameterEnum.Formulas, formulas} };
                var parameter = new MeasurementResultLimit(parameterRecord, extraDatHolder);
                Add(parameter);
            }
        }

        /// <summary>
        /// Creates the language folder when it is absent. Returns true without writing any file
        /// when no limit yields a translated element, even if some groups were translated. Returns
        /// false only when saving the file throws.
        /// </summary>
        public override bool SaveTranslatedLanguage(LanguageSupport.Language language)
        {
            var folder = $@"{InterLayer.AppConfigInstance.XmlAppConfig.BaseStructuresFolder}\LanguageSupport\{language.LanguagePackFolder}\";
            DirectoryInfo di = new DirectoryInfo(folder);
            if (!di.Exists)
            {
                di.Create();
            }
            XElement translatedHeader = new XElement(@"MeasurementResultLimitsTranslatedObjects");
            translatedHeader.Add(new XElement(@"DataDisplayVersion",ObjectHeaderDataValues.InterLayerVersion));
            translatedHeader.Add(new XElement(@"TranslateVersion", @"1"));
            var groups = TranslateGroups(language);
            if(groups.Elements().Any())
                translatedHeader.Add(groups);
            XElement dataElement = new XElement(@"MeasurementResultLimitsTranslated");
            foreach (var limit in this)
            {
                var translated = limit.TranslateWithAttributes(language, "MeasurementResultLimitTranslated");
                if(translated != null)
                    dataElement.Add(translated);
            }
            // Group translations gathered above are dropped on this early return because nothing
            // has been written yet.
            if(!dataElement.Elements().Any()) return true;
            translatedHeader.Add(dataElement);
            try
            {
                var path = $@"{folder}\{language.LanguageCodeForFiles + "_MeasurementResultLimits"}.xml";
                translatedHeader.Save(path);
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns false when the language folder or file is missing. Otherwise it applies group
        /// translations first and then limit translations matched by Id. Translated entries whose
        /// Id matches no loaded limit are skipped.
        /// </summary>
        public override bool LoadTranslatedLanguage(LanguageSupport.Language language)
        {
            var folder = $@"{InterLayer.AppConfigInstance.XmlAppConfig.BaseStructuresFolder}\LanguageSupport\{language.LanguagePackFolder}\";
            if (!new DirectoryInfo(folder).Exists)
            {
                return false;
            }
            FileInfo file = new FileInfo($@"{folder}\{language.LanguageCodeForFiles + "_MeasurementResultLimits"}.xml");
            if (!file.Exists)
            {
                return false;
            }

            XElement source = LoadGenericXml(file);
            if(!source.Element("GenericGroups").IsObjNullOrEmpty())
                LoadTranlatedGroups(language, source.Element("GenericGroups"));
            foreach (XElement xElement in source.Element("MeasurementResultLimitsTranslated").Elements(@"MeasurementResultLimitTranslated"))
            {
                int id = Convert.ToInt32(xElement.Attribute("Id").Value);
                MeasurementResultLimit translatedParameter = GetById(id);
                if (translatedParameter != null)
                {
                    translatedParameter.LoadTranslatedElement(language, xElement);
                }
            }
            return true;
        }

        /// <summary>
        /// Reads translations from a separate language database. Groups are matched by GUID and
        /// limits by Id, and unmatched rows are ignored. The method returns true whatever it finds.
        /// </summary>
        public override bool LoadTranslatedLanguageFromDataBase(LanguageSupport.Language language, string path)
        {
            bool passwordManaging = InterLayer.AppConfigInstance.DataBaseAppConfig.PasswordManaging == AppConfiguration.DataBaseAppConfig.DataBaseSchemaPasswordManaging.Integrated;
            var connectionToTranslateFile = ToSqlInterface.ConnectToTheDataBase(path, false, passwordManaging, SqliteDataBaseType.LanguageTranslationDataBase);
            foreach (DataRow row in connectionToTranslateFile.GetDataTable($"SELECT * FROM {ToSqlInterface.GeneralNamedGroups} WHERE LangId = {language.Id} AND GroupTypeId = {(uint)ToSqlInterface.NamedGroupDescriptions.MeasurementLimits}").Rows)
            {
                string guid = row["GroupGuId"].ToString();
                var group = GenericNamedGroups.SingleOrDefault(x => x.GroupGuId == guid);
                if (group != null)
                {
                    group.SetTranslatedCaption(language,row["Caption"].ToString());
                    group.SetTranslatedDescription(language,row["Description"].ToString());
                }
            }

            var dataTable = connectionToTranslateFile.GetDataTable($"SELECT * FROM {ToSqlInterface.Parameters} WHERE LangId = {language.Id} AND Type = '{EntityType.MeasurementLimit}'");
            var attDataTable = connectionToTranslateFile.GetDataTable($"SELECT * FROM {ToSqlInterface.AttributeValues} WHERE LangId = {language.Id} AND Type = '{EntityType.MeasurementLimit}'");
            foreach (DataRow dataRow in dataTable.Rows)
            {
                var id = Convert.ToInt32(dataRow["Id"]);
                var value = this.GetById(id);
                // Attribute rows belong to a limit through BaseId and to a single value through
                // their own Id; the lazy filter only runs when the loop below enumerates it.
                var att = attDataTable.AsEnumerable().Where(selectedRow => selectedRow.Field<long>("BaseId") == id);
                if (value != null)
                {
                    value.SetTranslatedCaption(language,dataRow["Caption"].ToString());
                    value.SetTranslatedDescription(language,dataRow["Description"].ToString());
                    // Value-level captions and descriptions are applied only when the limit's data
                    // type is marked language-translatable; the limit's own caption and
                    // description are set regardless.
                    if (value.ValueDataType.BoolProperties.IsLanguageTranslatable)
                    {
                        foreach (DataRow dataRow1 in att)
                        {
                            int idAtt = Convert.ToInt32(dataRow1["Id"]);
                            var valueAtt = value.Values.GetById(idAtt);
                            if (valueAtt != null)
                            {
                                valueAtt.SetTranslatedCaption(language,dataRow1["Caption"].ToString());
                                valueAtt.SetTranslatedDescription(language, dataRow1["Description"].ToString());
                            }
                        }
                    }
                }
            }

            return true;
        }

    }
}
