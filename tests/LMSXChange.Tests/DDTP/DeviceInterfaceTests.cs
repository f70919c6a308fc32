using System.Collections.Generic;
using DDTPDevice;
using DDTPInterface.Model.DDTPDevice;
using Xunit;

namespace LMSXChange.Tests.DDTP
{
    /// <summary>
    /// A DDTP property read and write through DeviceInterface as the DDTP view models call it (by
    /// name), against a device stand-in on a pseudo-terminal.
    /// </summary>
    public class DeviceInterfaceTests
    {
        [Fact]
        public void ReadsAChannelPropertyWithTheChannelNumberAppended()
        {
            using (var device = new DDTPDeviceStandIn(new Dictionary<string, string> { { "Label2", "0.5um" } }))
            {
                var dev = new DeviceInterface(device.PortName);
                try
                {
                    Assert.Equal("0.5um", dev[2, $"{DeviceInterface.ParticleChannelProperties.Label}"]);
                }
                finally
                {
                    dev.Close();
                }
            }
        }

        [Fact]
        public void WritesANamedPropertyAsCommandAndValue()
        {
            using (var device = new DDTPDeviceStandIn(new Dictionary<string, string>()))
            {
                var dev = new DeviceInterface(device.PortName);
                dev[$"{DeviceInterface.Properties.SampleTime}"] = "60";
                dev[1, $"{DeviceInterface.ParticleChannelProperties.AlarmHi}"] = "1000";

                Assert.Equal("60", device.WaitForWrite("SampleTime"));
                Assert.Equal("1000", device.WaitForWrite("AlarmHi1"));
            }
        }

        [Fact]
        public void ANameMissingFromTheTableReadsNullWithoutAsking()
        {
            using (var device = new DDTPDeviceStandIn(new Dictionary<string, string> { { "NoSuchName", "x" } }))
            {
                var dev = new DeviceInterface(device.PortName);
                Assert.Null(dev["NoSuchName"]);
            }
        }
    }
}
