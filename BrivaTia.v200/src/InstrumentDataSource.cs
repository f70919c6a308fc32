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
        LSRxFile,
        // The names the import screens and helpers give the sources above: each is its source,
        // so the numbers above keep their meaning.
        None = Instrument,
        Analyzer = LSDxFile,
        BinaryFile = LSDxFile,
        ComplianceFile = LSRxFile,
        Csv = CSVFile,
        CsvFile = CSVFile,
        EventdB = LSRxFile,
        File = CSVFile,
        Imported = ImportFromExpress,
        LSD = LegacyLSDFile,
        LSR = LSRxFile,
        LsdFile = LegacyLSDFile,
        // RecordsImportSelection names it next to LSD, so it keeps a value of its own.
        LSF = 6
    }

    public enum ScheduleDay
    {
        /// <summary>
        /// Order starts at Sunday, matching System.DayOfWeek numbering, 0 to 6.
        /// </summary>
        Sunday, Monday, Tuesday, Wednesday, Thursday, Friday, Saturday
    }
}
