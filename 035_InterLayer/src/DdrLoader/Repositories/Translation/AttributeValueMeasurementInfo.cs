/*
 * Builds translated SDK models for single values of measurement result limits and measurement
 * parameters. Each repository loads the requested language and walks the InterLayer list for an
 * owner whose Id equals baseId and whose value data type is marked language-translatable. It then
 * searches that owner's Values for the id. The first match is returned, with its caption in the
 * loaded language or, failing that, its CaptionBase. Nothing found gives null.
 */
using InterLayer.Common.CommonSimpleNodes;
using InterLayer.DdrLoader.Interfaces;
using InterLayer.DdrLoader.Repositories.Translation.Base;
using Ion.Sdk.Ddr.Models.LanguageTranslationModels;
using InterLayer.Measurements.DataSets.Limits;
using InterLayer.Measurements.DataSets.Parameter;


namespace InterLayer.DdrLoader.Repositories.Translation
{
    /// <summary>
    /// Reached through the TranslatorRepositoriesBaseIdByType entry for
    /// MeasurementResultLimitValueInfo.
    /// </summary>
    public class AttributeValueMeasurementLimitInfo : BaseInterLayerTranslatorRepository, IBaseInterLayerTranslatorBaseIdRepository<Ion.Sdk.Ddr.Models.LanguageTranslationModels.AttributeValueMeasurementLimitInfo>
    {
        public Ion.Sdk.Ddr.Models.LanguageTranslationModels.AttributeValueMeasurementLimitInfo GetModel(int langId, int? baseId, int id)
        {
            // Loads the language before the search, because the caption and description calls
            // below read LoadedLanguage.Language.
            LoadLanguage(langId);
            foreach (MeasurementResultLimit limit in InterLayer.IntLayer.MeasurementResultLimits)
            {
                // An owner whose value type is not marked translatable is skipped, even when its
                // Id matches baseId, so the lookup ends in null for such an owner.
                if (limit.Id == baseId && limit.ValueDataType.BoolProperties.IsLanguageTranslatable)
                {
                    foreach (SimpleNode value in limit.Values)
                    {
                        if (value.Id == id)
                        {
                            // BaseId is copied from the matching limit, so the returned model
                            // records which owner the value came from, together with the value's
                            // own Id.
                            return new Ion.Sdk.Ddr.Models.LanguageTranslationModels.AttributeValueMeasurementLimitInfo
                            {
                                Id = value.Id,
                                Name = value.Name,
                                Caption = value.GetCaption(LoadedLanguage.Language, true) ?? value.CaptionBase,
                                Description = value.GetDescription(LoadedLanguage.Language, true),
                                LangId = langId,
                                BaseId = limit.Id
                            };
                        }
                    }
                }
            }
            return null;
        }
    }

    /// <summary>
    /// Reached through the TranslatorRepositoriesBaseIdByType entry for
    /// MeasurementParameterValueInfo, and searches in the same way as the limit repository above.
    /// </summary>
    public class AttributeValueMeasurementParameterInfo : BaseInterLayerTranslatorRepository, IBaseInterLayerTranslatorBaseIdRepository<Ion.Sdk.Ddr.Models.LanguageTranslationModels.AttributeValueMeasurementParameterInfo>
    {
        public Ion.Sdk.Ddr.Models.LanguageTranslationModels.AttributeValueMeasurementParameterInfo GetModel(int langId, int? baseId, int id)
        {
            LoadLanguage(langId);
            foreach (MeasurementParameter parameter in InterLayer.IntLayer.MeasurementParameters)
            {
                if (parameter.Id == baseId && parameter.ValueDataType.BoolProperties.IsLanguageTranslatable)
                {
                    foreach (SimpleNode value in parameter.Values)
                    {
                        if (value.Id == id)
                        {
                            return new Ion.Sdk.Ddr.Models.LanguageTranslationModels.AttributeValueMeasurementParameterInfo
                            {
                                Id = value.Id,
                                Name = value.Name,
                                Caption = value.GetCaption(LoadedLanguage.Language, true) ?? value.CaptionBase,
                                Description = value.GetDescription(LoadedLanguage.Language, true),
                                LangId = langId,
                                BaseId = parameter.Id
                            };
                        }
                    }
                }
            }
            return null;
        }
    }
}
