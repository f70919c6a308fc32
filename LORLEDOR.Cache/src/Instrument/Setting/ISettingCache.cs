using System;
using System.Collections.Generic;

namespace LORLEDOR.Cache.Instrument.Setting
{
    public interface ISettingCacheFactory : IDisposable
    {
        ISettingCache CreateSettingCache();
    }

    /// <summary>
    /// The stored data collector, its connections and their instruments.
    /// </summary>
    public interface ISettingCache : IUnitOfWork
    {
        DataCollector SelectDataCollector();

        /// <summary>
        /// Creates the data collector, or renames the one there is.
        /// </summary>
        DataCollector CreateDataCollector(string name);

        IEnumerable<ConnectionType> SelectConnectionTypes(string name);

        ConnectionType CreateConnectionType(string name);

        /// <summary>
        /// Null filters are ignored.
        /// </summary>
        IEnumerable<Connection> SelectConnections(Guid? id = null, Guid? connectionId = null, string name = null);

        Connection CreateConnection(string name, ConnectionType connectionType, DataCollector dataCollector, IList<KeyValuePair<string, string>> settings);

        Connection UpdateConnection(Guid id, string name, IList<KeyValuePair<string, string>> settings);

        bool DeleteConnection(IConnection connection);

        /// <summary>
        /// Null filters are ignored.
        /// </summary>
        IEnumerable<Instrument> SelectInstruments(Guid? id = null, Guid? connectionId = null, string location = null);

        Instrument CreateInstrument(string location, Connection connection, IList<KeyValuePair<string, string>> settings);

        Instrument UpdateInstrument(Guid id, string location, Connection connection, IList<KeyValuePair<string, string>> settings);

        bool DeleteInstrument(Instrument instrument);

        /// <summary>
        /// Sets one setting of the instrument, adding it when missing.
        /// </summary>
        bool UpdateInstrumentSetting(Guid instrumentId, string name, string value);
    }
}
