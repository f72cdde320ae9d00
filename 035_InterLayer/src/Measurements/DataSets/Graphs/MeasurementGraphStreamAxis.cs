/*
 * Represents one graph axis, which holds a value data type and an optional link to a measurement
 * parameter, result or result limit, and converts it to and from XML, SQLite rows and tree nodes.
 * The link is kept by exact type: the AssociatedObject setter accepts only those three types, and
 * the tree, XML and loading code each branch on the same three. In XML and in the database the
 * link is stored as a numeric EntityType plus the linked Id, and loading resolves it through the
 * IntLayer collections by GetById. IsSavable requires a ValueDataType whose IsAxesDataType flag is
 * set.
 */
using InterLayer.BaseClasses;
using InterLayer.Common;
using InterLayer.Common.Errors;
using InterLayer.Core;
using static InterLayer.InterLayer;
using SmartHelpers;
using System;
using System.Data;
using System.Drawing;
using System.Xml.Linq;

namespace InterLayer.Measurements.DataSets.Graphs
{
    /// <summary>
    /// THIS IS AXIS IN GRAPH
    /// </summary>
    [Serializable]
    public class MeasurementGraphStreamAxis : CoreEntity<MeasurementGraphStreamAxis>, IGlobalParameterDataTypes, ISpecialShalowCopies<MeasurementGraphStreamAxis>
    {
        public MeasurementGraphStreamAxis(int id, string name) : base(id, name)
        { }

        public MeasurementGraphStreamAxis(int id, string name, MeasurementGraphStreamAxis parrent) : base(id, name, parrent)
        {

        }

        public MeasurementGraphStreamAxis(XElement xElement) : base(xElement)
        {

        }
        public MeasurementGraphStreamAxis(DataRow row) : base(row)
        { }

        #region Methods
        public override CTreeNode ToTreeViewNodes(TreeViewNodesSettings treeNodeSettings, int? possitionIndex = null)
        {
            var retNode = new CTreeNode(ToTreeViewName(possitionIndex)) { Name = TreeViewName, Tag = this };

            if (treeNodeSettings.Coloring)
            {
                retNode.ForeColor = Color.DarkOrange;
            }

            // When a link is set, a child node is added whose text gives the kind (MeasP, MeasR or
            // MeasL), the name and the Id. For example, a result named Current with Id 3 gives
            // "MeasR: Current  [Id = 3] ". The node's Tag is the linked object, and its Name is
            // TreeViewName with a Ref_ prefix.
            if (AssociatedObject != null)
            {
                var info = "";
                // Types are compared exactly with GetType, the same way the setter filters, so
                // every object the setter accepts falls into one of these branches.
                if (AssociatedObject.GetType() == typeof(Measurements.DataSets.Parameter.MeasurementParameter))
                {
                    var param = (Measurements.DataSets.Parameter.MeasurementParameter)AssociatedObject;
                    info = $"MeasP: {param.Name}  [Id = {param.Id}] ";
                }
                else if (AssociatedObject.GetType() == typeof(Measurements.DataSets.Result.MeasurementResult))
                {
                    var res = (Measurements.DataSets.Result.MeasurementResult)AssociatedObject;
                    info = $"MeasR: {res.Name}  [Id = {res.Id}] ";
                }
                else if (AssociatedObject.GetType() == typeof(Measurements.DataSets.Limits.MeasurementResultLimit))
                {
                    var limit = (Measurements.DataSets.Limits.MeasurementResultLimit)AssociatedObject;
                    info = $"MeasL: {limit.Name}  [Id = {limit.Id}] ";
                }
                var associatedNode = new CTreeNode(info) { Name = "Ref_" + TreeViewName, Tag = AssociatedObject };
                retNode.Nodes.Add(associatedNode);
            }
            return retNode;
        }

        public XElement ToXml(int possitionIndex)
        {
            var xElement = this.ToXmlBase(baseElement, possitionIndex);
            // ValueDataType must be set before writing, because its Id is read without a null
            // check; MeasurementGraphStreams.SaveList refuses to write when any axis has a null
            // ValueDataType.
            xElement.Add(new XElement("ValueDataType", this.ValueDataType.Id));
            // The link is written as an AssociatedObject element whose text is the linked Id and
            // whose Type attribute is the EntityType number; FromXml compares that attribute
            // against the same three numbers.
            if (AssociatedObject != null)
            {
                if (AssociatedObject.GetType() == typeof(Measurements.DataSets.Parameter.MeasurementParameter))
                {
                    var param = (Measurements.DataSets.Parameter.MeasurementParameter)AssociatedObject;
                    var assocObj = new XElement("AssociatedObject", param.Id);
                    assocObj.Add(new XAttribute("Type", (int)EntityType.MeasurementParameter));

                    xElement.Add(assocObj);
                }
                else if (AssociatedObject.GetType() == typeof(Measurements.DataSets.Result.MeasurementResult))
                {
                    var res = (Measurements.DataSets.Result.MeasurementResult)AssociatedObject;
                    var assocObj = new XElement("AssociatedObject", res.Id);
                    assocObj.Add(new XAttribute("Type", (int)EntityType.MeasurementResult));
                    xElement.Add(assocObj);
                }
                else if (AssociatedObject.GetType() == typeof(Measurements.DataSets.Limits.MeasurementResultLimit))
                {
                    var limit = (Measurements.DataSets.Limits.MeasurementResultLimit)AssociatedObject;
                    var assocObj = new XElement("AssociatedObject", limit.Id);
                    assocObj.Add(new XAttribute("Type", (int)EntityType.MeasurementResultLimit));
                    xElement.Add(assocObj);
                }
            }
            return xElement;

        }
        #endregion

        #region Static Methods
        private const string baseElement = "Axis";

        /// <summary>
        /// Written only through AssociatedObject, which filters the type.
        /// </summary>
        private object _associatedObject;
        /// <summary>
        /// Mus be in Limits,Parameters,MeasurementResults
        /// </summary>
        public object AssociatedObject
        {
            get { return _associatedObject; }
            // Null clears the link. A value of any type other than the three listed leaves the
            // current link unchanged, rather than replacing or clearing it.
            set
            {
                if (value == null)
                {
                    _associatedObject = null;
                    return;
                }

                if (value.GetType() == typeof(Measurements.DataSets.Parameter.MeasurementParameter))
                {
                    _associatedObject = value;
                }
                else if (value.GetType() == typeof(Measurements.DataSets.Result.MeasurementResult))
                {
                    _associatedObject = value;
                }
                else if (value.GetType() == typeof(Measurements.DataSets.Limits.MeasurementResultLimit))
                {
                    _associatedObject = value;
                }
            }
        }
        /// <summary>
        /// This is type of value. For example for voltage = Volt...
        /// For this object these are allowed only
        /// boolProperties.IsAxesDataType = 1
        /// </summary>
        public GlobalParameterDataType ValueDataType { get; set; }

        public static MeasurementGraphStreamAxis FromXml(XElement xElement, out int possition)
        {
            possition = Convert.ToInt32(xElement.Attribute("pIndex").Value);
            var retObj = new MeasurementGraphStreamAxis(xElement);

            // The link is optional in XML. When the element is present it must carry a Type
            // attribute, and its text must convert to an int. Each of the three type checks is
            // tested separately, and a Type that matches none leaves AssociatedObject null.
            if (!xElement.Element("AssociatedObject").IsObjNullOrEmpty())
            {
                if (xElement.Element("AssociatedObject").Attribute("Type").Value == ((int)EntityType.MeasurementResult).ToString())
                {
                    retObj.AssociatedObject = IntLayer.MeasurementResults.GetById(Convert.ToInt32(xElement.Element("AssociatedObject").Value));
                }
                if (xElement.Element("AssociatedObject").Attribute("Type").Value == ((int)EntityType.MeasurementParameter).ToString())
                {
                    retObj.AssociatedObject = IntLayer.MeasurementParameters.GetById(Convert.ToInt32(xElement.Element("AssociatedObject").Value));
                }
                if (xElement.Element("AssociatedObject").Attribute("Type").Value == ((int)EntityType.MeasurementResultLimit).ToString())
                {
                    retObj.AssociatedObject = IntLayer.MeasurementResultLimits.GetById(Convert.ToInt32(xElement.Element("AssociatedObject").Value));
                }
            }
            // With no ValueDataType element the property stays null, which IsSavable then reports.
            if (!xElement.Element("ValueDataType").IsObjNullOrEmpty())
            {
                var valueDataTypeId = Convert.ToInt32(xElement.Element("ValueDataType").Value);
                retObj.ValueDataType = IntLayer.ParameterDataTypes.GetById(valueDataTypeId);
            }
            return retObj;
        }

        public static MeasurementGraphStreamAxis FromDataRow(DataRow sqlDataRow)
        {
            var retObj = new MeasurementGraphStreamAxis(sqlDataRow);
            // AssociatedObject holds the EntityType number as text and AssociatedObjectId holds
            // the linked Id. The Id must convert to an int even when the type matches none of the
            // three branches. ValueDataType is not read here; MeasurementGraphStream.FromDataRow
            // fills it in.
            var assocTable = sqlDataRow["AssociatedObject"].ToString();
            var entId = Convert.ToInt32(sqlDataRow["AssociatedObjectId"].ToString());
            if (assocTable == ((int)EntityType.MeasurementResult).ToString())
            {
                retObj.AssociatedObject = IntLayer.MeasurementResults.GetById(entId);
            }
            else if (assocTable == ((int)EntityType.MeasurementParameter).ToString())
            {
                retObj.AssociatedObject = IntLayer.MeasurementParameters.GetById(entId);
            }
            else if (assocTable == ((int)EntityType.MeasurementResultLimit).ToString())
            {
                retObj.AssociatedObject = IntLayer.MeasurementResultLimits.GetById(entId);
            }
            return retObj;
        }
        #endregion

        #region Savable
        public override SavableErrors IsSavable()
        {
            var retObj = new SavableErrors();

            // A null type and a type not flagged IsAxesDataType are reported as separate errors,
            // MissingOrNull and WrongValue. The second id passed is -1, where the stream
            // collection's own checks pass the stream Id.
            if (ValueDataType == null)
            {
                retObj.Add(new ClasicSavableError(nameof(MeasurementGraphStreamAxis), "CoreEntity<MeasurementGraphStreamAxis>", Id, -1, SavableErrorEnum.MissingOrNull, "ValueDataType NULL"));
            }
            else if (!ValueDataType.BoolProperties.IsAxesDataType)
            {
                retObj.Add(new ClasicSavableError(nameof(MeasurementGraphStreamAxis), "CoreEntity<MeasurementGraphStreamAxis>", Id, -1, SavableErrorEnum.WrongValue, "ValueDataType " + ValueDataType.Name + " is not AxesDataType"));
            }


            return retObj;
        }
        #endregion

        #region IGlobalParameterDataTypes
        /// <summary>
        /// Lets code that works through IGlobalParameterDataTypes read the axis's value type.
        /// </summary>
        public GlobalParameterDataType GetValueDataType()
        {
            return this.ValueDataType;
        }
        #endregion

        #region Copy
        public MeasurementGraphStreamAxis SpecialShalowCopy()
        {
            // The clone shares AssociatedObject and ValueDataType with this axis;
            // MeasurementGraphStream.SpecialShalowCopy calls this for each axis when it copies a
            // stream.
            return (MeasurementGraphStreamAxis)this.MemberwiseClone();
        }
        #endregion
    }
}
