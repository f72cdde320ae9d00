/*
 * Builds the translation model of one structure object, searched by id in
 * InterLayer.IntLayer.StructureObjects. After loading the language, the first object with a
 * matching Id is copied, with its caption and description for that language, into a new model;
 * otherwise null is returned.
 */
using InterLayer.DdrLoader.Interfaces;
using InterLayer.DdrLoader.Repositories.Translation.Base;

namespace InterLayer.DdrLoader.Repositories.Translation
{
    public class BaseObjectStructureObjectsInfo :
    // ****************************************************************************
        //           Základní objekty
        // ****************************************************************************
        BaseInterLayerTranslatorRepository,
        IBaseInterLayerTranslatorRepository<Ion.Sdk.Ddr.Models.LanguageTranslationModels.ObjectStructureObjectsInfo>
    {
        public Ion.Sdk.Ddr.Models.LanguageTranslationModels.ObjectStructureObjectsInfo GetModel(int langId, int id)
        {
            LoadLanguage(langId);

            foreach (var structObject in InterLayer.IntLayer.StructureObjects)
            {
                // Returns on the first object whose Id matches, so later entries with the same Id
                // are not seen.
                if (structObject.Id == id)
                {
                    var model = new Ion.Sdk.Ddr.Models.LanguageTranslationModels.ObjectStructureObjectsInfo();

                    model.Id =       structObject.Id;
                    model.Name =     structObject.Name;
                    // Falls back to CaptionBase when no caption exists for the loaded language.
                    model.Caption =  structObject.GetCaption(LoadedLanguage.Language, true) ?? structObject.CaptionBase;
                    model.Description = structObject.GetDescription(LoadedLanguage.Language, true);
                    // LangId mirrors the requested language, not the object.
                    model.LangId = langId;

                    return model;
                }
            }

            return null;
        }
    }
}
