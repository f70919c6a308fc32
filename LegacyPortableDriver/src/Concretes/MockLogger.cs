/*
 * Logger that discards every message, reporting Debug level and an empty file path.
 */
using LORLEDOR.Core;

namespace LegacyPortableDriver.Concretes
{
    public class MockLogger : ILogger
    {
        public string FilePath => "";

        public LogType LoggingLevel => LogType.Debug;

        public void Log(string message, LogType level)
        {
        }
    }
}
