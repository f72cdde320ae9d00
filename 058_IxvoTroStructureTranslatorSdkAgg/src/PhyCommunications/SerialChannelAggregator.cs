/*
 * Manages one serial or Bluetooth instrument channel: it creates the channel on demand from a port
 * name, speed and Bluetooth flag plus timeout and retry settings, opens its IPP connection, and
 * closes it on request. GetCommunicationProtocol and GetActiveChannel both call OpenChannel, which
 * runs Init only while the shared channel field is null, inside a lock with a second null check.
 * SetConnectionProperties closes the channel before storing new settings, so they apply on the
 * next open. Creation errors are logged rather than thrown.
 */
using System;
using System.Diagnostics;
using Ion.Sdk.Ici;
using Ion.Sdk.Ici.Communication;
using Ion.Sdk.Ici.Communication.Ipp;
using Ion.Sdk.Ici.Communication.Standard;
using IxvoTro.StructureTranslator.SdkAggregator.AsyncHelpers;
using IxvoTro.StructureTranslator.SdkAggregator.Helpers;
using IxvoTro.StructureTranslator.SdkAggregator.Interfaces;
using IxvoTro.StructureTranslator.SdkAggregator.PhyCommunications.Base;
using IxvoTro.StructureTranslator.Models.Connection.Serial;
using IxvoTro.StructureTranslator.Models.Connection;

namespace IxvoTro.StructureTranslator.SdkAggregator.PhyCommunications
{
    
    internal class SerialChannelAggregator : BaseChannelAggregator, IAggregatorChannel
    {
        
        #region Private Members


        /// <summary>
        /// Port name, speed and Bluetooth flag read by Init; never replaced after construction.
        /// </summary>
        protected readonly SerialPhyConnection _portProperties;
        protected IConnectionProperties _connectionProperties;
        /// <summary>
        /// Serialises creating and closing the channel; the connection-properties lock is separate
        /// and held only while the properties are swapped.
        /// </summary>
        private readonly object _channelLocker = new object();
        private readonly object _connPropsLocker = new object();
        #endregion

        #region Construction

        internal SerialChannelAggregator(SerialPhyConnection serialPortProperties, IConnectionProperties connectionProperties, bool loadInterLayer  = true) : base(loadInterLayer)
        {
            _portProperties = serialPortProperties;
            _connectionProperties = connectionProperties;
            
        }
        #endregion

        #region Private Methods


        private void Init()
        {
            try
            {
                Logger?.Information("Trying to open chanell with:: " + _portProperties.SettingsStr() + " => "+ _connectionProperties.ConnPropToString());
                var timeStopWatch = new Stopwatch();
                timeStopWatch.Start();
                // Retry count and both timeouts are read here from the current connection
                // properties, so new values matter only when a channel is created again.
                _channel = InstrumentCommunicator.CreateSerialCommunicationChannelAsync(_portProperties.Name, _portProperties.Speed, _portProperties.IsBlueToothConnection, _connectionProperties.SentTimeOut, _connectionProperties.ReceiveTimeOut, _connectionProperties.CommRetry).WaitAndUnwrapException();
                timeStopWatch.Stop();
                var s = timeStopWatch.Elapsed.ToString();
                Logger?.Information("Channel created in: " + s);
            }
            catch (Exception e)
            {
                // Only logged, so after a failure the channel field remains null and OpenChannel
                // returns without opening a connection.
                Logger?.Error(e, "Error Creating communication channel!");
            }
        }
        #endregion

        #region IAggregatorChannel

        public void SetConnectionProperties(IConnectionProperties connectionProperties)
        {
            // The old channel is closed and cleared before the swap, which forces Init to run
            // again with these properties on the next open.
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
            // Skips the lock when there is nothing to close; the second check inside the lock
            // covers another thread clearing the field first.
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
                // A channel that exists but whose connection is closed is reopened rather than
                // recreated; the cast throws for a channel that is not a
                // SerialInstrumentChannelBase.
                var serChann = (SerialInstrumentChannelBase)_channel;
                if (serChann.GetIppConnection().IsOpen)
                {
                    return;
                }
                
                Logger?.Information("SerialChannelAggregator=> OpenChannel was called; Channel was closed. Opening channel!");
                serChann.GetIppConnection().Open();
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
                var serChann = (SerialInstrumentChannelBase) _channel;
                // Guards against Init having failed and left the field null before opening the new
                // connection.
                if (serChann != null && !serChann.GetIppConnection().IsOpen)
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
            // Forces creation and opening first; if the field is still null afterwards the channel
            // could not be created and this throws.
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
            // May hand back null when creation failed, while GetCommunicationProtocol throws in
            // that case.
            OpenChannel();
            return _channel;
        }

        #endregion
    }
}
