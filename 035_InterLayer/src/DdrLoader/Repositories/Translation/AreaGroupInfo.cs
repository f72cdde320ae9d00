/*
 * Returns the area group with the given id from InterLayer.IntLayer.AreaGroups as an SDK
 * translation model, with its caption and description in the requested language. The caption falls
 * back to CaptionBase when no translated caption is found. If no group has that id, the result is
 * null.
 */
using InterLayer.DdrLoader.Interfaces;
using InterLayer.DdrLoader.Repositories.Translation.Base;
using Ion.Sdk.Ddr.Models.LanguageTranslationModels;

namespace InterLayer.DdrLoader.Repositories.Translation
{
    public class AreaGroupInfo : BaseInterLayerTranslatorRepository, IBaseInterLayerTranslatorRepository<Ion.Sdk.Ddr.Models.LanguageTranslationModels.AreaGroupInfo>
    {
        public Ion.Sdk.Ddr.Models.LanguageTranslationModels.AreaGroupInfo GetModel(int langId, int id)
        {
            // Must run before the loop, because the caption and description lookups read
            // LoadedLanguage.Language.
            LoadLanguage(langId);
            foreach (global::InterLayer.AreaGroups.AreaGroup g in InterLayer.IntLayer.AreaGroups)
            {
                if (g.Id == id)
                {
                    return new Ion.Sdk.Ddr.Models.LanguageTranslationModels.AreaGroupInfo
                    {
                        Id = g.Id,
                        Name = g.Name,
                        Caption = g.GetCaption(LoadedLanguage.Language, true) ?? g.CaptionBase,
                        Description = g.GetDescription(LoadedLanguage.Language, true),
                        LangId = langId
                    };
                }
            }

            return null;
        }
    }
}
