namespace IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.CallBackObjects
{
    /// <summary>
    /// What a download, upload or conversion is doing when it resets its progress count.
    /// </summary>
    public enum CallBackDownloadEvents
    {
        General,
        FromReading,
        Measurements,
        MeasurementNames,
        DownloadingMeasuerment,
        DownloadingName,
        Converting,
        ClearingMemory,
        Erase,
        UploadSchema,
        UploadingSchema,
        DownloadXmlItems,
        UploadXmlItems,
        ImportedObjects,
        FinishingOperation,
        TIME,
        PACKETDONE
    }
}
