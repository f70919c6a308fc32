namespace BrivaTia.v101.Concretes
{
    /// <summary>
    /// Date and time settings of a v101 instrument. timeZone is hours times 100 plus minutes
    /// (130 = +1:30, -500 = -5:00); daylightSavingTime says whether the clock is an hour ahead.
    /// </summary>
    public class DateTimeParam
    {
        public string dateFormat { get; set; }

        public string timeFormat { get; set; }

        public string locale { get; set; }

        public int timeZone { get; set; }

        public bool daylightSavingTime { get; set; }
    }
}
