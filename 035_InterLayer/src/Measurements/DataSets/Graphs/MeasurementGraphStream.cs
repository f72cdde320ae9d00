/*
 * Represents one stream of a graph as an ordered list of axes, and converts it to and from XML,
 * SQLite rows and tree nodes. Axis order is carried by position indexes. ToXml stores each axis's
 * list index as pIndex, and FromXml and FromDataRow sort by that index before filling StreamAxes,
 * so a round trip keeps the list order. Validation and copying are handed to each axis, so a
 * stream's errors are exactly those of its axes.
 */
using InterLayer.BaseClasses;
using InterLayer.Common.Errors;
using InterLayer.Core;
using static InterLayer.InterLayer;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Xml.Linq;

namespace InterLayer.Measurements.DataSets.Graphs
{
    /// <summary>
    /// This represents serie - one lines in graph! This contains list of stream axes
    /// </summary>
    [Serializable]
    public class MeasurementGraphStream : CoreEntity<MeasurementGraphStream>, ISpecialShalowCopies<MeasurementGraphStream>
    {
        public MeasurementGraphStream(int id, string name) : base(id, name)
        {
            Init();
        }

        public MeasurementGraphStream(int id, string name, MeasurementGraphStream parrent) : base(id, name, parrent)
        {
            Init();
        }

        public MeasurementGraphStream(XElement xElement) : base(xElement)
        {
            Init();
        }
        public MeasurementGraphStream(DataRow row) : base(row)
        {
            Init();
        }

        /// <summary>
        /// Every constructor calls Init, so StreamAxes starts as an empty list and the loaders can
        /// Add to it at once.
        /// </summary>
        private void Init()
        {
            StreamAxes = new List<MeasurementGraphStreamAxis>();
        }

        #region Methods
        /// <summary>
        /// Child axis nodes get fresh settings that carry over only Coloring, and no position
        /// index.
        /// </summary>
        public override CTreeNode ToTreeViewNodes(TreeViewNodesSettings treeNodeSettings, int? possitionIndex = null)
        {
            var retNode = new CTreeNode(ToTreeViewName(possitionIndex)) { Name = TreeViewName, Tag = this };

            if (treeNodeSettings.Coloring)
            {
                retNode.ForeColor = Color.Coral;
            }

            foreach (var axis in StreamAxes)
            {

                retNode.Nodes.Add(axis.ToTreeViewNodes(new TreeViewNodesSettings { Coloring = treeNodeSettings.Coloring }));
            }

            return retNode;
        }

        public XElement ToXml(int possitionIndex)
        {
            var xElement = this.ToXmlBase(baseElement, possitionIndex);

            var baseAxisList = new XElement("Axes");
            xElement.Add(baseAxisList);
            // Axes are written in Id order, but each gets its pIndex from its place in the list.
            // With StreamAxes holding Ids 5 then 2, Id 2 is written first with pIndex 1 and Id 5
            // with pIndex 0, and the sort on pIndex in FromXml restores the order 5, 2.
            foreach (var axis in StreamAxes.OrderBy(x => x.Id))
            {
                baseAxisList.Add(axis.ToXml(StreamAxes.IndexOf(axis)));
            }
            return xElement;

        }
        #endregion

        #region Static Methods
        /// <summary>
        /// This represents serie - one lines in graph
        /// </summary>
        public const string baseElement = "MeasurementGraphStream";
        public List<MeasurementGraphStreamAxis> StreamAxes { get; set; }

        public static MeasurementGraphStream FromXml(XElement xElement, out int possition)
        {
            // The stream's own pIndex is handed back through possition so the caller can sort by
            // it; a missing pIndex attribute or Axes element throws.
            possition = Convert.ToInt32(xElement.Attribute("pIndex").Value);
            var retObj = new MeasurementGraphStream(xElement);
            var baseList = new List<Tuple<int, MeasurementGraphStreamAxis>>();
            foreach (var item in xElement.Element("Axes").Elements("Axis"))
            {
                int pos = 0;
                var axis = MeasurementGraphStreamAxis.FromXml(item, out pos);
                baseList.Add(new Tuple<int, MeasurementGraphStreamAxis>(pos, axis));
            }
            var sortedList = baseList.OrderBy(x => x.Item1);
            foreach (var axis in sortedList)
            {
                retObj.StreamAxes.Add(axis.Item2);
            }

            return retObj;
        }

        public static MeasurementGraphStream FromDataRow(DataRow sqlDataRow, IEnumerable<DataRow> axisDataRows)
        {
            var retObj = new MeasurementGraphStream(sqlDataRow);
            // Axis rows are ordered by their PossitionIndex column. ValueDataType is set here from
            // the row's ValueDataType column, because MeasurementGraphStreamAxis.FromDataRow does
            // not set it.
            foreach (var item in axisDataRows.OrderBy(x => Convert.ToInt32(x["PossitionIndex"])))
            {
                var axisObj = MeasurementGraphStreamAxis.FromDataRow(item);
                axisObj.ValueDataType = IntLayer.ParameterDataTypes.GetById(Convert.ToInt32(item["ValueDataType"].ToString()));
                retObj.StreamAxes.Add(axisObj);
            }

            return retObj;
        }
        #endregion

        #region Savable
        public override SavableErrors IsSavable()
        {
            var retObj = new SavableErrors();
            // The stream adds no checks of its own, so a stream with no axes yields an empty error
            // list.
            foreach (var item in this.StreamAxes)
            {
                retObj.AddRange(item.IsSavable());
            }

            return retObj;
        }
        #endregion

        #region Copy
        public MeasurementGraphStream SpecialShalowCopy()
        {
            // MemberwiseClone alone would leave the copy sharing this StreamAxes list, so a new
            // list is built from a shallow copy of each axis. The axes' AssociatedObject and
            // ValueDataType references stay shared with the original.
            var retObj = (MeasurementGraphStream)this.MemberwiseClone();
            retObj.StreamAxes = new List<MeasurementGraphStreamAxis>();

            foreach (var axis in this.StreamAxes)
            {
                retObj.StreamAxes.Add(axis.SpecialShalowCopy());
            }
            return retObj;
        }
        #endregion
    }
}
