using System;
using System.Collections.Generic;
using System.Linq;
using LORLEDOR.Cache.Instrument.Data;
using LORLEDOR.DataStructures;

namespace DataCollectorExample
{
    /// <summary>
    /// The host's data cache, kept in memory: the records the controller hands on, which tell the points
    /// the newest record kept at a location (so a point downloads only what is newer).
    /// </summary>
    public class MemoryDataCacheFactory : IDataCacheFactory
    {
        private readonly List<IDeviceRecord> records = new List<IDeviceRecord>();

        public void Add(IDeviceRecord record)
        {
            lock (records)
                records.Add(record);
        }

        public IDataCache CreateDataCache(bool useStateless = false) => new MemoryDataCache(this);

        public void Dispose()
        {
        }

        private class MemoryDataCache : IDataCache
        {
            private readonly MemoryDataCacheFactory store;

            public MemoryDataCache(MemoryDataCacheFactory store) => this.store = store;

            public DateTimeOffset? SelectLatestRecordTimestamp(int? location = null, LORLEDOR.Cache.Instrument.Setting.Instrument instrument = null)
            {
                lock (store.records)
                    return store.records.Where(r => location == null || r.Location == location).Max(r => r.TimeStamp);
            }

            public void Dispose()
            {
            }
        }
    }
}
