namespace IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.Ipp.IppInterfaces
{
    /// <summary>
    /// Only this types are supported for IPP and also for file transfere.
    /// </summary>
    public enum IppTransferEncoding
    {
        /// <summary>
        /// Values start at 1, so the default value 0 is not a valid encoding.
        /// </summary>
        Ascii = 1,
        Base64 = 2,
        Hex = 3,
        HexEncoding = Hex,
    }
}
