/*
 * Returns the translation model of a single value that belongs to an optional parameter, in the
 * requested language. After loading the language, GetModel scans
 * InterLayer.IntLayer.ExtendedParameters for the parameter whose Id equals baseId and whose value
 * data type is language translatable. It then searches that parameter's Values for id. The first
 * hit is copied into a new model; no hit yields null.
 */
using InterLayer.DdrLoader.Interfaces;
using InterLayer.DdrLoader.Repositories.Translation.Base;

namespace InterLayer.DdrLoader.Repositories.Translation
{
    public class AttributeValueOptionalParametersInfo :
    // ****************************************************************************
        //           Atributy
        // ****************************************************************************
        BaseInterLayerTranslatorRepository,
        IBaseInterLayerTranslatorBaseIdRepository<Ion.Sdk.Ddr.Models.LanguageTranslationModels.AttributeValueOptionalParametersInfo>
    {
        public Ion.Sdk.Ddr.Models.LanguageTranslationModels.AttributeValueOptionalParametersInfo GetModel(int langId, int? baseId, int id)
        {
            LoadLanguage(langId);

            foreach (var optionalParameter in InterLayer.IntLayer.ExtendedParameters)
            {
                // A null baseId, or a parameter whose data type is not translatable, never gets
                // past this test, so the method returns null.
                if (optionalParameter.Id == baseId && optionalParameter.ValueDataType.BoolProperties.IsLanguageTranslatable)
                {
                    foreach (var value in optionalParameter.Values)
                    {
                        if (value.Id == id)
                        {
                            var model = new Ion.Sdk.Ddr.Models.LanguageTranslationModels.AttributeValueOptionalParametersInfo();

                            model.Id =       value.Id;
                            model.Name =     value.Name;
                            // Falls back to CaptionBase if the loaded language gives no caption.
                            model.Caption =  value.GetCaption(LoadedLanguage.Language, true) ?? value.CaptionBase;
                            model.Description = value.GetDescription(LoadedLanguage.Language, true);
                            // LangId is the requested langId, not taken from the value. For baseId
                            // 2 and id 11, the model holds Id 11 and BaseId 2.
                            model.LangId = langId;

                            // --------------------------
                            model.BaseId = optionalParameter.Id;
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
