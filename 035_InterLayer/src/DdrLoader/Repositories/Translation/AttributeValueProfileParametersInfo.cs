/*
 * Creates the translation model for one value of a profile parameter, in the requested language.
 * GetModel loads the language, then walks InterLayer.IntLayer.ProfileParameters for the entry
 * whose Id matches baseId and whose value data type is flagged translatable. Inside that entry it
 * looks for the value with Id equal to id. The first match becomes the model; if there is none,
 * the result is null.
 */
using InterLayer.DdrLoader.Interfaces;
using InterLayer.DdrLoader.Repositories.Translation.Base;

namespace InterLayer.DdrLoader.Repositories.Translation
{
    public class AttributeValueProfileParametersInfo :
    // ****************************************************************************
        //           Atributy
        // ****************************************************************************
        BaseInterLayerTranslatorRepository,
        IBaseInterLayerTranslatorBaseIdRepository<Ion.Sdk.Ddr.Models.LanguageTranslationModels.AttributeValueProfileParametersInfo>
    {
        public Ion.Sdk.Ddr.Models.LanguageTranslationModels.AttributeValueProfileParametersInfo GetModel(int langId, int? baseId, int id)
        {
            LoadLanguage(langId);

            foreach (var profileParameter in InterLayer.IntLayer.ProfileParameters)
            {
                // baseId null never matches, and a profile parameter with a non-translatable type
                // is passed over, so both cases end in null.
                if (profileParameter.Id == baseId && profileParameter.ValueDataType.BoolProperties.IsLanguageTranslatable)
                {
                    foreach (var value in profileParameter.Values)
                    {
                        if (value.Id == id)
                        {
                            var model = new Ion.Sdk.Ddr.Models.LanguageTranslationModels.AttributeValueProfileParametersInfo();

                            model.Id =       value.Id;
                            model.Name =     value.Name;
                            // CaptionBase stands in when the loaded language gives no caption.
                            model.Caption =  value.GetCaption(LoadedLanguage.Language, true) ?? value.CaptionBase;
                            model.Description = value.GetDescription(LoadedLanguage.Language, true);
                            // LangId is the language asked for. Asking for baseId 6 and id 1 gives
                            // a model with Id 1 and BaseId 6.
                            model.LangId = langId;

                            // --------------------------
                            model.BaseId = profileParameter.Id;
                            // --------------------------

                            return model;
                        }
                    }
                }
            }

            return null;
        }
    }
}
