namespace LORLEDOR.DataStructures
{
    public interface IDeviceSetting
    {
        string Name { get; set; }

        object Data { get; set; }
    }

    /// <summary>
    /// A setting shown with an instrument; DataType holds the name of the value's type.
    /// </summary>
    public class DeviceSetting : IDeviceSetting
    {
        public string Name { get; set; }

        public string Description { get; set; }

        public string Grouping { get; set; }

        public string DataType { get; set; }

        public object Data { get; set; }
    }
}
