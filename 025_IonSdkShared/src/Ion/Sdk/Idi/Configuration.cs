namespace Ion.Sdk.Idi
{
    using Ion.Sdk.Ddr.Models.CommonModels;

    /// <summary>
    /// Settings the instrument data items use; DefaultLanguage is the language their texts are
    /// given in (null: the data display's own).
    /// </summary>
    public static class Configuration
    {
        public static LanguageInfo DefaultLanguage { get; set; }
    }
}
