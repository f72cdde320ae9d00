/*
 * Represents a structure parameter as a building block that can be built from XML or from a
 * database row, and written back out as XML, as database attribute objects or as a tree node. The
 * XElement and DataRow constructors are private, so callers reach them only through FromXml and
 * FromDataRow. Those two methods finish loading after construction: pointers, values, defaults,
 * unit and data type.
 */
using InterLayer.BaseClasses;
using InterLayer.BaseClasses.Regions;
using InterLayer.Common;
using InterLayer.Common.CommonSimpleNodes;
using InterLayer.Common.UnitsAndPrefixes;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;

using Convert = System.Convert;

namespace InterLayer.DBParameters.DataSets.StructureParameters
{
    [Serializable()]
    public class StructureParameter : BaseBuildingBlock<StructureParameter, SimpleNode, SimpleNodes>
    {
        public StructureParameter(int id, string name)
            : base(id, name)
        {
            Init();
        }

        public StructureParameter(int id, string name, StructureParameter parrent)
            : base(id, name, parrent)
        {
            Init();
        }


        private StructureParameter(XElement xElement) :
            base(xElement)
        {
            Init();
        }

        private StructureParameter(DataRow row) : base(row, null)
        {
            Init();
        }

        private void Init()
        {
        }


        /// <summary>
        /// For Name Width and Id 5 this gives "Width [Id:5]".
        /// </summary>
        public override string ToString()
        {
            return $"{Name} [Id:{Id}]";
        }

        /// <summary>
        /// Returns the Id and position as attributes and the name as a child element. A GroupGuId
        /// element carrying its own group position is added only when groupGuId is non-empty, so
        /// null or "" gives exactly three parts.
        /// </summary>
        public object[] ToDataBaseObjectAttributes(int pIndex, string groupGuId, int pInexGroup)
        {
            List<object> objects = new List<object>()
            {
                new XAttribute("dbElementID", Id),
                new XAttribute("pIndex", pIndex),
                new XElement("Name",Name),
            };

            if (!string.IsNullOrEmpty(groupGuId))
            {
                var guidXml =  new XElement("GroupGuId", groupGuId);
                guidXml.Add(new XAttribute("pIndex", pInexGroup));

                objects.Add(guidXml);
            }

            return objects.ToArray();
        }

        /// <summary>
        /// The color is written into the caller's settings object before the base builds the node,
        /// so it stays set on that object after the call.
        /// </summary>
        public override CTreeNode ToTreeViewNodes(TreeViewNodesSettings treeNodeSettings, int? possitionIndex = null)
        {
            treeNodeSettings.OverridedColor = TreeViewColorsDefinition.ColProfileparams;
            return base.ToTreeViewNodes(treeNodeSettings);
        }

        /// <summary>
        /// Delegates to StoreToXml with the element name DataBaseParameter and passes both
        /// positions through unchanged.
        /// </summary>
        public XElement ToXml(int possitionIndex, int groupPossitionIndex = -1)
        {
            return StoreToXml(this, "DataBaseParameter", possitionIndex, groupPossitionIndex, true);
        }

        /// <summary>
        /// The constructor reads the base data from the element. Attributes and pointers are then
        /// loaded onto the new instance.
        /// </summary>
        public static StructureParameter FromXml(XElement xElement)
        {
            StructureParameter retCat = new StructureParameter(xElement);
            retCat.LoadNormalAttributesAndPointers(xElement: xElement);
            return retCat;
        }

        public static StructureParameter FromDataRow(DataRow sqlDataRow, IEnumerable<DataRow> attributes)
        {
            var retCat = new StructureParameter(sqlDataRow);

            // Filled by LoadNormalAttributeFromSqLite alongside the values it returns, and copied
            // into DefaultValues only when it ends up non-empty.
            List<SimpleNode> defaultValues = new List<SimpleNode>();

            retCat.Values.AddRange(
                LoadNormalAttributeFromSqLite(retCat, attributes, defaultValues));

            if ((defaultValues != null) && (defaultValues.Count > 0))
            {
                retCat.DefaultValues.AddRange(defaultValues);
            }

            // Each column is read through ToString, so a DBNull cell becomes an empty string and
            // Convert.ToInt32 throws FormatException instead of giving zero.
            int valuedatatipe = Convert.ToInt32(sqlDataRow["DataType"].ToString());
            int defPrefix = Convert.ToInt32(sqlDataRow["DefaultPrefix"].ToString());
            int defUnit = Convert.ToInt32(sqlDataRow["DefaultUnit"].ToString());

            retCat.UnitAndPrefix = UnitAndPrefix.CreateFromSql(defUnit, defPrefix);
            retCat.ValueDataType = IntLayer.ParameterDataTypes.GetById(valuedatatipe);
            return retCat;
        }
    }
}
