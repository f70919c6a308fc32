using System;
using System.IO;
using System.Linq;
using LORLEDOR.Communication;
using LORLEDOR.Dynamic.FileManager;
using LORLEDOR.Instrument.Class;
using LORLEDOR.Instrument.Driver;
using Xunit;

namespace LMSXChange.Tests.Lorledor
{
    public class PluginSearchTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "lmsx-plugins-" + Guid.NewGuid().ToString("N"));

        public PluginSearchTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        private void Copy(Type type, string fileName)
        {
            File.Copy(type.Assembly.Location, Path.Combine(folder, fileName));
        }

        [Fact]
        public void PluginsAreFoundByTheirFileNamesAndOtherFilesAreSkipped()
        {
            Copy(typeof(global::LORLEDOR.Communication.Modbus.ModbusConnectionTcp), "LORLEDOR.Communication.Modbus.dll");
            Copy(typeof(global::LORLEDOR.Instrument.Driver.Modbus_v149.ModbusDriver), "LORLEDOR.Instrument.Driver.Modbus_v149.dll");
            Copy(typeof(GenericPoint), "LORLEDOR.Instrument.Class.dll");
            // A driver library under another name, and a file by the pattern that is no assembly.
            Copy(typeof(global::LORLEDOR.Instrument.Driver.Modbus_v150.ModbusDriver), "Modbus_v150.dll");
            File.WriteAllText(Path.Combine(folder, "LORLEDOR.Instrument.Driver.Broken.dll"), "not an assembly");
            var fileManager = new FileManager();

            var connections = fileManager.GetAssemblyTypes<ICommunicationConnection>("LORLEDOR.Communication.*.dll", folder).Select(t => t.Item1.Name);
            var drivers = fileManager.GetAssemblyTypes<IDriver>("LORLEDOR.Instrument.Driver.*.dll", folder).Select(t => t.Item1.FullName);
            var points = fileManager.GetAssemblyTypes<IInstrumentPoint>("LORLEDOR.Instrument.Class*.dll", folder).Select(t => t.Item1.Name).ToList();

            Assert.Equal(new[] { "ModbusConnectionTcp", "ModbusSerial" }, connections.OrderBy(n => n));
            Assert.Contains("LORLEDOR.Instrument.Driver.Modbus_v149.ModbusDriver", drivers);
            Assert.DoesNotContain(drivers, d => d.Contains("Modbus_v150"));
            Assert.Contains("GenericPoint", points);
            Assert.Contains("ApexPoint", points);
        }
    }
}
