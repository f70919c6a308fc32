namespace LORLEDOR.Communication
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using LORLEDOR.Core;
	using LORLEDOR.Instrument.Class;

	/// <summary>
	/// Base of the connections: the structure LoadConnection fills in, the instruments on the
	/// link and the work queue that runs their exchanges.
	/// </summary>
	public abstract class CommunicationConnection : ICommunicationConnection
	{
		private readonly object instrumentLock = new object();

		protected QueueManager queueManager = new QueueManager();

		protected CommunicationConnection()
		{
			this.ConnectionStructure = new ConnectionStructure();
			this.Instruments = new List<IInstrumentPoint>();
		}

		public IConnectionStructure ConnectionStructure { get; protected set; }

		public IList<IInstrumentPoint> Instruments { get; protected set; }

		public abstract bool LoadConnection(ConnectionTypes type, IEnumerable<KeyValuePair<string, string>> settings);

		public abstract void Connect();

		public abstract void TerminateConnection();

		public abstract void Dispose();

		public virtual bool AddInstrument(IInstrumentPoint instrument)
		{
			lock (this.instrumentLock)
			{
				if (instrument == null || this.Instruments.Contains(instrument))
					return false;
				this.Instruments.Add(instrument);
				return true;
			}
		}

		public virtual bool RemoveInstrument(IInstrumentPoint instrument)
		{
			lock (this.instrumentLock)
			{
				return this.Instruments.Remove(instrument);
			}
		}

		public virtual IEnumerable<IInstrumentPoint> GetInstruments(Guid? instrumentId = null, string serialNumber = null, int? location = null, string modelName = null, string productName = null)
		{
			lock (this.instrumentLock)
			{
				return this.Instruments.Where(i =>
					(!instrumentId.HasValue || i.Id == instrumentId.Value) &&
					(serialNumber == null || i.Structure?.Settings?.SerialNumber == serialNumber) &&
					(!location.HasValue || i.Structure?.Settings?.Location == location.Value) &&
					(modelName == null || i.Structure?.Settings?.ModelName == modelName) &&
					(productName == null || i.Structure?.Settings?.ProductName == productName)).ToList();
			}
		}

		public virtual void HighPriorityEnQueue(IQueueItem queueItem)
		{
			this.queueManager.HighPriorityEnQueue(queueItem);
		}

		public virtual void LowPriorityEnQueue(IQueueItem queueItem)
		{
			this.queueManager.LowPriorityEnQueue(queueItem);
		}
	}
}
