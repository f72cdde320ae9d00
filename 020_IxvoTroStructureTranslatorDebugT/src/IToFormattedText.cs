/*
 * Contract for writing an item as prefixed debug-text lines.
 */
namespace IxvoTro.StructureTranslator.DebugTxtExporter
{
    public interface IToFormattedText
    {
        string ToFormattedText(string mType, string prependix = null);
        bool IsGuIdUsed();
    }
}
