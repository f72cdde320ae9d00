/*
 * Produces the translation model of one measurement parameter, found by id in
 * InterLayer.IntLayer.MeasurementParameters. GetModel loads the language, then copies the first
 * parameter with a matching Id, including its caption and description in that language, into a new
 * model. It returns null when nothing matches.
 */
using InterLayer.DdrLoader.Interfaces;
using InterLayer.DdrLoader.Repositories.Translation.Base;

namespace InterLayer.DdrLoader.Repositories.Translation
{
    public class ParameterMeasurementParameterInfo :
    // ****************************************************************************
        //           Parametry
        // ****************************************************************************
        BaseInterLayerTranslatorRepository,
        IBaseInterLayerTranslatorRepository<Ion.Sdk.Ddr.Models.LanguageTranslationModels.ParameterMeasurementParameterInfo>
    {
        public Ion.Sdk.Ddr.Models.LanguageTranslationModels.ParameterMeasurementParameterInfo GetModel(int langId, int id)
        {
            LoadLanguage(langId);

            foreach (var measParam in InterLayer.IntLayer.MeasurementParameters)
            {
                // Only the first parameter with a matching Id counts; the loop returns on it.
                if (measParam.Id == id)
                {
                    var model = new Ion.Sdk.Ddr.Models.LanguageTranslationModels.ParameterMeasurementParameterInfo();

                    model.Id =       measParam.Id;
                    model.Name =     measParam.Name;
                    // CaptionBase is used if the caption lookup yields null.
                    model.Caption =  measParam.GetCaption(LoadedLanguage.Language, true) ?? measParam.CaptionBase;
                    model.Description = measParam.GetDescription(LoadedLanguage.Language, true);
                    // LangId is the langId the caller asked for.
                    model.LangId = langId;

                    return model;
                }
            }

            return null;
        }
    }
}
