using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;

namespace QuaveTix.ValueConverters
{
    /// <summary>
    /// Paints a colour: a graph series' or control line's Color as the stroke brush of its line.
    /// Anything else gives no brush.
    /// </summary>
    public class ColorToBrushConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is Color color ? new SolidColorBrush(color) : null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return (value as SolidColorBrush)?.Color;
        }
    }
}
