using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using DconModule;
using LegacyPortableDriver.Concretes;
using DataCollectorExample;
using LORLEDOR.Cache.Instrument.Setting;
using LORLEDOR.DataStructures;
using LORLEDOR.Instrument.Class.Concretes;
using LORLEDOR.Instrument.Class.IcpDas_7017;
using LORLEDOR.Instrument.Class.IcpDas_7067;
using LORLEDOR.Instrument.Driver.IcpDas.Dcon_7017;
using LORLEDOR.Instrument.Driver.IcpDas.Dcon_7017mC;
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
                point.Load(id, driver, new MemorySettingCacheFactory { Instruments = { new Instrument { Id = id } } }, null, new MockLogger(), new MockConfigurationProvider());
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

        [Fact]
        public void IcpDas7017mCPoint_IsCreatedWhereTheLocalZoneIsEastOfUtc()
        {
            var zone = Environment.GetEnvironmentVariable("TZ");
            Environment.SetEnvironmentVariable("TZ", "Asia/Tokyo");
            TimeZoneInfo.ClearCachedData();
            try
            {
                Assert.Equal(TimeSpan.FromHours(9), TimeZoneInfo.Local.BaseUtcOffset);

                new IcpDas7017mCPoint().Dispose();
            }
            finally
            {
                Environment.SetEnvironmentVariable("TZ", zone);
                TimeZoneInfo.ClearCachedData();
            }
        }

        [Fact]
        public void IcpDas7017mCPoint_ReportsAChannelDataCodeTheModuleRefuses()
        {
            var module = new DconModuleState(1, "7017mC16", 16) { SupportedTypeCodes = new[] { "07", "0D", "1A" } };
            var id = Guid.NewGuid();

            using (var server = new DconModuleServer(module))
            using (var connection = DconDriverTests.Connect(server))
            using (var point = new IcpDas7017mCPoint())
            {
                var driver = new Dcon7017mCDriver();
                driver.LoadDriver(connection, 1);
                point.Load(id, Guid.Empty, driver, new MemorySettingCacheFactory { Instruments = { new Instrument { Id = id } } }, null, new MockLogger(), new MockConfigurationProvider());
                Assert.True(point.Initialize());

                Assert.True(point.ChangeSettings(new Dictionary<string, string> { { "Channel Data Code", "0D" } }).First(c => c.Key == "Channel Data Code").Value);
                Assert.All(module.ChannelTypeCodes, c => Assert.Equal("0D", c));

                Assert.False(point.ChangeSettings(new Dictionary<string, string> { { "Channel Data Code", "08" } }).First(c => c.Key == "Channel Data Code").Value);
                Assert.All(module.ChannelTypeCodes, c => Assert.Equal("0D", c));
            }
        }

        [Fact]
        public void IcpDas7017mCPoint_DefersAClockCorrectionToTomorrowWhenTodaysTimeHasPassed()
        {
            // The module clock runs 30 s behind: above the 10 s tolerance, below an instant update.
            var module = new DconModuleState(1, "7017mC16", 16) { ClockOffset = TimeSpan.FromSeconds(-30) };
            var id = Guid.NewGuid();

            using (var server = new DconModuleServer(module))
            using (var connection = DconDriverTests.Connect(server))
            using (var point = new ClockCheckedPoint())
            {
                // 00:00:01 has passed today, save in the day's first second.
                point.ClockUpdateTime = TimeSpan.FromSeconds(1);
                var driver = new Dcon7017mCDriver();
                driver.LoadDriver(connection, 1);
                point.Load(id, Guid.Empty, driver, new MemorySettingCacheFactory { Instruments = { new Instrument { Id = id } } }, null, new MockLogger(), new MockConfigurationProvider());
                Assert.True(point.Initialize());

                point.CheckClock();

                Assert.True(point.ClockUpdatePending);
                Assert.DoesNotContain(module.Received.ToArray(), c => c.StartsWith("$01LK2"));
            }
        }

        private class ClockCheckedPoint : IcpDas7017mCPoint
        {
            public bool ClockUpdatePending => clockUpdateTimer.Enabled;

            public void CheckClock()
            {
                CheckInstrumentClock();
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
                point.Load(id, Guid.Empty, driver, new MemorySettingCacheFactory { Instruments = { new Instrument { Id = id } } }, null, new MockLogger(), new MockConfigurationProvider());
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
}
