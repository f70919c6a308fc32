/*
 * Adapts a Modbus instrument point for the legacy portable driver. Load binds it to a driver and a
 * connection, fills in the base point with mock caches, logger and configuration, and makes sure
 * the location-name count setting exists. After loading, callers read location names and buffered
 * records, write location names back, and poll status, with each read and write going through
 * Driver. Status changes and last-contact times found by UpdateStatus or the heartbeat timer are
 * pushed out through the StatusChanged and LastContactChanged events. Dispose removes the point
 * from DeviceHelper and drops the connection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Media.Imaging;
using LegacyPortableDriver.Concretes;
using LegacyPortableDriver.Interfaces;
using LORLEDOR.Cache.Instrument.Data;
using LORLEDOR.Cache.Instrument.Setting;
using LORLEDOR.Communication;
using LORLEDOR.Core;
using LORLEDOR.Core.Extensions;
using LORLEDOR.DataStructures;
using LORLEDOR.Instrument.Class;
using LORLEDOR.Instrument.Driver;
using LORLEDOR.Instrument.Driver.Modbus_v149;

namespace LegacyPortableDriver.Concretes
{
    public class LegacyModbusPoint : ModbusPoint, ILegacyInstrumentPoint
    {
        /// <summary>
        /// Set by Load and cleared in Dispose's finally block; ConnectionStructure reads through it
        /// and is null once it is cleared.
        /// </summary>
        protected ICommunicationConnection CommunicationConnection;

        #region ILegacyInstrumentPoint Members

        /// <summary>
        /// Raised by UpdateStatus and Heartbeat only when DeviceHelper reports a status change;
        /// handlers get the value from CloneStatus, not Structure.Status itself.
        /// </summary>
        public event EventHandler<IDeviceStatus> StatusChanged;

        /// <summary>
        /// Raised on every heartbeat with the current last-contact time, whether or not it changed;
        /// the value is null when the structure or status is missing.
        /// </summary>
        public event EventHandler<DateTimeOffset?> LastContactChanged;

        #endregion

        #region IPointManagerInstrumentPoint Members

        public BitmapImage InstrumentIcon
        {
            get
            {
                // Calls LoadSettings first when no model name is present, so the checks below see
                // a model name if one can be loaded.
                if(string.IsNullOrEmpty(Structure?.Settings?.ModelName))
                    LoadSettings();

                // Matches APEXR, one or more digits, then P, ignoring case, anywhere in the model;
                // for example "APEXR3P" matches while "APEXR" alone does not.
                var regEx = new Regex("(?i)APEXR[0-9]+P(?-i)");

                // ModelName is upper-cased here, so the Contains checks below are
                // case-insensitive; a missing structure, settings or model name falls back to the
                // empty string and the default icon.
                var model = Structure?.Settings?.ModelName?.ToUpperInvariant() ?? "";

                // Checks run in order and the first hit wins: "APEXR3P" also contains "APEXR", so
                // the pattern test has to come before the plain APEXR check to give the apexrp
                // icon.
                if(regEx.IsMatch(model))
                {
                    return new BitmapImage(new Uri("pack://application:,,,/LegacyPortableDriver;component/Resources/apexrp.png"));
                }
                if(model.Contains("APEXP"))
                {
                    return new BitmapImage(new Uri("pack://application:,,,/LegacyPortableDriver;component/Resources/apexp.png"));
                }
                if(model.Contains("APEXR"))
                {
                    return new BitmapImage(new Uri("pack://application:,,,/LegacyPortableDriver;component/Resources/apexr.png"));
                }
                if(model.Contains("SOLAIR"))
                {
                    return new BitmapImage(new Uri("pack://application:,,,/LegacyPortableDriver;component/Resources/solair.png"));
                }
                // HH and NC are matched as bare substrings, so any model containing those letter
                // pairs gets these icons unless an earlier check has already matched.
                if(model.Contains("HANDHELD") || model.Contains("HH"))
                {
                    return new BitmapImage(new Uri("pack://application:,,,/LegacyPortableDriver;component/Resources/handheld.png"));
                }
                if(model.Contains("VERTEX"))
                {
                    return new BitmapImage(new Uri("pack://application:,,,/LegacyPortableDriver;component/Resources/vertex.png"));
                }
                if(model.Contains("NANOCOUNT") || model.Contains("NC"))
                {
                    return new BitmapImage(new Uri("pack://application:,,,/LegacyPortableDriver;component/Resources/nanocount_50.png"));
                }

                // Reached when no check matched, including the empty-model case, so the remote
                // icon is the default.
                return new BitmapImage(new Uri("pack://application:,,,/LegacyPortableDriver;component/Resources/remote.png"));
            }
        }

        /// <summary>
        /// Taken from the extended setting that Load adds when it is missing; 0 when the structure,
        /// settings, extended settings or that entry is missing, or when its Data is null.
        /// </summary>
        public uint NumberOfLocationNames =>
            (uint?)Structure?.Settings?.ExtendedSettings?.FirstOrDefault(es => es.Name.Equals("Number Of Available Location Names"))?.Data ??
            default(uint);

        public IConnectionStructure ConnectionStructure => CommunicationConnection?.ConnectionStructure;

        /// <summary>
        /// Left-padded with zeros to nine characters, so "12345" becomes "000012345"; longer values
        /// are left unchanged and a missing serial gives null.
        /// </summary>
        public string SerialNumber => Structure?.Settings?.SerialNumber?.PadLeft(9, '0');

        #endregion

        /// <summary>
        /// Runs Dispose when the object is collected; any exception is written to the console
        /// instead of escaping the finalizer.
        /// </summary>
        ~LegacyModbusPoint()
        {
            try
            {
                Dispose();
            }
            catch (Exception e)
            {
                Console.WriteLine("There was an issue with the Modbus Point finalizer:\r\n" + e.Message);
            }
        }

        public override void Dispose()
        {
            // Failures in base.Dispose or RemoveInstrument are swallowed; if base.Dispose throws,
            // RemoveInstrument is skipped, but the finally block still clears the connection.
            try
            {
                base.Dispose();
                DeviceHelper.RemoveInstrument(this);
            }
            catch (Exception)
            {
            }
            finally
            {
                CommunicationConnection = null;
            }
        }

        #region ILegacyInstrumentPoint Members

        public void Load(IDriver driver, ICommunicationConnection connection)
        {
            // Stored before the base Load runs, so ConnectionStructure is available from this
            // point on.
            CommunicationConnection = connection;

            // A new Guid is used on every load, and the mock factories, logger and configuration
            // mean no real cache or log sits behind the point.
            Load(Guid.NewGuid(), driver, new MockSettingCacheFactory(), new MockDataCacheFactory(), new MockLogger(), new MockConfigurationProvider());

            // Requires Driver to be a ModbusDriver, otherwise the cast throws; its address becomes
            // the slave address string in settings.
            settings.SlaveAddress = ((ModbusDriver)Driver).ModbusAddress.ToString();

            // The count is read from the instrument only when the extended settings lack it, so
            // repeated loads add no duplicate entry; NumberOfLocationNames depends on this entry.
            if(Structure.Settings.ExtendedSettings.FirstOrDefault(es => es.Name.Equals("Number Of Available Location Names")) == null)
            {
                var nolSetting = Driver.Read("Number Of Available Location Names");
                Structure.Settings.ExtendedSettings.Add(new DeviceSetting
                {
                    Name = nolSetting.Name,
                    Data = nolSetting.Data,
                    DataType = nolSetting.DataType.ToString()
                });
            }
        }

        public async Task<IEnumerable<IDeviceSetting>> GetLocationNames(IProgress<BasicProgress> progress = null, CancellationToken cancellationToken = default)
        {
            // The query is deferred, so enumerating the returned value filters ExtendedSettings at
            // that later time, not at this line.
            var locations = Structure
                                .Settings
                                .ExtendedSettings
                                .Where(es => es.Grouping != null && es.Grouping.Equals("Location Names", StringComparison.InvariantCultureIgnoreCase));

            // Names already cached under the Location Names grouping (any case) are returned as
            // they are; the instrument is read only when none are cached and the count is at least
            // 1.
            if(locations.Any() || NumberOfLocationNames < 1)
            {
                return locations;
            }

            var progressReport = new BasicProgress
                                 {
                                     CurrentProgress = 0,
                                     Total = (int)NumberOfLocationNames
                                 };

            // Driver keys starting with "Location Name " decide how many names are read, while
            // Total above uses the instrument's count, and the two can differ.
            var locSettings = Driver.Settings.Where(s => s.Key.StartsWith("Location Name ")).ToArray();

            var processed = 0;

            var locationNames = new List<ISetting>();

            // Reads ten keys per batch on the thread pool; for example 25 keys give batches 0-9,
            // 10-19 and 20-24, and progress reports 10, 20, then 30.
            while(processed < locSettings.Length)
            {
                await Task.Run(() =>
                               {
                                   var useLocations = locSettings.Select(ln => ln.Key).Skip(processed).Take(10);

                                   if(!useLocations.Any())
                                       return;

                                   var locData = Driver.Read(useLocations);

                                   locationNames.AddRange(locData.Values);
                               }, cancellationToken);

                progressReport.CurrentProgress = processed += 10;
                progress?.Report(progressReport);
            }

            // Each value read is added to settings.ExtendedSettings under the Location Names
            // grouping, with its name also used as the description.
            foreach(var l in locationNames)
            {
                var temp = new DeviceSetting
                           {
                               Name = l.Name,
                               Description = string.Format(l.Name),
                               Grouping = "Location Names",
                               DataType = l.DataType.ToString(),
                               Data = l.Data
                           };

                settings.ExtendedSettings.Add(temp);
            }

            return locations;
        }

        public async Task<IList<IDeviceRecord>> GetBufferedRecords(BasicProgress downloadProgress, IProgress<BasicProgress> progress = null, CancellationToken token = default)
        {
            var recordCountSetting = Driver?.GetSetting("Record Count");
            var records = new List<IDeviceRecord>();
            // Returns an empty list when the driver or its Record Count setting is missing, or
            // when reading the count from the instrument gives null Data.
            if(recordCountSetting == null)
                return records;

            recordCountSetting = TalkToInstrument(() => Driver.Read(recordCountSetting));
            if(recordCountSetting.Data == null)
                return records;

            var recordCount = (int)recordCountSetting.Data;

            downloadProgress.Total = recordCount;
            progress?.Report(downloadProgress);

            for(var i = 0; i < recordCount; i++)
            {
                // Cancellation stops before the next record and returns the records read so far
                // instead of throwing.
                if(token.IsCancellationRequested)
                    break;

                var retry = 0;
                var record = await GetBufferedRecord(i, token);
                // Allows up to three attempts per record: retry goes from 0 to 1 for the second
                // attempt and from 1 to 2 for the third, then 2 < 2 ends the loop.
                while(record == null && retry++ < 2)
                    record = await GetBufferedRecord(i, token);

                // A record that is still null after every attempt counts in FailCount;
                // CurrentProgress advances either way, so it reaches recordCount unless the
                // download is cancelled.
                if(record == null)
                    downloadProgress.FailCount++;
                else
                    records.Add(record);

                downloadProgress.CurrentProgress++;
                progress?.Report(downloadProgress);
            }

            return records;
        }

        public async Task<IDeviceRecord> GetBufferedRecord(int index, CancellationToken token = default)
        {
            IList<ISample> samples = null;
            IDeviceRecord record = null;

            samples = await Task.Run(() =>
                                     {
                                         // GetDataBufferSamples runs in its own task so the outer
                                         // task can wait on it for at most 5000 ms; an exception
                                         // inside the read gives null.
                                         var readBufferTask = Task.Run(() =>
                                                                       {
                                                                           try
                                                                           {
                                                                               return GetDataBufferSamples(index);
                                                                           }
                                                                           catch(Exception)
                                                                           {
                                                                               return null;
                                                                           }
                                                                       }, token);

                                         try
                                         {
                                             // A timeout or a cancellation during the wait also
                                             // gives null, so every failure reaches the caller as
                                             // a null record, which GetBufferedRecords retries.
                                             return readBufferTask.Wait(5000, token) ? readBufferTask.Result : null;
                                         }
                                         catch(OperationCanceledException)
                                         {
                                             return null;
                                         }
                                     }, token);

            // An empty sample list is treated the same as a failed read.
            if(samples == null || samples.Count < 1)
                record = null;
            else
            {
                try
                {
                    record = ProcessSamples(samples);
                    // Tagged as buffered; if ProcessSamples or this line throws, the record
                    // becomes null.
                    record.Type = SampleType.Buffered.ToString();
                }
                catch(Exception)
                {
                    record = null;
                }
            }


            return record;
        }

        public Task<bool> StopDataDownload()
        {
            // Runs the command on the thread pool and returns ProcessCommand's result.
            return Task.Run(() => ProcessCommand("Stop Data Buffer Download", null));
        }

        public async Task<bool> UpdateLocationNames(IEnumerable<IDeviceSetting> locations, IProgress<BasicProgress> progress = null, CancellationToken cancellationToken = default)
        {
            var result = true;

            var locationSettings = Driver
                                   .Settings
                                   .Where(s => s.Key.StartsWith("Location Name "));

            // Left join of the supplied locations to driver settings by name; a location with no
            // matching driver key gives a null DriverSetting, is not written and makes the result
            // false.
            var updateSettings = locations
                                 .ToArray()
                                 .GroupJoin(locationSettings,
                                            ls => ls.Name,
                                            ln => ln.Key,
                                            (ls, us) => new
                                                        {
                                                            ls,
                                                            us
                                                        })
                                 .SelectMany(g => g.us.DefaultIfEmpty(),
                                             (g,
                                              ln) => new
                                                     {
                                                         DeviceSetting = g.ls,
                                                         DriverSetting = ln.Value
                                                     })
                                 ?.ToArray();

            var progressReport = new BasicProgress
                                 {
                                     CurrentProgress = 0,
                                     Total = updateSettings.Length
                                 };

            // Copies each supplied Data onto its matched driver setting object before anything is
            // written; a name with no match only sets the result to false.
            foreach(var ds in updateSettings)
            {
                if(ds.DriverSetting == null)
                    result = false;
                else
                    ds.DriverSetting.Data = ds.DeviceSetting.Data;
            }

            var processed = 0;
            while(processed < updateSettings.Length)
            {
                await Task.Run(() =>
                               {
                                   // Skip and Take count matched settings only, while the loop
                                   // counts all pairs; for example 12 locations with one unmatched
                                   // give batches of 10 and 1, and any later empty batch simply
                                   // returns.
                                   var useSettings = updateSettings.Select(ln => ln.DriverSetting).Where(ln => ln != null).Skip(processed).Take(10);

                                   if(!useSettings.Any())
                                       return;

                                   var writeResults = Driver.Write(useSettings);

                                   // Any false in a batch's write results makes the overall result
                                   // false; batches are awaited one at a time, so the shared flag
                                   // is never written by two batches at once.
                                   result = writeResults.All(ll => ll.Value) && result;
                               }, cancellationToken);

                progressReport.CurrentProgress = processed += 10;
                progress?.Report(progressReport);
            }

            return result;
        }

        public async Task<bool> UpdateStatus()
        {
            // Keeps the status from before LoadStatus so DeviceHelper can compare it with the
            // status afterwards.
            var oldStatus = Structure.Status;
            try
            {
                await Task.Run(() => { LoadStatus(); });
                // The event is raised on a separate task that is not awaited, so handlers may run
                // after this method returns; any exception from LoadStatus or the comparison
                // returns false.
                if(DeviceHelper.Current.StatusChanged(oldStatus, Structure.Status))
                    Task.Run(() =>
                             {
                                 OnStatusChanged(DeviceHelper.Current.CloneStatus(Structure.Status));
                             }).ConfigureAwait(false);
            }
            catch
            {
                return false;
            }

            return true;
        }

        protected override void Heartbeat(object sender,
                                          System.Timers.ElapsedEventArgs args)
        {
            // Clones before base.Heartbeat so the comparison below sees the status as it was
            // before the heartbeat ran.
            var oldStatus = DeviceHelper.Current.CloneStatus(Structure.Status);
            base.Heartbeat(sender, args);

            OnLastContactChanged(Structure?.Status?.LastContact);

            // Unlike UpdateStatus, this raises StatusChanged inside the heartbeat itself, not on a
            // separate task.
            if(DeviceHelper.Current.StatusChanged(oldStatus, Structure.Status))
                OnStatusChanged(DeviceHelper.Current.CloneStatus(Structure.Status));
        }

        protected void OnStatusChanged(IDeviceStatus deviceStatus)
        {
            StatusChanged?.Invoke(this, deviceStatus);
        }

        protected void OnLastContactChanged(DateTimeOffset? lastContact)
        {
            LastContactChanged?.Invoke(this, lastContact);
        }

        #endregion

        protected override IDeviceRecord ProcessSamples(IEnumerable<ISample> samples)
        {
            var baseValue = base.ProcessSamples(samples);
            var record = new LegacyDeviceRecord(baseValue);

            // Reads "Data Status" from the instrument for every record; if its Data is not an
            // IBitmap, the record keeps whatever InAlarm value LegacyDeviceRecord gave it.
            if(!(Driver.Read(Driver.Settings["Data Status"])?.Data is IBitmap status))
                return record;

            // The record is in alarm when either the high or the low threshold option is enabled
            // in the status bitmap.
            record.InAlarm = status.OptionEnabled("Threshold High") || status.OptionEnabled("Threshold Low");

            return record;
        }

        /// <summary>
        /// Saving cache settings does nothing here, in line with the mock caches supplied in Load.
        /// </summary>
        protected override void SaveCacheSettings()
        {
        }
    }
}
