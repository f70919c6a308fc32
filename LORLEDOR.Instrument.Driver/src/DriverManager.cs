/*
 * Picks and loads a driver for an instrument on a communication connection. Candidate types come
 * from scanning assemblies that match FilePattern for IDriver implementations, then are narrowed
 * by connection type to a fixed list of type names. FindCompatibleDriver first tries a driver
 * named in the instrument's settings. Failing that, it creates and loads each candidate and runs
 * its compatibility check through the connection's low-priority queue, blocking on a per-candidate
 * lock until the check pulses or times out. The highest result at or above the configured minimum
 * level wins, and null comes back when none qualifies.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using LORLEDOR.Cache.Instrument.Setting;
using LORLEDOR.Communication;
using LORLEDOR.Core;
using LORLEDOR.DataStructures;
using LORLEDOR.Dynamic.FileManager;

namespace LORLEDOR.Instrument.Driver
{
    public class DriverManager : IDriverManager
    {
        #region MemberVariables
        /// <summary>
        /// Glob used to locate driver assemblies; any IDriver type inside a matching file becomes a
        /// candidate.
        /// </summary>
        private const string FilePattern = "LORLEDOR.Instrument.Driver.*.dll";
        /// <summary>
        /// Minimum match a probed driver needs in order to be returned; the constructor replaces
        /// this default with the configured level.
        /// </summary>
        private CompatibilityMatch compatibilityLevel = CompatibilityMatch.Equal;
        private IConfigurationProvider configurationProvider;
        private IFileManager fileManager;
        /// <summary>
        /// Type names allowed on DCON connections, compared exactly against Type.Name; the modbus
        /// and socket lists work the same way for their connection types.
        /// </summary>
        private List<string> dconDriverNames = new List<string>
        {
            "Dcon7017Driver",
            "Dcon7045Driver",
            "Dcon7052Driver",
            "Dcon7067Driver",
            "Dcon7017mCDriver",
        };
        private List<string> modbusDriverNames = new List<string>
        {
            "ModbusDriver",
            "ManifoldDriver",
        };
        private List<string> socketDriverNames = new List<string>
        {
            "SocketDriver",
        };
        /// <summary>
        /// Filled lazily by DriverTypes; null means the assemblies have not been scanned yet.
        /// </summary>
        private IList<Tuple<Type, Assembly>> driverTypes = null;
        #endregion

        #region Constructor
        public DriverManager(IConfigurationProvider configuration)
        {
            configurationProvider = configuration;
            // The level is read only here, so this instance keeps whatever value configuration
            // held at construction.
            compatibilityLevel = configurationProvider.GetRuntimeCompatibilityLevel();
            fileManager = new FileManager();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Scans on first read and reuses the list afterwards; GetDrivers calls GetDriverTypes
        /// directly and so scans again on each call.
        /// </summary>
        public IList<Tuple<Type, Assembly>> DriverTypes
        {
            get
            {
                if (driverTypes == null)
                {
                    driverTypes = GetDriverTypes();
                }
                return driverTypes;
            }
            protected set
            {
                driverTypes = value;
            }
        }
        #endregion

        #region Public Methods
        public IDriver FindCompatibleDriver(ICommunicationConnection connection, IInstrument instrument, int instrumentAddress)
        {
            // Variables
            // Create matching Objects
            List<KeyValuePair<CompatibilityMatch, IDriver>> matchingObjects = new List<KeyValuePair<CompatibilityMatch, IDriver>>();
            // A setting named "DataCollector Driver" pins a driver by its type name; a null
            // instrument skips straight to probing.
            var preAssignedDriver = instrument?.InstrumentSetting.Settings.FirstOrDefault(st => st.Name.Value == "DataCollector Driver");
            if (preAssignedDriver != null)
            {
                var driverType = GetDrivers(connection.ConnectionStructure.ConnectionType).FirstOrDefault(dr =>
                    dr.Item1.Name.Equals(preAssignedDriver.Value.Value));
                if (driverType != null)
                {
                    try
                    {
                        // If creating or loading the pinned driver throws, the exception is
                        // dropped and the normal probe below runs instead.
                        IDriver driver = Activator.CreateInstance(driverType.Item1) as IDriver;
                        driver.LoadDriver(connection, instrumentAddress);
                        return driver;
                    }
                    catch (Exception) { }
                }
            }
            // Candidates are probed one after another, so each one can hold up the search for up
            // to its timeout.
            foreach (Tuple<Type, Assembly> driverType in GetDrivers(connection.ConnectionStructure.ConnectionType))
            {
                try
                {
                    // Create instance of object
                    IDriver driverObject = Activator.CreateInstance(driverType.Item1) as IDriver;
                    driverObject.LoadDriver(connection, instrumentAddress);
                    // The lock is taken before enqueueing so the pulse from the queued check
                    // cannot arrive before Monitor.Wait starts listening; Wait releases the lock
                    // while blocked. Each candidate has its own lock, so a check that ends after
                    // its wait timed out cannot wake the next candidate's wait.
                    object compatibleLock = new object();
                    lock (compatibleLock)
                    {
                        // Allows more time when more instruments share the queue: with 3
                        // instruments, (3 + 2) * 2000 = 10000 ms.
                        int timeOut = (connection.Instruments.Count + 2) * 2000;
                        // Set by the queued check and read only when its pulse ends the wait, so a
                        // late check never touches matchingObjects.
                        CompatibilityMatch driverCompatability = CompatibilityMatch.None;
                        // The same timeout goes to the queue item; if Monitor.Wait returns false
                        // because time ran out, the candidate is dropped even when its check
                        // finishes later.
                        QueueItem finder = new QueueItem(() =>
                        {
                            try
                            {
                                // A throw leaves the result at None so the candidate is skipped,
                                // while the finally block still pulses to end the wait early.
                                driverCompatability = driverObject.GetDriverCompatibility(
                                    typeof(ModbusCommunicationException));
                            }
                            catch (Exception) { }
                            finally
                            {
                                lock (compatibleLock)
                                {
                                    Monitor.PulseAll(compatibleLock);
                                }
                            }
                        }, timeOut);
                        // Queue the compatibility check in the communication queue
                        connection.LowPriorityEnQueue(finder);
                        // Wait for the queued call to do it's job
                        if (Monitor.Wait(compatibleLock, timeOut) && driverCompatability != CompatibilityMatch.None)
                            matchingObjects.Add(new KeyValuePair<CompatibilityMatch, IDriver>(driverCompatability, driverObject));
                    }
                }
                catch (Exception) { }
            }
            // Determine best match
            var compatibleObject = matchingObjects.Where(mo => mo.Key >= compatibilityLevel).OrderByDescending(mo => (int)mo.Key).FirstOrDefault();
            // When no match reaches the minimum level, FirstOrDefault yields a default pair whose
            // Value is null; among equal levels, the first one probed wins because
            // OrderByDescending keeps the original order.
            return compatibleObject.Value;
        }
        #endregion

        #region Private Methods
        private IList<Tuple<Type, Assembly>> GetDriverTypes()
        {
            try
            {
                // Any failure while scanning yields an empty list, so the search finds no driver
                // instead of throwing.
                return fileManager.GetAssemblyTypes<IDriver>(FilePattern).ToList();
            }
            catch (Exception) { }
            return new List<Tuple<Type, Assembly>>();
        }

        private IList<Tuple<Type, Assembly>> GetDrivers(ConnectionTypes connectionType)
        {
            List<string> driverNames = GetDriverNames(connectionType);
            // Null from GetDriverNames marks an unlisted connection type, for which every scanned
            // driver is a candidate.
            if (driverNames != null)
            {
                return GetDriverTypes().Where(dt => driverNames.Contains(dt.Item1.Name)).ToList();
            }
            return GetDriverTypes();
        }

        private List<string> GetDriverNames(ConnectionTypes connectionType)
        {
            switch (connectionType)
            {
                case ConnectionTypes.SerialDcon:
                case ConnectionTypes.TcpDcon:
                    return dconDriverNames;
                case ConnectionTypes.SerialModbusAscii:
                case ConnectionTypes.SerialModbusRtu:
                case ConnectionTypes.TcpModbus:
                    return modbusDriverNames;
                case ConnectionTypes.TcpSocket:
                case ConnectionTypes.UdpSocket:
                    return socketDriverNames;
                default:
                    return null;
            }
        }
        #endregion
    }
}
