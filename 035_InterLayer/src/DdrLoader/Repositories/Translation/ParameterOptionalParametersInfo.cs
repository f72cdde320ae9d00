/*
 * Returns the translation model of one optional parameter, looked up by id in
 * InterLayer.IntLayer.ExtendedParameters. Unlike the value translator for the same list, it does
 * not check whether the data type is translatable. The first match is copied, with its caption and
 * description for the loaded language; no match gives null.
 */
using InterLayer.DdrLoader.Interfaces;
using InterLayer.DdrLoader.Repositories.Translation.Base;

namespace InterLayer.DdrLoader.Repositories.Translation
{
    public class ParameterOptionalParametersInfo :
    // ****************************************************************************
        //           Parametry
        // ****************************************************************************
        BaseInterLayerTranslatorRepository,
        IBaseInterLayerTranslatorRepository<Ion.Sdk.Ddr.Models.LanguageTranslationModels.ParameterOptionalParametersInfo>
    {
        public Ion.Sdk.Ddr.Models.LanguageTranslationModels.ParameterOptionalParametersInfo GetModel(int langId, int id)
        {
            LoadLanguage(langId);

            foreach (var exParam in InterLayer.IntLayer.ExtendedParameters)
            {
                // The first parameter with this Id is returned; later duplicates are never
                // reached.
                if (exParam.Id == id)
                {
                    var model = new Ion.Sdk.Ddr.Models.LanguageTranslationModels.ParameterOptionalParametersInfo();

                    model.Id =       exParam.Id;
                    model.Name =     exParam.Name;
                    // Falls back to CaptionBase when no caption is available.
                    model.Caption =  exParam.GetCaption(LoadedLanguage.Language, true) ?? exParam.CaptionBase;
                    model.Description = exParam.GetDescription(LoadedLanguage.Language, true);
                    // Stores the requested langId on the model.
                    model.LangId = langId;

                    return model;
                }
            }

            return null;
        }
    }
}
