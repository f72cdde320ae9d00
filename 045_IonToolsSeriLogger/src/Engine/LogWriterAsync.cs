/*
 * Puts actions for a Serilog logger on a queue that one long-running task drains in order, so
 * callers return at once. _queueEmpty lets callers wait for the queue to run dry: Enqueue resets
 * it, and the consumer sets it once the queue is empty or finished.
 */
using System;
using System.Collections.Concurrent;
using System.Threading;
using System.Threading.Tasks;
using Serilog;

namespace Ion.Tools.SeriLogger.Engine
{
    /// <summary>
    /// Runs queued write actions one at a time, in enqueue order, on one background task, against
    /// the logger it wraps.
    /// </summary>
    internal class LogWriterAsync : IDisposable
    {
        private readonly ILogger _logger;
        private readonly BlockingCollection<Action> _actionQueue = new BlockingCollection<Action>();

        /// <summary>
        /// Signalled whenever the queue has been drained.
        /// </summary>
        private readonly ManualResetEvent _queueEmpty = new ManualResetEvent(true);

        public LogWriterAsync(ILogger logger)
        {
            _logger = logger;
            // LongRunning requests a dedicated thread, because the loop blocks for the life of the
            // object.
            Task.Factory.StartNew(Run, TaskCreationOptions.LongRunning);
        }

        private void Run()
        {
            // Blocks while the queue is empty. The loop ends only after Dispose, once every queued
            // action has run.
            foreach (var action in _actionQueue.GetConsumingEnumerable())
            {
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    // A failing action is logged to the self-log and does not stop the loop.
                    Serilog.Debugging.SelfLog.WriteLine("LogWriterAsync: {0}", e);
                }

                if (_actionQueue.Count == 0)
                {
                    _queueEmpty.Set();
                }
            }

            _queueEmpty.Set();
        }

        internal void Enqueue(Action action)
        {
            if (action == null || _actionQueue.IsAddingCompleted)
            {
                return;
            }

            // Reset comes before Add, so the handle is unsignalled before the consumer can see the
            // action.
            _queueEmpty.Reset();
            _actionQueue.Add(action);
        }

        internal ILogger GetILogger()
        {
            return _logger;
        }

        internal WaitHandle GetWaitHandle()
        {
            return _queueEmpty;
        }

        public void Dispose()
        {
            // Returns at once; queued actions still run afterwards.
            _actionQueue.CompleteAdding();
        }
    }
}
