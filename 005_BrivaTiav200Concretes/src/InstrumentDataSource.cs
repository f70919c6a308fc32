namespace BrivaTia.v200.Concretes
{
    /// <summary>
    /// Members take default values in order, so inserting or reordering changes any stored
    /// numeric value.
    /// </summary>
    public enum InstrumentDataSource
    {
        Instrument,
        LSDxFile,
        CSVFile,
        ImportFromExpress,
        LegacyLSDFile,
        LSRxFile,
        // The names the import screens use, appended so that the stored names (Sample.DataSource
        // is stored by name) and numbers above keep their meaning.
        None,
        Analyzer,
        BinaryFile,
        ComplianceFile,
        Csv,
        CsvFile,
        EventdB,
        File,
        Imported,
        LSD,
        LSF,
        LSR,
        LsdFile
    }

    public enum ScheduleDay
    {
        /// <summary>
        /// Order starts at Sunday, matching System.DayOfWeek numbering, 0 to 6.
        /// </summary>
        Sunday, Monday, Tuesday, Wednesday, Thursday, Friday, Saturday
    }
}
