/*
 * Names the two directions a data exchange can take, uploading data or downloading it, as two enum
 * values.
 */
using Manager.Database.StructureHelper;
using IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties;
using IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties.BaseStructureObjects;



namespace Manager.ApplicationStructureTranslator
{
    public enum CommunicationType
    {
        UploadData,
        DownloadData
    }
}
