namespace LORLEDOR.Core
{
    /// <summary>
    /// Log levels; the upper and lower case spellings the callers use name the same level.
    /// </summary>
    public enum LogType
    {
        Debug = 0,
        DETAILEDINFO = 1,
        INFO = 2,
        File = 3,
        Warn = 4,
        Warning = 4,
        WARNING = 4,
        Error = 5,
        ERROR = 5,
        FATAL = 6,
    }
}
