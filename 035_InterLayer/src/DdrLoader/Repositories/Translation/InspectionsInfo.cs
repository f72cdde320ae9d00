/*
 * Returns the translation model of one inspection, found by id in InterLayer.IntLayer.Inspections.
 * The requested language is loaded. The first inspection with a matching Id is then copied, with
 * its caption and description for that language, into a new model; no match yields null.
 */
using InterLayer.DdrLoader.Interfaces;
using InterLayer.DdrLoader.Repositories.Translation.Base;

namespace InterLayer.DdrLoader.Repositories.Translation
{
    public class InspectionsInfo :
    // ****************************************************************************
        //           Kontroly
        // ****************************************************************************
        BaseInterLayerTranslatorRepository,
        IBaseInterLayerTranslatorRepository<Ion.Sdk.Ddr.Models.LanguageTranslationModels.InspectionsInfo>
    {
        public Ion.Sdk.Ddr.Models.LanguageTranslationModels.InspectionsInfo GetModel(int langId, int id)
        {
            LoadLanguage(langId);

            foreach (var inspectionInfo in InterLayer.IntLayer.Inspections)
            {
                // Stops at the first inspection whose Id matches; duplicates later in the list are
                // never returned.
                if (inspectionInfo.Id == id)
                {
                    var model = new Ion.Sdk.Ddr.Models.LanguageTranslationModels.InspectionsInfo();

                    model.Id =       inspectionInfo.Id;
                    model.Name =     inspectionInfo.Name;
                    // Uses CaptionBase when the caption call gives null.
                    model.Caption =  inspectionInfo.GetCaption(LoadedLanguage.Language, true) ?? inspectionInfo.CaptionBase;
                    model.Description = inspectionInfo.GetDescription(LoadedLanguage.Language, true);
                    // LangId is the language requested by the caller.
                    model.LangId = langId;

                    return model;
                }
            }

            return null;
        }
    }
}
