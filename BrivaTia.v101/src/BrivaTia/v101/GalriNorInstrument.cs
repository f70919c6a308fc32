/*
 * Wraps a message connection to one instrument as typed async calls. Each read builds a JSON
 * message from the Read command, a group name and an anonymous options object, which can hold
 * filters, pagination, counts or distinct-value modes. The message goes out through
 * connection.Send, and the reply is deserialized in GetPropertyGroup, which retries failed reads.
 * Writes build Create, Update, Delete or Set messages the same way and usually return the
 * deserialized reply message. Several methods chain these calls: changing the current room, recipe
 * or location first reads that item, then reads the current settings for their ID, then writes.
 * Broadcasts pushed by the connection are routed by group to the OnNewData, OnNewStatus and
 * OnCurrentSettingsChanged events.
 */
using BrivaTia.Communication;
using BrivaTia.Communication.Concretes;
using BrivaTia.Communication.MessageHandler;
using BrivaTia.v101.Concretes;
using BrivaTia.v101.Concretes.DataDownload;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;

namespace BrivaTia.v101
{
    /// <summary>
    /// Holds no state beyond the connection, the group names and the info passed at construction,
    /// so every query goes out to the instrument.
    /// </summary>
    public class GalriNorInstrument : IGalriNorInstrumentBase
    {
        /// <summary>
        /// Every request in this class is sent through this connection. The constructor also
        /// subscribes to its OnNewBroadcastMessage, so broadcasts reach the events below once an
        /// instance exists.
        /// </summary>
        public readonly IGalriNorCommunication connection;
        /// <summary>
        /// Filled once from GalriNorInstrumentGroups.GetGroupNames in the constructor and never
        /// reassigned afterwards.
        /// </summary>
        public string[] GroupNames { get; }
        /// <summary>
        /// Raised from ProcessBroadcastMessage for broadcasts in the CurrentSettings group.
        /// Handlers run synchronously on the thread that raised the connection's broadcast event.
        /// </summary>
        public event Action<CurrentSettings> OnCurrentSettingsChanged;
        /// <summary>
        /// Raised from ProcessBroadcastMessage for each broadcast in the DataRecord group, with the
        /// message deserialized as a SimplifiedSample.
        /// </summary>
        public event Action<SimplifiedSample> OnNewData;
        /// <summary>
        /// Raised from ProcessBroadcastMessage for broadcasts in the Status group. GetStatus reads
        /// the same group on demand.
        /// </summary>
        public event Action<Status> OnNewStatus;
        /// <summary>
        /// Set only by the constructor. GetInstrumentInfo fetches a fresh copy but does not store
        /// it here.
        /// </summary>
        public AutoDiscoverResponse InstrumentInfo { get; private set; }

        public GalriNorInstrument(IGalriNorCommunication connection, AutoDiscoverResponse instrumentInfo)
        {
            GroupNames = GalriNorInstrumentGroups.GetGroupNames();
            this.connection = connection;
            InstrumentInfo = instrumentInfo;
            // From this point, any broadcast the connection raises is deserialized and forwarded
            // to the matching event.
            this.connection.OnNewBroadcastMessage += ProcessBroadcastMessage;
        }

        /// <summary>
        /// Unlike the other Change methods, this one writes the whole settings object just read,
        /// with only CurrentBatch replaced. It uses UpdateCurrentSettings (the Update command)
        /// rather than the partial Set.
        /// </summary>
        public async Task<string> ChangeCurrentBatch(string newBatch, int timeout = 0, bool enableJsonExceptions = false)
        {
            var cs = await GetCurrentSettings(timeout).ConfigureAwait(false);
            cs.CurrentBatch = newBatch;
            var newCs = await UpdateCurrentSettings(cs, timeout, enableJsonExceptions).ConfigureAwait(false);
            // Returns the batch taken from the reply's data rather than newBatch, so the caller
            // sees what the reply reports.
            return newCs.data.CurrentBatch;
        }

        public async Task<Location> ChangeCurrentLocation(int locationNumber = 0, int timeout = 0, bool enableJsonExceptions = false)
        {
            // Looks the location up by its number; the default 0 is sent as an ordinary filter
            // value.
            var newLocation = await GetLocation(locationNumber, timeout: timeout, enableJsonExceptions: enableJsonExceptions).ConfigureAwait(false);
            // If no location has that number, the result is null and nothing is written. Otherwise
            // only CurrentLocation is sent, and the value returned is the one in the reply's data,
            // or null if the reply carries no data.
            if (newLocation != null)
                newLocation = (await UpdatePartialCurrentSettings(new CurrentSettings
                {
                    CurrentLocation = newLocation
                }, timeout, enableJsonExceptions).ConfigureAwait(false))
                    .data?.CurrentLocation;
            return newLocation;
        }

        public async Task<Recipe> ChangeCurrentRecipe(int recipeNumber = 0, int timeout = 0, bool enableJsonExceptions = false)
        {
            // includeDefault and includeTemplate are both true, so default and template recipes
            // can also become current, whereas GetLocation takes no such flags.
            var newRecipe = await GetRecipe(recipeNumber, true, true, timeout, enableJsonExceptions).ConfigureAwait(false);
            // A missing recipe returns null without a write. Otherwise the result is the
            // CurrentRecipe echoed in the reply, or null if the reply has no data.
            if (newRecipe != null)
                newRecipe = (await UpdatePartialCurrentSettings(new CurrentSettings
                {
                    CurrentRecipe = newRecipe
                }, timeout, enableJsonExceptions)
                    .ConfigureAwait(false)).data?.CurrentRecipe;
            return newRecipe;
        }

        public async Task<Room> ChangeCurrentRoom(int roomNumber = 0, int timeout = 0, bool enableJsonExceptions = false)
        {
            // Same flags as ChangeCurrentRecipe, so default and template rooms are found as well.
            var newRoom = await GetRoom(roomNumber, true, true, timeout, enableJsonExceptions).ConfigureAwait(false);
            // A missing room skips the write and returns null. Otherwise the room is taken from
            // the reply's CurrentRoom.
            if (newRoom != null)
                newRoom = (await UpdatePartialCurrentSettings(new CurrentSettings
                {
                    CurrentRoom = newRoom
                }, timeout, enableJsonExceptions).ConfigureAwait(false))
                    .data?.CurrentRoom;
            return newRoom;
        }

        public async Task<User> CheckUser(string username, string password, int timeout = 0, bool enableJsonExceptions = false)
        {
            // Reads the first page of up to 1000 users, without templates; a failed read returns
            // null here.
            var users = await GetUsers(includeTemplate: false, timeout: timeout, enableJsonExceptions: enableJsonExceptions);
            if (users == null)
                return null;

            // The username must match exactly with string.Equals, which is ordinal and
            // case-sensitive, and only users of type userGenerated count. If several share a name,
            // the first one wins.
            var user = users.FirstOrDefault(usr => usr.username.Equals(username) && usr.type.Equals("userGenerated"));

            try
            {
                // Any exception thrown by the password check becomes null, so a non-null result
                // means CheckPassword returned true for that user.
                return GalriNorPasswords.CheckPassword(user, password) ? user : null;
            }
            catch (Exception)
            {
                return null;
            }
        }

        public async Task<bool> Close(
            bool enableLocalMode = true,
            bool logout = false,
            bool enableJsonExceptions = false)
        {
            // The flags go straight to connection.Close. True is returned once it completes; an
            // exception from Close propagates instead of producing false.
            await connection.Close(enableLocalMode, logout, enableJsonExceptions);
            return true;
        }

        public async Task<JsonMessage<Recipe>> CreateRecipe(Recipe newRecipe, int timeout = 0, bool enableJsonExceptions = false)
        {
            // The argument itself is changed: its type is set to userGenerated before sending.
            // This is the same value CleanConfig and CheckUser filter on.
            newRecipe.type = "userGenerated";
            var newMessage = new JsonMessage<Recipe>(
                GalriNorInstrumentGroupCommands.Create,
                GalriNorInstrumentGroups.Recipe,
                newRecipe);
            // The raw reply is deserialized into a JsonMessage<Recipe>, so the caller gets the
            // whole reply message, not only the created recipe.
            return await GalriNorCommunication.DeSerializeMessage<Recipe>(await connection.Send(newMessage, timeout, enableJsonExceptions).ConfigureAwait(false)).ConfigureAwait(false);
        }

        public async Task<JsonMessage<Room>> CreateRoom(Room newRoom, int timeout = 0, bool enableJsonExceptions = false)
        {
            // Rooms expose Type as a capitalised member; the argument is stamped as userGenerated
            // just as recipes and users are.
            newRoom.Type = "userGenerated";
            var newMessage = new JsonMessage<Room>(
                GalriNorInstrumentGroupCommands.Create,
                GalriNorInstrumentGroups.Room,
                newRoom);
            return await GalriNorCommunication.DeSerializeMessage<Room>(await connection.Send(newMessage, timeout, enableJsonExceptions).ConfigureAwait(false)).ConfigureAwait(false);
        }

        public async Task<JsonMessage<User>> CreateUser(User newUser, int timeout = 0, bool enableJsonExceptions = false)
        {
            // Stamping the type here is what lets CheckUser find this user later, since it matches
            // only userGenerated users.
            newUser.type = "userGenerated";
            var newMessage = new JsonMessage<User>(
                GalriNorInstrumentGroupCommands.Create,
                GalriNorInstrumentGroups.User,
                newUser);
            return await GalriNorCommunication.DeSerializeMessage<User>(await connection.Send(newMessage, timeout, enableJsonExceptions).ConfigureAwait(false)).ConfigureAwait(false);
        }

        public async Task<JsonMessage<Recipe>> DeleteRecipe(Recipe recipe, int timeout = 0, bool enableJsonExceptions = false)
        {
            // The whole recipe object is the body of the Delete message. The reply is returned
            // deserialized, as for create and update.
            var newMessage = new JsonMessage<Recipe>(
                GalriNorInstrumentGroupCommands.Delete,
                GalriNorInstrumentGroups.Recipe,
                recipe);
            return await GalriNorCommunication.DeSerializeMessage<Recipe>(await connection.Send(newMessage, timeout, enableJsonExceptions).ConfigureAwait(false)).ConfigureAwait(false);
        }

        public async Task<JsonMessage<Room>> DeleteRoom(Room room, int timeout = 0, bool enableJsonExceptions = false)
        {
            // Same Delete shape as for recipes, with the room object as the body.
            var newMessage = new JsonMessage<Room>(
                GalriNorInstrumentGroupCommands.Delete,
                GalriNorInstrumentGroups.Room,
                room);
            return await GalriNorCommunication.DeSerializeMessage<Room>(await connection.Send(newMessage, timeout, enableJsonExceptions).ConfigureAwait(false)).ConfigureAwait(false);
        }

        public async Task<JsonMessage<User>> DeleteUser(User user, int timeout = 0, bool enableJsonExceptions = false)
        {
            // Same Delete shape, with the user object as the body.
            var newMessage = new JsonMessage<User>(
                GalriNorInstrumentGroupCommands.Delete,
                GalriNorInstrumentGroups.User,
                user);
            return await GalriNorCommunication.DeSerializeMessage<User>(await connection.Send(newMessage, timeout, enableJsonExceptions).ConfigureAwait(false)).ConfigureAwait(false);
        }

        public async Task<List<AuditTrail>> GetAuditTrail(int page, int pageSize, int timeout = 0, bool enableJsonExceptions = false)
        {
            // page and pageSize go inside a pagination object, the same shape the other paged
            // reads send.
            var options = new
            {
                page,
                pageSize
            };
            // A zero timeout scales with the page size: pageSize 100 gives max(1000, 5000) = 5000,
            // and pageSize 2000 gives 20000. A nonzero timeout is used as passed.
            timeout = timeout == 0 ? Math.Max(pageSize * 10, 5000) : timeout;
            return await GetPropertyGroup<List<AuditTrail>>(GalriNorInstrumentGroups.AuditTrail, new { pagination = options }, timeout, enableJsonExceptions: enableJsonExceptions).ConfigureAwait(false);
        }

        public async Task<int> GetAuditTrailCount(int timeout = 0, bool enableJsonExceptions = false)
        {
            // The request carries count = "count" with no filter, and the reply is deserialized as
            // int. A read that still fails after its retries therefore yields 0.
            var c = new
            {
                count = "count"
            };
            return await GetPropertyGroup<int>(GalriNorInstrumentGroups.AuditTrail, c, timeout, enableJsonExceptions: enableJsonExceptions).ConfigureAwait(false);
        }

        public async Task<Calibration> GetCalibration(int timeout = 0, bool enableJsonExceptions = false)
        {
            // Calibration comes back as a list, and only its first element is returned.
            var calibs = await GetPropertyGroup<IList<Calibration>>(GalriNorInstrumentGroups.Calibration, null, timeout, enableJsonExceptions: enableJsonExceptions).ConfigureAwait(false);
            return calibs[0];
        }

        public async Task<InstrumentConfig> GetConfig(int timeout = 0, bool enableJsonExceptions = false)
        {
            var raw = await GetConfigRaw(timeout, enableJsonExceptions).ConfigureAwait(false);
            // The raw import/export config goes through CleanConfig, which filters it and clears
            // ids on the same instance before it is returned.
            var config = CleanConfig(raw);
            return config;
        }

        public async Task<CurrentSettings> GetCurrentSettings(int timeout = 0, bool enableJsonExceptions = false)
        {
            // options is null, so no filter is sent. ChangeCurrentBatch and
            // UpdatePartialCurrentSettings also start with this read.
            return await GetPropertyGroup<CurrentSettings>(GalriNorInstrumentGroups.CurrentSettings, null, timeout, enableJsonExceptions: enableJsonExceptions).ConfigureAwait(false);
        }

        public async Task<int> GetDataRecordsCount(int timeout = 0, bool enableJsonExceptions = false)
        {
            // Counts every data record, since no filter is attached.
            var c = new { count = "count" };
            return await GetPropertyGroup<int>(GalriNorInstrumentGroups.DataRecord, c, timeout, enableJsonExceptions: enableJsonExceptions).ConfigureAwait(false);
        }

        public async Task<int> GetDataRecordsCountByLocationName(int location, DateTime? startDateTime = null, DateTime? endDateTime = null, int timeout = 0, bool enableJsonExceptions = false)
        {
            var filter = new List<object>
            {
                new
                {
                    // The location argument is compared with location.locationNumber for equality.
                    fieldPath = "location.locationNumber",
                    comparisonArgument = location,
                    comparisonOperator = "equal"
                }
            };

            // Each date bound is converted to UTC and is inclusive. A null bound adds no entry, so
            // passing only a start counts from that moment onward.
            if (startDateTime != null)
                filter.Add(new
                {
                    fieldPath = "timestamp",
                    comparisonArgument = ((DateTime) startDateTime).ToUniversalTime(),
                    comparisonOperator = "greaterThanOrEqual"
                });
            if (endDateTime != null)
                filter.Add(new
                {
                    fieldPath = "timestamp",
                    comparisonArgument = ((DateTime) endDateTime).ToUniversalTime(),
                    comparisonOperator = "lessThanOrEqual"
                });

            var options = new
            {
                count = "count",
                andFilters = filter
            };
            // Everything goes into andFilters, so a record must match every entry. The result is 0
            // when the read fails after its retries.
            return await GetPropertyGroup<int>(GalriNorInstrumentGroups.DataRecord, options, timeout, enableJsonExceptions: enableJsonExceptions).ConfigureAwait(false);
        }

        public async Task<List<LocationDataStats>> GetDataRecordsStats(DateTime? startDateTime = null, DateTime? endDateTime = null, int timeout = 0, bool enableJsonExceptions = false)
        {
            List<LocationDataStats> result = new List<LocationDataStats>();
            // The first query lists the distinct room names among data records within the optional
            // date range.
            var roomReults = await GetDistinctValues(GalriNorInstrumentGroups.DataRecord, "room.name", startDateTime, endDateTime, timeout: timeout, enableJsonExceptions: enableJsonExceptions).ConfigureAwait(false);
            // Distinct values arrive as object and are cast to string here.
            foreach (string roomName in roomReults)
            {
                var roomNameFilter = new
                {
                    fieldPath = "room.name",
                    comparisonArgument = roomName,
                    comparisonOperator = "equal"
                };
                // For each room, lists the distinct location names of records with that room, in
                // the same date range.
                var locationResults = await GetDistinctValues(GalriNorInstrumentGroups.DataRecord, "location.name", startDateTime, endDateTime, roomNameFilter, timeout, enableJsonExceptions).ConfigureAwait(false);

                // One count request is made per room and location pair, awaited one after another.
                // The total number of requests is 1 + rooms + pairs: two rooms with three and one
                // locations make 1 + 2 + 4 = 7.
                foreach (string locationName in locationResults)
                {
                    LocationDataStats record = new LocationDataStats()
                    {
                        RoomName = roomName,
                        LocationName = locationName,
                        RecordCount = await RecordCountByRoomAndLocation(roomName: roomName, locationName: locationName, startDateTime: startDateTime, endDateTime: endDateTime, timeout: timeout, enableJsonExceptions: enableJsonExceptions).ConfigureAwait(false)
                    };
                    result.Add(record);
                }
            }
            // Only pairs returned by the distinct-value queries appear; a pair with no records in
            // the range is absent rather than listed with zero.
            return result;
        }

        public async Task<IList<SimplifiedSample>> GetHistoricSamples(
            int page = 1,
            int pageSize = 1000,
            DateTime? startDateTime = null,
            DateTime? endDateTime = null,
            List<int> locations = null,
            int timeout = 0,
            bool enableJsonExceptions = false)
        {
            var filter = new List<object>();

            // A non-null locations list, even an empty one, adds an inList filter on location
            // number. Null means no location filter.
            if (locations != null)
                filter.Add(new
                {
                    fieldPath = "location.locationNumber",
                    comparisonArgument = locations,
                    comparisonOperator = "inList"
                });

            // The bounds are converted to UTC and are inclusive, as in the other record filters.
            if (startDateTime != null)
                filter.Add(new
                {
                    fieldPath = "timestamp",
                    comparisonArgument = ((DateTime)startDateTime).ToUniversalTime(),
                    comparisonOperator = "greaterThanOrEqual"
                });
            if (endDateTime != null)
                filter.Add(new
                {
                    fieldPath = "timestamp",
                    comparisonArgument = ((DateTime)endDateTime).ToUniversalTime(),
                    comparisonOperator = "lessThanOrEqual"
                });

            // With no filters, andFilters is sent as an empty array; expandRelatedFields is always
            // sent as true.
            var options = new
            {
                expandRelatedFields = true,
                andFilters = filter.ToArray(),
                pagination = new
                {
                    page,
                    pageSize
                }
            };
            // A zero timeout becomes 50000 whatever the page size. RecordsByRoomAndLocation, by
            // contrast, scales its default with the page size.
            return await GetPropertyGroup<IList<SimplifiedSample>>(GalriNorInstrumentGroups.DataRecord, options, timeout: timeout == 0 ? 50000 : timeout, enableJsonExceptions: enableJsonExceptions).ConfigureAwait(false);
        }

        public async Task<int?> GetHistoricSamplesCount(DateTime? startDateTime = null,
            DateTime? endDateTime = null,
            List<int> locations = null,
            int timeout = 0,
            bool enableJsonExceptions = false)
        {
            // Builds the same location and date filters as GetHistoricSamples, but asks for a
            // count instead of records.
            var filter = new List<object>();

            if (locations != null)
                filter.Add(new
                {
                    fieldPath = "location.locationNumber",
                    comparisonArgument = locations,
                    comparisonOperator = "inList"
                });

            if (startDateTime != null)
                filter.Add(new
                {
                    fieldPath = "timestamp",
                    comparisonArgument = ((DateTime)startDateTime).ToUniversalTime(),
                    comparisonOperator = "greaterThanOrEqual"
                });
            if (endDateTime != null)
                filter.Add(new
                {
                    fieldPath = "timestamp",
                    comparisonArgument = ((DateTime)endDateTime).ToUniversalTime(),
                    comparisonOperator = "lessThanOrEqual"
                });

            var options = new
            {
                count = "count",
                andFilters = filter
            };
            // Reading as int? makes a failure after all retries come back as null, where the int
            // count methods return 0.
            return await GetPropertyGroup<int?>(GalriNorInstrumentGroups.DataRecord, options, timeout, enableJsonExceptions: enableJsonExceptions).ConfigureAwait(false);
        }

        public async Task<AutoDiscoverResponse> GetInstrumentInfo(int timeout = 0, bool enableJsonExceptions = false)
        {
            // Reads the AutoDiscovery group with no options.
            return await GetPropertyGroup<AutoDiscoverResponse>(GalriNorInstrumentGroups.AutoDiscovery, null, timeout, enableJsonExceptions: enableJsonExceptions).ConfigureAwait(false);
        }

        public async Task<InstrumentSettings> GetInstrumentSettings(int timeout = 0, bool enableJsonExceptions = false)
        {
            // Both UpdateClock overloads read these settings to compare time zones before writing
            // them back.
            return await GetPropertyGroup<InstrumentSettings>(GalriNorInstrumentGroups.InstrumentSetting, null, timeout, enableJsonExceptions: enableJsonExceptions).ConfigureAwait(false);
        }

        public async Task<DateTime?> GetLastDataRecordTimestamp(int timeout = 0, bool enableJsonExceptions = false)
        {
            // Sorting on timestamp descending with a page size of one leaves only the newest
            // record.
            var sort_timestamp = new[] { new { sortField = "timestamp", sortAscending = false } };
            var option = new
            {
                pagination = new { page = 1, pageSize = 1 },
                sort = sort_timestamp
            };

            // Read as full Sample objects rather than SimplifiedSample, and without
            // expandRelatedFields.
            var samples = await GetPropertyGroup<IList<Sample>>(GalriNorInstrumentGroups.DataRecord, option, timeout, enableJsonExceptions: enableJsonExceptions).ConfigureAwait(false);

            // The timestamp string is parsed with the invariant culture. With no records, the
            // result is null.
            if (samples.Any())
                return DateTime.Parse(samples.FirstOrDefault()?.timestamp, CultureInfo.InvariantCulture);
            return null;

        }

        public async Task<Location> GetLocation(int locationNumber, int timeout = 0, bool enableJsonExceptions = false)
        {
            var options = new
            {
                andFilters = new[]
                {
                    new
                    {
                        fieldPath = "locationNumber",
                        comparisonArgument = locationNumber,
                        comparisonOperator = "equal"
                    }
                }
            };

            // FirstOrDefault gives null when no location has that number, and
            // ChangeCurrentLocation relies on that null to skip its write.
            return (await GetPropertyGroup<IList<Location>>(GalriNorInstrumentGroups.Location, options, timeout, enableJsonExceptions: enableJsonExceptions).ConfigureAwait(false)).FirstOrDefault();
        }

        public async Task<IList<Location>> GetLocations(int timeout = 0, bool enableJsonExceptions = false)
        {
            // Only page 1 with a page size of 1000 is requested; no further pages are fetched.
            var options = new
            {
                pagination = new
                {
                    page = 1,
                    pageSize = 1000
                }
            };
            return await GetPropertyGroup<IList<Location>>(GalriNorInstrumentGroups.Location, options, timeout, enableJsonExceptions: enableJsonExceptions).ConfigureAwait(false);
        }

        public async Task<T> GetPropertyGroup<T>(string groupName, object options = null, int timeout = 0, int retry = 3, bool enableJsonExceptions = false)
        {
            // Every read in this class that uses GetPropertyGroup is sent with the Read command,
            // the group name and the options object exactly as given.
            JsonMessage<object> msg = new JsonMessage<object>(
                    hmcGroupCommands: GalriNorInstrumentGroupCommands.Read,
                    group: groupName,
                    options: options);
            try
            {
                // The reply from Send is deserialized straight into T, and an exception from
                // either step lands in the catch.
                var result = await GalriNorCommunication.DeSerializeObject<T>(await connection.Send(msg, timeout, enableJsonExceptions).ConfigureAwait(false)).ConfigureAwait(false);
                return result;
            }
            catch (Exception e)
            {
                // retry counts the attempts left after this one. The default 3 means up to four
                // sends, with retry 3, 2, 1 and then 0, after which the catch stops recursing.
                if (retry != 0)
                    return await GetPropertyGroup<T>(groupName, options, timeout, retry - 1, enableJsonExceptions).ConfigureAwait(false);
                else
                {
                    // Only when the retries are used up and enableJsonExceptions is true is a
                    // JsonReaderException passed up. Every other failure returns default(T): null
                    // for reference and nullable types, 0 for int.
                    if (enableJsonExceptions)
                        if (e.GetType().Equals(typeof(JsonReaderException)))
                            throw e;
                    return default(T);
                }
            }
        }

        /// <summary>
        /// The later versions' form of the read, as DataImportManager calls it: instanceCount attempts in all.
        /// </summary>
        public Task<T> GetPropertyGroup<T>(string groupName, object options, int timeout, int instanceCount) =>
            GetPropertyGroup<T>(groupName, options, timeout, retry: instanceCount - 1);

        public async Task<Recipe> GetRecipe(
            int recipeNumber,
            bool includeDefault = false,
            bool includeTemplate = false,
            int timeout = 0,
            bool enableJsonExceptions = false)
        {
            // includeDefault and includeTemplate are sent as options beside the recipeNumber
            // equality filter.
            var options = new
            {
                includeDefault,
                includeTemplate,
                andFilters = new[]
                {
                    new
                    {
                        fieldPath = "recipeNumber",
                        comparisonArgument = recipeNumber,
                        comparisonOperator = "equal"
                    }
                }
            };
            // Yields null when no recipe has that number, which ChangeCurrentRecipe uses to skip
            // its write.
            return (await GetPropertyGroup<IList<Recipe>>(GalriNorInstrumentGroups.Recipe, options, timeout, enableJsonExceptions: enableJsonExceptions).ConfigureAwait(false)).FirstOrDefault();
        }

        public async Task<IList<Recipe>> GetRecipes(
            bool includeDefault = false,
            bool includeTemplate = false,
            int timeout = 0,
            bool enableJsonExceptions = false)
        {
            // Only the first page of up to 1000 recipes is requested; both include flags default
            // to false.
            var options = new
            {
                includeDefault,
                includeTemplate,
                pagination = new
                {
                    page = 1,
                    pageSize = 1000
                }
            };
            return await GetPropertyGroup<IList<Recipe>>(GalriNorInstrumentGroups.Recipe, options, timeout, enableJsonExceptions: enableJsonExceptions).ConfigureAwait(false);
        }

        public async Task<Room> GetRoom(
            int roomNumber,
            bool includeDefault = false,
            bool includeTemplate = false,
            int timeout = 0,
            bool enableJsonExceptions = false)
        {
            // Same option shape as GetRecipe, filtering on roomNumber.
            var options = new
            {
                includeDefault,
                includeTemplate,
                andFilters = new[]
                {
                    new
                    {
                        fieldPath = "roomNumber",
                        comparisonArgument = roomNumber,
                        comparisonOperator = "equal"
                    }
                }
            };

            // Yields null when no room matches, which ChangeCurrentRoom checks before writing.
            return (await GetPropertyGroup<IList<Room>>(GalriNorInstrumentGroups.Room, options, timeout, enableJsonExceptions: enableJsonExceptions).ConfigureAwait(false)).FirstOrDefault();
        }

        public async Task<IList<Room>> GetRooms(
            bool includeDefault = false,
            bool includeTemplate = false,
            int timeout = 0,
            bool enableJsonExceptions = false)
        {
            // Only the first page of up to 1000 rooms is requested.
            var options = new
            {
                includeDefault,
                includeTemplate,
                pagination = new
                {
                    page = 1,
                    pageSize = 1000
                }
            };
            return await GetPropertyGroup<IList<Room>>(GalriNorInstrumentGroups.Room, options, timeout, enableJsonExceptions: enableJsonExceptions).ConfigureAwait(false);
        }

        public async Task<Status> GetStatus(int timeout = 0, bool enableJsonExceptions = false)
        {
            // An on-demand read of the Status group, the same group whose broadcasts raise
            // OnNewStatus.
            return await GetPropertyGroup<Status>(GalriNorInstrumentGroups.Status, null, timeout, enableJsonExceptions: enableJsonExceptions).ConfigureAwait(false);
        }

        public async Task<bool?> GetRemoteMode(int timeout = 0, bool enableJsonExceptions = false)
        {
            return await Task.FromResult<bool?>(null);
        }

        public async Task<IList<User>> GetUsers(
            bool includeTemplate = false,
            int timeout = 0,
            bool enableJsonExceptions = false)
        {
            // Templates are left out unless includeTemplate is set. CheckUser searches only this
            // single page of up to 1000 users.
            var options = new
            {
                includeTemplate,
                pagination = new
                {
                    page = 1,
                    pageSize = 1000
                }
            };
            return await GetPropertyGroup<IList<User>>(GalriNorInstrumentGroups.User, options, timeout, enableJsonExceptions: enableJsonExceptions).ConfigureAwait(false);
        }

        public async Task<int> RecordCountByRoomAndLocation(
            string roomName,
            string locationName,
            DateTime? startDateTime = null,
            DateTime? endDateTime = null,
            int timeout = 0,
            bool enableJsonExceptions = false)
        {
            // Uses the same filter builder as RecordsByRoomAndLocation, so for the same arguments
            // both apply identical criteria.
            var filter = RoomAndLocationFilter(roomName, locationName, startDateTime, endDateTime);
            var options = new
            {
                count = "count",
                andFilters = filter
            };
            // Returns 0 when the read fails after its retries.
            return await GetPropertyGroup<int>(GalriNorInstrumentGroups.DataRecord, options, timeout, enableJsonExceptions: enableJsonExceptions).ConfigureAwait(false);
        }

        public async Task<IList<SimplifiedSample>> RecordsByRoomAndLocation(
            string roomName,
            string locationName,
            int page = 1,
            int pageSize = 1000,
            DateTime? startDateTime = null,
            DateTime? endDateTime = null,
            int timeout = 0,
            bool enableJsonExceptions = false)
        {
            // Both names must match exactly, and the date bounds are optional.
            var filter = RoomAndLocationFilter(roomName, locationName, startDateTime, endDateTime);

            var options = new
            {
                expandRelatedFields = true,
                andFilters = filter,
                pagination = new
                {
                    page,
                    pageSize
                }
            };
            // A zero timeout scales at twice the rate used by GetAuditTrail: pageSize 1000 gives
            // max(20000, 10000) = 20000, and pageSize 200 gives 10000.
            timeout = timeout == 0 ? Math.Max(pageSize * 20, 10000) : timeout;
            return await GetPropertyGroup<IList<SimplifiedSample>>(GalriNorInstrumentGroups.DataRecord, options, timeout, enableJsonExceptions: enableJsonExceptions).ConfigureAwait(false);
        }

        public async Task<string> SetRemoteControl(bool enableRemoteMode, int timeout = 0, bool enableJsonExceptions = false)
        {
            // Passes straight through to the connection and returns its string result unchanged.
            var ret = await connection.SetRemoteControl(enableRemoteMode, timeout, enableJsonExceptions);
            return ret;
        }

        public void Start(bool enableJsonExceptions = false)
        {
            // Start and stop are both Set commands on the Command group, each carrying a command
            // name and value true.
            var startMessage = new JsonMessage<object>(
                hmcGroupCommands: GalriNorInstrumentGroupCommands.Set,
                group: GalriNorInstrumentGroups.Command,
                options: new
                {
                    command = "start",
                    value = true
                });
            // The task from Send is not awaited, so this returns without waiting for the reply.
            // The overload taking a timeout is the one that reports the outcome.
            connection.Send(startMessage, enableJsonExceptions: enableJsonExceptions);
        }

        public void Stop(bool enableJsonExceptions = false)
        {
            var stopMessage = new JsonMessage<object>(
                hmcGroupCommands: GalriNorInstrumentGroupCommands.Set,
                group: GalriNorInstrumentGroups.Command,
                options: new
                {
                    command = "stop",
                    value = true
                });
            // As in Start, the send is not awaited and nothing is returned.
            connection.Send(stopMessage, enableJsonExceptions: enableJsonExceptions);
        }

        public async Task<bool?> Start(int? timeout, bool enableJsonExceptions = false)
        {
            var startMessage = new JsonMessage<object>(
                hmcGroupCommands: GalriNorInstrumentGroupCommands.Set,
                group: GalriNorInstrumentGroups.Command,
                options: new
                {
                    command = "start",
                    value = true
                });
            // Any non-null reply counts as success and gives true; a null reply gives null, never
            // false. A null timeout is passed as 0.
            return await connection.Send(startMessage, timeout ?? 0, enableJsonExceptions) != null ? true : (bool?)null;
        }

        public async Task<bool?> Stop(int? timeout, bool enableJsonExceptions = false)
        {
            var stopMessage = new JsonMessage<object>(
                hmcGroupCommands: GalriNorInstrumentGroupCommands.Set,
                group: GalriNorInstrumentGroups.Command,
                options: new
                {
                    command = "stop",
                    value = true
                });
            // Same outcome rule as the timed Start: true for any reply, null otherwise.
            return await connection.Send(stopMessage, timeout ?? 0, enableJsonExceptions) != null ? true : (bool?)null;
        }

        /// <summary>
        /// A failure of the send or of the settings read or write comes back in the returned task,
        /// as in the other versions. The overload that takes a timeout returns the outcome.
        /// </summary>
        public async Task UpdateClock(DateTime newTime, bool enableJsonExceptions = false)
        {
            // The time is converted to UTC and formatted with the sortable pattern "s"
            // (yyyy-MM-ddTHH:mm:ss). That pattern carries no zone suffix, so the value sent is the
            // UTC time alone.
            var formatedTime = newTime.ToUniversalTime();
            var message = new JsonMessage<object>(
                hmcGroupCommands: GalriNorInstrumentGroupCommands.Set,
                group: GalriNorInstrumentGroups.Command,
                options: new
                {
                    command = "setDateTime",
                    value = formatedTime.ToString("s")
                });
            // The reply is not inspected here. The settings are then read for the daylight-saving
            // check.
            await connection.Send(message, enableJsonExceptions: enableJsonExceptions).ConfigureAwait(false);
            var config = await GetInstrumentSettings(enableJsonExceptions: enableJsonExceptions).ConfigureAwait(false);

            // Without settings or a dateTimeParam, the clock is still set, but the daylight-saving
            // flag is left as it is.
            if (config?.dateTimeParam == null)
                return;

            // Daylight saving is judged for newTime by .NET's local time zone rules, and a
            // Utc-kind value is never in daylight saving.
            var isDaylightSavingTime = newTime.IsDaylightSavingTime();
            // The cast gives the local zone's offset for Local or Unspecified values and a zero
            // offset for Utc values.
            var newTimeOffset = (DateTimeOffset)newTime;
            // timeZone is split as hours times 100 plus minutes, with one hour added in daylight
            // saving. For example, 130 gives 1:30, or 2:30 in daylight saving, and -500 gives
            // -5:00, or -4:00 in daylight saving.
            var timezoneOffset = new TimeSpan(config.dateTimeParam.timeZone / 100 + (isDaylightSavingTime ? 1 : 0), config.dateTimeParam.timeZone % 100, 0);

            // The flag is rewritten only when newTime's offset equals the instrument's zone and
            // the instrument's flag differs; if the zones disagree, the settings are not touched.
            if (newTimeOffset.Offset.Equals(timezoneOffset) && config.dateTimeParam.daylightSavingTime != isDaylightSavingTime)
            {
                config.dateTimeParam.daylightSavingTime = isDaylightSavingTime;
                // The whole settings object just read is written back with only daylightSavingTime
                // changed.
                await UpdateInstrumentSettings(config, enableJsonExceptions: enableJsonExceptions).ConfigureAwait(false);
            }
        }

        public async Task<bool?> UpdateClock(DateTime newTime, int? timeout, bool enableJsonExceptions = false)
        {
            var formatedTime = newTime.ToUniversalTime();
            var message = new JsonMessage<object>(
                hmcGroupCommands: GalriNorInstrumentGroupCommands.Set,
                group: GalriNorInstrumentGroups.Command,
                options: new
                {
                    command = "setDateTime",
                    value = formatedTime.ToString("s")
                });
            // Each step returns null as soon as it yields nothing: the clock write, the settings
            // read or the settings write. True is returned even when no daylight-saving change was
            // needed.
            if (await connection.Send(message, timeout ?? 0, enableJsonExceptions).ConfigureAwait(false) == null)
                return null;
            var config = await GetInstrumentSettings(timeout: timeout ?? 0, enableJsonExceptions).ConfigureAwait(false);

            if (config?.dateTimeParam == null)
                return null;

            var isDaylightSavingTime = newTime.IsDaylightSavingTime();
            var newTimeOffset = (DateTimeOffset)newTime;
            // Same offset arithmetic as the overload above: hours from timeZone / 100, minutes
            // from timeZone % 100, plus one hour in daylight saving.
            var timezoneOffset = new TimeSpan(config.dateTimeParam.timeZone / 100 + (isDaylightSavingTime ? 1 : 0), config.dateTimeParam.timeZone % 100, 0);

            if (newTimeOffset.Offset.Equals(timezoneOffset) && config.dateTimeParam.daylightSavingTime != isDaylightSavingTime)
            {
                config.dateTimeParam.daylightSavingTime = isDaylightSavingTime;
                if ((await UpdateInstrumentSettings(config, timeout ?? 0, enableJsonExceptions).ConfigureAwait(false)) == null)
                    return null;
            }
            return true;
        }

        public async Task<InstrumentConfigResults> UpdateConfig(InstrumentConfig config, int timeout = 0, bool enableJsonExceptions = false)
        {
            // The whole config is sent with Set on ImportExport, the counterpart of the Get used
            // by GetConfigRaw.
            JsonMessage<InstrumentConfig> msg = new JsonMessage<InstrumentConfig>(
                    hmcGroupCommands: GalriNorInstrumentGroupCommands.Set,
                    group: GalriNorInstrumentGroups.ImportExport,
                    options: config);
            // A zero timeout becomes 90000. Only the data part of the deserialized reply is
            // returned.
            return (await GalriNorCommunication.DeSerializeMessage<InstrumentConfigResults>(await connection.Send(msg, timeout == 0 ? 90000 : timeout, enableJsonExceptions).ConfigureAwait(false)).ConfigureAwait(false)).data;
        }

        public async Task<JsonMessage<CurrentSettings>> UpdateCurrentSettings(CurrentSettings dataContext, int timeout = 0, bool enableJsonExceptions = false)
        {
            var newMessage = new JsonMessage<CurrentSettings>(
                GalriNorInstrumentGroupCommands.Update,
                GalriNorInstrumentGroups.CurrentSettings,
                dataContext);
            // Sends the full settings object with the Update command, which is the path
            // ChangeCurrentBatch uses.
            return await GalriNorCommunication.DeSerializeMessage<CurrentSettings>(await connection.Send(newMessage, timeout, enableJsonExceptions).ConfigureAwait(false)).ConfigureAwait(false);
        }

        public async Task<JsonMessage<InstrumentSettings>> UpdateInstrumentSettings(InstrumentSettings dataContext, int timeout = 0, bool enableJsonExceptions = false)
        {
            // Uses Set, unlike the update methods for current settings, locations, recipes, rooms
            // and users, which send Update. Both UpdateClock overloads write through this method.
            var newMessage = new JsonMessage<InstrumentSettings>(
                GalriNorInstrumentGroupCommands.Set,
                GalriNorInstrumentGroups.InstrumentSetting,
                dataContext);
            return await GalriNorCommunication.DeSerializeMessage<InstrumentSettings>(await connection.Send(newMessage, timeout, enableJsonExceptions).ConfigureAwait(false)).ConfigureAwait(false);
        }

        public async Task<JsonMessage<Location>> UpdateLocation(Location dataContext, int timeout = 0, bool enableJsonExceptions = false)
        {
            var newMessage = new JsonMessage<Location>(
                GalriNorInstrumentGroupCommands.Update,
                GalriNorInstrumentGroups.Location,
                dataContext);
            // Sends the whole location with Update. This class has no create or delete for
            // locations.
            return await GalriNorCommunication.DeSerializeMessage<Location>(await connection.Send(newMessage, timeout, enableJsonExceptions).ConfigureAwait(false)).ConfigureAwait(false);
        }

        public async Task<JsonMessage<Recipe>> UpdateRecipe(Recipe updatedRecipe, int timeout = 0, bool enableJsonExceptions = false)
        {
            var newMessage = new JsonMessage<Recipe>(
                GalriNorInstrumentGroupCommands.Update,
                GalriNorInstrumentGroups.Recipe,
                updatedRecipe);
            // Sends the whole recipe with Update; its type is left as the caller set it, unlike
            // CreateRecipe.
            return await GalriNorCommunication.DeSerializeMessage<Recipe>(await connection.Send(newMessage, timeout, enableJsonExceptions).ConfigureAwait(false)).ConfigureAwait(false);
        }

        public async Task<JsonMessage<Room>> UpdateRoom(Room updatedRoom, int timeout = 0, bool enableJsonExceptions = false)
        {
            var newMessage = new JsonMessage<Room>(
                GalriNorInstrumentGroupCommands.Update,
                GalriNorInstrumentGroups.Room,
                updatedRoom);
            // Sends the whole room with Update and returns the deserialized reply message.
            return await GalriNorCommunication.DeSerializeMessage<Room>(await connection.Send(newMessage, timeout, enableJsonExceptions).ConfigureAwait(false)).ConfigureAwait(false);
        }

        public async Task<JsonMessage<User>> UpdateUser(User dataContext, int timeout = 0, bool enableJsonExceptions = false)
        {
            var newMessage = new JsonMessage<User>(
                GalriNorInstrumentGroupCommands.Update,
                GalriNorInstrumentGroups.User,
                dataContext);
            // Sends the whole user with Update. CheckUser reads users separately and does not go
            // through here.
            return await GalriNorCommunication.DeSerializeMessage<User>(await connection.Send(newMessage, timeout, enableJsonExceptions).ConfigureAwait(false)).ConfigureAwait(false);
        }

        internal InstrumentConfig CleanConfig(InstrumentConfig config)
        {
            // Rooms, locations and recipes keep only userGenerated entries, the type the Create
            // methods stamp.
            config.Rooms = config.Rooms.Where(r => r.Type == "userGenerated").ToList();
            config.Locations = config.Locations.Where(l => l.type == "userGenerated").ToList();
            config.Recipes = config.Recipes.Where(r => r.type == "userGenerated").ToList();
            // Users are filtered the other way round: only type template is removed, so users of
            // any other type stay.
            config.Users = config.Users.Where(u => u.type != "template").ToList();

            // Ids are cleared on the kept objects themselves; the config passed in is changed and
            // the same instance is returned.
            foreach (var room in config.Rooms)
                room.Id = null;
            foreach (var loc in config.Locations)
                loc.id = null;
            foreach (var rec in config.Recipes)
                rec.id = null;
            foreach (var user in config.Users)
                user.id = null;

            return config;
        }

        internal async Task<InstrumentConfig> GetConfigRaw(int timeout = 0, bool enableJsonExceptions = false)
        {
            JsonMessage<bool> msg = new JsonMessage<bool>(
                hmcGroupCommands: GalriNorInstrumentGroupCommands.Get,
                group: GalriNorInstrumentGroups.ImportExport,
                options: true);
            // This read does not go through GetPropertyGroup, so it has no retry and no default
            // value on failure.
            var result = await GalriNorCommunication.DeSerializeObject<InstrumentConfig>(await connection.Send(msg, timeout, enableJsonExceptions).ConfigureAwait(false)).ConfigureAwait(false);
            return result;
        }

        private async Task<IList<object>> GetDistinctValues(string groupName, string uniqueFieldPath, DateTime? startDateTime = null, DateTime? endDateTime = null, object otherFilter = null, int timeout = 0, bool enableJsonExceptions = false)
        {
            // Date bounds come first, then the optional extra filter object is appended exactly as
            // given.
            var filter = new List<object>();
            if (startDateTime != null)
                filter.Add(new
                {
                    fieldPath = "timestamp",
                    comparisonArgument = ((DateTime)startDateTime).ToUniversalTime(),
                    comparisonOperator = "greaterThanOrEqual"
                });
            if (endDateTime != null)
                filter.Add(new
                {
                    fieldPath = "timestamp",
                    comparisonArgument = ((DateTime)endDateTime).ToUniversalTime(),
                    comparisonOperator = "lessThanOrEqual"
                });

            if (otherFilter != null)
                filter.Add(otherFilter);

            // mode unique with a field path requests the distinct values of that field among the
            // matching records. They are read as object, and callers cast them.
            var options = new
            {
                mode = "unique",
                unique = uniqueFieldPath,
                andFilters = filter
            };

            return await GetPropertyGroup<IList<object>>(groupName, options, timeout, enableJsonExceptions: enableJsonExceptions).ConfigureAwait(false);
        }

        private void ProcessBroadcastMessage(JsonMessageHeader jsonMessage, string wholeMessage)
        {
            // Broadcasts are routed by the header's group; groups other than these three are
            // ignored.
            if (jsonMessage.group == GalriNorInstrumentGroups.DataRecord)
            {
                // .Result blocks the raising thread until deserialization finishes, and the
                // handlers are then called synchronously on that same thread.
                var newData = GalriNorCommunication.DeSerializeObject<SimplifiedSample>(wholeMessage).Result;
                OnNewData?.Invoke(newData);
            }
            else if (jsonMessage.group == GalriNorInstrumentGroups.Status)
            {
                var newStatus = GalriNorCommunication.DeSerializeObject<Status>(wholeMessage).Result;
                OnNewStatus?.Invoke(newStatus);
            }
            else if (jsonMessage.group == GalriNorInstrumentGroups.CurrentSettings)
            {
                var newSettings = GalriNorCommunication.DeSerializeObject<CurrentSettings>(wholeMessage).Result;
                OnCurrentSettingsChanged?.Invoke(newSettings);
            }
        }

        private List<object> RoomAndLocationFilter(
            string roomName,
            string locationName,
            DateTime? startDateTime = null,
            DateTime? endDateTime = null)
        {
            // Room and location names must both match exactly. Date bounds are added after them,
            // in the same form as the other record filters.
            var filter = new List<object>
            {
                new
                {
                    fieldPath = "room.name",
                    comparisonArgument = roomName,
                    comparisonOperator = "equal"
                },
                new
                {
                    fieldPath = "location.name",
                    comparisonArgument = locationName,
                    comparisonOperator = "equal"
                }
            };

            if (startDateTime != null)
                filter.Add(new
                {
                    fieldPath = "timestamp",
                    comparisonArgument = ((DateTime)startDateTime).ToUniversalTime(),
                    comparisonOperator = "greaterThanOrEqual"
                });
            if (endDateTime != null)
                filter.Add(new
                {
                    fieldPath = "timestamp",
                    comparisonArgument = ((DateTime)endDateTime).ToUniversalTime(),
                    comparisonOperator = "lessThanOrEqual"
                });

            return filter;
        }

        private async Task<JsonMessage<CurrentSettings>> UpdatePartialCurrentSettings(
            CurrentSettings dataContext,
            int timeout = 0,
            bool enableJsonExceptions = false)
        {

            // The current settings are read so that their ID can be copied onto the caller's
            // object, which is changed in place.
            var cs = await GetCurrentSettings(timeout, enableJsonExceptions).ConfigureAwait(false);
            dataContext.ID = cs.ID;

            // Unlike UpdateCurrentSettings, which sends Update with a full object, this sends Set
            // with an object where the caller filled one field plus the ID.
            JsonMessage<object> msg = new JsonMessage<object>(
                    hmcGroupCommands: GalriNorInstrumentGroupCommands.Set,
                    group: GalriNorInstrumentGroups.CurrentSettings,
                    options: dataContext);
            return await GalriNorCommunication.DeSerializeMessage<CurrentSettings>(await connection.Send(msg, timeout, enableJsonExceptions).ConfigureAwait(false)).ConfigureAwait(false);
        }
    }
}
