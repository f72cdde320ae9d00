/*
 * Abstracts an instrument channel. Callers can set its connection properties, open, close or
 * dispose it, ask for its protocol, and get the underlying InstrumentChannel.
 */
using Ion.Sdk.Ici;
using IxvoTro.StructureTranslator.Models.Connection;

namespace IxvoTro.StructureTranslator.SdkAggregator.Interfaces
{
    internal interface IAggregatorChannel
    {
        void SetConnectionProperties(IConnectionProperties connectionProperties);

        void CloseChannel();

        void OpenChannel();

        bool IsChannelNull();

        void DisposeChannel();

        ProtocolType GetCommunicationProtocol();

        InstrumentChannel GetActiveChannel();
    }
}
