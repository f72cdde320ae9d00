/*
 * Lists the outcomes of talking to an instrument, including firmware and age mismatches.
 */
namespace Manager.AppUtility
{
    public enum CommunicationState
    {
        Success,
        Fail,
        FwIncompatible,
        OldInstrument, 
    }
}
