/*
 * Two flags marking a block, and separately its attributes, as not translatable.
 */
namespace InterLayer.BaseClasses.Interfaces
{
    public interface IBaseBlockLanguageTranslatable
    {
        bool NotTranslatable { get; set; }
        bool AttributesNotTranslatable { get; set; }
    }
}
