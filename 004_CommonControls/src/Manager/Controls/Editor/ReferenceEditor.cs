/*
 * Shows a chain of linked measurement values as a drop-down field. Its popup holds one editor per
 * level, and a caption label for each level is added to the control itself, under the field.
 * CreateControls walks from ViewValue through each GetChildViewValue link. For each level it
 * builds a CParameterEditor for Value and Integer types or a plain combo box, preselects the
 * current or regional default value, and raises EditValueChanged. When the user picks a value,
 * SetChildViewValue replaces that parameter's child with a parameter looked up from the chosen
 * node, and RefreshPopup rebuilds the whole chain so that deeper levels follow the new choice.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using InterLayer.Common.CommonSimpleNodes;
using static InterLayer.InterLayer;
using InterLayer.Measurements.DataSets.Parameter;
using Manager.AppUtility;
using Manager.Database;
using Manager.Database.GUIDataHelper;
using Manager.Database.Interfaces;
using Manager.Util;

namespace Manager.Controls.Editor
{
    public partial class ReferenceEditor : XtraUserControl
    {
        /// <summary>
        /// Stays true until a build first meets a level with no child link; that level then gets
        /// its child computed once through SetChildViewValue.
        /// </summary>
        private bool isLoading = true;
        /// <summary>
        /// Set while RefreshPopup rebuilds, so a selection change raised during a rebuild does not
        /// start another rebuild.
        /// </summary>
        private bool isInitializing;
        /// <summary>
        /// Labels that each build adds directly to this control rather than to the popup, kept so
        /// that RefreshPopup can remove them before building again.
        /// </summary>
        private List<Control> generatedControls = new List<Control>();

        public IMeasurementViewValue ViewValue { get; set; }

        public MvvCollection Values { get; set; }

        /// <summary>
        /// The combo box of every level from the latest build, in chain order; it is cleared at the
        /// start of each build and exposed by GetEditors.
        /// </summary>
        private List<ComboBoxEdit> editorList = new List<ComboBoxEdit>();
        public event EventHandler<ViewValueEventArgs> EditValueChanged;
        public event EventHandler ControlsCreated;

        /// <summary>
        /// Preselects the top value in the drop-down field only when one of its attributes equals
        /// it, builds the chain once, then hides the popup container.
        /// </summary>
        public ReferenceEditor(IMeasurementViewValue result,MvvCollection values, Point point)
            : this()
        {
            ViewValue = result;

            Location = point;
            Values = values;

            if (ViewValue.TempValue != null)
            {
                popupContainerEdit1.EditValue = ViewValue.Attributes.FirstOrDefault(x => x.Equals(ViewValue.TempValue));
            }

            CreateControls();
            popupContainerControl1.Hide();


        }

        protected virtual void OnControlsCreated(EventArgs e)
        {
            ControlsCreated?.Invoke(this, e);
        }

        private ReferenceEditor()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Rebuilding on every open makes the popup show values changed since the last build.
        /// </summary>
        private void popupContainerEdit1_QueryPopUp(object sender, CancelEventArgs e)
        {
            RefreshPopup();
        }

        /// <summary>
        /// Errors are logged rather than thrown, so the popup still opens, and isInitializing is
        /// reset afterwards whether or not the build succeeded.
        /// </summary>
        private void RefreshPopup()
        {
            isInitializing = true;
            popupContainerControl1.SuspendLayout();
            popupContainerControl1.Controls.Clear();
            try
            {
                foreach (Control generatedControl in generatedControls)
                {
                    Controls.Remove(generatedControl);
                }
                CreateControls();
            }
            catch (Exception exception)
            {
                MLogger.WriteError("RefreshPopup error", exception);
            }
            popupContainerControl1.ResumeLayout();
            isInitializing = false;
        }

        /// <summary>
        /// counter is the top of the next editor in the popup, 3 px below the previous one, and
        /// position is the top of the next label in this control. Any exception is wrapped and
        /// rethrown.
        /// </summary>
        public void CreateControls()
        {
            var counter = 3;
            int position = 0;
            ComboBoxEdit comboValueEdit1 = null;

            var tempViewValue = ViewValue;

            editorList.Clear();

            try { 
                Control control;
                int index = 0;
                while (tempViewValue != null)
                {

                    // Numeric levels use a CParameterEditor, and its inner value combo gets the
                    // shared setup below; other levels use a bare combo box placed at counter.
                    if (tempViewValue.ValueType.Id == (int)SubValueTypes.Value || tempViewValue.ValueType.Id == (int)SubValueTypes.Integer)
                    {

                        control = new CParameterEditor(tempViewValue, Values, counter);
                        ((CParameterEditor)control).LeftAlign();
                        var editor = ((CParameterEditor)control).Editor as CValueUnitEdit;
                        if (editor != null)
                        {
                            comboValueEdit1 = editor.ComboValueEdit1;
                        }
                        
                    }
                    else
                    {
                        comboValueEdit1 = new ComboBoxEdit();
                        comboValueEdit1.Top = counter;
                        control = comboValueEdit1;
                    }

                    // The tag carries the level's value and its index in the chain, so the
                    // selection handler knows which level changed.
                    comboValueEdit1.Tag = new Tuple<IMeasurementViewValue,int, ReferenceEditor>(tempViewValue, index++, this);

                    comboValueEdit1.Font = Constants.GeneralFont7;
                    comboValueEdit1.Properties.NullText = "";
                    comboValueEdit1.BackColor = Color.Transparent;
                    comboValueEdit1.BorderStyle = BorderStyles.NoBorder;

                    comboValueEdit1.Properties.Items.AddRange(tempViewValue.Attributes.Where(y => y.Visible).ToList());
                    // With attributes the combo only allows picking. Without them it acts as a
                    // free text box that commits when it loses focus and never shows a drop-down.
                    if (tempViewValue.Attributes.Any())
                    {
                        comboValueEdit1.Properties.TextEditStyle = TextEditStyles.HideTextEditor;

                    }
                    else
                    {
                        comboValueEdit1.LostFocus += comboBox_EditValueChanged;
                        comboValueEdit1.Properties.ShowDropDown = ShowDropDown.Never;                
                    }

                    comboValueEdit1.CustomDisplayText += baseEdit_CustomDisplayText;
                    

                    // A level with no current value takes the first default for the current
                    // region, matched by name against its attributes; if no attribute matches,
                    // TempValue stays null.
                    if (tempViewValue.TempValue == null && tempViewValue.DefaultValues.GetByRegion(Constants.CurrentRegion, !Constants.Nadstandard).Count != 0)
                    {
                        var defaultValue = tempViewValue.DefaultValues.GetByRegion(Constants.CurrentRegion, !Constants.Nadstandard)[0].KeyStringName;
                        tempViewValue.TempValue = tempViewValue.Attributes.FirstOrDefault(x => x.Name.Equals(defaultValue));
                    }

                    // The selection is matched by name. A CaptionNamePair gives its Name and a
                    // string is compared as it is; any other kind of value leaves tmpValue null,
                    // so nothing is selected.
                    if (tempViewValue.TempValue != null && tempViewValue.Attributes.Any())
                    {
                        object tmpValue = null;
                        switch (tempViewValue.TempValue)
                        {
                            case CaptionNamePair tmp:

                                tempViewValue.GetChildViewValue();
                                tmpValue = tmp.Name;
                                break;
                            case string tmp:
                                tmpValue = tempViewValue.TempValue;
                                break;

                        }

                        comboValueEdit1.EditValue = tempViewValue.Attributes.FirstOrDefault(x => x.Name.Equals(tmpValue));
                    }

                    // Only the top level sets the drop-down field's own value, and the labels
                    // start 5 px under that field.
                    if (tempViewValue == ViewValue)
                    {
                        if (tempViewValue.TempValue != null)
                        {
                            popupContainerEdit1.EditValue =
                                tempViewValue.Attributes.FirstOrDefault(x => x.Equals(tempViewValue.TempValue));
                        }
                        position = popupContainerEdit1.Bottom + 5;
                    }

                    var label = new LabelControl();
                    label.Font = Constants.GeneralFont7;
                    label.Text = tempViewValue.Caption + ": ";
                    label.AutoSize = true;
                    label.AutoSizeMode = LabelAutoSizeMode.Vertical;

                    // A SimpleNode value replaces the label with its own caption. A string on a
                    // numeric level keeps only the part before its first space and adds the
                    // level's display unit, so "12 mV" on a level whose unit shows V gives
                    // "Caption: 12 V".
                    if (tempViewValue.TempValue != null)
                    {
                        switch (tempViewValue.TempValue)
                        {
                            case SimpleNode node:
                                label.Text = node.Caption;
                                break;
                            case CValueUnitEdit editor:
                                label.Text += string.Format("{0} {1}", comboValueEdit1.EditValue, editor.UnitWithPrefix);
                                break;
                            case StoredValue storedValue:
                                label.Text += string.Format("{0} {1}", storedValue.FloatValue, storedValue.UnitPrefix);
                                break;
                            case string tmp:
                                if (tempViewValue.ValueType.Id == (int)SubValueTypes.Value || tempViewValue.ValueType.Id == (int)SubValueTypes.Integer)
                                {
                                    var firstPart = tmp.Split(new[] { ' ' }).First();
                                    label.Text += firstPart + " " + tempViewValue.UnitAndPrefix.Unit.DisplayValue;
                                }
                                else
                                {
                                    label.Text += tempViewValue.TempValue?.ToString();
                                }

                                break;
                            default:
                                label.Text += tempViewValue.TempValue.ToString();
                                break;
                        }
                    }

                    label.Location = new Point(8, position);
                    position = label.Bottom + 5;
                    generatedControls.Add(label);
                    Controls.Add(label);

                    // popupOpening is set only while this notification from the build runs, and
                    // the finally clears it even if a handler throws.
                    try
                    {
                        popupOpening = true;
                        OnEditValueChanged(tempViewValue);
                    }
                    finally
                    {
                        popupOpening = false;
                    }
                    // The handler is attached only after the initial value is set, so preselecting
                    // does not call SetChildViewValue or start a rebuild.
                    comboValueEdit1.SelectedIndexChanged += comboBox_EditValueChanged;
                    editorList.Add(comboValueEdit1);
                    if (isLoading && tempViewValue.GetChildViewValue() == null)
                    {
                        isLoading = false;
                        SetChildViewValue(tempViewValue, comboValueEdit1);
                    }


                    popupContainerControl1.Controls.Add(control);

                    counter = comboValueEdit1.Bottom + 3;

                    // The loop ends when the current level has no child that is an
                    // IMeasurementViewValue.
                    tempViewValue = tempViewValue.GetChildViewValue() as IMeasurementViewValue;
                }

                OnControlsCreated(EventArgs.Empty);
                // The control's height follows the bottom of the last level's editor plus 3 px.
                Height = comboValueEdit1.Bottom + 3;

                Refresh();
            }
            catch (Exception e)
            {
                throw new Exception("CreateControls error", e);
            }

            if (isInitializing)
            {
                isInitializing = false;
            }

            // The container is sized to the editors plus 50 px, and a popup window that is already
            // open is resized to match.
            popupContainerControl1.Height = counter + 50;
            popupContainerControl1.Show();
            popupContainerControl1.Refresh();
            if (popupContainerEdit1.PopupWindow != null) popupContainerEdit1.PopupWindow.Size = popupContainerControl1.Size;
        }

        /// <summary>
        /// Serves both a selection change and, for free-text levels, a loss of focus. It recomputes
        /// the changed level's child, notifies subscribers, and rebuilds unless a rebuild is
        /// already running. The drop-down closes when that parameter has no reference or no child,
        /// as no deeper level remains.
        /// </summary>
        private void comboBox_EditValueChanged(object sender, EventArgs e)
        {

            var combo = sender as ComboBoxEdit;
            var valueViewTag = ((Tuple<IMeasurementViewValue, int, ReferenceEditor>)combo.Tag).Item1;
            if (valueViewTag != null)
            {
                 SetChildViewValue(valueViewTag, combo);

            }
            OnEditValueChanged(valueViewTag);
            if (!isInitializing)
            {
                RefreshPopup();
            }

            if (valueViewTag is MvvParameter)
            {
                if (!valueViewTag.HasReference || (valueViewTag as MvvParameter).ChildViewValue == null)
                {
                    popupContainerEdit1.ClosePopup();
                }
            }

        }

        /// <summary>
        /// Accepts only MvvParameter levels. If the combo holds a CaptionNamePair whose Name
        /// matches a value's KeyStringName and that value has a child parameter, a new MvvParameter
        /// is built from the parameter with that id, set to its first attribute, and made the
        /// child; every other case clears the child. The level's TempValue then takes the combo's
        /// value. Failures after the type check are logged, not thrown.
        /// </summary>
        public void SetChildViewValue(IMeasurementViewValue foundFvv, BaseEdit combo)
        {
            if (!(foundFvv is MvvParameter)) throw new NotSupportedException("ReferenceEditor supports only Parameters");

            try
            {

                if (combo.EditValue is CaptionNamePair)
                {
                    var editSimpleNode = foundFvv.Values.FirstOrDefault(x => x.KeyStringName.Equals((combo.EditValue as CaptionNamePair).Name));

                    if (editSimpleNode != null && editSimpleNode.DataParameterChild != null)
                    {
                        var param =
                            IntLayer.MeasurementParameters.FirstOrDefault(
                                p => p.Id == editSimpleNode.DataParameterChildsId.Value);

                        var newFvv = new MvvParameter(foundFvv.ObjFunctionViewData, param, foundFvv.Region);
                        newFvv.TempValue = newFvv.Attributes.FirstOrDefault();
                        (foundFvv as MvvParameter).ChildViewValue = newFvv;
                    }
                    else
                    {
                        (foundFvv as MvvParameter).ChildViewValue = null;
                    }
                }
                else
                {
                    (foundFvv as MvvParameter).ChildViewValue = null;
                }
                foundFvv.TempValue = combo.EditValue;
            }
            catch (Exception ex)
            {
                MLogger.WriteError("Error on reference value changed", ex);
            }
        }

        /// <summary>
        /// Raised once per level in each build and again after each user change.
        /// </summary>
        private void OnEditValueChanged(IMeasurementViewValue fvv)
        {
            EditValueChanged?.Invoke(this, new ViewValueEventArgs(fvv));
        }

        /// <summary>
        /// Shows the caption of a CaptionNamePair in place of its default text; other values keep
        /// the standard display.
        /// </summary>
        private void baseEdit_CustomDisplayText(object sender, CustomDisplayTextEventArgs e)
        {
            var editor = sender as BaseEdit;

            if (editor?.EditValue is CaptionNamePair)
            {
                e.DisplayText = (editor.EditValue as CaptionNamePair).Caption;
            }
        }

        public IEnumerable<ComboBoxEdit> GetEditors()
        {
            return editorList;
        }

        /// <summary>
        /// Passes the drop-down's close-up on to ClosePopup subscribers with the original sender
        /// and arguments.
        /// </summary>
        private void popupContainerEdit1_CloseUp(object sender, CloseUpEventArgs e)
        {
            ClosePopup?.Invoke(sender, e);
        }

        public event EventHandler ClosePopup;

        /// <summary>
        /// Static, so every ReferenceEditor instance shares this one flag.
        /// </summary>
        public static bool popupOpening;
    }
    /// <summary>
    /// Carries the level whose value was set or changed to EditValueChanged subscribers.
    /// </summary>
    public class ViewValueEventArgs : EventArgs
    {
        private readonly IMeasurementViewValue fvv;

        public ViewValueEventArgs(IMeasurementViewValue fvv)
        {
            this.fvv = fvv;
        }

        public IMeasurementViewValue Fvv
        {
            get { return fvv; }
        }
    }
}
