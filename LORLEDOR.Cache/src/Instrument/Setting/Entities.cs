using System;
using System.Collections.Generic;
using LORLEDOR.DataStructures;

namespace LORLEDOR.Cache.Instrument.Setting
{
    public class DataCollector : IEntity
    {
        public Guid Id { get; set; }

        public string Name { get; set; }
    }

    public class ConnectionType : IEntity
    {
        public Guid Id { get; set; }

        /// <summary>
        /// The name of a LORLEDOR.Core.ConnectionTypes value.
        /// </summary>
        public string Name { get; set; }
    }

    public class ConnectionSetting
    {
        public ConnectionSetting()
        {
            Settings = new List<ConnectionSettingKeyValue>();
        }

        public IList<ConnectionSettingKeyValue> Settings { get; set; }
    }

    public interface IConnection : IEntity
    {
        string Name { get; set; }

        ConnectionType ConnectionType { get; set; }

        ConnectionSetting ConnectionSetting { get; set; }
    }

    public class Connection : IConnection
    {
        public Connection()
        {
            ConnectionSetting = new ConnectionSetting();
        }

        public Guid Id { get; set; }

        public string Name { get; set; }

        public ConnectionType ConnectionType { get; set; }

        public ConnectionSetting ConnectionSetting { get; set; }
    }

    public class InstrumentSetting
    {
        public InstrumentSetting()
        {
            Settings = new List<InstrumentSettingKeyValue>();
        }

        public IList<InstrumentSettingKeyValue> Settings { get; set; }
    }

    public interface IInstrument : IEntity
    {
        InstrumentSetting InstrumentSetting { get; set; }
    }

    public class Instrument : IInstrument
    {
        public Instrument()
        {
            InstrumentSetting = new InstrumentSetting();
        }

        public Guid Id { get; set; }

        public string Location { get; set; }

        public Connection Connection { get; set; }

        public InstrumentSetting InstrumentSetting { get; set; }
    }
}
