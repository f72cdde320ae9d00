/*
 * Builds the translation model of one structure parameter, found by id in
 * InterLayer.IntLayer.StructureParameters. After the language is loaded, the first parameter with
 * a matching Id is copied into a new model with its caption and description in that language; null
 * is returned when none matches.
 */
using InterLayer.DdrLoader.Interfaces;
using InterLayer.DdrLoader.Repositories.Translation.Base;

namespace InterLayer.DdrLoader.Repositories.Translation
{
    public class ParameterParametersInfo :
    // ****************************************************************************
        //           Parametry
        // ****************************************************************************
        BaseInterLayerTranslatorRepository,
        IBaseInterLayerTranslatorRepository<Ion.Sdk.Ddr.Models.LanguageTranslationModels.ParameterParametersInfo>
    {
        public Ion.Sdk.Ddr.Models.LanguageTranslationModels.ParameterParametersInfo GetModel(int langId, int id)
        {
            LoadLanguage(langId);

            foreach (var structParam in InterLayer.IntLayer.StructureParameters)
            {
                // There is no translatable-type check here; any parameter with a matching Id
                // qualifies, and the first one wins.
                if (structParam.Id == id)
                {
                    var model = new Ion.Sdk.Ddr.Models.LanguageTranslationModels.ParameterParametersInfo();

                    model.Id =       structParam.Id;
                    model.Name =     structParam.Name;
                    // CaptionBase fills in when the loaded language gives no caption.
                    model.Caption =  structParam.GetCaption(LoadedLanguage.Language, true) ?? structParam.CaptionBase;
                    model.Description = structParam.GetDescription(LoadedLanguage.Language, true);
                    // LangId reflects the caller's language.
                    model.LangId = langId;

                    return model;
                }
            }

            return null;
        }
    }
}
