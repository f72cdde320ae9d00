/*
 * Supplies two preset connection settings, each a new ConnectionProperty with three retries. The
 * standard preset uses 7500 for both the receive and send timeouts. The discovery preset uses
 * 2000, so a probe that gets no answer gives up sooner.
 */
using IxvoTro.StructureTranslator.Models.Connection;

namespace IxvoTro.StructureTranslator.SdkAggregator.Factory
{
    public static class ConnectionProperties
    {
        /// <summary>
        ///     Get standard Connection properties
        /// </summary>
        public static IConnectionProperties GetStandardProperties()
        {
            // Each call returns a new object, so a caller can change it without affecting other
            // callers.
            return new ConnectionProperty
            {
                CommRetry = 3,
                ReceiveTimeOut = 7500,
                SentTimeOut = 7500
            };
        }

        /// <summary>
        ///     Get Connection properties for Instruments Discovery
        /// </summary>
        public static IConnectionProperties GetInstrumentDiscoveryProperties()
        {
            return
                new ConnectionProperty
                {
                    CommRetry = 3,
                    ReceiveTimeOut = 2000,
                    SentTimeOut = 2000
                };
        }
    }
}
