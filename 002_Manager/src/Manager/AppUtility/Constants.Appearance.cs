using DevExpress.LookAndFeel;

namespace Manager.AppUtility
{
    public static partial class Constants
    {
        /// <summary>
        /// The skin that Program sets up at start; dialogs opened later take it over.
        /// </summary>
        public static UserLookAndFeel LookAndFeel { get; set; }
    }
}
