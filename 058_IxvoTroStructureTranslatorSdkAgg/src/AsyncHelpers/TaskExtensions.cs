using System;
using System.Threading;
using System.Threading.Tasks;

namespace IxvoTro.StructureTranslator.SdkAggregator.AsyncHelpers
{
    public static class TaskExtensions
    {
        /// <summary>
        ///     Waits for the task to complete, unwrapping any exceptions.
        ///     <param name="task">The task.</param>
        /// </summary>
        /// <exception cref="System.ArgumentNullException">task</exception>
        public static void WaitAndUnwrapException(this Task task)
        {
            // Throws ArgumentNullException for a null task. GetAwaiter().GetResult() rethrows the
            // first inner exception directly, not wrapped in an AggregateException.
            if (task == null)
                throw new ArgumentNullException("task");
            task.GetAwaiter().GetResult();
        }

        /// <summary>
        ///     Waits for the task to complete, unwrapping any exceptions.
        ///     <param name="task">The task.</param>
        ///     <param name="cancellationToken">The cancellation token.</param>
        /// </summary>
        /// <exception cref="System.ArgumentNullException">task</exception>
        public static void WaitAndUnwrapException(this Task task, CancellationToken cancellationToken)
        {
            if (task == null)
                throw new ArgumentNullException("task");
            try
            {
                // Wait(token) wraps task faults in an AggregateException, which is unwrapped
                // below. A cancelled token throws OperationCanceledException, which passes through
                // unchanged.
                task.Wait(cancellationToken);
            }
            catch (AggregateException ex)
            {
                // Only the first inner exception is rethrown; any further inner exceptions are
                // dropped.
                throw ExceptionHelpers.PrepareForRethrow(ex.InnerException);
            }
        }

        /// <summary>
        ///     Waits for the task to complete, unwrapping any exceptions.
        ///     <param name="task">The task.</param>
        /// </summary>
        /// <exception cref="System.ArgumentNullException">task</exception>
        public static TResult WaitAndUnwrapException<TResult>(this Task<TResult> task)
        {
            if (task == null)
                throw new ArgumentNullException("task");
            return task.GetAwaiter().GetResult();
        }

        /// <summary>
        ///     Waits for the task to complete, unwrapping any exceptions.
        ///     <param name="task">The task.</param>
        ///     <param name="cancellationToken">The cancellation token.</param>
        /// </summary>
        /// <exception cref="System.ArgumentNullException">task</exception>
        public static TResult WaitAndUnwrapException<TResult>(this Task<TResult> task, CancellationToken cancellationToken)
        {
            if (task == null)
                throw new ArgumentNullException("task");
            try
            {
                task.Wait(cancellationToken);
                // Result is read only after Wait has returned, so it does not block again.
                return task.Result;
            }
            catch (AggregateException ex)
            {
                throw ExceptionHelpers.PrepareForRethrow(ex.InnerException);
            }
        }

        /// <summary>
        ///     Waits for the task to complete.
        /// </summary>
        /// <param name="task">The task. May not be <c>null</c>.</param>
        /// <exception cref="System.ArgumentNullException">
        ///     Thrown if <paramref name="task" /> is <c>null</c>.
        /// </exception>
        public static void WaitWithoutException(this Task task)
        {
            if (task == null)
                throw new ArgumentNullException("task");

            try
            {
                // Faults and cancellation of the task itself are swallowed; only a null task
                // throws.
                task.Wait();
            }
            catch (AggregateException)
            {
            }
        }

        /// <summary>
        ///     Waits for the task to complete.
        /// </summary>
        /// <param name="task">The task. May not be <c>null</c>.</param>
        /// <param name="cancellationToken">The cancellation token that can be used to cancel the wait.</param>
        /// <exception cref="System.ArgumentNullException">
        ///     Thrown if <paramref name="task" /> is <c>null</c>.
        /// </exception>
        public static void WaitWithoutException(this Task task, CancellationToken cancellationToken)
        {
            if (task == null)
                throw new ArgumentNullException("task");

            try
            {
                task.Wait(cancellationToken);
            }
            catch (AggregateException)
            {
                // Task faults are ignored, but cancellation of the wait token is still reported. A
                // token cancelled during the Wait call throws OperationCanceledException straight
                // from Wait.
                cancellationToken.ThrowIfCancellationRequested();
            }
        }
    }
}
