/*
 * Edits the values of one custom inspection in a tree whose rows are CIDRowObject items, linked
 * into a hierarchy by their definitions' Id and ParentId. The constructor saves the inspection's
 * original test date in a closure before any edit. Picking a value in the lookup editor sets the
 * focused row, copies a matching value down to its descendants and recalculates parent status. OK
 * commits the inspection. Cancel restores the test date and rebuilds every row's value and name
 * from its definition XML.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using Manager.AppUtility;
using DevExpress.XtraEditors.Repository;
using Manager.Helpers;
using Manager.Database.DataSets;
using Manager.Database.InterlayerTools;
using Manager.Util;
using InterLayer;
using InterLayer.Common;
using static InterLayer.InterLayer;

namespace Manager.InspectionControls
{
    using System.Xml.Linq;

    public partial class EditCustomInspection : XtraForm
    {
        private CustomInspectionBaseObject inspection;
        /// <summary>
        /// Read once when the form is created; Load uses it only for the window icon.
        /// </summary>
        DealerSpecificPropertiesBase DealerSpecificProperties = DealerSpecificPropertiesBase.Current;
        /// <summary>
        /// Stays Edit unless the constructor passes another mode; View hides the date editor and
        /// makes the tree read-only in Load.
        /// </summary>
        FunctionControlEditMode editmode = FunctionControlEditMode.Edit;
        /// <summary>
        /// Set by the public constructor and called by RollBackChanges, so RollBackChanges needs
        /// that constructor to have run.
        /// </summary>
        private Action restoreTestDate;

        private EditCustomInspection()
        {
            InitializeComponent();
        }

        public EditCustomInspection(CustomInspectionBaseObject inspection, FunctionControlEditMode mode) : this()
        {
            this.inspection = inspection;
            this.editmode = mode;
            var originalTestDate = inspection.TestDate;
            // The local copy keeps the starting date, so later writes from
            // editTestDate_EditValueChanged don't change what is restored.
            this.restoreTestDate = () => this.inspection.TestDate = originalTestDate;
        }

        public void CommitChanges()
        {
            inspection.CommitChanges();
        }

        public void RollBackChanges()
        {
            restoreTestDate();
            // Each row's value comes from the Value element of its definition XML, parsed as an
            // int and looked up among the global predefined values. If that element reads "3", the
            // row gets the global value with Id 3, or a wrapper around null when none matches.
            foreach (var value in inspection.Values.Cast<CIDRowObject>())
            {
                value.Value = new MPredefinedValue(IntLayer.ParameterDataTypes.PredefinedValues.FirstOrDefault(x => x.Id == int.Parse(value.Definition.XElement.Element(MStructure.Value.StringValue).Value)));
                value.Name = value.Definition.XElement.Element(MStructure.Name.StringValue).Value;
            }
            // Status is recalculated once, starting from the last row. Last() throws when Values
            // is empty.
            this.inspection.CalculateParentStatus(inspection.Values.Last() as CIDRowObject, (inspection.Values.Last() as CIDRowObject).Value.Definition);
            if (this.inspection.TreeVieeDataInfo != null)
                this.inspection.TreeVieeDataInfo.Status = this.inspection.Status;
        }

        private void treeList1_CustomNodeCellEdit(object sender, GetCustomNodeCellEditEventArgs e)
        {
        }

        /// <summary>
        /// Fills the value column's lookup with only the predefined values of that row's own value
        /// type. The list shows all of them at once without scrolling, and a null choice is not
        /// allowed.
        /// </summary>
        private void treeList1_CustomNodeCellEditForEditing(object sender, GetCustomNodeCellEditEventArgs e)
        {
            if (e.Column == colValue)
            {
                var vv = (sender as TreeList).GetDataRecordByNode(e.Node) as CIDRowObject;
                var items= (from x in vv.Definition.ValueType.PredefinedValues select new MPredefinedValue(x)).ToList(); ;

                repositoryItemLookUpEdit2.ValueMember = "Value";
                repositoryItemLookUpEdit2.DisplayMember = "Caption";

                repositoryItemLookUpEdit2.DataSource = items;
                repositoryItemLookUpEdit2.ShowHeader = false;
                repositoryItemLookUpEdit2.TextEditStyle = TextEditStyles.HideTextEditor;
                repositoryItemLookUpEdit2.DropDownRows = items.Count;
                repositoryItemLookUpEdit2.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
                repositoryItemLookUpEdit2.Buttons[0].IsLeft = true;

                e.RepositoryItem = repositoryItemLookUpEdit2;
            }
        }

        private void repositoryItemLookUpEdit2_CustomDisplayText(object sender, CustomDisplayTextEventArgs e)
        {
            if (e.Value != null && e.Value is MPredefinedValue)
                e.DisplayText = (e.Value as MPredefinedValue).Caption;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // RollBackChanges runs in this handler, before the modal dialog loop closes the form
            // on the Cancel result.
            DialogResult = DialogResult.Cancel;
            RollBackChanges();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            CommitChanges();
            DialogResult = DialogResult.OK;
            Close();
        }

        private void EditCustomInspection_Load(object sender, EventArgs e)
        {
            this.Icon = DealerSpecificProperties.DealerIcon;
            lblTestDate.Text = IntLayer.MeasurementParameters.GetById(1).Caption;
            // The key and parent field names set in the designer turn this flat list into a tree.
            treeList1.DataSource = inspection.Values;
            treeList1.ExpandAll();
            treeList1.OptionsBehavior.Editable = this.editmode == FunctionControlEditMode.View ? false : true;
            editTestDate.EditValue = inspection.TestDate;
            editTestDate.Visible = this.editmode == FunctionControlEditMode.View ? false : true;
            lblTestDate.Visible= this.editmode == FunctionControlEditMode.View ? false : true;
        }

        /// <summary>
        /// Walks every descendant, depth first. A node changes only if its own value type has a
        /// predefined value with this id; any other node keeps its value, but its children are
        /// still visited.
        /// </summary>
        private static void setChildValues(TreeList tree, TreeListNodes nodes, int dataTypeId)
        {
            foreach (TreeListNode subnode in nodes)
            {
                var treenode = tree.GetDataRecordByNode(subnode) as CIDRowObject;
                var predfinedValue = treenode.Definition.ValueType.PredefinedValues.FirstOrDefault(x => x.Id == dataTypeId);
                if (predfinedValue != null)
                {
                    treenode.Value = new MPredefinedValue(predfinedValue);
                }
                setChildValues(tree, subnode.Nodes, dataTypeId);
            }
        }

        private void repositoryItemLookUpEdit2_EditValueChanged(object sender, EventArgs e)
        {
            var ledit = sender as LookUpEdit;
            var val = ledit.EditValue.ToString();
            // The editor's value member is "Value", so EditValue is cast to an int and used as an
            // Id in the global predefined list.
            var item = new MPredefinedValue(IntLayer.ParameterDataTypes.PredefinedValues.FirstOrDefault(x => x.Id == (int)ledit.EditValue));
            IRowObject realitem = treeList1.GetDataRecordByNode(treeList1.FocusedNode) as IRowObject;

            (realitem as CIDRowObject).Value = item;
            
            // Only the subtree under the focused node is overwritten; its ancestors are updated by
            // the status recalculation below.
            setChildValues(treeList1, treeList1.FocusedNode.Nodes, item.Value);

            this.inspection.CalculateParentStatus(realitem as CIDRowObject, (realitem as CIDRowObject).Value.Definition);
            // The tree is refreshed because the recursive child updates set values on the data
            // objects, not through the tree.
            treeList1.Refresh();
        }

        private void treeList1_CustomDrawNodeCell(object sender, CustomDrawNodeCellEventArgs e)
        {
        }

        private void treeList1_CustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e)
        {
            var treelist = sender as TreeList;
            if (e.Column == colValue)
            {
                // Shows the caption of the global predefined value whose Id equals the cell value.
                var gdtpv = IntLayer.ParameterDataTypes.PredefinedValues.FirstOrDefault(x => x.Id == (int)e.Value);
                var rowObject = treelist.GetDataRecordByNode(e.Node);
                e.DisplayText = gdtpv.Caption;
            }
        }

        private void editTestDate_EditValueChanged(object sender, EventArgs e)
        {
            DateEdit de = sender as DateEdit;
            this.inspection.TestDate = de.DateTime;
        }

        private void lblTestDate_Resize(object sender, EventArgs e)
        {
            // Keeps the date editor 5 pixels to the right of the label, so it moves when Load sets
            // the label text and the label's width changes.
            editTestDate.Left = lblTestDate.Right + 5;
        }
    }
}
