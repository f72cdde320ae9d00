using Ion.Tools.IonLogger.EventBusInMemory;
using Ion.Tools.IonLogger.Models;
using System;
using System.Collections.Concurrent;
using System.Threading;
using System.Threading.Tasks;

namespace Ion.Tools.IonLogger.Engine
{
    /// <summary>
    /// Runs queued write actions one at a time on a single background task, so writes keep their
    /// enqueue order.
    /// </summary>
    public class WriteEngine
    {
        readonly ConcurrentQueue<Action> _actionQueue = new ConcurrentQueue<Action>();
        public WriteEngine()
        {
            CreateWorkingTask();
        }

        /// <summary>
        /// Starts signalled so the worker's first wait returns at once. Each Set then wakes the
        /// worker once for the whole queue, not once per item.
        /// </summary>
        readonly AutoResetEvent _mutex = new AutoResetEvent(true);
        readonly CancellationTokenSource _cancellationTokenSource = new CancellationTokenSource();

        /// <summary>
        /// Signalled when the queue has been drained or the worker has stopped. Callers wait on it
        /// through GetWaitHandle.
        /// </summary>
        readonly AutoResetEvent _waitWriteToFinishEvent = new AutoResetEvent(true);

        void CreateWorkingTask()
        {
            var ct = _cancellationTokenSource.Token;

            // The worker waits for the logger's whole life, so it runs on a thread of its own
            // rather than holding a pool thread that the program's tasks need.
            Task.Factory.StartNew(() =>
            {
                do
                {
                    // Wakes on new work or on cancellation, so DisposeLogger does not block on an
                    // empty queue.
                    WaitHandle.WaitAny(new WaitHandle[] { _mutex, _cancellationTokenSource.Token.WaitHandle });

                    if (!_actionQueue.IsEmpty)
                    {
                        while (!_actionQueue.IsEmpty)
                        {
                            if (_actionQueue.TryDequeue(out Action action))
                            {
                                // An action that throws ends the worker task, and later enqueued
                                // actions are never run.
                                action.Invoke();
                            }
                        }
                        if (_actionQueue.IsEmpty)
                        {
                            _waitWriteToFinishEvent.Set();
                        }

                    }
                    else
                    {
                        _waitWriteToFinishEvent.Set();
                    }

                } while (!_cancellationTokenSource.IsCancellationRequested);

                // Set on exit so anyone waiting on the finish handle is released after
                // cancellation.
                _waitWriteToFinishEvent.Set();
                return;

            }, ct, TaskCreationOptions.LongRunning, TaskScheduler.Default);
        }

        internal void Enqueue(Action action)
        {
            if (action == null)
            {
                return;
            }

            _actionQueue.Enqueue(action);

            Write();
        }

        private void Write()
        {
            // Reset before waking the worker so a waiter cannot see the finished state from an
            // earlier drain.
            _waitWriteToFinishEvent.Reset();
            _mutex.Set();
        }

        internal WaitHandle GetWaitHandle()
        {
            return _waitWriteToFinishEvent;
        }

        internal void DisposeLogger()
        {
            // Signal first, then cancel, so the worker drains what is queued once more and then
            // leaves the loop; the finish handle is reset before the worker can leave, so a
            // waiter is released by the worker's last Set.
            Write();
            _cancellationTokenSource.Cancel();
        }
    }
}
