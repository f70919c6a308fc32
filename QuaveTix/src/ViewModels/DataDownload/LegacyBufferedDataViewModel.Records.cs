using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using BrivaTia.v200.Concretes;
using Database.Model;
using LORLEDOR.DataStructures;
using static BrivaTia.v200.CsvFileFormat.CsvFile;

namespace QuaveTix.ViewModels.DataDownload
{
    public partial class LegacyBufferedDataViewModel
    {
        /// <summary>
        /// Turns one downloaded legacy record into a sample: particle channels become the counts,
        /// analog channels (temperatures in Celsius) the analog values. The location is named from
        /// the instrument's location list (LocationDataStats); a location number the list does not
        /// hold is named by the instrument's own short name and counted in MissingLocations, for the
        /// user to resolve before the data is saved.
        /// </summary>
        protected SimplifiedSample ConvertDeviceRecordToSimpleSample(IDeviceRecord record)
        {
            var channels = record.Channels ?? new IChannelRecord[0];
            var particles = channels.Where(c => c.ChannelType == "Particle").ToArray();
            var analogs = channels.Where(c => c.ChannelType == "Analog").ToArray();
            // Units are read before ProcessAnalogData turns Fahrenheit temperatures into Celsius.
            var analogUnits = analogs.Select(c => c.Label?.ToUpperInvariant() == "TEMP" && c.Settings?.Units?.ToUpperInvariant() == "F" ? "C" : c.Settings?.Units).ToArray();
            analogs = ProcessAnalogData(analogs);

            var locationNumber = record.Location ?? record.InstrumentSettings?.Location ?? 0;
            var sampleTime = (int)(record.SampleTime ?? record.InstrumentSettings?.SampleTime ?? 0);
            var intendedSampleTime = (int)(record.InstrumentSettings?.IntendedSampleTime ?? (uint)sampleTime);

            var sample = new SimplifiedSample
            {
                timestamp = record.TimeStamp?.UtcDateTime ?? DateTime.MinValue,
                location = new SimplifiedLocation { locationNumber = locationNumber },
                group = new SimplifiedGroup(),
                channelLabels = new ObservableCollection<string>(particles.Select(c => c.Label)),
                channelData = new ObservableCollection<int>(particles.Select(c => (int)Math.Round(ParseValue(c.Value) ?? 0))),
                validChannels = new ObservableCollection<bool>(particles.Select(c => ParseValue(c.Value) != null)),
                analogLabels = new ObservableCollection<string>(analogs.Select(c => c.Label)),
                analogData = new ObservableCollection<double?>(analogs.Select(c => ParseValue(c.Value))),
                analogDataUnits = new ObservableCollection<string>(analogUnits),
                validAnalogs = new ObservableCollection<bool>(analogs.Select(c => ParseValue(c.Value) != null)),
                recordStatus = new RecordStatus
                {
                    // A legacy record carries its own alarm flag (Data Status threshold bits) besides its channels'.
                    alarm = (record as LegacyPortableDriver.Concretes.LegacyDeviceRecord)?.InAlarm == true || particles.Any(c => (c as ChannelRecord)?.AlarmStatus == bool.TrueString),
                    analogAlarm = analogs.Any(c => (c as ChannelRecord)?.AlarmStatus == bool.TrueString)
                },
                partial = new SimplifiedPartialOptions
                {
                    isPartial = sampleTime < intendedSampleTime,
                    sampleTime = sampleTime
                }
            };

            var listLocation = LocationDataStats?.FirstOrDefault(stats => stats.LocationNumber == locationNumber);
            if (listLocation != null)
            {
                sample.location.name = listLocation.LocationName;
                sample.group.Name = listLocation.GroupName;
                return sample;
            }

            var instrumentLocation = LegacyLocations?.FirstOrDefault(location => location.LocationNumber == locationNumber);
            sample.location.name = instrumentLocation?.ShortName ?? $"LOC {locationNumber:D3}";
            // Without a location list there is nothing to resolve against.
            if (LocationDataStats?.Any() == true)
            {
                var missingLocation = MissingLocations.FirstOrDefault(ml => ml.Key.LocationNumber == locationNumber);
                if (missingLocation == null)
                {
                    MissingLocations.Add(new MutableKeyValuePair<LegacyLocation, int>(new LegacyLocation
                    {
                        LocationNumber = locationNumber,
                        ShortName = instrumentLocation?.ShortName
                    }, 1));
                }
                else
                {
                    missingLocation.Value++;
                }
            }

            return sample;
        }

        private static double? ParseValue(string value)
        {
            return double.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out var parsed) ? parsed : (double?)null;
        }
    }
}
