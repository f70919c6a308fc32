namespace LORLEDOR.Communication
{
	using System;
	using System.Collections.Generic;
	using System.Threading;
	using LORLEDOR.Core;

	/// <summary>
	/// Runs queued actions one at a time on its own thread: every high priority item before any
	/// low priority item, each queue in order. An item that waited longer than its timeout is
	/// dropped, as its caller has stopped waiting.
	/// </summary>
	public class QueueManager : IDisposable
	{
		private readonly object queueLock = new object();
		private readonly Queue<IQueueItem> highPriority = new Queue<IQueueItem>();
		private readonly Queue<IQueueItem> lowPriority = new Queue<IQueueItem>();
		private Thread worker;
		private bool disposed;

		public void HighPriorityEnQueue(IQueueItem queueItem)
		{
			this.EnQueue(this.highPriority, queueItem);
		}

		public void LowPriorityEnQueue(IQueueItem queueItem)
		{
			this.EnQueue(this.lowPriority, queueItem);
		}

		public void Dispose()
		{
			lock (this.queueLock)
			{
				this.disposed = true;
				this.highPriority.Clear();
				this.lowPriority.Clear();
				Monitor.PulseAll(this.queueLock);
			}
		}

		private void EnQueue(Queue<IQueueItem> queue, IQueueItem queueItem)
		{
			if (queueItem == null)
				return;
			lock (this.queueLock)
			{
				// After Dispose nothing runs any more; the caller's wait runs out.
				if (this.disposed)
					return;
				queueItem.QueuedAt = DateTime.Now;
				queue.Enqueue(queueItem);
				if (this.worker == null)
				{
					this.worker = new Thread(this.Run) { IsBackground = true, Name = "Communication queue" };
					this.worker.Start();
				}
				Monitor.PulseAll(this.queueLock);
			}
		}

		private void Run()
		{
			while (true)
			{
				IQueueItem item;
				lock (this.queueLock)
				{
					while (!this.disposed && this.highPriority.Count == 0 && this.lowPriority.Count == 0)
						Monitor.Wait(this.queueLock);
					if (this.disposed)
						return;
					item = this.highPriority.Count > 0 ? this.highPriority.Dequeue() : this.lowPriority.Dequeue();
				}

				if (item.Timeout > 0 && (DateTime.Now - item.QueuedAt).TotalMilliseconds > item.Timeout)
					continue;
				try
				{
					item.Action?.Invoke();
				}
				catch (Exception)
				{
					// A failing action must not stop the queue; callers handle their own errors.
				}
			}
		}
	}
}
