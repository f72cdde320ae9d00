namespace Ion.Sdk.Ddr.Models.Base
{
    /// <summary>
    /// The caption and description of a model in the language LangId.
    /// </summary>
    public abstract class TranslationModel : Model
    {
        public string Caption { get; set; }
        public string Description { get; set; }
        public int LangId { get; set; }
    }
}
