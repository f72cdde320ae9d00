/*
 * Tracks which language IntLayer currently has loaded and loads another only when the requested id
 * differs.
 */
namespace InterLayer.DdrLoader.Repositories.Translation.Base
{
    using System.Linq;
    using LanguageSupport;

    /// <summary>
    /// Static state shared by every translator repository; LangId -1 means no language has been
    /// loaded through here yet.
    /// </summary>
    public static class LoadedLanguage
    {
        public static int LangId { get; set; } = -1;
        public static Language Language { get; set; }
    }

    public class BaseInterLayerTranslatorRepository
    {
        internal void LoadLanguage(int langId)
        {
            if (langId == LoadedLanguage.LangId)
            {
                return;
            }

            // Only translatable languages with non-negative ids qualify. An id with no match
            // leaves LangId and the loaded language unchanged.
            foreach (Language language in InterLayer.IntLayer.Languages.Where(x => x.Id >= 0 && x.IsTranslatable))
            {
                if (language.Id == langId)
                {
                    InterLayer.IntLayer.LoadAndLockLanguage(language);

                    LoadedLanguage.LangId = langId;
                    LoadedLanguage.Language = language;

                    return; ;
                }
            }
        }
    }
}
