/*
 * Holds the default timeout shared by the IIppPacketCmps method parameters.
 */
namespace IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.Ipp.IppInterfaces
{
    public static class AggregatorLevelTimeOutSettings
    {
        public const int AggregatorIppCommandDefaultTimeOut = 6500;
    }
}
