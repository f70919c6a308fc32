namespace LORLEDOR.DataStructures
{
    public interface IServiceMessage
    {
        string Type { get; set; }

        object Data { get; set; }
    }

    public class ServiceMessage : IServiceMessage
    {
        public string Type { get; set; }

        public bool Success { get; set; }

        public object Data { get; set; }

        public string Message { get; set; }
    }

    public delegate void NewMessage(IServiceMessage message);

    public delegate void NewSample(IDeviceRecord record);
}
