/*
 * Two regions, Eu and Uk, numbered 0 and 1 by default.
 */
namespace IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.RawData
{
    public enum EuroLinkRawDataRegion
    {
        Eu,
        Uk
    }
}
