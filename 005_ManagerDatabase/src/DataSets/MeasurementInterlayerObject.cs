/*
 * Wraps a Measurement and its tree-view XML element, and turns that XML into table rows. The
 * public constructors store the measurement and the tree-view data, then call CreateFromXMLData.
 * That method reads Xml and refills RowDataSets with the status, then parameters, results, limits
 * and graph rows. Key-values array parameters go to the top with their child rows. Results are
 * split into results or sub-results depending on whether the measurement definition lists their
 * id. Displayed values are caption/key pairs: a row's Values entry whose key matches supplies the
 * caption, otherwise the key is shown. Any exception while parsing is logged, and rows built up to
 * that point remain.
 */
using Manager.Database.GUIDataHelper;
using Manager.Database.Interfaces;
using Manager.Database.StructureDefinition.Parameters;
using Manager.Util;
using SmartHelpers;
using System;
using System.Linq;
using System.Xml.Linq;
using InterLayer.Measurements.DataSets.Measurement;
using InterLayer.Measurements.DataSets.Parameter;
using static InterLayer.InterLayer;
using InterLayer.Measurements.DataSets.Limits;
using InterLayer.Measurements.DataSets.Result;
using InterLayer.Measurements.DataSets.Graphs;
using InterLayer.Core;
using InterLayer.Common.Statuses;
using InterLayer.Common.CommonSimpleNodes;

namespace Manager.Database.DataSets
{
    /// <summary>
    ///     MeasurementInterlayerObject
    /// </summary>
    /// <seealso cref="Manager.Database.InterlayerObject{InterLayer.Measurements.DataSets.Measurement.Measurement}" />
    public class MeasurementInterlayerObject : InterlayerObject<Measurement>
    {
        #region constructors
        /// <summary>
        ///     Initializes a new instance of the <see cref="MeasurementInterlayerObject" /> class.
        /// </summary>
        private MeasurementInterlayerObject() { }

        /// <summary>
        ///     Initializes a new instance of the <see cref="MeasurementInterlayerObject" /> class.
        /// </summary>
        /// <param name="sourceData">The tree view data.</param>
        public MeasurementInterlayerObject(ITreeViewData sourceData) : this(IntLayer.Measurements.GetById(sourceData.ObjectID), sourceData)
        {
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="MeasurementInterlayerObject" /> class.
        /// </summary>
        /// <param name="measurement">The measurement.</param>
        /// <param name="sourceData">The source data.</param>
        public MeasurementInterlayerObject(Measurement measurement, ITreeViewData sourceData) : this()
        {
            // Both must be set before CreateFromXMLData runs. It reads the XML through
            // TreeVieeDataInfo and the definition's Results.
            BaseInterlayerObjectDefinition = measurement;
            TreeVieeDataInfo = sourceData;
            CreateFromXMLData();
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="MeasurementInterlayerObject" /> class.
        /// </summary>
        /// <param name="xml">The XML.</param>
        private MeasurementInterlayerObject(XElement xml)
        {
            int measurementId = int.Parse(xml.Element(MStructure.MeasurementID.StringValue).Value);
        }
        #endregion

        #region properties
        /// <summary>
        ///     Gets the XML.
        /// </summary>
        /// <exception cref="System.ArgumentNullException">Xml of tvd is null</exception>
        /// <value>
        ///     The XML.
        /// </value>
        public XElement Xml
        {
            get
            {
                // Every XML read in CreateFromXMLData goes through this getter, so a missing
                // element throws inside that method's try and is logged.
                if (TreeVieeDataInfo.Element == null)
                {
                    throw new ArgumentNullException("Xml of tvd is null");
                }
                return TreeVieeDataInfo.Element;
            }
        }
        #endregion

        #region public methods
        /// <summary>
        /// Creates from XML data.
        /// </summary>
        public void CreateFromXMLData()
        {
            ITableRowData rvd = null;
            // The list is created once and cleared on each call, so calling CreateFromXMLData
            // again does not duplicate rows.
            if (RowDataSets == null)
            {
                RowDataSets = new ListTableRowData();
            }

            //header
            RowDataSets.Clear();
            // The comment is copied before the try, so it is set even if parsing fails.
            Comment = TreeVieeDataInfo.Comment;
            try
            {
                if (Xml.Element(MStructure.Status.StringValue) != null)
                {
                    int status;
                    GeneralStatus generalStatus;
                    // A numeric status such as "3" is used directly. An enum name is parsed and
                    // written back into the XML as its integer, so later reads take the numeric
                    // branch.
                    if (int.TryParse(Xml.Element(MStructure.Status.StringValue).Value, out status))
                    {
                        Status = new GeneralStatusWraper(status);
                    }
                    else if (Enum.TryParse(Xml.Element(MStructure.Status.StringValue).Value, out generalStatus))
                    {
                        Status = new GeneralStatusWraper(generalStatus);
                        Xml.Element(MStructure.Status.StringValue).SetValue((int)generalStatus);
                    }
                }

                //parameters
                foreach (XElement parameter in Xml.Descendants(MStructure.MeasurementParameter.StringValue))
                {
                    // int.Parse receives null when the Id attribute is missing. The exception then
                    // ends the whole load, and rows for later elements are not built.
                    rvd = new ParameterTableRowData
                    {
                        Definition = IntLayer.MeasurementParameters.GetById(int.Parse(parameter.Attribute(MStructure.Id.StringValue)?.Value)),
                        CategoryIndex = DataHelper.CategoryIndex.Parameters,
                        BaseObject = this
                    };
                    // A parameter's key is the text of its Value child element, and a missing
                    // child gives null.
                    string name = (string)parameter.Element(MStructure.Value.StringValue);

                    // The key is looked up among the row's Values to find a caption. When nothing
                    // matches, the key itself serves as the caption.
                    SimpleNode parameterValues = rvd.Values?.FirstOrDefault(x => x.KeyStringName.Equals(name));
                    if (parameterValues != null)
                    {
                        rvd.Value = new CaptionObjectPair(parameterValues.Caption, name);
                    }
                    else
                    {
                        rvd.Value = new CaptionObjectPair(name, name);
                    }

                    // Picks the first GenericValue descendant whose type attribute is
                    // KeyValuesArray. The ?? false covers elements without that attribute.
                    XElement arrayAttribute = parameter.Descendants(MStructure.GenericValue.StringValue).FirstOrDefault(e=> e.Attribute(MStructure.GenericValueType.StringValue)?.Value.Equals(GenericValueParameterType.KeyValuesArray.ToString()) ?? false);
                    // Without such an array, the parameter row is simply appended after the rows
                    // already added.
                    if (arrayAttribute.IsObjNullOrEmpty())
                    {
                        RowDataSets.Add(rvd);
                    }
                    else
                    {
                        ListTableRowData arrayDataSets = new ListTableRowData();
                        foreach (XElement value in arrayAttribute.Elements())
                        {
                            // Array entries without an integer id attribute are skipped.
                            if (int.TryParse(value?.Attribute(MStructure.AttributeID.StringValue)?.Value, out var id))
                            {
                                ParameterTableRowData arrayValueRtvd = new ParameterTableRowData
                                {
                                    Definition = IntLayer.MeasurementParameters.GetById(id),
                                    CategoryIndex = DataHelper.CategoryIndex.Parameters,
                                    BaseObject = this,
                                    ParentViewValue = rvd
                                };
                                arrayDataSets.Add(arrayValueRtvd);
                                string subName = value?.Value;
                                SimpleNode arrayValue = arrayValueRtvd.Values?.FirstOrDefault(x => x.KeyStringName.Equals(subName));
                                if (arrayValue != null)
                                {
                                    arrayValueRtvd.Value = new CaptionObjectPair(arrayValue.Caption, subName);
                                }
                                else
                                {
                                    arrayValueRtvd.Value = new CaptionObjectPair(subName, subName);
                                }
                            }
                        }

                        // Inserting at index 0 in reverse order keeps the children in document
                        // order. Children A, B are inserted as B then A, giving A, B, and then the
                        // parent goes on top, giving P, A, B. Each later array parameter's block
                        // lands above the earlier ones.
                        foreach (ITableRowData arrayRow in arrayDataSets.Reverse())
                        {
                            RowDataSets.Insert(0, arrayRow);
                        }
                        RowDataSets.Insert(0,rvd);
                    }
                }

                //results
                foreach (XElement res in Xml.Descendants(MStructure.Result.StringValue))
                {
                    // Ids that the measurement definition lists in Results become Results rows,
                    // and all others become SubResults rows. Both look up the definition by the
                    // same id.
                    if (BaseInterlayerObjectDefinition.Results.Any(x => x.Id.ToString() == res.Attribute(MStructure.Id.StringValue)?.Value))
                    {
                        rvd = new ResultTableRowData
                        {
                            Definition = IntLayer.MeasurementResults.GetById(int.Parse(res.Attribute(MStructure.Id.StringValue)?.Value)),
                            CategoryIndex = DataHelper.CategoryIndex.Results,
                            BaseObject = this
                        };
                    }
                    else
                    {
                        rvd = new ResultTableRowData
                        {
                            Definition = IntLayer.MeasurementResults.GetById(int.Parse(res.Attribute(MStructure.Id.StringValue)?.Value)),
                            CategoryIndex = DataHelper.CategoryIndex.SubResults,
                            BaseObject = this
                        };
                    }

                    // The row is added to the list first, and its value is set afterwards on the
                    // same object.
                    RowDataSets.Add(rvd);
                    string measuredResult = (string)res.Element(MStructure.Value.StringValue);
                    rvd.Value = new CaptionObjectPair(measuredResult, measuredResult);

                    // The status is set only when the Status element parses as a GeneralStatus. A
                    // missing element gives null, and the row's status is left unchanged.
                    if (Enum.TryParse((string)res.Element(MStructure.Status.StringValue), out GeneralStatus status))
                    {
                        rvd.Status = new GeneralStatusWraper(status);
                    }
                }

                //limits
                foreach (XElement limit in Xml.Descendants(MStructure.Limit.StringValue))
                {
                    rvd = new LimitTableRowData
                    {
                        Definition = IntLayer.MeasurementResultLimits.GetById(int.Parse(limit.Attribute(MStructure.Id.StringValue)?.Value)),
                        CategoryIndex = DataHelper.CategoryIndex.Limits,
                        BaseObject = this
                    };
                    RowDataSets.Add(rvd);

                    // A limit's key is the element's full text, unlike parameters, which read
                    // their Value child.
                    string name = (string)limit;
                    SimpleNode measurementResultLimitValue = rvd.Values?.FirstOrDefault(x => x.KeyStringName.Equals(name));
                    if (measurementResultLimitValue != null)
                    {
                        rvd.Value = new CaptionObjectPair(measurementResultLimitValue.Caption, name);
                    }
                    else
                    {
                        rvd.Value = new CaptionObjectPair(name, name);
                    }
                }

                //graphs
                foreach (XElement graph in Xml.Descendants(MStructure.Graph.StringValue))
                {
                    // Graphs take their id from a GraphID child element, not from an Id attribute.
                    rvd = new GraphTableRowData
                    {
                        Definition = IntLayer.MeasurementGraphs.GetById(int.Parse(graph.Element(MStructure.GraphID.StringValue).Value)),
                        CategoryIndex = DataHelper.CategoryIndex.Graphs,
                        BaseObject = this
                    };
                    // The whole graph element is handed to the row as its Xml.
                    RowDataSets.Add(rvd);
                    ((GraphTableRowData)rvd).Xml = graph;
                }
            }
            catch (Exception e_)
            {
                // The error is logged, and rows added before the failure stay in RowDataSets.
                MLogger.WriteError("Error on load xml function data", e_, true);
            }
        }
        #endregion
    }
}
