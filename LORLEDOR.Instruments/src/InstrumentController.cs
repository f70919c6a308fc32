/*
 * Keeps the in-memory set of communication connections and instrument points in step with the
 * setting cache, and forwards their samples and messages to subscribers. At construction,
 * Initialize reads the data collector, connections and instruments from the setting cache and
 * builds a point for each one. Later changes go through the Add, Update and Remove methods, which
 * write the cache first and then rebuild or patch the Connections and Instruments lists. The
 * static WriteLock serialises those changes, and listLock guards list edits made from parallel
 * initialisation and background repair tasks. InitializeInstruments or UpdateConnection then
 * search each instrument's driver again and swap in a new point when the result differs from the
 * stored one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using LORLEDOR.Cache.Instrument.Data;
using LORLEDOR.Cache.Instrument.Setting;
using LORLEDOR.Communication;
using LORLEDOR.Core;
using LORLEDOR.DataStructures;
using LORLEDOR.Instrument.Class;
using LORLEDOR.Instrument.Driver;

namespace LORLEDOR.Instruments
{
    public class InstrumentController : IInstrumentController, IDisposable
    {
        public event NewMessage MessageReceived;
        public event NewSample SampleReceived;
        public event Action<IInstrumentPoint> InstrumentPointReplaced;
        /// <summary>
        /// Used only when the configuration has no node name key; Initialize then stores it as the
        /// new data collector's name if the cache has no data collector.
        /// </summary>
        private static readonly string DefaultNodeName = "Node 001";
        /// <summary>
        /// Held for the whole of Dispose, so two Dispose calls on one controller run one after the
        /// other.
        /// </summary>
        private readonly object disposeLock = new object();
        /// <summary>
        /// Taken around edits to Instruments and Connections made from parallel or background work,
        /// such as ReplaceInstrument and the repair task in OnNewMessage; some edits, such as
        /// Connections changes in UpdateConnection, run under WriteLock alone.
        /// </summary>
        private readonly object listLock = new object();
        private IPointManager pointManager;
        private readonly IConfigurationProvider configurationProvider;
        private readonly IDriverManager driverManager;
        private readonly IConnectionManager connectionManager;
        private readonly ILogger logger;
        private IDataCacheFactory dataFactory;
        private string nodeName;
        private ISettingCacheFactory settingFactory;
        /// <summary>
        /// Holds the structures of instruments that have a repair task running in OnNewMessage, so
        /// a second error message for the same Id starts no second task; access is locked on the
        /// list itself.
        /// </summary>
        private IList<IInstrumentStructure> faultedInstruments = new List<IInstrumentStructure>();
        /// <summary>
        /// Static, so every controller instance in the process shares it for cache-writing
        /// operations. Monitor locks are re-entrant, so RemoveConnection can call RemoveInstrument
        /// while it holds this lock.
        /// </summary>
        private static readonly object WriteLock = new object();


        public string NodeName
        {
            get
            {
                return this.nodeName;
            }
        }

        public IList<IConnectionPoint> Connections { get; set; }

        public IList<IInstrumentPoint> Instruments { get; set; }

        public InstrumentController(IConfigurationProvider configuration, ILogger logger, ISettingCacheFactory settingFactory, IDataCacheFactory dataFactory)
        {
            // The configured node name is only a seed: Initialize replaces it with the name of the
            // data collector already stored in the cache.
            this.nodeName = configuration.ContainsKey("LORLEDOR.Service.MetaData.NodeName") ? configuration["LORLEDOR.Service.MetaData.NodeName"] : InstrumentController.DefaultNodeName;
            this.configurationProvider = configuration;
            this.settingFactory = settingFactory;
            this.dataFactory = dataFactory;
            // The managers, the lists and the logger must all be set before Initialize runs,
            // because GetInstrumentPoint passes the logger and configuration into every point it
            // loads.
            this.driverManager = new DriverManager(this.configurationProvider);
            this.connectionManager = new ConnectionManager(this.configurationProvider);
            this.Connections = new List<IConnectionPoint>();
            this.Instruments = new List<IInstrumentPoint>();
            this.pointManager = new PointManager(this.configurationProvider);
            this.logger = logger;
            this.Initialize();
        }

        /// <summary>
        /// Adds a connection configured based on the Type.
        /// </summary>
        /// <param name="name">the name of the connection</param>
        /// <param name="type">the type of connection eg. LAN, Com, Modbus, GPIB</param>
        /// <param name="settings">the list of settings to be assigned to the connection</param>
        /// <returns>the newly added connection</returns>
        public IConnectionPoint AddConnection(string name, ConnectionTypes type, IEnumerable<KeyValuePair<string, string>> settings)
        {
            lock (InstrumentController.WriteLock)
            {
                // Materialised once because the sequence is searched three times and later passed
                // to the cache and to GetConnection, which appends Name and Id entries to it.
                var settingsList = settings.ToList();
                var portSetting = settingsList.FirstOrDefault(s => s.Key == "Port");
                var ipAddressSetting = settingsList.FirstOrDefault(s => s.Key == "IPAddress");
                var comPortSetting = settingsList.FirstOrDefault(s => s.Key == "Com Port");
                IConnectionPoint connection;
                // A missing key yields the default pair (null key, null value), so this test means
                // "a Com Port setting was supplied". Without one, the connection is treated as an
                // IP address and port connection.
                if (!comPortSetting.Equals(default(KeyValuePair<string, string>)))
                {
                    // only check these types as com port connections are not relivant to InstrumentOK
                    if (!type.Equals(ConnectionTypes.SerialUnidirectional) && !type.Equals(ConnectionTypes.ModbusSerial) && !type.Equals(ConnectionTypes.Directory))
                        throw new ArgumentException(string.Format("Error: {0} is an invalid connection type to have a com port setting.", type));
                    // Reuse on the serial path matches only existing ModbusSerial connections that
                    // have the same Com Port value, whatever type was requested.
                    connection = Connections.FirstOrDefault(c => c.CacheConnection.ConnectionType.Name == ConnectionTypes.ModbusSerial.ToString() && c.CacheConnection.ConnectionSetting.Settings.Any(cs => cs.Name.Value == "Com Port" && cs.Value.Value == comPortSetting.Value));
                }
                else
                {
                    // Every supplied setting list without a Com Port lands here, so a serial type
                    // given without a Com Port is rejected with the IP address message.
                    if (!type.Equals(ConnectionTypes.ModbusTCP) && !type.Equals(ConnectionTypes.GPIBTCPBidirectional) && !type.Equals(ConnectionTypes.GPIBTCPUnidirectional) && !type.Equals(ConnectionTypes.HostOK))
                        throw new ArgumentException(string.Format("Error: {0} is an invalid connection type to have an IP Address and Port setting.", type));
                    // Reuse on this path needs an existing ModbusTCP connection whose stored
                    // IPAddress and Port both equal the supplied values; when a key is absent its
                    // value is null and compares as null.
                    connection = Connections.FirstOrDefault(c => c.CacheConnection.ConnectionType.Name == ConnectionTypes.ModbusTCP.ToString() && c.CacheConnection.ConnectionSetting.Settings.Any(cs => cs.Name.Value == "IPAddress" && cs.Value.Value == ipAddressSetting.Value) && c.CacheConnection.ConnectionSetting.Settings.Any(cs => cs.Name.Value == "Port" && cs.Value.Value == portSetting.Value));
                }
                // An existing match is returned as it is; the new name and settings are not
                // applied to it.
                if (connection != null)
                    return connection;

                using (var settingCache = this.settingFactory.CreateSettingCache())
                {
                    // The connection type row is created on first use of a type name, so later
                    // connections of that type share it.
                    var cacheConnectionType = settingCache.SelectConnectionTypes(type.ToString()).FirstOrDefault() ?? settingCache.CreateConnectionType(type.ToString());
                    var cacheDataCollector = settingCache.SelectDataCollector();
                    var cacheConnection = settingCache.CreateConnection(name, cacheConnectionType, cacheDataCollector, settingsList);
                    // GetConnection builds the live communication object from the type and the
                    // settings, and adds Name and the cache-assigned Id to the settings first.
                    connection = new ConnectionPoint(cacheConnection, this.settingFactory) {
                        Connection = this.GetConnection(name, cacheConnection.Id, type, settingsList)
                    };
                    // The point joins Connections before Commit, inside the same lock, so no other
                    // writer sees the list in between.
                    this.Connections.Add(connection);
                    settingCache.Commit();
                    // The structure's Settings are rebuilt from the stored cache settings, so
                    // callers see the persisted values rather than the list that GetConnection
                    // extended.
                    connection.Connection.ConnectionStructure.Settings = new List<KeyValuePair<string, string>>();
                    foreach (var setting in connection.CacheConnection.ConnectionSetting.Settings)
                        connection.Connection.ConnectionStructure.Settings.Add(new KeyValuePair<string, string>(setting.Name.Value, setting.Value.Value));
                    return connection;
                }
            }
        }

        /// <summary>
        /// Adds an instrument to the list of available instruments supported.
        /// </summary>
        /// <param name="location">the location, based on the connection type it can be: Modbus slave address, GPIB serial number, directory path of the io file, LAN/Serial unidirection N/A.</param>
        /// <param name="connection"></param>
        /// <param name="settings"></param>
        /// <returns>the newly added instrument</returns>
        public IInstrumentPoint AddInstrument(string location, IConnectionPoint connection, IEnumerable<KeyValuePair<string, string>> settings)
        {
            lock (InstrumentController.WriteLock)
            {
                // The connection is read back from the cache by Id so that a connection point
                // built outside this controller can still be registered here.
                IConnection cacheConnection;
                // find the the new connectioncache in the database
                using (var settingCache = this.settingFactory.CreateSettingCache())
                    cacheConnection = settingCache.SelectConnections(connection.CacheConnection.Id).FirstOrDefault();
                // When the caller's point is not in Connections but its row exists, a new point
                // wraps the cached row with the caller's live Connection. That new point is added
                // and used from here on.
                if (!this.Connections.Any(c => c.CacheConnection.Id == connection.CacheConnection.Id) && cacheConnection != null)
                {
                    var connectionPoint = new ConnectionPoint(cacheConnection, this.settingFactory) {
                        Connection = connection.Connection
                    };
                    connection = connectionPoint;
                    this.Connections.Add(connectionPoint);
                }
                // check if the instrument already exists
                if (int.TryParse(location, out int locationNumber) && connection.GetInstruments(location: locationNumber).FirstOrDefault() != null)
                    throw new InvalidOperationException(string.Format("Error: Could not add the Instrument, an Instrument with location: {0} already exists.", location));

                // The connection creates and stores the instrument row; a null result ends the
                // call with null and no point is built.
                var cacheInstrument = connection.CreateInstrument(location, settings);
                if (cacheInstrument == null)
                    return null;
                // LoadInstrument finds the point through FindConnection using the live
                // connection's Id, which is why the connection was registered in Connections
                // above.
                var instumentPoint = this.LoadInstrument(cacheInstrument, connection.Connection);
                if (instumentPoint == null)
                    return null;
                // The point is added to the connection before initialisation. If
                // InitializeInstrument rethrows InvalidLocationException, the point stays on the
                // connection and is not added to Instruments.
                connection.AddInstrument(instumentPoint);

                instumentPoint = this.InitializeInstrument(instumentPoint);
                lock (this.listLock)
                {
                    this.Instruments.Add(instumentPoint);
                }
                return instumentPoint;
            }
        }

        /// <summary>
        /// Disposes all the instruments and the database context
        /// </summary>
        public void Dispose()
        {
            // Each stage has its own try, so a failure in one stage does not skip the next. Inside
            // a stage, though, an exception stops the rest of that loop.
            lock (this.disposeLock)
            {
                try
                {
                    foreach (var instrument in this.Instruments)
                        instrument.Dispose();
                }
                catch { }
                try
                {
                    foreach (var connection in this.Connections)
                        connection.Dispose();
                }
                catch { }
                try
                {
                    this.settingFactory.Dispose();
                    this.dataFactory.Dispose();
                }
                catch { }
                // After these lines the lists and factories are null, so any later call that uses
                // them throws NullReferenceException.
                this.Connections = null;
                this.Instruments = null;
                this.settingFactory = null;
                this.dataFactory = null;
            }
        }

        /// <summary>
        /// Finds a connection by its connection id.
        /// </summary>
        /// <param name="connectionId"></param>
        /// <returns>an IConnection if it exists and null if it does not</returns>
        public IConnectionPoint FindConnection(Guid connectionId)
        {
            // Matches on the cache Id of each connection point; returns null when none matches.
            return this.Connections.FirstOrDefault(c => c.CacheConnection.Id == connectionId);
        }

        /// <summary>
        /// Finds an instrument by its instrument id.
        /// </summary>
        /// <param name="instrumentId"></param>
        /// <returns>an IInstrumentPoint if it exists, null if it does not</returns>
        public IInstrumentPoint FindInstrument(Guid instrumentId)
        {
            return this.Instruments.FirstOrDefault(i => i.Id == instrumentId);
        }

        /// <summary>
        /// Finds instruments based on the location value above 0. 
        /// </summary>
        /// <param name="location">the modbus slave address, the GPIB serial number, ignored with most other connections</param>
        /// <returns>an array of instruments that matches the specified location</returns>
        public IEnumerable<IInstrumentPoint> FindInstruments(int location)
        {
            // Returns an array copy, so later list changes do not affect the result; location 0
            // matches every instrument still at the default location.
            return this.Instruments.Where(i => i.Structure.Settings.Location == location).ToArray();
        }

        /// <summary>
        /// Gets instruments based on query parameters, null query parameters are ignored
        /// </summary>
        /// <param name="instrumentId"></param>
        /// <param name="connectionId"></param>
        /// <param name="serialNumber"></param>
        /// <param name="location"></param>
        /// <param name="modelName"></param>
        /// <param name="productName"></param>
        public IEnumerable<IInstrumentPoint> GetInstruments(Guid? instrumentId = null, Guid? connectionId = null, string serialNumber = null, int? location = null, string modelName = null, string productName = null)
        {
            // Connections are filtered by Id only when one is given. Each connection then applies
            // the other filters to its own instruments.
            return this.Connections
                .Where(c => !connectionId.HasValue || c.CacheConnection.Id == connectionId)
                .Select(c => c.GetInstruments(instrumentId, serialNumber, location, modelName, productName))
                .SelectMany(i => i)
                .Join(this.Instruments, i => i.Id, li => li.Id, (i, li) => li)
                .ToArray();
        }

        /// <summary>
        /// Initialize all instuments in parallel.  Does NOT report status.
        /// </summary>
        public void InitializeInstruments()
        {
            // ToArray takes a copy, so connections added or removed during the run do not disturb
            // the loop. InitializeConnection catches and logs its own failures, so one failing
            // connection does not stop the others.
            Parallel.ForEach(this.Connections.ToArray(), connection => { this.InitializeConnection(connection); });
        }

        /// <summary>
        /// Removes the connection and its associated instruments.
        /// </summary>
        /// <param name="connection"></param>
        /// <returns></returns>
        public bool RemoveConnection(IConnectionPoint connection)
        {
            lock (InstrumentController.WriteLock)
            {
                // The caller's point may be a different object, so the registered one is looked up
                // by cache Id and used for removal and disposal.
                var foundConnection = this.FindConnection(connection.CacheConnection.Id);

                if (foundConnection == null)
                    return false;

                // Instruments are removed first through RemoveInstrument, so each one is detached
                // from every connection, removed from Instruments and disposed before the
                // connection row is deleted.
                var connectionInstruments = foundConnection.GetInstruments();
                foreach (IInstrumentPoint instrument in this.Instruments.Where(i => connectionInstruments.Any(cpi => cpi.Id == i.Id)).ToArray())
                    this.RemoveInstrument(instrument);
                using (var settingCache = this.settingFactory.CreateSettingCache())
                {
                    // The delete uses the caller's CacheConnection object, while the list removal
                    // and disposal below use the registered point.
                    settingCache.DeleteConnection(connection.CacheConnection);
                    settingCache.Commit();
                }
                lock (this.listLock)
                {
                    this.Connections.Remove(foundConnection);
                    foundConnection.Dispose();
                }
            }
            return true;
        }

        /// <summary>
        /// Removes the instrument and disposes it
        /// </summary>
        /// <param name="instrument"></param>
        /// <returns></returns>
        public bool RemoveInstrument(IInstrumentPoint instrument)
        {
            lock (InstrumentController.WriteLock)
            {
                // Lookup is by Id, so any point object with the right Id removes the registered
                // one.
                IInstrumentPoint foundInstrument = this.Instruments.FirstOrDefault(i => i.Id == instrument.Id);
                if (foundInstrument != null)
                {
                    // DeleteInstrument is called on every connection, not only the owner, so each
                    // connection gets the chance to drop the instrument.
                    foreach (IConnectionPoint connection in this.Connections)
                        connection.DeleteInstrument(foundInstrument);
                    lock (this.listLock)
                    {
                        this.Instruments.Remove(foundInstrument);
                        foundInstrument.Dispose();
                    }
                }
            }
            // Returns true whether or not an instrument with that Id was found.
            return true;
        }

        /// <summary>
        /// An unknown Id gives a null from FirstOrDefault; the NullReferenceException from calling
        /// Start on it is caught and reported as false, as is any exception from Start itself.
        /// </summary>
        public bool StartInstrument(Guid instrumentId)
        {
            try
            {
                return this.Instruments.FirstOrDefault(i => i.Id == instrumentId).Start();
            }
            catch (Exception)
            {

                return false;
            }
        }
        /// <summary>
        /// Same pattern as StartInstrument: an unknown Id or a throwing Stop returns false.
        /// </summary>
        public bool StopInstrument(Guid instrumentId)
        {
            try
            {

                return this.Instruments.FirstOrDefault(i => i.Id == instrumentId).Stop();
            }
            catch (Exception)
            {

                return false;
            }
        }

        /// <summary>
        /// Updates the connection's properties, settings that are null will not be updated. For testing a new valid connection with a null Port: name, id and type are required, for a new valid com connection: name, type and ComPort are required.
        /// </summary>
        public IConnectionPoint UpdateConnection(IConnectionPoint connection, IEnumerable<KeyValuePair<string, string>> settings)
        {
            lock (InstrumentController.WriteLock)
            {
                // The caller's point is matched by cache Id, and everything below works on the
                // registered point.
                var cacheConnection = this.Connections.FirstOrDefault(c => c.CacheConnection.Id == connection.CacheConnection.Id);
                if (cacheConnection == null)
                    return null;

                // Starts from the stored settings as name/value pairs; recognised request keys
                // then replace or add entries, and all other stored keys are kept unchanged.
                var originalSettings = cacheConnection.CacheConnection.ConnectionSetting.Settings.Select(s => new KeyValuePair<string, string>(s.Name.Value, s.Value.Value)).ToList();
                foreach (KeyValuePair<string, string> setting in settings)
                {
                    var origSetting = originalSettings.FirstOrDefault(cs => cs.Key == setting.Key);
                    // Inside this switch, continue moves on to the next request setting, just as
                    // break does here; unknown keys fall to default and are ignored.
                    switch (setting.Key)
                    {
                        case "Name":
                            // An empty name leaves the stored name as it is; a non-empty one is
                            // set on the cache object and passed to the update below.
                            if (!string.IsNullOrEmpty(setting.Value))

                                cacheConnection.CacheConnection.Name = setting.Value;
                            break;

                        case "Port":
                        {
                            // Only integer text replaces the port. For example, "502" replaces the
                            // stored Port, while "" or "50a" keeps the old value.
                            if (string.IsNullOrEmpty(setting.Value) || !int.TryParse(setting.Value, out _))
                                continue;
                            if (!origSetting.Equals(default(KeyValuePair<string, string>)))
                                originalSettings.Remove(origSetting);
                            originalSettings.Add(setting);
                            break;
                        }
                        case "IPAddress":
                        case "Com Port":
                        {
                            // An empty IPAddress or Com Port keeps the stored value; any non-empty
                            // text replaces it without further checks.
                            if (string.IsNullOrEmpty(setting.Value))
                                continue;
                            if (!origSetting.Equals(default(KeyValuePair<string, string>)))
                                originalSettings.Remove(origSetting);
                            originalSettings.Add(setting);
                            break;
                        }
                        case "Host OK Broadcast Enabled":
                        case "Host OK Frequency":
                        {
                            if (!string.IsNullOrEmpty(setting.Value))
                            {
                                if (!origSetting.Equals(default(KeyValuePair<string, string>)))
                                    originalSettings.Remove(origSetting);
                                originalSettings.Add(setting);
                            }
                            break;
                        }
                        default:
                        {
                            continue;
                        }
                    }
                }
                IConnection newCacheConnection;
                using (var cache = this.settingFactory.CreateSettingCache())
                {
                    // edit in database
                    newCacheConnection = cache.UpdateConnection(cacheConnection.CacheConnection.Id, cacheConnection.CacheConnection.Name, originalSettings);
                    cache.Commit();
                }
                // remove points
                cacheConnection.GetInstruments().ToList().ForEach(i =>
                {
                    lock (this.listLock)
                    {
                        this.Instruments.Remove(i);
                        i.Dispose();
                    }
                });

                this.Connections.Remove(cacheConnection);

                // A failure while disposing the old point is logged as a warning, so the update
                // still goes on and builds the replacement.
                try
                {
                    cacheConnection.Dispose();
                }
                catch (Exception e)
                {
                    this.logger.Log($"Warning: An exception occured while trying to dispose the old connection during the UpdateConnection operation.\r\n{e}", LogType.WARNING);
                }

                var connectionSettings = newCacheConnection.ConnectionSetting.Settings.Select(s => new KeyValuePair<string, string>(s.Name.Value, s.Value.Value)).ToList();

                // The Host OK values are copied from the request, not from the stored row, and are
                // added to the settings given to the new live connection. A missing key gives a
                // null value and is skipped.
                var broadcastEnabled = settings.FirstOrDefault(set => set.Key.Equals("Host OK Broadcast Enabled")).Value;
                if (broadcastEnabled != null)
                    connectionSettings.Add(new KeyValuePair<string, string>("Host OK Broadcast Enabled", broadcastEnabled));

                var broadcastFrequency = settings.FirstOrDefault(set => set.Key.Equals("Host OK Frequency")).Value;
                if (broadcastFrequency != null)
                    connectionSettings.Add(new KeyValuePair<string, string>("Host OK Frequency", broadcastFrequency));

                //create new point representation
                var newConnectionPoint = new ConnectionPoint(newCacheConnection, this.settingFactory);
                // The enum value is parsed from the stored type name; a name with no matching
                // ConnectionTypes member makes Enum.Parse throw.
                newConnectionPoint.Connection = this.GetConnection(newCacheConnection.Name, newCacheConnection.Id, (ConnectionTypes)Enum.Parse(typeof(ConnectionTypes), newCacheConnection.ConnectionType.Name), connectionSettings);
                //create new instuments
                foreach (IInstrument instrument in newConnectionPoint.GetCacheInstruments())
                {
                    // The two-argument overload is used here, with no driver; InitializeConnection
                    // below then searches for drivers and replaces these points where the result
                    // differs.
                    IInstrumentPoint newInstrumentPoint = this.GetInstrumentPoint(instrument, null);
                    // Instruments whose point cannot be built are left out of Instruments and the
                    // connection, but their rows stay in the cache.
                    if (newInstrumentPoint == null)
                        continue;

                    lock (this.listLock)
                    {
                        this.Instruments.Add(newInstrumentPoint);
                    }
                    newConnectionPoint.AddInstrument(newInstrumentPoint);
                    newInstrumentPoint.OnNewSample += this.OnNewSampleData;
                    newInstrumentPoint.OnNewMessage += this.OnNewMessage;
                }

                this.Connections.Add(newConnectionPoint);

                // Runs synchronously under WriteLock, so UpdateConnection returns only after every
                // instrument on the new connection has been loaded and initialised.
                this.InitializeConnection(newConnectionPoint);

                // As in AddConnection, the structure's Settings are rebuilt from the stored cache
                // settings after initialisation.
                newConnectionPoint.Connection.ConnectionStructure.Settings = new List<KeyValuePair<string, string>>();
                foreach (var setting in newConnectionPoint.CacheConnection.ConnectionSetting.Settings)
                    newConnectionPoint.Connection.ConnectionStructure.Settings.Add(new KeyValuePair<string, string>(setting.Name.Value, setting.Value.Value));
                return newConnectionPoint;
            }
        }

        /// <summary>
        /// Changes the data collector's name and returns it
        /// </summary>
        /// <param name="name">the new data collector name</param>
        public string UpdateDataCollectorName(string name)
        {
            lock (InstrumentController.WriteLock)
            {
                using (var cn = this.settingFactory.CreateSettingCache())
                {
                    // CreateDataCollector is given the new name, and NodeName takes the name the
                    // cache returns after the commit.
                    var dc = cn.CreateDataCollector(name);
                    cn.Commit();
                    this.nodeName = dc.Name;
                    return dc.Name;
                }
            }
        }

        /// <summary>
        /// Gets a new point from a point manager using the ID and driver from the cache instrument provided
        /// </summary>
        /// <param name="instrument"></param>
        /// <param name="driver"></param>
        /// <returns></returns>
        private IInstrumentPoint GetInstrumentPoint(IInstrument instrument, IDriver driver)
        {
            try
            {
                // This overload always asks the point manager for a serial unidirectional
                // compatible class with an empty class name, whatever the instrument's real
                // connection is.
                var point = this.pointManager.FindCompatibleClassPoint(driver, ConnectionTypes.SerialUnidirectional, "");
                // Load gets no connection Id here, unlike the three-argument overload.
                point.Load(instrument.Id, driver, this.settingFactory, this.dataFactory, this.logger, this.configurationProvider);

                // A missing config key gives a default pair with a null value, so TryParse fails
                // and the point's clock update time is left unset; "00:05:00" sets five minutes.
                if (TimeSpan.TryParse(this.configurationProvider.FirstOrDefault(c => c.Key == "Instrument.Clock.UpdateTime").Value, out TimeSpan syncTime))
                    point.ClockUpdateTime = syncTime;

                return point;
            }
            catch (Exception)
            {
                // Any failure, including no compatible class or a failed Load, gives null, and
                // callers skip the instrument.
                return null;
            }
        }

        /// <summary>
        /// Gets a new point from a point manager using the ID and driver from the cache instrument provided
        /// </summary>
        /// <param name="instrument"></param>
        /// <param name="driver"></param>
        /// <returns></returns>
        private IInstrumentPoint GetInstrumentPoint(IInstrument instrument, Guid connectionId, IDriver driver)
        {
            try
            {
                string dataCollectorPointClass = string.Empty;

                // An instrument setting named "DataCollector InstrumentPoint" names the point
                // class to prefer. Without it, an empty string is passed and the point manager
                // picks by driver and connection type.
                var dataPointClassKeyValue = instrument.InstrumentSetting.Settings.FirstOrDefault(st => st.Name.Value.Equals("DataCollector InstrumentPoint"));
                if (dataPointClassKeyValue != null)
                    dataCollectorPointClass = dataPointClassKeyValue.Value.Value;

                // The connection must already be in Connections; otherwise connection is null and
                // the next line throws, which the general catch turns into a null result.
                var connection = this.FindConnection(connectionId);

                var point = this.pointManager.FindCompatibleClassPoint(driver, connection.Connection.ConnectionStructure.ConnectionType, dataCollectorPointClass);
                point.Load(instrument.Id, connectionId, driver, this.settingFactory, this.dataFactory, this.logger, this.configurationProvider);

                if (TimeSpan.TryParse(this.configurationProvider.FirstOrDefault(c => c.Key == "Instrument.Clock.UpdateTime").Value, out TimeSpan syncTime))
                    point.ClockUpdateTime = syncTime;

                return point;
            }
            catch (TimeoutException)
            {
                var instrPoint = new GenericPoint();
                instrPoint.Load(instrument.Id, connectionId, driver, this.settingFactory, this.dataFactory, this.logger, this.configurationProvider);
                return instrPoint;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Loads an instrument, initializes its driver, event handlers and returns it.  Falls back to a generic instrument upon failure to initialize the driver.
        /// </summary>
        /// <param name="instrument"></param>
        /// <param name="connection"></param>
        /// <returns></returns>
        private IInstrumentPoint LoadInstrument(IInstrument instrument, ICommunicationConnection connection)
        {
            // driver is not required when loading a instrument point
            IInstrumentPoint instPoint = null;
            IDriver driver = null;
            try
            {
                // A failed driver search is ignored and leaves driver null; GetInstrumentPoint
                // accepts a null driver.
                driver = this.driverManager.FindCompatibleDriver(connection, instrument, this.GetSlaveAddress(instrument));
            }
            catch (Exception)
            {
            }
            try
            {
                // If GetInstrumentPoint returns null, the event subscription throws; that
                // exception is swallowed and null is returned.
                instPoint = this.GetInstrumentPoint(instrument, connection.ConnectionStructure.Id, driver);
                instPoint.OnNewSample += this.OnNewSampleData;
                instPoint.OnNewMessage += this.OnNewMessage;
            }
            catch (Exception)
            {
            }
            // if the instrument point is valid and its driver is added as generic because this io module cannot support that instrument driver
            if (instPoint != null && instPoint.Driver == null)
            {
                // if the location is not the default 0 and there is an exsiting instrument at a different location with a driver change the location to 0
                if (!instPoint.Structure.Settings.Location.Equals(0) && connection.Instruments.Any(x => x.Structure.Settings.Location == instPoint.Structure.Settings.Location && x.Driver != null))
                    instPoint.ChangeSettings(new[] { new KeyValuePair<string, string>("Location Number", 0.ToString()) });
            }
            return instPoint;
        }

        /// <summary>
        /// Initializes an instrument from the point
        /// </summary>
        /// <param name="instrument"></param>
        /// <returns>same instrument regardless of success</returns>
        private IInstrumentPoint InitializeInstrument(IInstrumentPoint instrument)
        {
            // A point that throws during Initialize or SaveSettings is still returned and used.
            // Only InvalidLocationException reaches the caller, and a throw from Initialize skips
            // SaveSettings.
            try
            {
                instrument.Initialize();
                instrument.SaveSettings();
            }
            catch (InvalidLocationException)
            {
                throw;
            }
            catch (Exception)
            {
            }
            return instrument;
        }

        /// <summary>
        /// Gets the modbus slave address from the specified instrument and returns it.
        /// </summary>
        /// <param name="instrument"></param>
        private int GetSlaveAddress(IInstrument instrument)
        {
            // A missing or non-numeric Slave Address gives 0, because TryParse sets the out value
            // to 0 when it fails.
            var modbusSlaveSetting = instrument.InstrumentSetting.Settings.FirstOrDefault(s => s.Name.Value == "Slave Address");
            int slaveAddress = 0;
            if (modbusSlaveSetting != null)
            {
                int.TryParse(modbusSlaveSetting.Value.Value, out slaveAddress);
            }
            return slaveAddress;
        }

        /// <summary>
        /// Gets a connection type instance based on the connection type
        /// </summary>
        /// <param name="name"></param>
        /// <param name="id"></param>
        /// <param name="settings"></param>
        private ICommunicationConnection GetConnection(string name, Guid id, ConnectionTypes type, IList<KeyValuePair<string, string>> settings)
        {
            // The given list is changed in place: Name and Id are appended, so the caller's list
            // also holds these two entries afterwards.
            settings.Add(new KeyValuePair<string, string>("Name", name));
            settings.Add(new KeyValuePair<string, string>("Id", id.ToString()));

            return this.connectionManager.FindCompatibleConnection(type, settings);
        }

        /// <summary>
        /// Initializes the Instruments hardware settings.
        /// </summary>
        private void Initialize()
        {
            lock (InstrumentController.WriteLock)
            {
                using (var settingCache = this.settingFactory.CreateSettingCache())
                {
                    var dataCollector = settingCache.SelectDataCollector();
                    // A fresh cache has no data collector; one is created with the configured or
                    // default node name. The commit is followed by a new transaction so that later
                    // reads through the same cache go on in one.
                    if (dataCollector == null)
                    {
                        dataCollector = settingCache.CreateDataCollector(this.NodeName);
                        settingCache.Commit();
                        settingCache.BeginTransaction();
                    }
                    // From here on, the node name is the stored one, so the configuration key only
                    // matters when the data collector is first created.
                    this.nodeName = dataCollector.Name;
                    var cacheConnections = settingCache.SelectConnections();

                    foreach (var cacheConnection in cacheConnections)
                    {
                        var connection = new ConnectionPoint(cacheConnection, this.settingFactory);

                        // A stored type name with no matching ConnectionTypes member makes
                        // Enum.Parse throw, and the exception leaves the constructor.
                        connection.Connection = this.GetConnection(cacheConnection.Name, cacheConnection.Id, (ConnectionTypes)Enum.Parse(typeof(ConnectionTypes), cacheConnection.ConnectionType.Name), cacheConnection.ConnectionSetting.Settings.Select(s => new KeyValuePair<string, string>(s.Name.Value, s.Value.Value)).ToList());

                        // The connection is added before its instruments are loaded, because the
                        // three-argument GetInstrumentPoint finds it through FindConnection.
                        this.Connections.Add(connection);
                        foreach (var instrument in connection.GetCacheInstruments())
                        {
                            // Points are loaded with no driver; driver search happens later in
                            // InitializeConnection through LoadInstrument.
                            var instrumentPoint = this.GetInstrumentPoint(instrument, cacheConnection.Id, null);
                            if (instrumentPoint == null)
                                continue;

                            this.Instruments.Add(instrumentPoint);
                            connection.AddInstrument(instrumentPoint);
                            instrumentPoint.OnNewSample += this.OnNewSampleData;
                            instrumentPoint.OnNewMessage += this.OnNewMessage;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Initializes a connection 
        /// </summary>
        /// <param name="connection"></param>
        private void InitializeConnection(IConnectionPoint connection)
        {
            if (connection == null)
                return;

            // Labels log lines only. For example, a null IPAddress with ComPort "COM3" and a null
            // Port gives "Unknown:COM3".
            string connectionString = $"{connection.IPAddress ?? "Unknown"}:{connection.Port ?? connection.ComPort ?? "Unknown"}";
            try
            {
                var instruments = connection.GetInstruments();
                this.logger.Log($"Initializing the connection at: {connectionString}", LogType.INFO);
                // Each instrument is reloaded with a fresh driver search and swapped in only when
                // ReplaceInstrument finds it different; the iterations run in parallel, which is
                // why ReplaceInstrument locks listLock.
                Parallel.ForEach(instruments, cInstrument =>
                {
                    var newInstrumentPoint = this.LoadInstrument(cInstrument.CachedInstrument, connection.Connection);
                    newInstrumentPoint = this.ReplaceInstrument(cInstrument, newInstrumentPoint);
                    newInstrumentPoint = this.InitializeInstrument(newInstrumentPoint);
                    this.logger.Log($"Successfully initialized instrument at modbus address: {newInstrumentPoint.Structure.Settings.SlaveAddress} location: {newInstrumentPoint.Structure.Settings.Location}", LogType.INFO);
                });
                this.logger.Log($"Finished initializing the connection at: {connectionString}", LogType.INFO);
            }
            catch (Exception e)
            {
                // Exceptions from any iteration come out of Parallel.ForEach together and are
                // logged as a single warning; instruments that already finished keep their new
                // points.
                this.logger.Log($"Error: Failed to initialize the connection at: {connectionString}\r\n{e.ToString()}", LogType.WARNING);
            }
        }

        /// <summary>
        /// Intercepts all new messages to attempt to fix the instrument
        /// </summary>
        /// <param name="message"></param>
        private void OnNewMessage(IServiceMessage message)
        {
            // With no subscriber the method does nothing, so even the repair attempt below is
            // skipped.
            if (this.MessageReceived != null)
            {
                 
                if (message.Type == MessageType.InstrumentError.ToString())
                { 
                    // The faulted list is checked and updated under one lock, so only one repair
                    // task runs per instrument Id at a time.
                    lock (faultedInstruments)
                    {
                        var inst = message.Data as IInstrumentStructure;
                        if (inst != null &&  !faultedInstruments.Any(fi => fi.Id == inst.Id))
                        {
                            faultedInstruments.Add(inst);
                            Task.Factory.StartNew(() =>
                            {
                                try
                                {
                                    var oldInstrument = this.FindInstrument(inst.Id);
                                    // Repair is tried only for a point that has no driver; a point
                                    // with a driver that reports an error is just forwarded.
                                    if (oldInstrument.Driver == null)
                                    {
                                        // The owning connection is the one that reports the
                                        // instrument's Id. If none does, or the instrument is no
                                        // longer in Instruments, the NullReferenceException that
                                        // follows is swallowed by the general catch.
                                        var connection = this.Connections.FirstOrDefault(c => c.GetInstruments(oldInstrument.Id).Any());
                                        var newInstrument = LoadInstrument(oldInstrument.CachedInstrument, connection.Connection);
                                        newInstrument = ReplaceInstrument(oldInstrument, newInstrument);
                                        // ReplaceInstrument returns the old point when nothing
                                        // differed, so this comparison is true only when a swap
                                        // happened; only then is the new point initialised and
                                        // announced.
                                        if (IsDifferentInstrument(oldInstrument, newInstrument))
                                        { 
                                            newInstrument = this.InitializeInstrument(newInstrument);
                                            if (this.InstrumentPointReplaced != null)
                                                this.InstrumentPointReplaced(newInstrument);
                                        }
                                    }
                                }
                                catch (InvalidLocationException)
                                {
                                    // Rethrown inside the task, so the task ends in a faulted
                                    // state and nothing here observes it.
                                    throw;
                                }
                                catch (Exception)
                                {
                                }
                                finally
                                {
                                    lock (faultedInstruments)
                                    {
                                        // Removes the same structure object added above, so a
                                        // later error for this instrument can start a new repair.
                                        faultedInstruments.Remove(inst);
                                    }
                                }
                            });
                        }
                    }
                }
                // The message is forwarded right away for every type, without waiting for any
                // repair task.
                this.MessageReceived(message);
            }
        }

        bool IsDifferentInstrument(IInstrumentPoint oldInstrument, IInstrumentPoint newInstrument)
        {
            // True when the point class differs, the driver classes differ, only one point has a
            // driver, or the locations differ. For example, an old driver-less point at location 3
            // and a new point of the same class with a driver at 3 count as different.
            if (oldInstrument.GetType() != newInstrument.GetType() || (oldInstrument.Driver != null && newInstrument.Driver != null && oldInstrument.Driver.GetType() != newInstrument.Driver.GetType()) || (oldInstrument.Driver == null && newInstrument.Driver != null) || (oldInstrument.Driver != null && newInstrument.Driver == null) || oldInstrument.Structure.Settings.Location != newInstrument.Structure.Settings.Location)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Forwards a new sample record to the subscribers.
        /// </summary>
        /// <param name="record"></param>
        private void OnNewSampleData(IDeviceRecord record)
        {
            // Forwards each record, unchanged, from every instrument point's OnNewSample to
            // SampleReceived subscribers.
            if (this.SampleReceived != null)
                this.SampleReceived(record);
        }
        private IInstrumentPoint ReplaceInstrument(IInstrumentPoint oldInstrument, IInstrumentPoint newInstrument)
        {
            // Uses the same test as IsDifferentInstrument. When it holds, the new point takes the
            // old one's place in both the controller list and the owning connection.
            if (oldInstrument.GetType() != newInstrument.GetType() || (oldInstrument.Driver != null && newInstrument.Driver != null && oldInstrument.Driver.GetType() != newInstrument.Driver.GetType()) || (oldInstrument.Driver == null && newInstrument.Driver != null) || (oldInstrument.Driver != null && newInstrument.Driver == null) || oldInstrument.Structure.Settings.Location != newInstrument.Structure.Settings.Location)
            {
                // The connection is found before taking listLock; if no connection reports the old
                // Id, the next call throws.
                var connection = this.Connections.FirstOrDefault(c => c.GetInstruments(oldInstrument.Id).Any());
                // Removal, disposal and insertion happen under one lock, so other threads using
                // listLock never see the instrument missing from Instruments.
                lock (listLock)
                {
                    connection.RemoveInstrument(oldInstrument);
                    this.Instruments.Remove(oldInstrument);
                    oldInstrument.Dispose();

                    this.Instruments.Add(newInstrument);
                    connection.AddInstrument(newInstrument);
                }
                return newInstrument;
            }
            // When nothing differs, the newly loaded point is disposed and the existing one is
            // kept, so callers always continue with the point that is registered.
            newInstrument.Dispose();
            return oldInstrument;
        }
    }
}
