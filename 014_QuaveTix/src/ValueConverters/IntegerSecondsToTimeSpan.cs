using System;
using System.Globalization;
using System.Windows.Data;

namespace QuaveTix.ValueConverters
{
    /// <summary>
    /// Shows a whole number of seconds (e.g. a sample time of 90) as a TimeSpan (00:01:30); back, a
    /// TimeSpan gives its whole seconds. Other values pass through.
    /// </summary>
    public class IntegerSecondsToTimeSpan : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is IConvertible seconds && !(value is string) ? TimeSpan.FromSeconds(System.Convert.ToInt64(seconds, CultureInfo.InvariantCulture)) : value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is TimeSpan timeSpan ? (int)timeSpan.TotalSeconds : value;
        }
    }
}
