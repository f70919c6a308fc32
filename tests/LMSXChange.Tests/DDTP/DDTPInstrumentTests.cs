using System.Collections.Generic;
using DDTPControls;
using DDTPDevice;
using DDTPInterface.Model.DDTPDevice;
using Xunit;

namespace LMSXChange.Tests.DDTP
{
    /// <summary>
    /// Connecting a DDTP instrument over its serial port, as the connection window does: the
    /// instrument's identity is read from the device through the command table.
    /// </summary>
    public class DDTPInstrumentTests
    {
        [Fact]
        public void ConnectingReadsTheInstrumentsIdentityFromTheDevice()
        {
            var state = new Dictionary<string, string>
            {
                { "Model", "ApexR5" },
                { "InstrumentSerialNumber", "1234567890" },
                { "InstrumentVersion", "107" }
            };
            using (var device = new DDTPDeviceStandIn(state))
            {
                using (var instrument = new DDTPInstrument(new DeviceInterface(device.PortName), device.PortName))
                {
                    Assert.Equal("ApexR5", instrument.ModelName);
                    Assert.Equal("1234567890", instrument.SerialNumber);
                    Assert.Equal(107, instrument.Firmware);
                    Assert.Equal(device.PortName, instrument.ConnectionName);
                }
            }
        }
    }
}
