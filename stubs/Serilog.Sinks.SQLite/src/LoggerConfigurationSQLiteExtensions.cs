// Stand-in for the Serilog SQLite sink's configuration extension (the sink is not served by NuGet):
// WriteTo.SQLite(path, table, level) as LMSXChange's App.CreateLogger calls it.
using Serilog.Configuration;
using Serilog.Events;
using Serilog.Sinks.SQLite;

namespace Serilog
{
    public static class LoggerConfigurationSQLiteExtensions
    {
        /// <summary>
        /// Writes each event as a row of <paramref name="tableName"/> in the SQLite file at
        /// <paramref name="sqliteDbPath"/>; the file and the table are created when missing.
        /// </summary>
        public static LoggerConfiguration SQLite(this LoggerSinkConfiguration loggerConfiguration, string sqliteDbPath,
            string tableName = "Logs", LogEventLevel restrictedToMinimumLevel = LogEventLevel.Verbose)
        {
            return loggerConfiguration.Sink(new SQLiteSink(sqliteDbPath, tableName), restrictedToMinimumLevel);
        }
    }
}
