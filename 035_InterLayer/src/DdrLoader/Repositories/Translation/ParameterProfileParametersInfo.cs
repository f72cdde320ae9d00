/*
 * Creates the translation model of one profile parameter, searched by id in
 * InterLayer.IntLayer.ProfileParameters. GetModel loads the requested language, copies the first
 * parameter with a matching Id, with its caption and description in that language, into a new
 * model, and returns null if there is none.
 */
using InterLayer.DdrLoader.Interfaces;
using InterLayer.DdrLoader.Repositories.Translation.Base;

namespace InterLayer.DdrLoader.Repositories.Translation
{
    public class ParameterProfileParametersInfo :
    // ****************************************************************************
        //           Parametry
        // ****************************************************************************
        BaseInterLayerTranslatorRepository,
        IBaseInterLayerTranslatorRepository<Ion.Sdk.Ddr.Models.LanguageTranslationModels.ParameterProfileParametersInfo>
    {
        public Ion.Sdk.Ddr.Models.LanguageTranslationModels.ParameterProfileParametersInfo GetModel(int langId, int id)
        {
            LoadLanguage(langId);

            foreach (var profParam in InterLayer.IntLayer.ProfileParameters)
            {
                // Any profile parameter with this Id qualifies, whatever its data type; the loop
                // returns on the first.
                if (profParam.Id == id)
                {
                    var model = new Ion.Sdk.Ddr.Models.LanguageTranslationModels.ParameterProfileParametersInfo();

                    model.Id =       profParam.Id;
                    model.Name =     profParam.Name;
                    // Falls back to CaptionBase when the caption lookup returns null.
                    model.Caption =  profParam.GetCaption(LoadedLanguage.Language, true) ?? profParam.CaptionBase;
                    model.Description = profParam.GetDescription(LoadedLanguage.Language, true);
                    // LangId is the requested language.
                    model.LangId = langId;

                    return model;
                }
            }

            return null;
        }
    }
}
