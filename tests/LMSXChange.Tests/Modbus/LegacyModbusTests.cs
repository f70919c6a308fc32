using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;
using System.Xml.Linq;
using LegacyPortableDriver;
using LegacyPortableDriver.Concretes;
using LORLEDOR.Communication.Modbus;
using LORLEDOR.DataStructures;
using LORLEDOR.Instrument.Class;
using LORLEDOR.Instrument.Driver;
using ModbusDevice;
using Xunit;
using ModbusDriverV149 = LORLEDOR.Instrument.Driver.Modbus_v149.ModbusDriver;
using ModbusDriverV150 = LORLEDOR.Instrument.Driver.Modbus_v150.ModbusDriver;

namespace LMSXChange.Tests.Modbus
{
    /// <summary>
    /// The legacy Modbus path over Modbus TCP to the stand-in device on 127.0.0.1: DeviceHelper's connection and
    /// driver detection, and the point joined as LegacyModbusPoint.Load joins it (LegacyModbusPoint itself does not
    /// load under Mono, its icon being a WPF BitmapImage).
    /// </summary>
    public class LegacyModbusTests : IDisposable
    {
        private ModbusTcpDevice device;
        private IModbusConnection connection;
        private IDriver driver;
        private LegacyPoint point;

        public void Dispose()
        {
            point?.Dispose();
            connection?.Dispose();
            device?.Dispose();
        }

        // The stand-in is laid out by the register map of the driver that matches its map version.
        private void StartDevice(Type driverType, uint mapVersion, byte unitId = 1)
        {
            var assembly = driverType.Assembly;
            var map = XDocument.Load(assembly.GetManifestResourceStream(assembly.GetName().Name + ".RegisterMap.xml"));
            device = new ModbusTcpDevice(map, 0, unitId);
            device.Set("Register Map Version", mapVersion);
            device.Set("Product Name", "APC");
            device.Set("Model Name", "REMOTE 5104");
            device.Set("Serial Number", 123456u);
            device.Set("Location Number", 7);
            device.Set("Sample Time", TimeSpan.FromSeconds(60));
            device.Set("Number Of Available Location Names", 200u);
            device.Set("Location Name 001", "CLEAN ROOM 1");
            foreach (var channel in new[] { "Particle Channel 001", "Particle Channel 002" })
            {
                device.Set(channel + " Enable", 1);
                device.Set(channel + " Data Type", channel.EndsWith("1") ? "0.5um" : "5.0um");
            }
        }

        private void Connect(int slaveAddress = 1)
        {
            connection = DeviceHelper.Current.GetConnection(IPAddress.Loopback, device.Port);
            driver = DeviceHelper.Current.GetModbusDriver(connection, slaveAddress);
            point = new LegacyPoint();
            point.Load(Guid.NewGuid(), driver, new MockSettingCacheFactory(), new MockDataCacheFactory(), new MockLogger(), new MockConfigurationProvider());
            Assert.True(point.Initialize());
        }

        // LegacyModbusPoint's base with the one override of it that these jobs reach: nothing is written to the
        // setting cache.
        private class LegacyPoint : ModbusPoint
        {
            protected override void SaveCacheSettings()
            {
            }
        }

        // LegacyManifoldPoint's base with the same override.
        private class LegacyManifold : global::LORLEDOR.Instrument.Class.ManifoldPoint.ManifoldPoint
        {
            protected override void SaveCacheSettings()
            {
            }
        }

        [Theory]
        [InlineData(149u, typeof(ModbusDriverV149))]
        [InlineData(150u, typeof(ModbusDriverV150))]
        public void ScanFindsTheInstrumentAndPicksTheDriverByMapVersion(uint mapVersion, Type driverType)
        {
            // Slave address 0 scans from address 1; the device answers the addresses it does not serve with an
            // exception reply.
            StartDevice(driverType, mapVersion, unitId: 3);

            Connect(slaveAddress: 0);

            Assert.IsType(driverType, driver);
            Assert.Equal(3, ((ModbusDriverV149)driver).ModbusAddress);
            Assert.Equal(mapVersion.ToString(), ((DeviceSettings)point.Structure.Settings).ModbusRegisterMap);
        }

        [Fact]
        public void AManifoldControllerIsRecognisedByItsDriver()
        {
            // As DeviceHelper finds a unified manifold controller and LegacyManifoldPoint loads and initializes it.
            StartDevice(typeof(ModbusDriverV150), 150);
            device.Set("Product Name", "CONTROLLER");
            device.Set("Model Name", "UMC");
            connection = DeviceHelper.Current.GetConnection(IPAddress.Loopback, device.Port);
            driver = DeviceHelper.Current.GetModbusDriver(connection, 1);

            using (var manifold = new LegacyManifold())
            {
                manifold.Load(Guid.NewGuid(), driver, new MockSettingCacheFactory(), new MockDataCacheFactory(), new MockLogger(), new MockConfigurationProvider());

                Assert.IsType<global::LORLEDOR.Instrument.Driver.Modbus_v150.Concretes.ManifoldDriver>(driver);
                Assert.Equal(global::LORLEDOR.Core.CompatibilityMatch.SaleableDriver, driver.GetDriverCompatibility());
                Assert.True(manifold.Initialize());
            }
        }

        // An Apex's status poll, as its heartbeat runs it, with the messages it sends.
        private class Apex : global::LORLEDOR.Instrument.Class.ApexPoint.ApexPoint
        {
            public readonly List<string> Messages = new List<string>();

            public void Poll() => LoadStatus();

            protected override void SendMessage(global::LORLEDOR.Core.MessageType type, bool success, object data, string message) => Messages.Add(message);
        }

        [Fact]
        public void AnApexReportsSettingsChangedOnTheInstrument()
        {
            StartDevice(typeof(ModbusDriverV150), 150);
            device.Set("Model Name", "APEX P5");
            device.Set("Last Setting Change Timestamp", new DateTimeOffset(2026, 1, 2, 3, 0, 0, TimeSpan.Zero));
            connection = DeviceHelper.Current.GetConnection(IPAddress.Loopback, device.Port);
            driver = DeviceHelper.Current.GetModbusDriver(connection, 1);

            var id = Guid.NewGuid();
            using (var apex = new Apex())
            {
                apex.Load(id, driver, new DataCollectorExample.MemorySettingCacheFactory { Instruments = { new global::LORLEDOR.Cache.Instrument.Setting.Instrument { Id = id } } }, new MockDataCacheFactory(), new MockLogger(), new MockConfigurationProvider());
                Assert.True(apex.Initialize());
                apex.Poll();
                apex.Messages.Clear();

                // The sample time is changed on the instrument, which stamps the change.
                device.Set("Sample Time", TimeSpan.FromSeconds(120));
                device.Set("Last Setting Change Timestamp", new DateTimeOffset(2026, 1, 2, 3, 5, 0, TimeSpan.Zero));
                apex.Poll();

                Assert.Contains(apex.Messages, m => m.StartsWith("Status Change"));
            }
        }

        [Fact]
        public void SettingsAndStatusAreReadFromTheInstrument()
        {
            StartDevice(typeof(ModbusDriverV149), 149);
            device.Set("Device Status", 1 << 2); // New Data

            Connect();

            var settings = point.Structure.Settings;
            Assert.Equal("REMOTE 5104", settings.ModelName);
            Assert.Equal("123456", settings.SerialNumber);
            Assert.Equal(7, settings.Location);
            Assert.Equal((uint?)60, settings.SampleTime);
            Assert.Equal(new[] { "0.5um", "5.0um" }, point.Structure.Channels.Select(c => c.Label));
            Assert.True(point.Structure.Status.NewData);
            Assert.False(point.Structure.Status.Running);
        }

        [Fact]
        public void ClockIsSetAndReadBack()
        {
            StartDevice(typeof(ModbusDriverV149), 149);
            Connect();
            var time = DateTimeOffset.Now.AddHours(-5);

            Assert.True(point.UpdateClock(time));

            Assert.InRange((device.Clock - time.LocalDateTime).TotalSeconds, -5, 5);
            Assert.InRange(((DateTimeOffset)driver.Read("Clock").Data - time).TotalSeconds, -5, 5);
        }

        [Fact]
        public void BufferedRecordsAreDownloadedByRecordIndex()
        {
            StartDevice(typeof(ModbusDriverV149), 149);
            var start = new DateTimeOffset(DateTime.Now.Date.AddHours(8));
            for (var i = 0; i < 3; i++)
            {
                device.AddRecord(new Dictionary<string, object>
                {
                    { "Data Timestamp", start.AddMinutes(i) },
                    { "Data Sample Time", TimeSpan.FromSeconds(60) },
                    { "Data Location", 10 + i },
                    { "Data Status", i == 1 ? 1 : 0 }, // Threshold High on the second record
                    { "Valid Particle Channels", 3 },
                    { "Particle Channel 001 Data", (uint)(100 + i) },
                    { "Particle Channel 002 Data", (uint)(10 + i) }
                });
            }

            Connect();
            var received = new BlockingCollection<IDeviceRecord>();
            point.OnNewSample += received.Add;

            point.StartFullCacheDownload();
            var records = Enumerable.Range(0, 3).Select(_ => received.TryTake(out var r, 15000) ? r : null).OrderBy(r => r?.TimeStamp).ToList();

            Assert.Equal(new int?[] { 10, 11, 12 }, records.Select(r => r?.Location));
            Assert.Equal(new DateTimeOffset?[] { start, start.AddMinutes(1), start.AddMinutes(2) }, records.Select(r => r.TimeStamp));
            Assert.Equal(new[] { "101", "11" }, records[1].Channels.Cast<ChannelRecord>().Select(c => c.Value));
            Assert.Contains("Threshold High", records[1].Channels.Cast<ChannelRecord>().First().FaultList);
        }

        [Fact]
        public void LocationNamesAreReadAndUpdated()
        {
            StartDevice(typeof(ModbusDriverV149), 149);
            Connect();

            // Read ten at a time, as the legacy points do.
            var keys = driver.Settings.Keys.Where(k => k.StartsWith("Location Name ")).ToList();
            var names = Enumerable.Range(0, (keys.Count + 9) / 10).SelectMany(b => driver.Read(keys.Skip(10 * b).Take(10))).ToDictionary(n => n.Key, n => n.Value);
            var second = names["Location Name 002"];
            second.Data = "GOWNING";
            var written = driver.Write(new[] { second });

            Assert.Equal(200, names.Count);
            Assert.Equal("CLEAN ROOM 1", names["Location Name 001"].Data);
            Assert.True(written.Single().Value);
            Assert.Equal("GOWNING", device.Get("Location Name 002"));
        }
    }

    public class RACPointTests
    {
        private class Rac : RACPoint
        {
            public bool Change(string key, string value) => ChangeSetting(new KeyValuePair<string, string>(key, value));
        }

        [Fact]
        public void SettingsOtherThanTheSampleCycleAndTimeReachTheBasePoint()
        {
            var point = new Rac();

            Assert.True(point.Change("Location Number", "7"));
            Assert.Equal(7, point.Structure.Settings.Location);
        }
    }
}
