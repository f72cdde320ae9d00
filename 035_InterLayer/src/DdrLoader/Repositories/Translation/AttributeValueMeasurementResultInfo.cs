/*
 * Builds the translation model for one value of a measurement result, in the requested language.
 * GetModel loads the language first. It then walks the shared
 * InterLayer.IntLayer.MeasurementResults for the parent whose Id equals baseId and whose value
 * data type is marked translatable, and in that parent it looks for the value whose Id equals id.
 * The first match is returned; anything else gives null.
 */
using InterLayer.DdrLoader.Interfaces;
using InterLayer.DdrLoader.Repositories.Translation.Base;

namespace InterLayer.DdrLoader.Repositories.Translation
{
    public class AttributeValueMeasurementResultInfo :
    // ****************************************************************************
        //           Atributy
        // ****************************************************************************
        BaseInterLayerTranslatorRepository,
        IBaseInterLayerTranslatorBaseIdRepository<Ion.Sdk.Ddr.Models.LanguageTranslationModels.AttributeValueMeasurementResultInfo>
    {
        public Ion.Sdk.Ddr.Models.LanguageTranslationModels.AttributeValueMeasurementResultInfo GetModel(int langId, int? baseId, int id)
        {
            LoadLanguage(langId);

            foreach (var measResult in InterLayer.IntLayer.MeasurementResults)
            {
                // A null baseId never equals an int Id, so it ends in null. A parent whose type is
                // not translatable is skipped the same way, even if it holds the value.
                if (measResult.Id == baseId && measResult.ValueDataType.BoolProperties.IsLanguageTranslatable)
                {
                    foreach (var value in measResult.Values)
                    {
                        if (value.Id == id)
                        {
                            var model = new Ion.Sdk.Ddr.Models.LanguageTranslationModels.AttributeValueMeasurementResultInfo();

                            model.Id =       value.Id;
                            model.Name =     value.Name;
                            // CaptionBase is used when no caption comes back for the loaded
                            // language.
                            model.Caption =  value.GetCaption(LoadedLanguage.Language, true) ?? value.CaptionBase;
                            model.Description = value.GetDescription(LoadedLanguage.Language, true);
                            // LangId echoes the requested language. For baseId 3 and id 7, the
                            // model carries Id 7 and BaseId 3.
                            model.LangId = langId;

                            // --------------------------
                            model.BaseId = measResult.Id;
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
