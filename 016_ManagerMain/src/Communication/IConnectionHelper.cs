/*
 * Contract for the physical connection to an instrument: load and validate the stored connection,
 * test whether the instrument is online and attempt a connection. The online checks and connection
 * attempts report an InstrumentState inside a Result and take an optional cancellation token.
 */
using Ion.Tools.Results;
using IxvoTro.StructureTranslator.Models.Connection;
using IxvoTro.StructureTranslator.Models.Enums;
using System.Threading;

namespace Manager.Main.Communication
{
    public interface IConnectionHelper
    {
        Result<InstrumentState> IsInstrumentOnline(IPhyConnection connection, CancellationToken cancellationToken = default(CancellationToken));
        Result<InstrumentState> IsInstrumentOnline(CancellationToken cancellationToken = default(CancellationToken));

        IPhyConnection LoadConnection();

        bool IsValid(IPhyConnection connection);

        Result<InstrumentState> TryConnect(bool save = false, CancellationToken cancellationToken = default(CancellationToken));

        Result<InstrumentState> TryConnect(IPhyConnection connection, CancellationToken cancellationToken = default(CancellationToken));
    }
}
