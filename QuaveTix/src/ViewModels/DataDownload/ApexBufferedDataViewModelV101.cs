/*
 * Wraps an instrument connection as a download view model whose property changes are raised for
 * binding. LoadData resets progress and builds a package from the serial number, calibration and
 * firmware. It then pages through historic samples, converting each page by a JSON round trip and
 * appending it to DataRecords while updating percent progress, until a page comes back empty.
 * SaveToDatabase passes that package to an injected callback, so LoadData has to run first. Every
 * notifying setter goes through an interceptor that receives the old and new values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using BrivaTia.Communication;
using BrivaTia.Communication.AutoDiscovery;
using BrivaTia.Communication.Concretes;
using BrivaTia.v101;
using BrivaTia.v200.Concretes;
using BrivaTia.v200.Concretes.DataDownload;
using QuaveTix.Helpers;
using Newtonsoft.Json;

namespace QuaveTix.ViewModels.DataDownload
{
    public class ApexBufferedDataViewModelV101 :
        IBufferedData,
        INotifyPropertyChanged
    {
        /// <summary>
        /// Connection used for every device call; LoadData closes it at the end of each run.
        /// </summary>
        private readonly GalriNorInstrument instrument;
        /// <summary>
        /// Null until LoadData runs, and replaced with a new object on each run.
        /// </summary>
        private BulkDataRecords recordsPackage;

        public ApexBufferedDataViewModelV101(GalriNorInstrument instrument, AutoDiscoverResponse apex)
        {
            // The public Instrument property holds the discovery response, not the connection kept
            // in the field.
            Instrument = apex;
            this.instrument = instrument;
            this.DataRecords = new RangeEnabledObservableCollection<SimplifiedSample>();
        }

        public ILorledorInstrument Instrument { get; }

        public BulkDataRecords BulkPackage => recordsPackage;

        private int dataDownloadProgress;
        public int DataDownloadProgress
        {
            get { return dataDownloadProgress; }
            set
            {
                // Assigning the current value returns early, so no notification is raised.
                if (dataDownloadProgress == value)
                    return;
                var __oldValue = DataDownloadProgress;
                dataDownloadProgress = value;
                OnPropertyChanged(nameof(DataDownloadProgress), __oldValue, DataDownloadProgress);
            }
        }
         public RangeEnabledObservableCollection<SimplifiedSample> DataRecords { get; }

        private bool includeDisableChannels;
        public bool IncludeDisableChannels
        {
            get { return includeDisableChannels; }
            set
            {
                if (includeDisableChannels == value)
                    return;
                var __oldValue = IncludeDisableChannels;
                includeDisableChannels = value;
                OnPropertyChanged(nameof(IncludeDisableChannels), __oldValue, IncludeDisableChannels);
            }
        }

        private bool isDownloading;
        public bool IsDownloading
        {
            get { return isDownloading; }
            set
            {
                if (isDownloading == value)
                    return;
                var __oldValue = IsDownloading;
                isDownloading = value;
                OnPropertyChanged(nameof(IsDownloading), __oldValue, IsDownloading);
            }
        }

        private bool isDownloadingLocations;
        public bool IsDownloadingLocations
        {
            get { return isDownloadingLocations; }
            set
            {
                if (isDownloadingLocations == value)
                    return;
                var __oldValue = IsDownloadingLocations;
                isDownloadingLocations = value;
                OnPropertyChanged(nameof(IsDownloadingLocations), __oldValue, IsDownloadingLocations);
            }
        }

        private IList<LocationDataStats> locationDataStats;
        public IList<LocationDataStats> LocationDataStats
        {
            get { return locationDataStats; }
            private set
            {
                // Equals on a List<T> falls back to reference identity, so a new list with
                // identical items still notifies.
                if (Equals(locationDataStats, value))
                    return;
                var __oldValue = LocationDataStats;
                locationDataStats = value;
                OnPropertyChanged(nameof(LocationDataStats), __oldValue, LocationDataStats);
            }
        }

        private Func<BulkDataRecords, Task<bool>> onSaveData;
        public Func<BulkDataRecords, Task<bool>> OnSaveData
        {
            get { return onSaveData; }
            set
            {
                // Delegate equality compares target and method, so re-assigning the same method on
                // the same object is ignored.
                if (Equals(onSaveData, value))
                    return;
                var __oldValue = OnSaveData;
                onSaveData = value;
                OnPropertyChanged(nameof(OnSaveData), __oldValue, OnSaveData);
            }
        }

        private IList<LocationDataStats> selectedLocationDataStats;
        public IList<LocationDataStats> SelectedLocationDataStats
        {
            get { return selectedLocationDataStats; }
            set
            {
                if (Equals(selectedLocationDataStats, value))
                    return;
                var __oldValue = SelectedLocationDataStats;
                selectedLocationDataStats = value;
                OnPropertyChanged(nameof(SelectedLocationDataStats), __oldValue, SelectedLocationDataStats);
            }
        }

        #region IDataDownload 

        public void Close()
        {
            instrument.Close();
        }

        public async Task<Calibration> GetCalibration()
        {
            var data = await instrument.GetCalibration();
            // The JSON round trip maps the device type onto Calibration by property name; fields
            // with no match are dropped.
            return JsonConvert.DeserializeObject<Calibration>(JsonConvert.SerializeObject(data));
        }

        public Task<CalibrationChannelParam> GetChannelInfo()
        {
            throw new NotSupportedException();
        }

        public Task<Status> GetStatus()
        {
            throw new NotSupportedException();
        }

        public async Task<bool> LoadData(DateTime? startDateTime = null, DateTime? endDateTime = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            // Progress and records are reset before any await, so bindings show the fresh state
            // immediately.
            DataDownloadProgress = 0;
            IsDownloading = true;
            DataRecords.Clear();
            // Calibration and status are fetched in initializer order before counting; Firmware
            // ends up null if any link in the status chain is null.
            recordsPackage = new BulkDataRecords
            {
                SerialNumber = instrument.InstrumentInfo.SerialNumber,
                Calibration = await GetCalibration(),

                Firmware = (await instrument.GetStatus())?.linuxStatus?.firmware?.main,
                IncludeDisableChannels = IncludeDisableChannels
            };

            // The count only drives progress; the loop stops on an empty page, not when this count
            // is reached.
            var totalSamples = await instrument.GetDataRecordsCount();
            var totalRecords = totalSamples;
            var downloadedRecords = 0;
            var page = 1;
            // Page size depends on the record count and the connection type flags.
            var pageSize = ApexBufferedDataViewModel.GetPageSize(totalRecords, instrument.InstrumentInfo.IsIpBased, instrument.InstrumentInfo.IsUsbBased, instrument.InstrumentInfo.IsSerialPortBased, false);
            IList<SimplifiedSample> historicSamples;
            do
            {
                // Cancellation is checked only between pages, so an in-flight page request still
                // completes.
                if (cancellationToken.IsCancellationRequested)
                {
                    break;
                }
                var samples = await instrument
                    .GetHistoricSamples(page, pageSize, startDateTime: startDateTime, endDateTime: endDateTime).ConfigureAwait(false);
                // The copy keeps the page order, so index i in samples and historicSamples refers
                // to the same sample.
                historicSamples = JsonConvert.DeserializeObject<List<SimplifiedSample>>(JsonConvert.SerializeObject(samples));
                for (int i = 0; i < samples.Count; i++)
                {
                    // Group is replaced with one carrying only the room name; a null room gives a
                    // null Name.
                    historicSamples[i].group = new SimplifiedGroup()
                    {
                        Name = samples[i].room?.Name
                    }; ;
                }
                // Pages are 1-based, starting at 1.
                page++;

                DataRecords.InsertRange(historicSamples);
                downloadedRecords += historicSamples.Count;
                // For example, 333 of 1000 gives 33.3, which rounds to 33; a zero total reports
                // 100 immediately.
                DataDownloadProgress = totalRecords > 0
                    ? Convert.ToInt32(((double)downloadedRecords / totalRecords) * 100)
                    : 100;

            } while (historicSamples.Count > 0);

            // A cancelled run discards the partial records but still builds the package and
            // returns true.
            if (cancellationToken.IsCancellationRequested)
            {
                DataRecords.Clear();
            }

            // The package holds the same collection object, so clearing DataRecords on the next
            // LoadData also empties this package.
            recordsPackage.DataRecords = DataRecords;
            DataDownloadProgress = 100;
            IsDownloading = false;
            // The instrument is closed after every run, including a cancelled one.
            await instrument.Close();
            return true;
        }

        public Task<bool> LoadLocationStats(DateTime? startDateTime = null, DateTime? endDateTime = null)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Returns the callback's result, or false when no callback is set. The package is null
        /// until LoadData has run.
        /// </summary>
        public async Task<bool> SaveToDatabase()
        {
            if (OnSaveData != null)
            {
                return await OnSaveData(recordsPackage).ConfigureAwait(false);
            }
            return false;
        }

        #endregion

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            // Copying to a local keeps a handler removed on another thread from turning the
            // checked delegate null before the call.
            var eventHandler = PropertyChanged;
            if (eventHandler != null)
            {
                eventHandler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

      protected void OnPropertyChanged(string propertyName, object before, object after)
      {
         // The interceptor receives a callback that raises PropertyChanged, along with the before
         // and after values.
         PropertyChangedNotificationInterceptor.Intercept(this, () => OnPropertyChanged(propertyName), propertyName, before, after);
      }
   }
}
