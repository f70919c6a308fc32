using System;
using System.Globalization;
using System.Windows.Data;

namespace QuaveTix.ValueConverters
{
    /// <summary>
    /// The decimal digits an environmental alert limit keeps in its units: one for temperatures
    /// (°C, °F) and relative humidity (%), as the data tables show them; two for any other unit.
    /// </summary>
    public class AlertUnitToDecimalDigitsConverter : IValueConverter
    {
        public static int GetDecimalDigits(string alertUnits)
        {
            switch (alertUnits)
            {
                case "°C":
                case "°F":
                case "%":
                    return 1;
                default:
                    return 2;
            }
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return GetDecimalDigits(value as string);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
