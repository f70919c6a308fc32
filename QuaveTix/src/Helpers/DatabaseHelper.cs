/*
 * Stores instruments, legacy location lists and audit entries through the Entity Framework Core
 * ConfigDbContext, imports samples and locations from a keyed SQLite source database, and builds
 * raw SQL that reads samples back for display and reports. Each public Upsert and Record uses the
 * same context rule: when given a context it only stages changes and leaves saving to the caller,
 * and when given none it opens its own context, saves and disposes it. The sample import streams
 * rows ordered by sensor and time. It upserts an instrument when the serial changes, folds rows
 * into samples, and saves into a fresh context every 10,000 rows. GetSamplesDbCommand assembles
 * one select with a left join per channel and data tag plus parameterised filters, and returns an
 * unexecuted command with an optional row count.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Net.NetworkInformation;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows;
using BrivaTia.Communication.AutoDiscovery;
using BrivaTia.Communication.Concretes;
using BrivaTia.v200.Concretes;
using BrivaTia.v200.LSDxFileFormat;
using QuaveTix.Authentication;
using QuaveTix.ViewModels.Locations;
using QuaveTix.Views.Data.DataTable;
using Database.Model;
using LORLEDOR.Instrument.Driver.Modbus_v149;
using Microsoft.EntityFrameworkCore;
using LegacyPortableDriver.Concretes;
using System.Windows.Controls.Primitives;
using System.Xml.Linq;
using BrivaTia.v200.SensorConfiguration;
using System.Runtime.CompilerServices;
using Telerik.Windows.Controls.GridView;
using static System.Collections.Specialized.BitVector32;
using System.Windows.Controls;
using QuaveTix.Settings;
using Sample = Database.Model.Sample;

namespace QuaveTix.Helpers
{
    /// <summary>
    /// Holds no state of its own, so every method works only through the context it is passed or
    /// the one it creates and disposes itself.
    /// </summary>
    public static class DatabaseHelper
    {
        #region Upsert
        /// <summary>
        /// Finds or creates the Instrument row whose serial number matches and copies the live
        /// instrument's details into it. With db supplied, the changes stay pending in the caller's
        /// context. Without it they are saved at once. A null saveConnectionDetails leaves
        /// AutoReconnect as it was.
        /// </summary>
        public static Database.Model.Instrument Upsert(this ILorledorInstrument instrument, ConfigDbContext? db = null, bool? saveConnectionDetails = null)
        {
            if (db != null)
                return UpsertWithDbConnection(instrument, db, saveConnectionDetails);

            // The parameter is reassigned to a new context that is disposed at the end of the
            // block, so the returned entity is no longer tracked by any context afterwards.
            using (db = new ConfigDbContext())
            {
                var upsertResult = UpsertWithDbConnection(instrument, db, saveConnectionDetails);
                // Only this path saves, because the caller holds no context that could save the
                // staged insert or update later.
                db.SaveChanges();
                return upsertResult;
            }
        }
        /// <summary>
        /// Passing upsertLocations as false updates only the list's own fields and leaves its
        /// locations untouched.
        /// </summary>
        public static LegacyLocationList Upsert(this LegacyLocationListViewModel locationList, ConfigDbContext db = null, bool upsertLocations = true)
        {
            if (db != null)
                return UpsertWithDbConnection(locationList, db, upsertLocations);

            using (db = new ConfigDbContext())
            {
                var upsertResult = UpsertWithDbConnection(locationList, db, upsertLocations);
                db.SaveChanges();
                return upsertResult;
            }
        }
        /// <summary>
        /// Looks up the owning list from the database by the view model's list id before
        /// delegating, so the location is placed in the collection of that stored list.
        /// </summary>
        public static LegacyLocation? Upsert(this LegacyLocationViewModel? location, ConfigDbContext? db = null)
        {
            if (db != null)
            {
                var currentList = db.LegacyLocationLists.FirstOrDefault(locList => locList.LegacyLocationListId == location.LegacyLocationListId);
                return UpsertWithDbConnection(location, currentList, db);
            }
            using (db = new ConfigDbContext())
            {
                var currentList = db.LegacyLocationLists.FirstOrDefault(locList => locList.LegacyLocationListId == location.LegacyLocationListId);
                var upsertResult = UpsertWithDbConnection(location, currentList, db);
                db.SaveChanges();
                return upsertResult;
            }
        }

        

        /// <summary>
        /// Loads the list together with its locations, so the location upsert below adds to and
        /// checks the collection that EF already tracks. A list id with no stored match creates a
        /// new list row.
        /// </summary>
        private static LegacyLocationList UpsertWithDbConnection(LegacyLocationListViewModel locationList, ConfigDbContext db, bool upsertLocations = true)
        {
            var currentList = db.LegacyLocationLists
                .Include(list => list.LegacyLocations)
                .Where(dbList => dbList.LegacyLocationListId == locationList.LegacyLocationListId)
                .ToArray()
                .FirstOrDefault();

            // The new list is added to the context here, so EF inserts it on the next save along
            // with any locations attached below.
            if (currentList == null)
            {
                currentList = new LegacyLocationList();
                db.LegacyLocationLists.Add(currentList);
            }

            // Name falls back to the stored value when the view model has none, while Type and
            // IsDefault are always overwritten, even by defaults.
            currentList.Name = locationList.Name ?? currentList.Name;
            currentList.Type = locationList.Type;
            currentList.IsDefault = locationList.IsDefault;

            // Every location is upserted into the same list and through the same context, so one
            // SaveChanges writes the list and all its locations together.
            if (locationList.Locations != null && upsertLocations)
            {
                foreach (var location in locationList.Locations)
                {
                    UpsertWithDbConnection(location, currentList, db);
                }
            }

            return currentList;
        }

        /// <summary>
        /// Matches the location by LegacyLocationId and creates a new row when nothing matches. The
        /// text fields keep their stored values when the view model's are null, while
        /// LocationNumber is always overwritten.
        /// </summary>
        private static LegacyLocation UpsertWithDbConnection(LegacyLocationViewModel location, LegacyLocationList list, ConfigDbContext db)
        {
            var currentLocation = db.LegacyLocations.FirstOrDefault(dbLoc => dbLoc.LegacyLocationId == location.LegacyLocationId);

            if (currentLocation == null)
            {
                currentLocation = new LegacyLocation();
                db.LegacyLocations.Add(currentLocation);
            }

            currentLocation.GroupName = location.GroupName ?? currentLocation.GroupName;
            currentLocation.Name = location.Name ?? currentLocation.Name;
            currentLocation.ShortName = location.ShortName ?? currentLocation.ShortName;
            currentLocation.LocationNumber = location.LocationNumber;

            // An unsaved list has id 0, so its ids cannot be compared and the location is always
            // added to it. Otherwise the location is added when its current list id differs. For
            // example, a location stored under list 3 and upserted into list 5 is added to list
            // 5's collection, and EF sets its list key to 5 on save.
            if (list.LegacyLocationListId == 0 || currentLocation.LegacyLocationListId != list.LegacyLocationListId)
            {
                list.LegacyLocations.Add(currentLocation);
            }

            return currentLocation;
        }

        /// <summary>
        /// Uses the serial number as the key. The connection fields depend on the instrument's
        /// runtime type: auto-discovered instruments are network only, and legacy instruments are
        /// either IP based or serial.
        /// </summary>
        private static Database.Model.Instrument UpsertWithDbConnection(ILorledorInstrument instrument, ConfigDbContext db, bool? saveConnectionDetails)
        {
            var currentInstrument = db.Instruments.FirstOrDefault(dbInstrument => dbInstrument.SerialNumber == instrument.SerialNumber);

            if (currentInstrument == null)
            {
                currentInstrument = new Database.Model.Instrument()
                {
                    SerialNumber = instrument.SerialNumber
                };
                // A new row starts with only its serial number, and the rest of its fields are
                // filled below.
                db.Instruments.Add(currentInstrument);
            }

            if (instrument is LegacyInstrument legacyInstrument)
            {
                // The legacy list link is resolved from the database by id. An instrument without
                // a list clears the stored link to null.
                var legacyLocationList = legacyInstrument.LocationList == null ? null : db.LegacyLocationLists.FirstOrDefault(list => list.LegacyLocationListId == legacyInstrument.LocationList.LegacyLocationListId);
                currentInstrument.LegacyLocationList = legacyLocationList;
            }
            // Model, name and MAC address keep their stored values when the incoming ones are
            // null.
            currentInstrument.ModelName = instrument.ModelName ?? currentInstrument.ModelName;
            currentInstrument.Name = instrument.Name ?? currentInstrument.Name;
            currentInstrument.MACAddress = instrument.MacAddress ?? currentInstrument.MACAddress;
            
            // True stores true, false stores null, and a null argument leaves the stored
            // AutoReconnect unchanged.
            if (saveConnectionDetails.HasValue)
                currentInstrument.AutoReconnect = saveConnectionDetails.Value ? saveConnectionDetails.Value : null;

            // An auto-discovered instrument clears COM port and Modbus address. It keeps the
            // stored IP when DeviceIp is null, and it keeps the stored TCP port when Port does not
            // parse as an integer.
            if (instrument is AutoDiscoverResponse nonLegacyInstrument)
            {
                currentInstrument.IpAddress = nonLegacyInstrument.DeviceIp ?? currentInstrument.IpAddress;
                currentInstrument.ComPort = null;
                currentInstrument.ModbusAddress = null;

                if (int.TryParse(nonLegacyInstrument.Port, out var port))
                    currentInstrument.TcpPort = port;
            }
            else if (instrument is LegacyInstrument castedLegacyInstrument)
            {
                // In the IP branch the IP is overwritten even when null, and an unparseable port
                // becomes null rather than keeping the old value.
                if (castedLegacyInstrument.IsIpBased)
                {
                    currentInstrument.IpAddress = castedLegacyInstrument.DeviceIp;
                    currentInstrument.ComPort = null;

                    if (int.TryParse(castedLegacyInstrument.Port, out var port))
                        currentInstrument.TcpPort = port;
                    else
                        currentInstrument.TcpPort = null;

                    // The Modbus address is copied only when the driver is a ModbusDriver. Any
                    // other driver clears it.
                    var castedDriver = castedLegacyInstrument.Instrument.Driver as ModbusDriver;
                    if (castedDriver != null)
                        currentInstrument.ModbusAddress = castedDriver.ModbusAddress;
                    else
                        currentInstrument.ModbusAddress = null;
                }
                else
                {
                    // A serial connection takes its COM port from the connection structure and
                    // clears both network fields.
                    currentInstrument.ComPort = castedLegacyInstrument.Instrument.ConnectionStructure.ComPort;
                    currentInstrument.IpAddress = null;
                    currentInstrument.TcpPort = null;

                    var castedDriver = castedLegacyInstrument.Instrument.Driver as ModbusDriver;
                    if (castedDriver != null)
                        currentInstrument.ModbusAddress = castedDriver.ModbusAddress;
                    else
                        currentInstrument.ModbusAddress = null;
                }
            }

            // Finds other instruments whose whole connection tuple (IP, TCP port, COM port and
            // Modbus address) equals the one just set. The query reads saved rows, so instruments
            // added but not yet saved in this context are not matched.
            var instrumentsWithMatchingConnectionInfo = db.Instruments.Where(i => 
                i.SerialNumber != currentInstrument.SerialNumber && 
                i.IpAddress == currentInstrument.IpAddress && 
                i.TcpPort == currentInstrument.TcpPort &&
                i.ComPort == currentInstrument.ComPort &&
                i.ModbusAddress == currentInstrument.ModbusAddress).ToList();

            // Strips connection details and auto-reconnect from those instruments, leaving the
            // upserted one as the only holder of that endpoint. The cleared rows are tracked by
            // db, so they save together with the upsert.
            foreach (var oldInstrument in instrumentsWithMatchingConnectionInfo)
            {
                oldInstrument.AutoReconnect = null;
                oldInstrument.IpAddress = null;
                oldInstrument.TcpPort = null;
                oldInstrument.ComPort = null;
                oldInstrument.ModbusAddress = null;
            }

            return currentInstrument;
        }

        #endregion Upsert

        #region AuditLog

        /// <summary>
        /// Adds the entry or folds it into the newest stored entry. With a caller's context nothing
        /// is saved here.
        /// </summary>
        public static void Record(this AuditLog auditLog, ConfigDbContext? db = null)
        {
            if (db != null)
            {
                RecordCombiningSimilarLogEntries(auditLog, db);
                return;
            }

            using (db = new ConfigDbContext())
            {
                RecordCombiningSimilarLogEntries(auditLog, db);
                db.SaveChanges();
            }
        }

        /// <summary>
        /// Merges rapid repeated edits of the same property into one entry. For example, editing
        /// A→B at 10:00 and then B→C at 10:02 leaves one entry with Before A and After C. Editing
        /// A→B and then B→A removes the entry, because the net change is nothing.
        /// </summary>
        private static void RecordCombiningSimilarLogEntries(AuditLog newLogEntry, ConfigDbContext db)
        {
            // Only the single newest entry across all instruments is compared, so any other entry
            // written in between stops the merge.
            var mostRecentLogEntry = db.AuditLogs.OrderByDescending(auditLog => auditLog.CreatedOn).FirstOrDefault();

            if (mostRecentLogEntry != null &&
                mostRecentLogEntry.InstrumentId == newLogEntry.InstrumentId &&
                mostRecentLogEntry.ConfigFileName == newLogEntry.ConfigFileName &&
                mostRecentLogEntry.Identifier == newLogEntry.Identifier &&
                mostRecentLogEntry.IsCollectionModified == newLogEntry.IsCollectionModified &&
                mostRecentLogEntry.PropertyName == newLogEntry.PropertyName &&
                newLogEntry.CreatedOn - DateTime.SpecifyKind(mostRecentLogEntry.CreatedOn, DateTimeKind.Utc) < TimeSpan.FromMinutes(5) && // stored in UTC, read back with Kind Unspecified
                (newLogEntry.Before != null || newLogEntry.After != null) && //Acknowledges that at least one of the before after will be populated to protect against a user clicking save twice
                (mostRecentLogEntry.Before != null || mostRecentLogEntry.After != null))
            {
                // Object.Equals also treats two nulls as equal, so a value that returns to its
                // earlier state removes the earlier entry.
                if (Object.Equals(mostRecentLogEntry.Before, newLogEntry.After))
                {
                    // The earlier entry is deleted and the new one is never added, so neither row
                    // remains after save.
                    db.AuditLogs.Remove(mostRecentLogEntry);
                }
                else
                {
                    // The earlier entry keeps its Before and CreatedOn and takes only the new
                    // After.
                    mostRecentLogEntry.After = newLogEntry.After;
                }

                // Returns without adding newLogEntry, so that object is never tracked by the
                // context.
                return;
            }

            // When nothing matches, the entry is staged as a new row.
            db.AuditLogs.Add(newLogEntry);
        }

        #endregion AuditLog

        #region Data


        /// <summary>
        /// Imports every non-virtual data point from the source database into Samples and
        /// SampleValues and returns the number of samples created and the number of result rows
        /// read. The second count includes sample-time rows and rows skipped as duplicates.
        /// </summary>
        public static (int sampleCount, int sampleValuesCount) ImportFromExpress(string databasePath, RangeBase progressIndicator, CancellationToken cancellationToken)
        {
            // The serial number comes from the sensor id. Negative ids are shifted by 2^32 into
            // their unsigned value, for example -1 becomes 4294967295. The id is then left-padded
            // with zeros to nine characters: hex(zeroblob(9)) gives 18 zeros, replacing '00'
            // leaves 9, and substr keeps 9 minus the id's length of them, so 12345 becomes
            // 000012345. The sample_time subquery attaches the STIM value of the same sensor and
            // timestamp to each row. The ordering keeps one sample's rows together, and the loop
            // below depends on that.
            string selectFromTableDataQuery =
            $@"select
                substr(replace(hex(zeroblob(9)), '00', '0'), 1, 9 - length(case when sensor.id < 0 then (sensor.id + {uint.MaxValue} + 1) else sensor.id end)) || (case when sensor.id < 0 then (sensor.id + {uint.MaxValue} + 1) else sensor.id end) as InstrumentSerialNumber,
                sensor.model as InstrumentModel,
                sensor.name as InstrumentName,
                sensor.flow_rate as InstrumentFlowRate,
				sensor.flow_rate_units as InstrumentFlowRateUnits,
				sensor.view_volume as InstrumentViewVolume,
                location.name as LocationName,
                room.name as RoomName,
                data_set.data_type as DataLabel,
                data_set.units as DataUnit,
                data_point.val as DataValue,
                data_point.status as DataStatus,
                data_point.date_time as Timestamp,
                sample_time.val as SampleTime
                from data_set
                join sensor on sensor.id = data_set.sensor_id
                left join location on location.id = data_set.location_id
                left join room on room.id = location.room_number
                join data_point on data_point.data_set_id = data_set.id
                left join
					(select
					sample_time_data_set.sensor_id,
					sample_time_data_point.date_time,
					sample_time_data_point.val
					from data_point sample_time_data_point
					join data_set sample_time_data_set on sample_time_data_set.id = sample_time_data_point.data_set_id and sample_time_data_set.data_type = 'STIM')
					sample_time on sample_time.sensor_id = data_set.sensor_id and sample_time.date_time = data_point.date_time
                where not(data_set.is_virtual)
                order by sensor.id, data_point.date_time, location.name";

            // The source database is opened directly through SQLite, separately from the EF
            // context that receives the data.
            using (var connection = new SQLiteConnection($"Data Source={databasePath}"))
            {
                connection.Open();

                using (var command = connection.CreateCommand())
                {
                    command.CommandText = @"PRAGMA key = '<express-database-key>';";
                    command.ExecuteNonQuery();
                }

                {
                    // Runs the same query wrapped in count(*) to size the progress bar, so the
                    // source data is read once more than the import itself needs.
                    var totalDataRecordsToProcess = 0L;

                    using (var command = connection.CreateCommand())
                    {

                        command.CommandText = $"select count(*) from ({selectFromTableDataQuery})";
                        totalDataRecordsToProcess = (long)command.ExecuteScalar();
                    }

                    // The progress control is a WPF element, so its properties are set through the
                    // application dispatcher on the UI thread.
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        progressIndicator.Maximum = totalDataRecordsToProcess;
                    });
                }

                // Not in a using block because the context is replaced every 10,000 rows. The
                // finally block disposes whichever context is current.
                var dbContext = new ConfigDbContext();

                try
                {
                    // Counts every row read, and it drives both the batching and the progress
                    // value.
                    var dataValuesProcessed = 0;
                    var samplesAdded = 0;

                    Database.Model.Instrument? currentInstrument = null;
                    Sample currentSample = null;
                    // Set after a context swap, so the instrument and sample held from the
                    // disposed context are loaded again into the new one before the next row uses
                    // them.
                    var forceSave = false;

                    using (var command = connection.CreateCommand())
                    {
                        command.CommandText = selectFromTableDataQuery;

                        using (var reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                // On every 10,000th row, cancellation is checked first, so a
                                // cancel discards the rows since the last save while earlier
                                // batches stay stored. The batch is then saved, and a fresh
                                // context replaces the old one and drops every entity it tracked.
                                if (++dataValuesProcessed % 10000 == 0)
                                {
                                    cancellationToken.ThrowIfCancellationRequested();
                                    dbContext.SaveChanges();
                                    dbContext.Dispose();
                                    dbContext = new ConfigDbContext();
                                    forceSave = true;

                                    Application.Current.Dispatcher.Invoke(() =>
                                    {
                                        progressIndicator.Value = dataValuesProcessed;
                                    });
                                }

                                // A new instrument is resolved when the first row arrives, when
                                // the serial changes between rows, or after a context swap.
                                if (currentInstrument == null || currentInstrument.SerialNumber != (string)reader["InstrumentSerialNumber"] || forceSave)
                                {
                                    var autoDiscoverResponse = new AutoDiscoverResponse
                                    {
                                        SerialNumber = (string)reader["InstrumentSerialNumber"],
                                        ModelName = reader.IsDBNull(reader.GetOrdinal("InstrumentModel")) ? null : (string)reader["InstrumentModel"],
                                        Name = reader.IsDBNull(reader.GetOrdinal("InstrumentName")) ? null : (string)reader["InstrumentName"]
                                    };
                                    // Passing false clears AutoReconnect for imported instruments.
                                    // Upsert does not save here because a context is supplied.
                                    currentInstrument = autoDiscoverResponse.Upsert(dbContext, false);
                                    // A null flow rate or view volume becomes 0, and a view volume
                                    // of 0 is read as 100% by the sample queries.
                                    currentInstrument.FlowRate = reader.IsDBNull(reader.GetOrdinal("InstrumentFlowRate")) ? 0 : (double)reader["InstrumentFlowRate"];
                                    currentInstrument.FlowRateUnits = reader.IsDBNull(reader.GetOrdinal("InstrumentFlowRateUnits")) ? null : (string)reader["InstrumentFlowRateUnits"];
                                    currentInstrument.ViewVolume = reader.IsDBNull(reader.GetOrdinal("InstrumentViewVolume")) ? 0 : (double)reader["InstrumentViewVolume"];
                                    // The instrument counts as liquid when its model name contains
                                    // either listed substring or its flow units contain "mlpm".
                                    // Null values count as not matching.
                                    currentInstrument.IsLiquidParticleCounter = (currentInstrument.ModelName?.ContainsIgnoreCase("Vertex") ?? false) ||
                                                                                (currentInstrument.ModelName?.ContainsIgnoreCase("LPC") ?? false) ||
                                                                                (currentInstrument.FlowRateUnits?.ContainsIgnoreCase("mlpm") ?? false);
                                    // Saved so a new instrument has the InstrumentId its samples take;
                                    // its first row starts a sample of its own.
                                    dbContext.SaveChanges();
                                    // Clearing the sample makes the first row of the new
                                    // instrument look up or create a sample of its own.
                                    currentSample = null;
                                }

                                // Timestamps are stored in UTC. The comparison below also converts
                                // the held sample's timestamp, so the two sides match.
                                var sampleTimestamp = ((DateTime)reader["Timestamp"]).ToUniversalTime();
                                var roomName = reader.IsDBNull(reader.GetOrdinal("RoomName")) ? null : (string)reader["RoomName"];
                                var sampleLocationName = reader.IsDBNull(reader.GetOrdinal("LocationName")) ? null : (string)reader["LocationName"];
                                // A location named after its room loses that prefix. For example,
                                // room "Lab" and location "Lab - Bench 2" give "Bench 2". With no
                                // room, the prefix is " - ".
                                var roomPrefix = $"{roomName} - ";
                                if (sampleLocationName?.StartsWith(roomPrefix) ?? false)
                                    sampleLocationName = sampleLocationName.Substring(roomPrefix.Length);

                                // For models whose name contains any listed substring, one
                                // timestamp can hold readings from several locations, so location
                                // name also separates samples.
                                var useLocationNameInTimestampComparison = currentInstrument.ModelName != null && (currentInstrument.ModelName.ContainsIgnoreCase("ICP DAS") || currentInstrument.ModelName.ContainsIgnoreCase("ICPDAS") ||
                                                            currentInstrument.ModelName.ContainsIgnoreCase("7017") ||
                                                            currentInstrument.ModelName.ContainsIgnoreCase("Manifold") ||
                                                            currentInstrument.ModelName.ContainsIgnoreCase("MiniMultiplexer"));

                                // A new sample is looked up on a timestamp change, on a location
                                // change for those models, or after a context swap.
                                if (currentSample == null ||
                                    currentSample.Timestamp.ToUniversalTime() != sampleTimestamp ||
                                    useLocationNameInTimestampComparison  && (currentSample.LocationName != sampleLocationName) ||
                                    forceSave)
                                {
                                    // Reset here, so only the first row after a swap forces both
                                    // lookups.
                                    if (forceSave)
                                        forceSave = false;

                                    // Looks up an existing stored sample with its values loaded,
                                    // so importing the same source twice adds values to existing
                                    // samples instead of duplicating them. Only newly created
                                    // samples are counted.
                                    var sampleQuery = dbContext.Samples.Include(sample => sample.SampleValues);

                                    if (useLocationNameInTimestampComparison)
                                        currentSample = sampleQuery.FirstOrDefault(sample => sample.InstrumentId == currentInstrument.InstrumentId && sample.Timestamp == sampleTimestamp && sample.LocationName == sampleLocationName);
                                    else
                                        currentSample = sampleQuery.FirstOrDefault(sample => sample.InstrumentId == currentInstrument.InstrumentId && sample.Timestamp == sampleTimestamp);

                                    // No stored sample matches, so a new one is created, tied to
                                    // the instrument id that the earlier save assigned.
                                    if (currentSample == null)
                                    {
                                        currentSample = new Sample
                                        {
                                            InstrumentId = currentInstrument.InstrumentId,
                                            DataSource = InstrumentDataSource.Imported,
                                            Timestamp = sampleTimestamp,
                                            LocationName = sampleLocationName,
                                            GroupName = roomName
                                        };

                                        dbContext.Samples.Add(currentSample);
                                        samplesAdded++;
                                    }
                                }

                                // The data label is either a particle size, such as "0.5", or a
                                // channel name. STIM rows carry the sample duration.
                                var currentLabel = (string)reader["DataLabel"];

                                // Only the first matching fault is recorded per row, in the order
                                // flow, laser, service. Faults are never cleared, so one faulted
                                // row marks the whole sample.
                                var status = (ExpressDataPointStatus)Enum.ToObject(typeof(ExpressDataPointStatus), (long)reader["DataStatus"]);
                                if (status.HasFlag(ExpressDataPointStatus.FlowFault))
                                    currentSample.FlowFaultStatus = FlowFaultStatus.Faulted;
                                else if (status.HasFlag(ExpressDataPointStatus.LaserFault))
                                    currentSample.LaserFaultStatus = LaserFaultStatus.Faulted;
                                else if (status.HasFlag(ExpressDataPointStatus.ServiceFault))
                                    currentSample.ServiceFaultStatus = ServiceFaultStatus.Faulted;

                                // STIM rows set the sample duration, truncated to whole seconds,
                                // so 59.9 becomes 59. They add no SampleValue.
                                if (currentLabel == "STIM")
                                {
                                    currentSample.SampleTimeSeconds = (int)(double)reader["DataValue"];
                                }
                                else
                                {
                                    // Other rows fill the duration from the joined sample-time
                                    // column while it is still 0.
                                    if (currentSample.SampleTimeSeconds == 0 && !reader.IsDBNull(reader.GetOrdinal("SampleTime")))
                                        currentSample.SampleTimeSeconds = (int)(double)reader["SampleTime"];
                                    double? particleSize = null;
                                    // Every "L" is removed before parsing, so a label that parses
                                    // becomes a particle size. A label that does not parse, such
                                    // as "TEMP", is stored with a null size and keyed by label.
                                    if (double.TryParse(currentLabel?.Replace("L", string.Empty), NumberStyles.Any, CultureInfo.InvariantCulture, out var parsedSize))
                                        particleSize = parsedSize;

                                    // A value is added only when the sample has none with the same
                                    // size, or the same label for non-size channels. The first
                                    // value wins, and a re-import never overwrites a stored value.
                                    if ((particleSize.HasValue ?
                                         currentSample.SampleValues.FirstOrDefault(sampleValue => sampleValue.ParticleSize == particleSize) :
                                         currentSample.SampleValues.FirstOrDefault(sampleValue => sampleValue.Label == currentLabel)) == null)
                                    {
                                        // IsValid is set, so the channel joins in the sample
                                        // queries include the value.
                                        currentSample.SampleValues.Add(new SampleValue
                                        {
                                            ParticleSize = particleSize,
                                            Label = currentLabel,
                                            Data = (double)reader["DataValue"],
                                            DataUnit = reader.IsDBNull(reader.GetOrdinal("DataUnit")) ? null : (string)reader["DataUnit"],
                                            IsValid = true
                                        });
                                    }
                                }
                            }


                        }
                    }

                    // The entry goes through the import context, so it saves with the last batch.
                    // Before and After are left null, so Record never merges it and always adds a
                    // new row.
                    new AuditLog
                    {
                        Identifier = string.Format((string)Application.Current.TryFindResource("AuditLog_Data_Imported_From_Express"), samplesAdded, dataValuesProcessed),
                        Username = AuthenticationService.Current.AuthenticatedUsername,
                        CreatedOn = DateTime.UtcNow
                    }.Record(dbContext);

                    // Writes the rows read since the last 10,000 boundary together with the audit
                    // entry.
                    dbContext.SaveChanges();

                    return (samplesAdded, dataValuesProcessed);
                }
                finally
                {
                    // Disposes the current context without saving, so an exception or cancel
                    // leaves unsaved rows unwritten.
                    dbContext.Dispose();
                }
            }
        }


        /// <summary>
        /// Copies name, short name and room from the source database onto the view-model locations
        /// whose numbers match, and returns how many were updated. Only the view models change.
        /// Source locations with no matching number are skipped. The audit entry is saved at once
        /// in its own context.
        /// </summary>
        public static int ImportLocationsFromExpress(
            string databasePath,
            RangeBase progressIndicator,
            CancellationToken cancellationToken,
            LegacyLocationListViewModel locationList,
            int maxLocations = 999)
        {
            // maxLocations is an int inlined into the SQL and limits source ids to at most that
            // value, ordered by id.
            var selectFromTableLocationListQuery =
            $@"Select 	l.id as LocationNumber,
		                    l.Name, 
		                    l.name_short as ShortName, 
		                    r.name as RoomName
                    From Location l
                    Left Join Room r on r.id = l.room_number
                    Where l.id <= {maxLocations}
                    Order By l.id";

            using (var connection = new SQLiteConnection("Data Source=" + databasePath))
            {
                connection.Open();

                using (var command = connection.CreateCommand())
                {
                    command.CommandText = @"PRAGMA key = '<express-database-key>';";
                    command.ExecuteNonQuery();
                }

                // The progress maximum is maxLocations, so the bar can stop short when fewer
                // locations match.
                Application.Current.Dispatcher.Invoke(() =>
                {
                    progressIndicator.Maximum = maxLocations;
                });

                var locationsProcessed = 0;
                // Updates are made on the list's own location objects, so any view bound to them
                // shows the new names.
                var currentLocationList = locationList.Locations;

                using (var command = connection.CreateCommand())
                {
                    command.CommandText = selectFromTableLocationListQuery;

                    using (var reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // The source id is read as a long and matched against each view
                            // model's LocationNumber.
                            var locationNumber = (long)reader["LocationNumber"];
                            var locationName = reader.IsDBNull(reader.GetOrdinal("Name")) ? null : (string)reader["Name"];
                            var locationShortName = reader.IsDBNull(reader.GetOrdinal("ShortName")) ? null : (string)reader["ShortName"];
                            var roomName = reader.IsDBNull(reader.GetOrdinal("RoomName")) ? null : (string)reader["RoomName"];

                            var currentLocation = currentLocationList.FirstOrDefault(ll => ll.LocationNumber == locationNumber);

                            if (currentLocation != null)
                            {
                                // All three fields are overwritten even when the source value is
                                // null.
                                currentLocation.Name = locationName;
                                currentLocation.ShortName = locationShortName;
                                currentLocation.GroupName = roomName;

                                // Cancellation is checked only on matched rows. Changes made
                                // before the cancel stay on the view models.
                                cancellationToken.ThrowIfCancellationRequested();

                                Application.Current.Dispatcher.Invoke(() =>
                                {
                                    progressIndicator.Value = ++locationsProcessed;
                                });
                            }
                        }
                    }
                }

                // Record with no context saves the entry immediately.
                new AuditLog
                {
                    Identifier = string.Format((string)Application.Current.TryFindResource("AuditLog_Locations_Imported_From_Express"), locationsProcessed),
                    Username = AuthenticationService.Current.AuthenticatedUsername,
                    CreatedOn = DateTime.UtcNow
                }.Record();

                // Returns the number of updated locations, not the number of source rows read.
                return locationsProcessed;
            }
        }

        /// <summary>
        /// The graphs' form: the samples of the given locations between two dates, sorted.
        /// </summary>
        public static (DbCommand command, int totalItemCount) GetSamplesDbCommand(IList<Channel> distinctChannels, IList<string> locations, DateTime? startDate, DateTime? endDate, string sortField, string sortOrder)
        {
            // Passes null for data tag names. The full overload replaces that with an empty list,
            // so no data tag columns or joins are added.
            return GetSamplesDbCommand(distinctChannels, null, filterLocations: locations, dateTimeStart: startDate, dateTimeEnd: endDate, sortColumn: sortField, sortDirection: sortOrder);
        }

        /// <summary>
        /// The compliance report's form: the samples of the given groups and locations between two
        /// dates.
        /// </summary>
        public static (DbCommand command, int totalItemCount) GetSamplesDbCommand(IList<Channel> distinctChannels, IList<string> sampleGroups, IList<string> sampleLocations, DateTime? dateStart, DateTime? dateEnd)
        {
            // Has no sort or paging arguments, so the command returns every matching row in
            // SQLite's default order.
            return GetSamplesDbCommand(distinctChannels, null, filterGroups: sampleGroups, filterLocations: sampleLocations, dateTimeStart: dateStart, dateTimeEnd: dateEnd);
        }

        /// <summary>
        /// Builds one select over Samples joined to Instruments. It adds a Data{i} column per
        /// channel, normalized and mass columns for particle channels, DataTag{i} columns, and
        /// alert and fault flags, followed by the filter clauses. The channel's index i ties
        /// together its column names, its join alias sv{i} and its parameter name, so the order of
        /// distinctChannels fixes the column order. The command has no connection, and the caller
        /// must attach one before executing it.
        /// </summary>
        public static (DbCommand command, int totalItemCount) GetSamplesDbCommand(
             IList<Channel> distinctChannels,
             IList<string> distinctDataTagNames,
             IList<string>? filterChannels = null,
             IList<string>? filterModels = null,
             IList<SimpleInstrument>? filterInstruments = null,
             IList<string>? filterGroups = null,
             IList<string>? filterLocations = null,
             IList<string>? filterPresets = null,
             IList<string>? filterSamplePlans = null,
             IList<string>? filterCertifications = null,
             IList<string>? filterUsers = null,
             IList<string>? filterTags = null,
             IList<string>? filterAlerts = null,
             IList<string>? filterFaults = null,
             DateTime? dateTimeStart = null,
             DateTime? dateTimeEnd = null,
             string? sortColumn = null,
             string? sortDirection = null,
             int pageSize = 0,
             int pageIndex = 0,
             bool matchAnyStringFilter = false,
             bool includeTotalItemCount = true,
             bool? showLpcDataInsteadofApcData = null,
             Dictionary<string, bool>? unitsSelected = null
         )
        {
            if (distinctDataTagNames == null)
                distinctDataTagNames = new List<string>(); // This is to protect against a null pointer crash

            // Each filter string that parses as a number after removing "L" filters by particle
            // size. Any other string, such as "TEMP", filters by channel label.
            var filterParticleSizes = new List<string>();
            var filterEnvironmentals = new List<string>();

            if (filterChannels != null && filterChannels.Any())
            {
                foreach (var filterChannel in filterChannels)
                {
                    if (double.TryParse(filterChannel?.Replace("L", string.Empty), NumberStyles.Any, CultureInfo.InvariantCulture, out var particleSize))
                    {
                        filterParticleSizes.Add(filterChannel);
                    }
                    else
                    {
                        filterEnvironmentals.Add(filterChannel);
                    }
                }
            }
            // Filter values and join keys go into parameters. Ids, settings values and numbers are
            // inlined into the SQL text.
            var parameters = new List<SQLiteParameter>();

            // Sample volume = minutes × flow × view-volume fraction, converted to each unit. A
            // ViewVolume of 0 counts as 100%, and 50 counts as 0.5. Units other than mlpm or LPM
            // are treated as ft³/min. GalriNor models use the rounded 28.316 L/ft³ factor; all others
            // use 28.31684659. Volume is null when units are missing, or for a liquid counter with
            // no view volume. For example, 28.3 LPM for 60 s gives 28.3 / 28.31684659 ≈ 0.999 ft³.
            var textQuery =
            $@"select Samples.*,
                strftime('%Y-%m-%d %H:%M:%SZ', datetime(Samples.Timestamp, '-' || Samples.SampleTimeSeconds || ' seconds')) as StartTime,
                coalesce(sdtTag.Value, Samples.Tag) as CombinedTag,
                coalesce(Samples.PresetName,
                Samples.CertificationName) as PresetCertificationName,
                coalesce(Samples.ConfiguredParticleDensity, {SettingsService.Current.AssumedParticleDensity.ToString(CultureInfo.InvariantCulture)}) as AssumedParticleDensity,
                Instruments.SerialNumber,
                Instruments.Name,
                Instruments.ModelName,
                Instruments.FlowRate,
                Instruments.FlowRateUnits,
                round(case
                    when Instruments.FlowRateUnits is null or (Instruments.IsLiquidParticleCounter = 1 and Instruments.ViewVolume = 0) then null
                    when Instruments.ModelName like '%GalriNor%' then Samples.SampleTimeSeconds / 60.0 * (Instruments.FlowRate * (case when Instruments.ViewVolume = 0 then 1.0 else Instruments.ViewVolume / 100.0 end) / (case when lower(Instruments.FlowRateUnits) = 'mlpm' then 28316.0 when upper(Instruments.FlowRateUnits) = 'LPM' then 28.316 else 1.0 end))
                    else Samples.SampleTimeSeconds / 60.0 * (Instruments.FlowRate * (case when Instruments.ViewVolume = 0 then 1.0 else Instruments.ViewVolume / 100.0 end) / (case when lower(Instruments.FlowRateUnits) = 'mlpm' then 28316.84659 when upper(Instruments.FlowRateUnits) = 'LPM' then 28.31684659 else 1.0 end))
                end, 3) as SampleVolumeFT3,
                round(case
                    when Instruments.FlowRateUnits is null or (Instruments.IsLiquidParticleCounter = 1 and Instruments.ViewVolume = 0) then null
                    when Instruments.ModelName like '%GalriNor%' then Samples.SampleTimeSeconds / 60.0 * (Instruments.FlowRate * (case when Instruments.ViewVolume = 0 then 1.0 else Instruments.ViewVolume / 100.0 end) * (case when lower(Instruments.FlowRateUnits) = 'mlpm' then 0.000001 when upper(Instruments.FlowRateUnits) = 'LPM' then 0.001 else 0.028316 end))
                    else Samples.SampleTimeSeconds / 60.0 * (Instruments.FlowRate * (case when Instruments.ViewVolume = 0 then 1.0 else Instruments.ViewVolume / 100.0 end) * (case when lower(Instruments.FlowRateUnits) = 'mlpm' then 0.000001 when upper(Instruments.FlowRateUnits) = 'LPM' then 0.001 else 0.02831684659 end))
                end, 3) as SampleVolumeM3,
                round(case
                    when Instruments.FlowRateUnits is null or (Instruments.IsLiquidParticleCounter = 1 and Instruments.ViewVolume = 0) then null
                    when Instruments.ModelName like '%GalriNor%' then Samples.SampleTimeSeconds / 60.0 * (Instruments.FlowRate * (case when Instruments.ViewVolume = 0 then 1.0 else Instruments.ViewVolume / 100.0 end) * (case when lower(Instruments.FlowRateUnits) = 'mlpm' then 0.001 when upper(Instruments.FlowRateUnits) = 'LPM' then 1.0 else 28.316 end))
                    else Samples.SampleTimeSeconds / 60.0 * (Instruments.FlowRate * (case when Instruments.ViewVolume = 0 then 1.0 else Instruments.ViewVolume / 100.0 end) * (case when lower(Instruments.FlowRateUnits) = 'mlpm' then 0.001 when upper(Instruments.FlowRateUnits) = 'LPM' then 1.0 else 28.31684659 end))
                end, 3) as SampleVolumeL,
                round(case
                    when Instruments.FlowRateUnits is null or (Instruments.IsLiquidParticleCounter = 1 and Instruments.ViewVolume = 0) then null
                    when Instruments.ModelName like '%GalriNor%' then Samples.SampleTimeSeconds / 60.0 * (Instruments.FlowRate * (case when Instruments.ViewVolume = 0 then 1.0 else Instruments.ViewVolume / 100.0 end) * (case when lower(Instruments.FlowRateUnits) = 'mlpm' then 1.0 when upper(Instruments.FlowRateUnits) = 'LPM' then 1000.0 else 28316.0 end))
                    else Samples.SampleTimeSeconds / 60.0 * (Instruments.FlowRate * (case when Instruments.ViewVolume = 0 then 1.0 else Instruments.ViewVolume / 100.0 end) * (case when lower(Instruments.FlowRateUnits) = 'mlpm' then 1.0 when upper(Instruments.FlowRateUnits) = 'LPM' then 1000.0 else 28316.84659 end))
                end, 3) as SampleVolumeML";

            // Collects each particle channel's mass concentration fragment in channel order, for
            // the cumulative PM columns and the total below.
            var channelsToProcess = new List<string>();

            for (var i = 0; i < distinctChannels.Count; i++)
            {
                var currentChannelIsTemperature = distinctChannels[i].Label == "TEMP";
                var currentChannelIsAirVelocity = distinctChannels[i].Label == "AIRV";
                var currentChannelIsPressure = distinctChannels[i].Label == "DPRS";

                if (distinctChannels[i].IsParticleChannel)
                {
                    // Without unitsSelected, the raw count is always shown. Otherwise the C# bool
                    // is inlined as text: a missing key renders 'False' = 'False', which is true,
                    // so that counter type's raw column becomes null. For example, no "Air_raw"
                    // key blanks raw counts for air counters.
                    if (unitsSelected == null)
                    {
                        textQuery += $", cast(sv{i}.Data as int) as Data{i}"; // Need to cast the data as an int for particles because otherwise adding a comma to the string will break the display.
                    }
                    else
                    {
                        textQuery += $@", case when ({"Instruments"}.{nameof(Database.Model.Instrument.IsLiquidParticleCounter)} = 0 and '{unitsSelected.ContainsKey("Air_raw")}' = '{false}') or ({"Instruments"}.{nameof(Database.Model.Instrument.IsLiquidParticleCounter)} = 1 and '{unitsSelected.ContainsKey("Liquid_raw")}' = '{false}') then null else cast(sv{i}.Data as int) end as Data{i}"; // Need to cast the data as an int for particles because otherwise adding a comma to the string will break the display.
                    }

                    // Divides the count by the sample volume in ft³, using the same formula as
                    // SampleVolumeFT3. For example, 1000 counts over 60 s at a flow of 1 in units
                    // other than mlpm or LPM, with ViewVolume 0, is 1 ft³, giving 1000. A
                    // SampleTimeSeconds of 0 divides by zero, which SQLite returns as null.
                    textQuery += $@", case
                            when sv{i}.Data is null or {"Instruments"}.{nameof(Database.Model.Instrument.FlowRateUnits)} is null or ({"Instruments"}.{nameof(Database.Model.Instrument.IsLiquidParticleCounter)} = 1 and {"Instruments"}.{nameof(Database.Model.Instrument.ViewVolume)} = 0)
                                {(unitsSelected != null ? $" or ({"Instruments"}.{nameof(Database.Model.Instrument.IsLiquidParticleCounter)} = 0 and '{unitsSelected.ContainsKey("Air_ft³")}' = '{false}') " : null)}
                                {(unitsSelected != null ? $" or ({"Instruments"}.{nameof(Database.Model.Instrument.IsLiquidParticleCounter)} = 1 and '{unitsSelected.ContainsKey("Liquid_ft³")}' = '{false}') " : null)}
                            then null
                            when {"Instruments"}.{nameof(Database.Model.Instrument.ModelName)} like '%GalriNor%' then sv{i}.Data / ({"Samples"}.{nameof(Sample.SampleTimeSeconds)} / 60.0 * ({"Instruments"}.{nameof(Database.Model.Instrument.FlowRate)} * (case when {"Instruments"}.{nameof(Database.Model.Instrument.ViewVolume)} = 0 then 1.0 else {"Instruments"}.{nameof(Database.Model.Instrument.ViewVolume)} / 100.0 end) / (case when lower({"Instruments"}.{nameof(Database.Model.Instrument.FlowRateUnits)}) = 'mlpm' then 28316.0 when upper({"Instruments"}.{nameof(Database.Model.Instrument.FlowRateUnits)}) = 'LPM' then 28.316 else 1.0 end)))
                            else sv{i}.Data / ({"Samples"}.{nameof(Sample.SampleTimeSeconds)} / 60.0 * ({"Instruments"}.{nameof(Database.Model.Instrument.FlowRate)} * (case when {"Instruments"}.{nameof(Database.Model.Instrument.ViewVolume)} = 0 then 1.0 else {"Instruments"}.{nameof(Database.Model.Instrument.ViewVolume)} / 100.0 end) / (case when lower({"Instruments"}.{nameof(Database.Model.Instrument.FlowRateUnits)}) = 'mlpm' then 28316.84659 when upper({"Instruments"}.{nameof(Database.Model.Instrument.FlowRateUnits)}) = 'LPM' then 28.31684659 else 1.0 end)))
                        end as DataNormalizedFT3{i}";// Adding a normalized data column for particles to the query.

                    // Per cubic metre. For example, 100 counts over 60 s at 28.3 LPM is 0.0283 m³,
                    // giving about 3534.
                    textQuery += $@", case
                            when sv{i}.Data is null or {"Instruments"}.{nameof(Database.Model.Instrument.FlowRateUnits)} is null or ({"Instruments"}.{nameof(Database.Model.Instrument.IsLiquidParticleCounter)} = 1 and {"Instruments"}.{nameof(Database.Model.Instrument.ViewVolume)} = 0)
                                {(unitsSelected != null ? $" or ({"Instruments"}.{nameof(Database.Model.Instrument.IsLiquidParticleCounter)} = 0 and '{unitsSelected.ContainsKey("Air_m³")}' = '{false}') " : null)}
                                {(unitsSelected != null ? $" or ({"Instruments"}.{nameof(Database.Model.Instrument.IsLiquidParticleCounter)} = 1 and '{unitsSelected.ContainsKey("Liquid_m³")}' = '{false}') " : null)}
                            then null
                            when {"Instruments"}.{nameof(Database.Model.Instrument.ModelName)} like '%GalriNor%' then sv{i}.Data / ({"Samples"}.{nameof(Sample.SampleTimeSeconds)} / 60.0 * ({"Instruments"}.{nameof(Database.Model.Instrument.FlowRate)} * (case when {"Instruments"}.{nameof(Database.Model.Instrument.ViewVolume)} = 0 then 1.0 else {"Instruments"}.{nameof(Database.Model.Instrument.ViewVolume)} / 100.0 end) * (case when lower({"Instruments"}.{nameof(Database.Model.Instrument.FlowRateUnits)}) = 'mlpm' then 0.000001 when upper({"Instruments"}.{nameof(Database.Model.Instrument.FlowRateUnits)}) = 'LPM' then 0.001 else 0.028316 end)))
                            else sv{i}.Data / ({"Samples"}.{nameof(Sample.SampleTimeSeconds)} / 60.0 * ({"Instruments"}.{nameof(Database.Model.Instrument.FlowRate)} * (case when {"Instruments"}.{nameof(Database.Model.Instrument.ViewVolume)} = 0 then 1.0 else {"Instruments"}.{nameof(Database.Model.Instrument.ViewVolume)} / 100.0 end) * (case when lower({"Instruments"}.{nameof(Database.Model.Instrument.FlowRateUnits)}) = 'mlpm' then 0.000001 when upper({"Instruments"}.{nameof(Database.Model.Instrument.FlowRateUnits)}) = 'LPM' then 0.001 else 0.02831684659 end)))
                        end as DataNormalizedM3{i}";// Adding a normalized data column for particles to the query.

                    // Per litre, with the same conditions and the air or liquid unit check against
                    // the "_L" keys.
                    textQuery += $@", case
                            when sv{i}.Data is null or {"Instruments"}.{nameof(Database.Model.Instrument.FlowRateUnits)} is null or ({"Instruments"}.{nameof(Database.Model.Instrument.IsLiquidParticleCounter)} = 1 and {"Instruments"}.{nameof(Database.Model.Instrument.ViewVolume)} = 0)
                                {(unitsSelected != null ? $" or ({"Instruments"}.{nameof(Database.Model.Instrument.IsLiquidParticleCounter)} = 0 and '{unitsSelected.ContainsKey("Air_L")}' = '{false}') " : null)}
                                {(unitsSelected != null ? $" or ({"Instruments"}.{nameof(Database.Model.Instrument.IsLiquidParticleCounter)} = 1 and '{unitsSelected.ContainsKey("Liquid_L")}' = '{false}') " : null)}
                            then null
                            when {"Instruments"}.{nameof(Database.Model.Instrument.ModelName)} like '%GalriNor%' then sv{i}.Data / ({"Samples"}.{nameof(Sample.SampleTimeSeconds)} / 60.0 * ({"Instruments"}.{nameof(Database.Model.Instrument.FlowRate)} * (case when {"Instruments"}.{nameof(Database.Model.Instrument.ViewVolume)} = 0 then 1.0 else {"Instruments"}.{nameof(Database.Model.Instrument.ViewVolume)} / 100.0 end) * (case when lower({"Instruments"}.{nameof(Database.Model.Instrument.FlowRateUnits)}) = 'mlpm' then 0.001 when upper({"Instruments"}.{nameof(Database.Model.Instrument.FlowRateUnits)}) = 'LPM' then 1.0 else 28.316 end)))
                            else sv{i}.Data / ({"Samples"}.{nameof(Sample.SampleTimeSeconds)} / 60.0 * ({"Instruments"}.{nameof(Database.Model.Instrument.FlowRate)} * (case when {"Instruments"}.{nameof(Database.Model.Instrument.ViewVolume)} = 0 then 1.0 else {"Instruments"}.{nameof(Database.Model.Instrument.ViewVolume)} / 100.0 end) * (case when lower({"Instruments"}.{nameof(Database.Model.Instrument.FlowRateUnits)}) = 'mlpm' then 0.001 when upper({"Instruments"}.{nameof(Database.Model.Instrument.FlowRateUnits)}) = 'LPM' then 1.0 else 28.31684659 end)))
                        end as DataNormalizedL{i}";// Adding a normalized data column for particles to the query.

                    // Per millilitre, checked against the "_mL" keys. mlpm flow uses factor 1.0,
                    // so volume in mL equals minutes times flow.
                    textQuery += $@", case
                            when sv{i}.Data is null or {"Instruments"}.{nameof(Database.Model.Instrument.FlowRateUnits)} is null or ({"Instruments"}.{nameof(Database.Model.Instrument.IsLiquidParticleCounter)} = 1 and {"Instruments"}.{nameof(Database.Model.Instrument.ViewVolume)} = 0)
                                {(unitsSelected != null ? $" or ({"Instruments"}.{nameof(Database.Model.Instrument.IsLiquidParticleCounter)} = 0 and '{unitsSelected.ContainsKey("Air_mL")}' = '{false}') " : null)}
                                {(unitsSelected != null ? $" or ({"Instruments"}.{nameof(Database.Model.Instrument.IsLiquidParticleCounter)} = 1 and '{unitsSelected.ContainsKey("Liquid_mL")}' = '{false}') " : null)}
                            then null
                            when {"Instruments"}.{nameof(Database.Model.Instrument.ModelName)} like '%GalriNor%' then sv{i}.Data / ({"Samples"}.{nameof(Sample.SampleTimeSeconds)} / 60.0 * ({"Instruments"}.{nameof(Database.Model.Instrument.FlowRate)} * (case when {"Instruments"}.{nameof(Database.Model.Instrument.ViewVolume)} = 0 then 1.0 else {"Instruments"}.{nameof(Database.Model.Instrument.ViewVolume)} / 100.0 end) * (case when lower({"Instruments"}.{nameof(Database.Model.Instrument.FlowRateUnits)}) = 'mlpm' then 1.0 when upper({"Instruments"}.{nameof(Database.Model.Instrument.FlowRateUnits)}) = 'LPM' then 1000.0 else 28316.0 end)))
                            else sv{i}.Data / ({"Samples"}.{nameof(Sample.SampleTimeSeconds)} / 60.0 * ({"Instruments"}.{nameof(Database.Model.Instrument.FlowRate)} * (case when {"Instruments"}.{nameof(Database.Model.Instrument.ViewVolume)} = 0 then 1.0 else {"Instruments"}.{nameof(Database.Model.Instrument.ViewVolume)} / 100.0 end) * (case when lower({"Instruments"}.{nameof(Database.Model.Instrument.FlowRateUnits)}) = 'mlpm' then 1.0 when upper({"Instruments"}.{nameof(Database.Model.Instrument.FlowRateUnits)}) = 'LPM' then 1000.0 else 28316.84659 end)))
                        end as DataNormalizedML{i}";// Adding a normalized data column for particles to the query.

                    // Lists the channels after i that have a particle size, with their indexes.
                    // The first of them holding data is subtracted from channel i's count, and its
                    // size is averaged with channel i's size for the mass estimate.
                    var standardLowerSizeChannels = distinctChannels
                        .Select((distinctChannelSize, j) => new { channelIndex = j, channelSize = distinctChannelSize.ParticleSize })
                        .Skip(i + 1)
                        .Where(distinctChannel => distinctChannel.channelSize != null)
                        .Select(distinctChannel => new { channelIndex = distinctChannel.channelIndex, channelSize = distinctChannel.channelSize.Value })
                        .ToList();

                    // coalesce picks the first later channel that has data, or 0. For example,
                    // with channels 0.3, 0.5 and 1.0 and i = 0, it gives
                    // coalesce(sv1.Data,sv2.Data, 0).
                    string previousStandardChannelsPhrase =
                        standardLowerSizeChannels.Any() ? "coalesce(" + string.Join(",", standardLowerSizeChannels.Select(nextStandardChannel => $"sv{nextStandardChannel.channelIndex}.Data")) + ", 0)" : "0";

                    // The sample's own density is used when set, otherwise the settings value,
                    // formatted with invariant culture so the decimal point stays valid SQL.
                    var queryParticleDensity = $"coalesce(Samples.ConfiguredParticleDensity, {SettingsService.Current.AssumedParticleDensity.ToString(CultureInfo.InvariantCulture)})";

                    // Chooses the mass per particle from the midpoint size of channel i and the
                    // first later channel with data, falling back to channel i's size alone. For
                    // example, 0.3 and 0.5 give 0.4 µm.
                    var particleMassQuery =
                        standardLowerSizeChannels.Any() ?
                        "case " + string.Join(" ", standardLowerSizeChannels.Select(nextStandardChannel => $"when sv{nextStandardChannel.channelIndex}.Data is not null then {PartiallyCalculateParticleMass(distinctChannels[i].ParticleSize.Value, nextStandardChannel.channelSize).ToString(CultureInfo.InvariantCulture)} * {queryParticleDensity}"))
                        + $" else {PartiallyCalculateParticleMass(distinctChannels[i].ParticleSize.Value).ToString(CultureInfo.InvariantCulture)} * {queryParticleDensity} end"
                        : PartiallyCalculateParticleMass(distinctChannels[i].ParticleSize.Value).ToString(CultureInfo.InvariantCulture) + " * " + queryParticleDensity;

                    // The mass concentration is channel i's count minus the next channel's count,
                    // divided by the sample volume in m³, times the mass per particle. It is null
                    // for liquid counters, for missing flow units, or when channel i has no data.
                    var iaqMassConcentrationFragment =
                        $@"case
                            when sv{i}.Data is null or {"Instruments"}.{nameof(Database.Model.Instrument.FlowRateUnits)} is null or {"Instruments"}.{nameof(Database.Model.Instrument.IsLiquidParticleCounter)} = 1 then null
                            when {"Instruments"}.{nameof(Database.Model.Instrument.ModelName)} like '%GalriNor%' then (sv{i}.Data - {previousStandardChannelsPhrase}) / ({"Samples"}.{nameof(Sample.SampleTimeSeconds)} / 60.0 * ({"Instruments"}.{nameof(Database.Model.Instrument.FlowRate)} * (case when {"Instruments"}.{nameof(Database.Model.Instrument.ViewVolume)} = 0 then 1 else {"Instruments"}.{nameof(Database.Model.Instrument.ViewVolume)} / 100 end) * (case when lower({"Instruments"}.{nameof(Database.Model.Instrument.FlowRateUnits)}) = 'mlpm' then 0.000001 when upper({"Instruments"}.{nameof(Database.Model.Instrument.FlowRateUnits)}) = 'LPM' then 0.001 else 0.028316 end))) * {particleMassQuery}
                            else (sv{i}.Data - {previousStandardChannelsPhrase}) / ({"Samples"}.{nameof(Sample.SampleTimeSeconds)} / 60.0 * ({"Instruments"}.{nameof(Database.Model.Instrument.FlowRate)} * (case when {"Instruments"}.{nameof(Database.Model.Instrument.ViewVolume)} = 0 then 1 else {"Instruments"}.{nameof(Database.Model.Instrument.ViewVolume)} / 100 end) * (case when lower({"Instruments"}.{nameof(Database.Model.Instrument.FlowRateUnits)}) = 'mlpm' then 0.000001 when upper({"Instruments"}.{nameof(Database.Model.Instrument.FlowRateUnits)}) = 'LPM' then 0.001 else 0.02831684659 end))) * {particleMassQuery}
                        end";

                    textQuery += $", {iaqMassConcentrationFragment} as DataNormalizedIAQ{i}";

                    // The PM{i} column sums the mass concentrations of the particle channels
                    // before i, and is filled only when channel i's own mass is not null. For
                    // channels 0.3, 0.5 and 1.0, PM2 is IAQ0 + IAQ1. The first particle channel
                    // gets no PM column.
                    if (channelsToProcess.Any())
                        textQuery += $", case when {iaqMassConcentrationFragment} is not null then ({string.Join(" + ", channelsToProcess.Select(previousCalc => "coalesce(" + previousCalc + ", 0.0)"))}) else null end as DataNormalizedPM{i}";

                    // Added after the PM column, so PM{i} never includes channel i itself.
                    channelsToProcess.Add(iaqMassConcentrationFragment);

                }
                else if (currentChannelIsTemperature)
                {
                    // Converts to the preferred unit. A value without unit 'F' is treated as
                    // Celsius, so 20 becomes 68.0 in Fahrenheit mode and 212 'F' becomes 100.0 in
                    // Celsius mode.
                    if (SettingsService.Current.PreferredTemperatureUnit == TemperatureUnit.Fahrenheit)
                        textQuery += $", case when sv{i}.DataUnit is null or sv{i}.DataUnit != 'F' then round(((sv{i}.Data * 9) / 5) + 32, 1) else round(sv{i}.Data, 1) end as Data{i}";
                    else
                        textQuery += $", case when sv{i}.DataUnit is null or sv{i}.DataUnit != 'F' then round(sv{i}.Data, 1) else round((sv{i}.Data - 32) / 1.8, 1) end as Data{i}";
                }
                else if (currentChannelIsAirVelocity)
                    textQuery += $", round(sv{i}.Data, 2) as Data{i}";
                else if (currentChannelIsPressure)
                    textQuery += $", round(sv{i}.Data, 3) as Data{i}";
                else
                    textQuery += $", round(sv{i}.Data, 1) as Data{i}";
            }

            // The total is the sum of all mass concentrations with nulls counted as 0. It is null
            // only when every one of them is null.
            if (channelsToProcess.Any())
            {
                var someDataNotNull = string.Join(" or ", channelsToProcess.Select(previousCalc => $"{previousCalc} is not null"));
                var totalPM = string.Join(" + ", channelsToProcess.Select(previousCalc => "coalesce(" + previousCalc + ", 0.0)"));
                textQuery += $", case when ({someDataNotNull}) then ({totalPM}) else null end as DataNormalizedTPM";
            }

            // Each requested data tag becomes a DataTag{i} column, and the tag filter below refers
            // to it by that alias.
            for (var i = 0; i < distinctDataTagNames.Count; i++)
            {
                textQuery += $", sdt{i}.Value as DataTag{i}";
            }

            textQuery += $", Samples.IsAlarm as IsAlertAlarm";
            textQuery += $", Samples.IsWarning as IsAlertWarning";
            textQuery += $", Samples.IsAnalogAlarm as IsAlertAnalogAlarm";
            textQuery += $", Samples.IsAnalogWarning as IsAlertAnalogWarning";
            // Any alert column is true when at least one of the four alert flags is set.
            textQuery += $", (Samples.IsWarning OR Samples.IsAlarm OR Samples.IsAnalogWarning OR Samples.IsAnalogAlarm) as IsAlertAny";
            // Fault columns are true for any status above 0. IsFaultAny combines all three as 1 or
            // 0.
            textQuery += $", Samples.FlowFaultStatus > 0 as IsFaultFlow";
            textQuery += $", Samples.LaserFaultStatus > 0 as IsFaultLaser";
            textQuery += $", Samples.ServiceFaultStatus > 0 as IsFaultService";
            textQuery += $", case when Samples.FlowFaultStatus > 0 or Samples.LaserFaultStatus > 0 or Samples.ServiceFaultStatus > 0 then 1 else 0 end as IsFaultAny";

            // The inner join drops samples whose instrument row does not exist.
            textQuery += $@" from Samples
                                     join Instruments on Instruments.InstrumentId = Samples.InstrumentId ";
            int? mposChannelIndex = null;
            for (var i = 0; i < distinctChannels.Count; i++)
            {
                if (distinctChannels[i].IsParticleChannel)
                {
                    // A left join per particle channel matches its size through a parameter and
                    // keeps only valid values. A sample lacking that size still appears, with a
                    // null column.
                    textQuery += $"left join {"SampleValues"} sv{i} on sv{i}.{nameof(Database.Model.SampleValue.SampleId)} = {"Samples"}.{nameof(Database.Model.Sample.SampleId)} and sv{i}.{nameof(Database.Model.SampleValue.ParticleSize)} = @svParticleSize{i} and sv{i}.{nameof(Database.Model.SampleValue.IsValid)} = 1 ";

                    parameters.Add(new SQLiteParameter($"@svParticleSize{i}", distinctChannels[i].ParticleSize.Value));
                }
                else
                {
                    textQuery += $"left join {"SampleValues"} sv{i} on sv{i}.{nameof(Database.Model.SampleValue.SampleId)} = {"Samples"}.{nameof(Database.Model.Sample.SampleId)} and sv{i}.{nameof(Database.Model.SampleValue.Label)} = @svLabel{i} and sv{i}.{nameof(Database.Model.SampleValue.IsValid)} = 1 ";

                    parameters.Add(new SQLiteParameter($"@svLabel{i}", distinctChannels[i].Label));
                    // Remembers the MPOS channel so its rows can be limited by sample time below.
                    if (distinctChannels[i].Label == "MPOS")
                        mposChannelIndex = i;
                }

            }

            // Joins the data tag named 'Tag', which feeds CombinedTag and the tag filter.
            textQuery += $"left join {"SampleDataTags"} sdtTag on sdtTag.{nameof(Database.Model.SampleDataTag.SampleId)} = {"Samples"}.{nameof(Database.Model.Sample.SampleId)} and sdtTag.{nameof(Database.Model.SampleDataTag.Name)} = 'Tag' ";
            for (var i = 0; i < distinctDataTagNames.Count; i++)
            {
                textQuery += $"left join {"SampleDataTags"} sdt{i} on sdt{i}.{nameof(Database.Model.SampleDataTag.SampleId)} = {"Samples"}.{nameof(Database.Model.Sample.SampleId)} and sdt{i}.{nameof(Database.Model.SampleDataTag.Name)} = @sdtName{i} ";
                parameters.Add(new SQLiteParameter($"@sdtName{i}", distinctDataTagNames[i]));
            }

            // The always-true condition lets every following clause start with "and".
            textQuery += $"where 1=1 ";

            // True keeps only liquid counters, false keeps only others, and null keeps both.
            if (showLpcDataInsteadofApcData.HasValue)
                textQuery += $"and ({"Instruments"}.{nameof(Database.Model.Instrument.IsLiquidParticleCounter)} = {(showLpcDataInsteadofApcData.Value == true ? 1 : 0)}) ";

            if (distinctChannels.Any())
            {
                // A row must have a value in at least one requested channel. With no channels, the
                // size and label filters are skipped as well.
                textQuery += $"and (" + string.Join(" or ", distinctChannels.Select((distinctChannelSize, index) => $"sv{index}.Data is not null")) + ") ";
                // Filter strings are parsed as sizes, with any "L" removed, and compared with each
                // channel's size. When no channel matches, the clause matches nothing.
                if (filterParticleSizes?.Any() is true)
                {
                    var particleSizePhrase = string.Join(" or ", distinctChannels.Select((distinctChannelSize, index) => new { distinctChannelSize, index }).Where(c => c.distinctChannelSize.IsParticleChannel && filterParticleSizes.Any(f => double.TryParse(f?.Replace("L", string.Empty), NumberStyles.Any, CultureInfo.InvariantCulture, out var filterSize) && filterSize == c.distinctChannelSize.ParticleSize.Value)).Select(c => $"sv{c.index}.Data is not null"));
                    textQuery += $"and ({(particleSizePhrase.Length > 0 ? particleSizePhrase : "1=2")}) ";
                }
                // Labels are compared exactly, so only non-size channels whose label equals a
                // filter string count.
                if (filterEnvironmentals?.Any() is true)
                    textQuery += $"and (" + string.Join(" or ", distinctChannels.Select((distinctChannelSize, index) => new { distinctChannelSize, index }).Where(c => !c.distinctChannelSize.IsParticleChannel && filterEnvironmentals.Any(f => f == c.distinctChannelSize.Label)).Select(c => $"sv{c.index}.Data is not null")) + ") ";
            }
            // A row with an MPOS value is kept only when its sample time is positive.
            if (mposChannelIndex != null)
                textQuery += $"and (sv{mposChannelIndex}.Data is null or {"Samples"}.{nameof(Database.Model.Sample.SampleTimeSeconds)} > 0) ";
            // Instrument ids are inlined as numbers and OR-ed, so a sample from any selected
            // instrument passes.
            if (filterInstruments != null && filterInstruments.Any())
            {
                string instrumentIdsPhrase = string.Join(" or ", filterInstruments.Select((selectedInstrument, index) =>
                {
                    return $"{"Samples"}.{nameof(Database.Model.Sample.InstrumentId)} = {selectedInstrument.InstrumentId}";
                }));
                textQuery += $"and ({instrumentIdsPhrase}) ";
            }

            // Pairs each string filter with the column it compares to. Null or empty filters are
            // skipped below.
            var arrayOfFilters = new (IList<string> stringFilters, string columnName)[]
            {
                (filterModels, "Instruments.ModelName"),
                (filterGroups, $"Samples.{nameof(Database.Model.Sample.GroupName)}"),
                (filterLocations, $"Samples.{nameof(Database.Model.Sample.LocationName)}"),
                (filterPresets, $"Samples.{nameof(Database.Model.Sample.PresetName)}"),
                (filterSamplePlans, $"Samples.{nameof(Database.Model.Sample.RecipeName)}"),
                (filterCertifications, $"Samples.{nameof(Database.Model.Sample.CertificationName)}"),
                (filterUsers, $"Samples.{nameof(Database.Model.Sample.UserName)}"),
            };

            var anyStringFilterApplied = false;

            foreach (var (stringFilters, columnName) in arrayOfFilters)
            {
                if (stringFilters == null
                || !stringFilters.Any())
                    continue;

                // When matching any filter, the groups are wrapped as "and (1=2 or (...) or
                // (...))", so one group matching is enough. Otherwise each group adds its own "and
                // (...)".
                if (matchAnyStringFilter && !anyStringFilterApplied)
                {
                    textQuery += $"and (1=2 ";
                    anyStringFilterApplied = true;
                }


                // Parameter names use the column without dots plus the value index, such as
                // @SamplesLocationName_0, so they stay distinct across columns.
                string filterPhrase = string.Join(" or ", stringFilters.Select((stringFilter, index) =>
                {
                    return $"{columnName} = @{columnName.Replace(".", string.Empty)}_{index}";
                }));

                textQuery += $"{(matchAnyStringFilter ? "or" : "and")} ({filterPhrase}) ";

                parameters.AddRange(stringFilters.Select((stringFilter, index) =>
                {
                    return new SQLiteParameter($"@{columnName.Replace(".", string.Empty)}_{index}", stringFilter);
                }));
            }

            // Closes the group opened only when matchAnyStringFilter applied at least one filter.
            if (anyStringFilterApplied)
            {
                textQuery += ") ";
            }

            // A row passes when any selected tag has a non-empty value. "Tag" checks both
            // Samples.Tag and the joined sdtTag row. Data tag names check their DataTag{i} column.
            if (filterTags != null && filterTags.Any())
            {
                textQuery += "and (1=2 ";
                foreach (var (tagName, id) in new[] { (nameof(Database.Model.Sample.Tag), $"{"Samples"}.{nameof(Database.Model.Sample.Tag)}"), ("Tag", "sdtTag.Name") }.Concat(distinctDataTagNames.Select((tagName, index) => (tagName, $"DataTag{index}"))))
                {
                    if (filterTags.Any(tag => tag == tagName))
                        textQuery += $"or ({id} is not null and {id} != '') ";
                }
                textQuery += ") ";
            }

            if (filterAlerts != null && filterAlerts.Any())
            {
                // Alert and fault filters are names of the flag columns above, such as
                // IsAlertAlarm, and they are OR-ed together.
                var filterPhrase = BuildColumnFlagPhrase(filterAlerts);
                textQuery += $"and ({filterPhrase}) ";
            }

            if (filterFaults != null && filterFaults.Any())
            {
                var filterPhrase = BuildColumnFlagPhrase(filterFaults);
                textQuery += $"and ({filterPhrase}) ";
            }


            // Both date bounds are inclusive and passed as parameters.
            if (dateTimeStart.HasValue)
            {
                textQuery += $"and {"Samples"}.{nameof(Sample.Timestamp)} >= @TimestampStart ";
                parameters.Add(new SQLiteParameter("@TimestampStart", dateTimeStart));
            }
            if (dateTimeEnd.HasValue)
            {
                textQuery += $"and {"Samples"}.{nameof(Sample.Timestamp)} <= @TimestampEnd ";
                parameters.Add(new SQLiteParameter("@TimestampEnd", dateTimeEnd));
            }

            var totalItemCount = 0;

            // The count runs on a new context's connection before sort and paging are added, so it
            // is the total number of matches rather than the page size.
            if (includeTotalItemCount)
            {
                using (var dbContext = new ConfigDbContext())
                {
                    using (var dbConnection = dbContext.Database.GetDbConnection())
                    {
                        using (var dbCommand = dbConnection.CreateCommand())
                        {
                            dbCommand.CommandText = $"select count(*) from ({textQuery})";
                            dbCommand.Parameters.AddRange(parameters.ToArray());

                            totalItemCount = (int)(long)dbCommand.ExecuteScalar();
                        }
                    }
                }
            }

            // The sort column is used only when it looks like an identifier (letters, digits,
            // underscores and dots, not starting with a digit), otherwise no order is applied. Any
            // direction other than asc or desc, in any case, is left empty, which SQLite treats as
            // ascending.
            if (sortColumn != null && Regex.IsMatch(sortColumn, @"^[A-Za-z_][A-Za-z0-9_\.]*$"))
            {
                var safeSortDirection = string.Equals(sortDirection, "desc", StringComparison.OrdinalIgnoreCase) ? "desc"
                    : string.Equals(sortDirection, "asc", StringComparison.OrdinalIgnoreCase) ? "asc"
                    : string.Empty;
                textQuery += $"order by {sortColumn} {safeSortDirection} ";
            }

            // A pageSize of 0 returns every row. Otherwise the offset is pageIndex times pageSize,
            // so page 2 of size 50 skips 100 rows.
            if (pageSize != 0)
            {
                textQuery += $"limit {pageSize} offset {pageIndex * pageSize}";
            }

            // The same parameter array used for the count is attached to the returned command.
            var command = new SQLiteCommand(textQuery);
            command.Parameters.AddRange(parameters.ToArray());

            return (command, totalItemCount);
        }

        /// <summary>
        /// Keeps the names that look like identifiers and OR-s them as boolean columns. For
        /// example, IsFaultFlow and IsFaultLaser give "IsFaultFlow or IsFaultLaser". With none
        /// valid it returns 1=2, which matches no row.
        /// </summary>
        private static string BuildColumnFlagPhrase(IEnumerable<string> columnNames)
        {
            var validColumns = columnNames
                .Where(columnName => columnName != null && Regex.IsMatch(columnName, @"^[A-Za-z_][A-Za-z0-9_\.]*$"))
                .ToList();

            return validColumns.Any() ? string.Join(" or ", validColumns) : "1=2";
        }

        /// <summary>
        /// Sphere volume π/6·d³ from a size in micrometres, using the mean of two sizes when a
        /// second is given. A null second size makes the sum null, so the ?? falls back to
        /// channel1. For 0.3 and 0.5: d = 0.4 µm = 4e-7 m, volume ≈ 3.351e-20 m³, times 10^12 ≈
        /// 3.351e-8. The SQL then multiplies this by density.
        /// </summary>
        private static double PartiallyCalculateParticleMass(double channel1, double? channel2 = null)
        {
            var particleSizeMicrometers = ((channel1 + channel2) / 2) ?? channel1;
            var particleDiameterMeters = particleSizeMicrometers * Math.Pow(10, -6); // Convert size to Meters
            var volumeInCubicMeters = (Math.PI / 6) * (Math.Pow(particleDiameterMeters, 3));
            var volumeInGrams = volumeInCubicMeters * Math.Pow(10, 12);

            return volumeInGrams;
        }

        /// <summary>
        /// Collects distinct particle sizes and distinct labels of valid values. Null includes
        /// every instrument, true only non-liquid ones, and false only liquid ones. CALR and FLOW
        /// are dropped. Sizes come first in ascending order, followed by labeled channels
        /// alphabetically. GetSamplesDbCommand relies on that ascending order when it subtracts the
        /// next channel.
        /// </summary>
        public static IList<Channel> GetDistinctChannels(bool? getApcChannelsInsteadOfLpcChannels = null)
        {
            using (var dbContext = new ConfigDbContext())
            {
                return dbContext.SampleValues
                    .Where(sampleValue => sampleValue.IsValid &&
                                          sampleValue.ParticleSize != null &&
                                          (getApcChannelsInsteadOfLpcChannels == null || (getApcChannelsInsteadOfLpcChannels == true ? !sampleValue.Sample.Instrument.IsLiquidParticleCounter : sampleValue.Sample.Instrument.IsLiquidParticleCounter)))
                    .Select(sampleValue => sampleValue.ParticleSize.Value)
                    .Distinct()
                    .ToList()
                    .Select(particleSize => new Channel { ParticleSize = particleSize })
                    .Concat(
                    dbContext.SampleValues
                    .Where(sampleValue => sampleValue.IsValid &&
                                          sampleValue.ParticleSize == null &&
                                          (getApcChannelsInsteadOfLpcChannels == null || (getApcChannelsInsteadOfLpcChannels == true ? !sampleValue.Sample.Instrument.IsLiquidParticleCounter : sampleValue.Sample.Instrument.IsLiquidParticleCounter)))
                    .Select(sampleValue => sampleValue.Label)
                    .Distinct()
                    .ToList()
                    .Select(label => new Channel { Label = label })
                )
                    .Where(channel => channel.Label != "CALR" && channel.Label != "FLOW")
                    .OrderBy(channel => channel.ParticleSize ?? double.MaxValue)
                    .ThenBy(channel => channel.Label)
                    .ToList();
            }

        }

        public static IList<Channel> GetDistinctChannels(IEnumerable<string> channelsToSearchFor, bool? getApcChannelsInsteadOfLpcChannels = null)
        {
            // Every request starts as a label. One that parses after removing "L" also gets a
            // size, so "0.5" matches by size and "TEMP" by label.
            var parsedChannelsToSearchFor = channelsToSearchFor.Select(channelLabel => new Channel { Label = channelLabel }).ToList();

            foreach (var currentChannelSearch in parsedChannelsToSearchFor)
            {
                if (double.TryParse(currentChannelSearch.Label?.Replace("L", string.Empty), NumberStyles.Any, CultureInfo.InvariantCulture, out var particleSizeFromStringQuery))
                    currentChannelSearch.ParticleSize = particleSizeFromStringQuery;
            }

            var countsInDatabase = GetDistinctChannels(getApcChannelsInsteadOfLpcChannels);

            // Keeps the database's order, not the request's. Requests that match no stored channel
            // are dropped.
            var filteredChannelsToSampleFrom = countsInDatabase.Where(particleSizeWithAliasesFromDatabase =>
            parsedChannelsToSearchFor.Any(
                currentChannelSearch =>
                (currentChannelSearch.ParticleSize != null && particleSizeWithAliasesFromDatabase.ParticleSize == currentChannelSearch.ParticleSize) ||
                (currentChannelSearch.Label != null && particleSizeWithAliasesFromDatabase.Label == currentChannelSearch.Label)

            ))
                .ToList();

            return filteredChannelsToSampleFrom;
        }

        public static IList<Channel> GetDistinctChannels(string channelsCsvToSearchFor, bool? getApcChannelsInsteadOfLpcChannels = null)
        {
            // The string is split on commas without trimming. Number parsing accepts surrounding
            // spaces, but a label such as " TEMP" no longer matches. A null string gives an empty
            // result.
            var channelsToSearchFor = channelsCsvToSearchFor?.Split(',');

            return GetDistinctChannels(channelsToSearchFor ?? Enumerable.Empty<string>(), getApcChannelsInsteadOfLpcChannels);
        }

        #endregion Data
    }
}
