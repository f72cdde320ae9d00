// Stand-in for the DevExpress WinForms controls (DevExpress.XtraEditors): editors over the nearest WinForms control,
// forms, panels, buttons, labels, message boxes and file dialogs. Written from the program's calls; not the real library.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    /// <summary>
    /// Imitates DevExpress editors, forms, panels, buttons, labels, message boxes, dialogs and an
    /// error provider by wrapping the nearest WinForms control. Each editor keeps its value in
    /// BaseEdit, whose SetEditValue raises EditValueChanging (which may cancel) and then
    /// EditValueChanged. A hosted inner control shows the value through ShowValue and reports typed
    /// input back through InnerValueChanged, and a shared updating flag stops the two from feeding
    /// each other. OnPropertiesChanged copies the Properties settings onto the inner control, and
    /// the inner control's key, mouse and focus events are passed on to Properties.
    /// </summary>
    public enum ImageLocation { Default, TopCenter, TopLeft, TopRight, MiddleCenter, MiddleLeft, MiddleRight, BottomCenter, BottomLeft, BottomRight }
    public enum LabelAutoSizeMode { Default, None, Horizontal, Vertical }
    public enum FormBorderEffect { Default, None, Shadow, Glow }
    public enum SplitFixedPanel { None, Panel1, Panel2 }
    public enum SplitPanelVisibility { Both, Panel1, Panel2 }
    public enum RadioItemVertAlignment { Center, Top, Bottom }
    public enum FilterChangedAction { FilterStringChanged, RebuildWholeTree, AddNode, RemoveNode, ValueChanged, FieldNameChanged, OperationChanged, ClearAll }
    public enum BaseButtonPaintStyle { Default, Light, Standard }
    public enum ShowDropDownMode { Default, Never }
    public enum TouchUIMode { Default, True, False }

    public class FilterChangedEventArgs : EventArgs
    {
        public FilterChangedEventArgs(FilterChangedAction action) { Action = action; }
        public FilterChangedEventArgs(FilterChangedAction action, DevExpress.XtraEditors.Filtering.Node currentNode) : this(action) { CurrentNode = currentNode; }
        public FilterChangedAction Action { get; }
        public DevExpress.XtraEditors.Filtering.Node CurrentNode { get; }
    }
    public delegate void FilterChangedEventHandler(object sender, FilterChangedEventArgs e);

    /// <summary>Edits a filter string as text: Enter or leaving the box applies it.</summary>
    public class FilterControl : Control, ISupportInitialize
    {
        /// <summary>
        /// The filter string is edited here as plain text in one box, unlike the DevExpress
        /// FilterControl, which edits it as a tree of conditions.
        /// </summary>
        readonly TextBox box = new TextBox { Dock = DockStyle.Top };
        string filterString = "";
        public FilterControl()
        {
            Controls.Add(box);
            box.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter) { e.Handled = e.SuppressKeyPress = true; FilterString = box.Text; } };
            box.Leave += (s, e) => FilterString = box.Text;
        }
        public object SourceControl { get; set; }
        public string FilterString
        {
            get { return filterString; }
            set
            {
                value = value ?? "";
                box.Text = value;
                if (value == filterString) return;
                filterString = value;
                FilterChanged?.Invoke(this, new FilterChangedEventArgs(FilterChangedAction.FilterStringChanged));
                FilterStringChanged?.Invoke(this, EventArgs.Empty);
            }
        }
        public void ClearFilter() { FilterString = ""; }
        public event FilterChangedEventHandler FilterChanged;
        public event EventHandler FilterStringChanged;
        public void BeginInit() { }
        public void EndInit() { }
    }

    public static class WindowsFormsSettings
    {
        public static DevExpress.LookAndFeel.TouchUIMode TouchUIMode { get; set; }
        public static float TouchScaleFactor { get; set; } = 1;
        public static bool AllowFormSkins { get; set; }
        public static Font DefaultFont { get { return AppearanceObject.DefaultFont; } set { AppearanceObject.DefaultFont = value; } }
        public static Font DefaultMenuFont { get; set; }
        public static DefaultBoolean AllowDpiScale { get; set; }
        public static DefaultBoolean SmartMouseWheelProcessing { get; set; }
        public static DefaultBoolean ScrollUIMode { get; set; }
        public static DefaultBoolean UseDXDialogs { get; set; }
        public static DefaultBoolean AllowAutoScale { get; set; }
        public static DefaultBoolean AnimationMode { get; set; }
        /// <summary>
        /// These methods do nothing in this stub, whereas in DevExpress EnableFormSkins skins the
        /// forms' title bars and the DPI and paint methods change how the application scales and
        /// draws.
        /// </summary>
        public static void EnableFormSkins() { }
        public static void SetDPIAware() { }
        public static void ForceDirectXPaint() { }
        public static void ForceGDIPlusPaint() { }
        public static void LoadApplicationSettings() { }
        public static void SetPerMonitorDpiAware() { }
    }

    /// <summary>Base of the DevExpress controls that are no WinForms control of their own.</summary>
    public class BaseControl : Control
    {
        // DevExpress's controls take a transparent back colour.
        public BaseControl() { SetStyle(ControlStyles.SupportsTransparentBackColor, true); }
        public ToolTipController ToolTipController { get; set; }
        public string ToolTip { get; set; }
        public string ToolTipTitle { get; set; }
        public SuperToolTip SuperTip { get; set; }
        public ToolTipIconType ToolTipIconType { get; set; }
        public virtual Size CalcBestSize() { return GetPreferredSize(Size.Empty); }
        /// <summary>The full type name, as the report pages match editors by it.</summary> public override string ToString() { return GetType().FullName; }
    }

    /// <summary>Base of all editors: holds the edit value and raises EditValueChanging and EditValueChanged when it changes.</summary>
    [DefaultEvent("EditValueChanged")]
    public class BaseEdit : BaseControl, ISupportInitialize
    {
        object editValue;
        bool updating;
        RepositoryItem properties;

        public BaseEdit()
        {
            SetStyle(ControlStyles.Selectable, true);
            Size = new Size(100, 20);
        }

        protected virtual RepositoryItem CreateRepositoryItem() { return new RepositoryItem(); }
        public RepositoryItem Properties
        {
            get
            {
                if (properties == null) { properties = CreateRepositoryItem(); properties.OwnerEdit = this; }
                return properties;
            }
        }
        internal RepositoryItem InnerProperties { get { return Properties; } }

        public event ChangingEventHandler EditValueChanging;
        public event EventHandler EditValueChanged;
        public event CustomDisplayTextEventHandler CustomDisplayText { add { Properties.CustomDisplayText += value; } remove { Properties.CustomDisplayText -= value; } }
        public event InvalidValueExceptionEventHandler InvalidValue;
        public event ConvertEditValueEventHandler ParseEditValue { add { Properties.ParseEditValue += value; } remove { Properties.ParseEditValue -= value; } }
        public event ConvertEditValueEventHandler FormatEditValue { add { Properties.FormatEditValue += value; } remove { Properties.FormatEditValue -= value; } }

        [Bindable(true)]
        public virtual object EditValue
        {
            get { return editValue; }
            set { SetEditValue(value, true); }
        }
        public object OldEditValue { get; private set; }
        public bool IsModified { get; set; }
        public virtual bool ReadOnly { get { return Properties.ReadOnly; } set { Properties.ReadOnly = value; } }
        public BorderStyles BorderStyle { get { return Properties.BorderStyle; } set { Properties.BorderStyle = value; } }
        /// <summary>
        /// The error shows as a WinForms ErrorProvider icon beside the editor, with one provider
        /// kept per form, while DevExpress draws the error icon inside the editor's own box;
        /// ErrorIcon below is stored but not used.
        /// </summary>
        public string ErrorText { get { return errorText; } set { errorText = value; ErrorProviderFor(this).SetError(this, value); } }
        string errorText;
        public Image ErrorIcon { get; set; }
        public bool EnterMoveNextControl { get; set; }
        public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel { get { return Properties.LookAndFeel; } }
        public object MenuManager { get; set; }
        public bool AutoSizeInLayoutControl { get; set; }
        public bool InplaceType { get; set; }
        public virtual string EditorTypeName { get { return GetType().Name; } }
        public bool IsEditorActive { get { return Focused || ContainsFocus; } }
        public new Size MinimumSize { get { return base.MinimumSize; } set { base.MinimumSize = value; } }

        static readonly Dictionary<Form, ErrorProvider> providers = new Dictionary<Form, ErrorProvider>();
        static ErrorProvider ErrorProviderFor(Control c)
        {
            var f = c.FindForm();
            if (f == null) return new ErrorProvider();
            if (!providers.TryGetValue(f, out var p)) { providers[f] = p = new ErrorProvider(); f.Disposed += (s, e) => providers.Remove(f); }
            return p;
        }

        /// <summary>Sets the value: EditValueChanging may cancel it, EditValueChanged follows the change.</summary>
        protected bool SetEditValue(object value, bool updateDisplay)
        {
            if (Equals(editValue, value) || (editValue is byte[] a && value is byte[] b && a == b)) { if (updateDisplay) UpdateDisplay(); return true; }
            var e = new ChangingEventArgs(editValue, value);
            Properties.RaiseEditValueChanging(this, e);
            EditValueChanging?.Invoke(this, e);
            if (e.Cancel) { UpdateDisplay(); return false; }
            OldEditValue = editValue;
            editValue = e.NewValue;
            IsModified = true;
            if (updateDisplay) UpdateDisplay();
            OnEditValueChanged();
            return true;
        }
        protected virtual void OnEditValueChanged()
        {
            Properties.RaiseEditValueChanged(this);
            EditValueChanged?.Invoke(this, EventArgs.Empty);
            OnTextChanged(EventArgs.Empty);
        }
        /// <summary>The inner control shows the value again.</summary>
        protected void UpdateDisplay()
        {
            if (updating) return;
            updating = true;
            try { ShowValue(editValue); } finally { updating = false; }
        }
        protected bool Updating { get { return updating; } }
        protected virtual void ShowValue(object value) { Invalidate(); }
        /// <summary>A value entered in the inner control.</summary>
        protected void InnerValueChanged(object value)
        {
            if (updating) return;
            updating = true;
            try { if (!SetEditValue(Properties.RaiseParseEditValue(this, value), false)) ShowValue(editValue); } finally { updating = false; }
        }
        internal virtual void OnPropertiesChanged() { ApplyAppearance(); UpdateDisplay(); }

        public virtual string DisplayText { get { return Properties.GetDisplayText(EditValue); } }
        public override string Text { get { return DisplayText; } set { EditValue = value; } }

        protected void Host(Control inner)
        {
            inner.Dock = DockStyle.Fill;
            Controls.Add(inner);
            inner.KeyDown += (s, e) => OnKeyDown(e);
            inner.KeyUp += (s, e) => OnKeyUp(e);
            inner.KeyPress += (s, e) => OnKeyPress(e);
            inner.MouseDown += (s, e) => OnMouseDown(e);
            inner.MouseUp += (s, e) => OnMouseUp(e);
            inner.MouseMove += (s, e) => OnMouseMove(e);
            inner.MouseWheel += (s, e) => OnMouseWheel(e);
            inner.Click += (s, e) => OnClick(e);
            inner.DoubleClick += (s, e) => OnDoubleClick(e);
            inner.MouseEnter += (s, e) => OnMouseEnter(e);
            inner.MouseLeave += (s, e) => OnMouseLeave(e);
            inner.Enter += (s, e) => Properties.RaiseEnter(this);
            inner.Leave += (s, e) => Properties.RaiseLeave(this);
            InnerControl = inner;
        }
        protected Control InnerControl { get; private set; }
        protected override void OnKeyDown(KeyEventArgs e) { Properties.RaiseKeyDown(this, e); base.OnKeyDown(e); }
        protected override void OnKeyUp(KeyEventArgs e) { Properties.RaiseKeyUp(this, e); base.OnKeyUp(e); }
        protected override void OnKeyPress(KeyPressEventArgs e) { Properties.RaiseKeyPress(this, e); base.OnKeyPress(e); }
        protected override void OnMouseDown(MouseEventArgs e) { Properties.RaiseMouseDown(this, e); base.OnMouseDown(e); }
        protected override void OnMouseUp(MouseEventArgs e) { Properties.RaiseMouseUp(this, e); base.OnMouseUp(e); }
        protected override void OnClick(EventArgs e) { Properties.RaiseClick(this); base.OnClick(e); }
        protected override void OnDoubleClick(EventArgs e) { Properties.RaiseDoubleClick(this); base.OnDoubleClick(e); }
        protected override void OnValidating(CancelEventArgs e) { Properties.RaiseValidating(this, e); base.OnValidating(e); }
        protected override void OnGotFocus(EventArgs e) { base.OnGotFocus(e); InnerControl?.Focus(); }

        protected virtual void ApplyAppearance()
        {
            if (InnerControl == null) return;
            var a = Properties.Appearance;
            if (a.Options.UseFont) InnerControl.Font = a.Font;
            if (a.Options.UseBackColor && !a.BackColor.IsEmpty && a.BackColor.A == 255) InnerControl.BackColor = a.BackColor;
            if (a.Options.UseForeColor && !a.ForeColor.IsEmpty) InnerControl.ForeColor = a.ForeColor;
            InnerControl.Enabled = Enabled;
        }
        protected override void OnHandleCreated(EventArgs e) { base.OnHandleCreated(e); ApplyAppearance(); UpdateDisplay(); }
        protected override void OnEnabledChanged(EventArgs e) { base.OnEnabledChanged(e); ApplyAppearance(); }

        public virtual bool DoValidate() { var e = new CancelEventArgs(); OnValidating(e); if (!e.Cancel) OnValidated(EventArgs.Empty); return !e.Cancel; }
        public bool DoValidate(PopupCloseMode mode) { return DoValidate(); }
        public virtual void Reset() { EditValue = null; }
        public virtual void SelectAll() { }
        public virtual void SendKey(object message, KeyPressEventArgs e) { OnKeyPress(e); }
        /// <summary>
        /// Does nothing in this stub, while DevExpress shows the editor's tooltip.
        /// </summary>
        public void ShowToolTip() { }
        public void RefreshEditValue() { UpdateDisplay(); }
        public void BeginInit() { Properties.BeginInit(); }
        public void EndInit() { Properties.EndInit(); }
        public void CancelUpdate() { }
        internal void RaiseInvalidValue(InvalidValueExceptionEventArgs e) { InvalidValue?.Invoke(this, e); }
        public void BeginUpdate() { Properties.BeginUpdate(); }
        public void EndUpdate() { Properties.EndUpdate(); }
    }

    public enum ErrorType { None, Default, Information, Warning, Critical, User1, User2 }

    /// <summary>A text box editor.</summary>
    public class TextEdit : BaseEdit
    {
        readonly TextBox textBox;
        public TextEdit()
        {
            textBox = CreateTextBox();
            Host(textBox);
            textBox.TextChanged += (s, e) => { if (!Updating) InnerValueChanged(textBox.Text); };
            textBox.Validating += (s, e) => CheckMask(e);
        }
        protected virtual TextBox CreateTextBox() { return new TextBoxMaskBox(); }
        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemTextEdit(); }
        public new RepositoryItemTextEdit Properties { get { return (RepositoryItemTextEdit)base.Properties; } }
        public TextBoxMaskBox MaskBox { get { return textBox as TextBoxMaskBox; } }
        protected TextBox TextBox { get { return textBox; } }

        public override object EditValue
        {
            get
            {
                var v = base.EditValue;
                if (v is string s && s.Length == 0 && Properties.AllowNullInput == DefaultBoolean.True) return null;
                return v;
            }
            set { base.EditValue = value; }
        }
        public override string Text { get { return textBox.Text; } set { EditValue = value; } }
        public override string DisplayText { get { return textBox.Focused ? textBox.Text : base.DisplayText; } }
        protected override void ShowValue(object value)
        {
            var text = textBox.Focused && !Properties.Mask.UseMaskAsDisplayFormat ? Convert.ToString(value) : Properties.GetDisplayText(value);
            if (textBox.Text != text) textBox.Text = text;
        }
        internal override void OnPropertiesChanged()
        {
            textBox.ReadOnly = Properties.ReadOnly;
            textBox.MaxLength = Properties.MaxLength > 0 ? Properties.MaxLength : 32767;
            textBox.CharacterCasing = Properties.CharacterCasing;
            if (Properties.PasswordChar != '\0') textBox.PasswordChar = Properties.PasswordChar;
            textBox.UseSystemPasswordChar = Properties.UseSystemPasswordChar;
            textBox.BorderStyle = Properties.BorderStyle == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle;
            base.OnPropertiesChanged();
        }
        void CheckMask(CancelEventArgs e)
        {
            if (Properties.Mask.IsMatch(textBox.Text)) return;
            var a = new InvalidValueExceptionEventArgs("Invalid value", null, textBox.Text);
            RaiseInvalidValue(a);
            if (a.ExceptionMode != ExceptionMode.NoAction && a.ExceptionMode != ExceptionMode.Ignore) e.Cancel = true;
        }
        public int SelectionStart { get { return textBox.SelectionStart; } set { textBox.SelectionStart = value; } }
        public int SelectionLength { get { return textBox.SelectionLength; } set { textBox.SelectionLength = value; } }
        public string SelectedText { get { return textBox.SelectedText; } set { textBox.SelectedText = value; } }
        public override void SelectAll() { textBox.SelectAll(); }
        public void Select(int start, int length) { textBox.Select(start, length); }
        public void DeselectAll() { textBox.DeselectAll(); }
        public void Copy() { textBox.Copy(); }
        public void Paste() { textBox.Paste(); }
        public void Cut() { textBox.Cut(); }
        public void Undo() { textBox.Undo(); }
        public void ScrollToCaret() { textBox.ScrollToCaret(); }
        public bool CanUndo { get { return textBox.CanUndo; } }
        public int MaxLength { get { return Properties.MaxLength; } set { Properties.MaxLength = value; } }
        /// <summary>
        /// Never raised on a TextEdit in this stub, while DevExpress raises it when the value is
        /// spun with the up and down keys or the mouse wheel; SpinEdit declares its own Spin and
        /// raises that one.
        /// </summary>
        public event EventHandler Spin;
    }

    public class TextBoxMaskBox : TextBox
    {
        public object EditValue { get { return Text; } set { Text = Convert.ToString(value); } }
        public string MaskBoxText { get { return Text; } }
    }

    /// <summary>A text box with buttons; a button raises ButtonClick and ButtonPressed.</summary>
    public class ButtonEdit : TextEdit
    {
        readonly FlowLayoutPanel buttonPanel = new FlowLayoutPanel { Dock = DockStyle.Right, AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, WrapContents = false, Margin = Padding.Empty, Padding = Padding.Empty };
        public ButtonEdit()
        {
            Controls.Add(buttonPanel);
            Properties.Buttons.CollectionChanged += (s, e) => BuildButtons();
            if (GetType() == typeof(ButtonEdit)) Properties.AddDefaultButton();
            BuildButtons();
        }
        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemButtonEdit(); }
        public new RepositoryItemButtonEdit Properties { get { return (RepositoryItemButtonEdit)base.Properties; } }
        public event ButtonPressedEventHandler ButtonClick { add { Properties.ButtonClick += value; } remove { Properties.ButtonClick -= value; } }
        public event ButtonPressedEventHandler ButtonPressed { add { Properties.ButtonPressed += value; } remove { Properties.ButtonPressed -= value; } }

        void BuildButtons()
        {
            buttonPanel.Controls.Clear();
            foreach (var b in Properties.Buttons)
            {
                if (!b.Visible) continue;
                var eb = b;
                var button = new Button { Text = b.Image == null ? b.Glyph : "", Image = b.Image, Width = b.Width > 0 ? b.Width : 22, Dock = DockStyle.Right, Enabled = b.Enabled, Margin = Padding.Empty, Height = 20, Tag = b };
                button.Click += (s, e) => OnButtonClick(eb);
                buttonPanel.Controls.Add(button);
            }
        }
        protected virtual void OnButtonClick(EditorButton button) { button.RaiseClick(this); PerformClick(button); }
        bool innerReplaced;
        /// <summary>Shows another WinForms control in place of the text box and buttons.</summary>
        protected void UseInner(Control inner)
        {
            innerReplaced = true;
            TextBox.Visible = false;
            buttonPanel.Visible = false;
            Host(inner);
        }
        protected virtual void OnLoaded() { }
        protected override void OnHandleCreated(EventArgs e) { base.OnHandleCreated(e); OnLoaded(); }
        public void PerformClick(EditorButton button)
        {
            if (Properties.ReadOnly && !(this is PopupBaseEdit)) { }
            Properties.RaiseButtonClick(this, new ButtonPressedEventArgs(button));
        }
        internal override void OnPropertiesChanged()
        {
            base.OnPropertiesChanged();
            if (innerReplaced) return;
            TextBox.ReadOnly = Properties.ReadOnly || Properties.TextEditStyle != TextEditStyles.Standard;
            TextBox.Visible = Properties.TextEditStyle != TextEditStyles.HideTextEditor;
            BuildButtons();
        }
    }

    /// <summary>Editors with a drop-down window.</summary>
    public class PopupBaseEdit : ButtonEdit
    {
        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemPopupBase(); }
        public new RepositoryItemPopupBase Properties { get { return (RepositoryItemPopupBase)base.Properties; } }
        public bool IsPopupOpen { get; protected set; }
        public event EventHandler Popup { add { Properties.Popup += value; } remove { Properties.Popup -= value; } }
        public event CloseUpEventHandler CloseUp { add { Properties.CloseUp += value; } remove { Properties.CloseUp -= value; } }
        public event ClosedEventHandler Closed { add { Properties.Closed += value; } remove { Properties.Closed -= value; } }
        public event CancelEventHandler QueryPopUp { add { Properties.QueryPopUp += value; } remove { Properties.QueryPopUp -= value; } }
        public virtual void ShowPopup() { if (Properties.RaiseQueryPopUp(this)) { IsPopupOpen = true; Properties.RaisePopup(this); } }
        public virtual void ClosePopup() { ClosePopup(PopupCloseMode.Normal); }
        public void CancelPopup() { ClosePopup(PopupCloseMode.Cancel); }
        protected virtual void ClosePopup(PopupCloseMode mode)
        {
            if (!IsPopupOpen) return;
            IsPopupOpen = false;
            var e = new CloseUpEventArgs(EditValue, mode != PopupCloseMode.Cancel, mode);
            Properties.RaiseCloseUp(this, e);
            if (e.AcceptValue) EditValue = e.Value;
            Properties.RaiseClosed(this, new ClosedEventArgs(mode));
        }
        protected override void OnButtonClick(EditorButton button)
        {
            if (button.Kind == ButtonPredefines.Combo || button.Kind == ButtonPredefines.DropDown) { if (IsPopupOpen) ClosePopup(); else ShowPopup(); }
            else base.OnButtonClick(button);
        }
    }

    /// <summary>A combo box; the edit value is the chosen item or the typed text.</summary>
    public class ComboBoxEdit : PopupBaseEdit
    {
        readonly ComboBox combo = new ComboBox();
        public ComboBoxEdit()
        {
            UseInner(combo);
            combo.SelectedIndexChanged += (s, e) =>
            {
                if (Updating) return;
                InnerValueChanged(combo.SelectedItem);
                Properties.RaiseSelectedIndexChanged(this);
                SelectedIndexChanged?.Invoke(this, EventArgs.Empty);
                SelectedValueChanged?.Invoke(this, EventArgs.Empty);
            };
            combo.TextUpdate += (s, e) => { if (!Updating && combo.DropDownStyle == ComboBoxStyle.DropDown) InnerValueChanged(combo.Text); };
            combo.KeyPress += (s, e) => { if (Properties.TextEditStyle != TextEditStyles.Standard) e.Handled = true; };
            combo.DropDown += (s, e) => Properties.RaisePopup(this);
            combo.DropDownClosed += (s, e) => { Properties.RaiseCloseUp(this, new CloseUpEventArgs(EditValue)); Properties.RaiseClosed(this, new ClosedEventArgs(PopupCloseMode.Normal)); };
            combo.Format += (s, e) => { if (!(e.ListItem is ComboBoxItem)) e.Value = Properties.GetDisplayText(e.ListItem); };
            FillItems();
        }
        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemComboBox(); }
        public new RepositoryItemComboBox Properties { get { return (RepositoryItemComboBox)base.Properties; } }
        protected ComboBox Combo { get { return combo; } }
        public event EventHandler SelectedIndexChanged;
        public event EventHandler SelectedValueChanged;

        protected virtual IList ItemList { get { return Properties.Items; } }
        protected virtual void FillItems()
        {
            combo.BeginUpdate();
            combo.Items.Clear();
            foreach (var i in ItemList) combo.Items.Add(i);
            combo.EndUpdate();
            ShowValue(EditValue);
        }
        internal override void OnPropertiesChanged()
        {
            combo.DropDownStyle = Properties.TextEditStyle == TextEditStyles.Standard ? ComboBoxStyle.DropDown : ComboBoxStyle.DropDownList;
            combo.Enabled = Enabled && !Properties.ReadOnly;
            combo.MaxDropDownItems = Math.Max(1, Properties.DropDownRows);
            combo.Sorted = Properties.Sorted;
            if (!Updating) FillItems();
            base.OnPropertiesChanged();
        }
        protected override void ShowValue(object value)
        {
            int index = IndexOfValue(value);
            // a value that is no item of the list is shown as its text, as DevExpress shows any edit value
            if (index < 0 && value != null && combo.DropDownStyle == ComboBoxStyle.DropDownList) combo.DropDownStyle = ComboBoxStyle.DropDown;
            if (combo.SelectedIndex != index) combo.SelectedIndex = index;
            if (index < 0 && combo.DropDownStyle == ComboBoxStyle.DropDown) combo.Text = Properties.GetDisplayText(value);
        }
        protected virtual int IndexOfValue(object value)
        {
            for (int i = 0; i < combo.Items.Count; i++) if (Equals(combo.Items[i], value)) return i;
            return -1;
        }
        public int SelectedIndex
        {
            get { return IndexOfValue(EditValue); }
            set { EditValue = value >= 0 && value < combo.Items.Count ? ValueOf(combo.Items[value]) : null; }
        }
        protected virtual object ValueOf(object item) { return item; }
        public object SelectedItem { get { int i = SelectedIndex; return i < 0 ? null : combo.Items[i]; } set { EditValue = ValueOf(value); } }
        public override string Text { get { return combo.Text; } set { EditValue = value; } }
        /// <summary>
        /// Opens the list directly, without the QueryPopUp check that the DevExpress ShowPopup
        /// makes first; Popup still comes from the list's DropDown event.
        /// </summary>
        public override void ShowPopup() { combo.DroppedDown = true; }
        public override void ClosePopup() { combo.DroppedDown = false; }
        public new bool IsPopupOpen { get { return combo.DroppedDown; } }
        public override void SelectAll() { combo.SelectAll(); }
        public new void Select(int start, int length) { combo.Select(start, length); }
        public new int SelectionStart { get { return combo.SelectionStart; } set { combo.SelectionStart = value; } }
        public new int SelectionLength { get { return combo.SelectionLength; } set { combo.SelectionLength = value; } }
    }

    public class ImageComboBoxEdit : ComboBoxEdit
    {
        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemImageComboBox(); }
        public new RepositoryItemImageComboBox Properties { get { return (RepositoryItemImageComboBox)base.Properties; } }
        protected override IList ItemList { get { return Properties.Items; } }
        protected override object ValueOf(object item) { return item is ImageComboBoxItem i ? i.Value : item; }
        protected override int IndexOfValue(object value)
        {
            for (int i = 0; i < Combo.Items.Count; i++) if (Equals(ValueOf(Combo.Items[i]), value)) return i;
            return -1;
        }
        protected override void ShowValue(object value) { base.ShowValue(value); }
    }

    /// <summary>
    /// Adds no entered text to its list in this stub, unlike the DevExpress MRUEdit, which keeps
    /// recently entered values as items.
    /// </summary>
    public class MRUEdit : ComboBoxEdit { }

    /// <summary>A combo box over a data source: shows the display member, keeps the value member.</summary>
    public class LookUpEditBase : PopupBaseEdit
    {
        readonly ComboBox combo = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        public LookUpEditBase()
        {
            UseInner(combo);
            combo.SelectedIndexChanged += (s, e) => { if (!Updating) InnerValueChanged(Properties.GetMember(RowAt(combo.SelectedIndex), Properties.ValueMember)); };
            combo.DropDown += (s, e) => Properties.RaisePopup(this);
            combo.DropDownClosed += (s, e) => { Properties.RaiseCloseUp(this, new CloseUpEventArgs(EditValue)); Properties.RaiseClosed(this, new ClosedEventArgs(PopupCloseMode.Normal)); };
        }
        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemLookUpEditBase(); }
        public new RepositoryItemLookUpEditBase Properties { get { return (RepositoryItemLookUpEditBase)base.Properties; } }
        /// <summary>
        /// Handlers are dropped and never called here, whereas DevExpress raises this event for
        /// entered text that matches no row, so that a handler can add it.
        /// </summary>
        public event ProcessNewValueEventHandler ProcessNewValue { add { } remove { } }
        internal override void OnPropertiesChanged()
        {
            if (!Updating)
            {
                combo.BeginUpdate();
                combo.Items.Clear();
                var list = Properties.List;
                if (list != null) foreach (var row in list) combo.Items.Add(new RowItem(this, row));
                combo.EndUpdate();
            }
            combo.Enabled = Enabled && !Properties.ReadOnly;
            base.OnPropertiesChanged();
        }
        protected override void ShowValue(object value)
        {
            var row = Properties.GetDataSourceRowByKeyValue(value);
            int index = IndexOfRow(row);
            if (combo.SelectedIndex != index) combo.SelectedIndex = index;
        }
        public int ItemIndex
        {
            get { return IndexOfRow(Properties.GetDataSourceRowByKeyValue(EditValue)); }
            set { EditValue = value >= 0 && value < combo.Items.Count ? Properties.GetMember(RowAt(value), Properties.ValueMember) : null; }
        }
        public object GetSelectedDataRow() { return Properties.GetDataSourceRowByKeyValue(EditValue); }
        /// <summary>A row of the list shown by its display member.</summary>
        sealed class RowItem
        {
            readonly LookUpEditBase owner;
            public RowItem(LookUpEditBase owner, object row) { this.owner = owner; Row = row; }
            public object Row { get; }
            public override string ToString() { return Convert.ToString(owner.Properties.GetMember(Row, owner.Properties.DisplayMember)); }
        }
        object RowAt(int index) { return index >= 0 && index < combo.Items.Count ? ((RowItem)combo.Items[index]).Row : null; }
        int IndexOfRow(object row) { if (row != null) for (int i = 0; i < combo.Items.Count; i++) if (Equals(((RowItem)combo.Items[i]).Row, row)) return i; return -1; }
        public object GetColumnValue(string fieldName) { return Properties.GetMember(GetSelectedDataRow(), fieldName); }
        public object GetColumnValue(LookUpColumnInfo column) { return GetColumnValue(column.FieldName); }
        public override string Text { get { return combo.Text; } set { EditValue = Properties.GetKeyValueByDisplayText(value); } }
        public override void ShowPopup() { combo.DroppedDown = true; }
        public override void ClosePopup() { combo.DroppedDown = false; }
        public new bool IsPopupOpen { get { return combo.DroppedDown; } }
    }

    public class LookUpEdit : LookUpEditBase
    {
        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemLookUpEdit(); }
        public new RepositoryItemLookUpEdit Properties { get { return (RepositoryItemLookUpEdit)base.Properties; } }
    }

    public class SearchLookUpEdit : LookUpEditBase
    {
        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemSearchLookUpEdit(); }
        public new RepositoryItemSearchLookUpEdit Properties { get { return (RepositoryItemSearchLookUpEdit)base.Properties; } }
    }

    public class TreeListLookUpEdit : LookUpEditBase
    {
        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemTreeListLookUpEdit(); }
        public new RepositoryItemTreeListLookUpEdit Properties { get { return (RepositoryItemTreeListLookUpEdit)base.Properties; } }
    }

    /// <summary>A check box; the edit value follows ValueChecked/ValueUnchecked.</summary>
    public class CheckEdit : BaseEdit
    {
        readonly CheckBox box = new CheckBox { AutoSize = false };
        public CheckEdit()
        {
            Host(box);
            base.EditValue = false;
            box.CheckStateChanged += (s, e) =>
            {
                if (Updating) return;
                InnerValueChanged(Properties.GetValue(box.CheckState));
                Properties.RaiseCheckedChanged(this);
                CheckedChanged?.Invoke(this, EventArgs.Empty);
                CheckStateChanged?.Invoke(this, EventArgs.Empty);
            };
            box.Click += (s, e) => { if (Properties.ReadOnly) UpdateDisplay(); };
        }
        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemCheckEdit(); }
        public new RepositoryItemCheckEdit Properties { get { return (RepositoryItemCheckEdit)base.Properties; } }
        public event EventHandler CheckedChanged;
        public event EventHandler CheckStateChanged;
        public event QueryCheckStateByValueEventHandler QueryCheckStateByValue { add { Properties.QueryCheckStateByValue += value; } remove { Properties.QueryCheckStateByValue -= value; } }
        public bool Checked { get { return CheckState == CheckState.Checked; } set { CheckState = value ? CheckState.Checked : CheckState.Unchecked; } }
        public CheckState CheckState
        {
            get { return Properties.GetCheckState(EditValue); }
            set
            {
                var old = CheckState;
                EditValue = Properties.GetValue(value);
                if (old != CheckState) { Properties.RaiseCheckedChanged(this); CheckedChanged?.Invoke(this, EventArgs.Empty); CheckStateChanged?.Invoke(this, EventArgs.Empty); }
            }
        }
        public override string Text { get { return Properties.Caption; } set { Properties.Caption = value; } }
        protected override void ShowValue(object value) { box.CheckState = Properties.GetCheckState(value); }
        internal override void OnPropertiesChanged()
        {
            box.Text = Properties.Caption;
            box.AutoCheck = !Properties.ReadOnly;
            box.ThreeState = Properties.AllowGrayed;
            box.CheckAlign = Properties.GlyphAlignment == HorzAlignment.Far ? ContentAlignment.MiddleRight : Properties.GlyphAlignment == HorzAlignment.Center ? ContentAlignment.MiddleCenter : ContentAlignment.MiddleLeft;
            base.OnPropertiesChanged();
        }
        public void Toggle() { Checked = !Checked; }
    }

    public class ToggleSwitch : CheckEdit
    {
        public bool IsOn { get { return Checked; } set { Checked = value; } }
        public event EventHandler Toggled { add { CheckedChanged += value; } remove { CheckedChanged -= value; } }
    }

    /// <summary>A date picker; an empty value shows the picker unchecked.</summary>
    public class DateEdit : PopupBaseEdit
    {
        readonly DateTimePicker picker = new DateTimePicker { Format = DateTimePickerFormat.Short, ShowCheckBox = false };
        public DateEdit()
        {
            UseInner(picker);
            picker.ValueChanged += (s, e) => { if (!Updating) InnerValueChanged(picker.ShowCheckBox && !picker.Checked ? null : (object)picker.Value); };
            picker.DropDown += (s, e) => Properties.RaisePopup(this);
            picker.CloseUp += (s, e) => { Properties.RaiseCloseUp(this, new CloseUpEventArgs(EditValue)); Properties.RaiseClosed(this, new ClosedEventArgs(PopupCloseMode.Normal)); };
        }
        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemDateEdit(); }
        public new RepositoryItemDateEdit Properties { get { return (RepositoryItemDateEdit)base.Properties; } }
        public DateTime DateTime
        {
            get { return EditValue is DateTime d ? d : DateTime.MinValue; }
            set { EditValue = value; }
        }
        /// <summary>
        /// With ShowCheckBox off, a null or out-of-range value leaves the picker on its last date,
        /// while DevExpress shows an empty box for a null edit value; the DateTime property still
        /// reads DateTime.MinValue for it.
        /// </summary>
        protected override void ShowValue(object value)
        {
            if (value is DateTime d && d >= picker.MinDate && d <= picker.MaxDate) { picker.Value = d; if (picker.ShowCheckBox) picker.Checked = true; }
            else if (picker.ShowCheckBox) picker.Checked = false;
        }
        internal override void OnPropertiesChanged()
        {
            var f = Properties.DisplayFormat.FormatString;
            if (!string.IsNullOrEmpty(f) && f != "d") { picker.Format = DateTimePickerFormat.Custom; picker.CustomFormat = f == "g" ? "g" : f; }
            picker.Enabled = Enabled && !Properties.ReadOnly;
            if (Properties.MinValue > picker.MinDate) picker.MinDate = Properties.MinValue;
            base.OnPropertiesChanged();
        }
        public override string Text { get { return picker.ShowCheckBox && !picker.Checked ? "" : picker.Text; } set { EditValue = DateTime.TryParse(value, out var d) ? (object)d : null; } }
    }

    public class TimeEdit : ButtonEdit
    {
        readonly DateTimePicker picker = new DateTimePicker { Format = DateTimePickerFormat.Time, ShowUpDown = true, ShowCheckBox = true };
        public TimeEdit()
        {
            UseInner(picker);
            // the picker's tick tells whether the editor has a value: with none the picker's own time shows greyed and
            // unticked; ticking it takes that time (Mono's picker raises no ValueChanged for its tick), unticking clears it
            picker.ValueChanged += (s, e) => { if (!Updating) InnerValueChanged(picker.Checked ? (object)picker.Value : null); };
            picker.MouseUp += (s, e) => { if (!Updating && picker.Checked != (EditValue is DateTime)) InnerValueChanged(picker.Checked ? (object)picker.Value : null); };
        }
        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemTimeEdit(); }
        public new RepositoryItemTimeEdit Properties { get { return (RepositoryItemTimeEdit)base.Properties; } }
        public DateTime Time { get { return EditValue is DateTime d ? d : DateTime.MinValue; } set { EditValue = value; } }
        protected override void ShowValue(object value)
        {
            // a date-and-time display format ("G", "g") shows the date before the time
            var f = Properties.DisplayFormat.FormatString;
            var info = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat;
            if (f == "G" || f == "g") { picker.Format = DateTimePickerFormat.Custom; picker.CustomFormat = info.ShortDatePattern + " " + (f == "G" ? info.LongTimePattern : info.ShortTimePattern); }
            picker.Checked = value is DateTime d && d >= picker.MinDate;
            if (picker.Checked) picker.Value = (DateTime)value;
        }
    }

    /// <summary>A number box.</summary>
    public class SpinEdit : ButtonEdit
    {
        readonly NumericUpDown box = new NumericUpDown { Minimum = decimal.MinValue, Maximum = decimal.MaxValue, DecimalPlaces = 0 };
        public SpinEdit()
        {
            UseInner(box);
            base.EditValue = 0m;
            box.ValueChanged += (s, e) => { if (!Updating) { InnerValueChanged(box.Value); Spin?.Invoke(this, EventArgs.Empty); } };
        }
        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemSpinEdit(); }
        public new RepositoryItemSpinEdit Properties { get { return (RepositoryItemSpinEdit)base.Properties; } }
        public new event EventHandler Spin;
        public decimal Value { get { try { return Convert.ToDecimal(EditValue ?? 0m); } catch { return 0; } } set { EditValue = value; } }
        public override string Text { get { return box.Text; } set { EditValue = decimal.TryParse(value, out var d) ? d : 0m; } }
        protected override void ShowValue(object value)
        {
            decimal d; try { d = Convert.ToDecimal(value ?? 0m); } catch { d = 0; }
            box.Value = Math.Max(box.Minimum, Math.Min(box.Maximum, d));
        }
        internal override void OnPropertiesChanged()
        {
            if (Properties.MinValue != 0 || Properties.MaxValue != 0) { box.Minimum = Properties.MinValue; box.Maximum = Math.Max(Properties.MinValue, Properties.MaxValue); }
            box.Increment = Properties.Increment;
            box.ReadOnly = Properties.ReadOnly;
            var f = Properties.DisplayFormat.FormatString ?? "";
            int dot = f.IndexOf('.');
            box.DecimalPlaces = Properties.IsFloatValue ? (dot >= 0 ? f.Length - dot - 1 : (f.StartsWith("n") || f.StartsWith("f") || f.StartsWith("N") || f.StartsWith("F")) && f.Length > 1 && char.IsDigit(f[1]) ? f[1] - '0' : 2) : 0;
            base.OnPropertiesChanged();
        }
    }

    /// <summary>A multi-line text box.</summary>
    public class MemoEdit : TextEdit
    {
        public MemoEdit() { TextBox.Multiline = true; TextBox.ScrollBars = ScrollBars.Vertical; TextBox.AcceptsReturn = true; Size = new Size(100, 96); }
        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemMemoEdit(); }
        public new RepositoryItemMemoEdit Properties { get { return (RepositoryItemMemoEdit)base.Properties; } }
        internal override void OnPropertiesChanged()
        {
            base.OnPropertiesChanged();
            TextBox.ScrollBars = Properties.ScrollBars;
            TextBox.WordWrap = Properties.WordWrap;
            TextBox.AcceptsReturn = Properties.AcceptsReturn;
            TextBox.AcceptsTab = Properties.AcceptsTab;
        }
        public string[] Lines { get { return TextBox.Lines; } set { EditValue = string.Join(Environment.NewLine, value); } }
        public void ScrollToEnd() { TextBox.SelectionStart = TextBox.TextLength; TextBox.ScrollToCaret(); }
    }

    public class MemoExEdit : MemoEdit { }

    /// <summary>A picture box; the edit value is an Image or the bytes of one.</summary>
    public class PictureEdit : BaseEdit
    {
        readonly PictureBox box = new PictureBox { SizeMode = PictureBoxSizeMode.Zoom };
        public PictureEdit() { Host(box); }
        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemPictureEdit(); }
        public new RepositoryItemPictureEdit Properties { get { return (RepositoryItemPictureEdit)base.Properties; } }
        public event EventHandler ImageChanged;
        public Image Image
        {
            get
            {
                if (EditValue is Image i) return i;
                if (EditValue is byte[] b && b.Length > 0) { try { return Image.FromStream(new System.IO.MemoryStream(b)); } catch (ArgumentException) { } }
                return null;
            }
            set { EditValue = value; }
        }
        protected override void ShowValue(object value) { box.Image = Image; }
        protected override void OnEditValueChanged() { base.OnEditValueChanged(); ImageChanged?.Invoke(this, EventArgs.Empty); }
        internal override void OnPropertiesChanged()
        {
            switch (Properties.SizeMode)
            {
                case PictureSizeMode.Clip: box.SizeMode = PictureBoxSizeMode.Normal; break;
                case PictureSizeMode.Stretch: case PictureSizeMode.StretchHorizontal: case PictureSizeMode.StretchVertical: box.SizeMode = PictureBoxSizeMode.StretchImage; break;
                default: box.SizeMode = PictureBoxSizeMode.Zoom; break;
            }
            base.OnPropertiesChanged();
        }
        public void LoadImage() { using (var d = new OpenFileDialog { Filter = "Images|*.bmp;*.jpg;*.jpeg;*.png;*.gif" }) if (d.ShowDialog() == DialogResult.OK) Image = Image.FromFile(d.FileName); }
        /// <summary>
        /// Does nothing in this stub, while DevExpress asks for a file name and saves the image
        /// there.
        /// </summary>
        public void SaveImage() { }
        public void CopyImage() { if (Image != null) Clipboard.SetImage(Image); }
        public void PasteImage() { if (Clipboard.ContainsImage()) Image = Clipboard.GetImage(); }
        public void CutImage() { CopyImage(); Image = null; }
        public Image SvgImage { get; set; }
        public bool ShowToolTips { get; set; }
    }

    /// <summary>A link; clicking raises OpenLink and, unless handled, opens the link.</summary>
    public class HyperLinkEdit : ButtonEdit
    {
        public HyperLinkEdit()
        {
            TextBox.Cursor = Cursors.Hand;
            TextBox.ForeColor = Color.Blue;
            TextBox.Font = new Font(TextBox.Font, FontStyle.Underline);
            TextBox.ReadOnly = true;
            TextBox.Click += (s, e) => ShowBrowser();
        }
        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemHyperLinkEdit(); }
        public new RepositoryItemHyperLinkEdit Properties { get { return (RepositoryItemHyperLinkEdit)base.Properties; } }
        public event OpenLinkEventHandler OpenLink { add { Properties.OpenLink += value; } remove { Properties.OpenLink -= value; } }
        public override string DisplayText { get { return string.IsNullOrEmpty(Properties.Caption) ? base.DisplayText : Properties.Caption; } }
        protected override void ShowValue(object value) { var t = string.IsNullOrEmpty(Properties.Caption) ? Properties.GetDisplayText(value) : Properties.Caption; if (TextBox.Text != t) TextBox.Text = t; }
        public void ShowBrowser()
        {
            var e = new OpenLinkEventArgs(EditValue);
            if (!Properties.RaiseOpenLink(this, e) && e.EditValue != null)
                try { System.Diagnostics.Process.Start(Convert.ToString(e.EditValue)); } catch (Exception) { }
        }
    }

    /// <summary>Shows a control in a drop-down under the editor.</summary>
    public class PopupContainerEdit : PopupBaseEdit
    {
        ToolStripDropDown dropDown;
        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemPopupContainerEdit(); }
        public new RepositoryItemPopupContainerEdit Properties { get { return (RepositoryItemPopupContainerEdit)base.Properties; } }
        public event QueryResultValueEventHandler QueryResultValue { add { Properties.QueryResultValue += value; } remove { Properties.QueryResultValue -= value; } }
        public event QueryDisplayTextEventHandler QueryDisplayText { add { Properties.QueryDisplayText += value; } remove { Properties.QueryDisplayText -= value; } }
        public override void ShowPopup()
        {
            var content = Properties.PopupControl;
            if (content == null || !Properties.RaiseQueryPopUp(this)) return;
            dropDown = new ToolStripDropDown { AutoSize = true, Padding = Padding.Empty };
            var host = new ToolStripControlHost(content) { AutoSize = false, Size = content.Size, Padding = Padding.Empty, Margin = Padding.Empty };
            content.Visible = true;
            dropDown.Items.Add(host);
            dropDown.Closed += (s, e) => { host.Control.Parent = null; ClosePopup(e.CloseReason == ToolStripDropDownCloseReason.Keyboard ? PopupCloseMode.Cancel : PopupCloseMode.Normal); };
            IsPopupOpen = true;
            Properties.RaisePopup(this);
            dropDown.Show(this, new Point(0, Height));
        }
        protected override void ClosePopup(PopupCloseMode mode)
        {
            if (!IsPopupOpen) return;
            IsPopupOpen = false;
            var d = dropDown; dropDown = null; d?.Close();
            var value = Properties.RaiseQueryResultValue(this, EditValue);
            var e = new CloseUpEventArgs(value, mode != PopupCloseMode.Cancel, mode);
            Properties.RaiseCloseUp(this, e);
            if (e.AcceptValue) EditValue = e.Value;
            Properties.RaiseClosed(this, new ClosedEventArgs(mode));
        }
        protected override void ShowValue(object value) { var t = Properties.RaiseQueryDisplayText(this, value, Properties.GetDisplayText(value)); if (TextBox.Text != t) TextBox.Text = t; }
        public Control PopupWindow { get { return dropDown; } }
    }

    public class PopupContainerControl : PanelControl
    {
        public PopupContainerEdit OwnerEdit { get; set; }
        public PopupContainerControl() { Visible = false; }
    }

    /// <summary>A path box: Enter validates the typed path (ValidatePath), a path change is kept in the history.</summary>
    public class BreadCrumbEdit : PopupBaseEdit
    {
        string path = "";
        int historyIndex = -1;
        public BreadCrumbEdit()
        {
            TextBox.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter) { e.Handled = e.SuppressKeyPress = true; TrySetPath(TextBox.Text); } };
        }
        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemBreadCrumbEdit(); }
        public new RepositoryItemBreadCrumbEdit Properties { get { return (RepositoryItemBreadCrumbEdit)base.Properties; } }
        public event BreadCrumbPathChangedEventHandler PathChanged;
        public string Path { get { return path; } set { SetPath(value, true); } }
        void TrySetPath(string value)
        {
            var e = new BreadCrumbValidatePathEventArgs(value);
            Properties.RaiseValidatePath(this, e);
            if (e.ValidationResult == BreadCrumbValidatePathResult.Cancel) { TextBox.Text = path; return; }
            SetPath(value, true);
        }
        void SetPath(string value, bool addToHistory)
        {
            value = value ?? "";
            if (value == path) { TextBox.Text = value; return; }
            var old = path;
            path = value;
            TextBox.Text = value;
            EditValue = value;
            if (addToHistory)
            {
                var h = Properties.History;
                while (h.Count > historyIndex + 1) h.RemoveAt(h.Count - 1);
                h.Add(new BreadCrumbHistoryItem(value));
                historyIndex = h.Count - 1;
            }
            PathChanged?.Invoke(this, new BreadCrumbPathChangedEventArgs(old, value));
        }
        public BreadCrumbHistory GetNavigationHistory() { return Properties.History; }
        public int GetNavigationHistoryCurrentItemIndex() { return historyIndex; }
        public void SetNavigationHistoryCurrentItemIndex(int index)
        {
            if (index < 0 || index >= Properties.History.Count) return;
            historyIndex = index;
            SetPath(Properties.History[index].Path, false);
        }
        public bool CanGoBack { get { return historyIndex > 0; } }
        public bool CanGoForward { get { return historyIndex >= 0 && historyIndex < Properties.History.Count - 1; } }
        public bool CanGoUp { get { return !string.IsNullOrEmpty(System.IO.Path.GetDirectoryName(path.TrimEnd('\\', '/'))); } }
        public void GoBack() { if (CanGoBack) SetNavigationHistoryCurrentItemIndex(historyIndex - 1); }
        public void GoForward() { if (CanGoForward) SetNavigationHistoryCurrentItemIndex(historyIndex + 1); }
        public void GoUp() { if (CanGoUp) Path = System.IO.Path.GetDirectoryName(path.TrimEnd('\\', '/')); }
    }

    public enum BreadCrumbMode { Navigation, Edit }
    public enum BreadCrumbValidatePathResult { CreateNodes, Cancel }
    public class BreadCrumbNode
    {
        public BreadCrumbNode() { }
        public BreadCrumbNode(string caption, object value) { Caption = caption; Value = value; }
        public BreadCrumbNode(string caption, object value, bool populateOnDemand) : this(caption, value) { PopulateOnDemand = populateOnDemand; }
        public string Caption { get; set; }
        public object Value { get; set; }
        public bool PopulateOnDemand { get; set; }
        public int ImageIndex { get; set; } = -1;
        public BreadCrumbNodeCollection ChildNodes { get { return childNodes ?? (childNodes = new BreadCrumbNodeCollection(this)); } }
        BreadCrumbNodeCollection childNodes;
        public BreadCrumbNode ParentNode { get; internal set; }
        /// <summary>The node's folder: its value under a root node, else the parent's path and the caption.</summary>
        public string Path { get { return ParentNode == null || ParentNode.ParentNode == null || ParentNode.Path == null ? Value?.ToString() : System.IO.Path.Combine(ParentNode.Path, Caption ?? ""); } }
    }
    public class BreadCrumbNodeCollection : System.Collections.ObjectModel.Collection<BreadCrumbNode>
    {
        readonly BreadCrumbNode owner;
        public BreadCrumbNodeCollection() { }
        public BreadCrumbNodeCollection(BreadCrumbNode owner) { this.owner = owner; }
        public void AddRange(BreadCrumbNode[] nodes) { foreach (var n in nodes) Add(n); }
        protected override void InsertItem(int index, BreadCrumbNode item) { item.ParentNode = owner; base.InsertItem(index, item); }
    }
    public class BreadCrumbHistoryItem
    {
        public BreadCrumbHistoryItem() { }
        public BreadCrumbHistoryItem(string path) { Path = path; }
        public string Path { get; set; }
    }
    public class BreadCrumbHistory : List<BreadCrumbHistoryItem> { }
    public class BreadCrumbPathChangedEventArgs : EventArgs
    {
        public BreadCrumbPathChangedEventArgs(string oldPath, string path) { OldPath = oldPath; Path = path; }
        public string OldPath { get; }
        public string Path { get; }
    }
    public delegate void BreadCrumbPathChangedEventHandler(object sender, BreadCrumbPathChangedEventArgs e);
    public class BreadCrumbValidatePathEventArgs : EventArgs
    {
        public BreadCrumbValidatePathEventArgs(string path) { Path = path; }
        public string Path { get; }
        public BreadCrumbValidatePathResult ValidationResult { get; set; }
    }
    public delegate void BreadCrumbValidatePathEventHandler(object sender, BreadCrumbValidatePathEventArgs e);
    public class BreadCrumbQueryChildNodesEventArgs : EventArgs
    {
        public BreadCrumbQueryChildNodesEventArgs(BreadCrumbNode node) { Node = node; }
        public BreadCrumbNode Node { get; }
    }
    public delegate void BreadCrumbQueryChildNodesEventHandler(object sender, BreadCrumbQueryChildNodesEventArgs e);
    public class BreadCrumbNewNodeAddingEventArgs : EventArgs
    {
        public BreadCrumbNewNodeAddingEventArgs(BreadCrumbNode node) { Node = node; }
        public BreadCrumbNode Node { get; }
    }
    public delegate void BreadCrumbNewNodeAddingEventHandler(object sender, BreadCrumbNewNodeAddingEventArgs e);

    public class ImageEdit : PopupBaseEdit
    {
        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemImageEdit(); }
        public new RepositoryItemImageEdit Properties { get { return (RepositoryItemImageEdit)base.Properties; } }
        public Image Image { get { return EditValue as Image; } set { EditValue = value; } }
    }

    /// <summary>A row of radio buttons; the edit value is the value of the chosen item.</summary>
    public class RadioGroup : BaseEdit
    {
        readonly FlowLayoutPanel panel = new FlowLayoutPanel { AutoScroll = true };
        public RadioGroup()
        {
            Host(panel);
            Properties.Items.CollectionChanged += (s, e) => BuildItems();
        }
        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemRadioGroup(); }
        public new RepositoryItemRadioGroup Properties { get { return (RepositoryItemRadioGroup)base.Properties; } }
        public event EventHandler SelectedIndexChanged;
        void BuildItems()
        {
            panel.Controls.Clear();
            panel.FlowDirection = Properties.Columns == 1 ? FlowDirection.TopDown : FlowDirection.LeftToRight;
            foreach (var item in Properties.Items)
            {
                var it = item;
                var rb = new RadioButton { Text = item.Description, AutoSize = true, Enabled = item.Enabled, Tag = item };
                rb.CheckedChanged += (s, e) => { if (rb.Checked && !Updating) { InnerValueChanged(it.Value); RaiseIndex(); } };
                panel.Controls.Add(rb);
            }
            UpdateDisplay();
        }
        void RaiseIndex() { Properties.RaiseSelectedIndexChanged(this); SelectedIndexChanged?.Invoke(this, EventArgs.Empty); }
        protected override void ShowValue(object value)
        {
            foreach (RadioButton rb in panel.Controls) rb.Checked = Equals(((RadioGroupItem)rb.Tag).Value, value);
        }
        public int SelectedIndex
        {
            get { return Properties.Items.GetItemIndexByValue(EditValue); }
            set { var old = SelectedIndex; EditValue = value >= 0 && value < Properties.Items.Count ? Properties.Items[value].Value : null; if (old != SelectedIndex) RaiseIndex(); }
        }
    }

    public class ProgressBarControl : BaseEdit
    {
        readonly ProgressBar bar = new ProgressBar();
        public ProgressBarControl() { Host(bar); }
        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemProgressBar(); }
        public new RepositoryItemProgressBar Properties { get { return (RepositoryItemProgressBar)base.Properties; } }
        public int Position { get { try { return Convert.ToInt32(EditValue ?? 0); } catch { return 0; } } set { EditValue = value; } }
        public void Increment(int value) { Position += value; }
        public void PerformStep() { Position += Properties.Step; }
        protected override void ShowValue(object value)
        {
            bar.Minimum = Properties.Minimum; bar.Maximum = Math.Max(Properties.Minimum, Properties.Maximum);
            bar.Value = Math.Max(bar.Minimum, Math.Min(bar.Maximum, Position));
        }
    }

    public class MarqueeProgressBarControl : BaseEdit
    {
        readonly ProgressBar bar = new ProgressBar { Style = ProgressBarStyle.Marquee };
        public MarqueeProgressBarControl() { Host(bar); }
        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemMarqueeProgressBar(); }
        public new RepositoryItemMarqueeProgressBar Properties { get { return (RepositoryItemMarqueeProgressBar)base.Properties; } }
        internal override void OnPropertiesChanged()
        {
            bar.MarqueeAnimationSpeed = Properties.Stopped ? 0 : Properties.MarqueeAnimationSpeed;
            base.OnPropertiesChanged();
        }
    }

    /// <summary>A text box that filters a client control as the text changes.</summary>
    public class SearchControl : ButtonEdit
    {
        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemSearchControl(); }
        public new RepositoryItemSearchControl Properties { get { return (RepositoryItemSearchControl)base.Properties; } }
        /// <summary>
        /// Only a TreeList client is filtered in this stub, while DevExpress also filters other
        /// clients, such as grids.
        /// </summary>
        public object Client { get; set; }
        /// <summary>The typed text is the client tree's find filter.</summary>
        protected override void OnEditValueChanged() { (Client as DevExpress.XtraTreeList.TreeList)?.ApplyFindFilter(Convert.ToString(EditValue)); base.OnEditValueChanged(); }
        public void SetFilter(string text) { EditValue = text; }
        public void ClearFilter() { EditValue = null; }
    }

    public class XtraForm : Form
    {
        public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel { get; }
        public XtraForm() { LookAndFeel = new DevExpress.LookAndFeel.UserLookAndFeel(this); }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public FormBorderEffect FormBorderEffect { get; set; }
        public Color ActiveGlowColor { get; set; }
        public Color InactiveGlowColor { get; set; }
        public FormIconOptions IconOptions { get; } = new FormIconOptions();
        public bool AllowFormSkin { get; set; }
        public bool ShowMdiChildCaptionInParentTitle { get; set; }
        public bool AllowMdiBar { get; set; }
        public DefaultBoolean SnapWindow { get; set; }
        public bool IsMdiChildMaximized { get { return MdiParent != null && WindowState == FormWindowState.Maximized; } }
        /// <summary>
        /// Copied to the plain title text here, so any HTML tags show as written, while DevExpress
        /// formats them.
        /// </summary>
        public string HtmlText { get { return Text; } set { Text = value; } }
    }

    public class FormIconOptions
    {
        public Icon Icon { get; set; }
        public Image Image { get; set; }
        public DevExpress.Utils.Svg.SvgImage SvgImage { get; set; }
        public bool ShowIcon { get; set; } = true;
    }

    public class DirectXForm : XtraForm { }

    public class XtraUserControl : UserControl
    {
        public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel { get; }
        public XtraUserControl() { LookAndFeel = new DevExpress.LookAndFeel.UserLookAndFeel(this); }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public ToolTipController ToolTipController { get; set; }
    }

    /// <summary>A panel with DevExpress border styles.</summary>
    public class PanelControl : Panel, ISupportInitialize
    {
        public PanelControl() { base.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle; }
        BorderStyles borderStyle;
        public new BorderStyles BorderStyle
        {
            get { return borderStyle; }
            set { borderStyle = value; base.BorderStyle = value == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : value == BorderStyles.Style3D ? System.Windows.Forms.BorderStyle.Fixed3D : System.Windows.Forms.BorderStyle.FixedSingle; }
        }
        public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new DevExpress.LookAndFeel.UserLookAndFeel(null);
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public bool ShowCaption { get; set; }
        public bool AllowTouchScroll { get; set; }
        public bool UseDisabledStatePainter { get; set; } = true;
        public ContentAlignment ContentImageAlignment { get; set; }
        public Image ContentImage { get; set; }
        // the bounds of the painted parts (a group control's caption band)
        internal readonly DevExpress.Utils.Drawing.GroupObjectInfoArgs viewInfo = new DevExpress.Utils.Drawing.GroupObjectInfoArgs();
        public void BeginInit() { }
        public void EndInit()
        {
            if (Appearance.Options.UseBackColor && !Appearance.BackColor.IsEmpty && Appearance.BackColor.A == 255) BackColor = Appearance.BackColor;
            if (Appearance.Options.UseFont) Font = Appearance.Font;
            if (Appearance.Options.UseForeColor) ForeColor = Appearance.ForeColor;
        }
    }

    /// <summary>A panel with a caption band at its top.</summary>
    public class GroupControl : PanelControl
    {
        const int CaptionHeight = 20;
        public GroupControl() { ShowCaption = true; base.Padding = new Padding(2, CaptionHeight + 2, 2, 2); SetStyle(ControlStyles.ResizeRedraw, true); viewInfo.CaptionBounds = new Rectangle(0, 0, Width, CaptionHeight); }
        protected override void OnSizeChanged(EventArgs e) { viewInfo.Bounds = ClientRectangle; viewInfo.CaptionBounds = new Rectangle(0, 0, Width, CaptionHeight); base.OnSizeChanged(e); }
        public AppearanceObject AppearanceCaption { get; } = new AppearanceObject();
        public Locations CaptionLocation { get; set; }
        public ImageOptions CaptionImageOptions { get; } = new ImageOptions();
        public DevExpress.XtraEditors.ButtonsPanelControl.BaseButtonCollection CustomHeaderButtons { get; } = new DevExpress.XtraEditors.ButtonsPanelControl.BaseButtonCollection();
        public event DevExpress.XtraBars.Docking2010.BaseButtonEventHandler CustomButtonClick;
        [Browsable(true), EditorBrowsable(EditorBrowsableState.Always), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override string Text { get { return base.Text; } set { base.Text = value; Invalidate(); } }
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (!ShowCaption) return;
            var r = new Rectangle(0, 0, Width, CaptionHeight);
            using (var b = new SolidBrush(SystemColors.ControlLight)) e.Graphics.FillRectangle(b, r);
            TextRenderer.DrawText(e.Graphics, Text, AppearanceCaption.Options.UseFont ? AppearanceCaption.Font : Font, new Rectangle(4, 0, Width - 8, CaptionHeight), AppearanceCaption.Options.UseForeColor ? AppearanceCaption.ForeColor : ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
        }
    }

    public class XtraScrollableControl : ScrollableControl
    {
        public XtraScrollableControl() { AutoScroll = true; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new DevExpress.LookAndFeel.UserLookAndFeel(null);
        public bool FireScrollEventOnMouseWheel { get; set; }
        public bool AlwaysScrollActiveControlIntoView { get; set; }
        public int ScrollBarSmallChange { get { return VerticalScroll.SmallChange; } set { VerticalScroll.SmallChange = value; HorizontalScroll.SmallChange = value; } }
    }
    public delegate void XtraScrollEventHandler(object sender, ScrollEventArgs e);

    /// <summary>A label drawn with its appearance: text, image and alignment; sizes itself to its text.</summary>
    public class LabelControl : BaseControl
    {
        public LabelControl() { SetStyle(ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor | ControlStyles.OptimizedDoubleBuffer, true); SetStyle(ControlStyles.Selectable, false); BackColor = Color.Transparent; TabStop = false; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public AppearanceObject AppearanceHovered { get; } = new AppearanceObject();
        public AppearanceObject AppearancePressed { get; } = new AppearanceObject();
        public AppearanceObject AppearanceDisabled { get; } = new AppearanceObject();
        LabelAutoSizeMode autoSizeMode;
        public LabelAutoSizeMode AutoSizeMode { get { return autoSizeMode; } set { autoSizeMode = value; FitSize(); } }
        /// <summary>
        /// Ignored when painting in this stub, which draws HTML tags as plain text, while
        /// DevExpress formats them and raises HyperlinkClick for links in the text.
        /// </summary>
        public bool AllowHtmlString { get; set; }
        public ImageOptions ImageOptions { get; } = new ImageOptions();
        public ImageAlignToText ImageAlignToText { get; set; }
        public LineOrientation LineOrientation { get; set; }
        public bool LineVisible { get; set; }
        public LabelLineStyle LineStyle { get; set; }
        public Color LineColor { get; set; }
        public bool ShowLineShadow { get; set; }
        public DefaultBoolean AllowGlyphSkinning { get; set; }
        public BorderStyles BorderStyle { get; set; }
        public bool AutoEllipsis { get; set; }
        public bool UseMnemonic { get; set; }
        public event EventHandler<HyperlinkClickEventArgs> HyperlinkClick;
        internal void RaiseHyperlinkClick(HyperlinkClickEventArgs e) { HyperlinkClick?.Invoke(this, e); }
        public override string Text { get { return base.Text; } set { base.Text = value; FitSize(); Invalidate(); } }
        Font PaintFont { get { return Appearance.Options.UseFont ? Appearance.Font : Font; } }
        Color PaintForeColor { get { return !Enabled ? SystemColors.GrayText : Appearance.Options.UseForeColor && !Appearance.ForeColor.IsEmpty ? Appearance.ForeColor : ForeColor; } }
        TextFormatFlags Flags
        {
            get
            {
                var o = Appearance.TextOptions;
                var f = UseMnemonic ? TextFormatFlags.Default : TextFormatFlags.NoPrefix;
                f |= o.HAlignment == HorzAlignment.Far ? TextFormatFlags.Right : o.HAlignment == HorzAlignment.Center ? TextFormatFlags.HorizontalCenter : TextFormatFlags.Left;
                f |= o.VAlignment == VertAlignment.Bottom ? TextFormatFlags.Bottom : o.VAlignment == VertAlignment.Center ? TextFormatFlags.VerticalCenter : TextFormatFlags.Top;
                if (o.WordWrap == WordWrap.Wrap || autoSizeMode == LabelAutoSizeMode.Vertical) f |= TextFormatFlags.WordBreak;
                if (AutoEllipsis || o.Trimming == Trimming.EllipsisCharacter || o.Trimming == Trimming.EllipsisPath || o.Trimming == Trimming.EllipsisWord) f |= TextFormatFlags.EndEllipsis;
                return f;
            }
        }
        public override Size GetPreferredSize(Size proposed)
        {
            var image = ImageOptions.Image;
            int w = autoSizeMode == LabelAutoSizeMode.Vertical ? Math.Max(1, Width - Padding.Horizontal) : int.MaxValue;
            var size = TextRenderer.MeasureText(string.IsNullOrEmpty(Text) ? " " : Text, PaintFont, new Size(w, int.MaxValue), Flags);
            if (image != null) size = new Size(size.Width + image.Width + 4, Math.Max(size.Height, image.Height));
            return new Size(size.Width + Padding.Horizontal, size.Height + Padding.Vertical);
        }
        /// <summary>Sizes the label to its text for the auto-size modes.</summary>
        void FitSize()
        {
            if (autoSizeMode == LabelAutoSizeMode.None) return;
            var s = GetPreferredSize(Size.Empty);
            if (autoSizeMode == LabelAutoSizeMode.Vertical) Height = s.Height; else Size = s;
        }
        protected override void OnFontChanged(EventArgs e) { base.OnFontChanged(e); FitSize(); }
        protected override void OnHandleCreated(EventArgs e) { base.OnHandleCreated(e); FitSize(); }
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var a = Appearance;
            if (a.Options.UseBackColor && !a.BackColor.IsEmpty) using (var b = new SolidBrush(a.BackColor)) e.Graphics.FillRectangle(b, ClientRectangle);
            var r = new Rectangle(Padding.Left, Padding.Top, Width - Padding.Horizontal, Height - Padding.Vertical);
            var image = ImageOptions.Image;
            if (image != null) { e.Graphics.DrawImage(image, r.Left, r.Top + (r.Height - image.Height) / 2, image.Width, image.Height); r = new Rectangle(r.Left + image.Width + 4, r.Top, Math.Max(0, r.Width - image.Width - 4), r.Height); }
            TextRenderer.DrawText(e.Graphics, Text, PaintFont, r, PaintForeColor, Flags);
            if (LineVisible) using (var p = new Pen(LineColor.IsEmpty ? SystemColors.ControlDark : LineColor)) e.Graphics.DrawLine(p, r.Left, Height / 2, Width, Height / 2);
        }
    }
    public enum LineOrientation { Default, Horizontal, Vertical }
    public enum LabelLineStyle { Default, Solid, Dash }
    public class HyperlinkClickEventArgs : EventArgs { public string Link { get; set; } public string Text { get; set; } public MouseEventArgs MouseArgs { get; set; } }

    /// <summary>A label whose click raises HyperlinkClick with its text.</summary>
    public class HyperlinkLabelControl : LabelControl
    {
        public HyperlinkLabelControl() { Cursor = Cursors.Hand; ForeColor = Color.Blue; Font = new Font(Font, FontStyle.Underline); }
        /// <summary>
        /// Any click on the label raises HyperlinkClick with its whole text as the link, while
        /// DevExpress raises it only for a link inside the HTML text.
        /// </summary>
        protected override void OnClick(EventArgs e) { base.OnClick(e); RaiseHyperlinkClick(new HyperlinkClickEventArgs { Link = Text, Text = Text }); }
    }

    /// <summary>A push button with DevExpress image options.</summary>
    public class SimpleButton : Button
    {
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public AppearanceObject AppearanceHovered { get; } = new AppearanceObject();
        public AppearanceObject AppearancePressed { get; } = new AppearanceObject();
        public AppearanceObject AppearanceDisabled { get; } = new AppearanceObject();
        public SimpleButtonImageOptions ImageOptions { get; } = new SimpleButtonImageOptions();
        public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new DevExpress.LookAndFeel.UserLookAndFeel(null);
        public BorderStyles ButtonStyle { get; set; }
        public BaseButtonPaintStyle PaintStyle { get; set; }
        public bool AllowFocus { get { return GetStyle(ControlStyles.Selectable); } set { SetStyle(ControlStyles.Selectable, value); } }
        public bool AllowHtmlDraw { get; set; }
        public DefaultBoolean AllowGlyphSkinning { get; set; }
        public bool AutoWidthInLayoutControl { get; set; }
        public ToolTipController ToolTipController { get; set; }
        public string ToolTip { get; set; }
        public SuperToolTip SuperTip { get; set; }
        public new ImageLocation ImageAlign { get; set; }
        public bool ShowFocusRectangle { get; set; }
        public new Image Image { get { return ImageOptions.Image ?? base.Image; } set { ImageOptions.Image = value; base.Image = value; } }
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            if (ImageOptions.Image != null && base.Image == null) { base.Image = ImageOptions.Image; base.ImageAlign = ContentAlignment.MiddleLeft; base.TextImageRelation = TextImageRelation.ImageBeforeText; }
            if (Appearance.Options.UseFont) Font = Appearance.Font;
            if (Appearance.Options.UseForeColor && !Appearance.ForeColor.IsEmpty) ForeColor = Appearance.ForeColor;
            if (Appearance.Options.UseBackColor && !Appearance.BackColor.IsEmpty && Appearance.BackColor.A == 255) BackColor = Appearance.BackColor;
        }
    }

    public class SimpleButtonImageOptions : ImageOptions { public object ImageList { get; set; } }

    /// <summary>A button that shows a popup menu or control from its arrow.</summary>
    public class ShowDropDownControlEventArgs : EventArgs
    {
        public ShowDropDownControlEventArgs(object dropDownControl) { DropDownControl = dropDownControl; }
        public object DropDownControl { get; set; }
        public bool Allow { get; set; } = true;
    }

    public class DropDownButton : SimpleButton
    {
        public object DropDownControl { get; set; }
        public DropDownArrowStyle DropDownArrowStyle { get; set; }
        public bool ActAsDropDown { get; set; }
        public bool ShowArrowButton { get; set; } = true;
        public object MenuManager { get; set; }
        public event EventHandler ArrowButtonClick;
        public event EventHandler<ShowDropDownControlEventArgs> ShowDropDownControl;
        protected override void OnClick(EventArgs e)
        {
            if (ActAsDropDown || DropDownArrowStyle == DropDownArrowStyle.Show && PointToClient(MousePosition).X > Width - 16) { ShowDropDown(); return; }
            base.OnClick(e);
        }
        public void ShowDropDown()
        {
            ArrowButtonClick?.Invoke(this, EventArgs.Empty);
            var e = new ShowDropDownControlEventArgs(DropDownControl);
            ShowDropDownControl?.Invoke(this, e);
            DropDownControl = e.DropDownControl;
            if (e.Allow && DropDownControl is DevExpress.XtraBars.PopupMenu menu) menu.ShowPopup(PointToScreen(new Point(0, Height)));
        }
        public void HideDropDown() { (DropDownControl as DevExpress.XtraBars.PopupMenu)?.HidePopup(); }
    }
    public enum DropDownArrowStyle { Default, Show, SplitButton, Hide }

    public class CheckButton : SimpleButton
    {
        bool isChecked;
        public bool Checked { get { return isChecked; } set { if (isChecked == value) return; isChecked = value; FlatStyle = value ? FlatStyle.Flat : FlatStyle.Standard; CheckedChanged?.Invoke(this, EventArgs.Empty); } }
        /// <summary>
        /// Ignored in this stub, whereas in DevExpress check buttons that share a GroupIndex other
        /// than -1 act as one radio group.
        /// </summary>
        public int GroupIndex { get; set; } = -1;
        public event EventHandler CheckedChanged;
        protected override void OnClick(EventArgs e) { Checked = !Checked; base.OnClick(e); }
    }

    /// <summary>A horizontal line between controls.</summary>
    public class SeparatorControl : Control, ISupportInitialize
    {
        public SeparatorControl() { Height = 19; SetStyle(ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor, true); }
        public Color LineColor { get; set; } = SystemColors.ControlDark;
        public int LineThickness { get; set; } = 1;
        public Orientation LineOrientation { get; set; }
        public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new DevExpress.LookAndFeel.UserLookAndFeel(null);
        protected override void OnPaint(PaintEventArgs e)
        {
            using (var p = new Pen(LineColor, LineThickness))
                if (LineOrientation == Orientation.Vertical) e.Graphics.DrawLine(p, Width / 2, Padding.Top, Width / 2, Height - Padding.Bottom);
                else e.Graphics.DrawLine(p, Padding.Left, Height / 2, Width - Padding.Right, Height / 2);
        }
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class SplitterControl : Splitter
    {
        public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new DevExpress.LookAndFeel.UserLookAndFeel(null);
        public DefaultBoolean ShowSplitGlyph { get; set; }
    }

    public class SplitGroupPanel : Panel, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
        public bool ShowCaption { get; set; }
        [Browsable(true), EditorBrowsable(EditorBrowsableState.Always)]
        public override string Text { get { return base.Text; } set { base.Text = value; } }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public new BorderStyles BorderStyle { get; set; }
    }

    /// <summary>Two panels with a movable splitter, over a SplitContainer.</summary>
    public class SplitContainerControl : SplitContainer, ISupportInitialize
    {
        public SplitContainerControl()
        {
            Panel1Ex = new SplitGroupPanel { Dock = DockStyle.Fill };
            Panel2Ex = new SplitGroupPanel { Dock = DockStyle.Fill };
            base.Panel1.Controls.Add(Panel1Ex);
            base.Panel2.Controls.Add(Panel2Ex);
        }
        SplitGroupPanel Panel1Ex, Panel2Ex;
        public new SplitGroupPanel Panel1 { get { return Panel1Ex; } }
        public new SplitGroupPanel Panel2 { get { return Panel2Ex; } }
        public bool Horizontal { get { return Orientation == Orientation.Vertical; } set { Orientation = value ? Orientation.Vertical : Orientation.Horizontal; } }
        /// <summary>The size of the fixed panel (the first one unless the second is fixed).</summary>
        public int SplitterPosition
        {
            get { return fixedPanel == SplitFixedPanel.Panel2 ? (Horizontal ? Width : Height) - SplitterDistance - SplitterWidth : SplitterDistance; }
            set { wantedPosition = value; ApplyPosition(); }
        }
        // a position that does not fit yet is applied once the container is large enough
        int wantedPosition;
        void ApplyPosition()
        {
            if (wantedPosition <= 0) return;
            try { SplitterDistance = fixedPanel == SplitFixedPanel.Panel2 ? Math.Max(0, (Horizontal ? Width : Height) - wantedPosition - SplitterWidth) : wantedPosition; } catch (InvalidOperationException) { }
            if (SplitterPosition == wantedPosition) wantedPosition = 0;
        }
        protected override void OnSizeChanged(EventArgs e) { base.OnSizeChanged(e); ApplyPosition(); }
        SplitFixedPanel fixedPanel = SplitFixedPanel.Panel1;
        public new SplitFixedPanel FixedPanel { get { return fixedPanel; } set { fixedPanel = value; base.FixedPanel = value == SplitFixedPanel.Panel1 ? System.Windows.Forms.FixedPanel.Panel1 : value == SplitFixedPanel.Panel2 ? System.Windows.Forms.FixedPanel.Panel2 : System.Windows.Forms.FixedPanel.None; } }
        SplitPanelVisibility panelVisibility;
        public SplitPanelVisibility PanelVisibility
        {
            get { return panelVisibility; }
            set { panelVisibility = value; Panel1Collapsed = value == SplitPanelVisibility.Panel2; Panel2Collapsed = value == SplitPanelVisibility.Panel1; }
        }
        public bool Collapsed { get { return Panel1Collapsed || Panel2Collapsed; } set { if (fixedPanel == SplitFixedPanel.Panel2) Panel2Collapsed = value; else Panel1Collapsed = value; } }
        public SplitCollapsePanel CollapsePanel { get; set; }
        public DefaultBoolean ShowSplitGlyph { get; set; }
        public bool AlwaysScrollActiveControlIntoView { get; set; }
        public new BorderStyles BorderStyle { get; set; }
        public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new DevExpress.LookAndFeel.UserLookAndFeel(null);
        /// <summary>
        /// Never raised in this stub, while DevExpress raises it when a panel is collapsed or
        /// expanded.
        /// </summary>
        public event EventHandler SplitGroupPanelCollapsed;
        /// <summary>
        /// Each handler is wrapped in a new lambda on SplitterMoved, and the remove accessor does
        /// nothing, so a handler cannot be taken off again, unlike a normal event.
        /// </summary>
        public event EventHandler SplitterPositionChanged { add { SplitterMoved += (s, e) => value(s, e); } remove { } }
        public void BeginInit() { }
        public void EndInit() { }
    }
    public enum SplitCollapsePanel { None, Panel1, Panel2 }

    /// <summary>A list box with DevExpress names.</summary>
    public class BaseListBoxControl : ListBox, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public new BorderStyles BorderStyle { get; set; }
        public new string ValueMember { get { return base.ValueMember; } set { base.ValueMember = value; } }
        /// <summary>
        /// Stored but not used, while DevExpress highlights the item under the mouse.
        /// </summary>
        public bool HotTrackItems { get; set; }
        // Mono's ListBox raises MouseClick for the left button only; the control raises it for the right one too (a right click's menu).
        protected override void OnMouseUp(MouseEventArgs e) { if (e.Button == MouseButtons.Right && ClientRectangle.Contains(e.Location)) OnMouseClick(e); base.OnMouseUp(e); }
        public object GetItem(int index) { return index >= 0 && index < Items.Count ? Items[index] : null; }
        public string GetItemText(int index) { return GetItemText(GetItem(index)); }
        public object GetItemValue(int index) { var item = GetItem(index); if (item is ImageListBoxItem i) return i.Value; if (item is CheckedListBoxItem c) return c.Value; return item; }
        /// <summary>Takes any enumerable too; one that is no list is read into a list when it is set.</summary>
        public new object DataSource
        {
            get { return base.DataSource; }
            set
            {
                if (value is IEnumerable items && !(value is IList) && !(value is IListSource) && !(value is string))
                {
                    var list = new ArrayList();
                    foreach (var item in items) list.Add(item);
                    value = list;
                }
                base.DataSource = value;
            }
        }
    }
    public class ListBoxDrawItemEventArgs : EventArgs { }

    public class ListBoxControl : BaseListBoxControl { }

    public class ImageListBoxControl : BaseListBoxControl
    {
        public object ImageList { get; set; }
    }

    public class CheckedListBoxControl : CheckedListBox, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public new BorderStyles BorderStyle { get; set; }
        public bool HotTrackItems { get; set; }
        public Size CalcBestSize() { return GetPreferredSize(Size.Empty); }
        public object GetItem(int index) { return index >= 0 && index < Items.Count ? Items[index] : null; }
    }

    public class XtraMessageBoxArgs
    {
        public XtraMessageBoxArgs() { }
        public XtraMessageBoxArgs(IWin32Window owner, string text, string caption, DialogResult[] buttons, Icon icon, int defaultButtonIndex)
        { Owner = owner; Text = text; Caption = caption; Buttons = buttons; Icon = icon; DefaultButtonIndex = defaultButtonIndex; }
        public IWin32Window Owner { get; set; }
        public string Text { get; set; }
        public string Caption { get; set; }
        public DialogResult[] Buttons { get; set; }
        public Icon Icon { get; set; }
        public int DefaultButtonIndex { get; set; }
        public MessageBoxIcon MessageBoxIcon { get; set; }
        public event EventHandler<XtraMessageShowingArgs> Showing;
        internal void RaiseShowing(XtraMessageShowingArgs e) { Showing?.Invoke(this, e); }
    }

    public class XtraMessageShowingArgs : EventArgs
    {
        public Form Form { get; set; }
        public Dictionary<DialogResult, SimpleButton> Buttons { get; } = new Dictionary<DialogResult, SimpleButton>();
    }

    /// <summary>Message boxes over the WinForms MessageBox.</summary>
    public static class XtraMessageBox
    {
        /// <summary>
        /// Nothing in this stub reads this, so no message box formats HTML, unlike DevExpress.
        /// </summary>
        public static bool AllowHtmlText { get; set; }
        public static bool AllowCustomLookAndFeel { get; set; }
        public static DefaultBoolean SmartTextWrap { get; set; }
        public static DialogResult Show(string text) { return MessageBox.Show(text); }
        public static DialogResult Show(string text, string caption) { return MessageBox.Show(text, caption); }
        public static DialogResult Show(IWin32Window owner, string text) { return MessageBox.Show(owner, text); }
        public static DialogResult Show(IWin32Window owner, string text, string caption) { return MessageBox.Show(owner, text, caption); }
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons) { return MessageBox.Show(text, caption, buttons); }
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons) { return MessageBox.Show(owner, text, caption, buttons); }
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) { return MessageBox.Show(text, caption, buttons, icon); }
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) { return MessageBox.Show(owner, text, caption, buttons, icon); }
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton) { return MessageBox.Show(text, caption, buttons, icon, defaultButton); }
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton) { return MessageBox.Show(owner, text, caption, buttons, icon, defaultButton); }
        /// <summary>
        /// The allowHtml argument is dropped and the text is shown as given, while DevExpress
        /// formats HTML tags in it when the argument is True.
        /// </summary>
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, DefaultBoolean allowHtml) { return MessageBox.Show(text, caption, buttons, icon); }
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, DefaultBoolean allowHtml) { return MessageBox.Show(owner, text, caption, buttons, icon); }
        public static DialogResult Show(XtraMessageBoxArgs args)
        {
            // A small form of its own, so that a Showing handler can relabel the buttons.
            var buttons = args.Buttons == null || args.Buttons.Length == 0 ? new[] { DialogResult.OK } : args.Buttons;
            // args.Icon and args.MessageBoxIcon are not shown on this form, while the DevExpress
            // box shows an icon beside the text; each button is captioned with its DialogResult
            // name, such as Yes for DialogResult.Yes.
            using (var form = new Form { Text = args.Caption, FormBorderStyle = FormBorderStyle.FixedDialog, StartPosition = FormStartPosition.CenterParent, MinimizeBox = false, MaximizeBox = false, AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink })
            {
                var layout = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, AutoSize = true, Padding = new Padding(12) };
                layout.Controls.Add(new Label { Text = args.Text, AutoSize = true, MaximumSize = new Size(480, 0) });
                var row = new FlowLayoutPanel { AutoSize = true };
                var e = new XtraMessageShowingArgs { Form = form };
                foreach (var result in buttons)
                {
                    var button = new SimpleButton { Text = result.ToString(), DialogResult = result };
                    e.Buttons[result] = button;
                    row.Controls.Add(button);
                }
                layout.Controls.Add(row);
                form.Controls.Add(layout);
                if (args.DefaultButtonIndex >= 0 && args.DefaultButtonIndex < buttons.Length)
                    form.AcceptButton = e.Buttons[buttons[args.DefaultButtonIndex]];
                args.RaiseShowing(e);
                return args.Owner == null ? form.ShowDialog() : form.ShowDialog(args.Owner);
            }
        }
    }

    /// <summary>A message box that shows a control of the caller's instead of a text.</summary>
    public class XtraDialogArgs : XtraMessageBoxArgs
    {
        public XtraDialogArgs(IWin32Window owner, Control content, string caption, DialogResult[] buttons) { Owner = owner; Content = content; Caption = caption; Buttons = buttons; }
        public Control Content { get; set; }
    }

    /// <summary>The window of an XtraDialogArgs dialog: the content above a row of buttons.</summary>
    public class XtraDialogForm : XtraForm
    {
        public DialogResult ShowMessageBoxDialog(XtraDialogArgs args)
        {
            var buttons = args.Buttons == null || args.Buttons.Length == 0 ? new[] { DialogResult.OK } : args.Buttons;
            Text = args.Caption; FormBorderStyle = FormBorderStyle.Sizable; StartPosition = FormStartPosition.CenterParent; MinimizeBox = false; MaximizeBox = false;
            var row = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Padding = new Padding(6) };
            var e = new XtraMessageShowingArgs { Form = this };
            foreach (var result in buttons)
            {
                var button = new SimpleButton { Text = result.ToString(), DialogResult = result };
                e.Buttons[result] = button;
                row.Controls.Add(button);
            }
            if (args.Content != null)
            {
                ClientSize = new Size(Math.Max(args.Content.Width, 200), args.Content.Height + 40);
                args.Content.Dock = DockStyle.Fill;
                Controls.Add(args.Content);
            }
            Controls.Add(row);
            if (args.DefaultButtonIndex >= 0 && args.DefaultButtonIndex < buttons.Length)
                AcceptButton = e.Buttons[buttons[args.DefaultButtonIndex]];
            args.RaiseShowing(e);
            return args.Owner == null || args.Owner == this ? ShowDialog() : ShowDialog(args.Owner);
        }
    }

    /// <summary>File dialogs over the WinForms dialogs.</summary>
    public class XtraOpenFileDialog : Component
    {
        readonly OpenFileDialog dialog = new OpenFileDialog();
        public XtraOpenFileDialog() { }
        public XtraOpenFileDialog(IContainer container) { container?.Add(this); }
        public string FileName { get { return dialog.FileName; } set { dialog.FileName = value; } }
        public string[] FileNames { get { return dialog.FileNames; } }
        public string SafeFileName { get { return dialog.SafeFileName; } }
        public event CancelEventHandler FileOk { add { dialog.FileOk += value; } remove { dialog.FileOk -= value; } }
        public string Filter { get { return dialog.Filter; } set { dialog.Filter = value; } }
        public int FilterIndex { get { return dialog.FilterIndex; } set { dialog.FilterIndex = value; } }
        public string InitialDirectory { get { return dialog.InitialDirectory; } set { dialog.InitialDirectory = value; } }
        public string Title { get { return dialog.Title; } set { dialog.Title = value; } }
        public string DefaultExt { get { return dialog.DefaultExt; } set { dialog.DefaultExt = value; } }
        public bool Multiselect { get { return dialog.Multiselect; } set { dialog.Multiselect = value; } }
        public bool RestoreDirectory { get { return dialog.RestoreDirectory; } set { dialog.RestoreDirectory = value; } }
        public bool CheckFileExists { get { return dialog.CheckFileExists; } set { dialog.CheckFileExists = value; } }
        public bool CheckPathExists { get { return dialog.CheckPathExists; } set { dialog.CheckPathExists = value; } }
        public bool AddExtension { get { return dialog.AddExtension; } set { dialog.AddExtension = value; } }
        public bool ShowDragDropConfirmation { get; set; }
        public bool KeepPosition { get; set; }
        public DialogResult ShowDialog() { return dialog.ShowDialog(); }
        public DialogResult ShowDialog(IWin32Window owner) { return dialog.ShowDialog(owner); }
        public System.IO.Stream OpenFile() { return dialog.OpenFile(); }
        protected override void Dispose(bool disposing) { if (disposing) dialog.Dispose(); base.Dispose(disposing); }
    }

    public class XtraSaveFileDialog : Component
    {
        readonly SaveFileDialog dialog = new SaveFileDialog();
        // FileOk comes from this dialog, as its handlers take the sender for it.
        public XtraSaveFileDialog() { dialog.FileOk += (s, e) => FileOk?.Invoke(this, e); }
        public XtraSaveFileDialog(IContainer container) : this() { container?.Add(this); }
        public event CancelEventHandler FileOk;
        public bool SupportMultiDottedExtensions { get { return dialog.SupportMultiDottedExtensions; } set { dialog.SupportMultiDottedExtensions = value; } }
        public string FileName { get { return dialog.FileName; } set { dialog.FileName = value; } }
        public string Filter { get { return dialog.Filter; } set { dialog.Filter = value; } }
        public int FilterIndex { get { return dialog.FilterIndex; } set { dialog.FilterIndex = value; } }
        public string InitialDirectory { get { return dialog.InitialDirectory; } set { dialog.InitialDirectory = value; } }
        public string Title { get { return dialog.Title; } set { dialog.Title = value; } }
        public string DefaultExt { get { return dialog.DefaultExt; } set { dialog.DefaultExt = value; } }
        public bool RestoreDirectory { get { return dialog.RestoreDirectory; } set { dialog.RestoreDirectory = value; } }
        public bool OverwritePrompt { get { return dialog.OverwritePrompt; } set { dialog.OverwritePrompt = value; } }
        public bool AddExtension { get { return dialog.AddExtension; } set { dialog.AddExtension = value; } }
        public bool CheckPathExists { get { return dialog.CheckPathExists; } set { dialog.CheckPathExists = value; } }
        public bool KeepPosition { get; set; }
        public DialogResult ShowDialog() { return dialog.ShowDialog(); }
        public DialogResult ShowDialog(IWin32Window owner) { return dialog.ShowDialog(owner); }
        protected override void Dispose(bool disposing) { if (disposing) dialog.Dispose(); base.Dispose(disposing); }
    }

    public class XtraFolderBrowserDialog : Component
    {
        readonly FolderBrowserDialog dialog = new FolderBrowserDialog();
        public XtraFolderBrowserDialog() { }
        public XtraFolderBrowserDialog(IContainer container) { container?.Add(this); }
        public string SelectedPath { get { return dialog.SelectedPath; } set { dialog.SelectedPath = value; } }
        public string Description { get { return dialog.Description; } set { dialog.Description = value; } }
        public bool ShowNewFolderButton { get { return dialog.ShowNewFolderButton; } set { dialog.ShowNewFolderButton = value; } }
        public Environment.SpecialFolder RootFolder { get { return dialog.RootFolder; } set { dialog.RootFolder = value; } }
        public string Title { get { return dialog.Description; } set { dialog.Description = value; } }
        /// <summary>
        /// DialogStyle and UseDescriptionForTitle are stored but not used, so the DevExpress choice
        /// of dialog style has no effect here; Title reads and writes Description.
        /// </summary>
        public DevExpress.Utils.CommonDialogs.FolderBrowserDialogStyle DialogStyle { get; set; }
        public bool UseDescriptionForTitle { get; set; }
        public DialogResult ShowDialog() { return dialog.ShowDialog(); }
        public DialogResult ShowDialog(IWin32Window owner) { return dialog.ShowDialog(owner); }
        protected override void Dispose(bool disposing) { if (disposing) dialog.Dispose(); base.Dispose(disposing); }
    }

}

namespace DevExpress.XtraEditors.TextEditController { public static class NamespaceHolder { } }

namespace DevExpress.XtraEditors.ButtonsPanelControl
{
    public class BaseButtonCollection : List<object>
    {
        public void AddRange(object[] buttons) { base.AddRange(buttons); }
    }
}

namespace DevExpress.XtraEditors.DXErrorProvider
{
    public enum ErrorType { None, Default, Information, Warning, Critical, User1 }

    /// <summary>Shows errors beside controls, over the WinForms ErrorProvider.</summary>
    public class DXErrorProvider : Component
    {
        readonly ErrorProvider provider = new ErrorProvider();
        readonly Dictionary<Control, string> errors = new Dictionary<Control, string>();
        public DXErrorProvider() { }
        public DXErrorProvider(IContainer container) { container?.Add(this); }
        public ContainerControl ContainerControl { get { return provider.ContainerControl; } set { provider.ContainerControl = value; } }
        public bool HasErrors { get { foreach (var e in errors.Values) if (!string.IsNullOrEmpty(e)) return true; return false; } }
        public void SetError(Control control, string text) { SetError(control, text, ErrorType.Default); }
        /// <summary>
        /// The ErrorType is dropped, so every error shows the WinForms error icon, whereas
        /// DevExpress picks the icon by type, such as a warning or information icon.
        /// </summary>
        public void SetError(Control control, string text, ErrorType type) { errors[control] = text; provider.SetError(control, text); }
        public string GetError(Control control) { return errors.TryGetValue(control, out var e) ? e : ""; }
        public void ClearErrors() { foreach (var c in errors.Keys) provider.SetError(c, ""); errors.Clear(); }
        public void SetIconAlignment(Control control, ErrorIconAlignment alignment) { provider.SetIconAlignment(control, alignment); }
        protected override void Dispose(bool disposing) { if (disposing) provider.Dispose(); base.Dispose(disposing); }
    }
}

namespace DevExpress.XtraEditors.Events
{
    public class PopupMenuShowingEventArgs : EventArgs
    {
        public DevExpress.Utils.Menu.DXPopupMenu Menu { get; set; }
        public Point Point { get; set; }
        public bool Allow { get; set; } = true;
        public bool Cancel { get { return !Allow; } set { Allow = !value; } }
        public bool RestoreMenu { get; set; }
    }
}
