/*
 * Keeps an Id-unique list of measurement parameters, some of them sorted into named groups, and
 * moves that list between memory, an XML file, an SQLite database and per-language translation
 * stores. LoadFromXml and LoadFromSqLite first read header and group data, because each
 * parameter's group guid is resolved against GenericNamedGroups. They then add each parameter
 * through the Add overloads, which skip repeated Ids. ToXml writes list and group positions that
 * LoadFromXml reads back as pIndex to restore the order. The translation methods save and load
 * captions and descriptions for groups, parameters and their values, matched by guid or Id against
 * the loaded list.
 */
using InterLayer.BaseClasses;
using InterLayer.BaseClasses.GenericGroups;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml.Linq;
using InterLayer.Core;
using InterLayer.Common.Errors;
using System.IO;
using System.Drawing;
using SmartHelpers;
using SqlLiteIxvoTro;
using InterLayer.BaseClasses.Regions;
using InterLayer.LanguageSupport;

namespace InterLayer.Measurements.DataSets.Parameter
{
    [Serializable]
    public class MeasurementParameters : CoreEntities<MeasurementParameter, MeasurementParameters>
    {
        public override SavableErrors SaveList()
        {
            // Validation runs first; the file is written only when it reports no errors, and the
            // error list is returned in both cases.
            var errors = IsSavable(true);
            if (errors.Count == 0)
                ToXml().Save(AppConfigInstance.XmlAppConfig.Measurements.XMLFunctionsParametersFilePath);
            return errors;
        }

        public override void LoadFromXml(XElement element)
        {
            // Header and group data must come first, because the group lookup further down
            // searches GenericNamedGroups.
            LoadHeaderAndGroupDataFromXml(element);
            Clear();
            // Each tuple holds the group guid (null for ungrouped), the pIndex position (-1 when
            // absent) and the parameter; despite the name, grouped and ungrouped parameters both
            // go here.
            List<Tuple<string, int, MeasurementParameter>> nonGroupChilds = new List<Tuple<string, int, MeasurementParameter>>();
            foreach (var parameterElement in element.Element("FunctionParameters").Elements("FunctionParameter"))
            {
                var parameter = MeasurementParameter.FromXmlNode(parameterElement);

                if (parameter.groupGuIdCode != null)
                {
                    // For a grouped parameter the position comes from the pIndex attribute of its
                    // GroupGuId child; a missing one leaves -1, which sorts ahead of 0.
                    int index = -1;
                    if (!parameterElement.Element("GroupGuId").IsObjNullOrEmpty() &&
                        !parameterElement.Element("GroupGuId").Attribute("pIndex").IsObjNullOrEmpty())
                        index = Convert.ToInt32(parameterElement.Element("GroupGuId").Attribute("pIndex").Value);

                    nonGroupChilds.Add(new Tuple<string, int, MeasurementParameter>(parameter.groupGuIdCode, index, parameter));
                    // The group match is ordinal; if no group has this guid, GenericGroup ends up
                    // null.
                    parameter.GenericGroup = GenericNamedGroups.SingleOrDefault(x => string.CompareOrdinal(x.GroupGuId, parameter.groupGuIdCode) == 0);
                    continue;
                }
                else
                {
                    // For an ungrouped parameter the pIndex attribute sits on the parameter
                    // element itself.
                    int index = -1;
                    if (!parameterElement.Attribute("pIndex").IsObjNullOrEmpty())
                        index = Convert.ToInt32(parameterElement.Attribute("pIndex").Value);

                    nonGroupChilds.Add(new Tuple<string, int, MeasurementParameter>(null, index, parameter));
                }
            }

            // Groups are filled in their own order, each with its members sorted by position; with
            // indices 2, -1, 0 the adds run -1, 0, 2. A parameter whose non-empty guid matches no
            // group is added by neither loop.
            foreach (var genericNamedGroup in GenericNamedGroups)
                foreach (var child in nonGroupChilds.Where(x => x.Item1 == genericNamedGroup.GroupGuId).OrderBy(x => x.Item2))
                    Add(child.Item3, genericNamedGroup);

            // Ungrouped parameters are added after all grouped ones, so in the rebuilt list
            // grouped parameters precede ungrouped ones.
            foreach (var child in nonGroupChilds.Where(x => string.IsNullOrEmpty(x.Item1)).OrderBy(x => x.Item2))
                Add(child.Item3);
        }

        public override CTreeNode ToTreeViewStructure(SimpleRegions regions = null, Font baseFont = null)
        {
            // A parameter with Id -1, created only for this tree, serves as the tag of the root
            // node, whose key is also "-1".
            MeasurementParameter generalParent = new MeasurementParameter(-1, "FunctionPrameters");
            var parameterNode = new CTreeNode(generalParent.Name)
            {
                Tag = generalParent,
                NodeKey = "-1"
            };
            
            CreateGroupParameterTreeView(parameterNode, "FunctionParametersGroups");

            return parameterNode;
        }
        
        public override XElement ToXml()
        {
            var elementBase = CreateBaseXmlNode(this.ObjectHeaderDataValues, "MeasurementParametersObjects");

            var parameters = new XElement("FunctionParameters");
            
            // Elements are written in Id order, but the positions passed along are list and group
            // positions, which the loader uses to restore order.
            foreach (var parameter in this.OrderBy(x=>x.Id))
            {
                if (string.IsNullOrEmpty(parameter.groupGuIdCode))
                    parameters.Add(parameter.ToXml(IndexOf(parameter)));
                else
                {
                    // Single throws unless exactly one group has the parameter's guid.
                    var groupGenericNamedGroup = GenericNamedGroups.Single(x => x.GroupGuId == parameter.groupGuIdCode);
                    parameters.Add(parameter.ToXml(IndexOf(parameter), groupGenericNamedGroup.IndexOf(parameter)));
                }
            }

            elementBase.Add(parameters);
            
            return elementBase;
        }

        public void Add(MeasurementParameter parameter)
        {
            // A parameter whose Id is already present is dropped without notice, so the first one
            // loaded wins.
            if(this.Any(x=>x.Id == parameter.Id))
                return;

            base.Add(parameter);
        }

        public void Add(MeasurementParameter parameter, string groupName)
        {
            if(this.Any(x=>x.Id == parameter.Id))
                return;

            // The parameter is assigned to the group only when it was actually added, so a
            // rejected duplicate leaves group membership unchanged.
            base.Add(parameter);
            AddNodeToGroupByGui(parameter, groupName);
        }

        public override void LoadFromSqLite(string path)
        {
            // The connection is opened with a password only when password managing is set to
            // Integrated.
            var hasPassword = AppConfigInstance.DataBaseAppConfig.PasswordManaging ==
                              AppConfiguration.DataBaseAppConfig.DataBaseSchemaPasswordManaging.Integrated;

            var sqLiteLogic = ToSqlInterface.ConnectToTheDataBase(path, false, hasPassword, SqliteDataBaseType.GeneralDataBase);

            // Pointer pairs (parameter Id, target Id) are only collected here and resolved after
            // the loop, since a target may come from a later row.
            var parametersPointers = new List<Tuple<long, int>>();
            var groups = sqLiteLogic.GetDataTable($"SELECT * FROM HeaderDatas WHERE HeaderType = '{EntityType.MeasurementParameter}'");
            var groupsGroupDataTable = sqLiteLogic.GetDataTable("SELECT * FROM GeneralNamedGroups WHERE GroupTypeId = 401");

            LoadHeaderAndGroupDataFromSqLite(groupsGroupDataTable, groups);

            var parametersTable =
                sqLiteLogic.GetDataTable(
                    "SELECT * FROM Parameters WHERE ParameterFamily = 401");
            var spinSolosSolos = sqLiteLogic.GetDataTable("SELECT * FROM AttributeValues WHERE FamilyId = 402");
            var formulas = sqLiteLogic.GetDataTable(
                "SELECT * FROM CustomFormulasConnections WHERE FamilyId = 401");

            foreach (DataRow parameterRow in parametersTable.Rows)
            {
                long parameterId = Convert.ToInt64(parameterRow["Id"]);
                // These Where queries are deferred, so the rows are filtered only when the
                // parameter constructor enumerates them.
                var selectedValues =
                    spinSolosSolos.AsEnumerable().Where(
                        selectedRow => selectedRow.Field<long>("ParentId") == parameterId);

                var selectedFormulas =
                    formulas.AsEnumerable().Where(
                        selectedRow => selectedRow.Field<long>("EntityId") == parameterId);

                // The constructor receives this parameter's value rows and formula rows, keyed by
                // the enum, in one dictionary.
                var dt = new Dictionary<OnInitFinishedParameterEnum, IEnumerable<DataRow>>
                {
                    {OnInitFinishedParameterEnum.Values, selectedValues},
                    {OnInitFinishedParameterEnum.Formulas, selectedFormulas}
                };


                var parameter = new MeasurementParameter(parameterRow, dt);

                // A DBNull column converts to an empty string, so parameters without a pointer are
                // skipped here.
                if (!string.IsNullOrEmpty(parameterRow["ParameterPointerToParameter"].ToString()))
                {
                    var idParameterPointerTo = Convert.ToInt32(parameterRow["ParameterPointerToParameter"].ToString());
                    parametersPointers.Add(new Tuple<long, int>(parameterId, idParameterPointerTo));
                }

                if (!string.IsNullOrEmpty(parameter.groupGuIdCode))
                {
                    // The guid is resolved against the groups loaded above; when none matches, the
                    // null group is passed on to Add.
                    parameter.GenericGroup = GenericNamedGroups.SingleOrDefault(x => string.CompareOrdinal(x.GroupGuId, parameter.groupGuIdCode) == 0);
                    Add(parameter, parameter.GenericGroup);
                }
                else Add(parameter);
            }

            foreach (var tuple in parametersPointers)
            {
                // Both sides are looked up only now, when every parameter is in the list.
                var parameter = GetById((int)tuple.Item1);
                var parameterPointerTo = GetById(tuple.Item2);
                parameter.ParameterPointer = parameterPointerTo;
            }
        }
        
        public override bool SaveTranslatedLanguage(Language language)
        {
            // The language pack folder is created if it does not exist yet, so the later save has
            // a directory to write into.
            var dirPath = AppConfigInstance.XmlAppConfig.BaseStructuresFolder + @"\LanguageSupport\" +
                          language.LanguagePackFolder + @"\";
            var s = new DirectoryInfo(dirPath);
            if (!s.Exists)
                s.Create();

            var element = new XElement("MeasurementParametersTranslatedObjects");

            // The header records the data version next to a fixed translation version of 1.
            element.Add(new XElement("DataDisplayVersion",ObjectHeaderDataValues.InterLayerVersion));
            element.Add(new XElement("TranslateVersion", "1"));

            
            var groupsElement = TranslateGroups(language);

            // The groups element is added only if TranslateGroups produced children.
            if(groupsElement.Elements().Any())
                element.Add(groupsElement);
            
            var elements = new XElement("MeasurementParametersTranslated");
            foreach (var parameter in this)
            {
                // Parameters for which TranslateWithAttributes returns null contribute nothing.
                var translatedElement = parameter.TranslateWithAttributes(language, "MeasurementParameterTranslated");
                if (translatedElement != null) elements.Add(translatedElement);
            }

            // With no parameter translations the method returns true without writing, so any file
            // saved earlier stays as it was.
            if (!elements.Elements().Any())
                return true;

            element.Add(elements);

            // A failed write is reported as false instead of an exception.
            try
            {
                var fileName = dirPath + $@"\{language.LanguageCodeForFiles}_MeasurementParameters.xml";
                element.Save(fileName);
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        public override bool LoadTranslatedLanguage(Language language)
        {
            var dirPath = AppConfigInstance.XmlAppConfig.BaseStructuresFolder + @"\LanguageSupport\" +
                          language.LanguagePackFolder + @"\";
            var s = new DirectoryInfo(dirPath);
            // A missing folder or file yields false, and no translation is applied.
            if (!s.Exists)
                return false;
            
            var f = new FileInfo(dirPath + $@"\{language.LanguageCodeForFiles}_MeasurementParameters.xml");
            if (!f.Exists)
                return false;

            var xElement = LoadGenericXml(f);
            // The groups section is optional and is only loaded when present.
            if (!xElement.Element("GenericGroups").IsObjNullOrEmpty())
            {
                LoadTranlatedGroups(language,xElement.Element("GenericGroups"));
            }


            foreach (var genericPoint in xElement.Element("MeasurementParametersTranslated").Elements("MeasurementParameterTranslated"))
            {
                int id = Convert.ToInt32(genericPoint.Attribute("Id").Value);
                var generic = GetById(id);

                // Translated entries whose Id is not in the list are skipped.
                generic?.LoadTranslatedElement(language, genericPoint);
            }

            return true;
        }

        public override bool LoadTranslatedLanguageFromDataBase(Language language, string path)
        {
            var hasPassword = AppConfigInstance.DataBaseAppConfig.PasswordManaging ==
                              AppConfiguration.DataBaseAppConfig.DataBaseSchemaPasswordManaging.Integrated;

            var sqLiteLogic = ToSqlInterface.ConnectToTheDataBase(path, false, hasPassword, SqliteDataBaseType.LanguageTranslationDataBase);


            // Group translations are matched by guid; rows for unknown groups are skipped.
            var groups = sqLiteLogic.GetDataTable($"SELECT * FROM GeneralNamedGroups WHERE LangId = {language.Id} AND GroupTypeId = 401");

            foreach (DataRow row in groups.Rows)
            {
                var guid = row["GroupGuId"].ToString();
                var group = GenericNamedGroups.SingleOrDefault(x => x.GroupGuId == guid);
                if (group == null) continue;

                group.SetTranslatedCaption(language, row["Caption"].ToString());
                group.SetTranslatedDescription(language, row["Description"].ToString());
            }


            // Both tables are filtered by language Id and entity type, so only this language's
            // parameter rows are read.
            var parametersTable = sqLiteLogic.GetDataTable($"SELECT * FROM Parameters WHERE LangId = {language.Id} AND Type = '{EntityType.MeasurementParameter}'");
            
            var spinSolosSolos = sqLiteLogic.GetDataTable($"SELECT * FROM AttributeValues WHERE LangId = {language.Id} AND Type = '{EntityType.MeasurementParameter}'");

            foreach (DataRow parameterRow in parametersTable.Rows)
            {
                var id = Convert.ToInt32(parameterRow["Id"]);

                var parameterTranslation = GetById(id);

                // Value rows are tied to their parameter through BaseId, not ParentId as in the
                // general database.
                var selectedValues =
                    spinSolosSolos.AsEnumerable().Where(
                        selectedRow => selectedRow.Field<long>("BaseId") == id);

                if (parameterTranslation != null)
                {
                    parameterTranslation.SetTranslatedCaption(language, parameterRow["Caption"].ToString());
                    parameterTranslation.SetTranslatedDescription(language, parameterRow["Description"].ToString());

                    // Caption and description are set first; value translations follow only for
                    // data types marked as language-translatable.
                    if (!parameterTranslation.ValueDataType.BoolProperties.IsLanguageTranslatable) continue;
                    
                    foreach (var selectedValue in selectedValues)
                    {
                        var valueId = Convert.ToInt32(selectedValue["Id"]);
                        // Value rows whose Id is not among the parameter's values are skipped.
                        var valueInTranslation = parameterTranslation.Values.GetById(valueId);

                        if (valueInTranslation == null) continue;

                        valueInTranslation.SetTranslatedCaption(language, selectedValue["Caption"].ToString());
                        valueInTranslation.SetTranslatedDescription(language, selectedValue["Description"].ToString());
                    }

                }
            }

            // Reaching the end returns true even if no row matched anything.
            return true;
        }
    }
}
