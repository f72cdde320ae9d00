/*
 * Kinds of extracted entries, chosen from the file extension.
 */
namespace Ml2Rep
{
    public enum FileType
    {
        Image,
        Pdf,
        Xml,
        Unknown
    }
}
