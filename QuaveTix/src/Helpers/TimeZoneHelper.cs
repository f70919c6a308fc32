/*
 * Maps an hhmm-style integer UTC offset to a system time zone with that base offset, and back.
 */
using System;
using System.Linq;

namespace QuaveTix.Helpers
{
    public static class TimeZoneHelper
    {
        public static TimeZoneInfo GalriNorTimeZoneToTimeZoneInfo(int galriNorTimeZone)
        {
            // E.g. 530 gives 5 h 30 min; -530 gives -5 h -30 min.
            var intMinute = galriNorTimeZone % 100;
            var intHour = galriNorTimeZone / 100;
            TimeSpan tzTimeSpan = new TimeSpan(intHour, intMinute, 0);
            // Null if no zone matches.
            return TimeZoneInfo.GetSystemTimeZones().FirstOrDefault(x => x.BaseUtcOffset == tzTimeSpan);
        }

        public static int TimeZoneInfoToGalriNorTimeZone(TimeZoneInfo timeZoneInfo)
        {
            var strTimeZoneInfo = timeZoneInfo.BaseUtcOffset.ToString().Split(':');
            return Convert.ToInt32(strTimeZoneInfo[0] + strTimeZoneInfo[1]);
        }
    }
}
