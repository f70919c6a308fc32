namespace LORLEDOR.Core
{
    public interface ILogger
    {
        void Log(string message, LogType level);
    }
}
