using DevExpress.XtraEditors;

namespace Manager.DevHelper.AdvancedGUI
{
    /// <summary>
    /// The language choice of the settings page; its owner sizes it to its items.
    /// </summary>
    public class MyCustomRadioGroup : RadioGroup
    {
        public MyCustomRadioGroup() { }
    }
}
