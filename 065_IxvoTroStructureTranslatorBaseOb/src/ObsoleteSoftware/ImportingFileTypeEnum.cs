namespace IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.ObsoleteSoftware
{
    public enum ImportingFileTypeEnum
    {
        /// <summary>
        /// Each value names one kind of imported file from an older program.
        /// </summary>
        EuroLinkEul,
        PatLinkPro,
        aPat,

        // The names the callers use for the same kinds.
        EuroLink = EuroLinkEul,
        EuLiEul = EuroLinkEul,
        PatLink = PatLinkPro,
        PtLiPro = PatLinkPro,
        AndroidProject = aPat
    }
}
