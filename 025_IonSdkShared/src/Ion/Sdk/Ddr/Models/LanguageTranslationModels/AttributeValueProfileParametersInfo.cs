/*
 * Adds a nullable BaseId to TranslationModel, as the other value translations do.
 */
using Ion.Sdk.Ddr.Models.Base;

namespace Ion.Sdk.Ddr.Models.LanguageTranslationModels
{
    public class AttributeValueProfileParametersInfo : TranslationModel
    {
        public int? BaseId { get; set; }
    }
}
