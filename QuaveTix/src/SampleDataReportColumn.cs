using System.Text.RegularExpressions;

namespace QuaveTix
{
    /// <summary>
    /// One column of the data-table PDF export (SampleDataReport): its header, the format string of
    /// its grid column and the name of the data-table field it shows.
    /// </summary>
    public class SampleDataReportColumn
    {
        public string Header { get; set; }
        public string DataFormatString { get; set; }
        public string DataMemberBindingPath { get; set; }

        /// <summary>
        /// A channel value column: Data{i} or one of its normalized forms (DataNormalizedM3{i},
        /// DataNormalizedTPM, ...), not a data tag column (DataTag{i}).
        /// </summary>
        public bool IsDataColumn => DataMemberBindingPath != null && Regex.IsMatch(DataMemberBindingPath, @"^Data(\d+$|Normalized)");
    }
}
