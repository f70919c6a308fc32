namespace LORLEDOR.Communication
{
	using System;
	using System.Collections.Generic;
	using LORLEDOR.Core;
	using LORLEDOR.Instrument.Class;

	/// <summary>
	/// A link to one or more instruments (a socket or a serial port) with the instruments on it
	/// and a work queue that runs their exchanges one at a time.
	/// </summary>
	public interface ICommunicationConnection : IDisposable
	{
		IConnectionStructure ConnectionStructure { get; }

		IList<IInstrumentPoint> Instruments { get; }

		/// <summary>
		/// Takes the settings when the connection handles this type; false otherwise.
		/// </summary>
		bool LoadConnection(ConnectionTypes type, IEnumerable<KeyValuePair<string, string>> settings);

		bool AddInstrument(IInstrumentPoint instrument);

		bool RemoveInstrument(IInstrumentPoint instrument);

		/// <summary>
		/// The instruments on this connection; null filters are ignored.
		/// </summary>
		IEnumerable<IInstrumentPoint> GetInstruments(Guid? instrumentId = null, string serialNumber = null, int? location = null, string modelName = null, string productName = null);

		/// <summary>
		/// Queues an action to run before every low priority action.
		/// </summary>
		void HighPriorityEnQueue(IQueueItem queueItem);

		void LowPriorityEnQueue(IQueueItem queueItem);
	}
}
