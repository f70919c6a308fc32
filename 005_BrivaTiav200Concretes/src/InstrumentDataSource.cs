namespace BrivaTia.v200.Concretes
{
    /// <summary>
    /// Members take default values 0 to 5 in order, so inserting or reordering changes any stored
    /// numeric value.
    /// </summary>
    public enum InstrumentDataSource
    {
        Instrument,
        LSDxFile,
        CSVFile,
        ImportFromExpress,
        LegacyLSDFile,
        LSRxFile
    }

    public enum ScheduleDay
    {
        /// <summary>
        /// Order starts at Sunday, matching System.DayOfWeek numbering, 0 to 6.
        /// </summary>
        Sunday, Monday, Tuesday, Wednesday, Thursday, Friday, Saturday
    }
}
