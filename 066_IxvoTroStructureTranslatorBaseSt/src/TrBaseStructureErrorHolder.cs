/*
 * Records one download or upload error: the error value, the structure object it concerns and a
 * free-text memo. Setters are private, so a holder does not change after construction; the short
 * constructor covers errors with no object, leaving the object null and the memo empty.
 */
using IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties.BaseStructureObjects;
using IxvoTro.TraceAndConsoleHelper;


namespace IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties
{
    public class TrBaseStructureErrorHolder
    {
        #region Members
        public GeneralDownloadUploadErrors Error { get; private set; }
        public TrStructureObject StructureObject { get; private set; }
        public string Memo { get; private set; }
        #endregion

        #region Constructor
        public TrBaseStructureErrorHolder(GeneralDownloadUploadErrors error, TrStructureObject stObject, string memo)
        {
            this.Error = error;
            this.StructureObject = stObject;
            this.Memo = memo;
        }

        public TrBaseStructureErrorHolder(GeneralDownloadUploadErrors error)
        {
            this.Error = error;
            this.StructureObject = null;
            this.Memo = string.Empty;
        }
        #endregion
    }
}
