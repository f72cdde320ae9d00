/*
 * Looks up one reserved word and returns it as an SDK ReservedWordInfo with its caption and
 * description in the requested language.
 */
namespace InterLayer.DdrLoader.Repositories.Translation
{
    using Ion.Sdk.Ddr.Models.LanguageTranslationModels;
    using global::InterLayer.DdrLoader.Repositories.Translation.Base;
    using global::InterLayer.DdrLoader.Interfaces;
    using LanguageSupport;

    public class ReservedWordInfo : BaseInterLayerTranslatorRepository, IBaseInterLayerTranslatorRepository<Ion.Sdk.Ddr.Models.LanguageTranslationModels.ReservedWordInfo>
    {
        public Ion.Sdk.Ddr.Models.LanguageTranslationModels.ReservedWordInfo GetModel(int langId, int id)
        {
            // Must run before the lookup, because the caption and description below are read for
            // LoadedLanguage.Language, which this call sets. Repeating the same langId skips the
            // reload.
            LoadLanguage(langId);

            foreach (LanguageReservedWord InterLayerReservedWord in InterLayer.IntLayer.ReservedWordsInTranslation)
            {
                if(InterLayerReservedWord.Id == id)
                {
                    // Caption falls back to CaptionBase when the translated caption is null, and
                    // Description has no fallback. LangId echoes the requested id. The method
                    // returns null below when no word has the given Id.
                    Ion.Sdk.Ddr.Models.LanguageTranslationModels.ReservedWordInfo model = new Ion.Sdk.Ddr.Models.LanguageTranslationModels.ReservedWordInfo
                    {
                        Id = InterLayerReservedWord.Id,
                        Name = InterLayerReservedWord.Name,
                        Caption = InterLayerReservedWord.GetCaption(LoadedLanguage.Language, true) ?? InterLayerReservedWord.CaptionBase,
                        Description = InterLayerReservedWord.GetDescription(LoadedLanguage.Language, true),
                        LangId = langId
                    };

                    return model;
                }
            }

            return null;
        }
    }
}
