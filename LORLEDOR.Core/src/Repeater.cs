using System;
using System.Threading;

namespace LORLEDOR.Core
{
    /// <summary>
    /// Runs a function again after a failure: up to iterations attempts, delay milliseconds apart.
    /// </summary>
    public class Repeater
    {
        private readonly int delay;
        private readonly int iterations;

        public Repeater(int delay, int iterations)
        {
            this.delay = delay;
            this.iterations = iterations;
        }

        public T Try<T>(Func<T> function)
        {
            return Try(function, null);
        }

        /// <summary>
        /// An exception of type excludedException (or derived from it) is thrown at once; any other
        /// is thrown when the last attempt fails.
        /// </summary>
        public T Try<T>(Func<T> function, Type excludedException)
        {
            for (var attempt = 1; ; attempt++)
            {
                try
                {
                    return function();
                }
                catch (Exception e)
                {
                    if (attempt >= iterations || (excludedException != null && excludedException.IsInstanceOfType(e)))
                        throw;
                }

                Thread.Sleep(delay);
            }
        }
    }
}
