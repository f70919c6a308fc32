using System;
using System.Collections.Generic;
using System.Linq;
using DconModule;
using LORLEDOR.Communication.IcpDas.Dcon.Concretes;
using LORLEDOR.Core;
using LORLEDOR.Instrument.Driver.IcpDas;
using LORLEDOR.Instrument.Driver.IcpDas.Dcon_7017;
using LORLEDOR.Instrument.Driver.IcpDas.Dcon_7017mC;
using Xunit;

namespace LMSXChange.Tests.Dcon
{
    public class DconDriverTests
    {
        /// <summary>
        /// A DCON TCP connection to the stand-in module server on 127.0.0.1.
        /// </summary>
        internal static DconConnectionTcp Connect(DconModuleServer server)
        {
            var connection = new DconConnectionTcp();
            Assert.True(connection.LoadConnection(ConnectionTypes.TcpDcon, new Dictionary<string, string>
            {
                { "IP Address", "127.0.0.1" },
                { "Port", server.Port.ToString() },
            }));
            return connection;
        }

        [Fact]
        public void Dcon7017mCDriver_StartsLoggerAndReadsRecordsAtTheReadingIndex()
        {
            var module = new DconModuleState(1, "7017mC16", 16);
            module.AddRecord(new DateTime(2026, 1, 2, 3, 4, 5), Enumerable.Range(0, 16).Select(i => i + 0.25).ToArray());
            module.AddRecord(new DateTime(2026, 1, 2, 3, 4, 35), Enumerable.Range(0, 16).Select(i => i + 0.5).ToArray());

            using (var server = new DconModuleServer(module))
            using (var connection = Connect(server))
            {
                var driver = new Dcon7017mCDriver();
                driver.LoadDriver(connection, 1);

                Assert.True(driver.Initialize());
                Assert.Equal(1, module.BufferCommand);
                Assert.Equal(1, module.OverwriteMode);
                Assert.Equal(16, driver.Channels.Count(c => c.ChannelType == "Analog"));

                var index = driver.GetSetting("Reading Index");
                index.Data = 1u;
                Assert.True(driver.Write(index));
                var samples = driver.GetSamples(null);

                Assert.Equal(16, samples.Count);
                Assert.Equal(3.5, (double)samples.Single(s => s.ChannelNumber == 3).Data);
                Assert.Equal(new DateTime(2026, 1, 2, 3, 4, 35), samples[0].Timestamp.DateTime);
                Assert.Equal(30u, samples[0].SampleTime);
            }
        }

        [Theory]
        [InlineData(typeof(Dcon7017Driver), "7017mC16", CompatibilityMatch.Partial)]
        [InlineData(typeof(Dcon7017mCDriver), "7017mC16", CompatibilityMatch.Exact)]
        [InlineData(typeof(Dcon7017mCDriver), "7017", CompatibilityMatch.None)]
        public void Drivers_MatchTheModuleName(Type driverType, string moduleName, CompatibilityMatch expected)
        {
            using (var server = new DconModuleServer(new DconModuleState(1, moduleName, 8)))
            using (var connection = Connect(server))
            {
                var driver = (DconDriver)Activator.CreateInstance(driverType);
                driver.LoadDriver(connection, 1);

                Assert.Equal(expected, driver.GetDriverCompatibility());
            }
        }

        [Fact]
        public void Connection_SilentModuleTimesOut()
        {
            using (var server = new DconModuleServer(new DconModuleState(1, "7017", 8)))
            using (var connection = Connect(server))
            {
                var driver = new Dcon7017Driver();
                driver.LoadDriver(connection, 5);

                Assert.Throws<TimeoutException>(() => driver.Read("Module Name"));
            }
        }
    }
}
