/*
 * Manages one Ethernet instrument channel: it creates the channel on demand from a host name and
 * port plus timeout and retry settings, opens its IPP connection, and closes it on request.
 * GetCommunicationProtocol and GetActiveChannel both go through OpenChannel, which calls Init only
 * while the shared channel field is null, under a lock with a second null check.
 * SetConnectionProperties closes the current channel first, so the next open rebuilds it with the
 * new settings. Creation errors are logged, not thrown.
 */
using System;
using System.Diagnostics;
using Ion.Sdk.Ici;
using Ion.Sdk.Ici.Communication.Ipp;
using IxvoTro.StructureTranslator.SdkAggregator.AsyncHelpers;
using IxvoTro.StructureTranslator.SdkAggregator.Helpers;
using IxvoTro.StructureTranslator.SdkAggregator.Interfaces;
using IxvoTro.StructureTranslator.SdkAggregator.PhyCommunications.Base;
using IxvoTro.StructureTranslator.Models.Connection.Ethernet;
using IxvoTro.StructureTranslator.Models.Connection;

namespace IxvoTro.StructureTranslator.SdkAggregator.PhyCommunications
{

    internal class EthernetChannelAggregator : BaseChannelAggregator, IAggregatorChannel
    {
        #region Private Members
        /// <summary>
        /// Host name and port read by Init; fixed for the lifetime of the object.
        /// </summary>
        protected readonly EthernetPhyConnection _ethProperties;
        protected IConnectionProperties _connectionProperties;
        /// <summary>
        /// Guards creation and closing of the channel; a separate lock guards replacing the
        /// connection properties.
        /// </summary>
        private readonly object _channelLocker = new object();
        private readonly object _connPropsLocker = new object();
        
        #endregion

        #region Construction
        
        internal EthernetChannelAggregator(EthernetPhyConnection serialPortProperties, IConnectionProperties connectionProperties, bool loadInterLayer = true) : base(loadInterLayer)
        {
            _ethProperties = serialPortProperties;
            _connectionProperties = connectionProperties;        
        }
        #endregion
        
        #region Private Methods


        private void Init()
        {
            try
            {
                Logger?.Information("Trying to open chanell with:: " + _ethProperties.SettingsStr() + " => "+ _connectionProperties.ConnPropToString());
                var timeStopWatch = new Stopwatch();
                timeStopWatch.Start();
                // Timeouts and retry count come from the current connection properties, so a
                // change takes effect only once the channel is created again.
                _channel = InstrumentCommunicator.CreateEthernetCommunicationChannelAsync(_ethProperties.HostName, _ethProperties.Port, _connectionProperties.SentTimeOut, _connectionProperties.ReceiveTimeOut, _connectionProperties.CommRetry).WaitAndUnwrapException();
                timeStopWatch.Stop();
                var s = timeStopWatch.Elapsed.ToString();
                Logger?.Information("Channel created in: " + s);
            }
            catch (Exception e)
            {
                // The failure is only logged; the channel field stays null, which callers see
                // through IsChannelNull or the exception in GetCommunicationProtocol.
                Logger?.Error(e, "Error Creating communication channel!");
            }
        }
        #endregion

        #region IAggregatorChannelImplementation

        public void SetConnectionProperties(IConnectionProperties connectionProperties)
        {
            // Closing first drops the old channel, so the next OpenChannel call runs Init again
            // with the new properties.
            CloseChannel();
            lock (_connPropsLocker)
            {
                _connectionProperties = connectionProperties;
                Logger?.Information("Setting new connection properties:" + _connectionProperties.ConnPropToString());
            }
        }

        public void CloseChannel()
        {
            Logger?.Information("SerialChannelAggregator=> CloseChannel was called!");
            // Returns early when nothing is open; the check is repeated inside the lock because
            // another thread may clear the field in between.
            if (_channel == null)
            {
                return;
            }
            lock (_channelLocker)
            {
                if (_channel == null)
                {
                    return;
                }
                Logger?.Information("Closing channel in CloseChannel!!");                    
                _channel.Close();
                _channel = null;
            }
        }

        public void OpenChannel()
        {
            if (_channel != null)
            {
                // An existing channel is reopened in place rather than recreated; the cast throws
                // if the channel is not an IppInstrumentChannel.
                var eChann = (IppInstrumentChannel)_channel;
                if (eChann.GetIppConnection().IsOpen)
                {
                    return;
                }
                
                Logger?.Information("SerialChannelAggregator=> OpenChannel was called; Channel was closed. Opening channel!");
                eChann.GetIppConnection().Open();
                return;
            }
            lock (_channelLocker)
            {
                if (_channel != null)
                {
                    return;
                }
                Logger?.Information("Calling Init in OpenChannel!!");
                Init();
                // Init leaves the field null after a failed creation, so this returns without
                // opening anything.
                var serChann = (IppInstrumentChannel) _channel;
                if (serChann == null)
                {
                    return;
                }
                if (!serChann.GetIppConnection().IsOpen)
                {
                    serChann.GetIppConnection().Open();
                }
            }
        }

        public bool IsChannelNull()
        {
            if (_channel == null)
            {
                return true;
            }
            return false;
        }

        public void DisposeChannel()
        {
            Dispose();
        }

        public ProtocolType GetCommunicationProtocol()
        {
            // Opening first creates and connects the channel on demand; a null afterwards means
            // creation failed.
            OpenChannel();
            var channel = _channel;
            if (channel == null)
            {
                throw new InvalidOperationException("Communication channel could not be created.");
            }
            return channel.CommunicationProtocol;
        }

        public InstrumentChannel GetActiveChannel()
        {
            // Returns null when creation failed, unlike GetCommunicationProtocol, which throws.
            OpenChannel();
            return _channel;
        }

        #endregion
    }
}
