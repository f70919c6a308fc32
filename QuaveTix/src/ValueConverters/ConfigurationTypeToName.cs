using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using Database.Model;

namespace QuaveTix.ValueConverters
{
    /// <summary>
    /// ConfigurationType to the name shown for it (its Description) and back. Back, a name matches
    /// the Description or the member name, ignoring case; any other name is a model name that a
    /// legacy instrument reports (e.g. "REMOTE 5104", "APEXP3") and gives its legacy type, by the
    /// words DeviceHelper.GetDeviceImage tells the models apart by, or LegacyOther. Empty gives null.
    /// </summary>
    public class ConfigurationTypeToName : IValueConverter
    {
        public static ConfigurationTypeToName Current { get; } = new ConfigurationTypeToName();

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is ConfigurationType configurationType))
                return null;

            var description = typeof(ConfigurationType).GetField(configurationType.ToString())?
                .GetCustomAttributes(typeof(DescriptionAttribute), false).OfType<DescriptionAttribute>().FirstOrDefault();

            return description?.Description ?? configurationType.ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return ConvertBack(value as string);
        }

        public ConfigurationType? ConvertBack(string name)
        {
            if (string.IsNullOrWhiteSpace(name))
                return null;

            foreach (ConfigurationType configurationType in Enum.GetValues(typeof(ConfigurationType)))
            {
                if (string.Equals((string)Convert(configurationType, null, null, null), name.Trim(), StringComparison.OrdinalIgnoreCase) ||
                    string.Equals(configurationType.ToString(), name.Trim(), StringComparison.OrdinalIgnoreCase))
                    return configurationType;
            }

            var model = name.Trim().ToUpperInvariant();
            return model.Contains("APEXP") ? ConfigurationType.ApexP
                : model.Contains("SOLAIR") ? ConfigurationType.Solair
                : model.Contains("HANDHELD") || model.Contains("HH") ? ConfigurationType.Handheld
                : model.Contains("VERTEX") ? ConfigurationType.Vertex
                : ConfigurationType.LegacyOther;
        }
    }
}
