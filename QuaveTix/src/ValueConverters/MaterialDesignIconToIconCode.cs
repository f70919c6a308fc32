using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using Material.Icons;
using QuaveTix.Fonts;

namespace QuaveTix.ValueConverters
{
    /// <summary>
    /// Turns a MaterialIcon into its icon code: the path data of the icon (24 x 24 units) from the
    /// Material.Icons package, which MaterialIconGlyph draws. Anything else gives null.
    /// </summary>
    public class MaterialDesignIconToIconCode : IValueConverter
    {
        public static MaterialDesignIconToIconCode Current { get; } = new MaterialDesignIconToIconCode();

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is MaterialIcon icon))
                return null;

            // alert_octagon -> AlertOctagon, the package's name of the same icon.
            var kindName = string.Concat(icon.ToString().Split('_').Select(part => char.ToUpperInvariant(part[0]) + part.Substring(1)));

            return Enum.TryParse(kindName, out MaterialIconKind kind) ? MaterialIconDataProvider.GetData(kind) : null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
