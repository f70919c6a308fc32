namespace LORLEDOR.Core
{
    public interface ILogger
    {
        string FilePath { get; }

        LogType LoggingLevel { get; }

        void Log(string message, LogType level);
    }
}
