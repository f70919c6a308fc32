using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using DataCollectorExample;
using LegacyPortableDriver.Concretes;
using LORLEDOR.Communication.Modbus;
using LORLEDOR.Core;
using LORLEDOR.DataStructures;
using LORLEDOR.Instrument.Class;
using LORLEDOR.Instruments;
using ModbusDevice;
using Xunit;

namespace LMSXChange.Tests.Lorledor
{
    /// <summary>
    /// The data collector node (InstrumentController) over Modbus TCP to the stand-in device on
    /// 127.0.0.1: the connection, driver and point are found by the plug-in search and chosen by
    /// compatibility against the configured level.
    /// </summary>
    public class DataCollectorTests : IDisposable
    {
        private readonly MockConfigurationProvider configuration = new MockConfigurationProvider();
        private readonly MemorySettingCacheFactory settings = new MemorySettingCacheFactory();
        private ModbusTcpDevice device;
        private InstrumentController controller;

        public void Dispose()
        {
            controller?.Dispose();
            device?.Dispose();
        }

        private IInstrumentPoint AddInstrument(uint mapVersion, string product, string model)
        {
            var driver = typeof(global::LORLEDOR.Instrument.Driver.Modbus_v150.ModbusDriver).Assembly;
            device = new ModbusTcpDevice(XDocument.Load(driver.GetManifestResourceStream(driver.GetName().Name + ".RegisterMap.xml")), 0, 1);
            device.Set("Register Map Version", mapVersion);
            device.Set("Product Name", product);
            device.Set("Model Name", model);
            device.Set("Serial Number", 4711u);

            controller = new InstrumentController(configuration, new MockLogger(), settings, new MockDataCacheFactory());
            var connection = controller.AddConnection("Line 1", ConnectionTypes.ModbusTCP, new Dictionary<string, string>
            {
                ["IPAddress"] = "127.0.0.1",
                ["Port"] = device.Port.ToString(),
            });
            Assert.IsType<ModbusConnectionTcp>(connection.Connection);

            return controller.AddInstrument("1", connection, new Dictionary<string, string> { ["Slave Address"] = "1" });
        }

        [Theory]
        [InlineData("APEX P5", typeof(global::LORLEDOR.Instrument.Class.ApexPoint.ApexPoint))]
        [InlineData("REMOTE 5104", typeof(ModbusPoint))]
        public void AnInstrumentGetsTheBestDriverAndPoint(string model, Type pointType)
        {
            // Map 1.50 is Exact for the v1.50 driver only; the UMC manifold driver reports FreeDriver.
            // ApexPoint (BestMatch) goes before GenericPoint (Full) and ModbusPoint (Partial); a Remote is Full for
            // both ModbusPoint and GenericPoint, and the generic point, the fallback, loses the tie.
            var point = AddInstrument(150, "APC", model);

            Assert.IsType(pointType, point);
            Assert.IsType<global::LORLEDOR.Instrument.Driver.Modbus_v150.ModbusDriver>(point.Driver);
            Assert.Same(point, controller.FindInstrument(point.Id));
        }

        [Fact]
        public void ADriverBelowTheConfiguredLevelIsRefused()
        {
            // No driver takes map 1.37; the manifold driver's FreeDriver is below Only, so the
            // instrument is kept on the generic point without a driver.
            var point = AddInstrument(137, "APC", "APEX P5");

            Assert.IsType<GenericPoint>(point);
            Assert.Null(point.Driver);
        }

        [Fact]
        public void APointBelowTheConfiguredLevelIsRefused()
        {
            // A Remote is a Full match for ModbusPoint and GenericPoint, below Exact: no point is
            // made, and AddInstrument returns null instead of failing. The instrument stays stored,
            // and the next start leaves it out instead of failing.
            configuration["LORLEDOR.Instrument.Class.PointManager.CompatibilityLevel"] = CompatibilityMatch.Exact.ToString();

            Assert.Null(AddInstrument(149, "APC", "REMOTE 5104"));
            Assert.Empty(controller.Instruments);
            Assert.Single(settings.Instruments);
            using (var restarted = new InstrumentController(configuration, new MockLogger(), settings, new MockDataCacheFactory()))
                Assert.Empty(restarted.Instruments);
        }
    }

    /// <summary>
    /// Live samples of a socket instrument (GalriNor) as the driver hands them to the point.
    /// </summary>
    public class SocketPointTests
    {
        private class LivePoint : SocketPoint
        {
            public override bool Initialize() => true;

            public void Receive(DateTimeOffset time) => RecievedSample(new DeviceRecord { TimeStamp = time, InstrumentSettings = new DeviceSettings() });

            public int QueuedGaps => bufferQueue.Count;
        }

        [Fact]
        public void ALiveSampleAfterAGapQueuesTheMissingSpan()
        {
            var point = new LivePoint();
            var start = new DateTimeOffset(2026, 1, 2, 3, 0, 0, TimeSpan.Zero);

            point.Receive(start);
            point.Receive(start.AddMinutes(5));

            Assert.Equal(1, point.QueuedGaps);
        }
    }
}
