/*
 * Maps three fixed date-format patterns to display labels taken from application resources, and
 * maps those labels back to their patterns. Any other string passes through unchanged in both
 * directions.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace QuaveTix.ValueConverters
{
    public class DateFormatToStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var method = value as string;
            // A null or non-string value throws, so the bound source must be a string.
            if (method == null)
                throw new NotImplementedException();

            switch (method)
            {
                case "MM/dd/yyyy":
                    // If the resource key is missing, TryFindResource gives null, and this returns
                    // null rather than the pattern.
                    return (string) Application.Current.TryFindResource("Label_Date_Format_Month_Day_Year");

                case "dd/MM/yyyy":
                    return (string) Application.Current.TryFindResource("Label_Date_Format_Day_Month_Year");
                
                case "yyyy-MM-dd":
                    return (string) Application.Current.TryFindResource("Label_Date_Format_Year_Month_Day");

                default:
                    // Any other pattern is shown as is; for example, "dd.MM.yyyy" is displayed
                    // unchanged.
                    return method;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var method = value as string;
            if (method == null)
                throw new NotImplementedException();

            // Labels are looked up on each call, and the checks run in order, so if two labels had
            // the same text, the first pattern wins.
            if (method == (string)Application.Current.TryFindResource("Label_Date_Format_Month_Day_Year"))
                return "MM/dd/yyyy";

            if (method == (string)Application.Current.TryFindResource("Label_Date_Format_Day_Month_Year"))
                return "dd/MM/yyyy";

            if (method == (string)Application.Current.TryFindResource("Label_Date_Format_Year_Month_Day"))
                return "yyyy-MM-dd";

            // Unmatched text is returned as is, matching the default case in Convert.
            return method;
        }
    }
}
