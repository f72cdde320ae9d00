using System;
using System.Threading;
using IxvoTro.BaseStructures;
using IxvoTro.StructureTranslator.Models.Enums;
using IxvoTro.StructureTranslator.SdkAggregator;
using Manager.Main.Communication;
using ResourceDealer.Properties;

namespace CommonControls.Wizards
{
    /// <summary>
    /// The data of the instrument connected on the port the settings name, read as the download
    /// reads it: the instrument must answer and report that it is ready.
    /// </summary>
    public class InstrumentData
    {
        /// <summary>
        /// The connection failed or the instrument gave no answer.
        /// </summary>
        public class DataTransferException : Exception
        {
            public DataTransferException(string message) : base(message) { }
        }

        /// <summary>
        /// The instrument answered but is not ready or not supported.
        /// </summary>
        public class InstrumentException : Exception
        {
            public InstrumentException(string message) : base(message) { }
        }

        public StructureInstrument Data { get; private set; }

        private InstrumentData(StructureInstrument data)
        {
            Data = data;
        }

        /// <summary>
        /// Connects, waits for the instrument to report ready and reads its data. Cancelling the
        /// source stops the connection attempt.
        /// </summary>
        public static InstrumentData Get(CancellationTokenSource canceller)
        {
            IConnectionHelper connectionHelper = CommunicationHelper.GetConnectionHelper(null);
            var connection = connectionHelper.LoadConnection();
            var connected = connectionHelper.TryConnect(connection: connection, cancellationToken: canceller.Token);
            if (!connected.IsSuccess || connected.Value == InstrumentState.NoAnswer)
            {
                throw new DataTransferException(Messages.NotAbleToConnect);
            }
            if (connected.Value == InstrumentState.Unsupported)
            {
                throw new InstrumentException(Messages.NotSupportedInstrument);
            }

            using (var aggregator = new SdkInstrumentAggregatorFactory(connection, true))
            {
                var instrument = aggregator.GetConnectedInstrument();
                if (instrument.IsFailed || instrument.Value == null)
                {
                    throw new DataTransferException(Messages.NotAbleToConnect);
                }
                return new InstrumentData(instrument.Value);
            }
        }
    }
}
