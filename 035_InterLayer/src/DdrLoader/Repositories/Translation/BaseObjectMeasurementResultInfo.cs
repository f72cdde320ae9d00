/*
 * Produces the translation model of a single measurement result, looked up by id in
 * InterLayer.IntLayer.MeasurementResults. The language is loaded first. Then the first result
 * whose Id equals id is copied, with its caption and description for that language, into a new
 * model; no match gives null.
 */
using InterLayer.DdrLoader.Interfaces;
using InterLayer.DdrLoader.Repositories.Translation.Base;

namespace InterLayer.DdrLoader.Repositories.Translation
{
    public class BaseObjectMeasurementResultInfo :
    // ****************************************************************************
        //           Základní objekty
        // ****************************************************************************
        BaseInterLayerTranslatorRepository,
        IBaseInterLayerTranslatorRepository<Ion.Sdk.Ddr.Models.LanguageTranslationModels.ObjectMeasurementResultInfo>
    {
        public Ion.Sdk.Ddr.Models.LanguageTranslationModels.ObjectMeasurementResultInfo GetModel(int langId, int id)
        {
            LoadLanguage(langId);

            foreach (var measResult in InterLayer.IntLayer.MeasurementResults)
            {
                // Only the first result with this Id is returned; later duplicates are never
                // reached.
                if (measResult.Id == id)
                {
                    var model = new Ion.Sdk.Ddr.Models.LanguageTranslationModels.ObjectMeasurementResultInfo();

                    model.Id =       measResult.Id;
                    model.Name =     measResult.Name;
                    // Falls back to CaptionBase when the caption lookup yields null.
                    model.Caption =  measResult.GetCaption(LoadedLanguage.Language, true) ?? measResult.CaptionBase;
                    model.Description = measResult.GetDescription(LoadedLanguage.Language, true);
                    // LangId is the requested language rather than anything read from the result.
                    model.LangId = langId;

                    return model;
                }
            }

            return null;
        }
    }
}
