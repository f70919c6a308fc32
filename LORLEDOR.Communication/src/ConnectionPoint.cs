/*
 * Binds a live communication connection to its stored connection record. Instrument lookups, adds
 * and removals go straight to the live Connection. CreateInstrument, DeleteInstrument and
 * GetCacheInstruments each open a fresh setting cache and dispose it before returning. The locks
 * are static, so writes are serialized across every ConnectionPoint, and reads take a separate
 * lock that does not block writes. Connection and SettingCacheFactory are not data members, so
 * they are not serialized.
 */
namespace LORLEDOR.Communication
{
	using LORLEDOR.Cache;
	using LORLEDOR.Cache.Instrument.Setting;
	using LORLEDOR.Instrument.Class;
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Runtime.Serialization;

	[DataContract()]
	public class ConnectionPoint : IConnectionPoint
	{
		private readonly object disposeLock = new object();

		public ConnectionPoint() { }

		/// <summary>
		/// CacheConnection must carry a ConnectionSetting, because Initialize reads the address
		/// fields from it right away.
		/// </summary>
		public ConnectionPoint(IConnection connection, ISettingCacheFactory settingFactory)
		{
			this.CacheConnection = connection;
			this.SettingCacheFactory = settingFactory;
			this.Initialize();
		}

		[DataMember()]
		public string ComPort { get; set; }

		[DataMember()]
		public IConnection CacheConnection { get; set; }

		[DataMember()]
		public string IPAddress { get; set; }

		public ICommunicationConnection Connection { get; set; }

		[DataMember()]
		public string Port { get; set; }

		public ISettingCacheFactory SettingCacheFactory { get; set; }

		public bool AddInstrument(IInstrumentPoint instrument)
		{
			return this.Connection.AddInstrument(instrument);
		}

		public IInstrument CreateInstrument(string location, IEnumerable<KeyValuePair<string, string>> settings)
		{
			// Acts as an upsert by location: the first stored instrument at that location is
			// updated, otherwise a new one is created, and both paths commit. First() throws if
			// the cache holds no connection with CacheConnection.Id.
			lock (ConnectionPoint.WriteLock)
			{
				using (var cache = this.SettingCacheFactory.CreateSettingCache())
				{
					var instrument =
						cache.SelectInstruments(location: location).FirstOrDefault();

					var connection = cache.SelectConnections(connectionId: this.CacheConnection.Id).First();
					if (instrument != null)
					{
						instrument = cache.UpdateInstrument(instrument.Id, location, connection, settings.ToList());
					}
					else
					{
						instrument = cache.CreateInstrument(location, connection, settings.ToList());
					}
					cache.Commit();

					return instrument;
				}
			}
		}

		public bool DeleteInstrument(IInstrumentPoint instrument)
		{
			lock (ConnectionPoint.WriteLock)
			{
				// The instrument leaves the live connection even when the cache has no record of
				// it. The result of that removal is ignored.
				this.RemoveInstrument(instrument);

				using (var cache = this.SettingCacheFactory.CreateSettingCache())
				{
					var cacheInstrument =
						cache.SelectInstruments(id: instrument.Id).FirstOrDefault();

					if (cacheInstrument == null)
					{
						// When nothing is stored to delete, the call counts as success.
						return true;
					}

					var result = cache.DeleteInstrument(cacheInstrument);
					cache.Commit();

					return result;
				}
			}
		}

		public void Dispose()
		{
			lock (this.disposeLock)
			{
				// Exceptions from the live connection's Dispose are swallowed, including the null
				// reference on a second call, so Dispose can be repeated.
				try
				{
					this.Connection.Dispose();
				}
				catch
				{ }

				this.ComPort = null;
				this.CacheConnection = null;
				this.Connection = null;
				this.IPAddress = null;
			}
		}

		public IInstrumentPoint FindInstrument(Guid instrumentId)
		{
			return this.Connection.GetInstruments(instrumentId: instrumentId).FirstOrDefault();
		}

		public IEnumerable<IInstrument> GetCacheInstruments()
		{
			lock (ConnectionPoint.ReadLock)
			{
				using (var cache = this.SettingCacheFactory.CreateSettingCache())
				{
					// ToList runs the query before the cache is disposed.
					return cache.SelectInstruments(connectionId: this.CacheConnection.Id).ToList();
				}
			}
		}

		public IEnumerable<IInstrumentPoint> GetInstruments(Guid? instrumentId = null, string serialNumber = null, int? location = null, string modelName = null, string productName = null)
		{
			return this.Connection.GetInstruments(instrumentId, serialNumber, location, modelName, productName);
		}

		public bool RemoveInstrument(IInstrumentPoint instrument)
		{
			return this.Connection.RemoveInstrument(instrument);
		}

		private void Initialize()
		{
			// Settings are matched by exact name, and an absent one leaves its property null.
			var ipaddress =
				this.CacheConnection.ConnectionSetting.Settings.FirstOrDefault(s => s.Name.Value == "IPAddress");
			var port =
				this.CacheConnection.ConnectionSetting.Settings.FirstOrDefault(s => s.Name.Value == "Port");
			var comport =
				this.CacheConnection.ConnectionSetting.Settings.FirstOrDefault(s => s.Name.Value == "Com Port");

			this.IPAddress = ipaddress?.Value.Value;
			this.Port = port?.Value.Value;
			this.ComPort = comport?.Value.Value;
		}

		private static readonly object ReadLock = new object();
		private static readonly object WriteLock = new object();
	}
}
