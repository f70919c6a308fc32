using Database.Model;

namespace QuaveTix.ValueConverters
{
    /// <summary>
    /// True for the configuration types kept in GalriNor configuration files (the types the create
    /// dialog offers, and GalriNor/GalriNor Pro); false for the legacy and DDTP types and null.
    /// </summary>
    public class ConfigurationTypeIsGalriNor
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
    }
}
