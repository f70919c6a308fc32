using System;
using System.Globalization;
using System.Windows.Data;

namespace QuaveTix.ValueConverters
{
    /// <summary>
    /// Shows a stored percentage (e.g. relative humidity 45.5) as a fraction (0.455), for a "P"
    /// format string; back, the fraction is multiplied by 100. Null and non-numbers pass through.
    /// </summary>
    public class NumericDivideBy100Converter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is IConvertible number && !(value is string) ? System.Convert.ToDouble(number, CultureInfo.InvariantCulture) / 100 : value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is IConvertible number && !(value is string) ? System.Convert.ToDouble(number, CultureInfo.InvariantCulture) * 100 : value;
        }
    }
}
