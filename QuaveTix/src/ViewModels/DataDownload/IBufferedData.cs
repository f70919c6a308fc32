using BrivaTia.v200.Concretes;
using BrivaTia.v200.Concretes.DataDownload;
using QuaveTix.Helpers;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using BrivaTia.Communication.AutoDiscovery;


// ReSharper disable DelegateSubtraction

namespace QuaveTix.ViewModels.DataDownload
{
    /// <summary>
    /// Buffered data downloaded from an online instrument, with per-location statistics and the
    /// hooks for saving it to the database.
    /// </summary>
    public interface IBufferedData
    {
        /// <summary>
        /// The instrument the data is downloaded from.
        /// </summary>
        ILorledorInstrument Instrument { get; }

        /// <summary>
        /// Package of records from the last bulk download, passed to OnSaveData when saving.
        /// </summary>
        BulkDataRecords BulkPackage { get;  }

        /// <summary>
        /// Gets the percentage level of data records being downloaded from online instrument
        /// </summary>
        int DataDownloadProgress { get; set; }

        /// <summary>
        /// Gets the full list of data records
        /// </summary>
        RangeEnabledObservableCollection<SimplifiedSample> DataRecords { get; }

        /// <summary>
        /// True to include disabled channels when checking for hasData, default is false, set to true when full database upload
        /// </summary>
        bool IncludeDisableChannels { get; set; }

        /// <summary>
        /// Gets a flag indicating whether data is currently being downloaded from an online instrument
        /// </summary>
        bool IsDownloading { get; set; }

        /// <summary>
        /// Gets a flag indicating whether locations are currently being downloaded from an online instrument
        /// </summary>
        bool IsDownloadingLocations { get; set; }

        /// <summary>
        /// Gets the list of location stats
        /// </summary>
        IList<LocationDataStats> LocationDataStats { get; }

        /// <summary>
        /// Callback that saves a bulk package; returns true on success. When it is not set, there
        /// is no handler to save through.
        /// </summary>
        Func<BulkDataRecords, Task<bool>> OnSaveData { get; set; }

        /// <summary>
        /// Gets or sets the list of selected location stats
        /// </summary>
        IList<LocationDataStats> SelectedLocationDataStats { get; set; }

        /// <summary>
        /// Closes the context
        /// </summary>
        void Close();

        /// <summary>
        /// Reads the calibration from the connected instrument.
        /// </summary>
        Task<Calibration> GetCalibration();

        /// <summary>
        /// Gets the calibration channel information from the instrument
        /// </summary>
        Task<CalibrationChannelParam> GetChannelInfo();


        /// <summary>
        /// Gets the status of the instrument
        /// </summary>
        Task<Status> GetStatus();

        /// <summary>
        /// Loads the data into the data records and if necessary the location stats too for all locations or the selected location stats depending upon if 
        /// the location stat selection is null or not
        /// </summary>
        /// <param name="startDateTime"></param>
        /// <param name="endDateTime"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        Task<bool> LoadData(DateTime? startDateTime = null, DateTime? endDateTime = null, CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// Loads the location stats
        /// </summary>
        /// <param name="startDateTime"></param>
        /// <param name="endDateTime"></param>
        Task<bool> LoadLocationStats(DateTime? startDateTime = null, DateTime? endDateTime = null);

        /// <summary>
        /// Saves the locations, data records and data locations to the database
        /// </summary>
        /// <returns></returns>
        Task<bool> SaveToDatabase();
    }
}
