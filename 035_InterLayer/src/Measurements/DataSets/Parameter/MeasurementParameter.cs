/*
 * Defines a measurement parameter building block whose constructors all pass straight to the base
 * class. It adds a fixed tree colour and XML storage under the element name FunctionParameter.
 * FromXmlNode builds a parameter from an element, starts it with empty Values, and then loads its
 * attributes and pointers.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Xml.Linq;
using InterLayer.BaseClasses;
using InterLayer.Common;
using InterLayer.Common.CommonSimpleNodes;

namespace InterLayer.Measurements.DataSets.Parameter
{
    [Serializable]
    public class MeasurementParameter : BaseBuildingBlock<MeasurementParameter, SimpleNode, SimpleNodes>
    {
        #region Constructors
        public MeasurementParameter(int id, string name) : base(id, name)
        {
        }

        public MeasurementParameter(int id, string name, MeasurementParameter parrent)
            : base(id, name, parrent)
        {
        }

        public MeasurementParameter(XElement xElement) : base(xElement)
        {
        }

        public MeasurementParameter(DataRow row, Dictionary<OnInitFinishedParameterEnum, IEnumerable<DataRow>> extraDataHolder) : base(row, extraDataHolder)
        {
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// The colour is set on the caller's settings object itself, so it stays set after this
        /// method returns.
        /// </summary>
        public override CTreeNode ToTreeViewNodes(TreeViewNodesSettings treeNodeSettings,
            int? possitionIndex = null)
        {
            treeNodeSettings.OverridedColor = TreeViewColorsDefinition.ColProfileparams;
            return base.ToTreeViewNodes(treeNodeSettings);
        }

        public XElement ToXml(int possitionIndex, int groupPositionIndex = -1)
        {
            return StoreToXml(this, "FunctionParameter", possitionIndex, groupPositionIndex);
        }

        /// <summary>
        /// Values is set to an empty collection in the initializer, before
        /// LoadNormalAttributesAndPointers runs.
        /// </summary>
        public static MeasurementParameter FromXmlNode(XElement xElement)
        {
            var parameter = new MeasurementParameter(xElement)
            {
                Values = new SimpleNodes(),
            };
            parameter.LoadNormalAttributesAndPointers(xElement);
            return parameter;
        }

        #endregion Methods
    }
}
