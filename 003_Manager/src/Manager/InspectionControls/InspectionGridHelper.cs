/*
 * Two helpers that write grid and tree cell edits back into the XML of inspection definitions.
 * Each one attaches handlers to its control in the constructor, and each detaches its cell-change
 * handler in Dispose. On a change, the column name picks the XML element to update. An edit in any
 * other column changes nothing. XElement.SetElementValue adds the child element when it is missing
 * and removes it when the value is null.
 */
using System;
using DevExpress.XtraGrid.Views.Grid;
using Manager.Database.DataSets;
using Manager.Util;
using Manager.AppUtility;
using DevExpress.XtraTreeList;

namespace Manager.InspectionControls
{
    public class InspectionGridHelper : IDisposable
    {
        private GridView _gridView = null;
        private DevExpress.XtraTreeList.TreeList treeList;

        public InspectionGridHelper(GridView gridView, DevExpress.XtraTreeList.TreeList treeList1)
        {
            this._gridView = gridView;
            this._gridView.CellValueChanged += _gridView_CellValueChanged;
            this.treeList = treeList1;
        }

        /// <summary>
        /// gcName stores the text as given. gcScope stores the numeric value of the InspectionScpoe
        /// enum, not its name.
        /// </summary>
        private void _gridView_CellValueChanged(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
        {
            var cid = (sender as GridView).GetRow(e.RowHandle) as CustomInspectionDefinition;

            switch (e.Column.Name)
            {
                case ("gcName"):
                    cid.XElement.SetElementValue(MStructure.Name.StringValue, e.Value);
                    break;

                case ("gcScope"):
                    cid.XElement.SetElementValue(MStructure.InspectionScope.StringValue, (int)(InspectionScpoe)e.Value);
                    break;
            }
        }

        #region IDisposable Members

        private bool isDisposed = false;
        /// <summary>
        /// The flag, checked under the lock, makes a second call do nothing. The handler is removed
        /// only while the view reference is still set.
        /// </summary>
        public void Dispose()
        {
            lock (this)
            {
                if (!isDisposed)
                {
                    if (_gridView != null) _gridView.CellValueChanged -= _gridView_CellValueChanged;
                    _gridView = null;
                    isDisposed = true;
                }
            }
        }
        #endregion
    }

    public class InspectionTreeListHelper : IDisposable
    {
        private DevExpress.XtraTreeList.TreeList treeList1;

        public InspectionTreeListHelper(DevExpress.XtraTreeList.TreeList treeList1)
        {
            this.treeList1 = treeList1;
            this.treeList1.CellValueChanged += TreeList1_CellValueChanged;
            this.treeList1.GetNodeDisplayValue += TreeList1_GetNodeDisplayValue;
        }

        /// <summary>
        /// Only colValueType is changed: it shows the caption of the row's value type instead of
        /// the object itself.
        /// </summary>
        private void TreeList1_GetNodeDisplayValue(object sender, GetNodeDisplayValueEventArgs e)
        {
            var cidn = (sender as TreeList).GetDataRecordByNode(e.Node) as CustomInspectionItemDefinition;
            if (e.Column.Name == "colValueType")
                e.Value = cidn.ValueType.Caption;
        }

        private void TreeList1_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            var cidn = (sender as TreeList).GetDataRecordByNode(e.Node) as CustomInspectionItemDefinition;

            switch (e.Column.Name)
            {
                case ("colName"):
                    cidn.XElement.SetElementValue(MStructure.Name.StringValue, e.Value);
                    break;

                // The edited value is a GlobalParameterDataType, and only its Id is written to the
                // XML.
                case ("colValueType"):
                    cidn.XElement.SetElementValue(MStructure.IT_DataType.StringValue, (e.Value as InterLayer.Common.GlobalParameterDataType).Id);
                    break;
            }
        }

        #region IDisposable Members

        private bool isDisposed = false;
        /// <summary>
        /// Removes only the cell-change handler; GetNodeDisplayValue stays attached to the tree.
        /// </summary>
        public void Dispose()
        {
            lock (this)
            {
                if (!isDisposed)
                {
                    if (treeList1 != null) treeList1.CellValueChanged -= TreeList1_CellValueChanged;
                    treeList1 = null;
                    isDisposed = true;
                }
            }
        }
        #endregion
    }
}
