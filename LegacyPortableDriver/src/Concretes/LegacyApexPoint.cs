using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using System.Windows.Media.Imaging;
using LegacyPortableDriver.Interfaces;
using LORLEDOR.Cache.Instrument.Data;
using LORLEDOR.Cache.Instrument.Setting;
using LORLEDOR.Instrument.Class;
using LORLEDOR.Instrument.Class.ApexPoint;
using LORLEDOR.Instrument.Driver;
using LORLEDOR.Instrument.Driver.Modbus_v149;
using LORLEDOR.Communication;
using LORLEDOR.Core;
using LORLEDOR.DataStructures;
using System.Text.RegularExpressions;

namespace LegacyPortableDriver.Concretes
{
    public class LegacyApexPoint : ApexPoint, ILegacyInstrumentPoint
    {
        //Used to pass through the connection
        protected ICommunicationConnection CommunicationConnection;

        public new event EventHandler<IDeviceStatus> StatusChanged;

        //events
        public new event EventHandler<DateTimeOffset?> LastContactChanged;

        public new BitmapImage InstrumentIcon
        {
            get
            {
                // The settings are loaded on demand because the model name decides which icon is
                // shown.
                if (string.IsNullOrEmpty(Structure?.Settings?.ModelName))
                {
                    LoadSettings();
                }

                // This is checked before the plain APEXP and APEXR checks, since a name such as
                // APEXR3P contains both.
                var regexAsPoint = new Regex("(?i)APEXR[0-9]+P(?-i)");

                var modelNameUpper = Structure?.Settings?.ModelName?.ToUpperInvariant() ?? "";

                if (regexAsPoint.IsMatch(modelNameUpper))
                {
                    return new BitmapImage(new Uri("pack://application:,,,/LegacyPortableDriver;component/Resources/apexrp.png"));
                }

                if (modelNameUpper.Contains("APEXP"))
                {
                    return new BitmapImage(new Uri("pack://application:,,,/LegacyPortableDriver;component/Resources/apexp.png"));
                }

                if (modelNameUpper.Contains("APEXR"))
                {
                    return new BitmapImage(new Uri("pack://application:,,,/LegacyPortableDriver;component/Resources/apexr.png"));
                }

                if (modelNameUpper.Contains("SOLAIR"))
                {
                    return new BitmapImage(new Uri("pack://application:,,,/LegacyPortableDriver;component/Resources/solair.png"));
                }

                // HH and NC are short substrings, so any model name that contains them matches
                // here, in this order.
                if (modelNameUpper.Contains("HANDHELD") || modelNameUpper.Contains("HH"))
                {
                    return new BitmapImage(new Uri("pack://application:,,,/LegacyPortableDriver;component/Resources/handheld.png"));
                }

                if (modelNameUpper.Contains("VERTEX"))
                {
                    return new BitmapImage(new Uri("pack://application:,,,/LegacyPortableDriver;component/Resources/vertex.png"));
                }

                if (modelNameUpper.Contains("NANOCOUNT") || modelNameUpper.Contains("NC"))
                {
                    return new BitmapImage(new Uri("pack://application:,,,/LegacyPortableDriver;component/Resources/nanocount_50.png"));
                }

                return new BitmapImage(new Uri("pack://application:,,,/LegacyPortableDriver;component/Resources/remote.png"));
            }
        }

        /// <summary>
        /// Grab the number of location names available to read/change.
        /// If there is no number is listed set it to 0.
        /// </summary>
        public uint NumberOfLocationNames
        {
            get
            {
                // Falls back to 0 when the device never reported the setting.
                return (uint?)Structure.Settings.ExtendedSettings.FirstOrDefault(es => es.Name.Equals("Number Of Available Location Names"))?.Data ?? 0;
            }
        }

        public IConnectionStructure ConnectionStructure
        {
            get { return CommunicationConnection?.ConnectionStructure; }
        }

        public string SerialNumber
        {
            // Pads to nine digits, e.g. "12345" becomes "000012345".
            get { return Structure?.Settings?.SerialNumber?.PadLeft(9, '0'); }
        }

        /// <summary>
        /// The finalizer calls Dispose, which swallows its own exceptions, so cleanup never throws
        /// on the finalizer thread.
        /// </summary>
        ~LegacyApexPoint()
        {
            try
            {
                Dispose();
            }
            catch (Exception ex)
            {
                Console.WriteLine("There was an issue with the Apex Point finalizer:\r\n" + ex.Message);
            }
        }

        public override void Dispose()
        {
            try
            {
                base.Dispose();
                DeviceHelper.RemoveInstrument(this);
            }
            catch (Exception)
            {
                //Just don't let it catch the error. Since its on the finalizer it doesn't matter.
            }
            finally
            {
                // Always cleared, even if the base dispose or the removal fails.
                CommunicationConnection = null;
            }
        }

        /// <summary>
        ///     This method grabs the buffered records from an instrument.
        /// </summary>
        /// <param name="downloadProgress">The basic progress object. Mainly must have the microsoft progress available, but this was needed for the mapping to the parent controller.</param>
        /// <param name="progress">Interface for reporting.</param>
        /// <param name="token">Cancellation Token.</param>
        /// <returns>List of records downloaded.</returns>
        public async Task<IList<IDeviceRecord>> GetBufferedRecords(BasicProgress downloadProgress, IProgress<BasicProgress> progress = null, CancellationToken token = default)
        {
            var recordCountSetting = Driver?.GetSetting("Record Count");
            var records = new List<IDeviceRecord>();

            if (recordCountSetting == null)
            {
                return records;
            }

            //Grab the record count
            recordCountSetting = TalkToInstrument(() => Driver.Read(recordCountSetting, null));

            // No count was read, so an empty list is returned and no progress is reported.
            if (recordCountSetting.Data == default(object))
            {
                return records;
            }

            int recordCount = (int)recordCountSetting.Data;

            //Set the total number of records to download.
            downloadProgress.Total = recordCount;

            //Report the starting progress
            progress?.Report(downloadProgress);            

            //Start grabbing all the buffered records
            for (int i = 0; i < recordCount; i++)
            {
                if (token.IsCancellationRequested)
                {
                    break;
                }

                var retry = 0;
                var samples = await GetBufferedRecord(i, token);
                // The first attempt plus at most two retries, so each record gets up to three
                // tries before it counts as a failure.
                while (samples == null && retry++ < 2)
                {
                    samples = await GetBufferedRecord(i, token);
                }

                if (samples == null)
                {
                    downloadProgress.FailCount++;
                }
                else
                {
                    records.Add(samples);
                }

                // Counts failed records as well, so progress reaches Total unless the download is
                // cancelled.
                downloadProgress.CurrentProgress += 1;
                progress?.Report(downloadProgress);
            }

            return records;
        }

        public async Task<IDeviceRecord> GetBufferedRecord(int index, CancellationToken token = default)
        {
            IList<ISample> samples = null;
            IDeviceRecord result  = null;

            //Grab all the data necessary.
            var task = Task.Run<IList<ISample>>(() =>
            {
                //Grab all the required samples
                var dataTask = Task.Run<IList<ISample>>(() =>
                {
                    try
                    {
                        return GetDataBufferSamples(index);
                    }
                    catch (Exception)
                    {
                        return null;
                    }
                }, token);

                try
                {
                    // Waits at most 5000 ms for one record; on timeout the read is left running in
                    // the background and the record is treated as missing.
                    if (dataTask.Wait(5000, token))
                    {
                        return dataTask.Result;
                    }
                }
                catch (OperationCanceledException)
                {
                    return null;
                }

                return null;

            }, token);

            try
            {
                samples = await task;
            }
            catch (OperationCanceledException)
            {
                return null;
            }

            //Process all the samples into a record that we can work with for csv creation
            if (samples == null ||
                samples.Count < 1)
            {
                result = null;
            }
            else
            {
                try
                {
                    result = ProcessSamples(samples);
                    result.Type = SampleType.BufferedData.ToString();
                }
                catch (Exception)
                {
                    result = null;
                }                
            }

            return result;
        }

        public void Load(IDriver driver, ICommunicationConnection connection)
        {
            CommunicationConnection = connection;

            // The mock caches and logger keep nothing, so every load starts from the device's
            // state.
            Load(Guid.NewGuid(), driver, new MockSettingCacheFactory(), new MockDataCacheFactory(), new MockLogger(),
                new MockConfigurationProvider());

            //This is for apex "tcp" readers to use. 
            settings.SlaveAddress = ((ModbusDriver)Driver).ModbusAddress.ToString();

            // Reads the count from the device only when it is not already present, so repeated
            // loads do not add duplicates.
            if (Structure.Settings.ExtendedSettings.FirstOrDefault(es => es.Name.Equals("Number Of Available Location Names")) == null)
            {
                var ls = Driver.Read("Number Of Available Location Names", null);
                Structure.Settings.ExtendedSettings.Add(new DeviceSetting()
                {
                    Name = ls.Name,
                    Data = ls.Data,
                    DataType = ls.DataType.ToString()
                });
            }
        }

        public async Task<IEnumerable<IDeviceSetting>> GetLocationNames(IProgress<BasicProgress> progress = null, CancellationToken cancellationToken = default)
        {
            //Grab locations already in device. 
            var locations = Structure.Settings.ExtendedSettings.Where(es => es.Grouping != null
                                                                            && es.Grouping.Equals("Location Names", StringComparison.InvariantCultureIgnoreCase));

            //If the locations are defined already, or the number of location names available is less than 1, then return
            if (locations.Any() || NumberOfLocationNames < 1)
            {
                return locations;
            }

            //The progress object
            var progressReport = new BasicProgress()
            {
                CurrentProgress = 0,
                Total = (int)NumberOfLocationNames
            };

            //Grab all driver settings
            var locSettings = Driver.Settings.Where(s => s.Key.StartsWith("Location Name ")).ToArray();

            //The number of processed location name settings.
            var processed = 0;

            //All location settings read
            var locationNames = new List<ISetting>();

            //Break these up into groups of 10 as the legacy driver only allows 10 settings at a time.
            while (processed < locSettings.Length)
            {
                await Task.Run(() =>
                {
                    // Skip uses the value of processed at the time the lambda runs; it is awaited
                    // before processed changes, so each batch sees the right offset.
                    var setsToRead = locSettings.Select(ln => ln.Key).Skip(processed).Take(10);
                    
                    if (!setsToRead.Any())
                    {
                        return;
                    }

                    //Read all the settings 
                    var readLNs = Driver.Read(setsToRead, null);

                    //Add the settings read
                    locationNames.AddRange(readLNs.Values);

                }, cancellationToken);

                // Progress moves in steps of ten, so CurrentProgress can pass Total on the last
                // batch, e.g. 25 names report 10, 20, 30.
                processed = progressReport.CurrentProgress += 10;

                progress?.Report(progressReport);
            }

            //Grab all the read settings and convert to device settings
            foreach (var ls in locationNames)
            {
                var deviceSetting = new DeviceSetting()
                {
                    Name = ls.Name,
                    Description = string.Format(ls.Name),
                    Grouping = "Location Names",
                    DataType = ls.DataType.ToString(),
                    Data = ls.Data
                };

                settings.ExtendedSettings.Add(deviceSetting);
            }

            // This is the lazy query over ExtendedSettings, so it now also yields the names added
            // just above.
            return locations;
        }

        /// <summary>
        ///     For Apex, set the 'Stop Download' driver setting.
        ///     Will return true, unless an exception is thrown.
        /// </summary>
        /// <returns></returns>
        public Task<bool> StopDataDownload()
        {
            // Runs on the thread pool so the device call does not block the caller.
            return Task.Run(() => ProcessCommand("Stop Data Buffer Download", null));
        }

        /// <summary>
        ///     This method compares the given collection of device settings to the
        ///     library's available location names. Then updates any changed.
        ///
        ///     This is meant to be used along side the GetLocationNames() method,
        ///     as the GetLocationNames() creates the device setting relation where
        ///     the driver setting is stored in a tag. Since this is a new controller the
        ///     relation is rebuilt on each call as there is no cache (MockCache) that retains
        ///     the device settings.
        /// </summary>
        /// <param name="locations">The given location names to update on the point.</param>
        /// <param name="progress">The progress interface.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>A boolean signalling all location names were updated.</returns>
        public async Task<bool> UpdateLocationNames(IEnumerable<IDeviceSetting> locations, IProgress<BasicProgress> progress = null, CancellationToken cancellationToken = default)
        {
            var result = true;

            //Grab all location name settings made available from the driver.
            var driverLNs = Driver.Settings.Where(s => s.Key.StartsWith("Location Name "));

            //Create a setting relationship with the passed in settings. 
            var updateSettings = locations
                .GroupJoin(driverLNs, ls => ls.Name, ln => ln.Key, (ls, us) => new { ls, us }) //the us is the location name with a definition
                .SelectMany(c => c.us.DefaultIfEmpty(), (c, ln) => new { DeviceSetting = c.ls, DriverSetting = ln.Value }) //Pair each given setting with its driver setting.
                .ToArray();
                   
            //The progress object
            var progressReport = new BasicProgress()
            {
                CurrentProgress = 0,
                Total = updateSettings.Length
            };

            //Set the data on the driver locations to be the same as the given collection       
            foreach (var update in updateSettings)
            {
                // Copies the data onto the driver's own setting objects before writing, so the
                // batches below send the new values. A given setting with no driver setting of its
                // name is not written and makes the result false.
                if (update.DriverSetting == null)
                    result = false;
                else
                    update.DriverSetting.Data = update.DeviceSetting.Data;
            }

            //The number of processed location name settings.
            var processed = 0;

            //Break these up into groups of 10 as the legacy driver only allows 10 settings at a time.
            while (processed < updateSettings.Length)
            {
                //This continues going until no more settings are available to write.
                await Task.Run(() =>
                {
                    // Reads processed inside the awaited lambda, so the offset moves by ten only
                    // after the previous batch has finished writing.
                    var lns = updateSettings.Select(ln => ln.DriverSetting).Where(ln => ln != null).Skip(processed).Take(10);
                    
                    if (!lns.Any())
                    {
                        return;
                    }

                    //Write all the settings 
                    var writeRes = Driver.Write(lns, null);

                    //Verify all were written
                    result = writeRes.All(ll => ll.Value) && result;

                }, cancellationToken);

                processed = progressReport.CurrentProgress += 10;
                progress?.Report(progressReport);
            }

            return result;
        }

        public async Task<bool> UpdateStatus()
        {
            var oldStatus = DeviceHelper.Current.CloneStatus(Structure.Status);

            try
            {
                await Task.Run(() =>
                {
                    LoadStatus();
                });

                if (DeviceHelper.Current.StatusChanged(oldStatus, Structure.Status))
                {
#pragma warning disable 4014
                    // Raised on another thread without being awaited, so subscribers must handle
                    // being called off the UI thread.
                    Task.Run(() =>
                    {
                        OnStatusChanged(DeviceHelper.Current.CloneStatus(Structure.Status));
                    }).ConfigureAwait(false);
#pragma warning restore 4014
                }
            }
            catch
            {
                return false;
            }

            return true;
        }

        protected override void Heartbeat(object sender, ElapsedEventArgs args)
        {
            // Cloned before the heartbeat so the comparison uses values from before the update
            // rather than the same object.
            var oldStatus = DeviceHelper.Current.CloneStatus(Structure.Status);

            // Update device values.
            base.Heartbeat(sender, args);

            // Raised on every heartbeat, whether or not the timestamp changed.
            OnLastContactChanged(Structure?.Status?.LastContact);

            //Check and see if the status changed
            if (DeviceHelper.Current.StatusChanged(oldStatus, Structure.Status))
            {
                OnStatusChanged(DeviceHelper.Current.CloneStatus(Structure.Status));
            }
        }

        protected void OnStatusChanged(IDeviceStatus deviceStatus)
        {
            StatusChanged?.Invoke(this, deviceStatus);
        }

        protected void OnLastContactChanged(DateTimeOffset? lastContact)
        {
            LastContactChanged?.Invoke(this, lastContact);
        }

        /// <summary>
        /// Left empty because the mock cache keeps nothing to save.
        /// </summary>
        protected override void SaveCacheSettings()
        {
        }
    }
}
