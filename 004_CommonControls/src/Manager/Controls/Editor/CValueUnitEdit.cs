/*
 * A DevExpress WinForms user control that edits one measurement value as a value combo box beside
 * a unit-and-prefix combo box, and keeps both in step with the TempValue of an
 * IMeasurementViewValue. The constructor reads the unit and the dropdown items from the
 * measurement object, picks a starting value and shows it by calling SetValue and then
 * SetEditValue. SetValue only stores into TempValue, and SetEditValue draws TempValue into the two
 * combos. User edits in either combo are parsed with StoredValue and written back to TempValue.
 * The handlers set MvvValue.IsLoading while they run, so a change event raised by SetEditValue
 * returns early. A KeyPress flag and a mouse-wheel step are set before EditValueChanging fires,
 * and that handler reads and then clears them.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;
using Manager.AppUtility;
using Manager.Database;
using Manager.Database.GUIDataHelper;
using Manager.Database.Interfaces;
using Manager.Util;
using InterLayer.Common.CommonSimpleNodes;
using InterLayer.Common.UnitsAndPrefixes;
using InterLayer.Measurements.DataSets.Limits;
using InterLayer.Measurements.DataSets.Parameter;
using InterLayer.Measurements.DataSets.Result;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace Manager.Controls.Editor
{
    /// <summary>
    /// Eine Kombination aus Messwert und Einheit
    /// </summary>
    public class CValueUnitEdit : XtraUserControl, INotifyPropertyChanged, IBasicControl
    {
        /// <summary>
        /// Unit with the definition's default prefix, found in the constructor by the key
        /// DefaultPrefix code plus Unit code. It supplies the unit text when a plain number is
        /// typed with no unit selected, and stays null if the lookup fails.
        /// </summary>
        private UnitsAndPrefixesHashHelpers.UnitAndPrefix defaultUnit;
        /// <summary>
        /// Designer width of the value combo, captured before any resize. SetEditValue never makes
        /// the combo narrower than this.
        /// </summary>
        private int _DefaultComboWidth;

        /// <summary>
        /// Set by the mouse-wheel handler and used once in EditValueChanging, which then resets it
        /// to None.
        /// </summary>
        private ScrollStep ComboItemsScrollStep;

        public event EventHandler EditValueChanged;

        /// <summary>
        /// Einheit mit Prefix
        /// </summary>
        public UnitAndPrefix UnitWithPrefix
        {
            /// <summary>
            /// Rückgabe der Einheit
            /// </summary>
            get { return unitWithPrefix; }
            set { unitWithPrefix = value; }
        }

        /// <summary>
        /// Stays null unless SetDefaultValues recognises the measurement type. Units and ResetValue
        /// dereference it without a null check.
        /// </summary>
        private UnitAndPrefix unitWithPrefix = null;

        /// <summary>
        /// Builds the list offered by comboUnits from UnitAndPrefixesHash. For a unit without
        /// prefixes it returns only the entry whose prefix factor is 1, or an empty list. Otherwise
        /// it returns every prefix variant of the unit, sorted by factor from largest to smallest,
        /// for example 1000 before 1 before 0.001. Each access builds a new list with new pair
        /// objects.
        /// </summary>
        private List<CaptionValuePair<UnitsAndPrefixesHashHelpers.UnitAndPrefix>> Units
        {
            get
            {
                List<CaptionValuePair<UnitsAndPrefixesHashHelpers.UnitAndPrefix>> result = new List<CaptionValuePair<UnitsAndPrefixesHashHelpers.UnitAndPrefix>>();

                if (!UnitWithPrefix.Unit.HasPrefix)
                {
                    KeyValuePair<string, UnitsAndPrefixesHashHelpers.UnitAndPrefix> unitAndPrefix =
                     UnitsAndPrefixesHashHelpers.UnitAndPrefixesHash.
                         FirstOrDefault(u => u.Value.Unit.Equals(UnitWithPrefix.Unit) && u.Value.Prefix.Factor == 1);

                    // A KeyValuePair from FirstOrDefault has a null Value when nothing matches, so
                    // the list stays empty in that case.
                    if (unitAndPrefix.Value != null)
                    {
                        result.Add(new CaptionValuePair<UnitsAndPrefixesHashHelpers.UnitAndPrefix>(unitAndPrefix.Value.ToString(), unitAndPrefix.Value));
                    }

                    return result;
                }

                foreach (var unit in UnitsAndPrefixesHashHelpers.UnitAndPrefixesHash
                                            .Where(u => u.Value.Unit.Equals(UnitWithPrefix.Unit))
                                            .OrderByDescending(x => x.Value.Prefix.Factor).ToList())
                {
                    result.Add(new CaptionValuePair<UnitsAndPrefixesHashHelpers.UnitAndPrefix>(unit.Value.ToString(), unit.Value));
                }

                return result;
            }
        }

        /// <summary>
        /// List searched by name in SetAttributeVisible. It is separate from the items placed in
        /// the value combo.
        /// </summary>
        private List<CaptionNamePair> values = new List<CaptionNamePair>();

        /// <summary>
        /// Attributliste
        /// </summary>
        public List<CaptionNamePair> Values
        {
            get { return values; }
            set { values = value; }
        }

        /// <summary>
        /// Written by both SetValue overloads and by SetEditValue from their argument. The public
        /// SetValue passes true and the internal callers pass false.
        /// </summary>
        public bool ExternalChangeValuePulse { get { return externalChangeValuePulse; } set { externalChangeValuePulse = value; } }

        private bool externalChangeValuePulse = false;
        /// <summary>
        /// Backing delegate for ComboQueryPopUp. Subscribers receive this control as sender and can
        /// set e.Cancel to stop the value combo's popup.
        /// </summary>
        private CancelEventHandler comboQueryPopUp;

        public event CancelEventHandler ComboQueryPopUp
        {
            add
            {
                comboQueryPopUp += value;
            }

            remove
            {
                comboQueryPopUp -= value;
            }
        }

        private void comboValueEdit1_QueryPopUp(object sender, CancelEventArgs e)
        {
            comboQueryPopUp?.Invoke(this, e);
        }

        /// <summary>
        /// Controlreferenz
        /// </summary>
        public DevExpress.XtraEditors.ComboBoxEdit ComboValueEdit1 { get { return comboValueEdit1; } }

        /// <summary>
        /// Messgröße
        /// </summary>
        public IMeasurementViewValue MvvValue
        {
            get
            {
                return mvvValue;
            }
            set
            {
                mvvValue = value;
            }
        }

        /// <summary>
        /// Measurement model the control edits. Its TempValue may hold a string, a CaptionNamePair
        /// or a StoredValue, and its IsLoading flag is the re-entry guard for the change handlers.
        /// </summary>
        private IMeasurementViewValue mvvValue = null;

        /// <summary>
        /// Einheit mit Prefix
        /// </summary>
        public UnitsAndPrefixesHashHelpers.UnitAndPrefix MyUnitPrefix { get { return myUnitPrefix; } set { myUnitPrefix = value; } }

        private UnitsAndPrefixesHashHelpers.UnitAndPrefix myUnitPrefix = null;

        private void OnEditValueChanged()
        {
            EditValueChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Chosen by SetComboEditMask and run afterwards. Each variant changes the mask only when
        /// the mask type differs from the current one.
        /// </summary>
        private Action setMaskAction;
        /// <summary>
        /// Set by KeyPress and cleared in EditValueChanging, so only typed input gets the numeric
        /// regex mask.
        /// </summary>
        private bool isKeyPressed = false;

        private CValueUnitEdit()
        {
            InitializeComponent();

            // Turning off CycleOnDblClick stops a double-click from stepping to the next list
            // item.
            comboValueEdit1.Properties.CycleOnDblClick = false;
        }

        /// <summary>
        /// Standard Konstruktor
        /// </summary>
        /// <param name="result">Messwert der Kombi als Configtyp</param>
        public CValueUnitEdit(IMeasurementViewValue result) : this()
        {
            SuspendLayout();

            // Taken before SetEditValue can widen the combo.
            _DefaultComboWidth = comboValueEdit1.Width;

            // For value type ids 7 or 9 the numeric mask is applied at once, before any key is
            // pressed.
            if (result.ValueType.Id == 7 || result.ValueType.Id == 9)
            {
                SetComboEditMask(true);
                setMaskAction();
            }

            // Must be assigned before SetValue and SetEditValue, which read and write
            // MvvValue.TempValue.
            MvvValue = result;
            // Assigns UnitWithPrefix, which the default-unit lookup below depends on.
            SetDefaultValues(result);

            if (UnitWithPrefix != null)
            {
                var temp = InterLayer.Common.UnitsAndPrefixes.UnitsAndPrefixesHashHelpers.
                             GetUnitAndPrefix(UnitWithPrefix.DefaultPrefix.CodedValue + UnitWithPrefix.Unit.CodedValue);

                if (temp != null)
                {
                    defaultUnit = temp;
                }

            }

            // Starting value, in order of priority: an existing TempValue, then the definition's
            // default value, then only the default unit.
            if (result.TempValue != null && !result.TempValue.ToString().Equals(""))
            {
                SetValue(result.TempValue, false);
                SetEditValue(false);
            }
            else if (result.GetDefaultValue() != null && !result.GetDefaultValue().ToString().Equals(""))
            {
                SimpleNode node = result.GetDefaultValue();

                // The CaptionNamePair keeps the caption together with its StoredValue form.
                // SetValue then replaces TempValue with the caption string, and SetEditValue shows
                // that string.
                MvvValue.TempValue = new CaptionNamePair(node.Caption, new StoredValue(node.Caption).ToString());
                SetValue(node.Caption, false);

                SetEditValue(false);
            }
            else if (UnitWithPrefix != null)
            {
                // With no value, the default unit string goes into TempValue just long enough for
                // SetEditValue to select the matching unit. TempValue is then reset to null, so no
                // value is stored.
                var temp = InterLayer.Common.UnitsAndPrefixes.UnitsAndPrefixesHashHelpers.
                               GetUnitAndPrefix(UnitWithPrefix.DefaultPrefix.CodedValue + UnitWithPrefix.Unit.CodedValue);

                if (temp != null)
                {
                    defaultUnit = temp;
                    SetValue(temp.UnitPrefixStr, false);
                    SetEditValue(false);
                    SetValue(null, false);
                }
            }

            // Without custom values the value text cannot be typed, and the units popup is refused
            // by comboUnits_QueryPopUp because ShowDropDown is Never.
            if (!result.AllowCutomValues)
            {
                comboValueEdit1.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
                comboUnits.Properties.ShowDropDown = ShowDropDown.Never;
            }

            ResumeLayout();
        }

        /// <summary>
        /// Only chooses the mask action; nothing changes until setMaskAction is invoked. True
        /// selects a regex that allows any number of leading &lt; or &gt; characters, then one or
        /// more digits, then an optional fraction after a dot or comma, for example "&gt;12,5" or
        /// "3.0". False removes the mask.
        /// </summary>
        private void SetComboEditMask(bool canSet)
        {
            if (canSet)
            {
                setMaskAction = () => {
                    if (comboValueEdit1.Properties.Mask.MaskType != MaskType.RegEx)
                    {
                        comboValueEdit1.Properties.Mask.EditMask = @"[<>]{0,}[0-9]{1,}([\.,][0-9]+)?";
                        comboValueEdit1.Properties.Mask.MaskType = MaskType.RegEx;
                        comboValueEdit1.Properties.Mask.UseMaskAsDisplayFormat = true;
                    }
                };
            }
            else
            {
                setMaskAction = () => {

                    if (comboValueEdit1.Properties.Mask.MaskType != MaskType.None)
                    {
                        comboValueEdit1.Properties.Mask.EditMask = "";
                        comboValueEdit1.Properties.Mask.MaskType = MaskType.None;
                    }
                };
            }

            
        }

        /// <summary>
        /// Chooses by measurement type. MvvResult hides the dropdown button. MvvLimit and
        /// MvvParameter hide the button when the region-filtered value list is empty, and otherwise
        /// fill the combo with the visible Attributes. Any other type leaves UnitWithPrefix null.
        /// </summary>
        private void SetDefaultValues(IMeasurementViewValue result)
        {
            if (result is MvvResult)
            {
                UnitWithPrefix = (result as MvvResult).ObjectDefinition.UnitAndPrefix;
                comboValueEdit1.Properties.Buttons[0].Visible = false; // no dropdown possible here
            }
            else if (result is MvvLimit)
            {
                UnitWithPrefix = (result as MvvLimit).ObjectDefinition.ResultLimit.UnitAndPrefix;
                List<SimpleNode> values = (result as MvvLimit).ObjectDefinition.ResultLimit.Values.GetByRegion(result.Region, !Constants.Nadstandard);

                if (values.Count == 0)
                {
                    comboValueEdit1.Properties.Buttons[0].Visible = false;
                }
                else
                {
                    var availableValues = result.Attributes.Where(y => y.Visible);
                    comboValueEdit1.Properties.Items.AddRange(availableValues.ToList());
                }
            }
            else if (result is MvvParameter)
            {
                UnitWithPrefix = (result as MvvParameter).ObjectDefinition.UnitAndPrefix;

                List<SimpleNode> values = result.Values.GetByRegion(result.Region, !Constants.Nadstandard);

                if (values.Count == 0)
                {
                    comboValueEdit1.Properties.Buttons[0].Visible = false;
                }
                else
                {
                    if (result.DefaultValues.Count != 0)
                    {
                        // A parameter with default values shows its TempValue before the items are
                        // added.
                        comboValueEdit1.EditValue = result.TempValue;
                    }
                    var availableValues = result.Attributes.Where(y => y.Visible);

                    comboValueEdit1.Properties.Items.AddRange(availableValues.ToList());
                }
            }
            // Marks visible the first Values entry whose Name is empty, if there is one.
            SetAttributeVisible("", true);
        }

        /// <summary>
        /// Only records the value in TempValue; the combos do not change until SetEditValue runs.
        /// </summary>
        internal void SetValue(object result, bool externalChangePulse)
        {
            // Bei Masseinheiten muss check vom caller durchgeführt werden.
            // Da hier nut der String an GUI is, muss Wert inhaltlich korrekt sein.

            ExternalChangeValuePulse = externalChangePulse;
            if (result != null)
            {
                MvvValue.TempValue = result;
            }
            else
            {
                MvvValue.TempValue = null;
            }
        }

        /// <summary>
        /// Draws TempValue into both combos and resizes the value combo to fit.
        /// </summary>
        internal void SetEditValue(bool externalChangePulse)
        {
            ExternalChangeValuePulse = externalChangePulse;

            if (MvvValue.TempValue != null)
            {
                // A lone "<" or ">" string leaves both combos as they are, so a comparison sign
                // typed alone is not replaced.
                if (MvvValue.TempValue.Equals("<") || MvvValue.TempValue.Equals(">"))
                {
                    return;
                }
                StoredValue storedVal = new StoredValue(MvvValue.TempValue.ToString());

                // Text that is not a number and is held as a CaptionNamePair is shown by its
                // caption, and the unit is cleared.
                if (!storedVal.IsFloat && MvvValue.TempValue is CaptionNamePair)
                {
                    comboUnits.EditValue = null;
                    comboValueEdit1.EditValue = (MvvValue.TempValue as CaptionNamePair).Caption;
                }
                else
                {
                    // Selects the unit entry that equals the parsed prefix, or null when no entry
                    // matches.
                    comboUnits.EditValue = Units.FirstOrDefault(x => x.Value.Equals(storedVal.UnitPrefix));

                    // A parameter without custom values shows the full string with its unit,
                    // except for value type id 18, which shows only the number like the default
                    // branch.
                    if (MvvValue is MvvParameter && mvvValue.AllowCutomValues == false)
                    {
                        if (MvvValue.ValueType.Id == 18)
                        {
                            comboValueEdit1.EditValue = storedVal.ToStringWithoutPrefUnit(true);
                        }
                        else
                        {
                            comboValueEdit1.EditValue = storedVal.ToString();
                        }
                    }

                    else
                    {
                        comboValueEdit1.EditValue = storedVal.ToStringWithoutPrefUnit(true);
                    }
                }

                // Text width plus 20 px for a visible dropdown button. With the button shown, 90
                // px of text gives 110 > 73, so the combo widens to 110. 40 px of text gives 60,
                // so it keeps 73. A width change fires Resize, which moves comboUnits.
                Size result = TextRenderer.MeasureText(comboValueEdit1.EditValue.ToString(), comboValueEdit1.Font);

                var moreSpace = 20;
                if (!comboValueEdit1.Properties.Buttons[0].Visible)
                {
                    moreSpace = 0;
                }

                if (result.Width + moreSpace > _DefaultComboWidth)
                {
                    comboValueEdit1.Width = result.Width + moreSpace;
                }
                else
                {
                    comboValueEdit1.Width = _DefaultComboWidth;
                }
            }
            else
            {
                comboUnits.EditValue = null;
                comboValueEdit1.EditValue = null;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Turns the edited value text into TempValue. IsLoading blocks the nested call caused by
        /// SetEditValue, and finally clears the flag even on an exception.
        /// </summary>
        private void comboBoxEdit1_EditValueChanged(object sender, EventArgs e)
        {
            if (MvvValue.IsLoading)
            {
                return;
            }

            MvvValue.IsLoading = true;
            double valueData = 0d;
            try
            {
                if (comboValueEdit1.EditValue != null)
                {
                    // Empty text while a unit is selected clears TempValue and returns without
                    // calling SetEditValue, so the combos keep their current display.
                    if (string.IsNullOrEmpty(comboValueEdit1.EditValue.ToString()) && comboUnits.EditValue != null)
                    {
                        SetValue(null, false);
                        return;
                    }

                    StoredValue editingValue = null;
                    // The edit value is first turned into a string by DatasourceHelper according
                    // to ValueType, then parsed.
                    var value = new StoredValue(DatasourceHelper.ValueToString(comboValueEdit1.EditValue, MvvValue.ValueType));

                    // Text that is not a number, text that has its own unit, or any text with no
                    // unit selected is used as parsed. Otherwise the selected unit's text is
                    // appended to the number, for example "5" followed by that unit string.
                    if (value.IsFloat == false || comboUnits.EditValue == null || value.UnitPrefix != null)
                    {
                        editingValue = value;
                    }
                    else if (comboUnits.EditValue != null)
                    {
                        editingValue = new StoredValue(value.ToNumberString() + comboUnits.EditValue?.ToString());
                    }

                    // A result with a unit is stored as the StoredValue itself. Otherwise text
                    // that parses as an invariant-culture number, such as "2.5", is stored as the
                    // number, a space and a unit. If neither applies and a unit is selected, the
                    // float string or the raw edit value is stored. In any other case TempValue is
                    // left unchanged.
                    if (editingValue.UnitPrefix != null)
                    {
                        MvvValue.TempValue = editingValue;
                    }
                    else if (comboValueEdit1.EditValue != null && double.TryParse(comboValueEdit1.EditValue.ToString(), NumberStyles.Number, NumberFormatInfo.InvariantInfo, out valueData))
                    {
                        if (comboUnits.EditValue != null)
                        {
                            SetValue(comboValueEdit1.EditValue.ToString() + " " + getUnit(), false);
                        }
                        else
                        {
                            // With no unit selected the defaultUnit coded string is used, and a
                            // null defaultUnit leaves a trailing space, for example "2.5 ".
                            SetValue(comboValueEdit1.EditValue.ToString() + " " + defaultUnit?.CodedUnitPrefixStr, false);
                        }
                    }
                    else if (comboUnits.EditValue != null && comboValueEdit1.EditValue != null)
                    {
                        if (editingValue.IsFloat)
                        {
                            SetValue (editingValue.ToString(), false);
                        }
                        else
                        {
                            SetValue (comboValueEdit1.EditValue, false);
                        }
                    }
                    
                    // Redraws from the stored value so the display and width match TempValue.
                    SetEditValue(false);
                }
                else
                {
                    MvvValue.TempValue = null;
                    SetEditValue(false);
                }
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                MvvValue.IsLoading = false;
            }
        }

        /// <summary>
        /// Returns the UnitPrefixStr of the selected pair, or the ToString of any other value. The
        /// caller checks that comboUnits.EditValue is not null.
        /// </summary>
        private string getUnit()
        {
            if (comboUnits.EditValue is CaptionValuePair<UnitsAndPrefixesHashHelpers.UnitAndPrefix>)
            {
                return (comboUnits.EditValue as CaptionValuePair<UnitsAndPrefixesHashHelpers.UnitAndPrefix>).Value.UnitPrefixStr;
            }
            else
            {
                return comboUnits.EditValue.ToString();
            }
        }

        /// <summary>
        /// Without custom values, a pending mouse-wheel step moves one item from the current one,
        /// clamped at the ends. With three items at index 2, Next stays at 2, and at index 0
        /// Previous stays at 0. If the current value matches no item, the step stays pending. With
        /// custom values, the mask is chosen instead.
        /// </summary>
        private void comboValueEdit1_EditValueChanging(object sender, ChangingEventArgs e)
        {
            if (MvvValue.IsLoading)
            {
                return;
            }

            ComboBoxEdit combobox = sender as ComboBoxEdit;

            if (!MvvValue.AllowCutomValues)
            {
                if (ComboItemsScrollStep != ScrollStep.None)
                {
                    for (int i = 0; i < combobox.Properties.Items.Count; i++)
                    {
                        // Items are compared by their ValueToString text, so different object
                        // types with the same text match.
                        if (DatasourceHelper.ValueToString(combobox.Properties.Items[i], MvvValue.ValueType) == DatasourceHelper.ValueToString(combobox.EditValue, MvvValue.ValueType))
                        {
                            if (ComboItemsScrollStep == ScrollStep.Next)
                            {
                                e.NewValue = combobox.Properties.Items[Math.Min(i + 1, combobox.Properties.Items.Count - 1)];
                            }
                            else if (ComboItemsScrollStep == ScrollStep.Previous)
                            {
                                e.NewValue = combobox.Properties.Items[Math.Max(i - 1, 0)];
                            }

                            ComboItemsScrollStep = ScrollStep.None;
                            break;
                        }
                    }
                }
                return;
            }

            // Typed changes get the regex mask, and any other change removes it.
            if (isKeyPressed)
            {
                SetComboEditMask(true);
            }
            else
            {
                SetComboEditMask(false);
            }

            isKeyPressed = false;
            if (setMaskAction != null)
            {
                setMaskAction();
            }
        }

        private void comboValueEdit1_KeyPress(object sender, KeyPressEventArgs e)
        {
            isKeyPressed = true;
        }

        /// <summary>
        /// Rewrites TempValue with the newly selected prefix on the existing numeric value. The
        /// value combo is not redrawn here. Text that is not a number, or a selection that is not a
        /// unit pair, leaves TempValue unchanged.
        /// </summary>
        private void comboUnits_EditValueChanged(object sender, EventArgs e)
        {
            if (MvvValue.IsLoading)
            {
                return;
            }

            MvvValue.IsLoading = true;
            try
            {
                StoredValue oldValue = new StoredValue(MvvValue.TempValue?.ToString());
                if (comboUnits.EditValue is CaptionValuePair<UnitsAndPrefixesHashHelpers.UnitAndPrefix> && oldValue.IsFloat)
                {
                    oldValue.UnitPrefix = (comboUnits.EditValue as CaptionValuePair<UnitsAndPrefixesHashHelpers.UnitAndPrefix>).Value;
                    MvvValue.TempValue = oldValue.ToString();
                }
            }
            finally
            {
                MvvValue.IsLoading = false;
            }
        }

        /// <summary>
        /// Stores the default-unit string, or null if the lookup fails, without redrawing the
        /// combos. UnitWithPrefix must not be null.
        /// </summary>
        internal void ResetValue()
        {
            SetValue(UnitsAndPrefixesHashHelpers.GetUnitAndPrefix(UnitWithPrefix.DefaultPrefix.CodedValue + UnitWithPrefix.Unit.CodedValue)?.UnitPrefixStr, false);
        }

        internal void SelectEditor()
        {
            comboValueEdit1.Select();
        }

        internal ComboBoxEdit GetEditor()
        {
            return comboValueEdit1;
        }

        internal IEnumerable<ComboBoxEdit> GetEditors()
        {
            return new List<ComboBoxEdit>
            {
                comboValueEdit1, comboUnits
            };
        }

        /// <summary>
        /// Stops text entry and popups in both combos and hides the value combo's button.
        /// </summary>
        internal void DisableEditors()
        {
            comboValueEdit1.Properties.AllowDropDownWhenReadOnly = DevExpress.Utils.DefaultBoolean.False;
            comboValueEdit1.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
            comboValueEdit1.Properties.Buttons[0].Visible = false;
            comboValueEdit1.Properties.ShowDropDown = ShowDropDown.Never;

            comboUnits.Properties.AllowDropDownWhenReadOnly = DevExpress.Utils.DefaultBoolean.False;
            comboUnits.Properties.ShowDropDown = ShowDropDown.Never;

            comboUnits.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;            
        }

        /// <summary>
        /// The flag controls the value combo's button and popup mode, and the units combo's popup
        /// mode. The units popup is never allowed while read-only.
        /// </summary>
        internal void EnableEditors(bool dropdown)
        {
            comboValueEdit1.Properties.AllowDropDownWhenReadOnly = dropdown ? DevExpress.Utils.DefaultBoolean.True : DevExpress.Utils.DefaultBoolean.False;
            comboValueEdit1.Properties.TextEditStyle = TextEditStyles.Standard;
            comboValueEdit1.Properties.Buttons[0].Visible = dropdown;
            comboValueEdit1.Properties.ShowDropDown = dropdown ? ShowDropDown.SingleClick : ShowDropDown.Never;

            comboUnits.Properties.AllowDropDownWhenReadOnly = DevExpress.Utils.DefaultBoolean.False;
            comboUnits.Properties.ShowDropDown = dropdown ? ShowDropDown.SingleClick : ShowDropDown.Never;

            comboUnits.Properties.TextEditStyle = TextEditStyles.Standard;
                        
        }

        /// <summary>
        /// Set Visibility of Control
        /// </summary>
        /// <param name="visible"></param>
        public void SetVisible(bool visible)
        {
            Visible = visible;
        }

        /// <summary>
        /// Attribut im Dropdown ein -oder ausblenden
        /// </summary>
        /// <param name="attributeName">Name des Attributes z.B.: Nadstandard</param>
        /// <param name="visible">Status Sichtbarkeit</param>
        public void SetAttributeVisible(string attributeName, bool visible)
        {

            for (int i = 0; i < Values.Count; i++)
            {
                if (Values[i].Name.Equals(attributeName))
                {

                    Values[i].Visible = visible;
                    break;
                }
            }
        }

        /// <summary>
        /// Setzen der Controleingabe
        /// </summary>
        /// <param name="editvalue"></param>
        public void SetValue(object editvalue)
        {
            SetValue(editvalue, true);
        }

        /// <summary>
        /// Reads TempValue as it is stored at this moment, not the new selection. For a numeric
        /// value it selects the matching unit, or null.
        /// </summary>
        private void comboValueEdit1_Properties_SelectedIndexChanged(object sender, EventArgs e)
        {

            StoredValue selectedValue = new StoredValue(MvvValue.TempValue?.ToString());

            if (selectedValue.IsFloat)
            {
                comboUnits.EditValue = Units.FirstOrDefault(x => x.Value.Equals(selectedValue.UnitPrefix));
            }
        }

        private void comboValueEdit1_Resize(object sender, EventArgs e)
        {
            // Keeps comboUnits 5 px to the right of the value combo; a right edge of 110 puts it
            // at x 115.
            comboUnits.Location = new System.Drawing.Point(comboValueEdit1.Right + 5, comboUnits.Top);
        }

        private void comboUnits_EditValueChanging(object sender, ChangingEventArgs e)
        {
            if ((sender as ComboBoxEdit).Properties.ShowDropDown == ShowDropDown.Never)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Refuses the popup when popups are set to Never, or when the units combo holds no value.
        /// With nothing selected, the unit list never opens.
        /// </summary>
        private void comboUnits_QueryPopUp(object sender, CancelEventArgs e)
        {
            ComboBoxEdit edit = sender as ComboBoxEdit;

            if ((sender as ComboBoxEdit).Properties.ShowDropDown == ShowDropDown.Never)
            {
                e.Cancel = true;
            }

            if (string.IsNullOrEmpty(edit.EditValue?.ToString()))
            {
                e.Cancel = true;
            }
        }

        private void CValueUnitEdit_Load(object sender, EventArgs e)
        {
            // A single unit is selected directly and no items are added. With several units, all
            // are added as items and none is preselected.
            if (Units.Count == 1)
            {
                comboUnits.EditValue = Units[0];
            }
            else
            {
                comboUnits.Properties.Items.AddRange(Units);
            }
        }

        private void comboBox1_MouseWheel(object sender, MouseEventArgs e)
        {
            // Wheel down, a negative Delta, means Next and wheel up means Previous.
            // EditValueChanging uses the step.
            ComboItemsScrollStep = e.Delta < 0 ? ScrollStep.Next : ScrollStep.Previous;
        }

        private enum ScrollStep
        {
            None,
            Previous,
            Next
        }

        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraEditors.ComboBoxEdit comboValueEdit1;
        private DevExpress.XtraEditors.ComboBoxEdit comboUnits;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates both combos with the BarManager as menu manager. It attaches QueryPopUp,
        /// EditValueChanged, MouseWheel, EditValueChanging, KeyPress, Resize and
        /// SelectedIndexChanged to the value combo, and QueryPopUp and EditValueChanged to the
        /// units combo.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions1 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject3 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject4 = new DevExpress.Utils.SerializableAppearanceObject();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.comboValueEdit1 = new DevExpress.XtraEditors.ComboBoxEdit();
            this.comboUnits = new DevExpress.XtraEditors.ComboBoxEdit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboValueEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboUnits.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // barManager1
            // 
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Manager = this.barManager1;
            this.barDockControlTop.Size = new System.Drawing.Size(116, 0);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 18);
            this.barDockControlBottom.Manager = this.barManager1;
            this.barDockControlBottom.Size = new System.Drawing.Size(116, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 0);
            this.barDockControlLeft.Manager = this.barManager1;
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 18);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(116, 0);
            this.barDockControlRight.Manager = this.barManager1;
            this.barDockControlRight.Size = new System.Drawing.Size(0, 18);
            // 
            // comboValueEdit1
            // 
            this.comboValueEdit1.EditValue = "";
            this.comboValueEdit1.Location = new System.Drawing.Point(0, 0);
            this.comboValueEdit1.Margin = new System.Windows.Forms.Padding(0);
            this.comboValueEdit1.MenuManager = this.barManager1;
            this.comboValueEdit1.Name = "comboValueEdit1";
            this.comboValueEdit1.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
            this.comboValueEdit1.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.comboValueEdit1.Properties.Appearance.Options.UseBackColor = true;
            this.comboValueEdit1.Properties.AutoComplete = false;
            this.comboValueEdit1.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.comboValueEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboValueEdit1.Properties.SelectedIndexChanged += new System.EventHandler(this.comboValueEdit1_Properties_SelectedIndexChanged);
            this.comboValueEdit1.Size = new System.Drawing.Size(73, 18);
            this.comboValueEdit1.TabIndex = 16;
            this.comboValueEdit1.QueryPopUp += new System.ComponentModel.CancelEventHandler(this.comboValueEdit1_QueryPopUp);
            this.comboValueEdit1.EditValueChanged += new System.EventHandler(this.comboBoxEdit1_EditValueChanged);
            this.comboValueEdit1.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.comboBox1_MouseWheel);
            this.comboValueEdit1.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.comboValueEdit1_EditValueChanging);
            this.comboValueEdit1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.comboValueEdit1_KeyPress);
            this.comboValueEdit1.Resize += new System.EventHandler(this.comboValueEdit1_Resize);
            // 
            // comboUnits
            // 
            this.comboUnits.Location = new System.Drawing.Point(79, 0);
            this.comboUnits.Margin = new System.Windows.Forms.Padding(0);
            this.comboUnits.MenuManager = this.barManager1;
            this.comboUnits.Name = "comboUnits";
            this.comboUnits.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.comboUnits.Properties.Appearance.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.comboUnits.Properties.Appearance.Options.UseBackColor = true;
            this.comboUnits.Properties.Appearance.Options.UseFont = true;
            this.comboUnits.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            serializableAppearanceObject1.Options.UseTextOptions = true;
            serializableAppearanceObject1.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            serializableAppearanceObject2.Options.UseTextOptions = true;
            serializableAppearanceObject2.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            serializableAppearanceObject3.Options.UseTextOptions = true;
            serializableAppearanceObject3.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            serializableAppearanceObject4.Options.UseTextOptions = true;
            serializableAppearanceObject4.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.comboUnits.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo, "", -1, true, false, true, editorButtonImageOptions1, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, serializableAppearanceObject2, serializableAppearanceObject3, serializableAppearanceObject4, "", null, null, DevExpress.Utils.ToolTipAnchor.Default)});
            this.comboUnits.Properties.CycleOnDblClick = false;
            this.comboUnits.Properties.ImmediatePopup = true;
            this.comboUnits.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.comboUnits.Size = new System.Drawing.Size(37, 18);
            this.comboUnits.TabIndex = 31;
            this.comboUnits.QueryPopUp += new System.ComponentModel.CancelEventHandler(this.comboUnits_QueryPopUp);
            this.comboUnits.EditValueChanged += new System.EventHandler(this.comboUnits_EditValueChanged);
            // 
            // CValueUnitEdit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.comboUnits);
            this.Controls.Add(this.comboValueEdit1);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "CValueUnitEdit";
            this.Size = new System.Drawing.Size(116, 18);
            this.Load += new System.EventHandler(this.CValueUnitEdit_Load);
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboValueEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboUnits.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
