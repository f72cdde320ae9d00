/*
 * Builds the translation model of one measurement result limit, searched by id in
 * InterLayer.IntLayer.MeasurementResultLimits. After loading the language, the first matching
 * limit is copied, with its caption and description for that language, into a new model; null
 * means no limit has that Id.
 */
using InterLayer.DdrLoader.Interfaces;
using InterLayer.DdrLoader.Repositories.Translation.Base;

namespace InterLayer.DdrLoader.Repositories.Translation
{
    public class ParameterMeasurementLimitInfo :
    // ****************************************************************************
        //           Parametry
        // ****************************************************************************
        BaseInterLayerTranslatorRepository,
        IBaseInterLayerTranslatorRepository<Ion.Sdk.Ddr.Models.LanguageTranslationModels.ParameterMeasurementLimitInfo>
    {
        public Ion.Sdk.Ddr.Models.LanguageTranslationModels.ParameterMeasurementLimitInfo GetModel(int langId, int id)
        {
            LoadLanguage(langId);

            foreach (var limits in InterLayer.IntLayer.MeasurementResultLimits)
            {
                // The first limit with this Id is returned; any later duplicate is skipped.
                if (limits.Id == id)
                {
                    var model = new Ion.Sdk.Ddr.Models.LanguageTranslationModels.ParameterMeasurementLimitInfo();

                    model.Id =       limits.Id;
                    model.Name =     limits.Name;
                    // Falls back to CaptionBase when the loaded language has no caption.
                    model.Caption =  limits.GetCaption(LoadedLanguage.Language, true) ?? limits.CaptionBase;
                    model.Description = limits.GetDescription(LoadedLanguage.Language, true);
                    // LangId carries the requested language into the model.
                    model.LangId = langId;

                    return model;
                }
            }

            return null;
        }
    }
}
