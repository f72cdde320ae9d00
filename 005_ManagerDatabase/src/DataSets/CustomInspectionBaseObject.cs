/*
 * Holds one custom inspection as an editable set of result rows built from its definition XML, and
 * rolls row results up into parent rows and an overall status. A constructor parses the
 * definition, creates one CIDRowObject per inspection item and reads the test date.
 * CalculateParentStatus is then called after a row's value changes, to carry the result upward.
 * CommitChanges writes the date, values and names back into the live definition elements, while
 * ToXML and DeepCopy build detached copies. Rows form a tree through ParentId, and "-1" marks
 * top-level rows.
 */
using InterLayer.Common;
using InterLayer.Measurements.DataSets.Parameter;
using Manager.Database.GUIDataHelper;
using Manager.Database.InterlayerTools;
using Manager.Database.Interfaces;
using Manager.Util;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml.Linq;

namespace Manager.Database.DataSets
{
    public class CustomInspectionBaseObject 
    {
        /// <summary>
        /// Starts as Blocked. fillValues replaces it with the tree data status when tree data is
        /// present; otherwise only CalculateParentStatus or a caller changes it.
        /// </summary>
        private InterLayer.Common.Statuses.GeneralStatusWraper _Status = new InterLayer.Common.Statuses.GeneralStatusWraper(InterLayer.Common.Statuses.GeneralStatus.Blocked);
        private bool _isNew = true;
        private bool isLoading;
        private object value;

        public string UniqueId { get; set; }
        public string FunctionPath { get; set; }

        public InterLayer.Common.Statuses.GeneralStatusWraper Status { get => _Status; set { _Status = value; OnPropertyChanged(nameof(Status)); } }

        public ITreeViewData TreeVieeDataInfo { get; set; }
        public ListTableRowData RowDataSets { get; set; }
        public BindingList<IBaseObject> BaseObjectList { get; set; }
        /// <summary>
        /// Edits the stored definition elements in place, unlike ToXML, which works on copies. The
        /// cast in the loop assumes every entry in Values is a CIDRowObject, which holds for the
        /// rows added by fillValues.
        /// </summary>
        public void CommitChanges()
        {
            this.CustomInspectionDefinition.XElement.SetElementValue(MStructure.IT_DateTime.StringValue, MDateTime.GetSolrerelFormat(TestDate));
            foreach (CIDRowObject item in Values)
            {
                item.Definition.XElement.SetElementValue(MStructure.Value.StringValue, item.Value.Value);
                item.Definition.XElement.Element(MStructure.Name.StringValue).Value = item.Name;
            }
            if (this.TreeVieeDataInfo != null)
            {
                this.TreeVieeDataInfo.Status = Status;
            }
        }
        public BindingList<IRowObject> Values { get; set; }
        [Browsable(false)]
        public bool IsLoading { get => isLoading; set => isLoading = value; }
        [Browsable(false)]
        public bool IsNew { get => _isNew; set => _isNew = value; }
        [Browsable(false)]
        public object Value { get => value; set { this.value = value; OnPropertyChanged(nameof(Value)); } }

        public string Name { get => this.CustomInspectionDefinition.Name; }
        public DateTime? TestDate { get; set; }

        /// <summary>
        /// Copying the definition with the XElement copy constructor leaves the stored element
        /// untouched. The copy gets UniqueId as its Id. Each row's item element is copied again,
        /// given the row's current value and appended under IT_BaseTests.
        /// </summary>
        public XElement ToXML()
        {
            XElement inspectionDefinition = new XElement(this.CustomInspectionDefinition.XElement);
            inspectionDefinition.Attribute(MStructure.Id.StringValue).Value = UniqueId;
            MXElement.RemoveTagAndInstrumentId(inspectionDefinition, MStructure.IT_BaseTests.StringValue);
            foreach (CIDRowObject item in Values)
            {
                XElement inspectionItemDefinition = new XElement(item.Definition.XElement);

                inspectionItemDefinition.SetElementValue(MStructure.Value.StringValue, item.Value.Value);

                inspectionDefinition.Element(MStructure.IT_BaseTests.StringValue).Add(inspectionItemDefinition);
            }
            return inspectionDefinition;
        }

        /// <summary>
        /// A copy built from ToXML, so it has its own definition element and rows with the current
        /// values.
        /// </summary>
        public CustomInspectionBaseObject DeepCopy()
        {
            return new CustomInspectionBaseObject(ToXML()) { TreeVieeDataInfo = TreeVieeDataInfo, TestDate = TestDate };
        }

        public virtual void CalculateFormulas()
        {
        }

        public CustomInspectionDefinition CustomInspectionDefinition { get; set; }


        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }


        /// <summary>
        /// Status stays Blocked here because no tree data is set. TestDate stays null when
        /// IT_DateTime is missing or cannot be parsed.
        /// </summary>
        public CustomInspectionBaseObject(XElement xElt)
        {
            UniqueId = xElt.Attribute(MStructure.Id.StringValue).Value;
            CustomInspectionDefinition = new CustomInspectionDefinition(xElt);
            fillValues();
            if (MDateTime.TryParseSOLRERELDateTime(xElt.Element(MStructure.IT_DateTime.StringValue)?.Value, out DateTime measurementDateTime))
            {
                TestDate = measurementDateTime;
            }
        }

        /// <summary>
        /// TreeVieeDataInfo must be assigned before fillValues, because fillValues copies its
        /// status.
        /// </summary>
        public CustomInspectionBaseObject(ITreeViewData treeViewdata)
        {
            TreeVieeDataInfo = treeViewdata;
            UniqueId = treeViewdata.Id;
            CustomInspectionDefinition = new CustomInspectionDefinition(treeViewdata.Element);
            fillValues();
            if (MDateTime.TryParseSOLRERELDateTime(treeViewdata.Element.Element(MStructure.IT_DateTime.StringValue)?.Value, out DateTime measurementDateTime))
            {
                TestDate = measurementDateTime;
            }
        }

        /// <summary>
        /// Rebuilds from the view object's tree data only, so the rows are read from that element
        /// and not taken from the view object's Values.
        /// </summary>
        public CustomInspectionBaseObject(CustomInspectionViewObject inspection): this(inspection.TreeVieeDataInfo)
        {  }

        private void fillValues()
        {
            Values = new BindingList<IRowObject>();
            foreach (var row in CustomInspectionDefinition.InspectionItems)
            {
                Values.Add(new CIDRowObject(row));
            }
            if (TreeVieeDataInfo != null)
            {
                Status = TreeVieeDataInfo.Status;
            }
        }

        /// <summary>
        /// Walks up the row tree after a value change. When there is a parent row, its value is
        /// recalculated from all its children, starting from predefinedValue, and the call repeats
        /// with that parent. At the top, the rows with ParentId "-1" are combined, and the result's
        /// EnumValue is cast into the overall Status. Example: a child set to NOK makes
        /// CalculateStatus return NOK at once, so every ancestor becomes NOK and so does Status.
        /// </summary>
        public void CalculateParentStatus(CIDRowObject inspection, GlobalParameterDataTypePredefinedValue predefinedValue)
        {
            var parent = Values.FirstOrDefault(x => (x as CIDRowObject).Definition.Id == inspection.Definition.ParentId) as CIDRowObject;
            if (parent != null)
            {
                var statusAfterCalculation = CalculateStatus(parent, Values.Where(x => (x as CIDRowObject).Definition.ParentId == parent.Definition.Id), predefinedValue);
                if (statusAfterCalculation != null)
                {
                    parent.Value = new MPredefinedValue(statusAfterCalculation);
                    CalculateParentStatus(parent, statusAfterCalculation);
                }
            }
            else
            {
                var statusAfterCalculation = CalculateStatus(null, Values.Where(x => (x as CIDRowObject).Definition.ParentId == "-1"), predefinedValue);
                Status = new InterLayer.Common.Statuses.GeneralStatusWraper((InterLayer.Common.Statuses.GeneralStatus)statusAfterCalculation.EnumValue);
            }
        }

        /// <summary>
        /// Joins the ancestor names with the root first; the row's own name is not included.
        /// Example: row C under B under top-level A gives "//A//B", and a top-level row gives an
        /// empty string.
        /// </summary>
        public string CalculatePath(CIDRowObject inspection)
        {
            var path = string.Join("//", GetParents(inspection).Reverse());
            if (!string.IsNullOrEmpty(path))
            {
                path = path.Insert(0, "//");
            }
            return path;
        }

        /// <summary>
        /// Yields the nearest ancestor first. Stops at a row whose ParentId is "-1", or when no row
        /// has the wanted Id.
        /// </summary>
        public IEnumerable<string> GetParents(CIDRowObject inspection)
        {
            while (inspection != null && inspection?.Definition.ParentId != "-1")
            {
                inspection = Values.FirstOrDefault(x => (x as CIDRowObject).Definition.Id == inspection.Definition.ParentId) as CIDRowObject;
                if (inspection != null)
                {
                    yield return inspection.Name;
                }
            }
        }
        /// <summary>
        /// Starts from predefinedValue; a NOK there or in any child returns NOK immediately.
        /// Otherwise each child, in order, may replace the running result. NA always does, OK does
        /// unless the result is NA, POK1 does unless the result is OK or NA, and other Ids leave it
        /// alone. Example: starting from OK with children POK1 then NA, the result stays OK at POK1
        /// and becomes NA.
        /// </summary>
        private GlobalParameterDataTypePredefinedValue CalculateStatus(CIDRowObject parent, IEnumerable<object> childRowObjects, GlobalParameterDataTypePredefinedValue predefinedValue)
        {
            GlobalParameterDataTypePredefinedValue newStatus = predefinedValue;
            if (predefinedValue.Id == (int)InterLayer.Common.CommonSimpleNodes.CommonSimpleNodeType.NOK)
            {
                return predefinedValue;
            }
            foreach (CIDRowObject item in childRowObjects)
            {
                switch (item.Value.Definition.Id)
                {
                    case (int)InterLayer.Common.CommonSimpleNodes.CommonSimpleNodeType.NOK:
                        return item.Value.Definition;
                    case (int)InterLayer.Common.CommonSimpleNodes.CommonSimpleNodeType.OK:
                        if (newStatus.Id != (int)InterLayer.Common.CommonSimpleNodes.CommonSimpleNodeType.NA)
                        {
                            newStatus = item.Value.Definition;
                        }
                        break;
                    case (int)InterLayer.Common.CommonSimpleNodes.CommonSimpleNodeType.POK1:
                        if ((newStatus.Id != (int)InterLayer.Common.CommonSimpleNodes.CommonSimpleNodeType.OK)
                            && (newStatus.Id != (int)InterLayer.Common.CommonSimpleNodes.CommonSimpleNodeType.NA))
                        {
                            newStatus = item.Value.Definition;
                        }
                        break;
                    case (int)InterLayer.Common.CommonSimpleNodes.CommonSimpleNodeType.NA:
                        newStatus = item.Value.Definition;
                        break;
                    default:
                        break;
                }
            }
            return newStatus;
        }
    }
}
