namespace LORLEDOR.DataStructures
{
    /// <summary>
    /// A stored text value.
    /// </summary>
    public class Property
    {
        public string Value { get; set; }
    }

    /// <summary>
    /// A stored instrument setting: name and value.
    /// </summary>
    public class InstrumentSettingKeyValue
    {
        public Property Name { get; set; }

        public Property Value { get; set; }
    }

    /// <summary>
    /// A stored channel setting.
    /// </summary>
    public class ChannelSettingKeyValue
    {
    }

    /// <summary>
    /// A stored connection setting: name and value.
    /// </summary>
    public class ConnectionSettingKeyValue
    {
        public Property Name { get; set; }

        public Property Value { get; set; }
    }
}
