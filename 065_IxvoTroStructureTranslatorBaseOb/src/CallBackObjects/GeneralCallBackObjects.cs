namespace IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.CallBackObjects
{
    /// <summary>
    /// The progress call-backs of downloads, uploads and conversions.
    /// </summary>
    public static class GeneralCallBackObjects
    {
        /// <summary>
        /// A new run of steps starts: the count of steps expected and what they are.
        /// </summary>
        public delegate void CountReset(int numberOfItemsExpected, CallBackDownloadEvents events);

        /// <summary>
        /// One step of the run is done.
        /// </summary>
        public delegate void DownloadStep();

        /// <summary>
        /// The run is at the given percentage.
        /// </summary>
        public delegate void ProgressStep(int proc);
    }
}
