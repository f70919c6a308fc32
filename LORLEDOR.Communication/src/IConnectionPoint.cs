/*
 * Contract for an endpoint that pairs a live ICommunicationConnection with its cached IConnection
 * record and address settings. AddInstrument, RemoveInstrument, FindInstrument and GetInstruments
 * work on the live link; CreateInstrument, DeleteInstrument and GetCacheInstruments work on the
 * stored instrument records.
 */
namespace LORLEDOR.Communication
{
	using System;
	using System.Collections.Generic;
	using LORLEDOR.Cache.Instrument.Setting;
	using LORLEDOR.Instrument.Class;

	public interface IConnectionPoint : IDisposable
	{
		string ComPort { get; set; }

		ICommunicationConnection Connection { get; }

		string IPAddress { get; set; }

		IConnection CacheConnection { get; set; }

		string Port { get; set; }

		bool AddInstrument(IInstrumentPoint instrument);

		IInstrument CreateInstrument(string location, IEnumerable<KeyValuePair<string, string>> settings);

		IInstrumentPoint FindInstrument(Guid instrumentId);

		IEnumerable<IInstrumentPoint> GetInstruments(Guid? instrumentId = null, string serialNumber = null, int? location = null, string modelName = null, string productName = null);

		IEnumerable<IInstrument> GetCacheInstruments();

		bool DeleteInstrument(IInstrumentPoint instrument);

		bool RemoveInstrument(IInstrumentPoint instrument);
	}
}
