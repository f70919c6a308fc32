using System;
using System.Threading.Tasks;
using BrivaTia.Communication.Concretes;
using BrivaTia.Instrument.JsonInterfaces;
using BrivaTia.v200;
using BrivaTia.v200.Concretes;
using GalriNorInstrumentStandIn;
using Newtonsoft.Json.Linq;
using Xunit;

namespace LMSXChange.Tests.InstrumentVersions
{
    /// <summary>
    /// Connecting as the configuration manager does (ApexFactory.Connect): the firmware picks the
    /// driver, which reads the configuration with its settings from the stand-in instrument and
    /// writes a changed configuration back.
    /// </summary>
    public class InstrumentVersionTests
    {
        [Theory]
        [InlineData("2.0.4", typeof(global::BrivaTia.v200.GalriNorInstrument), typeof(global::BrivaTia.v200.Concretes.InstrumentConfig), typeof(global::BrivaTia.v200.Concretes.InstrumentSettings))]
        [InlineData("2.1.0", typeof(global::BrivaTia.v210.GalriNorInstrument), typeof(global::BrivaTia.v210.Concretes.InstrumentConfig), typeof(global::BrivaTia.v210.Concretes.InstrumentSettings))]
        [InlineData("2.2.3", typeof(global::BrivaTia.v220.GalriNorInstrument), typeof(global::BrivaTia.v220.Concretes.InstrumentConfig), typeof(global::BrivaTia.v210.Concretes.InstrumentSettings))]
        [InlineData("2.3.1", typeof(global::BrivaTia.v230.GalriNorInstrument), typeof(global::BrivaTia.v230.Concretes.InstrumentConfig), typeof(global::BrivaTia.v230.Concretes.InstrumentSettings))]
        [InlineData("2.4.0", typeof(global::BrivaTia.v240.GalriNorInstrument), typeof(global::BrivaTia.v240.Concretes.InstrumentConfig), typeof(global::BrivaTia.v240.Concretes.InstrumentSettings))]
        [InlineData("2.5.2", typeof(global::BrivaTia.v250.GalriNorInstrument), typeof(global::BrivaTia.v250.Concretes.InstrumentConfig), typeof(global::BrivaTia.v250.Concretes.InstrumentSettings))]
        [InlineData("2.6.1", typeof(global::BrivaTia.v260.GalriNorInstrument), typeof(global::BrivaTia.v260.Concretes.InstrumentConfig), typeof(global::BrivaTia.v260.Concretes.InstrumentSettings))]
        public async Task FirmwarePicksTheDriverThatReadsAndWritesTheConfiguration(string firmware, Type driverType, Type configType, Type settingsType)
        {
            var state = InstrumentServer.NewState("Cleanroom 1", "GalriNor 3016", "20461", firmware);
            state["location"] = new JArray(new JObject { ["name"] = "Fill line", ["locationNumber"] = 1, ["type"] = "userGenerated" });
            state["instrumentConfig"] = new JObject { ["configName"] = "Line 1" };
            using (var server = new InstrumentServer(0, state))
            {
                server.Start();
                var info = new AutoDiscoverResponse { DeviceIp = "127.0.0.1", Port = server.Port.ToString() };

                var instrument = (IGalriNorInstrumentWithStandardConcretes)await ApexFactory.Connect(info, false, 20000);
                var config = await instrument.GetConfig();

                Assert.IsType(driverType, instrument);
                Assert.IsType(configType, config);
                Assert.IsType(settingsType, config.Settings);
                Assert.Equal("Line 1", config.ConfigName);
                Assert.Equal("Cleanroom 1", (string)settingsType.GetProperty("instrumentName").GetValue(config.Settings));

                config.ConfigName = "Line 2";
                var result = await instrument.UpdateConfig(config);
                await instrument.Close(false, false, false);

                Assert.NotNull(result);
                Assert.Equal("Line 2", (string)server.State["instrumentConfig"]["configName"]);
                Assert.Equal("Fill line", (string)server.State["location"][0]["name"]);
            }
        }

        [Fact]
        public void CleanConfigKeepsOnlyUserGeneratedEntriesWithoutIds()
        {
            var config = new global::BrivaTia.v260.Concretes.InstrumentConfig
            {
                Locations = new System.Collections.ObjectModel.ObservableCollection<Location>
                {
                    new Location { name = "Default", type = "default", id = "1" },
                    new Location { name = "Fill line", type = "userGenerated", id = "2" }
                },
                Users = new System.Collections.ObjectModel.ObservableCollection<global::BrivaTia.v210.Concretes.User>
                {
                    new global::BrivaTia.v210.Concretes.User { username = "template", type = "template" },
                    new global::BrivaTia.v210.Concretes.User { username = "service", type = "system", id = "7" }
                }
            };

            global::BrivaTia.v260.GalriNorInstrument.CleanConfig(config);

            Assert.Equal("Fill line", Assert.Single(config.Locations).name);
            Assert.Null(config.Locations[0].id);
            Assert.Equal("service", Assert.Single(config.Users).username);
            Assert.Null(config.Users[0].id);
        }
    }
}
