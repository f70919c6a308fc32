/*
 * Adapts a legacy portable instrument to the buffered-data interface. LoadData builds a header
 * package from the instrument point's settings, channels and status, fetches every buffered record
 * and converts each into a SimplifiedSample in DataRecords. Location names come from the device,
 * and per-location stats come from the configuration database. ProcessMissingLocations then
 * renames or drops records for unresolved locations, and SaveToDatabase hands the package to the
 * OnSaveData callback. IsDownloading is shared with a timer thread and guarded by BufferingLock,
 * and every method that reads InstrumentPoint or Instrument needs Close not to have been called.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using BrivaTia.Communication.AutoDiscovery;
using BrivaTia.v200.Concretes;
using BrivaTia.v200.Concretes.DataDownload;
using static BrivaTia.v200.CsvFileFormat.CsvFile;
using QuaveTix.Helpers;
using QuaveTix.ViewModels.Locations;
using Database.Model;
using LegacyPortableDriver;
using LegacyPortableDriver.Concretes;
using LegacyPortableDriver.Interfaces;
using LORLEDOR.DataStructures;
using Microsoft.EntityFrameworkCore;

namespace QuaveTix.ViewModels.DataDownload
{
    public partial class LegacyBufferedDataViewModel : IBufferedData
    {
        /// <summary>
        /// Device-side source of settings, channels, status, buffered records and location names;
        /// Close sets it to null.
        /// </summary>
        protected ILegacyInstrumentPoint InstrumentPoint;
        /// <summary>
        /// Its Elapsed handler clears IsDownloading after the 10-second interval, which resets the
        /// flag even if a download never finishes it.
        /// </summary>
        protected System.Timers.Timer DownloadTimer;

        /// <summary>
        /// Passed to GetBufferedRecords and replaced under BufferingLock at the start of each
        /// LoadData.
        /// </summary>
        protected BasicProgress DownloadProgress { get; set; }

        public int DownloadedRecords { get; protected set; }
        public int TotalRecords { get; protected set; }
        /// <summary>
        /// Null when Instrument is not a LegacyInstrument; GetLocationStats dereferences it without
        /// a check.
        /// </summary>
        public LegacyInstrument LegacyInstrument => Instrument as LegacyInstrument;
        public ILorledorInstrument Instrument { get; protected set; }
        /// <summary>
        /// Rebuilt by every LoadData; its DataRecords are attached only when a download of at least
        /// one record finishes without cancellation.
        /// </summary>
        public BulkDataRecords BulkPackage { get; protected set; }
        /// <summary>
        /// Percentage, set only to 0 or 100 here.
        /// </summary>
        public int DataDownloadProgress { get; set; }
        public RangeEnabledObservableCollection<SimplifiedSample> DataRecords { get; }
        public bool IncludeDisableChannels { get; set; }
        public bool IsDownloading { get; set; }
        public bool IsDownloadingLocations { get; set; }

        public IList<LegacyLocation> LegacyLocations { get; protected set; }
        public IList<MutableKeyValuePair<LegacyLocation, int>> MissingLocations { get; protected set; }

        /// <summary>
        /// Filled from the configuration database by GetLocationStats, with RecordCount set to -1
        /// rather than a real count.
        /// </summary>
        public IList<LocationDataStats> LocationDataStats { get; protected set; }
        /// <summary>
        /// SaveToDatabase returns this callback's result.
        /// </summary>
        public Func<BulkDataRecords, Task<bool>> OnSaveData { get; set; }
        public IList<LocationDataStats> SelectedLocationDataStats { get; set; }
        /// <summary>
        /// Serialises writes to IsDownloading and DownloadProgress between LoadData and the timer's
        /// thread-pool callback.
        /// </summary>
        protected object BufferingLock = new object();

        public LegacyBufferedDataViewModel(ILegacyInstrumentPoint instrumentPoint, ILorledorInstrument instrument)
        {
            MissingLocations = new List<MutableKeyValuePair<LegacyLocation, int>>();
            InstrumentPoint = instrumentPoint;
            Instrument = instrument;
            DataRecords = new RangeEnabledObservableCollection<SimplifiedSample>();
            // 10000 ms, so the timer fires every 10 seconds.
            DownloadTimer = new System.Timers.Timer(10000);
            DownloadTimer.Elapsed += DownloadTimer_Elapsed;
        }

        /// <summary>
        /// Runs on a thread-pool thread, so it takes the same lock as LoadData.
        /// </summary>
        private void DownloadTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            lock (BufferingLock)
                IsDownloading = false;
        }

        /// <summary>
        /// After this, calibration, status and load methods throw NullReferenceException because
        /// they dereference these fields.
        /// </summary>
        public void Close()
        {
            InstrumentPoint = null;
            Instrument = null;
        }

        /// <summary>
        /// Runs on the thread pool and assembles the calibration from the structure's settings and
        /// channel list; laser and photoamp parameters stay default.
        /// </summary>
        public async Task<Calibration> GetCalibration()
        {
            return await Task.Run(async () =>
            {
                // Get Flow Info
                var flow = GetFlow(InstrumentPoint.Structure.Settings.FlowRate);

                // The parse result is ignored, so a serial such as "A123" gives SerialNumber 0.
                long.TryParse(Instrument.SerialNumber, out var numSerial);
                var instrumentParam = new InstrumentParam
                {
                    Model = Instrument.ModelName,
                    Type = InstrumentPoint.Structure.Settings.ProductName,
                    SerialNumber = numSerial
                };
                var flowParam = new FlowParam
                {
                    FlowRate = flow.Rate,
                    FlowRateUnits = flow.Unit
                };
                // DueAt falls back to DateTime.MinValue when the device has no calibration due
                // date.
                var calibration = new Calibration
                {
                    InstrumentParam = instrumentParam,
                    ChannelParam = await GetChannelInfo(),
                    FlowParam = flowParam,
                    LaserParam = new LaserParam(),
                    PhotoampParam = new PhotoampParam(),
                    DueAt = InstrumentPoint.Structure.Settings.CalibrationDueDate?.LocalDateTime ?? DateTime.MinValue
                };
                return calibration;
            });
        }

        /// <summary>
        /// Labels keep channel order and each threshold is zero, so three channels give thresholds
        /// [0, 0, 0] and ChannelMax 3.
        /// </summary>
        public async Task<CalibrationChannelParam> GetChannelInfo()
        {
            return await Task.Run(() =>
            {
                var channelParam = new CalibrationChannelParam()
                {
                    ChannelLabels = new ObservableCollection<string>(InstrumentPoint.Structure.Channels
                        .Select(c => c.Label)),
                    ChannelMax = InstrumentPoint.Structure.Channels.Count,
                    ChannelThreshold = new ObservableCollection<int>(InstrumentPoint.Structure.Channels.Select(c => 0))
                };
                return channelParam;
            });
        }

        /// <summary>
        /// Reports SAMPLING when the device is running or sampling and IDLE otherwise; only the
        /// firmware field carries device data.
        /// </summary>
        public async Task<Status> GetStatus()
        {
            return await Task.Run(() =>
            {
                return new Status()
                {
                    runningState = (InstrumentPoint.Structure.Status.Running || InstrumentPoint.Structure.Status.Sampling) ? "SAMPLING" : "IDLE",
                    flowStatus = new FlowStatus(),
                    laserStatus = new LaserStatus(),
                    photoampStatus = new PhotoampStatus(),
                    powerStatus = new PowerStatus(),
                    commStatus = new CommStatus(),
                    linuxStatus = new LinuxStatus
                    {
                        firmware = new Firmware
                        {
                            main = InstrumentPoint.Structure.Settings.FirmwareVersion
                        }
                    },
                    instrumentStatus = new InstrumentStatus()
                };
            });
        }

        /// <summary>
        /// Ignores the date range; the call binds to the progress overload with no reporter because
        /// null cannot pass as a CancellationToken.
        /// </summary>
        public async Task<bool> LoadData(DateTime? startDateTime = null, DateTime? endDateTime = null,
            CancellationToken cancellationToken = default)
        {
            return await LoadData(null, cancellationToken);
        }

        public async Task<bool> LoadData(IProgress<BasicProgress> progress = null,
            CancellationToken cancellationToken = default)
        {
            // Clears the previous results and halts any device download in progress before
            // starting a new one.
            MissingLocations.Clear();
            DataRecords.Clear();
            await InstrumentPoint.StopDataDownload();
            DataDownloadProgress = 0;
            lock (BufferingLock)
                IsDownloading = true;
            // Populate Header Information
            BulkPackage = new BulkDataRecords()
            {
                SerialNumber = Instrument.SerialNumber,
                Calibration = await GetCalibration(),
                Firmware = (await GetStatus())?.linuxStatus?.firmware?.main,
                IncludeDisableChannels = IncludeDisableChannels
            };
            TotalRecords = InstrumentPoint.Structure.Settings.RecordCount;
            lock (BufferingLock)
                DownloadProgress = new BasicProgress()
                {
                    CurrentProgress = 0,
                    FailCount = 0,
                    Total = TotalRecords
                };
            progress?.Report(DownloadProgress);
            DownloadedRecords = 0;

            // A zero or negative count succeeds without fetching, leaving BulkPackage.DataRecords
            // unset.
            if (TotalRecords < 1)
            {
                DataDownloadProgress = 100;
                lock (BufferingLock)
                    IsDownloading = false;
                return true;
            }

            lock (BufferingLock)
                IsDownloading = true;
            // Waits for the whole buffer first; cancellation is then checked once per converted
            // record.
            var bufferedData = await InstrumentPoint.GetBufferedRecords(DownloadProgress, progress, cancellationToken);
            foreach (var record in bufferedData)
            {
                if (cancellationToken.IsCancellationRequested)
                    break;
                DataRecords.Add(ConvertDeviceRecordToSimpleSample(record));
            }

            // On cancellation the partial records are discarded and false is returned, so the
            // package keeps only its header.
            if (cancellationToken.IsCancellationRequested)
            {
                DataRecords.Clear();
                lock (BufferingLock)
                    IsDownloading = false;
                return false;
            }

            // The same collection instance is shared, so later changes from
            // ProcessMissingLocations also appear in BulkPackage.
            BulkPackage.DataRecords = DataRecords;
            DataDownloadProgress = 100;
            lock (BufferingLock)
                IsDownloading = false;
            return true;
        }

        /// <summary>
        /// Builds LegacyLocations from the device's name list, taking the third space-separated
        /// token as the number, so "Location No 7" gives 7.
        /// </summary>
        public async Task<bool> LoadLegacyLocations(IProgress<BasicProgress> progress = null,
            CancellationToken cancellationToken = default)
        {
            IsDownloadingLocations = true;
            try
            {
                var locationList = await InstrumentPoint.GetLocationNames(progress, cancellationToken);
                LegacyLocations = locationList.Select(l => new LegacyLocation
                {
                    LocationNumber = int.Parse(l.Name.Split(' ')[2]),
                    ShortName = l.Data.ToString()
                }).ToList();
            }
            catch
            {
                // Any exception, such as a name with fewer than three tokens or a non-integer
                // token, returns false and leaves the previous LegacyLocations in place.
                IsDownloadingLocations = false;
                return false;
            }
            IsDownloadingLocations = false;
            return true;
        }

        /// <summary>
        /// Ignores both dates.
        /// </summary>
        public async Task<bool> LoadLocationStats(DateTime? startDateTime = null,
            DateTime? endDateTime = null)
        {
            return await LoadLocations();
        }

        /// <summary>
        /// Loads device locations and then database stats even when the device load fails; only the
        /// device result is returned.
        /// </summary>
        public async Task<bool> LoadLocations(IProgress<BasicProgress> progress = null,
            CancellationToken cancellationToken = default)
        {
            TotalRecords = InstrumentPoint.Structure.Settings.RecordCount;
            SelectedLocationDataStats = new ObservableCollection<LocationDataStats>();
            var locationsDownloaded = await LoadLegacyLocations(progress, cancellationToken);
            LocationDataStats = await GetLocationStats();
            return locationsDownloaded;
        }

        /// <summary>
        /// An inner join on location number, so records whose number is not among missingLocations
        /// are untouched, and a null resolution matches no case and changes nothing.
        /// </summary>
        public void ProcessMissingLocations(LegacyMissingLocationResolution? resolution,
            IEnumerable<LegacyLocation> missingLocations)
        {
            // Join the records which have missing locations with the missing locations
            var joinedData = DataRecords.Join(missingLocations,
                dr => dr.location.locationNumber,
                ml => ml.LocationNumber,
                (dr, ml) => new
                {
                    Record = dr,
                    MissingLocation = ml
                });

            switch (resolution)
            {
                case LegacyMissingLocationResolution.AssignNew:
                    foreach (var joinedRecord in joinedData)
                    {
                        // If a number appears twice in missingLocations, the record is joined
                        // twice and the last match wins.
                        joinedRecord.Record.location.name = joinedRecord.MissingLocation.Name;
                        joinedRecord.Record.group.Name = joinedRecord.MissingLocation.GroupName;
                    }
                    break;
                case LegacyMissingLocationResolution.KeepExisting:
                    foreach (var joinedRecord in joinedData)
                    {
                        // Falls back to a zero-padded label, so location 7 with no short name
                        // becomes "LOC 007".
                        joinedRecord.Record.location.name =
                            joinedRecord.MissingLocation.ShortName ??
                            $"LOC {joinedRecord.Record.location.locationNumber:D3}";
                        joinedRecord.Record.group.Name = null;
                    }
                    break;
                case LegacyMissingLocationResolution.SkipRecords:
                    // ToArray materialises the lazy join first, because removing from DataRecords
                    // while the join enumerates it would throw.
                    foreach (var joinedRecord in joinedData.ToArray())
                        DataRecords.Remove(joinedRecord.Record);
                    break;
            }
        }

        public async Task<bool> SaveToDatabase()
        {
            // Reports the callback's result; without a callback nothing is saved and false is
            // returned.
            if (OnSaveData != null)
                return await OnSaveData.Invoke(BulkPackage).ConfigureAwait(false);
            return false;
        }

        /// <summary>
        /// "2.83 LPM" gives Rate 2.83 and Unit "LPM", and a null or empty setting becomes "0 L"; a
        /// setting with no space throws IndexOutOfRangeException, and an unparsable number gives
        /// Rate 0.
        /// </summary>
        protected Flow GetFlow(string flowSetting)
        {
            var flowString = string.IsNullOrEmpty(flowSetting) ? "0 L" : flowSetting;
            var splitFlow = flowString.Split(' ');
            var unit = splitFlow[1];
            var valueIsParsable = double.TryParse(splitFlow[0], out var flowValue);
            return new Flow
            {
                Rate = flowValue,
                Unit = unit
            };
        }

        /// <summary>
        /// Converts TEMP channels in Fahrenheit to Celsius in place and returns the same array, so
        /// 212 becomes 100; a non-numeric value throws FormatException.
        /// </summary>
        protected IChannelRecord[] ProcessAnalogData(IChannelRecord[] channels)
        {
            foreach (var channel in channels)
            {
                if (!channel.Label.ToUpperInvariant().Equals("TEMP")) continue;
                if (!channel.Settings.Units.ToUpperInvariant().Equals("F")) continue;
                channel.Value = ((double.Parse(channel.Value) - 32) * 5 / 9).ToString();
            }
            return channels;
        }

        protected async Task<List<LocationDataStats>> GetLocationStats()
        {
            var dictionary = new List<LocationDataStats>();
            // Uses its own short-lived context on the thread pool, so no tracked entities outlive
            // the call.
            await Task.Run(() =>
            {
                using (var db = new ConfigDbContext())
                {
                    db.LegacyLocationLists.Load();


                    // Assigns a location list only when the instrument has none and the database
                    // holds exactly one, then persists that choice.
                    if (LegacyInstrument.LocationList == null && db.LegacyLocationLists.Count() == 1)
                    {
                        LegacyInstrument.LocationList = db.LegacyLocationLists.FirstOrDefault();
                        DatabaseHelper.Upsert(LegacyInstrument, db);
                    }

                    if (LegacyInstrument.LocationList != null)
                    {
                        // ToArray runs the query once before the loop, limited to the locations of
                        // the instrument's list.
                        foreach (var location in db.LegacyLocations.Where(location => location.LegacyLocationListId == LegacyInstrument.LocationList.LegacyLocationListId).ToArray())
                        {
                            dictionary.Add(new LocationDataStats()
                            {
                                LocationName = location.Name,
                                LocationShortName = location.ShortName,
                                LocationNumber = location.LocationNumber,
                                GroupName = location.GroupName,
                                RecordCount = -1
                            });
                        }
                    }
                }
            });
            return dictionary;
        }
    }
}
