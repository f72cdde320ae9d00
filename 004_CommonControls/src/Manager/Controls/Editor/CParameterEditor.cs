/*
 * Builds one row of a parameter form: a right-aligned caption label, an editor control chosen by
 * the value type of an IMeasurementViewValue, and a status combo for value-unit types. The main
 * constructor stores the value and its sibling collection, subscribes to the value's
 * PropertyChanged, asks createEditor for a control placed right of the caption, sizes the row
 * around it and adds it as the last child, which ResetValue and SelectEditor rely on. Editor
 * change handlers copy the edited value into TempValue while holding the IsLoading flag, and
 * ViewValue_PropertyChanged pushes model changes back into the editor unless that flag is set, so
 * the two directions do not feed each other. CommitValue later moves TempValue into Value along
 * the value's child chain and commits the pending status.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Repository;
using Manager.AppUtility;
using Manager.Database.Attributes;
using Manager.Database.GUIDataHelper;
using Manager.Database.Interfaces;
using Manager.Database.StructureDefinition;
using Manager.Util;
using InterLayer;
using InterLayer.Common.CommonSimpleNodes;
using InterLayer.Common.Statuses;
using static InterLayer.DedicatedBoolVariants;

namespace Manager.Controls.Editor
{
    public partial class CParameterEditor : DevExpress.XtraEditors.XtraUserControl, INotifyPropertyChanged, IBasicControl
    {
        #region progerties

        /// <summary>
        /// Raised only from Editor_ClosePopup, with the reference editor as sender, when its popup
        /// closes.
        /// </summary>
        public event EventHandler NeedRedraw;

        /// <summary>
        /// The value this row edits; the main constructor subscribes ViewValue_PropertyChanged to
        /// it before the editor is built.
        /// </summary>
        private IMeasurementViewValue viewValue;
        /// <summary>
        /// Assigning through this setter only swaps the reference and does not move the
        /// PropertyChanged subscription made in the constructor.
        /// </summary>
        public IMeasurementViewValue MvvValue
        {
            get { return viewValue; }
            set { viewValue = value; }
        }
        /// <summary>
        /// Control returned by createEditor; stays null when the value type gets no editor, and
        /// then it is never added to Controls.
        /// </summary>
        private Control editor;
        public Control Editor
        {
            get { return editor; }
            set { editor = value; }
        }
        private string objectPresentation;
        public string ObjectPresentation
        {
            get
            {
                return objectPresentation;
            }

            set
            {
                objectPresentation = value;
            }
        }
        /// <summary>
        /// Sibling values of the same form, read by the limit and selection-from-file branches of
        /// createEditor, by the reference editor, by comboBoxSelectionFromFile_QueryPopUp and by
        /// FuseType_Changed.
        /// </summary>
        private MvvCollection valuesCollection;
        public MvvCollection ValuesCollection
        {
            get { return valuesCollection; }
            set { valuesCollection = value; }
        }
        #endregion

        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        /// <summary>
        /// Сброс значения
        /// </summary>
        internal void ResetValue()
        {
            // CValueUnitEdit is tested before BaseEdit, so it always takes its own ResetValue
            // path; any other editor type, or a null Editor, yields an empty key and nothing is
            // reset.
            string tyypee = Editor is CValueUnitEdit ? "Manager.Controls.Editor.CValueUnitEdit" : Editor is BaseEdit ? "DevExpress.XtraEditors.BaseEdit" : string.Empty;


            // The reset acts on the last child control rather than on Editor, which works because
            // the constructor adds the editor after the two designer controls.
            switch (tyypee)
            {
                case "DevExpress.XtraEditors.BaseEdit":
                    (Controls[Controls.Count - 1] as DevExpress.XtraEditors.BaseEdit).EditValue = null;
                    break;

                case "Manager.Controls.Editor.CValueUnitEdit":
                    (Controls[Controls.Count - 1] as CValueUnitEdit).ResetValue();
                    break;            }
        }
        /// <summary>
        /// select editor in this control; the editor is always the last control
        /// </summary>
        internal void SelectEditor()
        {
            // The designer adds lblCaption and then comboStatus, and the constructor appends the
            // editor last; if no editor was created, the last child is comboStatus and that is
            // what gets selected.
            Control control2=this.Controls[this.Controls.Count - 1];

            if (control2 is CValueUnitEdit)
                (control2 as CValueUnitEdit).SelectEditor();
            else control2.Select();
        }

        /// <summary>
        /// Control visibility
        /// </summary>
        /// <param name="visible"></param>
        public void SetVisible(bool visible)
        {            
            this.Visible = visible;            

        }        
        /// <summary>
        /// Determine the visibility of an atribute
        /// </summary>
        /// <param name="attributeName"></param>
        public void SetAttributeVisible(string attributeName,bool visible)
        { 
            // The editor hides the attribute in its own list first when it supports IBasicControl.
            if(Editor is IBasicControl)
                (Editor as IBasicControl).SetAttributeVisible(attributeName,visible);
            
            // When an attribute is hidden and the pending value is not among the attributes, the
            // pending value falls back to the first attribute; with an empty attribute list
            // TempValue is left as it is.
            if (!visible && !MvvValue.Attributes.Contains(MvvValue.TempValue))
                if (MvvValue.Attributes.Any())
                    MvvValue.TempValue = MvvValue.Attributes[0];
            

        }
        /// <summary>
        /// Set the edit value
        /// </summary>
        /// <param name="editvalue"></param>
        public void SetValue(object editvalue)
        {
            (Editor as IBasicControl).SetValue(editvalue);
        }

        /// <summary>
        /// Builds only the designer layout; the three-argument constructor chains here before
        /// adding the editor.
        /// </summary>
        public CParameterEditor()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Handles the properties which need to be shown
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ViewValue_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Mirrors changes of the edited value into the controls; layout is suspended so
            // several visibility or value changes are applied in one pass.
            IMeasurementViewValue viewValue;
            viewValue = sender as IMeasurementViewValue;

            SuspendLayout();
            switch (e.PropertyName)
            {
                case "TempValue":
                    // IsLoading is set by the editor handlers while they write TempValue, so a
                    // change that came from the editor is not written back into it.
                    if (viewValue.IsLoading) break;
                    // BaseEdit is tested first; a CValueUnitEdit refreshes itself from its own
                    // value through SetEditValue(true) instead of taking TempValue directly.
                    if (Editor is BaseEdit)
                        (Editor as DevExpress.XtraEditors.BaseEdit).EditValue = viewValue.TempValue;
                    else if (Editor is CValueUnitEdit)
                        (Editor as CValueUnitEdit).SetEditValue(true);


                    break;
                // The editor and the status combo are shown or hidden together, while the caption
                // stays visible.
                case "Available":
                    // Editor is still null while createEditor runs, so property changes raised
                    // during editor construction reach this method but touch no controls.
                    if (Editor != null)
                    {
                        Editor.Visible = viewValue.Available;
                        comboStatus.Visible = viewValue.Available;
                    }
                    break;

                case "TempStatus":
                    // Real values and missing values show an empty status box; any other status
                    // shows its caption.
                    if (viewValue.TempStatus==GeneralStatus.RealValue ||
                       viewValue.TempStatus==GeneralStatus.ValueMissing)
                        comboStatus.EditValue = null; else
                        comboStatus.EditValue = viewValue.TempStatus.Caption;
                    break;

                // Same handling as Available, driven by the Visible flag instead.
                case "Visible":

                    if (Editor != null)
                    {
                        Editor.Visible = viewValue.Visible;
                        comboStatus.Visible = viewValue.Visible;
                    }
                    break;
            }
            ResumeLayout();
        }

        /// <summary>
        /// Wires one value into the row; topPosition is the vertical offset the owning form gives
        /// this row.
        /// </summary>
        public CParameterEditor(IMeasurementViewValue result, MvvCollection values, int topPosition)
            :this()
        {
            try
            {
                this.ValuesCollection = values;

                // Editable is read once here; a later change of it does not enable or disable the
                // row.
                this.Enabled = result.Editable;

                this.MvvValue = result;
                // Subscribed before createEditor, so TempValue assignments made while the editor
                // is built already raise this handler.
                this.MvvValue.PropertyChanged += new PropertyChangedEventHandler(ViewValue_PropertyChanged);
                this.Top = topPosition;
               
                this.Left = 2;
                this.lblCaption.Text = result.Name;


                // The editor starts 5 px right of the caption: the designer label sits at x 3 with
                // width 123, so Right is 126 and x is 131.
                this.Editor = createEditor(lblCaption.Right + 5);
                // Without an editor the row keeps its designer size and never gets a size handler
                // or a third child.
                if (Editor == null) return;

                // The status combo starts at x 253 from the designer; for example a 140 px date
                // editor at x 131 ends at 271, so the combo moves to 291 and the row widens to 291
                // + 71 + 5 = 367.
                if (Editor.Right > comboStatus.Left)
                {
                    comboStatus.Left = Editor.Right + 20;
                    this.Width = comboStatus.Right + 5;
                }

                // Row height follows the editor's bottom edge, and Editor_SizeChanged keeps it
                // that way after later resizes.
                this.Height = Editor.Bottom;
                Editor.SizeChanged += new EventHandler(Editor_SizeChanged);
                // Replaying Available syncs visibility before the editor is shown; as a result the
                // status combo's visibility matches Available for every editor type after
                // construction.
                ViewValue_PropertyChanged(MvvValue, new PropertyChangedEventArgs("Available"));
                // Added last so that Controls[Count - 1] is the editor for ResetValue and
                // SelectEditor.
                this.Controls.Add(Editor);

                
            }

            catch (Exception ex)
            {
                throw ex;
            }
        }
         /// <summary>
         /// Only acts for value-unit editors: it shrinks the caption to its text width and pulls
         /// the editor left to sit 5 px after it.
         /// </summary>
         public void LeftAlign() 
         {
             if (Editor is CValueUnitEdit) 
             {
                 // Horizontal auto size is switched on only long enough to measure the text, then
                 // turned off so the measured width is kept fixed.
                 lblCaption.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
                 int w = lblCaption.GetPreferredSize(lblCaption.Size).Width;

                 lblCaption.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
                 lblCaption.Width = w;
                 // The editor also moves 3 px lower than its current Top on each call.
                 this.Editor.Location = new Point(w + 5, this.Editor.Top+3 );
             }
             
         }
        /// <summary>
        /// Keeps the row as tall as the editor's bottom edge; for an editor at y 3 that grows to
        /// height 20, the row becomes 23 high.
        /// </summary>
        private void Editor_SizeChanged(object sender, EventArgs e)
        {
            Control editor=sender as Control;
            this.Height = editor.Bottom;
        }
        /// <summary>
        /// Configures the value edit Control
        /// </summary>
        /// <param name="x">Left</param>
        private Control createEditor(int x)
        {
            // Picks the editor by value type id; every branch places the control at (x, 3), and
            // most hide the border and copy EditValue into TempValue through a change handler. A
            // null result means the row gets no editor.
            switch (MvvValue.ValueType.Id)
            {
                // Date only: the pending value is shown when a committed Value exists, otherwise
                // today; NullDate MinValue with empty NullText makes MinValue display as blank.
                case (int)ValueTypeEnum.Date:

                    CDateEdit dateEdit = new CDateEdit();
                    hideBorder(dateEdit);
                    dateEdit.Width = 140;
                    dateEdit.Location = new Point(x, 3);
                    dateEdit.Properties.ShowToday = true;
                    dateEdit.Properties.VistaEditTime = DevExpress.Utils.DefaultBoolean.False;
                    // Attached before the initial EditValue is set, so the starting date already
                    // flows into TempValue through baseEdit_EditValueChanged.
                    dateEdit.EditValueChanged += baseEdit_EditValueChanged;
                    dateEdit.Properties.NullDate = DateTime.MinValue;
                    dateEdit.Properties.NullText = string.Empty;
                    if (MvvValue.Value != null)
                        dateEdit.EditValue = MvvValue.TempValue;
                    else
                        dateEdit.EditValue = DateTime.Today;
                    return dateEdit;

                // Time uses the general format "G" for display, editing and the mask; with no
                // committed value the editor stays empty.
                case (int)ValueTypeEnum.Time:
                    CTimeEdit timeEdit = new CTimeEdit();
                    hideBorder(timeEdit);
                    timeEdit.Location = new Point(x, 3);
                    timeEdit.Width = 140;
                    timeEdit.Properties.DisplayFormat.FormatString = "G";
                    timeEdit.Properties.EditFormat.FormatString = "G";
                    timeEdit.Properties.EditMask = "G";
                    timeEdit.Properties.NullText = string.Empty;
                    if (MvvValue.Value != null)
                        timeEdit.EditValue = MvvValue.TempValue;
                    // Attached after the initial value, so the starting time is not written back
                    // into TempValue.
                    timeEdit.EditValueChanged += baseEdit_EditValueChanged;
                    return timeEdit;

                // Date and time: null input is not allowed, and with no committed value the editor
                // starts at the current moment.
                case (int)ValueTypeEnum.DateTime:
                    CDateEdit dateEdit2 = new CDateEdit();
                    hideBorder(dateEdit2);
                    dateEdit2.Width = 140;
                    dateEdit2.Location = new Point(x, 3);
                    dateEdit2.Properties.ShowToday = true;
                    dateEdit2.Properties.VistaEditTime = DevExpress.Utils.DefaultBoolean.True;
                    dateEdit2.Properties.VistaDisplayMode = DevExpress.Utils.DefaultBoolean.True;
                    dateEdit2.Properties.DisplayFormat.FormatString = "G";
                    dateEdit2.Properties.EditFormat.FormatString = "G";
                    dateEdit2.Properties.EditMask = "G";
                    dateEdit2.Properties.NullText = string.Empty;
                    dateEdit2.Properties.NullDateCalendarValue = DateTime.MinValue;
                    dateEdit2.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
                    // Attached before the initial assignment, so that value reaches TempValue too.
                    dateEdit2.EditValueChanged += baseEdit_EditValueChanged;
                    if (MvvValue.Value != null)
                        dateEdit2.EditValue = MvvValue.TempValue;
                    else
                        dateEdit2.EditValue = DateTime.Now;
                    return dateEdit2;

                // Integers use mask "f0", which allows whole numbers only; the changing handler
                // enforces a minimum of 1 for phase parameters.
                case (int)ValueTypeEnum.Integer:
                    CSpinEdit spinEdit = new CSpinEdit();
                    hideBorder(spinEdit);
                    spinEdit.Properties.Mask.EditMask = "f0";
                    spinEdit.Location = new Point(x, 3);
                    spinEdit.EditValueChanging += baseEdit_EditValueChanging;
                    spinEdit.EditValueChanged += baseEdit_EditValueChanged;
                    // A pending value is shown through ValueToCaption; otherwise the default value
                    // is used when one exists. Both assignments run after the handlers are
                    // attached.
                    if (MvvValue.TempValue != null)
                    {
                        spinEdit.EditValue = DatasourceHelper.ValueToCaption(MvvValue.TempValue);
                    }
                    else
                    {
                        var n = MvvValue.GetDefaultValue();
                        if (n != null)
                            spinEdit.EditValue = n;
                    }
                    return spinEdit;

                // References that have a linked object open a ReferenceEditor popup instead of a
                // plain combo.
                case (int)ValueTypeEnum.ObjectRef:
                    if (MvvValue.HasReference)
                    {
                        return createPopupContainerEdit(MvvValue, ValuesCollection, new Point(x, 3));

                    }
                    CComboBoxEdit comboBackground2 = new CComboBoxEdit();
                    comboBackground2.Properties.CycleOnDblClick = false;
                    hideBorder(comboBackground2);
                    comboBackground2.Location = new Point(x, 3);

                    // The combo takes numeric input, may be emptied, and rebuilds its item list on
                    // each open in ComboBox_QueryPopUp.
                    comboBackground2.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
                    comboBackground2.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
                    comboBackground2.QueryPopUp += ComboBox_QueryPopUp;

                    comboBackground2.EditValueChanged += baseEdit_EditValueChanged;
                    if (MvvValue.TempValue != null)
                    {
                        comboBackground2.EditValue = MvvValue.TempValue;


                    }
                    // Free typing is blocked unless custom values are allowed, so the user must
                    // pick from the list.
                    if (!MvvValue.AllowCutomValues)
                        comboBackground2.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;

                    // Only visible attributes are listed; with no attributes the dropdown button
                    // is hidden and the combo acts as a plain text box.
                    if (MvvValue.Attributes.Any())
                    {
                        comboBackground2.Properties.Items.AddRange(MvvValue.Attributes.Where(item => item.Visible).ToList());
                    }
                    else
                    {
                        comboBackground2.Properties.Buttons[0].Visible = false;
                    }


                    return comboBackground2;
                // Value and value-with-unit share one composite editor that works directly on
                // MvvValue.
                case (int)ValueTypeEnum.ValueUnit:
                case (int)ValueTypeEnum.Value:
                    CValueUnitEdit valueUnitEdit = new CValueUnitEdit(MvvValue);

                    valueUnitEdit.ComboQueryPopUp += ValueUnitEdit_ComboQueryPopUp;
                    valueUnitEdit.Location = new Point(x, 3);

                    // The composite's pending value is copied back so the row starts from whatever
                    // the composite normalised it to.
                    MvvValue.TempValue = valueUnitEdit.MvvValue.TempValue;
                    valueUnitEdit.EditValueChanged += valueUnitEdit_EditValueChanged;

                    // The status combo sits 3 px right of the composite, e.g. x 131 and width 200
                    // put it at 334.
                    comboStatus.Left = x + valueUnitEdit.Width + 3;
                    // A non-real stored status becomes the pending status; its caption is shown
                    // unless the status is ValueMissing. The status combo is shown for this type
                    // whatever the status.
                    if (MvvValue.Status!=(GeneralStatus.RealValue))
                    {
                        MvvValue.SetTempStatus(MvvValue.Status);
                        if (MvvValue.TempStatus != GeneralStatus.ValueMissing) 
                            comboStatus.EditValue = MvvValue.TempStatus.Caption;
                    }
                    comboStatus.Visible = true;
                    return valueUnitEdit;

                // Value with unit where the choices come from a selection-from-file list; limits
                // and parameters are handled differently below.
                case (int)ValueTypeEnum.ValueUnitSelectionFromFile:
                    var sffuEdit= new CValueUnitEdit(MvvValue);
                    hideBorder(sffuEdit.GetEditor());
                    bool hasCustomValue = false;

                    sffuEdit.Location = new Point(x, 3);

                    MvvValue.TempValue = sffuEdit.MvvValue.TempValue;

                    comboStatus.Left = x + sffuEdit.Width + 3;
                    if (MvvValue.Status != (GeneralStatus.RealValue))
                    {
                        MvvValue.SetTempStatus(MvvValue.Status);
                        comboStatus.EditValue = MvvValue.TempStatus.Caption;
                    }
                    if (MvvValue is MvvLimit)
                    {
                        // A limit's editors are disabled when any fuse-type parameter in the
                        // collection currently holds the pair named "Custom"; otherwise they are
                        // enabled with hasCustomValue, which stays false here.
                        if (valuesCollection.OfType<MvvParameter>().Where(y => y.Values.Count > 0 && y.Values[0].DataParameterChildType == InterLayer.Common.CommonSimpleNodes.ParameterChildType.FuseType).Where(z => z.TempValue is CaptionNamePair && (z.TempValue as CaptionNamePair).Name.Equals("Custom")).Any())
                            sffuEdit.DisableEditors();
                        else
                            sffuEdit.EnableEditors(hasCustomValue);
                    }
                    else 
                    {
                        // For non-limits the list is rebuilt on each open and once right now, so
                        // items exist before the initial value is applied.
                        sffuEdit.ComboQueryPopUp += comboBoxSelectionFromFile_QueryPopUp;
                        comboBoxSelectionFromFile_QueryPopUp(sffuEdit, null);
                    }
                    // Applied after the list is filled so the pending value can match an item.
                    if (MvvValue.TempValue != null)
                        sffuEdit.GetEditor().EditValue = MvvValue.TempValue;
                    return sffuEdit;

                // Value type id 47 gets no editor; the constructor then returns early.
                case 47:
                    return null;

                // Lookup with two pairs from the true/false type: the Caption is shown, the
                // ToString form is the Name that gets stored.
                case (int)ValueTypeEnum.Status:
                    CCaptionNameLookUpEdit statusEdit = new CCaptionNameLookUpEdit();
                    hideBorder(statusEdit);
                    statusEdit.Location = new Point(x, 3);

                    // The changing handler turns the chosen pair into its Name string and
                    // CustomDisplayText maps that string back to a caption, so EditValue and
                    // TempValue hold only the Name.
                    statusEdit.EditValueChanging += combo_EditValueChanging;
                    statusEdit.EditValueChanged += baseEdit_EditValueChanged;
                    statusEdit.CustomDisplayText += combo_CustomDisplayText;
                    statusEdit.Properties.NullText = "";
                    statusEdit.Closed += CCaptionNameLookUpEdit_Closed;
                    var status1 = new InterLayer.TrueFalseBool(InterLayer.DedicatedBoolVariants.TrueFalseEnum.True);
                    var status2 = new InterLayer.TrueFalseBool(InterLayer.DedicatedBoolVariants.TrueFalseEnum.False);
                    List<CaptionNamePair> list10 = new List<CaptionNamePair>();
                    list10.Add(new CaptionNamePair(status1.Caption, status1.ToString()));
                    list10.Add(new CaptionNamePair(status2.Caption, status2.ToString()));
                    statusEdit.Values = list10;
                    statusEdit.Properties.ShowHeader = false;
                    statusEdit.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
                    statusEdit.Properties.DropDownRows = list10.Count;
                    // Matches the pending value against pair Names ignoring case; no match leaves
                    // the lookup empty.
                    if (MvvValue.TempValue != null)
                        statusEdit.EditValue = list10.FirstOrDefault(y => y.Name.ToLower().Equals(MvvValue.TempValue.ToString().ToLower()));
                    return statusEdit;

                // Same pattern as the status lookup, built from the yes/no variants.
                case (int)ValueTypeEnum.ThreeState:

                    CCaptionNameLookUpEdit yesNoStatusEdit = new CCaptionNameLookUpEdit();
                    hideBorder(yesNoStatusEdit);
                    yesNoStatusEdit.Location = new Point(x, 3);

                    yesNoStatusEdit.EditValueChanging += combo_EditValueChanging;
                    yesNoStatusEdit.EditValueChanged += baseEdit_EditValueChanged;
                    yesNoStatusEdit.CustomDisplayText += combo_CustomDisplayText;
                    yesNoStatusEdit.Properties.NullText = "";
                    yesNoStatusEdit.Closed += CCaptionNameLookUpEdit_Closed;
                    var yn1 = new InterLayer.YesNoBool(InterLayer.DedicatedBoolVariants.YesNoBoolEnum.Yes);
                    var yn2 = new InterLayer.YesNoBool(InterLayer.DedicatedBoolVariants.YesNoBoolEnum.No);
                    List<CaptionNamePair> list20 = new List<CaptionNamePair>();
                    list20.Add(new CaptionNamePair(yn1.Caption, yn1.ToString()));
                    list20.Add(new CaptionNamePair(yn2.Caption, yn2.ToString()));
                    var list21 = new TypedBindingList<CaptionNamePair>(list20, new string[] { "Caption" }, "CaptionNamePair");
                    yesNoStatusEdit.Values = list20;
                    yesNoStatusEdit.Properties.ShowHeader = false;
                    yesNoStatusEdit.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
                    yesNoStatusEdit.Properties.DropDownRows = list20.Count;
                    if (MvvValue.TempValue != null)
                        yesNoStatusEdit.EditValue = list20.FirstOrDefault(y => y.Name.ToLower().Equals(MvvValue.TempValue.ToString().ToLower()));
                    return yesNoStatusEdit;

                // Same pattern again, built from the pass/fail variants.
                case (int)ValueTypeEnum.Result:
                    CCaptionNameLookUpEdit passFailEdit = new CCaptionNameLookUpEdit();
                    hideBorder(passFailEdit);
                    passFailEdit.Location = new Point(x, 3);

                    passFailEdit.EditValueChanging += combo_EditValueChanging;
                    passFailEdit.EditValueChanged += baseEdit_EditValueChanged;
                    passFailEdit.CustomDisplayText += combo_CustomDisplayText;
                    passFailEdit.Properties.NullText = "";
                    passFailEdit.Closed += CCaptionNameLookUpEdit_Closed;
                    var pf1 = new InterLayer.PassFailBool(InterLayer.DedicatedBoolVariants.PassFailEnum.Pass);
                    var pf2 = new InterLayer.PassFailBool(InterLayer.DedicatedBoolVariants.PassFailEnum.Fail);
                    List<CaptionNamePair> list30 = new List<CaptionNamePair>();
                    list30.Add(new CaptionNamePair(pf1.Caption, pf1.ToString()));
                    list30.Add(new CaptionNamePair(pf2.Caption, pf2.ToString()));
                    var list31 = new TypedBindingList<CaptionNamePair>(list30, new string[] { "Caption" }, "List");
                    passFailEdit.Values = list30;
                    passFailEdit.Properties.ShowHeader = false;
                    passFailEdit.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
                    passFailEdit.Properties.DropDownRows = list30.Count;
                    if (MvvValue.TempValue != null)
                        passFailEdit.EditValue = list30.FirstOrDefault(y => y.Name.ToLower().Equals(MvvValue.TempValue.ToString().ToLower()));
                    return passFailEdit;

                // Parameters and results go to CreateDefaultEditor; limits get a combo or text box
                // depending on their region values; anything else gets a text box.
                default:
                    if (this.MvvValue is MvvParameter || this.MvvValue is MvvResult)
                        return CreateDefaultEditor(x);

                    else if (this.MvvValue is MvvLimit)
                    {
                        // Limits defined by OptionRef get no editor.
                        if (MvvValue.ObjectDefinitionId == ((int)ObjectDefinitionEnum.OptionRef))
                        {
                            return null;
                        }
                        // When the result limit has values for this region, a combo is used,
                        // preselected with the first default value for the region and then
                        // overridden by a pending value.
                        if ((MvvValue as MvvLimit).ObjectDefinition.ResultLimit.Values.GetByRegion(MvvValue.Region, !Constants.Nadstandard).Count > 0)
                        {
                            CComboBoxEdit comboBackground3 = new CComboBoxEdit();
                            comboBackground3.Properties.CycleOnDblClick = false;
                            hideBorder(comboBackground3);
                            comboBackground3.Location = new Point(x, 3);
                            comboBackground3.EditValue =
                                (MvvValue as MvvLimit).ObjectDefinition.ResultLimit.DefaultValues.GetByRegion(MvvValue.Region, !Constants.Nadstandard).FirstOrDefault();
                            if (MvvValue.TempValue != null)
                                comboBackground3.EditValue = MvvValue.TempValue;

                            comboBackground3.QueryPopUp += ComboBox_QueryPopUp;
                            comboBackground3.EditValueChanged += baseEdit_EditValueChanged;
                            if (!MvvValue.AllowCutomValues)
                                comboBackground3.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;


                            return comboBackground3;
                        }
                        // Limit without regional values: plain text, filled from the pending value
                        // as a string only when a committed Value exists.
                        CTextEdit textEdit = new CTextEdit();
                        hideBorder(textEdit);
                        textEdit.Location = new Point(x, 3);
                        if (MvvValue.Value != null)
                            textEdit.EditValue = MvvValue.TempValue.ToString();
                        textEdit.EditValueChanged += baseEdit_EditValueChanged;
                        return textEdit;

                    }
                    // Fallback for other value kinds; same text rule as for limits.
                    var textEdit2 = new CTextEdit();
                    hideBorder(textEdit2);
                    textEdit2.Location = new Point(x, 3);
                    if (MvvValue.Value != null)
                        textEdit2.EditValue = MvvValue.TempValue.ToString();
                    textEdit2.EditValueChanged += baseEdit_EditValueChanged;
                    return textEdit2;
            }
        }
        /// <summary>
        /// Creates a default Editor with attributes or without
        /// </summary>
        /// <param name="x">Left</param>
        /// <returns>Control</returns>
        private Control CreateDefaultEditor(int x)
        {
            // With attributes the value is picked from a list, or from the reference popup when it
            // has a linked object.
            if (MvvValue.Attributes.Any())
            {
                if (MvvValue.HasReference)
                {
                    return createPopupContainerEdit(MvvValue, ValuesCollection, new Point(x, 3));

                }
                var comboBackground2 = new CComboBoxEdit();
                comboBackground2.Properties.CycleOnDblClick = false;
                hideBorder(comboBackground2);
                comboBackground2.Location = new Point(x, 3);

                if (MvvValue.TempValue != null)
                    comboBackground2.EditValue = MvvValue.TempValue;

                if (!MvvValue.AllowCutomValues)
                    comboBackground2.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
                // Only visible attributes are listed; ComboBox_QueryPopUp refreshes them each time
                // the list opens.
                comboBackground2.Properties.Items.AddRange(MvvValue.Attributes.Where(item => item.Visible).ToList());
                comboBackground2.QueryPopUp += ComboBox_QueryPopUp;
                comboBackground2.EditValueChanged += baseEdit_EditValueChanged;

                // Values must hold at least one entry here; for fuse types a second handler resets
                // dependent selection-from-file values on every change.
                if (MvvValue.Values[0].DataParameterChildType == InterLayer.Common.CommonSimpleNodes.ParameterChildType.FuseType)
                    comboBackground2.EditValueChanged += FuseType_Changed;

                return comboBackground2;
            }
            else
            {
                // Without attributes the combo is a text box with its dropdown hidden, starting
                // from the default value unless a pending value overrides it.
                var comboBackground2 = new CComboBoxEdit();
                comboBackground2.Properties.CycleOnDblClick = false;
                hideBorder(comboBackground2);
                comboBackground2.Location = new Point(x, 3);

                comboBackground2.EditValue = MvvValue.GetDefaultValue();
                if (MvvValue.TempValue != null)
                    comboBackground2.EditValue = MvvValue.TempValue;
                if (!MvvValue.AllowCutomValues)
                    comboBackground2.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
                comboBackground2.Properties.Buttons[0].Visible = false;
                // Attached after the initial values, so they are not copied back into TempValue.
                comboBackground2.EditValueChanged += baseEdit_EditValueChanged;
                return comboBackground2;
            }
        }
        /// <summary>
        /// Cancelling the dropdown clears the selection, so Escape empties the lookup instead of
        /// keeping the old choice.
        /// </summary>
        void CCaptionNameLookUpEdit_Closed(object sender, ClosedEventArgs e)
        {
            if (e.CloseMode == PopupCloseMode.Cancel)
                (sender as CCaptionNameLookUpEdit).EditValue = null;
        }
        //Обработчик события открытия выпадающего списка, для обновления списка.
        private void ValueUnitEdit_ComboQueryPopUp(object sender, CancelEventArgs e)
        {
            // The list is rebuilt from visible attributes each time it opens, so attributes hidden
            // through SetAttributeVisible disappear without rebuilding the editor.
            ComboBoxEdit comboBackground9 = (sender as CValueUnitEdit).GetEditor();
            comboBackground9.Properties.Items.Clear();
            comboBackground9.Properties.Items.AddRange(MvvValue.Attributes.Where(y => y.Visible).ToList());
        }
        //Обработчик события открытия выпадающего списка, для обновления списка.
        private void ComboBox_QueryPopUp(object sender, CancelEventArgs e)
        {
            // Same refresh for plain combos; the sender must be a ComboBoxEdit.
            ComboBoxEdit comboBackground = sender as ComboBoxEdit;
            comboBackground.Properties.Items.Clear();
            comboBackground.Properties.Items.AddRange(MvvValue.Attributes.Where(y => y.Visible).ToList());
        }

        /// <summary>
        /// Rebuilds the selection-from-file object for the value's region on every open and uses
        /// its keys as combo items.
        /// </summary>
        void comboBoxSelectionFromFile_QueryPopUp(object sender, CancelEventArgs e)
        {
            CValueUnitEdit valueTU = sender as CValueUnitEdit;

            // get SelectionFromFile object
            MvvValue.ObjFunctionViewData.SelFromFileObj = new SelectionFromFileAttributesObject(MvvValue.Region);
            // The field viewValue is the object behind MvvValue, so both names refer to the same
            // value here.
            MvvValue.ObjFunctionViewData.SelFromFileObj.parseSelectionFromFileObjectSimpleNode(viewValue.Values, ValuesCollection);
            if (MvvValue.ObjFunctionViewData.SelFromFileObj.List != null)
            {
                CValueUnitEdit valueUnitEdit = sender as CValueUnitEdit;
                
                ComboBoxEdit editor = valueUnitEdit.GetEditor();
                editor.Properties.Items.Clear();
                // Each key is formatted with the invariant culture and paired with the parameter's
                // unit and prefix; this needs MvvValue to be an MvvParameter, and only the
                // non-limit branch attaches this handler.
                editor.Properties.Items.AddRange(MvvValue.ObjFunctionViewData.SelFromFileObj.List.Keys.Select(x => new StoredValue(x.ToString(System.Globalization.CultureInfo.InvariantCulture), (MvvValue as MvvParameter).ObjectDefinition.UnitAndPrefix)).ToList());
            }
            else
            {
                
                CValueUnitEdit valueUnitEdit = sender as CValueUnitEdit;
                ComboBoxEdit editor = valueUnitEdit.GetEditor();
                
                // Without a parsed list the combo is left empty.
                editor.Properties.Items.Clear();
            }
        }

        /// <summary>
        /// Shows the caption of the pair whose Name equals the stored string; the stored value is
        /// expected to be one of the Names in the lookup's data source.
        /// </summary>
        private void combo_CustomDisplayText(object sender, CustomDisplayTextEventArgs e)
        {
            if (e.Value != null)
                e.DisplayText = (((sender as CCaptionNameLookUpEdit).Properties.DataSource as List<CaptionNamePair>).FirstOrDefault(y => y.Name.Equals((string)e.Value))).Caption;
        }
        private void combo_EditValueChanging(object sender, ChangingEventArgs e)
        {
            // While loading, the pair is left unconverted.
            if (MvvValue.IsLoading) return;
            if (e.NewValue is CaptionNamePair)
                e.NewValue = (e.NewValue as CaptionNamePair).Name;
        }

        /// <summary>
        /// Creates a popup edit
        /// </summary>
        /// <param name="result"></param>
        /// <param name="values"></param>
        /// <param name="point"></param>
        /// <returns></returns>
        private Control createPopupContainerEdit(IMeasurementViewValue result, MvvCollection values, Point point)
        {
            // The popup editor gets the same value and collection; its change event replaces
            // MvvValue and reinterprets the functions.
            ReferenceEditor mvvEditor = new ReferenceEditor(result, values, point);
            mvvEditor.EditValueChanged += new EventHandler<ViewValueEventArgs>(editor_EditValueChanged);
            mvvEditor.ClosePopup += Editor_ClosePopup;
            return mvvEditor;
        }

        private void Editor_ClosePopup(object sender, EventArgs e)
        {
            // Passed on to the owner of this row so it can redraw after the popup closes.
            NeedRedraw?.Invoke(sender, e);
        }
        /// <summary>
        /// Handles the Event wich comes from the PopupContainerEdit
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void editor_EditValueChanged(object sender, ViewValueEventArgs e)
        {
            // Takes the value carried by the event as the new MvvValue; IsLoading is set on the
            // old object and cleared on the new one, then all functions are interpreted again.
            if (MvvValue.IsLoading) return;
            MvvValue.IsLoading = true;
            this.MvvValue = e.Fvv;

            MvvValue.IsLoading = false;

            MvvValue.ObjFunctionViewData.InterpretAll();
        }
        /// <summary>
        /// Hides the border of the basEdit Control
        /// </summary>
        /// <param name="baseEdit"></param>
        private void hideBorder(BaseEdit baseEdit)
        {
            // Makes the editor blend into the row: transparent background, no border.
            baseEdit.BackColor = Color.Transparent;
            baseEdit.BorderStyle = BorderStyles.NoBorder;
        }
        /// <summary>
        /// Resets the Limits as well as Values when the fuse Type changes
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FuseType_Changed(object sender, EventArgs e)
        {
            // When the fuse type changes, every selection-from-file limit in the collection is
            // reset to just its display unit and prefix.
            var limits = valuesCollection.OfType<MvvLimit>().Where(v => v.ValueType.Id == (int)ValueTypeEnum.ValueUnitSelectionFromFile);
            foreach (var limit in limits)
                limit.TempValue = MUnitAndPrefixes.GetDispalyUnitAndPrefixes(limit.ObjectDefinition.ResultLimit.UnitAndPrefix);


            // Selection-from-file parameters get the same reset, wrapped in a StoredValue.
            var parameters = valuesCollection.OfType<MvvParameter>().Where(x => x.ValueType.Id == (int)ValueTypeEnum.ValueUnitSelectionFromFile);
            foreach (var param in parameters)
                param.TempValue = new StoredValue(MUnitAndPrefixes.GetDispalyUnitAndPrefixes(param.ObjectDefinition.UnitAndPrefix));
        }

        /// <summary>
        /// Commits the Value of the Control 
        /// </summary>
        public void CommitValue()
        {
            // Walks from MvvValue through GetChildViewValue, committing each pending value and
            // recording parameter values as last used under their object definition id.
            IMeasurementViewValue childViewValue = MvvValue as IMeasurementViewValue;
            while (childViewValue != null)
            {
                var value = childViewValue.TempValue;
                // A null pending value commits null at that level, commits the status and stops,
                // so deeper children keep their old Value; e.g. parent 5 and child null commits 5,
                // then null, and the walk ends.
                if (value == null)
                {
                    childViewValue.Value = null;
                    MvvValue.Status = MvvValue.TempStatus;
                    return;
                }
                else
                {
                    childViewValue.Value = childViewValue.TempValue;
                    if (childViewValue is MvvParameter && childViewValue.Value!=null)
                    {
                        // Pairs are remembered by their Name, other values by ToString.
                        string prameterValue = childViewValue.Value is CaptionNamePair ? (childViewValue.Value as CaptionNamePair).Name : childViewValue.Value.ToString();

                        ApplicationSettings.ApplicationSettingsPOCO.LastUsedMeasurementParameters.AddOrModify
                            (new LastUsedParameter(childViewValue.ObjectDefinitionId, prameterValue));
                    }
                }
                childViewValue = childViewValue.GetChildViewValue() as IMeasurementViewValue;
            }
            // The status is committed once after the whole chain has been walked.
            MvvValue.Status = MvvValue.TempStatus;
        }
        /// <summary>
        /// Handles the EditValueChanged
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void baseEdit_EditValueChanged(object sender, EventArgs e)
        {
            // The IsLoading flag stops the TempValue write below from being pushed back into this
            // editor by ViewValue_PropertyChanged.
            if (MvvValue.IsLoading) return;
            MvvValue.IsLoading = true;
            BaseEdit baseEdit = sender as BaseEdit;
            MvvValue.TempValue = baseEdit.EditValue;
            MvvValue.IsLoading = false;
        }
        /// <summary>
        /// Handles the editvaluechanging
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void baseEdit_EditValueChanging(object sender, ChangingEventArgs e)
        {
            // Only the phase ids get a floor of 1; other ids accept any value the mask allows.
            switch (MvvValue.ObjectDefinitionId)
            {
                case (int)ObjectDefinitionEnum.Phase:
                case (int)ObjectDefinitionEnum.Acc_Ground_Phase:
                    int min = 1, currentValue;

                    // Text that does not parse leaves currentValue at 0, so it is rejected like
                    // any value below 1; for example typing 0 cancels the change.
                    Int32.TryParse(Convert.ToString(e.NewValue), out currentValue);

                    if (currentValue < min)
                    {
                        e.NewValue = min;
                        e.Cancel = true;
                    }
                    break;
            }
        }
        /// <summary>
        /// Handles the EditValueChanged Event of the ValueUnitEditControl
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void valueUnitEdit_EditValueChanged(object sender, EventArgs e)
        {
            // Takes the value from the composite's own MvvValue rather than from an EditValue,
            // with layout suspended while the value is copied.
            if (MvvValue.IsLoading) return;
            Control control = sender as Control;
            control.SuspendLayout();
            CValueUnitEdit valueUnitEdit = sender as CValueUnitEdit;
            MvvValue.TempValue = valueUnitEdit.MvvValue.TempValue;


            control.ResumeLayout();
        }
    }
}
