// Stand-in for the DevExpress WinForms controls (DevExpress.XtraEditors.Repository): the editors' settings (repository
// items), shared by an editor and by grid and tree columns. Written from the program's calls; not the real library.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>
    /// Repository items hold editor settings and raise events for the editors. They behave more
    /// loosely than the DevExpress ones: Assign copies only some settings and forwards only some
    /// events to the source item, BeginUpdate holds nothing back, and GetDisplayText ignores a
    /// format passed to it.
    /// </summary>
    public class FormatInfo
    {
        public FormatType FormatType { get; set; }
        public string FormatString { get; set; } = "";
        public IFormatProvider Format { get; set; }

        /// <summary>The value written with the format string ("{0:...}" or a plain format).</summary>
        public string GetDisplayText(object value)
        {
            if (value == null || value is DBNull) return "";
            if (string.IsNullOrEmpty(FormatString) || FormatType == FormatType.None) return Convert.ToString(value);
            try
            {
                if (FormatString.Contains("{0")) return string.Format(Format, FormatString, value);
                return value is IFormattable f ? f.ToString(FormatString, Format) : Convert.ToString(value);
            }
            catch (FormatException) { return Convert.ToString(value); }
        }
    }

    /// <summary>Settings and events of one kind of editor.</summary>
    public class RepositoryItem : Component, ISupportInitialize
    {
        public RepositoryItem() { }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public AppearanceObject AppearanceReadOnly { get; } = new AppearanceObject();
        public AppearanceObject AppearanceDisabled { get; } = new AppearanceObject();
        public AppearanceObject AppearanceFocused { get; } = new AppearanceObject();
        public FormatInfo DisplayFormat { get; } = new FormatInfo();
        public FormatInfo EditFormat { get; } = new FormatInfo();
        public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new DevExpress.LookAndFeel.UserLookAndFeel(null);
        public bool AutoHeight { get; set; } = true;
        public bool AllowFocused { get; set; } = true;
        public bool AllowMouseWheel { get; set; } = true;
        public DefaultBoolean AllowHtmlDraw { get; set; }
        public BorderStyles BorderStyle { get; set; }
        public string NullText { get; set; } = "";
        public string Name { get; set; }
        public object Tag { get; set; }
        public string AccessibleName { get; set; }
        public ContextMenuStrip ContextMenuStrip { get; set; }
        public ContextMenu ContextMenu { get; set; }
        public BaseEdit OwnerEdit { get; internal set; }
        public virtual string EditorTypeName { get { return GetType().Name.Replace("RepositoryItem", ""); } }

        bool readOnly;
        public bool ReadOnly { get { return readOnly; } set { readOnly = value; OwnerEdit?.OnPropertiesChanged(); } }

        public event EventHandler EditValueChanged;
        public event ChangingEventHandler EditValueChanging;
        public event CustomDisplayTextEventHandler CustomDisplayText;
        public event ConvertEditValueEventHandler ParseEditValue;
        public event ConvertEditValueEventHandler FormatEditValue;
        public event CancelEventHandler Validating;
        public event EventHandler Click;
        public event EventHandler DoubleClick;
        public event EventHandler Enter;
        public event EventHandler Leave;
        public event KeyEventHandler KeyDown;
        public event KeyEventHandler KeyUp;
        public event KeyPressEventHandler KeyPress;
        public event MouseEventHandler MouseDown;
        public event MouseEventHandler MouseUp;
        public event EventHandler PropertiesChanged;

        internal void RaiseEditValueChanged(object sender) { EditValueChanged?.Invoke(sender, EventArgs.Empty); }
        internal void RaiseEditValueChanging(object sender, ChangingEventArgs e) { EditValueChanging?.Invoke(sender, e); }
        internal void RaiseValidating(object sender, CancelEventArgs e) { Validating?.Invoke(sender, e); }
        internal void RaiseClick(object sender) { Click?.Invoke(sender, EventArgs.Empty); }
        internal void RaiseDoubleClick(object sender) { DoubleClick?.Invoke(sender, EventArgs.Empty); }
        internal void RaiseEnter(object sender) { Enter?.Invoke(sender, EventArgs.Empty); }
        internal void RaiseLeave(object sender) { Leave?.Invoke(sender, EventArgs.Empty); }
        internal void RaiseKeyDown(object sender, KeyEventArgs e) { KeyDown?.Invoke(sender, e); }
        internal void RaiseKeyUp(object sender, KeyEventArgs e) { KeyUp?.Invoke(sender, e); }
        internal void RaiseKeyPress(object sender, KeyPressEventArgs e) { KeyPress?.Invoke(sender, e); }
        internal void RaiseMouseDown(object sender, MouseEventArgs e) { MouseDown?.Invoke(sender, e); }
        internal void RaiseMouseUp(object sender, MouseEventArgs e) { MouseUp?.Invoke(sender, e); }
        internal object RaiseParseEditValue(object sender, object value)
        {
            if (ParseEditValue == null) return value;
            var e = new ConvertEditValueEventArgs(value); ParseEditValue(sender, e); return e.Value;
        }
        internal object RaiseFormatEditValue(object sender, object value)
        {
            if (FormatEditValue == null) return value;
            var e = new ConvertEditValueEventArgs(value); FormatEditValue(sender, e); return e.Value;
        }

        /// <summary>The text that shows a value: the display format, then the CustomDisplayText handlers.</summary>
        public virtual string GetDisplayText(object value)
        {
            var text = value == null || value is DBNull ? NullText : DisplayFormat.GetDisplayText(RaiseFormatEditValue(OwnerEdit, value));
            if (CustomDisplayText != null)
            {
                var e = new CustomDisplayTextEventArgs(value, text);
                CustomDisplayText(OwnerEdit ?? (object)this, e);
                text = e.DisplayText;
            }
            return text;
        }
        /// <summary>
        /// The format argument is ignored in this stub, so the item's own DisplayFormat and
        /// CustomDisplayText handlers decide the text; DevExpress formats the value with the
        /// FormatInfo it is given.
        /// </summary>
        public string GetDisplayText(FormatInfo format, object value) { return GetDisplayText(value); }

        /// <summary>A new editor that uses a copy of these settings.</summary>
        public virtual BaseEdit CreateEditor()
        {
            var name = GetType().Name.Replace("RepositoryItem", "");
            // RepositoryItemComboBox and RepositoryItemImageComboBox are the settings of ComboBoxEdit and ImageComboBoxEdit
            var type = typeof(BaseEdit).Assembly.GetType("DevExpress.XtraEditors." + name) ?? typeof(BaseEdit).Assembly.GetType("DevExpress.XtraEditors." + name + "Edit") ?? typeof(TextEdit);
            var edit = (BaseEdit)Activator.CreateInstance(type);
            edit.Properties.Assign(this);
            return edit;
        }

        /// <summary>
        /// In this stub Assign copies only part of the settings. AppearanceReadOnly,
        /// AppearanceDisabled, AppearanceFocused, AllowMouseWheel and AllowHtmlDraw, among others,
        /// are left as they were. Events are not copied but forwarded through lambdas to the
        /// handlers the source item has when each event is raised, and DoubleClick, Enter, KeyUp,
        /// KeyPress and the mouse events are not forwarded at all. DevExpress copies all of the
        /// item's appearances and settings and its event handlers.
        /// </summary>
        public virtual void Assign(RepositoryItem item)
        {
            if (item == null) return;
            Appearance.Assign(item.Appearance);
            readOnly = item.ReadOnly; AutoHeight = item.AutoHeight; AllowFocused = item.AllowFocused; NullText = item.NullText; BorderStyle = item.BorderStyle;
            DisplayFormat.FormatType = item.DisplayFormat.FormatType; DisplayFormat.FormatString = item.DisplayFormat.FormatString;
            EditFormat.FormatType = item.EditFormat.FormatType; EditFormat.FormatString = item.EditFormat.FormatString;
            EditValueChanged += (s, e) => item.EditValueChanged?.Invoke(s, e);
            EditValueChanging += (s, e) => item.EditValueChanging?.Invoke(s, e);
            if (item.CustomDisplayText != null) CustomDisplayText += (s, e) => item.CustomDisplayText?.Invoke(s, e);
            if (item.ParseEditValue != null) ParseEditValue += (s, e) => item.ParseEditValue?.Invoke(s, e);
            if (item.FormatEditValue != null) FormatEditValue += (s, e) => item.FormatEditValue?.Invoke(s, e);
            Click += (s, e) => item.Click?.Invoke(s, e);
            KeyDown += (s, e) => item.KeyDown?.Invoke(s, e);
            Validating += (s, e) => item.Validating?.Invoke(s, e);
            Leave += (s, e) => item.Leave?.Invoke(s, e);
        }

        public virtual void BeginInit() { }
        public virtual void EndInit() { OwnerEdit?.OnPropertiesChanged(); }
        /// <summary>
        /// BeginUpdate and CancelUpdate do nothing in this stub, so setters that notify the owner
        /// still notify it at once between the calls, and EndUpdate then notifies once more. In
        /// DevExpress, BeginUpdate holds change notifications back until EndUpdate, and
        /// CancelUpdate ends that hold without sending one.
        /// </summary>
        public void BeginUpdate() { }
        public void EndUpdate() { OwnerEdit?.OnPropertiesChanged(); PropertiesChanged?.Invoke(this, EventArgs.Empty); }
        public void CancelUpdate() { }
        public virtual bool IsFilterLookUp { get { return false; } }
    }

    public class RepositoryItemTextEdit : RepositoryItem
    {
        public MaskProperties Mask { get; } = new MaskProperties();
        int maxLength;
        public int MaxLength { get { return maxLength; } set { maxLength = value; OwnerEdit?.OnPropertiesChanged(); } }
        public CharacterCasing CharacterCasing { get; set; }
        public char PasswordChar { get; set; }
        public bool UseSystemPasswordChar { get; set; }
        public string NullValuePrompt { get; set; }
        public bool NullValuePromptShowForEmptyValue { get; set; }
        public bool ShowNullValuePromptWhenFocused { get; set; }
        public bool HideSelection { get; set; } = true;
        public bool ValidateOnEnterKey { get; set; }
        public DefaultBoolean AllowNullInput { get; set; } = DefaultBoolean.Default;
        public DevExpress.XtraEditors.Controls.EditValueChangedFiringMode EditValueChangedFiringMode { get; set; }
        public int EditValueChangedDelay { get; set; }
        public HorzAlignment ContextImageAlignment { get; set; }
        public ImageOptions ContextImageOptions { get; } = new ImageOptions();
        public bool AutoComplete { get; set; }
        public string EditMask { get { return Mask.EditMask; } set { Mask.EditMask = value; } }
        public event BeforeShowMenuEventHandler BeforeShowMenu;
        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            if (item is RepositoryItemTextEdit t)
            {
                maxLength = t.MaxLength; CharacterCasing = t.CharacterCasing; PasswordChar = t.PasswordChar; NullValuePrompt = t.NullValuePrompt;
                Mask.MaskType = t.Mask.MaskType; Mask.EditMask = t.Mask.EditMask; Mask.UseMaskAsDisplayFormat = t.Mask.UseMaskAsDisplayFormat;
            }
        }
    }

    public class RepositoryItemSearchControl : RepositoryItemButtonEdit
    {
        public bool AllowAutoApply { get; set; } = true;
        public ShowDropDown ShowDropDown { get; set; }
    }
    public class RepositoryItemButtonEdit : RepositoryItemTextEdit
    {
        public DefaultBoolean AllowGlyphSkinning { get; set; }
        public EditorButtonCollection Buttons { get; } = new EditorButtonCollection();
        TextEditStyles textEditStyle;
        public TextEditStyles TextEditStyle { get { return textEditStyle; } set { textEditStyle = value; OwnerEdit?.OnPropertiesChanged(); } }
        public BorderStyles ButtonsStyle { get; set; }
        public event ButtonPressedEventHandler ButtonClick;
        public event ButtonPressedEventHandler ButtonPressed;
        /// <summary>
        /// Both events are raised together here, ButtonPressed first and then ButtonClick;
        /// DevExpress raises ButtonPressed when the button is pressed and ButtonClick only when the
        /// click is complete.
        /// </summary>
        internal void RaiseButtonClick(object sender, ButtonPressedEventArgs e) { ButtonPressed?.Invoke(sender, e); ButtonClick?.Invoke(sender, e); }
        // a button edit made in code has one button; a designer gives its own between BeginInit and EndInit
        EditorButton defaultButton;
        internal void AddDefaultButton() { Buttons.Add(defaultButton = new EditorButton()); }
        public override void BeginInit() { base.BeginInit(); if (defaultButton != null) Buttons.Remove(defaultButton); defaultButton = null; }
        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            if (item is RepositoryItemButtonEdit b)
            {
                Buttons.Clear(); foreach (var x in b.Buttons) Buttons.Add(x);
                textEditStyle = b.TextEditStyle;
                ButtonClick += (s, e) => b.ButtonClick?.Invoke(s, e);
                ButtonPressed += (s, e) => b.ButtonPressed?.Invoke(s, e);
            }
        }
    }

    public class RepositoryItemPopupBase : RepositoryItemButtonEdit
    {
        public ShowDropDown ShowDropDown { get; set; }
        public bool PopupSizeable { get; set; } = true;
        public bool ShowPopupCloseButton { get; set; } = true;
        public bool ImmediatePopup { get; set; }
        public DefaultBoolean AllowDropDownWhenReadOnly { get; set; }
        public bool ShowPopupShadow { get; set; } = true;
        public bool CloseOnOuterMouseClick { get; set; } = true;
        public Size PopupFormSize { get; set; }
        public Size PopupFormMinSize { get; set; }
        public ResizeMode PopupResizeMode { get; set; }
        public AppearanceObject AppearanceDropDown { get; } = new AppearanceObject();
        public event EventHandler Popup;
        public event CloseUpEventHandler CloseUp;
        public event ClosedEventHandler Closed;
        public event CancelEventHandler QueryPopUp;
        public event CancelEventHandler QueryCloseUp;
        internal void RaisePopup(object sender) { Popup?.Invoke(sender, EventArgs.Empty); }
        internal void RaiseCloseUp(object sender, CloseUpEventArgs e) { CloseUp?.Invoke(sender, e); }
        internal void RaiseClosed(object sender, ClosedEventArgs e) { Closed?.Invoke(sender, e); }
        internal bool RaiseQueryPopUp(object sender) { var e = new CancelEventArgs(); QueryPopUp?.Invoke(sender, e); return !e.Cancel; }
    }

    public class RepositoryItemComboBox : RepositoryItemPopupBase
    {
        public RepositoryItemComboBox() { Buttons.Add(new EditorButton(ButtonPredefines.Combo)); Items.CollectionChanged += (s, e) => OwnerEdit?.OnPropertiesChanged(); }
        public ComboBoxItemCollection Items { get; } = new ComboBoxItemCollection();
        public bool Sorted { get; set; }
        public int DropDownRows { get; set; } = 7;
        public bool CycleOnDblClick { get; set; } = true;
        public bool UseCtrlScroll { get; set; }
        public bool HotTrackItems { get; set; } = true;
        public event EventHandler SelectedIndexChanged;
        public event EventHandler SelectedValueChanged;
        internal void RaiseSelectedIndexChanged(object sender) { SelectedIndexChanged?.Invoke(sender, EventArgs.Empty); SelectedValueChanged?.Invoke(sender, EventArgs.Empty); }
        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            if (item is RepositoryItemComboBox c)
            {
                Items.Clear(); Items.AddRange(new List<object>(c.Items).ToArray());
                SelectedIndexChanged += (s, e) => c.SelectedIndexChanged?.Invoke(s, e);
            }
        }
    }

    public class RepositoryItemImageComboBox : RepositoryItemComboBox
    {
        public new ImageComboBoxItemCollection Items { get; } = new ImageComboBoxItemCollection();
        public object SmallImages { get; set; }
        public object LargeImages { get; set; }
        public HorzAlignment GlyphAlignment { get; set; }
        public RepositoryItemImageComboBox() { Items.CollectionChanged += (s, e) => OwnerEdit?.OnPropertiesChanged(); }
        public override string GetDisplayText(object value)
        {
            var item = Items.GetItem(value);
            return item != null ? item.Description : base.GetDisplayText(value);
        }
        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            if (item is RepositoryItemImageComboBox c) { Items.Clear(); foreach (var i in c.Items) Items.Add(i); SmallImages = c.SmallImages; }
        }
    }

    public class RepositoryItemMRUEdit : RepositoryItemComboBox { }

    public class RepositoryItemLookUpEditBase : RepositoryItemPopupBase
    {
        object dataSource;
        public object DataSource { get { return dataSource; } set { dataSource = value; OwnerEdit?.OnPropertiesChanged(); } }
        public string DisplayMember { get; set; } = "";
        public string ValueMember { get; set; } = "";
        public BestFitMode BestFitMode { get; set; }
        public SearchMode SearchMode { get; set; }
        public event ProcessNewValueEventHandler ProcessNewValue;

        internal IList List { get { return dataSource == null ? null : DevExpress.Data.DataSourceHelper.GetList(dataSource); } }
        internal object GetMember(object row, string member)
        {
            if (row == null) return null;
            if (string.IsNullOrEmpty(member)) return row;
            var p = TypeDescriptor.GetProperties(row).Find(member, true);
            return p == null ? null : p.GetValue(row);
        }
        /// <summary>The row of the data source whose value member equals the key.</summary>
        public object GetDataSourceRowByKeyValue(object keyValue)
        {
            var list = List; if (list == null) return null;
            foreach (var row in list) if (Equals(GetMember(row, ValueMember), keyValue) || (keyValue != null && Equals(Convert.ToString(GetMember(row, ValueMember)), Convert.ToString(keyValue)))) return row;
            return null;
        }
        public int GetDataSourceRowIndex(string fieldName, object value)
        {
            var list = List; if (list == null) return -1;
            for (int i = 0; i < list.Count; i++) if (Equals(GetMember(list[i], fieldName), value)) return i;
            return -1;
        }
        public object GetDataSourceValue(string fieldName, int rowIndex)
        {
            var list = List; return list == null || rowIndex < 0 || rowIndex >= list.Count ? null : GetMember(list[rowIndex], fieldName);
        }
        public object GetDisplayValueByKeyValue(object keyValue) { return GetMember(GetDataSourceRowByKeyValue(keyValue), DisplayMember); }
        public object GetKeyValueByDisplayText(string text)
        {
            var list = List; if (list == null) return null;
            foreach (var row in list) if (Convert.ToString(GetMember(row, DisplayMember)) == text) return GetMember(row, ValueMember);
            return null;
        }
        public override string GetDisplayText(object value)
        {
            var row = GetDataSourceRowByKeyValue(value);
            return row != null ? Convert.ToString(GetMember(row, DisplayMember)) : base.GetDisplayText(value);
        }
        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            if (item is RepositoryItemLookUpEditBase l) { dataSource = l.DataSource; DisplayMember = l.DisplayMember; ValueMember = l.ValueMember; }
        }
    }

    public class ProcessNewValueEventArgs : EventArgs
    {
        public ProcessNewValueEventArgs(object displayValue) { DisplayValue = displayValue; }
        public object DisplayValue { get; set; }
        public bool Handled { get; set; }
    }
    public delegate void ProcessNewValueEventHandler(object sender, ProcessNewValueEventArgs e);

    public class RepositoryItemLookUpEdit : RepositoryItemLookUpEditBase
    {
        public LookUpColumnInfoCollection Columns { get; } = new LookUpColumnInfoCollection();
        public bool ShowHeader { get; set; } = true;
        public bool ShowFooter { get; set; } = true;
        public bool ShowLines { get; set; } = true;
        public int DropDownRows { get; set; } = 7;
        public int DropDownItemHeight { get; set; }
        public void PopulateColumns()
        {
            Columns.Clear();
            var list = List;
            var props = list == null ? null : DevExpress.Data.DataSourceHelper.GetItemProperties(list);
            if (props != null) foreach (PropertyDescriptor p in props) Columns.Add(new LookUpColumnInfo(p.Name, p.DisplayName));
        }
        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            if (item is RepositoryItemLookUpEdit l) { Columns.Clear(); foreach (var c in l.Columns) Columns.Add(c); }
        }
    }

    public class RepositoryItemSearchLookUpEdit : RepositoryItemLookUpEditBase { }

    public class RepositoryItemTreeListLookUpEdit : RepositoryItemLookUpEditBase
    {
        public DevExpress.XtraTreeList.TreeList TreeList { get; set; } = new DevExpress.XtraTreeList.TreeList();
        public string KeyMember { get; set; }
        public bool AutoExpandAllNodes { get; set; }
    }

    public class RepositoryItemTimeEdit : RepositoryItemButtonEdit
    {
        public string TimeEditStyle { get; set; }
        public DateTime MinValue { get; set; }
        public DateTime MaxValue { get; set; }
    }

    public enum CalendarView { Default, Classic, Vista, TouchUI, Fluent }

    public class RepositoryItemDateEdit : RepositoryItemPopupBase
    {
        public RepositoryItemTimeEdit CalendarTimeProperties { get; } = new RepositoryItemTimeEdit();
        public CalendarView CalendarView { get; set; }
        public DefaultBoolean VistaDisplayMode { get; set; }
        public DefaultBoolean VistaEditTime { get; set; }
        public DefaultBoolean CalendarTimeEditing { get; set; }
        public DateTime MinValue { get; set; }
        public DateTime MaxValue { get; set; }
        public object NullDate { get; set; }
        public DateTime NullDateCalendarValue { get; set; }
        public bool ShowToday { get; set; } = true;
        public bool ShowClear { get; set; } = true;
        public DateOnError DateOnError { get; set; }
        public RepositoryItemDateEdit()
        {
            Buttons.Add(new EditorButton(ButtonPredefines.Combo));
            DisplayFormat.FormatType = FormatType.DateTime; DisplayFormat.FormatString = "d";
            EditFormat.FormatType = FormatType.DateTime; EditFormat.FormatString = "d";
        }
    }

    public class CheckBoxOptions
    {
        public CheckBoxStyle Style { get; set; }
        public Image SvgImage { get; set; }
    }

    public class CheckEditImageOptions : ImageOptions { public Image ImageChecked { get; set; } public Image ImageUnchecked { get; set; } }
    public class RepositoryItemCheckEdit : RepositoryItem
    {
        string caption = "";
        public string Caption { get { return caption; } set { caption = value; OwnerEdit?.OnPropertiesChanged(); } }
        public HorzAlignment GlyphAlignment { get; set; }
        public VertAlignment GlyphVAlignment { get; set; }
        public StyleIndeterminate NullStyle { get; set; }
        public CheckStyles CheckStyle { get; set; }
        public CheckBoxOptions CheckBoxOptions { get; } = new CheckBoxOptions();
        public object ValueChecked { get; set; } = true;
        public object ValueUnchecked { get; set; } = false;
        public object ValueGrayed { get; set; }
        public bool AllowGrayed { get; set; }
        public int RadioGroupIndex { get; set; } = -1;
        public bool AutoWidth { get; set; }
        public bool FullFocusRect { get; set; }
        public Image PictureChecked { get; set; }
        public Image PictureUnchecked { get; set; }
        public CheckEditImageOptions ImageOptions { get; } = new CheckEditImageOptions();
        public event EventHandler CheckedChanged;
        public event EventHandler CheckStateChanged;
        public event QueryCheckStateByValueEventHandler QueryCheckStateByValue;
        internal void RaiseCheckedChanged(object sender) { CheckedChanged?.Invoke(sender, EventArgs.Empty); CheckStateChanged?.Invoke(sender, EventArgs.Empty); }

        public CheckState GetCheckState(object value)
        {
            if (QueryCheckStateByValue != null)
            {
                var e = new QueryCheckStateByValueEventArgs(value); QueryCheckStateByValue(this, e);
                if (e.Handled) return e.CheckState;
            }
            // ValueGrayed is never compared in this stub. A grayed value that is not null gives
            // Unchecked, or Checked if its text equals that of ValueChecked. DevExpress reports
            // CheckState.Indeterminate for the grayed value.
            if (Equals(value, ValueChecked) || (value is bool b && b && Equals(ValueChecked, true))) return CheckState.Checked;
            if (Equals(value, ValueUnchecked) || value is bool) return CheckState.Unchecked;
            if (value == null || value is DBNull) return NullStyle == StyleIndeterminate.Checked || NullStyle == StyleIndeterminate.InactiveChecked ? CheckState.Checked : NullStyle == StyleIndeterminate.Unchecked ? CheckState.Unchecked : CheckState.Indeterminate;
            return Convert.ToString(value) == Convert.ToString(ValueChecked) ? CheckState.Checked : CheckState.Unchecked;
        }
        public object GetValue(CheckState state) { return state == CheckState.Checked ? ValueChecked : state == CheckState.Unchecked ? ValueUnchecked : ValueGrayed; }
        public override string GetDisplayText(object value) { return GetCheckState(value) == CheckState.Checked ? "Checked" : "Unchecked"; }
        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            if (item is RepositoryItemCheckEdit c)
            {
                caption = c.Caption; ValueChecked = c.ValueChecked; ValueUnchecked = c.ValueUnchecked; ValueGrayed = c.ValueGrayed; AllowGrayed = c.AllowGrayed; NullStyle = c.NullStyle; CheckStyle = c.CheckStyle;
                CheckedChanged += (s, e) => c.CheckedChanged?.Invoke(s, e);
            }
        }
    }

    public class QueryCheckStateByValueEventArgs : EventArgs
    {
        public QueryCheckStateByValueEventArgs(object value) { Value = value; }
        public object Value { get; }
        public CheckState CheckState { get; set; }
        public bool Handled { get; set; }
    }
    public delegate void QueryCheckStateByValueEventHandler(object sender, QueryCheckStateByValueEventArgs e);

    public class RepositoryItemMemoEdit : RepositoryItemTextEdit
    {
        public ScrollBars ScrollBars { get; set; } = ScrollBars.Vertical;
        public bool WordWrap { get; set; } = true;
        public bool AcceptsReturn { get; set; } = true;
        public bool AcceptsTab { get; set; }
        public int LinesCount { get; set; }
        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            if (item is RepositoryItemMemoEdit m) { ScrollBars = m.ScrollBars; WordWrap = m.WordWrap; LinesCount = m.LinesCount; }
        }
    }
    /// <summary>A rich text cell editor; the stand-in edits its text as a memo.</summary>
    public class RepositoryItemRichTextEdit : RepositoryItemMemoEdit
    {
        public DevExpress.XtraRichEdit.ScrollbarOptions OptionsHorizontalScrollbar { get; } = new DevExpress.XtraRichEdit.ScrollbarOptions();
        public DevExpress.XtraRichEdit.ScrollbarOptions OptionsVerticalScrollbar { get; } = new DevExpress.XtraRichEdit.ScrollbarOptions();
    }

    public class RepositoryItemPictureEdit : RepositoryItem
    {
        public PictureSizeMode SizeMode { get; set; }
        public bool ShowMenu { get; set; } = true;
        public CameraMenuItemVisibility ShowCameraMenuItem { get; set; }
        public DefaultBoolean ShowZoomSubMenu { get; set; }
        public ContentAlignment PictureAlignment { get; set; } = ContentAlignment.MiddleCenter;
        public int ZoomPercent { get; set; } = 100;
        public double ZoomAccelerationFactor { get; set; } = 1;
        public DefaultBoolean AllowZoomOnMouseWheel { get; set; }
        public DefaultBoolean AllowScrollOnMouseWheel { get; set; }
        public bool AllowScrollViaMouseDrag { get; set; }
        public PictureStoreMode PictureStoreMode { get; set; }
        public bool Stretch { get; set; }
        public bool ShowEditMenuItem { get; set; }
        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            if (item is RepositoryItemPictureEdit p) { SizeMode = p.SizeMode; ShowMenu = p.ShowMenu; }
        }
    }
    public enum PictureStoreMode { Default, Image, ByteArray }

    public class RepositoryItemImageEdit : RepositoryItemPopupBase
    {
        public PictureSizeMode SizeMode { get; set; }
        public bool ShowMenu { get; set; } = true;
    }

    public class RepositoryItemSpinEdit : RepositoryItemButtonEdit
    {
        public decimal MinValue { get; set; }
        public decimal MaxValue { get; set; }
        public decimal Increment { get; set; } = 1;
        public bool IsFloatValue { get; set; } = true;
        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            if (item is RepositoryItemSpinEdit s) { MinValue = s.MinValue; MaxValue = s.MaxValue; Increment = s.Increment; IsFloatValue = s.IsFloatValue; }
        }
    }

    public class RepositoryItemBaseProgressBar : RepositoryItem
    {
        public bool ShowTitle { get; set; }
        public ProgressViewStyle ProgressViewStyle { get; set; }
        public Color StartColor { get; set; }
        public Color EndColor { get; set; }
        public ProgressKind ProgressKind { get; set; }
    }
    public enum ProgressKind { Horizontal, Vertical }

    public class RepositoryItemProgressBar : RepositoryItemBaseProgressBar
    {
        public int Minimum { get; set; }
        public int Maximum { get; set; } = 100;
        public int Step { get; set; } = 10;
        public bool PercentView { get; set; } = true;
        public override string GetDisplayText(object value)
        {
            if (value == null || value is DBNull) return "";
            var v = Convert.ToDouble(value);
            return PercentView && Maximum > Minimum ? ((int)((v - Minimum) * 100 / (Maximum - Minimum))) + "%" : Convert.ToString(value);
        }
    }

    public class RepositoryItemMarqueeProgressBar : RepositoryItemBaseProgressBar
    {
        public int MarqueeAnimationSpeed { get; set; } = 100;
        public int MarqueeWidth { get; set; }
        public bool Stopped { get; set; }
    }

    public class RepositoryItemPopupContainerEdit : RepositoryItemPopupBase
    {
        public PopupContainerControl PopupControl { get; set; }
        public bool CloseOnLostFocus { get; set; } = true;
        public bool UsePopupControlMinSize { get; set; }
        public event QueryResultValueEventHandler QueryResultValue;
        public event QueryDisplayTextEventHandler QueryDisplayText;
        internal object RaiseQueryResultValue(object sender, object value)
        {
            if (QueryResultValue == null) return value;
            var e = new QueryResultValueEventArgs { Value = value }; QueryResultValue(sender, e); return e.Value;
        }
        internal string RaiseQueryDisplayText(object sender, object value, string text)
        {
            if (QueryDisplayText == null) return text;
            var e = new QueryDisplayTextEventArgs(value, text); QueryDisplayText(sender, e); return e.DisplayText;
        }
        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            if (item is RepositoryItemPopupContainerEdit p) { PopupControl = p.PopupControl; QueryResultValue += (s, e) => p.QueryResultValue?.Invoke(s, e); }
        }
    }

    public class QueryDisplayTextEventArgs : EventArgs
    {
        public QueryDisplayTextEventArgs(object editValue, string displayText) { EditValue = editValue; DisplayText = displayText; }
        public object EditValue { get; }
        public string DisplayText { get; set; }
    }
    public delegate void QueryDisplayTextEventHandler(object sender, QueryDisplayTextEventArgs e);

    public class RepositoryItemHyperLinkEdit : RepositoryItemButtonEdit
    {
        public RepositoryItemHyperLinkEdit() { Buttons.Clear(); }
        public string Caption { get; set; }
        public bool SingleClick { get; set; }
        public Color LinkColor { get; set; }
        public event OpenLinkEventHandler OpenLink;
        internal bool RaiseOpenLink(object sender, OpenLinkEventArgs e) { OpenLink?.Invoke(sender, e); return e.Handled; }
    }

    public class RepositoryItemRadioGroup : RepositoryItem
    {
        public RadioGroupItemCollection Items { get; } = new RadioGroupItemCollection();
        public int Columns { get; set; }
        public RadioItemVertAlignment ItemVertAlignment { get; set; }
        public HorzAlignment ItemHorzAlignment { get; set; }
        public bool EnableFocusRect { get; set; }
        public event EventHandler SelectedIndexChanged;
        internal void RaiseSelectedIndexChanged(object sender) { SelectedIndexChanged?.Invoke(sender, EventArgs.Empty); }
        public override string GetDisplayText(object value)
        {
            int i = Items.GetItemIndexByValue(value);
            return i >= 0 ? Items[i].Description : base.GetDisplayText(value);
        }
        public HorzAlignment GlyphAlignment { get; set; }
    }

    public class RepositoryItemBreadCrumbEdit : RepositoryItemPopupBase
    {
        public RepositoryItemBreadCrumbEdit() { Buttons.Clear(); }
        public BreadCrumbNodeCollection Nodes { get; } = new BreadCrumbNodeCollection();
        public BreadCrumbHistory History { get; } = new BreadCrumbHistory();
        public BreadCrumbMode BreadCrumbMode { get; set; }
        public bool SortNodesByCaption { get; set; }
        public int ImageIndex { get; set; } = -1;
        public object Images { get; set; }
        public event EventHandler RootGlyphClick;
        public event BreadCrumbQueryChildNodesEventHandler QueryChildNodes;
        public event BreadCrumbValidatePathEventHandler ValidatePath;
        public event BreadCrumbNewNodeAddingEventHandler NewNodeAdding;
        internal void RaiseValidatePath(object sender, BreadCrumbValidatePathEventArgs e) { ValidatePath?.Invoke(sender, e); }
        internal void RaiseQueryChildNodes(object sender, BreadCrumbNode node) { QueryChildNodes?.Invoke(sender, new BreadCrumbQueryChildNodesEventArgs(node)); }
        internal void RaiseRootGlyphClick(object sender) { RootGlyphClick?.Invoke(sender, EventArgs.Empty); }
    }

    public class RepositoryItemCollection : Collection<RepositoryItem>
    {
        public void AddRange(RepositoryItem[] items) { foreach (var i in items) Add(i); }
        public RepositoryItem this[string name] { get { foreach (var i in this) if (i.Name == name) return i; return null; } }
    }

    public class PersistentRepository : Component
    {
        public PersistentRepository() { }
        public PersistentRepository(IContainer container) { container?.Add(this); }
        public RepositoryItemCollection Items { get; } = new RepositoryItemCollection();
    }

    public class EditorButtonSettings { }
    public class SearchButton : EditorButton { public SearchButton() : base(ButtonPredefines.Search) { } }
    public class ClearButton : EditorButton { public ClearButton() : base(ButtonPredefines.Clear) { } }
}

namespace DevExpress.XtraEditors.Controls
{
    public enum EditValueChangedFiringMode { Default, Buffered }
}

namespace DevExpress.XtraEditors.ViewInfo
{
    /// <summary>What an editor draws in a cell: its settings, the value and the bounds.</summary>
    public class BaseEditViewInfo
    {
        public BaseEditViewInfo(DevExpress.XtraEditors.Repository.RepositoryItem item) { Item = item; }
        public DevExpress.XtraEditors.Repository.RepositoryItem Item { get; }
        public object EditValue { get; set; }
        public System.Drawing.Rectangle Bounds { get; set; }
    }
}
