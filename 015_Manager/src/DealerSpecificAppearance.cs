using DevExpress.LookAndFeel;
using Manager.AppUtility;

namespace Manager
{
    /// <summary>
    /// The look of the program that the dealer's build chooses.
    /// </summary>
    public static class DealerSpecificAppearance
    {
        public static void SetApplicationSkin()
        {
            UserLookAndFeel.Default.SetSkinStyle(DealerSpecificPropertiesBase.Current.DefaultSetSkinStyle);
        }
    }
}
