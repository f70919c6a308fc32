/*
 * Numbers the columns a data table can show, with explicit values from 0 to 28, so each number
 * stays fixed even if members are reordered.
 */
namespace Database.Model
{
    public enum DataTableColumnSelection
    {
        Timestamp = 0,
        Model = 1,
        SerialNumber = 2,
        Name = 3,
        Group = 4,
        Location = 5,
        SamplePlan = 6,
        Preset = 7,
        Certification = 8,
        Username = 9,

        Alerts = 10,
        Alarm = 11,
        Warning = 12,
        Faults = 13,
        FlowFault = 14,
        LaserFault = 15,
        ServiceFault = 16,
        SampleTime = 17,

        SampleVolumeFT3 = 18,
        SampleVolumeM3 = 19,
        SampleVolumeL = 20,
        SampleVolumeML = 21,
        IaqUgPerM3 = 22,
        IaqPM = 23,
        IaqTPM = 24,
        IaqParticleDensityGPerML = 25,

        /// <summary>
        /// DataTag and the two analog members take 26 to 28 after the Iaq block, so a new member
        /// needs the next free number, 29.
        /// </summary>
        DataTag = 26,

        AnalogAlarm = 27,
        AnalogWarning = 28,
    }
}
