/*
 * Lists the outcomes of IIppPacketCmps calls: 0 and 1 mean success, -100 to -106 are specific
 * failures, and -1000 is the general unknown error.
 */
namespace IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.Ipp
{
    /// <summary>
    /// Used in <see cref="IppInterfaces.IIppPacketCmps"/>
    /// </summary>
    public enum IppPackageComposerStatus : int
    {
        //Ok
        Successful = 0,
        GlobalOk = 1,
        /// <summary>
        /// Ok equals Successful and NoError equals GlobalOk, so a switch cannot list both names of
        /// a pair.
        /// </summary>
        Ok = Successful,
        NoError = GlobalOk,

        //error
        Timeout = -100,
        ConnectionClosed = -101,
        NotAck = -102,
        OperationNotComplete = -103,                                
        ConnectionClosedAfterOpenRetries = -104,
        FileCanNotBeOpenedOrParsed = -105,
        FileMissingOrInaccessible = -106,
        Error_00008 = FileMissingOrInaccessible,

        //General error
        UnknownError = -1000
    }
}
