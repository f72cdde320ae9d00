/*
 * Gives the translation model of a database region, either a top-level entry of
 * InterLayer.IntLayer.DbRegions or a child region under one of them. baseId picks the branch: null
 * or -1 means a top-level lookup by id, while any other value names the parent region whose
 * ChildRegions are searched. In both branches the caption falls back to CaptionBase and LangId
 * echoes the requested language. The first match is returned, and null otherwise.
 */
using InterLayer.DdrLoader.Interfaces;
using InterLayer.DdrLoader.Repositories.Translation.Base;

namespace InterLayer.DdrLoader.Repositories.Translation
{
    public class DataBaseRegionsInfo :
    // ****************************************************************************
        //           Regiony (tabulky)
        // ****************************************************************************
        BaseInterLayerTranslatorRepository,
        IBaseInterLayerTranslatorBaseIdRepository<Ion.Sdk.Ddr.Models.LanguageTranslationModels.DataRegionsInfo>
    {
        public Ion.Sdk.Ddr.Models.LanguageTranslationModels.DataRegionsInfo GetModel(int langId, int? baseId, int id)
        {
            // Loaded before either branch, since both read LoadedLanguage.Language for caption and
            // description.
            LoadLanguage(langId);

            // Hlavní region
            if (baseId == null || baseId == -1)
            {
                // Top-level branch: ChildRegions are not searched here, so a subregion id given
                // without a baseId is not found.
                foreach (var reg in InterLayer.IntLayer.DbRegions)
                {
                    if (id == reg.Id)
                    {
                        var model = new Ion.Sdk.Ddr.Models.LanguageTranslationModels.DataRegionsInfo();

                        model.Id = reg.Id;
                        model.Name = reg.Name;
                        model.Caption = reg.GetCaption(LoadedLanguage.Language, true) ?? reg.CaptionBase;
                        model.Description = reg.GetDescription(LoadedLanguage.Language, true);
                        // BaseId is set to -1 for every top-level region, whether the caller
                        // passed null or -1.
                        model.LangId = langId;

                        // --------------------------
                        model.BaseId = -1;
                        // --------------------------

                        return model;
                    }
                }
            }
            else // Subregion
            {
                foreach (var reg in InterLayer.IntLayer.DbRegions)
                {
                    // Only the parent named by baseId is opened. A top-level region id passed
                    // together with a baseId is therefore not found. For baseId 4 and id 9, the
                    // region with Id 4 is located first, then its child with Id 9.
                    if (reg.Id == baseId)
                    {
                        foreach (var childReg in reg.ChildRegions)
                        {
                            if (childReg.Id == id)
                            {
                                var model = new Ion.Sdk.Ddr.Models.LanguageTranslationModels.DataRegionsInfo();

                                model.Id = childReg.Id;
                                model.Name = childReg.Name;
                                // As in the top region branch, falls back to
                                // CaptionBase when the language has no caption.
                                model.Caption = childReg.GetCaption(LoadedLanguage.Language, true) ?? childReg.CaptionBase;
                                model.Description = childReg.GetDescription(LoadedLanguage.Language, true);
                                // BaseId below holds the parent's Id, so the model records which
                                // region the subregion was reached through.
                                model.LangId = langId;

                                // --------------------------
                                model.BaseId = reg.Id;
                                // --------------------------

                                return model;
                            }
                        }
                    }
                }
            }

            // Reached when no region matches, or when baseId names no region, or when the parent
            // has no child with this id.
            return null;
        }
    }
}
