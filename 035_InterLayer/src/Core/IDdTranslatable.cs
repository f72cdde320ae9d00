using InterLayer.LanguageSupport;
using System.Linq;

namespace InterLayer.Core
{
    /// <summary>
    /// Whenever something needs to express its caption from sdk db
    /// </summary>
    public interface IDdTranslatable
    {
        string Caption { get; }
        /// <summary>
        /// With nullableWhenMissing set, a missing translation can give null instead of a fallback
        /// caption.
        /// </summary>
        string GetCaption(Language language, bool nullableWhenMissing = false);
    }
}
