/*
 * Presents one custom inspection as a disposable, bindable list of rows: a date row first, then
 * one CIDRowObject per inspection item in the definition XML. Row results roll up through ParentId
 * into parent rows and the overall Status, as in the base object, but each lookup copes with the
 * date row mixed into Values. ReloadDataValue refreshes the rows from the definition element after
 * that element has changed. ToXML exports a detached copy that holds only the item rows, and
 * Dispose releases the tree data and empties the collections.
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
    public class CustomInspectionViewObject : IBaseObject, INotifyPropertyChanged, IDisposable
    {
        private InterLayer.Common.Statuses.GeneralStatusWraper _Status = new InterLayer.Common.Statuses.GeneralStatusWraper(InterLayer.Common.Statuses.GeneralStatus.Blocked);
        private bool _isNew = true;
        private bool isLoading;
        private object value;


        /// <summary>
        /// No tree data is set here, so Status stays Blocked and Comment stays null.
        /// </summary>
        public CustomInspectionViewObject(XElement xElt)
        {
            UniqueId = xElt.Attribute(MStructure.Id.StringValue).Value;
            CustomInspectionDefinition = new CustomInspectionDefinition(xElt);
            fillValues();
        }

        /// <summary>
        /// TreeVieeDataInfo is assigned before fillValues, because fillValues copies its status.
        /// </summary>
        public CustomInspectionViewObject(ITreeViewData treeViewdata)
        {
            TreeVieeDataInfo = treeViewdata;
            UniqueId = treeViewdata.Id;
            this.Comment = treeViewdata.Comment;
            CustomInspectionDefinition = new CustomInspectionDefinition(treeViewdata.Element);
            fillValues();
        }
        public string UniqueId { get; set; }
        public string FunctionPath { get; set; }

        public InterLayer.Common.Statuses.GeneralStatusWraper Status { get => _Status; set { _Status = value; OnPropertyChanged(nameof(Status)); } }

        public string Comment { get; set; }

        public ITreeViewData TreeVieeDataInfo { get; set; }
        public ListTableRowData RowDataSets { get; set; }
        public BindingList<IBaseObject> BaseObjectList { get; set; }
        public BindingList<IRowObject> Values { get; set; }
        [Browsable(false)]
        public bool IsLoading { get => isLoading; set => isLoading = value; }
        [Browsable(false)]
        public bool IsNew { get => _isNew; set => _isNew = value; }
        [Browsable(false)]
        public object Value { get => value; set { this.value = value; OnPropertyChanged(nameof(Value)); } }

        public string Name { get => this.CustomInspectionDefinition.Name; }

        /// <summary>
        /// OfType skips the date row, so the date row's value is not written here. The stored
        /// definition element is left untouched, because only copies are edited.
        /// </summary>
        public XElement ToXML()
        {
            XElement inspectionDefinition = new XElement(this.CustomInspectionDefinition.XElement);
            inspectionDefinition.Attribute(MStructure.Id.StringValue).Value = UniqueId;
            MXElement.RemoveTagAndInstrumentId(inspectionDefinition, MStructure.IT_BaseTests.StringValue);
            foreach (CIDRowObject item in Values.OfType<CIDRowObject>())
            {
                XElement inspectionItemDefinition = new XElement(item.Definition.XElement);

                inspectionItemDefinition.SetElementValue(MStructure.Value.StringValue, item.Value.Value);

                inspectionDefinition.Element(MStructure.IT_BaseTests.StringValue).Add(inspectionItemDefinition);
            }
            return inspectionDefinition;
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


        private void fillValues()
        {
            // The date row is added first, so it comes before every item row in Values.
            Values = new BindingList<IRowObject>(); AddDateTimeToValues(this)
                ;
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
        /// Pushes values from the current definition element into the existing rows without
        /// rebuilding them. Each descendant named IB is matched to an inspection item and to the
        /// row with the same Id. That row gets the predefined value whose Id, as text, equals the
        /// IB's Value element. The date row is updated only when the IT_DateTime text parses.
        /// </summary>
        public void ReloadDataValue()
        {
            if (MDateTime.TryParseSOLRERELDateTime(CustomInspectionDefinition.XElement?.Element(MStructure.IT_DateTime.StringValue)?.Value, out DateTime measurementDateTime) && Values.OfType<DateTimeRowObject>().FirstOrDefault() is DateTimeRowObject dateTmeRowObject)
            {
                dateTmeRowObject.Value = measurementDateTime;
            }
            foreach (var ib in CustomInspectionDefinition.XElement.Descendants().Where(x => x.Name == "IB"))
            {
                var item = CustomInspectionDefinition.InspectionItems.FirstOrDefault(y => y.Id == ib.Attribute("Id")?.Value);
                // The match is made on strings, so an element text of "3" matches an Id of 3.
                Values.OfType<CIDRowObject>().FirstOrDefault(x => x.Definition.Id == item.Id).Value = new MPredefinedValue(item.ValueType.PredefinedValues.FirstOrDefault(x => x.Id.ToString() == ib.Element(MStructure.Value.StringValue)?.Value));
            }
            // Status is taken again from the tree data, not recalculated from the rows.
            if (TreeVieeDataInfo != null)
            {
                Status = TreeVieeDataInfo.Status;
            }
        }

        /// <summary>
        /// Only a date that parses sets the row's Value; otherwise Value stays null and the row
        /// shows nothing. When called from fillValues, insp is this object.
        /// </summary>
        private void AddDateTimeToValues(CustomInspectionViewObject insp)
        {
            DateTimeRowObject rowObject = new DateTimeRowObject();
            rowObject.CategoryIndex = DataHelper.CategoryIndex.Parameters;
            rowObject.Name = InterLayer.InterLayer.IntLayer.MeasurementParameters.GetById(1).Caption;
            Values.Add(rowObject);

            if (MDateTime.TryParseSOLRERELDateTime(insp.CustomInspectionDefinition.XElement?.Element(MStructure.IT_DateTime.StringValue)?.Value, out DateTime measurementDateTime) && Values.OfType<DateTimeRowObject>().FirstOrDefault() is DateTimeRowObject dateTmeRowObject)
            {
                dateTmeRowObject.Value = measurementDateTime;
            }
        }

        /// <summary>
        /// Carries results upward as the base object does: the parent row is recalculated from its
        /// children, the walk repeats, and at the top the rows with ParentId "-1" set Status. The
        /// null-conditional lookups mean the date row matches neither an Id nor a ParentId, so it
        /// never takes part. Example: a child changed to NA, whose parent's other children are OK,
        /// makes the parent NA.
        /// </summary>
        public void CalculateParentStatus(CIDRowObject inspection, GlobalParameterDataTypePredefinedValue predefinedValue)
        {
            var parent = Values.FirstOrDefault(x => (x as CIDRowObject)?.Definition.Id == inspection.Definition.ParentId) as CIDRowObject;
            if (parent != null)
            {
                var statusAfterCalculation = CalculateStatus(parent, Values.Where(x => (x as CIDRowObject)?.Definition.ParentId == parent.Definition.Id), predefinedValue);
                if (statusAfterCalculation != null)
                {
                    parent.Value = new MPredefinedValue(statusAfterCalculation);
                    CalculateParentStatus(parent, statusAfterCalculation);
                }
            }
            else
            {
                var statusAfterCalculation = CalculateStatus(null, Values.Where(x => (x as CIDRowObject)?.Definition.ParentId == "-1"), predefinedValue);
                Status = new InterLayer.Common.Statuses.GeneralStatusWraper((InterLayer.Common.Statuses.GeneralStatus)statusAfterCalculation.EnumValue);
            }
        }

        /// <summary>
        /// Gives the ancestor names with the root first, joined and prefixed with "//", and an
        /// empty string for a top-level row. Example: a row under B under top-level A gives
        /// "//A//B".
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
        /// Yields the nearest ancestor first. Ends at a ParentId of "-1", or when no row carries
        /// the wanted Id.
        /// </summary>
        public IEnumerable<string> GetParents(CIDRowObject inspection)
        {
            while (inspection != null && inspection.Definition.ParentId != "-1")
            {
                inspection = Values.FirstOrDefault(x => (x as CIDRowObject)?.Definition.Id == inspection.Definition.ParentId) as CIDRowObject;
                if (inspection != null)
                {
                    yield return inspection.Name;
                }
            }
        }
        /// <summary>
        /// A NOK in predefinedValue or in any child ends the scan with NOK. Otherwise the children
        /// are read in order. NA always replaces the running result, OK replaces it unless it is
        /// NA, and POK1 replaces it only when it is neither OK nor NA. Example: starting from POK1
        /// with children OK then POK1, the result becomes OK and then stays OK.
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

        /// <summary>
        /// After this call Values is empty, so ToXML and the status methods see no rows.
        /// </summary>
        public void Dispose()
        {
            this.TreeVieeDataInfo?.Dispose();
            Values?.Clear();
            RowDataSets?.Clear();
            BaseObjectList?.Clear();
        }
    }
}
