using System;
using System.Data.SQLite;
using System.IO;
using Database.Model;
using QuaveTix.Logging;
using Serilog;
using Serilog.Events;
using Xunit;

namespace LMSXChange.Tests.Start
{
    /// <summary>
    /// The steps of the program's start (LMSXChange.App.OnStartup) that run without WPF: the logger
    /// of App.CreateLogger writing to Logs.db (the migrated database: ConfigDbContextTests).
    /// </summary>
    [Collection("LMSXChange.db")]
    public class StartTests
    {
        [Fact]
        public void ALoggedEventLandsAsARowInLogsDb()
        {
            Directory.CreateDirectory(ConfigDbContext.AppDataPath);
            var logsDb = $"{ConfigDbContext.AppDataPath}{@"\Logs.db"}";
            File.Delete(logsDb);

            // App.CreateLogger's configuration, used as CurrentDomainOnUnhandledException uses it.
            using (var logger = new LoggerConfiguration()
                       .Enrich.With(new XChangeLogEnricher())
                       .WriteTo.SQLite(logsDb, "Logs", LogEventLevel.Verbose)
                       .CreateLogger())
            {
                logger.Error(new InvalidOperationException("Instrument gone"), "Unhandled Exception");
                logger.Warning("Downloaded {Count} samples from {SerialNumber}", 12, "SN-1");
            }

            using (var connection = new SQLiteConnection("Data Source=" + logsDb))
            using (var command = connection.CreateCommand())
            {
                connection.Open();
                command.CommandText = "SELECT Timestamp, Level, Exception, RenderedMessage, Properties FROM Logs ORDER BY id";
                using (var reader = command.ExecuteReader())
                {
                    Assert.True(reader.Read());
                    Assert.True(DateTimeOffset.Now - DateTimeOffset.Parse(reader.GetString(0)) < TimeSpan.FromMinutes(1));
                    Assert.Equal("Error", reader.GetString(1));
                    Assert.Contains("InvalidOperationException: Instrument gone", reader.GetString(2));
                    Assert.Equal("Unhandled Exception", reader.GetString(3));
                    Assert.Contains("\"AppVersion\":", reader.GetString(4));

                    Assert.True(reader.Read());
                    Assert.Equal("Warning", reader.GetString(1));
                    Assert.True(reader.IsDBNull(2));
                    Assert.Equal("Downloaded 12 samples from \"SN-1\"", reader.GetString(3));
                    Assert.Contains("\"Count\":12", reader.GetString(4));
                    Assert.Contains("\"SerialNumber\":\"SN-1\"", reader.GetString(4));

                    Assert.False(reader.Read());
                }
            }
        }
    }
}
