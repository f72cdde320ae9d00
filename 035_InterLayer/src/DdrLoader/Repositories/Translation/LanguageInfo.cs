/*
 * Returns the translation model of one language from InterLayer.IntLayer.Languages. Only entries
 * with a non-negative Id that are marked translatable are considered.
 */
using System.Linq;
using InterLayer.DdrLoader.Interfaces;
using InterLayer.DdrLoader.Repositories.Translation.Base;

namespace InterLayer.DdrLoader.Repositories.Translation
{
    public class LanguageInfo :
    // ****************************************************************************
        //           Jazyky
        // ****************************************************************************
        BaseInterLayerTranslatorRepository,
        IBaseInterLayerTranslatorRepository<Ion.Sdk.Ddr.Models.LanguageTranslationModels.LanguageInfo>
    {
        public Ion.Sdk.Ddr.Models.LanguageTranslationModels.LanguageInfo GetModel(int langId, int id)
        {
            LoadLanguage(langId);

            // A language with a negative Id, or with IsTranslatable false, gives null even when
            // its Id equals id.
            foreach (var language in InterLayer.IntLayer.Languages.Where(x => x.Id >= 0 && x.IsTranslatable))
            {
                if (language.Id == id)
                {
                    var model = new Ion.Sdk.Ddr.Models.LanguageTranslationModels.LanguageInfo();

                    model.Id =       language.Id;
                    model.Name =     language.Name;
                    // Caption and description are the language's own properties, not looked up
                    // through LoadedLanguage as in the other translators.
                    model.Caption =  language.Caption;
                    model.Description = language.Description;
                    model.Code =    language.LanguageCode;
                    // LangId is the found language's Id rather than langId: asking with langId 2
                    // for id 5 gives LangId 5.
                    model.LangId = language.Id;

                    return model;
                }
            }

            return null;
        }
    }
}
