using System;
using System.Data.SQLite;
using System.IO;
using Database.Model;
using Microsoft.EntityFrameworkCore;
using QuaveTix.Logging;
using QuaveTix.Settings;
using Serilog;
using Serilog.Events;
using Xunit;

namespace LMSXChange.Tests.Start
{
    /// <summary>
    /// The steps of the program's start (LMSXChange.App.OnStartup) that run without WPF: the data
    /// folder and the migrated database, and the logger of App.CreateLogger writing to Logs.db.
    /// </summary>
    [Collection("LMSXChange.db")]
    public class StartTests
    {
        [Fact]
        public void StartOnAnEmptyDataFolderCreatesAndMigratesTheDatabase()
        {
            // Under Mono the backslash is part of the file name, so the file is removed on its own too.
            if (Directory.Exists(ConfigDbContext.AppDataPath))
                Directory.Delete(ConfigDbContext.AppDataPath, true);
            File.Delete(ConfigDbContext.AppDataPath + "\\LMSXChange.db");

            Directory.CreateDirectory(ConfigDbContext.AppDataPath);
            lock (ConfigDbContext.MigrationLock)
            {
                using (var db = new ConfigDbContext())
                {
                    db.Database.Migrate();
                }
            }

            using (var db = new ConfigDbContext())
            {
                Assert.Empty(db.Database.GetPendingMigrations());
                Assert.Equal(db.Database.GetMigrations(), db.Database.GetAppliedMigrations());
            }
            // The start's next step, AuthenticationService.Current, reads this setting: its default on a new database.
            Assert.Equal(10, SettingsService.Current.AutoLogoutTimeInMinutes);
        }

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
