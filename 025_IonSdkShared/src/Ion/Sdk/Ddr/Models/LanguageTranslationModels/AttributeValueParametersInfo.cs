/*
 * Translation with BaseId, the baseId GetTranModel uses when translating values.
 */
using Ion.Sdk.Ddr.Models.Base;

namespace Ion.Sdk.Ddr.Models.LanguageTranslationModels
{
    public class AttributeValueParametersInfo : TranslationModel
    {
        public int? BaseId { get; set; }
    }
}
