/*
 * Writes timestamped trace lines for communication and workflow events to files named in Settings,
 * filtering each message by an enabled flag, a debug level and, for communication, a direction
 * option. The static constructor loads the settings once and, unless Direct tracing is configured,
 * starts a background thread that drains a queue filled by Trace, so callers do not wait on file
 * I/O. Every public entry point and the file write swallow exceptions; if loading settings fails,
 * settings stays null, each call throws inside its try block, and nothing is written.
 */
using System;
using System.Threading;
using System.Collections.Concurrent;
using System.IO;

namespace Elsalix.SDK.Ipp
{
    internal static class DebugWriter
    {
        public enum CommunicationOption
        {
            IncomingPackets,
            OutgoingPackets,
            IncomingRawData,
        }

        public enum DebugLevelOption
        {
            Normal,
            Warning,
            Error,
        }

        /// <summary>
        /// Each option is allowed only when its matching flag in the communication settings is set;
        /// any other value returns false.
        /// </summary>
        private static bool IsCommunicationOptionAllowed(CommunicationOption communicationOption, Settings.TraceCommunicationSettings traceCommunicationSettings)
        {
            if(communicationOption == CommunicationOption.IncomingPackets && traceCommunicationSettings.IncomingPackets)
            {
                return true;
            }
            else if (communicationOption == CommunicationOption.OutgoingPackets && traceCommunicationSettings.OutgoingPackets)
            {
                return true;
            }
            else if (communicationOption == CommunicationOption.IncomingRawData && traceCommunicationSettings.IncomingRawData)
            {
                return true;
            }
            
            return false;
        }

        /// <summary>
        /// A message passes only if the Show flag for its level is set, so levels are switched on
        /// independently rather than as a threshold.
        /// </summary>
        private static bool IsDebugLevelAllowed(DebugLevelOption debugLevelOption, Settings.DebugLevelSettings debugLevelSettings)
        {
            if (debugLevelOption == DebugLevelOption.Normal && debugLevelSettings.ShowNormal)
            {
                return true;
            }
            else if (debugLevelOption == DebugLevelOption.Warning && debugLevelSettings.ShowWarnings)
            {
                return true;
            }
            else if (debugLevelOption == DebugLevelOption.Error && debugLevelSettings.ShowErrors)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Normal messages get no prefix, while a warning becomes, for example, "Warning: Invalid
        /// CRC!".
        /// </summary>
        private static string DebugLevelOptionToString(DebugLevelOption debugLevelOption)
        {
            switch(debugLevelOption)
            {
                case DebugLevelOption.Error:
                    return "Error: ";
                case DebugLevelOption.Warning:
                    return "Warning: ";
                case DebugLevelOption.Normal:
                default:
                    return "";
            }
        }

        /// <summary>
        /// Opens the file in append mode for each line and closes it again; a null or empty file
        /// name disables output, and I/O errors are ignored.
        /// </summary>
        static private void WriteLine(string fileName, string text)
        {
            try
            {
                if (!String.IsNullOrEmpty(fileName))
                {
                    using (StreamWriter writer = new StreamWriter(fileName, true))
                    {
                        writer.WriteLine(text);
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Created only when Direct tracing is off; Trace enqueues here from any thread and
        /// WriteThread dequeues.
        /// </summary>
        static private ConcurrentQueue<Tuple<string, string>> writeQueue;
        static private AutoResetEvent writeQueueEvent;
        private static Thread writeThread;

        /// <summary>
        /// The timestamp is taken here, so queued lines keep the time of the call rather than of
        /// the write, as in "09:05:03.007 Warning: Missing CRC!".
        /// </summary>
        private static void Trace(string fileName, string text)
        {
            DateTime timestamp = DateTime.Now;
            string textWithTimestamp = timestamp.ToString("HH:mm:ss.fff") + " " + text;

            if (settings.Trace.Direct)
            {
                WriteLine(fileName, textWithTimestamp);
            }
            else
            {
                writeQueue.Enqueue(new Tuple<string, string>(fileName, textWithTimestamp));
                // An AutoResetEvent stays signaled until the thread wakes, so several Sets before
                // then wake it once, and the inner loop then drains everything queued.
                writeQueueEvent.Set();
            }
        }

        static private void WriteThread()
        {
            while (true)
            {
                writeQueueEvent.WaitOne();
                Tuple<string, string> item;
                while (writeQueue.TryDequeue(out item))
                {
                    WriteLine(item.Item1, item.Item2);
                }
            }
        }

        static DebugWriter()
        {
            try
            {
                settings = Settings.Get();

                if(!settings.Trace.Direct)
                {
                    writeQueue = new ConcurrentQueue<Tuple<string, string>>();
                    writeQueueEvent = new AutoResetEvent(false);

                    writeThread = new Thread(new ThreadStart(WriteThread));
                    // A background thread does not keep the process alive, although its loop never
                    // ends.
                    writeThread.IsBackground = true;
                    writeThread.Start();
                }
            }
            catch { }
        }

        private static Settings settings;

        public static void TraceCommunication(string text, CommunicationOption communicationOption, DebugLevelOption debugLevelOption = DebugLevelOption.Normal)
        {
            try
            {
                // Checks run in order, enabled, debug level, then direction option, and the first
                // that fails drops the message.
                if (settings.Trace.Communication.Enabled == false)
                {
                    return;
                }

                if (IsDebugLevelAllowed(debugLevelOption, settings.Trace.Communication.DebugLevel) == false)
                {
                    return;
                }

                if (IsCommunicationOptionAllowed(communicationOption, settings.Trace.Communication) == false)
                {
                    return;
                }

                Trace(settings.Trace.Communication.FileName, DebugLevelOptionToString(debugLevelOption) + text);
            }
            catch { }
        }

        /// <summary>
        /// Same filtering as TraceCommunication but without a direction option.
        /// </summary>
        public static void TraceWorkflow(string text, DebugLevelOption debugLevelOption = DebugLevelOption.Normal)
        {
            try
            {
                if (settings.Trace.Workflow.Enabled == false)
                {
                    return;
                }

                if (IsDebugLevelAllowed(debugLevelOption, settings.Trace.Workflow.DebugLevel) == false)
                {
                    return;
                }
                
                Trace(settings.Trace.Workflow.FileName, DebugLevelOptionToString(debugLevelOption) + text);
            }
            catch { }
        }
    }
}
