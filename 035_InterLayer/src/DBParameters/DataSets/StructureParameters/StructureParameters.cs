/*
 * Holds the structure parameters as a CoreEntities list linked to named generic groups, loads them
 * from XML or an SQLite database, saves them to XML, builds their tree view and handles
 * translations. Both loaders read header and group data first, so each parameter's group code can
 * be matched to an existing group before the parameter is added. Removal is refused while
 * structure objects, other parameters or wizard parameters in any certificate still reference the
 * parameter. A successful removal also deletes groups left without members. Translations are
 * written to and read from a per-language XML file, or read from a language SQLite database, and
 * applied by parameter id.
 */
using InterLayer.BaseClasses;
using InterLayer.BaseClasses.GenericGroups;
using InterLayer.BaseClasses.Regions;
using InterLayer.Core;
using InterLayer.DBParameters.DataSets.StructureObjects;
using InterLayer.Common.CommonSimpleNodes;
using InterLayer.Common.Errors;
using SqlLiteIxvoTro;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using static InterLayer.AppConfiguration.DataBaseAppConfig;
using InterLayer.Certificates;
using InterLayer.LanguageSupport;
using InterLayer.Wizard.WizardParameters;
using SmartHelpers;

namespace InterLayer.DBParameters.DataSets.StructureParameters
{
    /// <summary>
    /// This class keeps a list of StructureParameter objects.
    /// </summary>
    public class StructureParameters : CoreEntities<StructureParameter, StructureParameters>
    {

        #region ------------------------------------- File functions --------------------------------

        /// <summary>
        /// Name of the element that holds the DataBaseParameter entries, both inside the element
        /// given to LoadFromXml and inside the root built by ToXml.
        /// </summary>
        public const string RootName = "DataBaseParameters";

        /// <summary>
        /// Writes the XML file only when IsSavable reports no errors; the error list is returned
        /// either way, so an empty result means the save was carried out.
        /// </summary>
        public override SavableErrors SaveList()
        {
            var @out = IsSavable(true);
            if (@out.Count == 0)
                ToXml().Save(AppConfigInstance.XmlAppConfig.BaseStructures.XMLDataBaseParametersFilePath);
            return @out;
        }

        /// <summary>
        /// Parameters are first collected with their group code and position, then added group by
        /// group, and finally those without a group, each run ordered by position. Example: in
        /// group G, A with pIndex 2 and B with pIndex 0, plus ungrouped C with pIndex 1, are added
        /// as B then A into G, then C. A missing pIndex counts as -1 and sorts first; the sort is
        /// stable, so equal positions keep file order.
        /// </summary>
        public override void LoadFromXml(XElement element)
        {
            LoadHeaderAndGroupDataFromXml(element);

            var parameterGroups = new List<Tuple<string, int, StructureParameter>>();

            foreach (var el in element.Element(RootName).Elements("DataBaseParameter"))
            {
                var dbParam = StructureParameter.FromXml(el);
                //assign a general group parameter to a group
                if (dbParam.groupGuIdCode != null)
                {
                    var pIndex = -1;
                    // For grouped parameters the position sits on the GroupGuId element, not on
                    // the parameter element itself.
                    if (!el.Element("GroupGuId").IsObjNullOrEmpty() && !el.Element("GroupGuId").Attribute("pIndex").IsObjNullOrEmpty())
                        pIndex = Convert.ToInt32(el.Element("GroupGuId").Attribute("pIndex").Value);
                    parameterGroups.Add(new Tuple<string, int, StructureParameter>(dbParam.groupGuIdCode, pIndex, dbParam));
                    // GenericGroup stays null when no group has this code, and SingleOrDefault
                    // throws if several groups share it.
                    dbParam.GenericGroup = GenericNamedGroups.SingleOrDefault(x => string.CompareOrdinal(x.GroupGuId, dbParam.groupGuIdCode) == 0);
                }
                else
                {
                    var pIndex = -1;
                    if (!el.Attribute("pIndex").IsObjNullOrEmpty())
                        pIndex = Convert.ToInt32(el.Attribute("pIndex").Value);
                    parameterGroups.Add(new Tuple<string, int, StructureParameter>(null, pIndex, dbParam));
                }
            }
            //fill generic group parameters
            foreach (var genericNamedGroup in GenericNamedGroups)
            {
                foreach (var tu in parameterGroups.Where(x => x.Item1 == genericNamedGroup.GroupGuId).OrderBy(x => x.Item2))
                {
                    Add(tu.Item3, genericNamedGroup);
                }
            }
            //fill parameters without generic group
            foreach (var tu in parameterGroups.Where(x => string.IsNullOrEmpty(x.Item1) || GenericNamedGroups.All(g => g.GroupGuId != x.Item1)).OrderBy(x => x.Item2))
            {
                Add(tu.Item3);
            }
        }

        /// <summary>
        /// True when any parameter in the list has a value whose DataParameterChild is the
        /// StructureParameter with this id, meaning paraId is used by another parameter.
        /// </summary>
        internal bool IsParameterConnected(int paraId)
        {
            foreach (var refParameter in this)
            {
                if (refParameter.Values.Any(x => ((x.DataParameterChild is StructureParameter) && ((StructureParameter) x.DataParameterChild).Id == paraId)))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Gets the list of Parameters that are referencing a Parameter specified by the Id number
        /// </summary>
        /// <param name="Id"></param>
        /// <returns></returns>
        public List<StructureParameter> GetReferenceByParameterId(int Id)
        {
           return this.Where(x => 
                x.Values.Any(y => (y.DataParameterChild is StructureParameter)&& (y.DataParameterChild as StructureParameter).Id == Id)
                ).ToList();
        }


        /// <summary>
        /// The root is a placeholder parameter with id -1 that is not in this list; it only serves
        /// as the Tag of the top node.
        /// </summary>
        public override CTreeNode ToTreeViewStructure(SimpleRegions regions = null, Font baseFont = null)
        {
            var dummySp = new StructureParameter(-1, "DataParameters");
            var @out = new CTreeNode(dummySp.Name) { Tag = dummySp };
            CreateGroupParameterTreeView(@out);
            return @out;
        }

        /// <summary>
        /// Function to create GroupParameter tree
        /// </summary>
        /// <param name="parentNode"></param>
        private void CreateGroupParameterTreeView(CTreeNode parentNode)
        {
            // Working copy of the list. Members of groups are struck off as they are shown, so
            // what remains are the ungrouped parameters, listed after all group nodes.
            var loadedParameters = new List<StructureParameter>();

            loadedParameters.AddRange(this);

            //creates a generic group node
            foreach (var genericNamedGroup in GenericNamedGroups)
            {
                //creates a new Node
                var newGroupNode = genericNamedGroup.ToTreeViewStructure("DataBaseParametersGroups");

                foreach (var parameter in genericNamedGroup)
                {
                    newGroupNode.Nodes.Add(parameter.ToTreeViewNodes(new TreeViewNodesSettings() { Coloring = true }));
                    // Remove takes out one matching entry, so a parameter appears under each group
                    // that holds it and is not repeated at root level.
                    loadedParameters.Remove(parameter);
                }
                //after the Nodes has been filled the GroupNode is added to the parentNode
                parentNode.Nodes.Add(newGroupNode);
            }

            foreach (var newParameter in loadedParameters)
            {
                parentNode.Nodes.Add(newParameter.ToTreeViewNodes(new TreeViewNodesSettings() { Coloring = true }));
            }
        }


        /// <summary>
        /// Writes parameters in ascending Id order, regardless of list order, passing the list
        /// position and, for grouped ones, the position within the group. Single throws when no
        /// group, or more than one, carries the parameter's code.
        /// </summary>
        public override XElement ToXml()
        {
            var elOut = CreateBaseXmlNode(base.ObjectHeaderDataValues, "DataBaseParametersObjects");
            var elBase = new XElement(RootName);
            foreach (var parameter in this.OrderBy(x => x.Id))
            {
                if (string.IsNullOrEmpty(parameter.groupGuIdCode))
                {
                    elBase.Add(parameter.ToXml(IndexOf(parameter)));
                }
                else
                {
                    var genericGroup = GenericNamedGroups.Single(x => x.GroupGuId == parameter.groupGuIdCode);
                    elBase.Add(parameter.ToXml(IndexOf(parameter), genericGroup.IndexOf(parameter)));
                }
            }
            elOut.Add(elBase);
            return elOut;
        }

        /// <summary>
        /// Loads groups and headers, then parameter rows with their attribute rows matched on
        /// ParentId, and adds each parameter to its group or alone. Parameter pointers are linked
        /// only after every row is loaded, because a pointer may target a parameter that appears
        /// later in the table.
        /// </summary>
        public override void LoadFromSqLite(string path)
        {
            var pointerListToResolv = new List<Tuple<long, int>>();

            var bPassMan = AppConfigInstance.DataBaseAppConfig.PasswordManaging ==
                           DataBaseSchemaPasswordManaging.Integrated;
            // Create connection to dataBase
            var sqIxvoTro = ToSqlInterface.ConnectToTheDataBase(path, false,
                bPassMan, SqliteDataBaseType.GeneralDataBase);

            // Load the General group DataTable
            var dtGenericGroups =
                sqIxvoTro.GetDataTable("SELECT * FROM GeneralNamedGroups " +
                                            $"WHERE GroupTypeId = {200}");

            var dtHeaders =
                sqIxvoTro.GetDataTable("SELECT * FROM HeaderDatas " +
                                            $"WHERE HeaderType = '{EntityType.Parameters}'");

            LoadHeaderAndGroupDataFromSqLite(dtGenericGroups, dtHeaders);

            //select data from the table of Parameters
            var dtStructParameters =
                sqIxvoTro.GetDataTable("SELECT * FROM Parameters " +
                                            $"WHERE ParameterFamily = {201}");


            //load AttributeValues from "SQLite" for the generic attributes
            var dtStructAttributes =
                sqIxvoTro.GetDataTable("SELECT * FROM AttributeValues " +
                                            $"WHERE FamilyId = {202}");



            foreach (DataRow selRow in dtStructParameters.Rows)
            {
                var paraId = Convert.ToInt64(selRow["Id"]);

                var parAttributes =
                    dtStructAttributes.AsEnumerable().Where(selectedRow =>
                        selectedRow.Field<long>("ParentId") == paraId);

                //Load the Data send into the function
                var dbParam = StructureParameter.FromDataRow(selRow, parAttributes);
                // An empty ParameterPointerToParameter cell means no pointer; otherwise the pair
                // of this id and the target id is kept for the pass below.
                if (!string.IsNullOrEmpty(selRow["ParameterPointerToParameter"].ToString()))
                {
                    var parameterPointer = Convert.ToInt32(selRow["ParameterPointerToParameter"].ToString());
                    pointerListToResolv.Add(new Tuple<long, int>(paraId, parameterPointer));
                }

                //assign a general group parameter to a group
                if (!string.IsNullOrEmpty(dbParam.groupGuIdCode))
                {
                    // With no matching group, GenericGroup stays null and Add is called with a
                    // null group.
                    dbParam.GenericGroup = GenericNamedGroups.SingleOrDefault(x =>
                        string.CompareOrdinal(x.GroupGuId, dbParam.groupGuIdCode) ==
                        0);

                    Add(dbParam, dbParam.GenericGroup);
                    
                }
                else
                {
                    Add(dbParam);
                }
            }

            foreach (var tuple in pointerListToResolv)
            {
                // Item1 was read as long and is narrowed to int to match GetById.
                GetById((int)tuple.Item1).ParameterPointer = GetById(tuple.Item2);
            }
        }

        #endregion

        /// <summary>
        /// Hides the base Remove with a result that explains the outcome. Null comes back both when
        /// no parameter with this Id is in the list and after a successful removal. A non-empty
        /// list of the structure objects, parameters and wizard parameters that still reference it
        /// means the parameter was kept, so callers test for a list, not for null.
        /// </summary>
        public List<object> Remove(StructureParameter parameter)
        {
            if (this.All(x => x.Id != parameter.Id))
            {
                return null;
            }

            var referencedObjectList = IntLayer.StructureObjects.GetByParameterId(parameter.Id);
            var referencedParameterList = IntLayer.StructureParameters.GetReferenceByParameterId(parameter.Id);
            var referencedWizardList = this.IsReferenceInAnyWizard(parameter.Id);
            
            if (referencedObjectList.Count > 0 || 
                referencedParameterList.Count > 0 || 
                referencedWizardList.Count > 0)
            {
                var @out = new List<object>();
                @out.AddRange(referencedObjectList);
                @out.AddRange(referencedParameterList);
                @out.AddRange(referencedWizardList);
                return @out;
            }

            // Group names are gathered first and the groups deleted afterwards, so
            // GenericNamedGroups is not changed while it is being enumerated. Every group with no
            // members after this step is deleted, including one that was already empty.
            List<string> groupsToDelete = new List<string>();

            foreach (var geNamedGroup in GenericNamedGroups)
            {
                //delete parameter from group
                if (geNamedGroup.Any(x => x.Id == parameter.Id))
                    geNamedGroup.Remove(geNamedGroup.Single(x => x.Id == parameter.Id));

                if (geNamedGroup.Count < 1)
                {
                    groupsToDelete.Add(geNamedGroup.GroupName);
                }
            }

            foreach (var groupName in groupsToDelete)
            {
                GenericNamedGroups.Remove(GenericNamedGroups.SingleOrDefault(x => x.GroupName == groupName));
            }

            // Reached only when no reference of any kind was found.
            base.Remove(parameter);

            return null;
        }

        /// <summary>
        /// Gathers, across all certificates, the wizard parameters returned by
        /// GetWizardTParameterReferenceById for refId; an empty list means no wizard uses it.
        /// </summary>
        private List<WizardParameter> IsReferenceInAnyWizard(int refId)
        {
            var out1 = new List<WizardParameter>();
            foreach (var cert in IntLayer.Certificates)
            {
                foreach (var par in cert.WizardParameters.GetWizardTParameterReferenceById(refId))
                {
                    out1.Add( par.WizardParameter);
                }
            }
            return out1;
        }

        /// <summary>
        /// Builds a translation file under the language pack folder and creates the folder if
        /// needed. Group translations are included only when present. If no parameter yields a
        /// translated element, the method returns true without writing anything, even when groups
        /// had translations. A failing save returns false instead of throwing.
        /// </summary>
        public override bool SaveTranslatedLanguage(Language language)
        {
            var langPackdirPath = AppConfigInstance.XmlAppConfig.BaseStructuresFolder + @"\LanguageSupport\" + language.LanguagePackFolder + "\\";

            //check folder
            var dir = new DirectoryInfo(langPackdirPath);
            if (!dir.Exists) dir.Create();

            var elOut = new XElement("DataBaseParametersTranslatedObjects");

            //Save Header info for translated data
            elOut.Add(new XElement("DataDisplayVersion", ObjectHeaderDataValues.InterLayerVersion));
            elOut.Add(new XElement("TranslateVersion", "1"));

             //save groups
            var groupsToTranslate = TranslateGroups(language);
            if (groupsToTranslate.Elements().Any())
                elOut.Add(groupsToTranslate);

            var el = new XElement("DataBaseParametersTranslated");
            foreach (var parameter in this)
            {
                var translatedElement = parameter.TranslateWithAttributes(language, "DataBaseParameterTranslated");
                if (translatedElement != null)
                    el.Add(translatedElement);
            }
            if (!el.Elements().Any())
                return true;
            elOut.Add(el);
            try
            {
                var fName = langPackdirPath + "\\" + language.LanguageCodeForFiles + "_Parameters.xml";
                elOut.Save(fName);
            }
            catch (Exception ex)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns false when the language folder or file is missing. Otherwise it applies group
        /// translations when a GenericGroups element exists, then each parameter translation by Id,
        /// skipping ids not in this list, and returns true.
        /// </summary>
        public override bool LoadTranslatedLanguage(Language language)
        {
            var langPackdirPath = AppConfigInstance.XmlAppConfig.BaseStructuresFolder + @"\LanguageSupport\" + language.LanguagePackFolder + "\\";
            var dir = new DirectoryInfo(langPackdirPath);
            if (!dir.Exists) return false;
            
            var file = new FileInfo(langPackdirPath + "\\" + language.LanguageCodeForFiles + "_Parameters.xml");
            if (!file.Exists) return false;

            var xElIn = LoadGenericXml(file);

            //load generic groups
            if (!xElIn.Element("GenericGroups").IsObjNullOrEmpty())
                LoadTranlatedGroups(language, xElIn.Element("GenericGroups"));

            foreach (var el in xElIn.Element("DataBaseParametersTranslated").Elements("DataBaseParameterTranslated"))
            {
                var id = Convert.ToInt32(el.Attribute("Id").Value);
                GetById(id)?.LoadTranslatedElement(language, el);
            }
            return true;
        }

        /// <summary>
        /// Applies captions and descriptions from the language database to parameters found by Id,
        /// and to their values only when the parameter's value type is marked translatable. Rows
        /// for ids absent from this list, and values not found by the attribute row Id, are
        /// skipped; the method returns true whenever it does not throw.
        /// </summary>
        public override bool LoadTranslatedLanguageFromDataBase(Language language, string path)
        {
            var bPassMan = AppConfigInstance.DataBaseAppConfig.PasswordManaging ==
                           DataBaseSchemaPasswordManaging.Integrated;
            // Create connection to dataBase
            var sqIxvoTro = ToSqlInterface.ConnectToTheDataBase(path, false,
                bPassMan, SqliteDataBaseType.LanguageTranslationDataBase);

            // Load the General group DataTable
            var dtGenericGroups = sqIxvoTro.GetDataTable(
                "SELECT * FROM GeneralNamedGroups " +
                $"WHERE LangId = {language.Id} AND GroupTypeId = {200}");

            TranslateHeaderAndGroupDataFromSqlLite(language, dtGenericGroups, null, GenericNamedGroups);

            //select data from the table of Parameters
            var dtStructParameters = sqIxvoTro.GetDataTable(
                "SELECT * FROM Parameters " +
                $"WHERE LangId = {language.Id} AND Type = '{EntityType.Parameters}'");

            //load AttributeValues for the attributes
            var dtStructAttributes = sqIxvoTro.GetDataTable(
                "SELECT * FROM AttributeValues " +
                $"WHERE LangId = {language.Id} AND Type = '{EntityType.Parameters}'");


            foreach (DataRow selRow in dtStructParameters.Rows)
            {
                var paraId = Convert.ToInt32(selRow["Id"]);
                var dParameter = this.GetById(paraId);

                // Attribute rows are matched on BaseId here, whereas LoadFromSqLite matches them
                // on ParentId.
                var parAttributes =
                    dtStructAttributes.AsEnumerable().Where(selectedRow =>
                        selectedRow.Field<long>("BaseId") == paraId);

                if (dParameter != null)
                {
                    dParameter.SetTranslatedCaption(language, selRow["Caption"].ToString());
                    dParameter.SetTranslatedDescription(language, selRow["Description"].ToString());
                    //set translated Value caption and Description
                    if (dParameter.ValueDataType.BoolProperties.IsLanguageTranslatable)
                    {
                        foreach (DataRow attRow in parAttributes)
                        {
                            var refId = Convert.ToInt32(attRow["Id"]);
                            var refValue = dParameter.Values.GetById(refId);
                            if (refValue != null)
                            {
                                refValue.SetTranslatedCaption(language, attRow["Caption"].ToString());
                                refValue.SetTranslatedDescription(language,attRow["Description"].ToString());
                            }
                        }
                    }

                }
            }

            return true;
        }
    }
}
