/*
 * Keeps the graph streams in list order and moves them between an XML file, SQLite tables and a
 * tree view. XML keeps the order through each stream's pIndex, which is written from its list
 * index and sorted on when loading. From the database, streams come in the row order of
 * MeasurementsStreams. SaveList adds axis-level checks for a missing link or value type to the
 * base validation, and writes the XML file only when no errors remain.
 */
using InterLayer.BaseClasses;
using InterLayer.BaseClasses.Regions;
using InterLayer.Common.Errors;
using InterLayer.Core;
using SqlLiteIxvoTro;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Xml.Linq;

namespace InterLayer.Measurements.DataSets.Graphs
{
    public class MeasurementGraphStreams : CoreEntities<MeasurementGraphStream, MeasurementGraphStreams>
    {
        /// <summary>
        /// Name of the outer node written by ToXml. The root constant names the child that holds
        /// the stream elements, and LoadFromXml expects the node passed to it to contain that
        /// child.
        /// </summary>
        private const string baseRoot = "MeasurementGraphStreamObjects";
        private const string root = "MeasurementGraphStreams";
        public override void LoadFromXml(XElement element)
        {
            LoadHeaderAndGroupDataFromXml(element);
            // Existing streams are removed after the header data is read, so loading replaces the
            // collection rather than adding to it.
            this.Clear();
            var dataList = new List<Tuple<int, MeasurementGraphStream>>();
            foreach (var item in element.Element(root).Elements("MeasurementGraphStream"))
            {
                int pos = 0;
                var obj = MeasurementGraphStream.FromXml(item, out pos);
                dataList.Add(new Tuple<int, MeasurementGraphStream>(pos, obj));
                if (obj == null)
                {
                    System.Diagnostics.Debugger.Break();
                }
            }

            // Streams are added sorted by pIndex; OrderBy is stable, so equal indexes keep their
            // file order.
            var sortedData = dataList.OrderBy(x => x.Item1);
            // adding in correct order
            foreach (var item in sortedData)
            {
                this.Add(item.Item2);
            }
        }

        public override XElement ToXml()
        {
            var retNode = CreateBaseXmlNode(this.ObjectHeaderDataValues, baseRoot);
            var funcObjects = new XElement(root);
            foreach (var item in this)
            {
                // pIndex is each stream's position as found by IndexOf, so the XML written here
                // reloads in the same order.
                funcObjects.Add(item.ToXml(this.IndexOf(item)));

            }

            retNode.Add(funcObjects);
            return retNode;
        }

        public override CTreeNode ToTreeViewStructure(SimpleRegions regions = null, Font baseFont = null)
        {


            // A throwaway stream with Id -1, named after root, serves as the Tag of the top node,
            // whose NodeKey is "-1". Streams under it are listed by Id, not by list order.
            var globalParameters = new MeasurementGraphStream(-1, root);

            var retObj = new CTreeNode(globalParameters.Name) { Tag = globalParameters, NodeKey = "-1" };
            foreach (var item in this.OrderBy(x => x.Id))
            {
                retObj.Nodes.Add(item.ToTreeViewNodes(new TreeViewNodesSettings { Coloring = true }));
            }

            return retObj;
        }

        public override SavableErrors SaveList()
        {
            var saveResult = IsSavable(true);
            // Beyond the base validation, every axis of every stream is checked for a null
            // AssociatedObject and a null ValueDataType, and each error carries the axis Id and
            // the owning stream Id. The ValueDataType check also keeps ToXml from throwing,
            // because the axis writes ValueDataType.Id without a null check.
            foreach (var stream in this)
            {
                foreach (var axis in stream.StreamAxes)
                {
                    if (axis.AssociatedObject == null)
                    {
                        saveResult.Add(new ClasicSavableError("Axis", "Stream", axis.Id, stream.Id, SavableErrorEnum.MissingOrNull, "AssociatedObject == null"));
                    }
                    if (axis.ValueDataType == null)
                    {
                        saveResult.Add(new ClasicSavableError("Axis", "Stream", axis.Id, stream.Id, SavableErrorEnum.MissingOrNull, "ValueType == null!"));
                    }
                }
            }

            if (saveResult.Count == 0)
            {
                ToXml().Save(AppConfigInstance.XmlAppConfig.Measurements.XMLBaseFunctionGraphStreamsFilePath);
            }

            return saveResult;
        }

        public override void LoadFromSqLite(string path)
        {
            // The flag passed to the connection depends only on whether database password managing
            // is set to Integrated.
            bool warnAboutDataStreamEndianness = AppConfigInstance.DataBaseAppConfig.PasswordManaging == AppConfiguration.DataBaseAppConfig.DataBaseSchemaPasswordManaging.Integrated;
            var nativeInterface = ToSqlInterface.ConnectToTheDataBase(path, false, warnAboutDataStreamEndianness, SqliteDataBaseType.GeneralDataBase);

            DataTable measQuery = nativeInterface.GetDataTable("SELECT * FROM MeasurementsStreams");
            // Both tables are read whole, and each stream row then takes its axes from
            // MeasurementsSteamAxis by StreamId; Field<long> requires StreamId to hold 64-bit
            // integers, or it throws InvalidCastException.
            DataTable axisQuery = nativeInterface.GetDataTable("SELECT * FROM MeasurementsSteamAxis");

            foreach (DataRow itemRow in measQuery.Rows)
            {
                var parameterId = Convert.ToInt64(itemRow["Id"]);


                var childAxis = from selectedRow in axisQuery.AsEnumerable()
                                where selectedRow.Field<long>("StreamId") == parameterId
                                select selectedRow;


                // childAxis is a deferred query, which FromDataRow enumerates when it sorts the
                // rows by PossitionIndex.
                var item = MeasurementGraphStream.FromDataRow(itemRow, childAxis);
                this.Add(item);
            }
        }
    }
}
