using BrivaTia.Communication;
using BrivaTia.Communication.Concretes;
using BrivaTia.Communication.MessageHandler;
using BrivaTia.v200.Concretes;
using BrivaTia.v200.Concretes.DataDownload;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;

namespace BrivaTia.v200
{
    /// <summary>
    /// The JSON API that firmware 2.0 to 2.6 share (groups instead of the rooms of v101): each
    /// version's GalriNorInstrument derives from this with its own config and login types, so the
    /// versions stay separate types for the callers' "is vNNN.GalriNorInstrument" checks. Requests
    /// are (command, group, options) messages as in the v101 driver; replies carry the result in
    /// "data".
    /// </summary>
    public abstract class StandardGalriNorInstrument<TConfig, TLoginStatus> : IGalriNorInstrumentWithStandardConcretes
        where TConfig : class, IInstrumentConfigWithName
    {
        protected const string Read = "read";
        protected const string Create = "create";
        protected const string Delete = "delete";
        protected const string Get = "get";
        protected const string Set = "set";

        public readonly IGalriNorCommunication connection;

        public event Action<Status> OnNewStatus;
        public event Action<ProgressStatus> OnProgressStatus;

        public AutoDiscoverResponse InstrumentInfo { get; private set; }

        protected StandardGalriNorInstrument(IGalriNorCommunication connection, AutoDiscoverResponse instrumentInfo)
        {
            this.connection = connection;
            InstrumentInfo = instrumentInfo;
            this.connection.OnNewBroadcastMessage += ProcessBroadcastMessage;
        }

        public async Task<TLoginStatus> Login(string username, string password, int timeout = 0, bool enableJsonExceptions = false)
        {
            var msg = new JsonMessage<object>(Create, GalriNorInstrumentGroups.Authentication, new { username, password });
            return await GalriNorCommunication.DeSerializeObject<TLoginStatus>(await connection.Send(msg, timeout, enableJsonExceptions).ConfigureAwait(false)).ConfigureAwait(false);
        }

        public async Task<AutoDiscoverResponse> GetInstrumentInfo(int timeout = 0, bool enableJsonExceptions = false)
        {
            return await GetPropertyGroup<AutoDiscoverResponse>(GalriNorInstrumentGroups.AutoDiscovery, null, timeout, enableJsonExceptions).ConfigureAwait(false);
        }

        public async Task<bool?> GetRemoteMode(int timeout = 0, bool enableJsonExceptions = false)
        {
            return await GetPropertyGroup<bool?>(GalriNorInstrumentGroups.Command, new { command = "remoteMode" }, timeout, enableJsonExceptions).ConfigureAwait(false);
        }

        public async Task<string> SetRemoteControl(bool enableRemoteMode, int timeout = 0, bool enableJsonExceptions = false)
        {
            return await connection.SetRemoteControl(enableRemoteMode, timeout, enableJsonExceptions).ConfigureAwait(false);
        }

        public async Task<bool> Close(bool enableLocalMode = true, bool logout = false, bool enableJsonExceptions = false)
        {
            connection.OnNewBroadcastMessage -= ProcessBroadcastMessage;
            await connection.Close(enableLocalMode, logout, enableJsonExceptions).ConfigureAwait(false);
            return true;
        }

        /// <summary>
        /// Every read goes through here: a failed read is sent again until instanceCount attempts
        /// were made; then default(T) is returned (a JsonReaderException is rethrown when
        /// enableJsonExceptions is set).
        /// </summary>
        public async Task<T> GetPropertyGroup<T>(string groupName, object options = null, int timeout = 0, bool enableJsonExceptions = false, int instanceCount = 4)
        {
            var msg = new JsonMessage<object>(hmcGroupCommands: Read, group: groupName, options: options);
            for (var attempt = 1; ; attempt++)
            {
                try
                {
                    return await GalriNorCommunication.DeSerializeObject<T>(await connection.Send(msg, timeout, enableJsonExceptions).ConfigureAwait(false)).ConfigureAwait(false);
                }
                catch (Exception e)
                {
                    if (attempt < instanceCount)
                        continue;
                    if (enableJsonExceptions && e is JsonReaderException)
                        throw;
                    return default(T);
                }
            }
        }

        public async Task<Status> GetStatus(int timeout = 0, bool enableJsonExceptions = false)
        {
            return await GetPropertyGroup<Status>(GalriNorInstrumentGroups.Status, null, timeout, enableJsonExceptions).ConfigureAwait(false);
        }

        public async Task<Calibration> GetCalibration(int timeout = 0, bool enableJsonExceptions = false)
        {
            var calibrations = await GetPropertyGroup<IList<Calibration>>(GalriNorInstrumentGroups.Calibration, null, timeout, enableJsonExceptions).ConfigureAwait(false);
            return calibrations?.FirstOrDefault();
        }

        public async Task<List<AuditTrail>> GetAuditTrail(int page, int pageSize, int timeout = 0, bool enableJsonExceptions = false)
        {
            timeout = timeout == 0 ? Math.Max(pageSize * 10, 5000) : timeout;
            return await GetPropertyGroup<List<AuditTrail>>(GalriNorInstrumentGroups.AuditTrail, new { pagination = new { page, pageSize } }, timeout, enableJsonExceptions).ConfigureAwait(false);
        }

        public async Task<int> GetAuditTrailCount(int timeout = 0, bool enableJsonExceptions = false)
        {
            return await GetPropertyGroup<int>(GalriNorInstrumentGroups.AuditTrail, new { count = "count" }, timeout, enableJsonExceptions).ConfigureAwait(false);
        }

        public async Task<int> GetDataRecordsCount(int timeout = 0, bool enableJsonExceptions = false)
        {
            return await GetPropertyGroup<int>(GalriNorInstrumentGroups.DataRecord, new { count = "count" }, timeout, enableJsonExceptions).ConfigureAwait(false);
        }

        public async Task<IList<SimplifiedSample>> GetRecords(string groupName, string locationName, int page = 1, int pageSize = 1000, DateTime? startDateTime = null, DateTime? endDateTime = null, int timeout = 0, bool enableJsonExceptions = false)
        {
            var options = new
            {
                expandRelatedFields = true,
                andFilters = GroupAndLocationFilter(groupName, locationName, startDateTime, endDateTime),
                pagination = new { page, pageSize }
            };
            timeout = timeout == 0 ? Math.Max(pageSize * 20, 10000) : timeout;
            return await GetPropertyGroup<IList<SimplifiedSample>>(GalriNorInstrumentGroups.DataRecord, options, timeout, enableJsonExceptions).ConfigureAwait(false);
        }

        /// <summary>
        /// The distinct groups of the records, then the distinct locations of each group, then one
        /// count per group and location.
        /// </summary>
        public async Task<List<LocationDataStats>> GetDataRecordsStats(DateTime? startDateTime = null, DateTime? endDateTime = null, int timeout = 0, bool enableJsonExceptions = false)
        {
            var result = new List<LocationDataStats>();
            var groupNames = await GetDistinctValues("group.name", GroupAndLocationFilter(null, null, startDateTime, endDateTime), timeout, enableJsonExceptions).ConfigureAwait(false);
            foreach (var groupName in groupNames)
            {
                var locationNames = await GetDistinctValues("location.name", GroupAndLocationFilter(groupName, null, startDateTime, endDateTime), timeout, enableJsonExceptions).ConfigureAwait(false);
                foreach (var locationName in locationNames)
                {
                    var options = new { count = "count", andFilters = GroupAndLocationFilter(groupName, locationName, startDateTime, endDateTime) };
                    result.Add(new LocationDataStats
                    {
                        GroupName = groupName,
                        LocationName = locationName,
                        RecordCount = await GetPropertyGroup<int>(GalriNorInstrumentGroups.DataRecord, options, timeout, enableJsonExceptions).ConfigureAwait(false)
                    });
                }
            }
            return result;
        }

        public async Task<IInstrumentConfigWithName> GetConfig(int timeout = 0, bool enableJsonExceptions = false)
        {
            var msg = new JsonMessage<bool>(hmcGroupCommands: Get, group: GalriNorInstrumentGroups.ImportExport, options: true);
            return await GalriNorCommunication.DeSerializeObject<TConfig>(await connection.Send(msg, timeout, enableJsonExceptions).ConfigureAwait(false)).ConfigureAwait(false);
        }

        public async Task<InstrumentConfigResults> UpdateConfig(IInstrumentConfigWithName config, int timeout = 0, bool enableJsonExceptions = false)
        {
            var msg = new JsonMessage<IInstrumentConfigWithName>(hmcGroupCommands: Set, group: GalriNorInstrumentGroups.ImportExport, options: config);
            // An import can take a long time.
            var reply = await GalriNorCommunication.DeSerializeMessage<InstrumentConfigResults>(await connection.Send(msg, timeout == 0 ? 90000 : timeout, enableJsonExceptions).ConfigureAwait(false)).ConfigureAwait(false);
            return reply?.data;
        }

        public async Task UpdateClock(DateTime newTime, bool enableJsonExceptions = false)
        {
            await UpdateClock(newTime, null, enableJsonExceptions).ConfigureAwait(false);
        }

        /// <summary>
        /// Sets the instrument clock (UTC); null when the instrument did not answer.
        /// </summary>
        public async Task<bool?> UpdateClock(DateTime newTime, int? timeout, bool enableJsonExceptions = false)
        {
            var msg = new JsonMessage<object>(Set, GalriNorInstrumentGroups.Command, new { command = "setDateTime", value = newTime.ToUniversalTime().ToString("s") });
            return await connection.Send(msg, timeout ?? 0, enableJsonExceptions).ConfigureAwait(false) == null ? (bool?)null : true;
        }

        public async Task UpdateInstrumentName(string newInstrumentName, bool enableJsonExceptions = false)
        {
            await UpdateInstrumentName(newInstrumentName, null, enableJsonExceptions).ConfigureAwait(false);
        }

        /// <summary>
        /// Reads the instrument settings, changes instrumentName and sends them back; null when
        /// either step got no answer.
        /// </summary>
        public async Task<bool?> UpdateInstrumentName(string newInstrumentName, int? timeout, bool enableJsonExceptions = false)
        {
            var settings = await GetPropertyGroup<JObject>(GalriNorInstrumentGroups.InstrumentSetting, null, timeout ?? 0, enableJsonExceptions).ConfigureAwait(false);
            if (settings == null)
                return null;
            settings["instrumentName"] = newInstrumentName;
            var msg = new JsonMessage<JObject>(Set, GalriNorInstrumentGroups.InstrumentSetting, settings);
            return await connection.Send(msg, timeout ?? 0, enableJsonExceptions).ConfigureAwait(false) == null ? (bool?)null : true;
        }

        /// <summary>
        /// Sends one create/update/delete/set message and returns the reply with its data.
        /// </summary>
        protected async Task<JsonMessage<T>> SendMessage<T>(string command, string group, T payload, int timeout = 0, bool enableJsonExceptions = false)
        {
            var msg = new JsonMessage<T>(command, group, payload);
            return await GalriNorCommunication.DeSerializeMessage<T>(await connection.Send(msg, timeout, enableJsonExceptions).ConfigureAwait(false)).ConfigureAwait(false);
        }

        /// <summary>
        /// Prepares a config for upload to another instrument, as the v1.01 CleanConfig does:
        /// locations and recipes keep only the user-generated entries (users: all but templates)
        /// and their ids are cleared, so the instrument creates them anew. The other lists, with
        /// their system entries (the built-in permission levels), stay as they are.
        /// </summary>
        protected static TConfig CleanConfigCollections(TConfig config)
        {
            foreach (var property in config.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!new[] { "Locations", "Recipes", "Users" }.Contains(property.Name) || !property.CanRead || !(property.GetValue(config) is IList items) || items.IsReadOnly || !property.PropertyType.IsGenericType)
                    continue;

                var isUsers = property.Name == "Users";
                for (var i = items.Count - 1; i >= 0; i--)
                {
                    var item = items[i];
                    var type = GetProperty(item, "type")?.GetValue(item) as string;
                    if (isUsers ? type == "template" : type != "userGenerated")
                    {
                        items.RemoveAt(i);
                        continue;
                    }
                    GetProperty(item, "id")?.SetValue(item, null);
                }
            }
            return config;
        }

        private static PropertyInfo GetProperty(object item, string name)
        {
            return item?.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .FirstOrDefault(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase) && p.CanWrite && p.GetIndexParameters().Length == 0);
        }

        private async Task<IList<string>> GetDistinctValues(string uniqueFieldPath, List<object> filter, int timeout, bool enableJsonExceptions)
        {
            var options = new { mode = "unique", unique = uniqueFieldPath, andFilters = filter };
            return await GetPropertyGroup<IList<string>>(GalriNorInstrumentGroups.DataRecord, options, timeout, enableJsonExceptions).ConfigureAwait(false) ?? new List<string>();
        }

        private static List<object> GroupAndLocationFilter(string groupName, string locationName, DateTime? startDateTime, DateTime? endDateTime)
        {
            var filter = new List<object>();
            if (groupName != null)
                filter.Add(new { fieldPath = "group.name", comparisonArgument = groupName, comparisonOperator = "equal" });
            if (locationName != null)
                filter.Add(new { fieldPath = "location.name", comparisonArgument = locationName, comparisonOperator = "equal" });
            if (startDateTime != null)
                filter.Add(new { fieldPath = "timestamp", comparisonArgument = ((DateTime)startDateTime).ToUniversalTime(), comparisonOperator = "greaterThanOrEqual" });
            if (endDateTime != null)
                filter.Add(new { fieldPath = "timestamp", comparisonArgument = ((DateTime)endDateTime).ToUniversalTime(), comparisonOperator = "lessThanOrEqual" });
            return filter;
        }

        private void ProcessBroadcastMessage(JsonMessageHeader jsonMessage, string wholeMessage)
        {
            if (jsonMessage.group == GalriNorInstrumentGroups.Status)
                OnNewStatus?.Invoke(GalriNorCommunication.DeSerializeObject<Status>(wholeMessage).Result);
            else if (jsonMessage.group == GalriNorInstrumentGroups.ProgressStatus)
                OnProgressStatus?.Invoke(GalriNorCommunication.DeSerializeObject<ProgressStatus>(wholeMessage).Result);
        }
    }
}
