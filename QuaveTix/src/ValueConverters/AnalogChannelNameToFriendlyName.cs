namespace QuaveTix.ValueConverters
{
    /// <summary>
    /// The name shown for an analog (non-particle) channel label: TEMP is Temperature and RH is
    /// Relative Humidity, as in the CSV export's headers; any other label is shown as it is.
    /// </summary>
    public static class AnalogChannelNameToFriendlyName
    {
        public static string Convert(string channelName)
        {
            switch (channelName?.ToUpperInvariant())
            {
                case "TEMP":
                    return "Temperature";
                case "RH":
                    return "Relative Humidity";
                default:
                    return channelName;
            }
        }
    }
}
