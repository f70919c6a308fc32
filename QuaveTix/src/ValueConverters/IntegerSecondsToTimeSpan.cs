namespace QuaveTix.ValueConverters
{
    /// <summary>
    /// The data-table report's name for SecondsToTimeSpanConverter: a whole number of seconds (e.g.
    /// a sample time of 90) shows as a TimeSpan (00:01:30).
    /// </summary>
    public class IntegerSecondsToTimeSpan : Views.ApexConfigView.Settings.SecondsToTimeSpanConverter
    {
    }
}
