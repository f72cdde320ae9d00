/*
 * Lists every action a factory can report a state for; the members carry no explicit values, so
 * they are numbered from zero in declaration order.
 */
namespace IxvoTro.StructureTranslator.Models.Enums
{
    /// <summary>
    /// The actions whose state the factories report through ActionStateHandler.
    /// </summary>
    public enum FactoryEnumActions
    {
        /// <summary>
        /// As the zero member, Other is what an unassigned FactoryEnumActions holds.
        /// </summary>
        Other,
        DownloadProject,
        UploadProject,
        DeleteProject,
        DownloadAutoSequence,
        UploadAutoSequence,
        DeleteAutoSequence,
        DeltaAutoTestsDownload,
        DeltaAutoTestsUpload,
        DownloadCustomList,
        UploadCustomList,
        DownloadPvModules,
        UploadPvModules,
        DownloadVintageRaw,
        UploadFile,
        GetLegacyInstrumentOverviewFromFile,
        ImportFromExcelAsIciProject,
        LoadAPAT,
        LoadEuro,
        LoadJsonData,
        LoadPatLink,
        VisualizeProject
    }
}
