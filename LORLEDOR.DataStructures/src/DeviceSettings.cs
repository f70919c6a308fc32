using System;
using System.Collections.Generic;

namespace LORLEDOR.DataStructures
{
    public interface IDeviceSettings
    {
        int Location { get; set; }

        IList<DeviceSetting> ExtendedSettings { get; set; }

        string ModelName { get; set; }

        string SerialNumber { get; set; }

        string ProductName { get; set; }

        string FirmwareVersion { get; set; }

        string FlowRate { get; set; }

        string SlaveAddress { get; set; }

        uint? HoldTime { get; set; }

        uint? InitialDelay { get; set; }

        uint? IntendedSampleTime { get; set; }

        uint? SampleCycles { get; set; }

        uint? SampleTime { get; set; }

        int RecordCount { get; set; }

        DateTimeOffset? NextSampleTime { get; set; }

        DateTimeOffset? CalibrationDueDate { get; set; }
    }

    public class DeviceSettings : IDeviceSettings
    {
        public DeviceSettings()
        {
            ExtendedSettings = new List<DeviceSetting>();
        }

        public int Location { get; set; }

        public IList<DeviceSetting> ExtendedSettings { get; set; }

        public string ModelName { get; set; }

        public string SerialNumber { get; set; }

        public string ProductName { get; set; }

        public string FirmwareVersion { get; set; }

        public string FlowRate { get; set; }

        public string ModbusRegisterMap { get; set; }

        public string SlaveAddress { get; set; }

        public uint? HoldTime { get; set; }

        public uint? InitialDelay { get; set; }

        public uint? IntendedSampleTime { get; set; }

        public uint? SampleCycles { get; set; }

        public uint? SampleTime { get; set; }

        public int RecordCount { get; set; }

        public DateTimeOffset? NextSampleTime { get; set; }

        public DateTimeOffset? LastSampleTime { get; set; }

        public DateTimeOffset? CalibrationDueDate { get; set; }

        public DeviceSettings ShallowCopy()
        {
            return (DeviceSettings)MemberwiseClone();
        }
    }
}
