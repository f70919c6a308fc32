using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Threading.Tasks;
using BrivaTia.v200.Concretes;
using BrivaTia.v200.Concretes.DataDownload;

namespace BrivaTia.v200
{
    public interface IGalriNorInstrumentWithStandardConcretes : Communication.IGalriNorInstrumentBase
    {
        event Action<Status> OnNewStatus;
        event Action<ProgressStatus> OnProgressStatus;
        /// <summary>
        /// A timeout of 0 leaves the command timeout to the base algorithm rather than meaning no
        /// wait, as documented on GetRecords; the same default applies to every method here.
        /// </summary>
        System.Threading.Tasks.Task<Status> GetStatus(int timeout = 0, bool enableJsonExceptions = false);
        System.Threading.Tasks.Task<Calibration> GetCalibration(int timeout = 0, bool enableJsonExceptions = false);
        /// <summary>
        /// Pages are numbered from 1, as documented for GetRecords; use GetAuditTrailCount with
        /// pageSize to find how many pages there are.
        /// </summary>
        Task<List<AuditTrail>> GetAuditTrail(int page, int pageSize, int timeout = 0, bool enableJsonExceptions = false);
        Task<int> GetAuditTrailCount(int timeout = 0, bool enableJsonExceptions = false);
        /// <summary>
        /// Get a list of simplfiied samples for the specified Results group name and location. If pageing options are not used then the default is paging of 1
        /// page with a page size of 1000.
        /// </summary>
        /// <param name="groupName">A list of group names can be retreived using the GetDataRecordsStats() function which returns the Groups for each location.</param>
        /// <param name="locationName">A list of location names can be retreived using the GetStatus() function and referencing .LocationStatus in the result.</param>
        /// <param name="page">If paging results, Page option allows one to select which page of results to return starting with the number 1</param>
        /// <param name="pageSize">If paging results, pageSize defines the number of samples to return per page.</param>
        /// <param name="startDateTime">If a start date is provided, the results will start with the record following the first record equal to or greater to this value.</param>
        /// <param name="endDateTime">If an end date is provided, the results will end with the last record equal to or less than this date.</param>
        /// <param name="timeout">Optional override to base algorithm used for command timeout.</param>
        /// <param name="enableJsonExceptions">Optional parameter used to enable exceptions of errors in JSON parsing instead of returning null for</param>
        Task<IList<SimplifiedSample>> GetRecords(string groupName, string locationName, int page = 1, int pageSize = 1000, DateTime? startDateTime = null, DateTime? endDateTime = null, int timeout = 0, bool enableJsonExceptions = false);
        /// <summary>
        /// Returns the groups for each location, which supply the groupName values GetRecords
        /// accepts; the date bounds are optional.
        /// </summary>
        Task<List<LocationDataStats>> GetDataRecordsStats(DateTime? startDateTime = null, DateTime? endDateTime = null, int timeout = 0, bool enableJsonExceptions = false);
        Task<IInstrumentConfigWithName> GetConfig(int timeout = 0, bool enableJsonExceptions = false);
        System.Threading.Tasks.Task UpdateClock(DateTime newTime, bool enableJsonExceptions = false);
        /// <summary>
        /// This overload returns a nullable result where the one above returns none, so callers who
        /// need an outcome must pass a timeout, even null, to pick it.
        /// </summary>
        System.Threading.Tasks.Task<bool?> UpdateClock(DateTime newTime, int? timeout, bool enableJsonExceptions = false);
        System.Threading.Tasks.Task UpdateInstrumentName(string newInstrumentName, bool enableJsonExceptions = false);
        /// <summary>
        /// As with UpdateClock, passing the timeout argument selects this overload, the one that
        /// reports a nullable result.
        /// </summary>
        System.Threading.Tasks.Task<bool?> UpdateInstrumentName(string newInstrumentName, int? timeout, bool enableJsonExceptions = false);
        /// <summary>
        /// Takes the same config shape that GetConfig returns, so a config can be read, changed and
        /// sent back.
        /// </summary>
        System.Threading.Tasks.Task<InstrumentConfigResults> UpdateConfig(IInstrumentConfigWithName config, int timeout = 0, bool enableJsonExceptions = false);
    }

    public interface IInstrumentConfigWithName : Communication.IInstrumentConfigBase
    {
        IInstrumentSettingsBase Settings { get; set; }
        String ConfigName { get; set; }

        /// <summary>
        /// Lets a config be changed as a copy without altering the instance returned by GetConfig.
        /// </summary>
        IInstrumentConfigWithName Clone();
    }
}
