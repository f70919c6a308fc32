using System;
using System.Collections.Generic;
using System.Linq;
using BrivaTia.Communication.AutoDiscovery;
using BrivaTia.Communication.Concretes;

namespace DDTPControls
{
    /// <summary>
    /// One instrument found both ways: over its DDTP serial port and by network discovery. It
    /// keeps one entry of each kind; the identity comes from the first one found.
    /// </summary>
    public class DualInstrument : ILorledorInstrument
    {
        private readonly List<ILorledorInstrument> supportedInstruments = new List<ILorledorInstrument>();

        public DualInstrument(DDTPInstrument instrument)
        {
            AddInstrument(instrument);
        }

        public DualInstrument(AutoDiscoverResponse instrument)
        {
            AddInstrument(instrument);
        }

        public IEnumerable<ILorledorInstrument> SupportedInstruments => supportedInstruments;

        /// <summary>
        /// Adds a connection to the instrument; a newer one of a kind already held replaces it.
        /// </summary>
        public void AddInstrument(ILorledorInstrument instrument)
        {
            var existing = supportedInstruments.FirstOrDefault(supported => supported.GetType() == instrument.GetType());
            if (existing != null)
            {
                supportedInstruments.Remove(existing);
                if (!ReferenceEquals(existing, instrument))
                {
                    existing.Dispose();
                }
            }

            supportedInstruments.Add(instrument);

            DeviceIp = DeviceIp ?? instrument.DeviceIp;
            Location = Location ?? instrument.Location;
            MacAddress = MacAddress ?? instrument.MacAddress;
            ModelName = ModelName ?? instrument.ModelName;
            Name = Name ?? instrument.Name;
            Port = Port ?? instrument.Port;
            SerialNumber = SerialNumber ?? instrument.SerialNumber;
            LastContact = instrument.LastContact;
        }

        public string DeviceIp { get; set; }

        public string Location { get; set; }

        public string MacAddress { get; set; }

        public string ModelName { get; set; }

        public string Name { get; set; }

        public string Port { get; set; }

        public string SerialNumber { get; set; }

        public string ConnectionName => DeviceIp;

        public DateTime LastContact { get; set; }

        public bool IsIpBased => supportedInstruments.Any(instrument => instrument.IsIpBased);

        public bool IsUsbBased => supportedInstruments.Any(instrument => instrument.IsUsbBased);

        public bool IsSerialPortBased => supportedInstruments.Any(instrument => instrument.IsSerialPortBased);

        public string RunningStatus => supportedInstruments.Select(instrument => instrument.RunningStatus).FirstOrDefault(status => status != null);

        public void Dispose()
        {
            supportedInstruments.ForEach(instrument => instrument.Dispose());
        }
    }
}
