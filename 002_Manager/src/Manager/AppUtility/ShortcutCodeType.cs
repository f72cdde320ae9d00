using Common;

namespace Manager.AppUtility
{
    /// <summary>
    /// Autotest shortcut kinds, each tagged with a one-letter string presentation.
    /// </summary>
    public enum ShortcutCodeType
    {
        [StringPresentation("M")]
        PredefinedAutotest,
        [StringPresentation("U")]
        UserDefinedAutotest
    }
}
