using System;
using System.Collections.Generic;
using System.Linq;
using LORLEDOR.Cache.Instrument.Setting;
using LORLEDOR.DataStructures;

namespace DataCollectorExample
{
    using DataCollector = global::LORLEDOR.Cache.Instrument.Setting.DataCollector;

    /// <summary>
    /// The host's setting cache, kept in memory: the data collector, its connections and instruments.
    /// </summary>
    public class MemorySettingCacheFactory : ISettingCacheFactory
    {
        public DataCollector DataCollector;
        public readonly List<ConnectionType> ConnectionTypes = new List<ConnectionType>();
        public readonly List<Connection> Connections = new List<Connection>();
        public readonly List<Instrument> Instruments = new List<Instrument>();

        public ISettingCache CreateSettingCache() => new MemorySettingCache(this);

        public void Dispose()
        {
        }
    }

    public class MemorySettingCache : ISettingCache
    {
        private readonly MemorySettingCacheFactory store;

        public MemorySettingCache(MemorySettingCacheFactory store) => this.store = store;

        private static Property P(string value) => new Property { Value = value };

        public void BeginTransaction() { }

        public void Commit() { }

        public void Dispose() { }

        public DataCollector SelectDataCollector() => store.DataCollector;

        public DataCollector CreateDataCollector(string name) =>
            store.DataCollector = new DataCollector { Id = store.DataCollector?.Id ?? Guid.NewGuid(), Name = name };

        public IEnumerable<ConnectionType> SelectConnectionTypes(string name) => store.ConnectionTypes.Where(t => t.Name == name).ToList();

        public ConnectionType CreateConnectionType(string name)
        {
            var type = new ConnectionType { Id = Guid.NewGuid(), Name = name };
            store.ConnectionTypes.Add(type);
            return type;
        }

        public IEnumerable<Connection> SelectConnections(Guid? id = null, Guid? connectionId = null, string name = null) =>
            store.Connections.Where(c => (id == null || c.Id == id) && (connectionId == null || c.Id == connectionId) && (name == null || c.Name == name)).ToList();

        public Connection CreateConnection(string name, ConnectionType connectionType, DataCollector dataCollector, IList<KeyValuePair<string, string>> settings)
        {
            var connection = new Connection { Id = Guid.NewGuid(), Name = name, ConnectionType = connectionType };
            foreach (var setting in settings)
                connection.ConnectionSetting.Settings.Add(new ConnectionSettingKeyValue { Name = P(setting.Key), Value = P(setting.Value) });
            store.Connections.Add(connection);
            return connection;
        }

        public Connection UpdateConnection(Guid id, string name, IList<KeyValuePair<string, string>> settings)
        {
            var connection = store.Connections.First(c => c.Id == id);
            connection.Name = name;
            connection.ConnectionSetting.Settings = settings.Select(s => new ConnectionSettingKeyValue { Name = P(s.Key), Value = P(s.Value) }).ToList();
            return connection;
        }

        public bool DeleteConnection(IConnection connection) => store.Connections.RemoveAll(c => c.Id == connection.Id) > 0;

        public IEnumerable<Instrument> SelectInstruments(Guid? id = null, Guid? connectionId = null, string location = null) =>
            store.Instruments.Where(i => (id == null || i.Id == id) && (connectionId == null || i.Connection?.Id == connectionId) && (location == null || i.Location == location)).ToList();

        public Instrument CreateInstrument(string location, Connection connection, IList<KeyValuePair<string, string>> settings)
        {
            var instrument = new Instrument { Id = Guid.NewGuid() };
            store.Instruments.Add(instrument);
            return UpdateInstrument(instrument.Id, location, connection, settings);
        }

        public Instrument UpdateInstrument(Guid id, string location, Connection connection, IList<KeyValuePair<string, string>> settings)
        {
            var instrument = store.Instruments.First(i => i.Id == id);
            instrument.Location = location;
            instrument.Connection = connection;
            instrument.InstrumentSetting.Settings = settings.Select(s => new InstrumentSettingKeyValue { Name = P(s.Key), Value = P(s.Value) }).ToList();
            return instrument;
        }

        public bool DeleteInstrument(Instrument instrument) => store.Instruments.Remove(instrument);

        public bool UpdateInstrumentSetting(Guid instrumentId, string name, string value)
        {
            var instrument = store.Instruments.FirstOrDefault(i => i.Id == instrumentId);
            if (instrument == null)
                return false;
            var setting = instrument.InstrumentSetting.Settings.FirstOrDefault(s => s.Name.Value == name);
            if (setting == null)
                instrument.InstrumentSetting.Settings.Add(setting = new InstrumentSettingKeyValue { Name = P(name) });
            setting.Value = P(value);
            return true;
        }
    }
}
