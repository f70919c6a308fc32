using System;
using System.IO;
using System.Linq;
using System.Threading;
using Database.Model;
using Microsoft.EntityFrameworkCore;
using QuaveTix.Authentication;
using QuaveTix.Helpers;
using QuaveTix.Settings;
using Xunit;

namespace LMSXChange.Tests.QuaveTix.Core
{
    /// <summary>
    /// Settings and the audit log on the test's LMSXChange.db. SettingsService writes through
    /// SetSettingValue, which reads a WPF string resource for its audit entry, so Mono cannot run
    /// a write; the rows are written as SetSettingValue stores them (JSON, per user) and read
    /// back through the service.
    /// </summary>
    [Collection("LMSXChange.db")]
    public class SettingsAndAuditTests
    {
        private static ConfigDbContext MigratedContext()
        {
            Directory.CreateDirectory(ConfigDbContext.AppDataPath);
            var db = new ConfigDbContext();
            db.Database.Migrate();
            return db;
        }

        [Fact]
        public void PerUserSettingIsReadForTheLoggedInUserOnly()
        {
            using (var db = MigratedContext())
            {
                db.Settings.RemoveRange(db.Settings.Where(setting => setting.SettingName == nameof(SettingsService.PreferredDataTableExportFileFormat)));
                foreach (var name in new[] { "alice", "bob", "carol" })
                    if (db.Users.Find(name) == null)
                        db.Users.Add(new User { Username = name, AccountType = "local", Roles = string.Empty });
                db.Settings.Add(new Setting { SettingName = nameof(SettingsService.PreferredDataTableExportFileFormat), Username = "alice", Value = "\".csv\"" });
                db.Settings.Add(new Setting { SettingName = nameof(SettingsService.PreferredDataTableExportFileFormat), Username = "bob", Value = "\".pdf\"" });
                db.SaveChanges();
            }

            var principal = new CustomPrincipal();
            var previousPrincipal = Thread.CurrentPrincipal;
            Thread.CurrentPrincipal = principal;
            try
            {
                principal.Identity = new CustomIdentity("alice", new string[0]);
                Assert.Equal(".csv", SettingsService.Current.PreferredDataTableExportFileFormat);

                principal.Identity = new CustomIdentity("bob", new string[0]);
                Assert.Equal(".pdf", SettingsService.Current.PreferredDataTableExportFileFormat);

                // No row of its own: the default, not another user's value.
                principal.Identity = new CustomIdentity("carol", new string[0]);
                Assert.Equal(".xlsx", SettingsService.Current.PreferredDataTableExportFileFormat);
            }
            finally
            {
                Thread.CurrentPrincipal = previousPrincipal;
            }
        }

        // Repeated edits of one property within five minutes of the newest entry make one entry;
        // an edit that is undone removes it; a later edit starts a new one.
        [Fact]
        public void EditsOfOnePropertyAreMergedIntoOneAuditEntry()
        {
            using (var db = MigratedContext())
            {
                db.AuditLogs.RemoveRange(db.AuditLogs);
                db.SaveChanges();
            }

            AuditLog Edit(string before, string after, DateTime createdOn) => new AuditLog
            {
                ConfigFileName = "room.cfg", Identifier = "Preset 1", PropertyName = "Sample Time",
                Before = before, After = after, Username = "alice", CreatedOn = createdOn
            };

            var start = DateTime.UtcNow.AddMinutes(-30);
            Edit("60", "90", start).Record();
            Edit("90", "120", start.AddMinutes(4)).Record();

            using (var db = new ConfigDbContext())
            {
                var entry = db.AuditLogs.Single();
                Assert.Equal("60", entry.Before);
                Assert.Equal("120", entry.After);
            }

            // Back to the first value: nothing was changed, so no entry is left.
            Edit("120", "60", start.AddMinutes(4.5)).Record();
            using (var db = new ConfigDbContext())
                Assert.Empty(db.AuditLogs);

            Edit("60", "90", start.AddMinutes(10)).Record();
            Edit("90", "120", start.AddMinutes(16)).Record();
            using (var db = new ConfigDbContext())
                Assert.Equal(2, db.AuditLogs.Count());
        }
    }
}
