using System;
using System.Collections.Generic;
using LORLEDOR.Cache.Instrument.Setting;

namespace LegacyPortableDriver.Concretes
{
    /// <summary>
    /// Setting cache that keeps nothing: every instrument asked for is known and has no cached
    /// settings, so the points take their settings from the device.
    /// </summary>
    public class MockSettingCache : ISettingCache
    {
        #region ISettingCache Members

        /// <summary>
        /// Does nothing; there are no resources to free.
        /// </summary>
        public void Dispose()
        {
        }

        /// <summary>
        /// Transactions are not supported; calling either transaction method throws.
        /// </summary>
        public void BeginTransaction()
        {
            throw new NotImplementedException();
        }

        public void Commit()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Returns one instrument with the given id and an empty setting list.
        /// </summary>
        public IEnumerable<Instrument> SelectInstruments(Guid? id = null, Guid? connectionId = null, string location = null)
        {
            return new[] { new Instrument { Id = id ?? Guid.Empty, Location = location } };
        }

        /// <summary>
        /// Nothing else is stored or looked up through this cache.
        /// </summary>
        public DataCollector SelectDataCollector()
        {
            throw new NotImplementedException();
        }

        public DataCollector CreateDataCollector(string name)
        {
            throw new NotImplementedException();
        }

        public IEnumerable<ConnectionType> SelectConnectionTypes(string name)
        {
            throw new NotImplementedException();
        }

        public ConnectionType CreateConnectionType(string name)
        {
            throw new NotImplementedException();
        }

        public IEnumerable<Connection> SelectConnections(Guid? id = null, Guid? connectionId = null, string name = null)
        {
            throw new NotImplementedException();
        }

        public Connection CreateConnection(string name, ConnectionType connectionType, DataCollector dataCollector, IList<KeyValuePair<string, string>> settings)
        {
            throw new NotImplementedException();
        }

        public Connection UpdateConnection(Guid id, string name, IList<KeyValuePair<string, string>> settings)
        {
            throw new NotImplementedException();
        }

        public bool DeleteConnection(IConnection connection)
        {
            throw new NotImplementedException();
        }

        public Instrument CreateInstrument(string location, Connection connection, IList<KeyValuePair<string, string>> settings)
        {
            throw new NotImplementedException();
        }

        public Instrument UpdateInstrument(Guid id, string location, Connection connection, IList<KeyValuePair<string, string>> settings)
        {
            throw new NotImplementedException();
        }

        public bool DeleteInstrument(Instrument instrument)
        {
            throw new NotImplementedException();
        }

        public bool UpdateInstrumentSetting(Guid instrumentId, string name, string value)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
