/*
 * Turns one autotest node of the project tree into a grid row whose detail list holds one view
 * object per measurement, inspection or custom inspection child. The constructor copies the node's
 * id, comment and status, then looks up each child's definition in InterLayer by the child's
 * ObjectID. CalculateFormulas and Dispose pass on to every detail object, and the Value and Status
 * setters raise PropertyChanged for the bound grid.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Collections.Generic;
using System.Xml.Linq;
using InterLayer.Common.Statuses;
using Manager.Database;
using Manager.Database.DataSets;
using Manager.Database.GUIDataHelper;
using Manager.Database.Interfaces;

namespace Manager.Controls.Browser
{
    /// <summary>
    /// One autotest row of the results grid. Its detail rows (BaseObjectList) are the autotest's
    /// measurements, inspections and custom inspections, built from the records of its child nodes.
    /// </summary>
    public class AutotestlayerObject : IBaseObject, INotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// The backing field for Status, so the setter can raise PropertyChanged.
        /// </summary>
        private GeneralStatusWraper _Status;
        private object value;

        public AutotestlayerObject(ITreeViewData treeViewData, List<ITreeViewData> children)
        {
            TreeVieeDataInfo = treeViewData;
            UniqueId = treeViewData.Id;
            Comment = treeViewData.Comment;
            _Status = treeViewData.Status;
            BaseObjectList = new BindingList<IBaseObject>();

            // Children that are no measurement, inspection or custom inspection have no detail row.
            foreach (var child in children.Where(c => c != null))
            {
                // Custom inspections are tested before plain inspections, so a child that matches
                // both types becomes a CustomInspectionViewObject.
                if (child is TVDMeasurement)
                {
                    // FirstOrDefault passes null to the view object when no measurement has the
                    // child's ObjectID.
                    BaseObjectList.Add(new MeasurementInterlayerObject(InterLayer.InterLayer.IntLayer.Measurements.FirstOrDefault(item => item.Id == child.ObjectID), child));
                }
                else if (child is TVDCustomInspection)
                {
                    BaseObjectList.Add(new CustomInspectionViewObject(child));
                }
                else if (child is TVDInspection)
                {
                    var inspection = new InspectionViewObject(InterLayer.InterLayer.IntLayer.Inspections.FirstOrDefault(item => item.Id == child.ObjectID), child);
                    // The inspection reads its XML before it is added, so the grid shows the
                    // loaded values from the first bind.
                    inspection.LoadFromXML();
                    BaseObjectList.Add(inspection);
                }
            }
        }

        public string FunctionPath { get; set; }

        public ITreeViewData TreeVieeDataInfo { get; set; }

        /// <summary>
        /// Starts as an empty row set rather than null.
        /// </summary>
        public ListTableRowData RowDataSets { get; set; } = new ListTableRowData();

        public BindingList<IRowObject> Values { get; set; }

        public BindingList<IBaseObject> BaseObjectList { get; set; }

        public string UniqueId { get; set; }

        /// <summary>
        /// Null when no node is attached.
        /// </summary>
        public string Name => TreeVieeDataInfo?.Name;

        [Browsable(false)]
        public object Value { get => value; set { this.value = value; OnPropertyChanged(nameof(Value)); } }

        /// <summary>
        /// Raising PropertyChanged lets a bound grid redraw the status cell when a new status is
        /// assigned.
        /// </summary>
        public GeneralStatusWraper Status { get => _Status; set { _Status = value; OnPropertyChanged(nameof(Status)); } }

        public string Comment { get; set; }

        [Browsable(false)]
        public bool IsLoading { get; set; }

        [Browsable(false)]
        public bool IsNew { get; set; }

        /// <summary>
        /// The autotest's own element, which holds its measurements and inspections.
        /// </summary>
        public XElement ToXML()
        {
            // Returns null when TreeVieeDataInfo is null.
            return TreeVieeDataInfo?.Element;
        }

        public void CalculateFormulas()
        {
            foreach (var item in BaseObjectList)
            {
                item.CalculateFormulas();
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Disposes each detail object and then empties the list, so a second call finds nothing
        /// left to dispose.
        /// </summary>
        public void Dispose()
        {
            foreach (var item in BaseObjectList)
            {
                item.Dispose();
            }
            BaseObjectList.Clear();
        }
    }
}
