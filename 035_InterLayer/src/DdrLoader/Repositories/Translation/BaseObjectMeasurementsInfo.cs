/*
 * Returns the translation model of one measurement, found by id in
 * InterLayer.IntLayer.Measurements. GetModel loads the requested language, copies the first
 * matching measurement's Id, Name, caption and description into a new model, and returns null if
 * no measurement has that Id.
 */
using InterLayer.DdrLoader.Interfaces;
using InterLayer.DdrLoader.Repositories.Translation.Base;

namespace InterLayer.DdrLoader.Repositories.Translation
{
    public class BaseObjectMeasurementsInfo :
    // ****************************************************************************
        //           Základní objekty
        // ****************************************************************************
        BaseInterLayerTranslatorRepository,
        IBaseInterLayerTranslatorRepository<Ion.Sdk.Ddr.Models.LanguageTranslationModels.ObjectMeasurementsInfo>
    {
        public Ion.Sdk.Ddr.Models.LanguageTranslationModels.ObjectMeasurementsInfo GetModel(int langId, int id)
        {
            LoadLanguage(langId);

            foreach (var measurement in InterLayer.IntLayer.Measurements)
            {
                // The first measurement with a matching Id wins; duplicates further on are
                // ignored.
                if (measurement.Id == id)
                {
                    var model = new Ion.Sdk.Ddr.Models.LanguageTranslationModels.ObjectMeasurementsInfo();

                    model.Id =       measurement.Id;
                    model.Name =     measurement.Name;
                    // CaptionBase is used when the loaded language gives no caption.
                    model.Caption =  measurement.GetCaption(LoadedLanguage.Language, true) ?? measurement.CaptionBase;
                    model.Description = measurement.GetDescription(LoadedLanguage.Language, true);
                    // Records the caller's langId on the model.
                    model.LangId = langId;

                    return model;
                }
            }

            return null;
        }
    }
}
