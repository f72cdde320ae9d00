/*
 * Opens an inspection in a dialog, with the date row in a date field at the top and the answer
 * rows in a tree whose answer cell offers that item's predefined values. Every edit is written
 * straight into the rows as it happens. The constructor therefore snapshots the answers and the
 * date first, and Cancel runs RollBackChanges to put them back. OK only closes the dialog, and
 * CommitChanges passes the edited copy on through the imported object when the dialog was built
 * from one. In the read-only modes the tree and the date field are locked and OK is hidden.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList;
using Manager.AppUtility;
using Manager.Database.DataSets;
using Manager.Database.InterlayerTools;
using Manager.Helpers;

namespace Manager.InspectionControls
{
    /// <summary>
    /// Shows the rows of an inspection (its date and the answer to each item) and lets the user
    /// change the answers, unless the editor is opened read-only.
    /// </summary>
    public partial class EditInspection : XtraForm
    {
        private readonly InspectionViewObject inspection;
        /// <summary>
        /// Null when the editor was built from an InspectionViewObject alone, and then
        /// CommitChanges does nothing.
        /// </summary>
        private readonly InspectionInterlayerObject imported;
        // The answers as they were when the editor opened, for RollBackChanges.
        private readonly List<MPredefinedValue> openedValues;
        /// <summary>
        /// Null when the inspection has no date row or its date is unset.
        /// </summary>
        private readonly DateTime? openedDate;
        /// <summary>
        /// Fixed at construction; EditInspection_Load turns it into the tree's Editable flag, the
        /// date field's Enabled flag and the Visible flag of OK.
        /// </summary>
        private readonly bool editable;
        DealerSpecificPropertiesBase DealerSpecificProperties = DealerSpecificPropertiesBase.Current;

        /// <summary>
        /// Private, so every instance gets its rows and mode through a public constructor, which
        /// chains here to build the controls first.
        /// </summary>
        private EditInspection()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Edits the inspection's own rows (an autotest step's inspection); the read-only modes show
        /// them only.
        /// </summary>
        public EditInspection(InspectionViewObject inspection, FunctionControlEditMode mode) : this()
        {
            this.inspection = inspection;
            // True for every mode except the five view-style modes listed: Edit gives true, while
            // ShownMode gives false.
            editable = mode != FunctionControlEditMode.View && mode != FunctionControlEditMode.ViewOnly && mode != FunctionControlEditMode.Readonly
                && mode != FunctionControlEditMode.ReadonlySwitching && mode != FunctionControlEditMode.ShownMode;
            // A positional snapshot in which the i-th entry is the i-th answer row's value in the
            // order Values yields them, so RollBackChanges can pair them up again.
            openedValues = inspection.Values.OfType<InspectionRowObject>().Select(x => x.Value).ToList();
            openedDate = inspection.Values.OfType<DateTimeRowObject>().FirstOrDefault()?.Value;
        }

        /// <summary>
        /// Edits the copy of a project's inspection; CommitChanges writes it into the project.
        /// </summary>
        public EditInspection(InspectionInterlayerObject imported, bool editable) : this(imported.Edited, editable ? FunctionControlEditMode.Edit : FunctionControlEditMode.View)
        {
            // The inspection shown and edited is imported.Edited, passed on by the chained
            // constructor; editable true maps to Edit and false maps to View.
            this.imported = imported;
        }

        public void CommitChanges()
        {
            imported?.CommitChanges();
        }

        /// <summary>
        /// Restores the answers by position and then the date. If the row count changed since
        /// opening, only the first min(rows, snapshot) rows are restored, so 4 rows against 3 saved
        /// values leaves the fourth row as edited.
        /// </summary>
        public void RollBackChanges()
        {
            var rows = inspection.Values.OfType<InspectionRowObject>().ToList();
            for (int i = 0; i < rows.Count && i < openedValues.Count; i++)
            {
                rows[i].Value = openedValues[i];
            }
            var dateRow = inspection.Values.OfType<DateTimeRowObject>().FirstOrDefault();
            if (dateRow != null)
            {
                dateRow.Value = openedDate;
            }
        }

        private void EditInspection_Load(object sender, EventArgs e)
        {
            this.Icon = DealerSpecificProperties.DealerIcon;
            Text = inspection.BaseInterlayerObjectDefinition?.Caption;
            // Only the answer rows go into the tree, because the date row is shown in editTestDate
            // instead.
            treeList1.DataSource = inspection.Values.OfType<InspectionRowObject>().ToList();
            treeList1.OptionsBehavior.Editable = editable;
            editTestDate.EditValue = inspection.Values.OfType<DateTimeRowObject>().FirstOrDefault()?.Value;
            editTestDate.Enabled = editable;
            btnOK.Visible = editable;
        }

        /// <summary>
        /// An answer cell offers the answers of that item's own value type.
        /// </summary>
        private void treeList1_CustomNodeCellEdit(object sender, GetCustomNodeCellEditEventArgs e)
        {
            // Only the answer column of an answer row gets the combo box; every other cell keeps
            // the column's default editor.
            if (e.Column != colValue || !(treeList1.GetDataRecordByNode(e.Node) is InspectionRowObject row))
            {
                return;
            }
            // A new editor is built for each request, so its item list always matches this row's
            // value type; DisableTextEditor limits input to the list.
            var editor = new RepositoryItemComboBox { TextEditStyle = TextEditStyles.DisableTextEditor };
            editor.Items.AddRange(row.InspectionDefinition.ParameterValueDataType.PredefinedValues.Select(x => new MPredefinedValue(x)).ToArray());
            // Writes the pick into the row at once, so a change reaches the inspection before OK
            // and has to be undone by Cancel.
            editor.EditValueChanged += (s, args) =>
            {
                if ((s as ComboBoxEdit)?.EditValue is MPredefinedValue value)
                {
                    row.Value = value;
                }
            };
            e.RepositoryItem = editor;
        }

        private void treeList1_CustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e)
        {
            if (e.Column == colValue && e.Value is MPredefinedValue value)
            {
                // Shows the value's Caption in place of the object's default text.
                e.DisplayText = value.Caption;
            }
        }

        private void editTestDate_EditValueChanged(object sender, EventArgs e)
        {
            var dateRow = inspection.Values.OfType<DateTimeRowObject>().FirstOrDefault();
            if (dateRow != null)
            {
                // A cleared field stores null in the date row.
                dateRow.Value = editTestDate.EditValue as DateTime?;
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Undoes the live edits before the dialog closes.
            RollBackChanges();
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private System.ComponentModel.IContainer components = null;
        private TreeList treeList1;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colName;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colValue;
        private PanelControl panelControl1;
        private SimpleButton btnOK;
        private SimpleButton btnCancel;
        private PanelControl panelControl2;
        private LabelControl lblTestDate;
        private DateEdit editTestDate;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Docking places the last-added control first, so the bottom button panel and the top date
        /// panel take their strips and the tree fills what is left.
        /// </summary>
        private void InitializeComponent()
        {
            this.treeList1 = new DevExpress.XtraTreeList.TreeList();
            this.colName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colValue = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.btnOK = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.panelControl2 = new DevExpress.XtraEditors.PanelControl();
            this.lblTestDate = new DevExpress.XtraEditors.LabelControl();
            this.editTestDate = new DevExpress.XtraEditors.DateEdit();
            this.SuspendLayout();
            // 
            // treeList1
            // 
            this.treeList1.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] { this.colName, this.colValue });
            this.treeList1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeList1.Name = "treeList1";
            this.treeList1.OptionsView.ShowIndicator = false;
            this.treeList1.CustomNodeCellEdit += new DevExpress.XtraTreeList.GetCustomNodeCellEditEventHandler(this.treeList1_CustomNodeCellEdit);
            this.treeList1.CustomColumnDisplayText += new DevExpress.XtraTreeList.CustomColumnDisplayTextEventHandler(this.treeList1_CustomColumnDisplayText);
            // 
            // colName
            // 
            this.colName.Caption = "Name";
            this.colName.FieldName = "Name";
            this.colName.Name = "colName";
            this.colName.OptionsColumn.AllowEdit = false;
            this.colName.Visible = true;
            this.colName.VisibleIndex = 0;
            // 
            // colValue
            // 
            this.colValue.Caption = "Value";
            this.colValue.FieldName = "Value";
            this.colValue.Name = "colValue";
            this.colValue.Visible = true;
            this.colValue.VisibleIndex = 1;
            // 
            // panelControl1
            // 
            // Sized to the dialog's width before its buttons come in, so they keep their place at its right edge.
            this.panelControl1.Size = new System.Drawing.Size(500, 40);
            this.panelControl1.Controls.Add(this.btnOK);
            this.panelControl1.Controls.Add(this.btnCancel);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelControl1.Name = "panelControl1";
            // 
            // btnOK
            // 
            this.btnOK.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnOK.Location = new System.Drawing.Point(334, 8);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnCancel.Location = new System.Drawing.Point(415, 8);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // panelControl2
            // 
            this.panelControl2.Controls.Add(this.lblTestDate);
            this.panelControl2.Controls.Add(this.editTestDate);
            this.panelControl2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelControl2.Height = 36;
            this.panelControl2.Name = "panelControl2";
            // 
            // lblTestDate
            // 
            this.lblTestDate.Location = new System.Drawing.Point(8, 11);
            this.lblTestDate.Name = "lblTestDate";
            this.lblTestDate.Text = ResourceDealer.Properties.Resources.Testdate;
            // 
            // editTestDate
            // 
            this.editTestDate.Location = new System.Drawing.Point(110, 8);
            this.editTestDate.Name = "editTestDate";
            this.editTestDate.Size = new System.Drawing.Size(180, 20);
            this.editTestDate.EditValueChanged += new System.EventHandler(this.editTestDate_EditValueChanged);
            // 
            // EditInspection
            // 
            this.ClientSize = new System.Drawing.Size(500, 400);
            this.Controls.Add(this.treeList1);
            this.Controls.Add(this.panelControl2);
            this.Controls.Add(this.panelControl1);
            this.Name = "EditInspection";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Load += new System.EventHandler(this.EditInspection_Load);
            this.ResumeLayout(false);
        }
    }
}
