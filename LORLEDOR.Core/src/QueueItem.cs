using System;

namespace LORLEDOR.Core
{
    public class QueueItem : IQueueItem
    {
        public QueueItem(Action action, int timeout)
        {
            Action = action;
            Timeout = timeout;
            QueuedAt = DateTime.Now;
        }

        public Action Action { get; }

        public int Timeout { get; }

        public DateTime QueuedAt { get; set; }
    }
}
