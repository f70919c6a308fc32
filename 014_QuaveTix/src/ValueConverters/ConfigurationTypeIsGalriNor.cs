using System;
using System.Globalization;
using System.Windows.Data;
using Database.Model;

namespace QuaveTix.ValueConverters
{
    /// <summary>
    /// True for the configuration types kept in GalriNor configuration files (the types the create
    /// dialog offers, and GalriNor/GalriNor Pro); false for the legacy and DDTP types and null.
    /// </summary>
    public class ConfigurationTypeIsGalriNor : IValueConverter
    {
        public static ConfigurationTypeIsGalriNor Current { get; } = new ConfigurationTypeIsGalriNor();

        public bool Convert(ConfigurationType? configurationType)
        {
            switch (configurationType)
            {
                case ConfigurationType.GalriNor3:
                case ConfigurationType.GalriNor50:
                case ConfigurationType.GalriNor100:
                case ConfigurationType.Apex:
                case ConfigurationType.PortableApex:
                case ConfigurationType.Eos:
                case ConfigurationType.GalriNor:
                case ConfigurationType.GalriNorPro:
                    return true;
                default:
                    return false;
            }
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Convert(value as ConfigurationType?);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
