/*
 * Converts an int count of seconds to a nullable TimeSpan and back to whole seconds.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace QuaveTix.Views.ApexConfigView.Settings
{
    public class SecondsToTimeSpanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is int seconds)
            {
                return (TimeSpan?)TimeSpan.FromSeconds(seconds);
            }

            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is TimeSpan timeSpan)
            {
                // The cast truncates fractional seconds, so 90.7 s becomes 90; any non-TimeSpan
                // input, null included, gives 0.
                return (int)timeSpan.TotalSeconds;
            }

            return 0;
        }
    }
}
