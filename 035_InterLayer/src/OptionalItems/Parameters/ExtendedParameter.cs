/*
 * Defines extended parameters and the list that holds them, loading them from XML or from a SQLite
 * database and saving them back to an XML file. ExtendedParameter builds one parameter from an XML
 * element or from a parameter row plus its attribute rows. The list drives those factories, places
 * each parameter into its named group or into the ungrouped part, and keeps list and group
 * positions. Group and header data are loaded before the parameters, because each parameter's
 * group code is looked up in GenericNamedGroups. Pointers between parameters read from the
 * database are resolved only after every parameter is in the list.
 */
using InterLayer.BaseClasses;
using InterLayer.BaseClasses.GenericGroups;
using InterLayer.BaseClasses.Regions;
using InterLayer.Common.CommonSimpleNodes;
using InterLayer.Common.UnitsAndPrefixes;
using InterLayer.Core;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml.Linq;
using InterLayer.Common.Errors;
using static InterLayer.InterLayer;
using InterLayer.Wizard.WizardParameters;
using SqlLiteIxvoTro;
using System.Windows.Forms;
using SmartHelpers;

namespace InterLayer.OptionalItems.Parameters
{
    /// <summary>
    /// A building block whose Values and DefaultValues hold SimpleNode items; the constructors only
    /// pass their arguments to the base class.
    /// </summary>
    [Serializable]
    public class ExtendedParameter : BaseBuildingBlock<ExtendedParameter, SimpleNode, SimpleNodes>
    {
        public ExtendedParameter(int id, string name) : base(id, name)
        {
        }

        protected ExtendedParameter(XElement xElement) : base(xElement)
        {
        }

        protected ExtendedParameter(DataRow row, Dictionary<OnInitFinishedParameterEnum, IEnumerable<DataRow>> extraDataHolder = null) : base(row, extraDataHolder)
        {
        }

        public ExtendedParameter(int id, string name, ExtendedParameter parrent) : base(id, name, parrent)
        {
        }

        public XElement ToXml(int possitionIndex, int groupPositionIndex)
        {
            // Writes this parameter under the element name "ExtendedParameter" with its position
            // in the whole list and its position inside its group, -1 when it has none.
            return StoreToXml(this, "ExtendedParameter", possitionIndex, groupPositionIndex, true);
        }

        public static ExtendedParameter FromXmlNode(XElement xElement)
        {
            // Values is set to a new empty SimpleNodes list before LoadNormalAttributesAndPointers
            // reads the element.
            ExtendedParameter extendedParameter = new ExtendedParameter(xElement)
            {
                Values = new SimpleNodes()
            };
            extendedParameter.LoadNormalAttributesAndPointers(xElement);
            return extendedParameter;
        }

        public static ExtendedParameter FromDataRow(DataRow sqlDataRow, IEnumerable<DataRow> attributes)
        {
            ExtendedParameter dbTitleParam = new ExtendedParameter(sqlDataRow);
            // Passed to LoadNormalAttributeFromSqLite; any entries it holds after that call are
            // appended to DefaultValues, while the returned nodes go to Values.
            List<SimpleNode> lstDefaultAtteribute = new List<SimpleNode>();

            //general for all possible children
            dbTitleParam.Values.AddRange(LoadNormalAttributeFromSqLite(dbTitleParam, attributes, lstDefaultAtteribute));

            if (lstDefaultAtteribute != null)
            {
                if (lstDefaultAtteribute.Count > 0)
                {
                    dbTitleParam.DefaultValues.AddRange(lstDefaultAtteribute);
                }
            }

            // The type, prefix and unit columns are read through their string form, so a DBNull
            // value becomes an empty string and Convert.ToInt32 throws a FormatException.
            int type = Convert.ToInt32(sqlDataRow["DataType"].ToString());

            int idxPrefix = Convert.ToInt32(sqlDataRow["DefaultPrefix"].ToString());
            int idUnit = Convert.ToInt32(sqlDataRow["DefaultUnit"].ToString());
            // Unit and prefix ids are combined into one UnitAndPrefix, and the data type id is
            // looked up in the ParameterDataTypes collection.
            dbTitleParam.UnitAndPrefix = UnitAndPrefix.CreateFromSql(idUnit, idxPrefix);
            dbTitleParam.ValueDataType = IntLayer.ParameterDataTypes.GetById(type);

            return dbTitleParam;
        }

    }

    /// <summary>
    /// class for work with extended parameters
    /// </summary>
    [Serializable]
    public class ExtendedParameters : CoreEntities<ExtendedParameter, ExtendedParameters>
    {
        /// <summary>
        /// Name of the element that wraps all ExtendedParameter elements inside the root node
        /// written by ToXml; LoadFromXml expects the element it receives to contain it.
        /// </summary>
        public const string RootName = "ExtendedParameters";

        public override void LoadFromXml(XElement element)
        {
            // Groups are read first because grouped parameters below look up their group in
            // GenericNamedGroups.
            LoadHeaderAndGroupDataFromXml(element); //in base
            Clear();
            // Holds group code, saved position and parameter for every element, so parameters can
            // be added afterwards group by group and by position rather than in document order.
            List<Tuple<string, int, ExtendedParameter>> idxedObjects = new List<Tuple<string, int, ExtendedParameter>>();
            foreach (var paramElement in element.Element(RootName).Elements("ExtendedParameter"))
            {
                var param = ExtendedParameter.FromXmlNode(paramElement);
                //complex new mode 0-saved to group, and 1-not in any group
                if (param.groupGuIdCode != null)
                {
                    //these are parameters that are always in groups
                    int pIndex = -1;
                    // A grouped parameter keeps its position on the pIndex attribute of its
                    // GroupGuId child; a missing element or attribute leaves -1, which sorts
                    // before any saved position.
                    if (!paramElement.Element("GroupGuId").IsObjNullOrEmpty())
                    {
                        if (!paramElement.Element("GroupGuId").Attribute("pIndex").IsObjNullOrEmpty())
                        {
                            pIndex = Convert.ToInt32(paramElement.Element("GroupGuId").Attribute("pIndex").Value);
                        }
                    }

                    idxedObjects.Add(new Tuple<string, int, ExtendedParameter>(param.groupGuIdCode, pIndex, param));
                    param.GenericGroup = GenericNamedGroups.SingleOrDefault(x =>
                        string.CompareOrdinal(x.GroupGuId, param.groupGuIdCode) == 0);
                }
                else
                {
                    //this are always the common old elements.
                    int pIndex = -1;
                    // An ungrouped parameter keeps its position on its own pIndex attribute.
                    if (!paramElement.Attribute("pIndex").IsObjNullOrEmpty())
                    {
                        pIndex = Convert.ToInt32(paramElement.Attribute("pIndex").Value);
                    }

                    idxedObjects.Add(new Tuple<string, int, ExtendedParameter>(null, pIndex, param));
                }
            }

            //first parameters for groups
            foreach (var filteredGroup in GenericNamedGroups)
            {
                // Each group's parameters are added in pIndex order, group by group; a parameter
                // with a non-empty group code that matches no loaded group is added by neither
                // loop.
                foreach (var idx in idxedObjects.Where(x => x.Item1 == filteredGroup.GroupGuId).OrderBy(x => x.Item2))
                {
                    Add(idx.Item3, filteredGroup, -1);
                }
            }

            //then parameters out of any group
            foreach (var idx in idxedObjects.Where(x => string.IsNullOrEmpty(x.Item1)).OrderBy(x => x.Item2))
            {
                // Ungrouped parameters come after all grouped ones; saved pIndex values 2, 0 and 1
                // are added in the order 0, 1, 2.
                Add(idx.Item3);
            }
        }

        /// <summary>
        /// Create the xml element for extended parameters
        /// </summary>
        /// <returns></returns>
        public override XElement ToXml()
        {
            XElement rootElement = CreateBaseXmlNode(ObjectHeaderDataValues, "ExtendedParametersObjects");
            XElement parametersElement = new XElement(RootName);
            // Parameters are written in Id order, but each element carries its position from
            // IndexOf and, for grouped ones, its position inside the group.
            foreach (ExtendedParameter parameter in this.OrderBy(x => x.Id))
            {
                if (string.IsNullOrEmpty(parameter.groupGuIdCode))
                {
                    parametersElement.Add(parameter.ToXml(IndexOf(parameter), -1));
                }
                else
                {
                    // Single throws when the group code matches no group or more than one, so
                    // every grouped parameter's group must be in GenericNamedGroups before saving.
                    GenericNamedGroup<ExtendedParameter> genericNamedGroup =
                        GenericNamedGroups.Single(x => x.GroupGuId == parameter.groupGuIdCode);
                    parametersElement.Add(parameter.ToXml(IndexOf(parameter), genericNamedGroup.IndexOf(parameter)));
                }
            }

            rootElement.Add(parametersElement);
            return rootElement;
        }

        public override void LoadFromSqLite(string path)
        {
            List<Tuple<long, int>> pointers2Occurrency = new List<Tuple<long, int>>();
            // The connection asks for a password only when the configured password management is
            // Integrated.
            bool isPasswordNeeded =
                AppConfigInstance.DataBaseAppConfig.PasswordManaging ==
                AppConfiguration.DataBaseAppConfig.DataBaseSchemaPasswordManaging.Integrated;
            SqlLiteIxvoTro.SqlLiteIxvoTro linkToDataBaseFile =
                ToSqlInterface.ConnectToTheDataBase(path, false, isPasswordNeeded, SqliteDataBaseType.GeneralDataBase);
            // Group rows, parameters and attribute values are each selected by a fixed numeric id
            // and header rows by the ExtendedParameters entity type; groups and header are loaded
            // before any parameter.
            var genericGroupsDataTable = linkToDataBaseFile.GetDataTable(
                $"SELECT * FROM {"GeneralNamedGroups"} WHERE GroupTypeId = {2200}");
            var headerDataTable = linkToDataBaseFile.GetDataTable(
                $"SELECT * FROM {"HeaderDatas"} WHERE HeaderType = '{EntityType.ExtendedParameters}'");
            LoadHeaderAndGroupDataFromSqLite(genericGroupsDataTable, headerDataTable);
            var parameterDataTable = linkToDataBaseFile.GetDataTable($"SELECT * FROM {"Parameters"} WHERE ParameterFamily = {2201}");
            var attributesDataTable = linkToDataBaseFile.GetDataTable($"SELECT * FROM {"AttributeValues"} WHERE FamilyId = {2202}");
            foreach (DataRow parameterRow in parameterDataTable.Rows)
            {
                long parameterId = Convert.ToInt64(parameterRow["Id"]);
                // Attribute rows belong to the parameter whose Id equals their ParentId;
                // Field<long> throws on a null ParentId, so every attribute row needs one.
                var childParametersRows = attributesDataTable.AsEnumerable().Where(selectedRow =>
                    selectedRow.Field<long>("ParentId") ==
                    parameterId);
                var dbParam = ExtendedParameter.FromDataRow(parameterRow, childParametersRows);

                // An empty pointer column means no pointer; otherwise the pair of this parameter's
                // id and the target id is kept until all parameters exist.
                if (!string.IsNullOrEmpty(parameterRow["ParameterPointerToParameter"].ToString()))
                {
                    int pointerInt = Convert.ToInt32(parameterRow["ParameterPointerToParameter"].ToString());
                    pointers2Occurrency.Add(new Tuple<long, int>(parameterId, pointerInt));
                }

                // The group is matched by ordinal comparison of the group code; when none matches,
                // SingleOrDefault yields null and that null is passed to Add.
                if (!string.IsNullOrEmpty(dbParam.groupGuIdCode))
                {
                    dbParam.GenericGroup = GenericNamedGroups.SingleOrDefault(x =>
                        string.CompareOrdinal(x.GroupGuId, dbParam.groupGuIdCode) == 0);
                    Add(dbParam, dbParam.GenericGroup, -1);
                } else Add(dbParam);
            }

            // Pointers are set in a second pass because a target may appear later in the table
            // than the parameter pointing to it; the long id is cast to int for GetById.
            foreach (var pNodeOccurrency in pointers2Occurrency)
            {
                GetById((int)pNodeOccurrency.Item1).ParameterPointer = this.GetById(pNodeOccurrency.Item2);
            }
        }

        public override SavableErrors SaveList()
        {
            // The list is written to the configured XML path only when IsSavable(true) reports no
            // errors; the errors are returned in both cases.
            SavableErrors resultErrors = IsSavable(true);
            if (resultErrors.Count == 0)
                ToXml().Save(AppConfigInstance.XmlAppConfig.Measurements.XMLExtendedParametersFilePath);
            return resultErrors;
        }
    }
}
