namespace Manager.Util
{
    /// <summary>
    /// Names of the report GUI settings a wizard file stores (GuiSettingData parses them by name).
    /// </summary>
    public enum GeneralConstats
    {
        HidePageSetting,
        ShowLogo
    }
}
