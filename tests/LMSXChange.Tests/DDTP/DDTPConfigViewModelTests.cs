using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using DDTPControls;
using DDTPDevice;
using DDTPInterface.Model.DDTPDevice;
using Database.Model;
using Microsoft.EntityFrameworkCore;
using QuaveTix.ViewModels.ConfigFiles;
using Xunit;

namespace LMSXChange.Tests.DDTP
{
    /// <summary>
    /// The DDTP configuration screens' jobs through their view models: read the device's settings,
    /// change several and save them, drive a manifold. The device is the stand-in, holding a value for
    /// every property of the command table.
    /// </summary>
    [Collection("LMSXChange.db")]
    public class DDTPConfigViewModelTests
    {
        // The view models store the instrument they open: the database is migrated first, as at start.
        public DDTPConfigViewModelTests()
        {
            Directory.CreateDirectory(ConfigDbContext.AppDataPath);
            using (var db = new ConfigDbContext())
                db.Database.Migrate();
        }

        private static Dictionary<string, string> DeviceState(params (string Name, string Value)[] values)
        {
            var table = System.Xml.Linq.XDocument.Load(typeof(DeviceInterface).Assembly
                .GetManifestResourceStream("DDTPInterface.Model.DDTPDevice.PropertiesConfig.xml"));
            var state = table.Root.Element("Main").Elements().ToDictionary(e => e.Name.LocalName, e => "1");
            foreach (var (name, value) in new[]
                     {
                         ("InstrumentSerialNumber", "1234567890"), ("SerialNumber", "ABCDEFGHIJ"), ("InstrumentVersion", "107"),
                         ("InstrumentDateUnix", "1700000000"), ("BracketMode", "0"), ("SbBracketMode", "0"), ("DipSwitchSettings", "0")
                     }.Concat(values))
            {
                state[name] = value;
            }

            return state;
        }

        [Theory]
        [InlineData("ApexR5")]
        [InlineData("ApexR5P")]
        public async Task ApexRSavesEachEditOnceAndReadsItBack(string model)
        {
            var state = DeviceState(("Model", model), ("CFG_Max_Number_Of_Channels", "2"), ("SampleTime", "60"),
                ("DisplayCFG_Analyze_Selection", "3"), ("Label0", "0.3um"), ("Label1", "0.5um"), ("Active0", "1"),
                ("Active1", "1"), ("AlarmEnable0", "0"), ("AlarmEnable1", "0"), ("AlarmHi0", "100"), ("AlarmHi1", "100"),
                ("EnableDHCP", "0"), ("SbBracketMode", "1"), ("SwitchLocation", "3"));
            using (var device = new DDTPDeviceStandIn(state))
            {
                var viewModel = new ApexRDDTPConfigViewModel(new DDTPInstrument(new DeviceInterface(device.PortName), device.PortName));
                Assert.True(await viewModel.Initialize());
                Assert.Equal(60, viewModel.Settings.SampleSettings.SampleTime);
                Assert.Equal("ABCDEFG-HIJ", viewModel.Settings.SensorSerialNumber);

                viewModel.Settings.UseSystemTime = true;
                viewModel.Settings.SampleSettings.SampleTime = 90;
                viewModel.Settings.StaticNetworkSettings.IPAddress.Address03 = "42";
                viewModel.Settings.Channels[1].AlarmHigh = "250";
                viewModel.Settings.SmartBracketLocation = "7";
                // One undo step an edit.
                Assert.Equal(5, viewModel.AuditLogger.AuditLogEntries.Count);

                int AuditRows()
                {
                    using (var db = new ConfigDbContext())
                        return db.AuditLogs.Count(a => a.ConfigFileName == viewModel.Name);
                }

                var rowsBefore = AuditRows();
                Assert.True(await viewModel.SaveChanges());
                Assert.Equal(rowsBefore + 5, AuditRows());
                Assert.False(viewModel.UnsavedChanges);
                Assert.Equal("1", device.WaitForWrite("SaveValuesCommand"));
                Assert.DoesNotContain(device.Writes, write => write.StartsWith("HoldTime|") || write.StartsWith("AlarmHi0|"));

                var readBack = new ApexRDDTPConfigViewModel(new DDTPInstrument(new DeviceInterface(device.PortName), device.PortName));
                Assert.True(await readBack.Initialize());
                Assert.InRange(readBack.Settings.InstrumentDate, System.DateTime.Now.AddMinutes(-1), System.DateTime.Now);
                Assert.Equal(90, readBack.Settings.SampleSettings.SampleTime);
                Assert.Equal("42", readBack.Settings.StaticNetworkSettings.IPAddress.Address03);
                Assert.Equal("250", readBack.Settings.Channels[1].AlarmHigh);
                Assert.Equal("7", readBack.Settings.SmartBracketLocation);
            }
        }

        // One display channel selected: the second display slot stays empty and the save still writes.
        // Display code "12" with cycles on shows the information screen, as with cycles off.
        [Fact]
        public async Task ApexRWithOneDisplayChannelSaves()
        {
            var state = DeviceState(("Model", "ApexR5"), ("CFG_Max_Number_Of_Channels", "2"), ("DisplayCFG_Analyze_Selection", "1"),
                ("Label0", "0.3um"), ("Label1", "0.5um"), ("Active0", "1"), ("Active1", "1"), ("DisplayCFG_Enabled", "1"),
                ("DisplayCFG_Byte_54", "1"), ("DisplayCFG_Byte_55", "2"));
            using (var device = new DDTPDeviceStandIn(state))
            {
                var viewModel = new ApexRDDTPConfigViewModel(new DDTPInstrument(new DeviceInterface(device.PortName), device.PortName));
                Assert.True(await viewModel.Initialize());
                Assert.Null(viewModel.Settings.Display2ndChannelSelected);
                Assert.Equal(global::QuaveTix.ViewModels.DisplaySelection.Information, viewModel.Settings.Display1stScreen);

                viewModel.Settings.SampleSettings.SampleTime = 90;
                Assert.True(await viewModel.SaveChanges());
                Assert.Equal("1", device.WaitForWrite("SaveValuesCommand"));
            }
        }

        [Fact]
        public async Task ManifoldReadsItsSettingsAndMovesToALocation()
        {
            var state = DeviceState(("Model", "Manifold32"), ("DDTPMODEL", "32"), ("MAX_SEQUENCES", "2"),
                ("SEQPOS_V14X", "0"), ("VACCUM_SOURCE", "-40000.4"), ("PURGETIME", "30"));
            using (var device = new DDTPDeviceStandIn(state))
            {
                var viewModel = new ManifoldDDTPConfigViewModel(new DDTPInstrument(new DeviceInterface(device.PortName), device.PortName));

                Assert.True(await viewModel.Initialize());
                Assert.Equal(32, viewModel.Settings.MaxManifoldLocations);
                Assert.Equal(-40000, viewModel.Settings.VacuumSettings.CurrentValue);
                Assert.Equal(30, viewModel.Settings.ManualInterfaceSettings.SampleSettings.PurgeTime);

                viewModel.MoveToLocation(5);
                Assert.Equal("5", device.WaitForWrite("MOVETOLOC"));
            }
        }
    }
}
