using System;

namespace LORLEDOR.Core
{
    /// <summary>
    /// An action waiting in a connection's work queue.
    /// </summary>
    public interface IQueueItem
    {
        Action Action { get; }

        /// <summary>
        /// Milliseconds the item may wait in the queue; an item still waiting after that is
        /// dropped, as its caller has stopped waiting for it.
        /// </summary>
        int Timeout { get; }

        DateTime QueuedAt { get; set; }
    }
}
