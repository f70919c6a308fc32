using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Database.Model;
using Microsoft.EntityFrameworkCore;
using QuaveTix.Helpers;
using QuaveTix.ViewModels.ConfigFiles;
using QuaveTix.ViewModels.Locations;
using Xunit;

namespace LMSXChange.Tests.QuaveTix.ViewModels
{
    /// <summary>
    /// A stored legacy location list as the legacy configuration manager edits it: opened from the
    /// list the configuration list loads, edited in the locations grid, undone and redone as the
    /// navigation menu applies audit snapshots, and saved.
    /// </summary>
    [Collection("LMSXChange.db")]
    public class LegacyLocationListTests
    {
        private static void Apply(LegacyInstrumentConfigViewModel viewModel, BrivaTia.v200.Concretes.AuditLogEntry entry)
        {
            // As LegacyConfigNavigationMenu.ApplyDataSnapshot does.
            var entries = viewModel.AuditLogger.AuditLogEntries;
            viewModel.AuditLogger.AuditLogEntries = null;
            viewModel.LoadDataSnapshot((LegacyLocationListViewModel)entry.DataSnapshotBefore);
            viewModel.AuditLogger.AuditLogEntries = entries;
            viewModel.AuditLogger.CurrentLogIndex = entry;
        }

        [Fact]
        public async Task EditedLocationNameIsUndoneRedoneAndSavedWithItsAuditRow()
        {
            Directory.CreateDirectory(ConfigDbContext.AppDataPath);
            LegacyLocationList list;
            using (var db = new ConfigDbContext())
            {
                db.Database.Migrate();
                list = new LegacyLocationList { Name = "Legacy list " + System.Guid.NewGuid().ToString("N"), Type = ConfigurationType.LegacyOther };
                for (var i = 1; i <= 3; i++)
                    list.LegacyLocations.Add(new LegacyLocation { LocationNumber = i, Name = $"Location {i:000}", ShortName = $"LOC{i:000}" });
                db.LegacyLocationLists.Add(list);
                db.SaveChanges();
            }

            // The configuration list hands over the list without its locations.
            var viewModel = new LegacyInstrumentConfigViewModel(new LegacyLocationList { LegacyLocationListId = list.LegacyLocationListId, Name = list.Name, Type = list.Type });
            Assert.Equal(3, viewModel.LocationCount);
            Assert.True(await viewModel.Initialize());
            Assert.False(viewModel.UnsavedChanges);

            viewModel.LocationList.Locations.Single(l => l.LocationNumber == 2).Name = "Clean room A";
            Assert.True(viewModel.UnsavedChanges);
            Assert.Equal("Name", viewModel.AuditLogger.AuditLogEntries.Single().PropertyName);

            Apply(viewModel, viewModel.AuditLogger.GetPreviousDataSnapshot(false));
            Assert.Equal("Location 002", viewModel.LocationList.Locations.Single(l => l.LocationNumber == 2).Name);
            Assert.False(viewModel.UnsavedChanges);

            Apply(viewModel, viewModel.AuditLogger.GetNextDataSnapshot());
            Assert.Equal("Clean room A", viewModel.LocationList.Locations.Single(l => l.LocationNumber == 2).Name);

            Assert.True(await viewModel.SaveChanges());
            Assert.False(viewModel.UnsavedChanges);
            using (var db = new ConfigDbContext())
            {
                Assert.Equal("Clean room A", db.LegacyLocations.Single(l => l.LegacyLocationListId == list.LegacyLocationListId && l.LocationNumber == 2).Name);
                Assert.Equal(3, db.LegacyLocations.Count(l => l.LegacyLocationListId == list.LegacyLocationListId));
                Assert.Contains(db.AuditLogs.Where(a => a.ConfigFileName == list.Name).ToList(), a => a.PropertyName == "Name" && a.After == "\"Clean room A\"");
            }
        }

        [Fact]
        public void NewListIsUpsertedWithItsNewLocations()
        {
            Directory.CreateDirectory(ConfigDbContext.AppDataPath);
            using (var db = new ConfigDbContext())
                db.Database.Migrate();
            var viewModel = new LegacyLocationListViewModel
            {
                Name = "New legacy list " + System.Guid.NewGuid().ToString("N"), Type = ConfigurationType.LegacyOther,
                Locations = new LegacyLocationsViewModel { new LegacyLocationViewModel { LocationNumber = 1, Name = "Location 001", ShortName = "LOC001" } }
            };

            var list = viewModel.Upsert();

            using (var db = new ConfigDbContext())
                Assert.Equal("LOC001", db.LegacyLocations.Single(l => l.LegacyLocationListId == list.LegacyLocationListId).ShortName);
        }
    }
}
