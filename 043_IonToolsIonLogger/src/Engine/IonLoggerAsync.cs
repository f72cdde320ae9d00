/*
 * Wraps a Serilog logger with a WriteEngine that takes queued actions. Disposal runs in a fixed
 * order: it calls DisposeLogger on the engine, waits on the engine's handle, disposes the logger,
 * and then drops the engine.
 */
using Serilog;
using Serilog.Debugging;
using System;

namespace Ion.Tools.IonLogger.Engine
{
    internal class IonLoggerAsync : IDisposable
    {

        private WriteEngine _writeEngine;
        private ILogger _logger;

        private bool disposed = false;

        public IonLoggerAsync(ILogger logger)
        {
            _writeEngine = new WriteEngine();

            _logger = logger;
        }

        internal void Enqueue(Action action)
        {
            // Once Dispose has set the engine to null, actions enqueued here are silently ignored.
            _writeEngine?.Enqueue(action);
        }

        internal ILogger GetILogger()
        {
            return _logger;
        }

        internal System.Threading.WaitHandle GetWaitHandle()
        {
            return _writeEngine.GetWaitHandle();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    _writeEngine.DisposeLogger();
                    // Blocks until the engine's handle is signalled, so the logger is disposed
                    // only after that point.
                    _writeEngine.GetWaitHandle().WaitOne();
                    ((IDisposable)_logger).Dispose();
                    _writeEngine = null;
                }
            }
            disposed = true;
        }
    }
}
