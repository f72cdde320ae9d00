/*
 * Models a graph as an ordered list of streams plus a value data type, and a collection of such
 * graphs that loads from XML or a SQLite database, saves to XML and builds tree nodes for display.
 * On load, streams are not built but looked up by id in IntLayer.MeasurementGraphStreams, so those
 * streams must be loaded before any graph. Stream order is carried by a pIndex or PossitionIndex
 * value and restored by sorting on load. Saving first runs IsSavable, which checks every stream
 * and the data type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Xml.Linq;
using System.Windows.Forms;
using InterLayer.Common;
using InterLayer.BaseClasses;
using InterLayer.Core;
using System.Data.SqlClient;
using System.Data.Common;
using SqlLiteIxvoTro;
using System.Drawing;
using InterLayer.Common.Errors;
using static InterLayer.InterLayer;
using InterLayer.BaseClasses.GenericGroups;
using InterLayer.BaseClasses.Regions;
using SmartHelpers;

namespace InterLayer.Measurements.DataSets.Graphs
{
    [Serializable]
    public class MeasurementGraph : CoreEntity<MeasurementGraph>, IGlobalParameterDataTypes, ISpecialShalowCopies<MeasurementGraph>
    {
        /// <summary>
        /// Data type of the graph's values; IsSavable requires it to be set and flagged as a stream
        /// data type.
        /// </summary>
        public GlobalParameterDataType ValueDataType { get; set; }
        private const string baseElement = "MeasurementGraph";

        /// <summary>
        /// Every constructor calls InitGraph, so GraphStreams is never null right after
        /// construction.
        /// </summary>
        public MeasurementGraph(int id, string name) : base(id, name)
        {
            InitGraph();
        }

        public MeasurementGraph(int id, string name, MeasurementGraph parrent) : base(id, name, parrent)
        {
            InitGraph();
        }

        public MeasurementGraph(XElement xElement) : base(xElement)
        {
            InitGraph();
        }

        public MeasurementGraph(DataRow row) : base(row)
        {
            InitGraph();
        }

        /// <summary>
        /// Replaces GraphStreams with an empty list, so calling it on a filled graph drops all its
        /// streams.
        /// </summary>
        public void InitGraph()
        {
            GraphStreams = new List<MeasurementGraphStream>();
        }

        public List<MeasurementGraphStream> GraphStreams { get; set; }

        /// <summary>
        /// Child stream nodes get fresh settings with coloring on and no prefix, whatever settings
        /// were passed in.
        /// </summary>
        public override CTreeNode ToTreeViewNodes(TreeViewNodesSettings treeNodeSettings, int? possitionIndex = null)
        {
            CTreeNode rootGraphNode = new CTreeNode((treeNodeSettings.TextPrependix ?? string.Empty) + ToTreeViewName(possitionIndex))
            {
                Name = TreeViewName,
                Tag = this
            };
            if (treeNodeSettings.Coloring)
            {
                rootGraphNode.ForeColor = Color.Brown;
            }

            foreach (MeasurementGraphStream stream in GraphStreams)
            {
                rootGraphNode.Nodes.Add(stream.ToTreeViewNodes(new TreeViewNodesSettings() { Coloring = true }, null));
            }
            return rootGraphNode;
        }


        /// <summary>
        /// The graph's list position comes from the required pIndex attribute and is returned
        /// through possition so the caller can restore order.
        /// </summary>
        public static MeasurementGraph FromXml(XElement xElement, out int possition)
        {
            possition = Convert.ToInt32(xElement.Attribute("pIndex").Value);
            MeasurementGraph MeasurementGraph = new MeasurementGraph(xElement);

            // A missing or empty ValueDataType element falls back to the data type with id 11.
            if (xElement.Element("ValueDataType").IsObjNullOrEmpty() == false)
            {
                int valueDataTypeId = Convert.ToInt32(xElement.Element("ValueDataType").Value);
                MeasurementGraph.ValueDataType = IntLayer.ParameterDataTypes.GetById(valueDataTypeId);
            }
            else
            {
                MeasurementGraph.ValueDataType = IntLayer.ParameterDataTypes.GetById(11);
            }


            // Stream elements may appear in any order, so each resolved stream is kept with its
            // pIndex and the list is sorted before filling GraphStreams; the streams are the
            // shared instances from the global list.
            var list = new List<Tuple<int, MeasurementGraphStream>>();
            foreach (XElement streamElement in xElement.Element("Streams").Elements("Stream"))
            {
                int pIndex = Convert.ToInt32(streamElement.Attribute("pIndex").Value);
                int streamId = Convert.ToInt32(streamElement.Attribute("Id").Value);
                MeasurementGraphStream newStream = IntLayer.MeasurementGraphStreams.GetById(streamId);
                list.Add(new Tuple<int, MeasurementGraphStream>(pIndex, newStream));
            }
            foreach (var item in list.OrderBy(x => x.Item1))
            {
                MeasurementGraph.GraphStreams.Add(item.Item2);
            }

            return MeasurementGraph;
        }
        /// <summary>
        /// Streams are written sorted by Id, but each records its list position as pIndex, so
        /// FromXml rebuilds the original order; e.g. GraphStreams [Id 9, Id 4] is written as Id 4
        /// pIndex 1 then Id 9 pIndex 0, and read back as [9, 4]. ValueDataType.Id is read directly,
        /// so the type must be set.
        /// </summary>
        public XElement ToXml(int possitionIndex)
        {
            XElement element = ToXmlBase(baseElement, possitionIndex, -1, false);
            element.Add(new XElement("ValueDataType", ValueDataType.Id));
            XElement graphs = new XElement("Streams");
            element.Add(graphs);
            foreach (MeasurementGraphStream stream in GraphStreams.OrderBy(x => x.Id))
            {
                XElement streamElement = new XElement("Stream");
                streamElement.Add(new XAttribute("Id", stream.Id));
                streamElement.Add(new XAttribute("pIndex", GraphStreams.IndexOf(stream)));
                graphs.Add(streamElement);
            }

            return element;
        }

        /// <summary>
        /// Streams are added in ascending PossitionIndex order; unlike the XML path, the
        /// ValueDataType column has no fallback.
        /// </summary>
        public static MeasurementGraph FromDataRow(DataRow sqlDataRow, IEnumerable<DataRow> axisDataRows)
        {
            MeasurementGraph newGraph = new MeasurementGraph(sqlDataRow)
            {
                ValueDataType = IntLayer.ParameterDataTypes.GetById(Convert.ToInt32(sqlDataRow["ValueDataType"].ToString()))
            };

            foreach (DataRow myRow in axisDataRows.OrderBy(x => Convert.ToInt32(x["PossitionIndex"])))
            {
                int streamId = Convert.ToInt32(myRow["StreamId"].ToString());
                MeasurementGraphStream stream = IntLayer.MeasurementGraphStreams.GetById(streamId);  //parameters adding to the graph, not vice versa in this case
                newGraph.GraphStreams.Add(stream);
            }
            return newGraph;
        }

        /// <summary>
        /// Collects every stream's errors first, then adds one error when ValueDataType is missing
        /// or a different one when it is set but not a stream data type; an empty result means the
        /// graph may be saved.
        /// </summary>
        public override SavableErrors IsSavable()
        {
            SavableErrors errors = new SavableErrors();

            foreach (MeasurementGraphStream stream in GraphStreams)
            {
                errors.AddRange(stream.IsSavable());
            }
            if(ValueDataType == null)
            {
                errors.Add(new ClasicSavableError(nameof(MeasurementGraphStream), "CoreEntity<MeasurementGraphStream>", Id, -1, SavableErrorEnum.MissingOrNull, "ValueDataType NULL"));
            }
            else if(!ValueDataType.BoolProperties.IsStreamDataType)
            {
                errors.Add(new ClasicSavableError(nameof(MeasurementGraphStream), "CoreEntity<MeasurementGraphStream>", Id, -1, SavableErrorEnum.WrongValue, "ValueDataType " + ValueDataType.Name + " is not StreamDataType"));
            }
            return errors;
        }

        public GlobalParameterDataType GetValueDataType()
        {
            return ValueDataType;
        }

        /// <summary>
        /// MemberwiseClone leaves all other fields shared with this graph, ValueDataType included;
        /// only the stream list is rebuilt from each stream's own SpecialShalowCopy, so changing
        /// the copy's list leaves the original untouched.
        /// </summary>
        public MeasurementGraph SpecialShalowCopy()
        {
            MeasurementGraph shalowCopy = (MeasurementGraph)MemberwiseClone();
            shalowCopy.GraphStreams = new List<MeasurementGraphStream>(); // Обнулити значення, щоб кожен екземпляр мав свої зв'язки.

            foreach (MeasurementGraphStream stream in GraphStreams)
            {
                shalowCopy.GraphStreams.Add(stream.SpecialShalowCopy());
            }

            return shalowCopy;
        }
    }

    [Serializable]
    public class MeasurementGraphs : CoreEntities<MeasurementGraph, MeasurementGraphs>
    {
        private const string baseRoot = "MeasurementGraphObjects";
        private const string root = "MeasurementGraphs";
        private const string baseElement = "MeasurementGraph";

        /// <summary>
        /// Header and group data are read first, then the collection is cleared, so graphs already
        /// held are replaced rather than merged.
        /// </summary>
        public override void LoadFromXml(XElement element)
        {
            LoadHeaderAndGroupDataFromXml(element);
            Clear();

            var list = new List<Tuple<int, MeasurementGraph>>();
            foreach (XElement xElement in element.Element(root).Elements(baseElement))
            {
                int possition;
                MeasurementGraph measurementGraph = MeasurementGraph.FromXml(xElement, out possition);

                list.Add(new Tuple<int, MeasurementGraph>(possition, measurementGraph));
            }


            // Graphs are added in ascending order of the position each FromXml call returned, not
            // in document order.
            foreach (var item in list.OrderBy(x => x.Item1))
            {
                Add(item.Item2);
            }
        }

        /// <summary>
        /// Each graph is written with its current index in this collection, which LoadFromXml uses
        /// to restore the order.
        /// </summary>
        public override XElement ToXml()
        {
            XElement element = CreateBaseXmlNode(ObjectHeaderDataValues, baseRoot);

            XElement graphs = new XElement(root);

            foreach (MeasurementGraph graph in this)
            {
                graphs.Add(graph.ToXml(IndexOf(graph)));
            }

            element.Add(graphs);

            return element;
        }

        /// <summary>
        /// The root is a placeholder graph with id -1 that is never added to the collection; graphs
        /// below it are sorted by Id, not by list position.
        /// </summary>
        public override CTreeNode ToTreeViewStructure(SimpleRegions regions = null, Font baseFont = null)
        {
            MeasurementGraph baseGraph = new MeasurementGraph(-1, "FunctionGraphs");

            CTreeNode root = new CTreeNode(baseGraph.Name) { Tag = baseGraph, NodeKey = "-1" };

            foreach (MeasurementGraph foregroundColor in this.OrderBy(x => x.Id))
            {
                root.Nodes.Add(foregroundColor.ToTreeViewNodes(new TreeViewNodesSettings() { Coloring = true }, null));
            }

            return root;
        }

        /// <summary>
        /// The XML file is written only when IsSavable(true) reports no errors; the errors are
        /// returned either way, so an empty result means the file was written.
        /// </summary>
        public override SavableErrors SaveList()
        {
            SavableErrors result = IsSavable(true);
            if (result.Count == 0)
            {
                ToXml().Save(AppConfigInstance.XmlAppConfig.Measurements.XMLBaseFunctionGraphsFilePath);
            }

            return result;
        }

        /// <summary>
        /// Reads all graph rows and all graph-to-stream connection rows in two queries, then hands
        /// each graph the connection rows whose GraphId equals its Id. Nothing is cleared first, so
        /// loaded graphs are added to any already held.
        /// </summary>
        public override void LoadFromSqLite(string path)
        {
            bool isIntegratedSecurity = AppConfigInstance.DataBaseAppConfig.PasswordManaging ==
                                        AppConfiguration.DataBaseAppConfig.DataBaseSchemaPasswordManaging.Integrated;

            SqlLiteIxvoTro.SqlLiteIxvoTro sqliteBase =
                ToSqlInterface.ConnectToTheDataBase(path, false, isIntegratedSecurity, SqliteDataBaseType.GeneralDataBase);
            //get tables
            string baseTable = "MeasurementsGraphs";
            string axisTable = "MeasurementsGraphsStreamsConnection";

            DataTable parameterTable = sqliteBase.GetDataTable($"SELECT * FROM {baseTable}");
            DataTable axesTable = sqliteBase.GetDataTable($"SELECT * FROM {axisTable}");

            //Itterate all rows
            foreach (DataRow row in parameterTable.Rows)
            {
                long parameterId = Convert.ToInt64(row["Id"]);
                var selectedRows = axesTable.AsEnumerable().Where(selectedRow => selectedRow.Field<long>("GraphId") == parameterId);

                MeasurementGraph graph = MeasurementGraph.FromDataRow(row, selectedRows);
                Add(graph);
            }
        }
    }
}
