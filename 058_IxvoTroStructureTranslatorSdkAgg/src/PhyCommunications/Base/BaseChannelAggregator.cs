using Ion.Sdk.Ici;

namespace IxvoTro.StructureTranslator.SdkAggregator.PhyCommunications.Base
{
    /// <summary>
    /// Base of the channel wrappers: holds the instrument channel, which Dispose closes.
    /// </summary>
    internal abstract class BaseChannelAggregator : BaseNoChannelAggregator
    {
        protected InstrumentChannel _channel;

        protected BaseChannelAggregator(bool loadInterLayer) : base(loadInterLayer)
        {
        }

        public override void Dispose()
        {
            _channel?.Close();
            _channel = null;
        }
    }
}
