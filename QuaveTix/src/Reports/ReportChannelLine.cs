namespace QuaveTix.Reports
{
    /// <summary>
    /// Snapshot of one channel as text for the printed report, like ReportSequenceLine: values are
    /// copied once at construction, so later edits to the channel do not change the row.
    /// </summary>
    public class ReportChannelLine
    {
        public ReportChannelLine(string label, bool enabled, bool alarmEnable, string alarmHigh)
        {
            Label = label;
            Enabled = enabled.ToString();
            AlarmEnable = alarmEnable.ToString();
            AlarmHigh = alarmHigh;
        }

        public string Label { get; set; }
        public string Enabled { get; set; }
        public string AlarmEnable { get; set; }
        public string AlarmHigh { get; set; }
    }
}
