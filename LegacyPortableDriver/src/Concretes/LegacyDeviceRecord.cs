/*
 * Extends a device record with an alarm flag, and can be built from an existing record by
 * assigning over its channels, settings, status, location, times and type.
 */
using LORLEDOR.DataStructures;

namespace LegacyPortableDriver.Concretes
{
    public class LegacyDeviceRecord : DeviceRecord
    {
        public bool InAlarm { get; set; }

        public LegacyDeviceRecord() {}
        
        /// <summary>
        /// InAlarm is not taken from the given record, so it starts false.
        /// </summary>
        public LegacyDeviceRecord(IDeviceRecord record)
        {
            Channels = record.Channels;
            InstrumentSettings = record.InstrumentSettings;
            InstrumentStatus = record.InstrumentStatus;
            Location = record.Location;
            SampleTime = record.SampleTime;
            TimeStamp = record.TimeStamp;
            Type = record.Type;
        }
    }
}
