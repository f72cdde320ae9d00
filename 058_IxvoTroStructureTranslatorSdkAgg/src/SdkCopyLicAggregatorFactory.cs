/*
 * Opens a serial channel aggregator when constructed, reads the instrument's raw properties
 * through its active channel by blocking on an async call, and flattens each key-value pair into a
 * string. Failures come back as a failed Result rather than an exception, and Dispose releases the
 * channel once.
 */
using System;
using System.Collections.Generic;
using Ion.Tools.IonLogger;
using Ion.Tools.Results;
using IxvoTro.StructureTranslator.SdkAggregator.Factory;
using IxvoTro.StructureTranslator.Models.Connection.Serial;
using IxvoTro.StructureTranslator.SdkAggregator.Interfaces;
using IxvoTro.StructureTranslator.SdkAggregator.PhyCommunications;
using IxvoTro.StructureTranslator.SdkAggregator.AsyncHelpers;

namespace IxvoTro.StructureTranslator.SdkAggregator
{
    public class SdkCopyLicAggregatorFactory : IDisposable
    {
        private IAggregatorChannel _channel;
        private bool disposedValue;

        public SdkCopyLicAggregatorFactory(SerialPhyConnection serialPortProperties)
        {
            // Passes false as the last argument, where SdkDeltaFactory defaults the same argument
            // to true.
            _channel   = new SerialChannelAggregator(serialPortProperties, ConnectionProperties.GetStandardProperties(), false);
           
        }

        public Result<List<string>> GetInstrumentMwh()
        {
            try
            {
                var instrumentInfo = _channel.GetActiveChannel().GetInstrumentInfo(singleProperties: false).ExecuteAsync().WaitAndUnwrapException();
                var returnList = new List<string>();
                var mwhScheduleIndex = 0;

                foreach (var item in instrumentInfo.GetAllRawProperties())
                {
                    // Key 17 entries get a running counter. Two of them with values a and b yield
                    // "17.1:a" and "17.2:b", while key 5 with value x yields "5.x".
                    if(item.Key == 17)
                    {
                        ++mwhScheduleIndex;
                        returnList.Add($"{item.Key}.{mwhScheduleIndex}:{item.Value}");
                    }
                    else
                    {
                        returnList.Add($"{item.Key}.{item.Value}");
                    }
                }

                return Result.Ok(returnList);
            }
            catch(Exception ex)
            {
                // Any exception, including one raised by the wait, becomes a failed Result tagged
                // with the operation name.
                return Result.Fail(new Error(ex).WithMetadata("operation", "GetInstrumentMwh"));
            }
        }

        protected virtual void Dispose(bool disposing)
        {
            // The flag makes every Dispose call after the first do nothing.
            if (!disposedValue)
            {
                if (disposing)
                {
                    _channel.DisposeChannel();
                }

                disposedValue = true;
            }
        }

        public void Dispose()
        {
            // Call Dispose(true)
            Dispose(true);
            GC.SuppressFinalize(this);
        }


    }
}
