using System;
using System.Threading;
using System.Threading.Tasks;

namespace BrivaTia.Helper
{
    /// <summary>
    /// Helper methods for asyn/await
    /// </summary>
    public static class AsyncExtensions
    {
        /// <summary>
        /// Wait for the task to complete or the cancellation token to be triggered
        /// See https://docs.microsoft.com/en-us/dotnet/standard/parallel-programming/cancellation-in-managed-threads#default-cancellation-pattern
        /// </summary>
        public static async Task<T> WithCancellation<T>(this Task<T> task, CancellationToken cancellationToken)
        {
            // The token only completes this signal; the awaited task keeps running after
            // cancellation and its result or fault is never observed here.
            var tcs = new TaskCompletionSource<bool>();
            using (cancellationToken.Register(s => ((TaskCompletionSource<bool>)s).TrySetResult(true), tcs))
                if (task != await Task.WhenAny(task, tcs.Task))
                    throw new OperationCanceledException(cancellationToken);

            // Safe to read Result without blocking because WhenAny returned this task, so it has
            // already completed; a faulted task rethrows wrapped in AggregateException.
            return task.Result;
        }
    }
}
