/*
 * Publishes the internal layer's languages as SDK LanguageInfo models, limited in every method to
 * languages with a non-negative Id that are marked IsTranslatable. The filter is a LINQ Where over
 * IntLayer.Languages, evaluated lazily inside each foreach. Matches are mapped by ConvertToModel,
 * which copies LanguageCode into Code.
 */
using System.Collections.Generic;
using System.Linq;
using InterLayer.DdrLoader.Interfaces;
using Ion.Sdk.Ddr.Models.CommonModels;
using Language = global::InterLayer.LanguageSupport.Language;

namespace InterLayer.DdrLoader.Repositories.Common
{
    public class LanguageInfo : IBaseInterLaylerRepository<Ion.Sdk.Ddr.Models.CommonModels.LanguageInfo>
    {
        public void LoadList(List<Ion.Sdk.Ddr.Models.CommonModels.LanguageInfo> items)
        {
            foreach (Language language in IntLayer.Languages.Where(x => x.Id >= 0 && x.IsTranslatable))
                items.Add(ConvertToModel(language));
        }

        public Ion.Sdk.Ddr.Models.CommonModels.LanguageInfo GetModel(int id)
        {
            // Because of the filter, asking for a negative id or a non-translatable language
            // returns null even if such a language exists.
            foreach (Language language in IntLayer.Languages.Where(x => x.Id >= 0 && x.IsTranslatable))
                if (language.Id == id)
                    return ConvertToModel(language);
            return null;
        }

        public List<Ion.Sdk.Ddr.Models.CommonModels.LanguageInfo> GetListFromIds(List<int> ids)
        {
            var LanguageInfo = new List<Ion.Sdk.Ddr.Models.CommonModels.LanguageInfo>();
            foreach (Language language in IntLayer.Languages.Where(x => x.Id >= 0 && x.IsTranslatable))
            {
                if (ids.Contains(language.Id))
                    LanguageInfo.Add(ConvertToModel(language));
                // For ids {-1, 5}, the -1 can never pass the filter, so at most one model comes
                // back, and only after a full scan.
                if (LanguageInfo.Count == ids.Count) // Have we loaded all of them? Break the loop and return what we have
                    return LanguageInfo;
            }
            return LanguageInfo;
        }

        private Ion.Sdk.Ddr.Models.CommonModels.LanguageInfo ConvertToModel(Language language)
        {

            var languageINTL = new Ion.Sdk.Ddr.Models.CommonModels.LanguageInfo
            {

                Id = language.Id,

                Name = language.Name,

                Code = language.LanguageCode,

                IsObsolete = language.IsObsolete

            };

            return languageINTL;
        }
    }
}
