namespace IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.ObsoleteSoftware
{
    public enum ImportingFileTypeEnum
    {
        /// <summary>
        /// Each value names one kind of imported file from an older program.
        /// </summary>
        EuroLinkEul,
        PatLinkPro,
        aPat
    }
}
