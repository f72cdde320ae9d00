/*
 * Holds one certificate's wizard parameters and moves them between XML, a SQLite database, an XML
 * save file and a tree view. Both loaders read header and named-group data first, so that each
 * parameter can then be attached to its group by matching group guid codes. The SQLite loader
 * works in two passes: it creates every parameter first and links pointers only afterwards. XML
 * output records each parameter's position in the collection and in its group, and the XML loader
 * sorts by those recorded positions when it reads them back. Search methods find parameters whose
 * base pointer, attribute pointer or value children reference a given structure parameter id. A
 * comparer that puts exception-parameter names first and a formatting extension are also defined
 * here.
 */
using InterLayer.BaseClasses;
using InterLayer.BaseClasses.Regions;
using InterLayer.Certificates;
using InterLayer.Common;
using InterLayer.Common.CommonSimpleNodes;
using InterLayer.Common.Errors;
using InterLayer.Common.HeaderData;
using InterLayer.Core;
using InterLayer.DBParameters;
using InterLayer.DBParameters.DataSets.StructureParameters;
using InterLayer.TrIndexes;
using SmartHelpers;
using SqlLiteIxvoTro;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Xml.Linq;
using InterLayer.BaseClasses.GenericGroups;
using DataRow = System.Data.DataRow;

namespace InterLayer.Wizard.WizardParameters
{
    class SortValuesByAttributes : IComparer<SimpleNode>
    {
        /// <summary>
        /// Compares two nodes. Nodes whose name starts with an exception parameter come first,
        /// otherwise the nodes are ordered by Id.
        /// This is for sorting all members in the form.
        /// </summary>
        /// <param name="x">First node to be compared.</param>
        /// <param name="y">Second node to be compared.</param>
        /// <returns>Returns the comparison.</returns>
        public int Compare(SimpleNode x, SimpleNode y)
        {
            if (x.Name.StartsWithExceptionParameter() && !y.Name.StartsWithExceptionParameter())
            {
                return -1;
            }

            if (!x.Name.StartsWithExceptionParameter() && y.Name.StartsWithExceptionParameter())
            {
                return 1;
            }

            // Reached when both names start with an exception parameter or neither does; for
            // example, Ids 3 and 7 give -1.
            return x.Id.CompareTo(y.Id);
        }
    }

    public static class WizardParameterExtends
    {
        public static string ToCombinedIdAndName(this WizardParameter paramIn)
        {
            // For Id 12 and Name "Speed" this gives "12.Speed".
            return $"{paramIn.Id}.{paramIn.Name}";
        }
    }

    public class WizardParameters : CoreEntities<WizardParameter, WizardParameters>
    {

        #region Constructors
        public WizardParameters()
        {
            // Any call throws, so every usable instance must come from the Certificate
            // constructor.
            throw new Exception("Only for /Generics empty constructor!/");
        }

        public WizardParameters(Certificate certificate)
        {
            // The certificate's Id filters every SQLite query, its FileName names the save file,
            // and the certificate is passed to each parameter created while loading.
            Certificate = certificate;
        }
        #endregion

        #region Properties
        public Certificate Certificate { get; private set; }
        #endregion


        #region Methods - CoreEntities Implements
        public override void LoadFromXml(XElement element)
        {
            // Header and group data must be loaded first, because ItterateFromXmlChilds matches
            // parameters against GenericNamedGroups.
            LoadHeaderAndGroupDataFromXml(element);
            ItterateFromXmlChilds(element, this);
        }

        private void ItterateFromXmlChilds(XElement xNode,
            List<WizardParameter> objIn)
        {
            if (xNode.Element("WizardParametersHeaderData") != null)
            {
                // If several HeaderData elements exist, each overwrites the previous one, so the
                // last one wins.
                foreach (XElement element in xNode.Element("WizardParametersHeaderData").Elements("HeaderData"))
                {
                    ObjectHeaderDataValues = ObjectHeaderData.FromXml(element);
                }
            }
            else
            {
                ObjectHeaderDataValues = new ObjectHeaderData();
            }

            // Each tuple holds the group guid code (null when ungrouped), the saved position read
            // from pIndex (-1 when absent), and the parameter.
            List<Tuple<string, int, WizardParameter>> baseParametersParentList = new List<Tuple<string, int, WizardParameter>>();

            if (xNode.Element("WizardParameters") != null)
            {
                foreach (XElement node in xNode.Element("WizardParameters").Elements("WizardParameter"))
                {
                    WizardParameter parameter = WizardParameter.FromXml(node, Certificate);

                    if (!string.IsNullOrEmpty(parameter.groupGuIdCode))
                    {
                        int index = -1;
                        // A grouped parameter takes its position from the pIndex attribute of its
                        // GroupGuId child, while an ungrouped one reads pIndex from its own
                        // element.
                        if (!node.Element("GroupGuId").IsObjNullOrEmpty() &&
                            !node.Element("GroupGuId").Attribute("pIndex").IsObjNullOrEmpty())
                        {
                            index = Convert.ToInt32(node.Element("GroupGuId").Attribute("pIndex").Value);
                        }

                        baseParametersParentList.Add(new Tuple<string, int, WizardParameter>(parameter.groupGuIdCode, index, parameter));
                    }
                    else
                    {
                        int index = -1;
                        if (!node.Attribute("pIndex").IsObjNullOrEmpty())
                        {
                            index = Convert.ToInt32(node.Attribute("pIndex").Value);
                        }

                        baseParametersParentList.Add(new Tuple<string, int, WizardParameter>(null, index, parameter));
                    }
                }

                // Grouped parameters are added group by group in group order, each group sorted by
                // saved position. OrderBy is stable, so equal positions such as -1 keep file
                // order. A parameter whose group code matches no loaded group is added by neither
                // this loop nor the next one.
                foreach (GenericNamedGroup<WizardParameter> group in GenericNamedGroups)
                {
                    foreach (var x in baseParametersParentList.Where(x => x.Item1 == group.GroupGuId).OrderBy(x => x.Item2))
                    {
                        Add(x.Item3, group, -1);
                    }
                }

                // Ungrouped parameters are added after all grouped ones, so the collection order
                // is grouped first, then ungrouped.
                foreach (var x in baseParametersParentList.Where(x => string.IsNullOrEmpty(x.Item1)).OrderBy(x => x.Item2))
                {
                    Add(x.Item3);
                }
            }
        }

        public override void LoadFromSqLite(string path)
        {
            bool integratedSecurity = InterLayer.AppConfigInstance.DataBaseAppConfig.PasswordManaging == AppConfiguration.DataBaseAppConfig.DataBaseSchemaPasswordManaging.Integrated;
            SqlLiteIxvoTro.SqlLiteIxvoTro sqlLiteConnect = ToSqlInterface.ConnectToTheDataBase(path, false, integratedSecurity, SqliteDataBaseType.GeneralDataBase);

            // Header and named-group rows come from ReportCertificateNamedGroups and are passed to
            // the shared loader before any parameter is built.
            var headerTable = sqlLiteConnect.GetDataTable($"SELECT * FROM {"ReportCertificateNamedGroups"} "
                                                          + $"WHERE CertificateId = {Certificate.Id}");
            LoadHeaderAndGroupDataFromSqLite(headerTable, null);

            var tableMain = sqlLiteConnect.GetDataTable($"SELECT * FROM {"ReportCertificateParameters"} "
                                                      + $"WHERE CertificateId={Certificate.Id}");
            var tableValues = sqlLiteConnect.GetDataTable($"SELECT * FROM {"ReportCertificateParametersValues"} "
                                                        + $"WHERE CertificateId={Certificate.Id}");
            var tablePointers = sqlLiteConnect.GetDataTable($"SELECT * FROM {"ReportCertificatePointers"} "
                                                          + $"WHERE CertificateId={Certificate.Id}");
            // First pass: each parameter row is turned into a WizardParameter together with its
            // value rows, which are matched on ParameterId, and is added to the collection.
            foreach (DataRow dbRowSource in tableMain.Rows)
            {
                long parameterId = Convert.ToInt64(dbRowSource["Id"]);
                var selectedValues =
                    tableValues.AsEnumerable().Where(selectedRow => selectedRow.Field<long>("ParameterId") == parameterId);
                var dbParam = WizardParameter.FromDataRow(dbRowSource, selectedValues, Certificate);

                if (!string.IsNullOrEmpty(dbParam.groupGuIdCode))
                {
                    // SingleOrDefault yields null when no group has this guid and throws when more
                    // than one does; Add is then called with whatever group was found.
                    dbParam.GenericGroup = GenericNamedGroups.SingleOrDefault(x => string.CompareOrdinal(x.GroupGuId, dbParam.groupGuIdCode) == 0);
                    Add(dbParam, dbParam.GenericGroup, -1);
                }
                else
                {
                    Add(dbParam);
                }
            }
            // Second pass: pointers are connected only after every parameter exists, and the whole
            // collection is passed in so that ConnectDataFromDataRows can resolve other parameters
            // through it.
            foreach (DataRow dbRowSource in tableMain.Rows)
            {
                int parameterId = Convert.ToInt32(dbRowSource["Id"]);
                
                var selectedPointers =
                    tablePointers.AsEnumerable().Where(selectedRow => selectedRow.Field<int>("ParameterId") == parameterId);

                // Only parameters that have at least one pointer row are looked up and connected.
                if (selectedPointers.Any())
                {
                    GetById(parameterId).ConnectDataFromDataRows(selectedPointers, this);
                }
            }
        }

        public override XElement ToXml()
        {
            // The root element is named WizardObjects, the same root that
            // GenerateEmptyCertificateFile writes.
            XElement baseNode = CreateBaseXmlNode(ObjectHeaderDataValues, "WizardObjects");

            XElement parameterNode = new XElement("WizardParameters");
            // Parameters are written in Id order. Each one receives its collection position and
            // its group position (-1 when ungrouped); the XML loader later sorts by the pIndex
            // values it reads back.
            foreach (WizardParameter node in this.OrderBy(x => x.Id))
            {
                if (!string.IsNullOrEmpty(node.groupGuIdCode))
                {
                    // Single throws if no group, or more than one group, has the parameter's guid
                    // code.
                    var group = GenericNamedGroups.Single(x => x.GroupGuId == node.groupGuIdCode);

                    parameterNode.Add(node.ToXml(IndexOf(node), group.IndexOf(node)));
                }
                else
                {
                    parameterNode.Add(node.ToXml(IndexOf(node), -1));
                }

            }
            baseNode.Add(parameterNode);

            return baseNode;
        }

        public override CTreeNode ToTreeViewStructure(SimpleRegions regions = null, Font baseFont = null)
        {
            // The root's Tag is a new parameter with Id -1 named WizardParameters; it is not added
            // to the collection.
            WizardParameter param = new WizardParameter(-1, "WizardParameters", Certificate);
            CTreeNode node = new CTreeNode(param.Name) { Tag = param };
            CreateGroupParameterTreeView(node, baseFont);
            return node;
        }

        private void CreateGroupParameterTreeView(CTreeNode parentNode, Font basefont = null)
        {
            // Starts with every parameter and removes each one that appears in a group, so the
            // remainder is shown at root level after all group nodes.
            List<WizardParameter> nonGroupedParameters = new List<WizardParameter>();
            nonGroupedParameters.AddRange(this);
            int groupCounter = 0;
            foreach (GenericNamedGroup<WizardParameter> group in GenericNamedGroups)
            {
                CTreeNode groupNode = group.ToTreeViewStructure("WizardParametersGroups");

                foreach (WizardParameter parameter in group)
                {
                    groupNode.Nodes.Add(parameter.ToTreeViewNodes(new TreeViewNodesSettings
                    {
                        BaseFont = basefont,
                        Coloring = true
                    }));
                    nonGroupedParameters.Remove(parameter);
                }

                parentNode.Nodes.Add(groupNode);
                groupCounter++;
            }

            foreach (WizardParameter nonGroupedParameter in nonGroupedParameters)
            {
                parentNode.Nodes.Add(nonGroupedParameter.ToTreeViewNodes(new TreeViewNodesSettings
                {
                    BaseFont = basefont,
                    Coloring = true
                }));
            }
        }

        /// <summary>
        /// Saves the list entries to the XML file of the certificate.
        /// </summary>
        /// <returns>A list of errors if saving fails. Otherwise, an empty list.</returns>
        public override SavableErrors SaveList()
        {
            // The list is new and empty, so the branch always runs and an empty list is returned;
            // exceptions thrown by Save reach the caller instead.
            SavableErrors errors = new SavableErrors();
            if (errors.Count == 0)
            {
                XElement root = this.ToXml();
                // A folder "Certs" and FileName "A1" give "Certs\A1.xml".
                string filePath = string.Format("{0}\\{1}.xml",
                    InterLayer.AppConfigInstance.XmlAppConfig.Certificates.XMLCertificatesFolderPath, Certificate.FileName);
                root.Save(filePath);
            }
            return errors;

        }
        

        #endregion

        #region Methods - Wizard Parameter Reference Searching

        /// <summary>
        /// Function that locates all wizard parameters that contain a base parameter
        /// that references a given parameter ID.The ID is for the parameters
        /// located in the structure parameters file.
        /// </summary>
        /// <param name="id">The ID for StructureParameter.</param>
        /// <returns>A List of wizard parameters.</returns>
        public List<WizardParameter> GetWizardParameterReferenceById(int id)
        {
            // A parameter matches when any value's child is either a StructureParameter with this
            // Id or an attribute reference whose DbParameterRef has this Id.
            return this.Where(x => x.Values.Count > 0 && x.Values.Any(
                                       y => ((y.DataParameterChild is StructureParameter) &&
                                             (y.DataParameterChild as StructureParameter).Id == id) ||
                                            ((y.DataParameterChild is SimpleWizardAttributeReference) &&
                                             (y.DataParameterChild as SimpleWizardAttributeReference).DbParameterRef.Id ==
                                             id)))
                .ToList();
        }

        public ReferenceWizardDataList GetWizardTParameterReferenceById(int id)
        {
            ReferenceWizardDataList returnData = new ReferenceWizardDataList();

            // Direct base-pointer references produce one entry per parameter, with neither a value
            // id nor an attribute id.
            var tar1 = this.Where(x => x.DataBaseParameterPointer != null &&
                                       x.DataBaseParameterPointer.Id == id);
            foreach (var referee in tar1)
            {
                ReferenceWizardData newItem = new ReferenceWizardData(referee,
                    referee.DataBaseParameterPointer, null, null);
                returnData.Add(newItem);
            }

            // Attribute-pointer references produce one entry for each attribute in
            // AttributeReferenceDataBase, each carrying that attribute's id and the referenced
            // parameter.
            var tar2 = this.Where(x => x.DataParameterAttributePointer != null 
                                       && x.DataParameterAttributePointer.DbParameterRef.Id == id );
            foreach (var referee in tar2)
            {
                foreach (var selected in referee.DataParameterAttributePointer.AttributeReferenceDataBase)
                {
                    ReferenceWizardData newItem = new ReferenceWizardData(referee, referee.DataParameterAttributePointer.DbParameterRef, null,
                        selected.AttributeId);
                    returnData.Add(newItem);
                }
            }

            var tar3 = this.Where(x => x.Values.Count > 0 && x.Values.Any(
                                           y => ((y.DataParameterChild is StructureParameter) &&
                                                 (y.DataParameterChild as StructureParameter).Id == id) ||
                                                ((y.DataParameterChild is SimpleWizardAttributeReference) &&
                                                 (y.DataParameterChild as SimpleWizardAttributeReference).DbParameterRef.Id ==
                                                 id)));

            // Values are filtered by id, so a matching parameter contributes only its structure
            // and attribute children that reference id. AddSmart is used here, unlike
            // the plain Add calls above.
            foreach (var referee in tar3)
            {
                foreach (var value in referee.Values.Where(y => ((y.DataParameterChild is StructureParameter) &&
                                                                 (y.DataParameterChild as StructureParameter).Id == id) ||
                                                                ((y.DataParameterChild is SimpleWizardAttributeReference) &&
                                                                 (y.DataParameterChild as SimpleWizardAttributeReference).DbParameterRef.Id == id)))
                {
                    if(value.DataParameterChild is StructureParameter)
                    {
                        returnData.AddSmart(new ReferenceWizardData(referee,value.DataParameterChild as StructureParameter, value.Id, null));
                    }
                    else if (value.DataParameterChild is SimpleWizardAttributeReference)
                    {
                        returnData.AddSmart(new ReferenceWizardData(referee, (value.DataParameterChild as SimpleWizardAttributeReference).DbParameterRef, value.Id,
                            (value.DataParameterChild as SimpleWizardAttributeReference).AttributeReferenceDataBase.AttributeId));    
                    }
                }
            }

            return returnData;
        }


        /// <summary>
        /// Function that locates all wizard parameters that contain a base parameter attribute
        /// that references a given parameter ID. The ID is for the parameters
        /// located in the structure parameters file.
        /// </summary>
        /// <param name="id">The ID for StructureParameter.</param>
        /// <returns>A List of wizard parameters.</returns>
        public List<WizardParameter> GetAttributeParameterReferenceById(int id)
        {
            // Unlike GetWizardParameterReferenceById, only StructureParameter children count here;
            // attribute references are ignored.
            return this.Where(x => x.Values.Count > 0 && x.Values.Any(
                                       y => (y.DataParameterChild is  StructureParameter) &&
                                             (y.DataParameterChild as StructureParameter).Id == id))
                .ToList();
        }


        public List<Tuple<string, WizardParameter>> GetTListAttributeParameterReferenceById(int id)
        {
            List<Tuple<string, WizardParameter>> returnData = new List<Tuple<string, WizardParameter>>();
            var tar3 = this.Where(x => x.Values.Count > 0 && x.Values.Any(
                                           y => (y.DataParameterChild is StructureParameter) &&
                                                 (y.DataParameterChild as StructureParameter).Id == id));
            foreach (var t in tar3)
            {
                // One tuple is produced for each matching value, so a parameter with two matching
                // values appears twice, each time paired with that value's Name.
                foreach (var value in t.Values.Where(y => (y.DataParameterChild is StructureParameter) &&
                                            (y.DataParameterChild as StructureParameter).Id == id))
                {
                    returnData.Add(new Tuple<string, WizardParameter>(value.Name, t));
                }

            }

            return returnData;
        }

        /// <summary>
        /// Function that locates all wizard parameters that contain a base parameter.
        /// The parameter will be the same as ID passed in.
        /// </summary>
        /// <param name="id">The ID for StructureParameter.</param>
        /// <returns>A List of wizard parameters.</returns>
        public List<WizardParameter> GetByBaseParameterReferenceId(int id)
        {
            // Parameters without a base pointer are skipped rather than compared.
            return this.Where(x => x.DataBaseParameterPointer != null &&
                                   x.DataBaseParameterPointer.Id == id).ToList();
        }

        /// <summary>
        /// Function that locates all wizard parameters that contain a base parameter.
        /// The parameter will one of the ID passed in the list.
        /// </summary>
        /// <param name="ids">The ID for StructureParameter.</param>
        /// <returns>A List of wizard parameters.</returns>
        public List<WizardParameter> GetByBaseParameterReferenceIds(List<int> ids)
        {
            List<WizardParameter> returnData = new List<WizardParameter>();

            // Results are concatenated in the order of ids, so a repeated id yields repeated
            // entries and an empty list yields an empty result.
            foreach (int id in ids)
            {
                returnData.AddRange(GetByBaseParameterReferenceId(id));
            }

            return returnData;
        }

        #endregion

        #region Methods - Static for Generating Empty save files.
        public static void GenerateEmptyCertificateFile(string fileName)
        {
            // Loading this file through LoadFromXml gives empty header data and no parameters,
            // because neither WizardParametersHeaderData nor WizardParameters is present.
            XElement root = new XElement("WizardObjects");
            root.Save(fileName);
        }
        #endregion
    }
}
