/*
 * Gives the translation model of one value of a structure parameter, in the requested language.
 * GetModel loads the language, then finds in InterLayer.IntLayer.StructureParameters the parameter
 * with Id equal to baseId whose value data type is translatable. It then picks from that
 * parameter's Values the one with Id equal to id. The first match is returned, and null is
 * returned when parent or value is missing.
 */
using InterLayer.DdrLoader.Interfaces;
using InterLayer.DdrLoader.Repositories.Translation.Base;

namespace InterLayer.DdrLoader.Repositories.Translation
{
    public class AttributeValueParametersInfo :
    // ****************************************************************************
        //           Atributy
        // ****************************************************************************
        BaseInterLayerTranslatorRepository,
        IBaseInterLayerTranslatorBaseIdRepository<Ion.Sdk.Ddr.Models.LanguageTranslationModels.AttributeValueParametersInfo>
    {
        public Ion.Sdk.Ddr.Models.LanguageTranslationModels.AttributeValueParametersInfo GetModel(int langId, int? baseId, int id)
        {
            LoadLanguage(langId);

            foreach (var structParameter in InterLayer.IntLayer.StructureParameters)
            {
                // Because baseId is nullable, passing null matches no parameter. A
                // non-translatable data type excludes the parameter entirely.
                if (structParameter.Id == baseId && structParameter.ValueDataType.BoolProperties.IsLanguageTranslatable)
                {
                    foreach (var value in structParameter.Values)
                    {
                        if (value.Id == id)
                        {
                            var model = new Ion.Sdk.Ddr.Models.LanguageTranslationModels.AttributeValueParametersInfo();

                            model.Id =       value.Id;
                            model.Name =     value.Name;
                            // Uses CaptionBase when no caption is found for the loaded language.
                            model.Caption =  value.GetCaption(LoadedLanguage.Language, true) ?? value.CaptionBase;
                            model.Description = value.GetDescription(LoadedLanguage.Language, true);
                            // The model keeps the caller's langId. With baseId 5 and id 8, it
                            // carries Id 8 and BaseId 5.
                            model.LangId = langId;

                            // --------------------------
                            model.BaseId = structParameter.Id;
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
