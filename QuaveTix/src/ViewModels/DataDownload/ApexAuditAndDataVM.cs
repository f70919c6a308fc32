/*
 * Two view models download data from an instrument page by page into observable collections and
 * report percentage progress through change-notified properties. The audit-trail model asks for
 * the record count, then pulls pages through a retrying fetch, converts each timestamp from UTC to
 * local time and appends the page. The buffered-data model is used in two steps: LoadLocationStats
 * fills the location list, then LoadData pages records, using the summed counts of the selected
 * locations as the progress total. LoadData also builds a package that SaveToDatabase hands to a
 * caller-supplied handler. Both models size pages with the same static GetPageSize, and every
 * property setter routes its notification, with old and new values, through a shared interceptor.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using BrivaTia.Communication;
using BrivaTia.Communication.AutoDiscovery;
using BrivaTia.v101;
using BrivaTia.v200;
using BrivaTia.v200.Concretes;
using BrivaTia.v200.Concretes.DataDownload;
using QuaveTix.Helpers;
using Newtonsoft.Json;
using AutoDiscoverResponse = BrivaTia.Communication.Concretes.AutoDiscoverResponse;

namespace QuaveTix.ViewModels.DataDownload
{
    /// <summary>
    /// Works against either the v200 interface or the v101 instrument class, picked by a type
    /// switch on each call.
    /// </summary>
    public class ApexAuditTrailDataViewModel : INotifyPropertyChanged
    {
		/// <summary>
		/// Keeps the event's backing delegate out of binary serialization, so subscribers are not
		/// serialized with the view model.
		/// </summary>
		[field: NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged;

		private readonly IGalriNorInstrumentBase instrument;

        private RangeEnabledObservableCollection<AuditTrail> _auditLogs;

        private int _dataDownloadProgress;

        private bool _isDownloading;

        public ApexAuditTrailDataViewModel(IGalriNorInstrumentBase instrument,
            AutoDiscoverResponse apex)
        {
            Apex = apex;
            this.instrument = instrument;
            AuditLogs = new RangeEnabledObservableCollection<AuditTrail>();
        }

        public AutoDiscoverResponse Apex { get; }

        public RangeEnabledObservableCollection<AuditTrail> AuditLogs
        {
            get => _auditLogs;
            set
            {
                // object.Equals guards the notification, so assigning the same instance raises
                // nothing.
                if (Equals(_auditLogs, value))
                {
                    return;
                }

                var before = this.AuditLogs;
                    _auditLogs = value;
                var after = this.AuditLogs;
                

                // The event is raised through the interceptor's callback rather than directly; see
                // OnPropertyChanged.
                OnPropertyChanged(nameof(AuditLogs), before, after);
            }
        }

        public int DataDownloadProgress
        {
            get => _dataDownloadProgress;
            set
            {
                if (_dataDownloadProgress == value)
                {
                    return;
                }

                var before = this.DataDownloadProgress;
                    _dataDownloadProgress = value;
                var after = this.DataDownloadProgress;
                

                OnPropertyChanged(nameof(DataDownloadProgress), before, after);
            }
        }

        public bool IsDownloading
        {
            get => _isDownloading;
            set
            {
                if (_isDownloading == value)
                {
                    return;
                }

                var before = this.IsDownloading;
                    _isDownloading = value;
                var after = this.IsDownloading;
                

                OnPropertyChanged(nameof(IsDownloading), before, after);
            }
        }

        // This function is to resolve the issue with un-stable connection through IP Bridge module due to the
        // noise in the communication bus. Retry 3 times if there is error.
        private async Task<List<AuditTrail>> GetAuditTrailWithRetry(int page, int pageSize, int recordsExpected, int retry = 3)
        {
            // Stays null when an attempt throws and retries remain; the count check below then
            // forces another attempt.
            List<AuditTrail> results = null;
            try
            {
                // The switch sits inside the try, so an unsupported instrument's
                // NotSupportedException is also caught and only rethrown once the retries run out.
                switch (instrument)
                {
                    case IGalriNorInstrumentWithStandardConcretes i200:
                        results = await i200.GetAuditTrail(page, pageSize).ConfigureAwait(true);
                        break;

                    case BrivaTia.v101.GalriNorInstrument i100:
                        var v101_AuditTrailItem = await i100.GetAuditTrail(page, pageSize).ConfigureAwait(true);
                        // The v101 result is turned into v200 AuditTrail objects by a JSON round
                        // trip, so fields carry over only where JSON property names match.
                        results = JsonConvert.DeserializeObject<List<AuditTrail>>(JsonConvert.SerializeObject(v101_AuditTrailItem));
                        break;

                    default:
                        throw new NotSupportedException();
                }
            }
            catch
            {
                // On the last attempt (retry 0) the exception reaches the caller; earlier failures
                // fall through to another attempt.
                if (retry == 0)
                {
                    throw;
                }
            }

            // A page is accepted only when its size equals recordsExpected. With the default of 3
            // this allows up to four calls. On the last call a short or long page is returned as
            // is.
            if (results?.Count != recordsExpected && retry > 0)
            {
                // Recursion counts retry down to zero; each level returns the deeper level's
                // result.
                results = await GetAuditTrailWithRetry(page, pageSize, recordsExpected, retry - 1).ConfigureAwait(true);
            }

            return results;
        }

        public async Task<bool> LoadData(CancellationToken cancellationToken = default(CancellationToken))
        {
            // AuditLogs is not cleared here, so a second call appends to the records already
            // listed.
            DataDownloadProgress = 0;
            IsDownloading = true;

            IList<AuditTrail> records = null;

            // Get the number of Audit Log records.
            var totalRecords = -1;
            switch (instrument)
            {
                case IGalriNorInstrumentWithStandardConcretes i200:
                    totalRecords = await i200.GetAuditTrailCount().ConfigureAwait(true);
                    break;

                case BrivaTia.v101.GalriNorInstrument i100:
                    totalRecords = await i100.GetAuditTrailCount().ConfigureAwait(true);
                    break;

                default:
                    throw new NotSupportedException();
            }

            // If there are records in the instrument, then download and display the records.
            // Otherwise, show an empty list.
            var downloadedRecords = 0;
            // Worked example over IP: 250 records gives a page size of 83, so requests expect 83,
            // 83, 83 and then 1. A final request expecting 0 returns an empty page and ends the
            // loop.
            var recordsRemaining = totalRecords;
            var page = 1;
            // The last argument marks an audit download, which raises the serial-port cap to 50
            // per page.
            var pageSize = ApexBufferedDataViewModel.GetPageSize(totalRecords, instrument.InstrumentInfo.IsIpBased, instrument.InstrumentInfo.IsUsbBased, instrument.InstrumentInfo.IsSerialPortBased, true);
            // The loop stops only on an empty page or on cancellation, so at least one request is
            // made even when the count is zero.
            do
            {
                // Cancellation is checked only between pages. A page already requested completes
                // first.
                if (cancellationToken.IsCancellationRequested)
                {
                    break;
                }

                // Expected size for this page: the remaining count, capped at the page size.
                var fetch_records = recordsRemaining < pageSize ? recordsRemaining : pageSize;

                records = await GetAuditTrailWithRetry(page, pageSize, fetch_records).ConfigureAwait(true);

                // Change time zone to local
                foreach (var record in records)
                {
                    // Timestamps are treated as UTC. ConvertTimeFromUtc throws for a value whose
                    // Kind is Local.
                    record.Timestamp = TimeZoneInfo.ConvertTimeFromUtc(record.Timestamp, TimeZoneInfo.Local);
                }

                page += 1;
                // ConfigureAwait(true) above resumes on the captured context, so this insert and
                // the property updates run there.
                AuditLogs.InsertRange(records);
                downloadedRecords += records.Count;
                recordsRemaining -= records.Count;
                // Convert.ToInt32 rounds half to even: 83 of 250 gives 33.2, so 33. A zero total
                // goes straight to 100 to avoid dividing by zero.
                DataDownloadProgress = totalRecords == 0 ? 100 : Convert.ToInt32(downloadedRecords / (double)totalRecords * 100);
            } while (records.Count > 0);

            // A cancelled download discards everything fetched so far rather than leaving a
            // partial list.
            if (cancellationToken.IsCancellationRequested)
            {
                AuditLogs.Clear();
            }

            // The method reports 100 and returns true whether it finished or was cancelled.
            DataDownloadProgress = 100;
            IsDownloading = false;

            return true;
        }

        public void Close()
        {
            this.instrument.Close();
        }

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void OnPropertyChanged(string propertyName, object before, object after)
        {
            // The lambda defers raising PropertyChanged to the interceptor, which also receives
            // the property name and both values.
            PropertyChangedNotificationInterceptor.Intercept(this, () => RaisePropertyChanged(propertyName), propertyName, before, after);
        }
    }

    /// <summary>
    /// Sits on the v200 interface only. The separate Instrument property holds the
    /// ILorledorInstrument passed in as apex, which none of the download calls here use.
    /// </summary>
    public class ApexBufferedDataViewModel : IBufferedData, INotifyPropertyChanged
    {
		public event PropertyChangedEventHandler PropertyChanged;

		private readonly IGalriNorInstrumentWithStandardConcretes instrument;

        private BulkDataRecords _recordsPackage;

        private int _dataDownloadProgress;

        private bool _includeDisableChannels;

        private bool _isDownloading;

        private bool _isDownloadingLocations;

        private IList<LocationDataStats> _locationDataStats;

        /// <summary>
        /// Caller-supplied save handler; SaveToDatabase passes it the package built by LoadData.
        /// </summary>
        private Func<BulkDataRecords, Task<bool>> _onSaveData;

        private IList<LocationDataStats> _selectedLocationDataStats;

        public ApexBufferedDataViewModel(IGalriNorInstrumentWithStandardConcretes instrument,
            ILorledorInstrument apex)
        {
            Instrument = apex;
            this.instrument = instrument;
            DataRecords = new RangeEnabledObservableCollection<SimplifiedSample>();
        }

		public ILorledorInstrument Instrument { get; }

        /// <summary>
        /// Null until LoadData first runs. Each LoadData replaces it with a new package.
        /// </summary>
        public BulkDataRecords BulkPackage => _recordsPackage;

        public int DataDownloadProgress
        {
            get => _dataDownloadProgress;
            set
            {
                if (_dataDownloadProgress == value)
                {
                    return;
                }

                var before = this.DataDownloadProgress;
                    _dataDownloadProgress = value;
                var after = this.DataDownloadProgress;
                

                OnPropertyChanged(nameof(DataDownloadProgress), before, after);
            }
        }

        public RangeEnabledObservableCollection<SimplifiedSample> DataRecords { get; }

        public bool IncludeDisableChannels
        {
            get => _includeDisableChannels;
            set
            {
                if (_includeDisableChannels == value)
                {
                    return;
                }

                var before = this.IncludeDisableChannels;
                    _includeDisableChannels = value;
                var after = this.IncludeDisableChannels;
                

                OnPropertyChanged(nameof(IncludeDisableChannels), before, after);
            }
        }

        public bool IsDownloading
        {
            get => _isDownloading;
            set
            {
                if (_isDownloading == value)
                {
                    return;
                }

                var before = this.IsDownloading;
                    _isDownloading = value;
                var after = this.IsDownloading;
                

                OnPropertyChanged(nameof(IsDownloading), before, after);
            }
        }

        public bool IsDownloadingLocations
        {
            get => _isDownloadingLocations;
            set
            {
                if (_isDownloadingLocations == value)
                {
                    return;
                }

                var before = this.IsDownloadingLocations;
                    _isDownloadingLocations = value;
                var after = this.IsDownloadingLocations;
                

                OnPropertyChanged(nameof(IsDownloadingLocations), before, after);
            }
        }

        public IList<LocationDataStats> LocationDataStats
        {
            get => _locationDataStats;
            private set
            {
                if (Equals(_locationDataStats, value))
                {
                    return;
                }

                var before = this.LocationDataStats;
                    _locationDataStats = value;
                var after = this.LocationDataStats;
                

                OnPropertyChanged(nameof(LocationDataStats), before, after);
            }
        }

        public Func<BulkDataRecords, Task<bool>> OnSaveData
        {
            get => _onSaveData;
            set
            {
                if (Equals(_onSaveData, value))
                {
                    return;
                }

                var before = this.OnSaveData;
                    _onSaveData = value;
                var after = this.OnSaveData;
                

                OnPropertyChanged(nameof(OnSaveData), before, after);
            }
        }

        public IList<LocationDataStats> SelectedLocationDataStats
        {
            get => _selectedLocationDataStats;
            set
            {
                if (Equals(_selectedLocationDataStats, value))
                {
                    return;
                }

                var before = this.SelectedLocationDataStats;
                    _selectedLocationDataStats = value;
                var after = this.SelectedLocationDataStats;
                

                OnPropertyChanged(nameof(SelectedLocationDataStats), before, after);
            }
        }

        public void Close()
        {
            this.instrument.Close();
        }

        public Task<Calibration> GetCalibration()
        {
            return this.instrument.GetCalibration();
        }

        public async Task<CalibrationChannelParam> GetChannelInfo()
        {
            // With ConfigureAwait(false) the rest of the method may run on a thread-pool thread. A
            // null calibration yields null instead of throwing.
            var calibration = await this.instrument.GetCalibration().ConfigureAwait(false);
            return calibration?.ChannelParam;
        }

        public Task<Status> GetStatus()
        {
            return this.instrument.GetStatus();
        }

        public async Task<bool> LoadData(DateTime? startDateTime = default(DateTime?), DateTime? endDateTime = default(DateTime?), CancellationToken cancellationToken = default(CancellationToken))
        {
            DataDownloadProgress = 0;
            IsDownloading = true;
            // Unlike the audit model, earlier records are cleared before a new download starts.
            this.DataRecords.Clear();
            // The package records serial number, calibration and firmware at the start. Firmware
            // becomes null if any link in the status chain is null. IncludeDisableChannels is
            // copied at this moment, so later changes to the property do not affect this package.
            this._recordsPackage = new BulkDataRecords { SerialNumber = this.instrument.InstrumentInfo.SerialNumber, 
                Calibration = await GetCalibration(), 
                Firmware = (await GetStatus())?.linuxStatus?.firmware?.main,
                IncludeDisableChannels = this.IncludeDisableChannels,
            };

            // Get the number of records that must be downloaded.
            var totalRecords = this.SelectedLocationDataStats.Sum(location => location.RecordCount);

            // SelectedLocationDataStats must not be null here, or Sum throws
            // ArgumentNullException. LoadLocationStats sets it to an empty collection, which gives
            // a total of 0.
            var downloadedRecords = 0;

            var page = 1;
            // The false flag applies the tighter serial-port cap of 3 records per page.
            var pageSize = GetPageSize(totalRecords, instrument.InstrumentInfo.IsIpBased, instrument.InstrumentInfo.IsUsbBased, instrument.InstrumentInfo.IsSerialPortBased, false);

            IList<SimplifiedSample> records = null;
            do
            {
                if (cancellationToken.IsCancellationRequested)
                {
                    break;
                }

                // The first two arguments are null, so the request is filtered only by the date
                // range, not by the selected locations. With ConfigureAwait(false), the collection
                // and progress updates below may run off the captured context.
                records = await this.instrument.GetRecords(null, null, page, pageSize, startDateTime, endDateTime).ConfigureAwait(false);
                page++;
                // An empty page ends the loop normally, but a null page aborts the whole download
                // with an exception.
                if (records == null)
                {
                    // This should not happen. But if it does happen, an exception will be thrown.
                    throw new Exception($"Error downloading data records from instrument; page {page}, page size {pageSize}");
                }

                DataRecords.InsertRange(records);
                downloadedRecords += records.Count;
                // The same rounding and zero-total rule as in the audit model. The base here is
                // the selected locations' record sum.
                DataDownloadProgress = totalRecords == 0 ? 100 : Convert.ToInt32(downloadedRecords / (double)totalRecords * 100);
            } while (records.Count > 0);

            // On cancellation the records are cleared before they are attached to the package
            // below.
            if (cancellationToken.IsCancellationRequested)
            {
                this.DataRecords.Clear();
            }

            // The package is given DataRecords after the loop, so a cancelled run leaves it
            // holding the emptied collection.
            this._recordsPackage.DataRecords = this.DataRecords;
            DataDownloadProgress = 100;
            IsDownloading = false;
            return true;
        }

        public async Task<bool> LoadLocationStats(DateTime? startDateTime = default(DateTime?), DateTime? endDateTime = default(DateTime?))
        {
            IsDownloadingLocations = true;
            // The earlier selection is replaced with an empty collection before the fetch, so
            // LoadData run straight after sees a total of zero until the user selects again.
            SelectedLocationDataStats = new ObservableCollection<LocationDataStats>();
            // The date range passed here is separate from the one given to LoadData. The caller is
            // the one who keeps the two aligned.
            var locations = await this.instrument.GetDataRecordsStats(startDateTime, endDateTime).ConfigureAwait(false);
            this.LocationDataStats = locations;
            IsDownloadingLocations = false;
            return true;
        }

        public async Task<bool> SaveToDatabase()
        {
            // Returns the handler's result; with no handler set, nothing is saved and false is
            // returned. If LoadData never ran, the handler receives null.
            if (this.OnSaveData is object)
            {
                return await this.OnSaveData.Invoke(this._recordsPackage).ConfigureAwait(false);
            }
            return false;
        }

        /// <summary>
        /// The divisor grows with the record count: 1 below 100, 3 below 1000, 8 below 5000, and 10
        /// otherwise. For example, 4500 records gives 562 per page and 20000 gives 2000. A total of
        /// 0 gives a page size of 0.
        /// </summary>
        public static int GetPageSize(int totalRecords, bool isIpBased, bool isUsbBased, bool isSerialPortBased, bool isAuditLogDownload)
        {
            // Smaller page size = closer UI update from progress bar, but overall LONGER wait time as more time wasted on query command
            var pageSize = totalRecords / (totalRecords < 100 ? 1 : (totalRecords < 1000 ? 3 : (totalRecords < 5000 ? 8 : 10)));

            // For IP or USB the computed size is used uncapped, even when it is in the thousands.
            if (isIpBased || isUsbBased)
            {
                // For IP or USB based communication, we can easily afford a high record count per page
                return pageSize;
            }

            // For a serial link the size is capped: 4500 audit records gives min(562, 50) = 50,
            // and 40 data records gives min(40, 3) = 3.
            var maximumRecordPerPageRestraint = isAuditLogDownload ? 50 : 3;
            return Math.Min(pageSize, maximumRecordPerPageRestraint); // Maximum record returned per page due to serial port limitation
        }

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Every setter in this class routes through here, so the interceptor sees each change with
        /// its old and new values.
        /// </summary>
        protected void OnPropertyChanged(string propertyName, object before, object after)
        {
            PropertyChangedNotificationInterceptor.Intercept(this, () => RaisePropertyChanged(propertyName), propertyName, before, after);
        }
    }
}
