/*
 * Contracts for a named row with a displayed value, a category and a caption per language; the
 * generic form adds a typed, settable Value.
 */
using Manager.Database.GUIDataHelper;
using InterLayer.LanguageSupport;

namespace Manager.Database.DataSets
{
    public interface IRowObject
    {
        string Name { get; }
        string ValuePresentation { get; }
        DataHelper.CategoryIndex CategoryIndex { get; }
        string GetCaption(Language language); 
    }

    public interface IRowObject<T> : IRowObject
    {
        T Value { get; set; }
    }
}
