using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using BrivaTia.v200.Concretes;
using BrivaTia.v200.Concretes.DataDownload;
using LORLEDOR.DataStructures;
using QuaveTix.ViewModels.DataDownload;
using QuaveTix.ViewModels.Locations;
using Xunit;

namespace LMSXChange.Tests.QuaveTix.ViewModels
{
    /// <summary>
    /// Data downloaded from a legacy instrument whose records name a location the location list
    /// lacks, resolved as the data import does it (DataImportManager with its location assignment
    /// overlay). The instrument point itself (a WPF-typed interface) is left out: the records are
    /// handed in as the download converts them. Saving a download (legacy or Apex) reports what the
    /// save callback returned.
    /// </summary>
    public class LegacyMissingLocationsTests
    {
        private class Download : LegacyBufferedDataViewModel
        {
            public Download() : base(null, null)
            {
                LocationDataStats = new List<LocationDataStats> { new LocationDataStats { LocationNumber = 1, LocationName = "Room 1", GroupName = "Floor 1" } };
                LegacyLocations = new List<Database.Model.LegacyLocation> { new Database.Model.LegacyLocation { LocationNumber = 9, ShortName = "LOC9" } };
            }

            public void Receive(int location, int count, string temperatureF, bool inAlarm = false) => DataRecords.Add(ConvertDeviceRecordToSimpleSample(new LegacyPortableDriver.Concretes.LegacyDeviceRecord
            {
                InAlarm = inAlarm,
                Location = location,
                SampleTime = 60,
                TimeStamp = new DateTimeOffset(2024, 1, 1, 12, location, 0, TimeSpan.Zero),
                Channels = new List<IChannelRecord>
                {
                    new ChannelRecord { ChannelType = "Particle", Label = "0.5", Value = count.ToString(), AlarmStatus = "False", Settings = new ChannelSettings() },
                    new ChannelRecord { ChannelType = "Analog", Label = "TEMP", Value = temperatureF, AlarmStatus = "False", Settings = new ChannelSettings { Units = "F" } }
                }
            }));
        }

        [Fact]
        public void ARecordFlaggedInAlarmIsKeptInAlarm()
        {
            // LegacyModbusPoint flags the record from its Data Status threshold bits; its channels' flags stay false.
            var download = new Download();
            download.Receive(1, 100, "70", inAlarm: true);
            download.Receive(1, 100, "70");

            Assert.Equal(new[] { true, false }, download.DataRecords.Select(r => r.recordStatus.alarm));
        }

        [Theory]
        [InlineData(LegacyMissingLocationResolution.Replace, "Room 2", 3)]
        [InlineData(LegacyMissingLocationResolution.Ignore, "LOC9", 3)]
        [InlineData(LegacyMissingLocationResolution.SkipRecords, null, 1)]
        public void RecordsOfALocationMissingFromTheListAreResolvedAsChosen(LegacyMissingLocationResolution resolution, string locationName, int records)
        {
            var download = new Download();
            download.Receive(1, 100, "212");
            download.Receive(9, 5, "32");
            download.Receive(9, 7, "32");

            Assert.Equal(new[] { "Room 1", "LOC9", "LOC9" }, download.DataRecords.Select(r => r.location.name));
            Assert.Equal(100, download.DataRecords[0].channelData.Single());
            Assert.Equal(100.0, download.DataRecords[0].analogData.Single());
            Assert.Equal("C", download.DataRecords[0].analogDataUnits.Single());
            var missing = download.MissingLocations.Single();
            Assert.Equal(9, missing.Key.LocationNumber);
            Assert.Equal(2, missing.Value);

            // The overlay: the user picks a name from the list for each missing location.
            var legacyMissingLocations = new LegacyMissingLocationsViewModel { MissingLocations = download.MissingLocations, Resolution = resolution };
            missing.Key.Name = "Room 2";
            missing.Key.GroupName = "Floor 2";
            download.ProcessMissingLocations(legacyMissingLocations.Resolution, legacyMissingLocations.MissingLocations.Select(ml => ml.Key));

            Assert.Equal(records, download.DataRecords.Count);
            if (locationName != null)
                Assert.Equal(locationName, download.DataRecords.Last().location.name);
            Assert.Equal("Room 1", download.DataRecords[0].location.name);
        }

        [Theory]
        [InlineData(0)]
        [InlineData(1)]
        [InlineData(2)]
        public async Task SavingReportsWhatTheSaveCallbackReturned(int model)
        {
            // The legacy download and its two Apex siblings, each saved through its callback.
            IBufferedData download = model == 0 ? new Download()
                : model == 1 ? (IBufferedData)new ApexBufferedDataViewModel(null, null) : new ApexBufferedDataViewModelV101(null, null);

            Assert.False(await download.SaveToDatabase());
            download.OnSaveData = package => Task.FromResult(false);
            Assert.False(await download.SaveToDatabase());
            download.OnSaveData = package => Task.FromResult(true);
            Assert.True(await download.SaveToDatabase());
        }
    }
}
