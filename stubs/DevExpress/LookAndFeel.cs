// Stand-in for the DevExpress WinForms controls (DevExpress.LookAndFeel, Skins, UserSkins and the localizers): skin
// names are kept, localizers hand out the program's strings. Written from the program's calls; not the real library.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.LookAndFeel
{
    public enum LookAndFeelStyle { Flat, UltraFlat, Style3D, Office2003, Skin }
    public enum TouchUIMode { Default, True, False }
    public enum SkinStyle { Office2019Colorful, Office2016Colorful, Basic, Bezier, WXI }

    /// <summary>The skin and style that a control (or the whole program, by Default) is drawn with.</summary>
    public class UserLookAndFeel
    {
        public UserLookAndFeel(object owner) { Owner = owner; }
        public static UserLookAndFeel Default { get; } = new UserLookAndFeel(null);
        public object Owner { get; }
        public string SkinName { get; set; } = "DevExpress Style";
        public string ActiveSkinName { get { return UseDefaultLookAndFeel && this != Default ? Default.SkinName : SkinName; } }
        public LookAndFeelStyle Style { get; set; } = LookAndFeelStyle.Skin;
        /// <summary>
        /// ActiveStyle simply returns Style here, even when UseDefaultLookAndFeel is set, whereas
        /// in DevExpress the active style then follows the default look and feel.
        /// </summary>
        public LookAndFeelStyle ActiveStyle { get { return Style; } }
        public bool UseDefaultLookAndFeel { get; set; } = true;
        public bool UseWindowsXPTheme { get; set; }
        public event EventHandler StyleChanged;
        public void SetSkinStyle(string skinName) { SkinName = skinName; Style = LookAndFeelStyle.Skin; StyleChanged?.Invoke(this, EventArgs.Empty); }
        /// <summary>
        /// The skin name is the enum member's name, such as Office2019Colorful with no spaces,
        /// whereas DevExpress maps each SkinStyle to the skin's own name.
        /// </summary>
        public void SetSkinStyle(SkinStyle skin) { SetSkinStyle(skin.ToString()); }
        /// <summary>
        /// The palette name is ignored here, whereas DevExpress applies that palette of the skin.
        /// </summary>
        public void SetSkinStyle(string skinName, string paletteName) { SetSkinStyle(skinName); }
        public void SetStyle(LookAndFeelStyle style, bool useWindowsXPTheme, bool useDefaultLookAndFeel) { Style = style; UseWindowsXPTheme = useWindowsXPTheme; UseDefaultLookAndFeel = useDefaultLookAndFeel; StyleChanged?.Invoke(this, EventArgs.Empty); }
        public void SetDefaultStyle() { UseDefaultLookAndFeel = true; StyleChanged?.Invoke(this, EventArgs.Empty); }
        public void SetFlatStyle() { SetStyle(LookAndFeelStyle.Flat, false, false); }
        public void SetUltraFlatStyle() { SetStyle(LookAndFeelStyle.UltraFlat, false, false); }
        public void Assign(UserLookAndFeel source) { if (source == null) return; SkinName = source.SkinName; Style = source.Style; UseDefaultLookAndFeel = source.UseDefaultLookAndFeel; StyleChanged?.Invoke(this, EventArgs.Empty); }
        public UserLookAndFeel GetActiveLookAndFeel() { return UseDefaultLookAndFeel ? Default : this; }
    }

    public class DefaultLookAndFeel : System.ComponentModel.Component
    {
        public DefaultLookAndFeel() { }
        public DefaultLookAndFeel(System.ComponentModel.IContainer container) { container?.Add(this); }
        public UserLookAndFeel LookAndFeel { get { return UserLookAndFeel.Default; } }
    }
}

namespace DevExpress.Skins
{
    public class SkinElement
    {
        public SkinColor Color { get; } = new SkinColor();
        public Dictionary<string, object> Properties { get; } = new Dictionary<string, object>();
        public SkinImage Image { get; } = new SkinImage();
        public Dictionary<string, Color> Colors { get; } = new Dictionary<string, Color>();
    }
    public class SkinColor
    {
        public Color BackColor { get; set; } = SystemColors.Control;
        public Color BackColor2 { get; set; } = SystemColors.Control;
        public Color ForeColor { get; set; } = SystemColors.ControlText;
        public Color BorderColor { get; set; } = SystemColors.ControlDark;
        public Color GetBackColor() { return BackColor; }
        public Color GetForeColor() { return ForeColor; }
    }
    public class SkinImage { public Image Image { get; set; } }

    /// <summary>The elements of a skin, made on first use, with the system colours.</summary>
    public class Skin
    {
        readonly Dictionary<string, SkinElement> elements = new Dictionary<string, SkinElement>();
        public SkinElement this[string name] { get { if (!elements.TryGetValue(name, out var e)) elements[name] = e = new SkinElement(); return e; } }
        public Dictionary<string, Color> Colors { get; } = new Dictionary<string, Color> { ["Control"] = SystemColors.Control, ["ControlText"] = SystemColors.ControlText, ["Window"] = SystemColors.Window, ["WindowText"] = SystemColors.WindowText };
        public Dictionary<string, object> Properties { get; } = new Dictionary<string, object>();
        public string Name { get; set; }
        /// <summary>
        /// The colour comes back unchanged, whereas DevExpress turns a system colour into the
        /// matching colour of the active skin.
        /// </summary>
        public Color GetSystemColor(Color color) { return color; }
    }

    public static class CommonSkins
    {
        public const string SkinGroupPanel = "GroupPanel";
        public const string SkinForm = "Form";
        public const string SkinLabel = "Label";
        public const string SkinTextBorder = "TextBorder";
        public const string SkinButton = "Button";
        static readonly Dictionary<string, Skin> skins = new Dictionary<string, Skin>();
        public static Skin GetSkin(object provider)
        {
            var name = (provider as DevExpress.LookAndFeel.UserLookAndFeel)?.ActiveSkinName ?? "";
            // Each skin name gets an empty Skin holding only system colours, not the skin's own
            // elements and colours as in DevExpress.
            if (!skins.TryGetValue(name, out var s)) skins[name] = s = new Skin { Name = name };
            return s;
        }
    }

    public class SkinContainer { public string SkinName { get; set; } }

    public static class SkinManager
    {
        /// <summary>
        /// These do nothing and AllowFormSkins stays false, whereas in DevExpress EnableFormSkins
        /// makes AllowFormSkins true and lets forms draw skinned title bars.
        /// </summary>
        public static void EnableFormSkins() { }
        public static void EnableMdiFormSkins() { }
        public static void EnableFormSkinsIfNotVista() { }
        public static bool AllowFormSkins { get { return false; } }
        public static List<SkinContainer> Skins { get; } = new List<SkinContainer>();
    }
}

namespace DevExpress.UserSkins
{
    public static class BonusSkins
    {
        /// <summary>Adds the names of the extra skins to the skin list.</summary>
        public static void Register()
        {
            // Only these four names are added, with no skin data behind them, whereas DevExpress
            // registers its whole set of bonus skins.
            foreach (var n in new[] { "Office 2019 Colorful", "Office 2016 Colorful", "Visual Studio 2013 Light", "Metropolis" })
                if (!DevExpress.Skins.SkinManager.Skins.Exists(s => s.SkinName == n)) DevExpress.Skins.SkinManager.Skins.Add(new DevExpress.Skins.SkinContainer { SkinName = n });
        }
    }
}

namespace DevExpress.Utils.Localization
{
    /// <summary>Hands out the strings of one kind of control; a program sets Active to its own localizer.</summary>
    public abstract class XtraLocalizer<T> where T : struct
    {
        static XtraLocalizer<T> active;
        public static XtraLocalizer<T> Active { get { return active; } set { active = value; } }
        public virtual string Language { get { return "English"; } }
        public abstract string GetLocalizedString(T id);
        /// <summary>The active localizer's string, or the name of the id where none is set.</summary>
        public static string GetString(T id)
        {
            var s = active?.GetLocalizedString(id);
            return string.IsNullOrEmpty(s) ? XtraLocalizerDefaults.Text(id.ToString()) : s;
        }
    }

    internal static class XtraLocalizerDefaults
    {
        /// <summary>"MenuColumnClearSorting" -> "Clear Sorting": the words of an id.</summary>
        public static string Text(string id)
        {
            // The words of the id stand in for the library's built-in English text:
            // MessageBoxOkButtonText loses MessageBox, then ButtonText, and gives Ok.
            foreach (var prefix in new[] { "MessageBox", "MenuColumn", "Menu", "Popup", "Grid" })
                if (id.StartsWith(prefix) && id.Length > prefix.Length) { id = id.Substring(prefix.Length); break; }
            if (id.EndsWith("ButtonText")) id = id.Substring(0, id.Length - "ButtonText".Length);
            var sb = new System.Text.StringBuilder();
            foreach (var c in id) { if (char.IsUpper(c) && sb.Length > 0) sb.Append(' '); sb.Append(c); }
            return sb.ToString();
        }
    }
}

namespace DevExpress.XtraEditors.Controls
{
    public enum StringId
    {
        None, MessageBoxOkButtonText, MessageBoxCancelButtonText, MessageBoxYesButtonText, MessageBoxNoButtonText, MessageBoxAbortButtonText,
        MessageBoxRetryButtonText, MessageBoxIgnoreButtonText, TextEditMenuCopy, TextEditMenuCut, TextEditMenuPaste, TextEditMenuDelete, TextEditMenuSelectAll, TextEditMenuUndo,
        PictureEditMenuCut, PictureEditMenuCopy, PictureEditMenuPaste, PictureEditMenuDelete, PictureEditMenuLoad, PictureEditMenuSave, DateEditToday, DateEditClear, OK, Cancel,
        CheckChecked, CheckUnchecked, CheckIndeterminate, InvalidValueText, LookUpEditValueIsNull, NavigatorFirstButtonHint, NavigatorLastButtonHint, CaptionError
    }

    public class Localizer : DevExpress.Utils.Localization.XtraLocalizer<StringId>
    {
        public static new Localizer Active
        {
            get { return DevExpress.Utils.Localization.XtraLocalizer<StringId>.Active as Localizer ?? (Localizer)(DevExpress.Utils.Localization.XtraLocalizer<StringId>.Active = new Localizer()); }
            set { DevExpress.Utils.Localization.XtraLocalizer<StringId>.Active = value; }
        }
        public override string GetLocalizedString(StringId id) { return DevExpress.Utils.Localization.XtraLocalizerDefaults.Text(id.ToString()); }
    }

    public class EditResLocalizer : Localizer { }
}

namespace DevExpress.Dialogs.Core.Localization
{
    public enum DialogsStringId { None, CancelButtonText, FileButtonText, SaveFileButtonText, OpenFileButtonText, NewFolderDefaultName, NewFolderPlaceholder, SelectFolderButtonText }

    public class DialogsLocalizer : DevExpress.Utils.Localization.XtraLocalizer<DialogsStringId>
    {
        public static new DialogsLocalizer Active
        {
            get { return DevExpress.Utils.Localization.XtraLocalizer<DialogsStringId>.Active as DialogsLocalizer ?? (DialogsLocalizer)(DevExpress.Utils.Localization.XtraLocalizer<DialogsStringId>.Active = new DialogsLocalizer()); }
            set { DevExpress.Utils.Localization.XtraLocalizer<DialogsStringId>.Active = value; }
        }
        public override string GetLocalizedString(DialogsStringId id) { return DevExpress.Utils.Localization.XtraLocalizerDefaults.Text(id.ToString()); }
    }
}

namespace DevExpress.XtraGrid.Localization
{
    public enum GridStringId
    {
        None, GridGroupPanelText, MenuColumn, MenuColumnAutoFilterRowShow, MenuColumnAutoFilterRowHide, MenuColumnClearSorting, MenuColumnGroupByThisColumn, MenuColumnUnGroup,
        MenuColumnSortAscending, MenuColumnSortDescending, MenuColumnRemoveColumn, MenuColumnColumnCustomization, MenuColumnBestFit, MenuColumnBestFitAllColumns,
        MenuColumnFilterEditor, MenuColumnFindFilterShow, MenuColumnFindFilterHide, MenuGroupPanelShow, MenuGroupPanelHide, MenuGroupPanelFullExpand, MenuGroupPanelFullCollapse,
        MenuGroupPanelClearGrouping, PopupFilterBlanks, PopupFilterNonBlanks, PopupFilterAll, FindControlFindButton, FindControlClearButton, FindNullPrompt, GridNewRowText
    }

    public class GridLocalizer : DevExpress.Utils.Localization.XtraLocalizer<GridStringId>
    {
        public static new GridLocalizer Active
        {
            get { return DevExpress.Utils.Localization.XtraLocalizer<GridStringId>.Active as GridLocalizer ?? (GridLocalizer)(DevExpress.Utils.Localization.XtraLocalizer<GridStringId>.Active = new GridLocalizer()); }
            set { DevExpress.Utils.Localization.XtraLocalizer<GridStringId>.Active = value; }
        }
        public override string GetLocalizedString(GridStringId id)
        {
            switch (id)
            {
                case GridStringId.GridGroupPanelText: return "Drag a column header here to group by that column";
                case GridStringId.PopupFilterBlanks: return "(Blanks)";
                case GridStringId.PopupFilterNonBlanks: return "(Non blanks)";
                case GridStringId.PopupFilterAll: return "(All)";
                default: return DevExpress.Utils.Localization.XtraLocalizerDefaults.Text(id.ToString());
            }
        }
    }

    public class GridResLocalizer : GridLocalizer { }
}
