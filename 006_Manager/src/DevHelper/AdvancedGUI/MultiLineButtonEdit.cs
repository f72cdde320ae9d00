using DevExpress.XtraEditors;

namespace Manager.DevHelper.AdvancedGUI
{
    /// <summary>
    /// The editor a report page gives a parameter that has no place of its own on the page: a
    /// combo box whose items the page fills from the parameter's values.
    /// </summary>
    public class MultiLineButtonEdit : ComboBoxEdit
    {
        public MultiLineButtonEdit() { }
    }
}
