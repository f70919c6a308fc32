using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using DconModule;
using LORLEDOR.Cache.Instrument.Data;
using LORLEDOR.Cache.Instrument.Setting;
using LORLEDOR.Core;
using LORLEDOR.DataStructures;
using LORLEDOR.Instrument.Class.IcpDas_7017;
using LORLEDOR.Instrument.Class.IcpDas_7067;
using LORLEDOR.Instrument.Driver.IcpDas.Dcon_7017;
using LORLEDOR.Instrument.Driver.IcpDas.Dcon_7067;
using Xunit;

namespace LMSXChange.Tests.Dcon
{
    public class DconPointTests
    {
        [Fact]
        public void IcpDas7017Point_ScanSendsModuleReadingsThroughTheConnectionQueue()
        {
            var module = new DconModuleState(1, "7017", 8);
            module.AnalogValues[0] = 5.0;
            module.AnalogValues[4] = 12.5;
            var id = Guid.NewGuid();
            IDeviceRecord record = null;
            var received = new ManualResetEventSlim();

            using (var server = new DconModuleServer(module))
            using (var connection = DconDriverTests.Connect(server))
            using (var point = new IcpDas7017Point())
            {
                var driver = new Dcon7017Driver();
                driver.LoadDriver(connection, 1);
                point.Load(id, driver, new TestSettingCacheFactory(id), null, new TestLogger(), new TestConfiguration());
                point.OnNewSample += r => { record = r; received.Set(); };

                var changes = point.ChangeSettings(new Dictionary<string, string>
                {
                    { "Analog Channel 1 Line Number", "4" },
                    { "Analog Channel 1 Units", "mA" },
                    { "Sample Time", "1" },
                });
                Assert.All(changes, c => Assert.True(c.Value, c.Key));

                Assert.True(point.Initialize());
                Assert.True(point.Start());
                Assert.True(received.Wait(TimeSpan.FromSeconds(15)), "no sample within 15 s");
                point.Stop();

                var channel = (ChannelRecord)record.Channels.Single();
                Assert.Equal(12.5, double.Parse(channel.Value));
                Assert.Contains(module.Received, c => c == "#01");
            }
        }
    }

    public class DconAlarmTowerTests
    {
        [Fact]
        public void IcpDas7067Point_SwitchesRelaysCountedFromOneAndStoresSafeValues()
        {
            var module = new DconModuleState(2, "7067", 7) { TypeCode = "40", Outputs = 0x01 };
            var id = Guid.NewGuid();

            using (var server = new DconModuleServer(module))
            using (var connection = DconDriverTests.Connect(server))
            using (var point = new IcpDas7067Point())
            {
                var driver = new Dcon7067Driver();
                driver.LoadDriver(connection, 2);
                point.Load(id, Guid.Empty, driver, new TestSettingCacheFactory(id), null, new TestLogger(), new TestConfiguration());
                Assert.True(point.Initialize());
                point.ChangeSettings(new Dictionary<string, string>
                {
                    { "Digital_Out Channel 3 Line Number", "3" },
                    { "Digital_Out Channel 3 Label", "Red" },
                    { "Alarm Tower Alarm State", "Red" },
                });

                Assert.True(point.ChangeSettings(new Dictionary<string, string> { { "Digital_Out Channel 3 On", "true" } }).All(c => c.Value));
                Assert.Equal(0x05, module.Outputs);
                Assert.True(point.ToggleState("Alarm", false));
                Assert.Equal(0x01, module.Outputs);

                point.ChangeSettings(new Dictionary<string, string> { { "Digital_Out Safe 2", "true" } });
                Assert.Equal(0x02, module.SafeValue);
            }
        }
    }

    internal class TestConfiguration : Dictionary<string, string>, IConfigurationProvider
    {
    }

    internal class TestLogger : ILogger
    {
        public string FilePath => null;

        public LogType LoggingLevel => LogType.Debug;

        public void Log(string message, LogType level)
        {
        }
    }

    /// <summary>
    /// An in-memory setting cache holding the one instrument under test.
    /// </summary>
    internal class TestSettingCacheFactory : ISettingCacheFactory, ISettingCache
    {
        private readonly Instrument instrument;

        public TestSettingCacheFactory(Guid id)
        {
            instrument = new Instrument { Id = id };
        }

        public ISettingCache CreateSettingCache() => this;

        public IEnumerable<Instrument> SelectInstruments(Guid? id = null, Guid? connectionId = null, string location = null)
        {
            return id == null || id == instrument.Id ? new[] { instrument } : new Instrument[0];
        }

        public Instrument UpdateInstrument(Guid id, string location, Connection connection, IList<KeyValuePair<string, string>> settings)
        {
            instrument.Location = location;
            foreach (var setting in settings ?? new List<KeyValuePair<string, string>>())
                UpdateInstrumentSetting(id, setting.Key, setting.Value);
            return instrument;
        }

        public bool UpdateInstrumentSetting(Guid instrumentId, string name, string value)
        {
            var existing = instrument.InstrumentSetting.Settings.FirstOrDefault(s => s.Name.Value == name);
            if (existing == null)
            {
                existing = new InstrumentSettingKeyValue { Name = new Property { Value = name }, Value = new Property() };
                instrument.InstrumentSetting.Settings.Add(existing);
            }
            existing.Value.Value = value;
            return true;
        }

        public IEnumerable<Connection> SelectConnections(Guid? id = null, Guid? connectionId = null, string name = null) => new Connection[0];

        public LORLEDOR.Cache.Instrument.Setting.DataCollector SelectDataCollector() => throw new NotSupportedException();
        public LORLEDOR.Cache.Instrument.Setting.DataCollector CreateDataCollector(string name) => throw new NotSupportedException();
        public IEnumerable<ConnectionType> SelectConnectionTypes(string name) => throw new NotSupportedException();
        public ConnectionType CreateConnectionType(string name) => throw new NotSupportedException();
        public Connection CreateConnection(string name, ConnectionType connectionType, LORLEDOR.Cache.Instrument.Setting.DataCollector dataCollector, IList<KeyValuePair<string, string>> settings) => throw new NotSupportedException();
        public Connection UpdateConnection(Guid id, string name, IList<KeyValuePair<string, string>> settings) => throw new NotSupportedException();
        public bool DeleteConnection(IConnection connection) => throw new NotSupportedException();
        public Instrument CreateInstrument(string location, Connection connection, IList<KeyValuePair<string, string>> settings) => throw new NotSupportedException();
        public bool DeleteInstrument(Instrument instrument) => throw new NotSupportedException();
        public void BeginTransaction() { }
        public void Commit() { }
        public void RollBack() { }
        public void Dispose() { }
    }
}
