/*
 * Presents one inspection as a flat list of rows for display and editing, built from its
 * Inspection definition and filled from saved XML. The rows in Values come from walking the
 * definition's children depth first, with each child one indent level deeper than its parent.
 * Objects built from tree data also get a date row at the start. LoadFromXML matches saved items
 * to rows by definition id and sets their predefined values, along with the status, id and date;
 * ToXML writes the status and row values back. Rows must exist before LoadFromXML runs, because
 * XML items without a matching row are ignored.
 */
using System;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Manager.Database.InterlayerTools;
using InterLayer.Common.Statuses;
using Manager.Database.Interfaces;
using Manager.Util;
using Manager.Database.GUIDataHelper;
using static InterLayer.InterLayer;
using InterLayer.Measurements.DataSets.Parameter;
using InterLayer.Measurements.DataSets.Inspections;

namespace Manager.Database.DataSets
{
    public class InspectionViewObject : InterlayerObject<Inspection>, IInspectionValue
    {

        /// <summary>
        /// The element that was last loaded from; DeepCopy clones it.
        /// </summary>
        public XElement xInspection { get; set; }
        public int LevelIndent { get; set; }

        /// <summary>
        /// The date of the inspection: the value of its date row, null when it has no date.
        /// </summary>
        public DateTime? TestDate => Values.OfType<DateTimeRowObject>().FirstOrDefault()?.Value;
        /// <summary>
        /// Used by DeepCopy, which sets each member itself.
        /// </summary>
        private InspectionViewObject()
        {

        }

        public InspectionViewObject(Inspection inspectionDefinition)
            : base(inspectionDefinition)
        {

            // This constructor adds no date row, so TestDate is null for such an object.
            RowDataSets = new ListTableRowData();

            fillRecursively(this);

            // Status starts as the enum value of the object's own predefined value with Id 7.
            Status = new GeneralStatusWraper(BaseInterlayerObjectDefinition.ParameterValueDataType.PredefinedValues.FirstOrDefault(x => x.Id == 7).EnumValue);
        }


        public InspectionViewObject(ITreeViewData itvd)
            : this(IntLayer.Inspections.GetById(itvd.ObjectID), itvd)
        {
        }

        public InspectionViewObject(Inspection inspectionDefinition, ITreeViewData treeViewData)
            : base(inspectionDefinition)
        {
            TreeVieeDataInfo = treeViewData;

            RowDataSets = new ListTableRowData();

            try
            {
                // The date row is added first so that it comes before the result rows in Values.
                AddDateTimeToValues(this);
                fillRecursively(this);


                // LoadFromXML overwrites this status with the saved one, or with Failed when the
                // saved text is not a number.
                Status = new GeneralStatusWraper(BaseInterlayerObjectDefinition.ParameterValueDataType.PredefinedValues.FirstOrDefault(x => x.Id == 7).EnumValue);
                Comment = treeViewData.Comment;
                xInspection = TreeVieeDataInfo.Element;
                // Loads from the tree node's element, the same one just stored in xInspection.
                LoadFromXML();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// A copy with rows of its own: the date row and every inspection row keep their value.
        /// </summary>
        public InspectionViewObject DeepCopy()
        {
            // RowDataSets, Status and Value are shared with the original, not copied.
            var copy = new InspectionViewObject
            {
                BaseInterlayerObjectDefinition = BaseInterlayerObjectDefinition,
                UniqueId = UniqueId,
                FunctionPath = FunctionPath,
                Status = Status,
                TreeVieeDataInfo = TreeVieeDataInfo,
                RowDataSets = RowDataSets,
                IsNew = IsNew,
                Value = Value,
                Comment = Comment,
                xInspection = xInspection == null ? null : new XElement(xInspection),
                LevelIndent = LevelIndent
            };
            // Only inspection rows and date rows are copied; rows of other types are left out, and
            // row values are assigned by reference.
            foreach (IRowObject row in Values)
            {
                if (row is InspectionRowObject inspectionRow)
                {
                    copy.Values.Add(new InspectionRowObject(inspectionRow.InspectionDefinition) { LevelIndent = inspectionRow.LevelIndent, CategoryIndex = inspectionRow.CategoryIndex, Value = inspectionRow.Value });
                }
                else if (row is DateTimeRowObject dateRow)
                {
                    copy.Values.Add(new DateTimeRowObject { Name = dateRow.Name, CategoryIndex = dateRow.CategoryIndex, Value = dateRow.Value });
                }
            }
            return copy;
        }

        private void AddDateTimeToValues(InspectionViewObject insp)
        {
            var yve = new DateTimeRowObject();
            yve.CategoryIndex = DataHelper.CategoryIndex.Parameters;
            // The row is named after the caption of measurement parameter 1. Its value stays unset
            // until LoadFromXML finds a date.
            yve.Name = IntLayer.MeasurementParameters.GetById(1).Caption;
            Values.Add(yve);
        }

        /// <summary>
        /// For objects built by the first constructor: adds the date row and the result rows and
        /// sets Value to the predefined value with Id 7. Rows are appended and never cleared, so
        /// each call adds another full set.
        /// </summary>
        public void FillWithDefinition()
        {
            AddDateTimeToValues(this);
            fillRecursively(this);
            Value = new MPredefinedValue(this.BaseInterlayerObjectDefinition.ParameterValueDataType.PredefinedValues.FirstOrDefault(x => x.Id == 7));
        }

        public void LoadFromXML()
        {
            // Without tree data nothing is loaded; the error is only logged and the object keeps
            // its defaults.
            if (TreeVieeDataInfo == null)
            {

                MLogger.WriteError("Tree node is null, Can not create inspection object");
                return;
            }

            LoadFromXML(TreeVieeDataInfo.Element);
        }

        public void LoadFromXML(XElement xElement)
        {        
            try
            {
                xInspection = xElement;

                int sarusId = 0;
                // Status text that is not an integer, such as empty text, gives Failed. A missing
                // Status element throws, and the exception is logged and rethrown below.
                if (int.TryParse(xElement.Element(MStructure.Status.StringValue).Value, out sarusId))
                {
                    Status = new GeneralStatusWraper(sarusId);
                }
                else
                {
                    Status = new GeneralStatusWraper(GeneralStatus.Failed);
                }
                UniqueId = xElement.Attribute(MStructure.Id.StringValue).Value;
                // A missing or unparsable IT_DateTime leaves the date row as it was. The date goes
                // only to the first date row.
                if (MDateTime.TryParseSOLRERELDateTime(xElement?.Element(MStructure.IT_DateTime.StringValue)?.Value, out DateTime dateTime))
                {

                    if (Values.OfType<DateTimeRowObject>().FirstOrDefault() != null)
                    {
                        Values.OfType<DateTimeRowObject>().FirstOrDefault().Value =dateTime;
                    }
                }


                // Descendants finds IT_BaseTest elements at any depth below the inspection
                // element.
                var valuesXmls = xElement.Descendants(MStructure.IT_BaseTest.StringValue);
                foreach (XElement xitem in valuesXmls)
                {

                    string id = xitem.Attribute(MStructure.Id.StringValue).Value;
                    // Rows are matched on the definition Id as text; an XML item with no matching
                    // row is skipped.
                    var item = Values.OfType<InspectionRowObject>().FirstOrDefault(x => x.InspectionDefinition.Id.ToString().Equals(id));

                    if (item != null)
                    {
                        // xitem.Value is the text of the whole item, which in the layout ToXML
                        // writes is the text of its Value child. For example, with text 3 the row
                        // gets the predefined value whose Id prints as 3.
                        var yvw = new MPredefinedValue(item.InspectionDefinition.ParameterValueDataType.PredefinedValues.FirstOrDefault(x => x.Id.ToString().Equals(xitem.Value)));
                        item.Value = yvw;
                    }

                }
            }

            catch (Exception ex)
            {
                MLogger.WriteError("Can not load InspectionXML!", ex);
                throw ex;
            }
        }      
        /// <summary>
        /// Called with this object, so its children go in at its LevelIndent plus one, for example
        /// 1 for an object at 0; the overload below handles deeper levels.
        /// </summary>
        private void fillRecursively(InspectionViewObject item)
        {
            foreach (var child in item.BaseInterlayerObjectDefinition.Childs)
            {
                var newItem = new InspectionRowObject(child);
                newItem.LevelIndent = item.LevelIndent + 1;
                newItem.CategoryIndex = DataHelper.CategoryIndex.Results;
                // Rows whose type has predefined values default to the one with Id 7; other rows
                // get no Value.
                if (child.ParameterValueDataType.PredefinedValues.Count != 0)
                {
                    newItem.Value = new MPredefinedValue(child.ParameterValueDataType.PredefinedValues.FirstOrDefault(x => x.Id == 7));
                }
                Values.Add(newItem);

                // The walk is depth first, so each row is followed by all of its descendants
                // before its next sibling.
                fillRecursively(child, newItem.LevelIndent);
            }
        }
        /// <summary>
        /// Adds rows for the children of a definition at levelIndent + 1 and recurses; for example,
        /// a grandchild under a row at 1 gets 2.
        /// </summary>
        private void fillRecursively(Inspection inspection, int levelIndent)
        {
            foreach (var child in inspection.Childs)
            {
                var newItem = new InspectionRowObject(child);
                newItem.LevelIndent = levelIndent+1;
                newItem.CategoryIndex = DataHelper.CategoryIndex.Results;
                if (child.ParameterValueDataType .PredefinedValues.Count != 0)
                {
                    newItem.Value = new MPredefinedValue( child.ParameterValueDataType.PredefinedValues.FirstOrDefault(x => x.Id == 7));
                }
                this.Values.Add(newItem);

                fillRecursively(child, newItem.LevelIndent);
            }
        }
        /// <summary>
        /// Each answer row of Values is written with its definition id and predefined value; the
        /// date row is not written here. Errors are logged and rethrown.
        /// </summary>
        public override XElement ToXML()
        {
            try
            {

                XElement baseElement = new XElement(MStructure.InspectionTest.StringValue
                    , new XAttribute(MStructure.Id.StringValue, UniqueId));
                // IT_Type is always 0, and Status is written as its integer value, which
                // LoadFromXML parses back.
                baseElement.SetElementValue(MStructure.IT_Type.StringValue, 0);
                baseElement.SetElementValue(MStructure.IT_ObjectID.StringValue, BaseInterlayerObjectDefinition.Id);
                baseElement.SetElementValue(MStructure.Status.StringValue, (int)Status.Value);

                XElement values = new XElement(MStructure.IT_BaseTests.StringValue);
                // Rows are written in Values order, and each row's Value must be set, because
                // item.Value.Value is read.
                foreach (var item in Values.OfType<InspectionRowObject>())
                {
                    values.Add(
                        new XElement(MStructure.IT_BaseTest.StringValue
                        , new XAttribute(MStructure.Id.StringValue, item.InspectionDefinition.Id)
                        , new XElement(MStructure.Value.StringValue, item.Value.Value)
                        )
                        );
                }
                baseElement.Add(values);
                return baseElement;
            }
            catch (Exception ex)
            {
                MLogger.WriteError("Error in InspectionLayerObject toXml", ex);
                throw ex;
            }
        }
    }
}
