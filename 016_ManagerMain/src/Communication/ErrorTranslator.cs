/*
 * Maps each aggregator action to the localized caption shown while it runs; actions that do the
 * same kind of work share one caption.
 */
using IxvoTro.StructureTranslator.Models.Enums;
using ResourceDealer.Properties;

namespace Manager.Main.Communication
{
    /// <summary>
    /// The progress caption for an aggregator action; an action without its own caption reads as
    /// its name.
    /// </summary>
    public static class ErrorTranslator
    {
        public static string Translate(FactoryEnumActions action)
        {
            // Full and delta autotest transfers read alike, as do project and autotest deletion;
            // for example DeltaAutoTestsUpload falls through to the UploadAutotest text.
            switch (action)
            {
                case FactoryEnumActions.DownloadProject:
                    return Resources.DownloadingProject;
                case FactoryEnumActions.UploadProject:
                    return Resources.UploadingProject;
                case FactoryEnumActions.DownloadAutoSequence:
                case FactoryEnumActions.DeltaAutoTestsDownload:
                    return Resources.DownloadingAutotest;
                case FactoryEnumActions.UploadAutoSequence:
                case FactoryEnumActions.DeltaAutoTestsUpload:
                    return Resources.UploadAutotest;
                case FactoryEnumActions.DeleteProject:
                case FactoryEnumActions.DeleteAutoSequence:
                    return Resources.Deleting;
                case FactoryEnumActions.DownloadCustomList:
                    return Resources.DownloadingCustomList;
                case FactoryEnumActions.UploadCustomList:
                    return Resources.UploadingCustomList;
                case FactoryEnumActions.UploadFile:
                    return Resources.Uploading;
                default:
                    // Any action not listed gets its enum member name, so an unlisted action still
                    // has a caption, though not a translated one.
                    return action.ToString();
            }
        }
    }
}
