namespace LORLEDOR.Instrument.Class
{
    using LORLEDOR.Core;
    using LORLEDOR.Dynamic.FileManager;
    using LORLEDOR.Instrument.Driver;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;

    /// <summary>
    /// This class handles loading devices and caching devices for quick loading.
    /// </summary>
    public class PointManager : IPointManager
    {
        /// <summary>
        /// A list of IInstrument class types cache for performance.
        /// </summary>
        private IList<Tuple<Type, Assembly>> classTypes;

        /// <summary>
        /// This object contains the application's coniguration properties.
        /// </summary>
        private IConfigurationProvider configurationProvider;

        /// <summary>
        /// This objects handles retreiving class types from a dll.
        /// </summary>
        private IFileManager fileManager;

        /// <summary>
        /// Contains a file pattern for the IInstrument dll.
        /// </summary>
        private const string FilePattern = "LORLEDOR.Instrument.Class*.dll";

        /// <summary>
        /// This is the current preference of the related driver's compatiblity level.
        /// </summary>
        private CompatibilityMatch compatibilityLevel = CompatibilityMatch.Generic;

        /// <summary>
        /// Contains all the class names for instruments that can handle communicating via an ICP Das Card.
        /// </summary>
        private List<string> dconClassTypes = new List<string>()
        {
            "IcpDas7067Point",
            "IcpDas7052Point",
            "IcpDas7045Point",
            "IcpDas7017Point",
            "IcpDas7017mCPoint",
            "GenericPoint"
        };

        /// <summary>
        /// Contains all the class names for instruments that can handle communicating via modbus protocol.
        /// </summary>
        private List<string> modbusClassTypes = new List<string>()
        {
            "ModbusPoint",
            "ApexPoint",
            "SolairPoint",
            "CEMSPoint",
            "ManifoldPoint",
            "RACPoint",
            "GenericPoint"
        };

        /// <summary>
        /// Contains all the class names for instruments that can handle communicating via a socket.
        /// </summary>
        private List<string> socketClassTypes = new List<string>()
        {
            "GalriNorPoint",
            "GenericPoint"
        };

        /// <summary>
        /// Builds a new PointManager.
        /// </summary>
        /// <param name="configuration">The application's configuration provider.</param>
        public PointManager(IConfigurationProvider configuration)
        {
            // The provider is kept so the compatibility preference can be read from it; the
            // preference is read once here and does not follow later configuration changes.
            configurationProvider = configuration;
            compatibilityLevel = Utility.GetRuntimeCompatibilityLevel(configurationProvider);
            fileManager = new LORLEDOR.Dynamic.FileManager.FileManager();
        }

        /// <summary>
        /// Gets the icp connection instrument classes.
        /// </summary>
        public IList<Tuple<Type, Assembly>> ClassTypes
        {
            // Loads lazily on first read and caches the list. An empty list from a failed load is
            // also cached, so a later read does not try the assemblies again.
            get
            {
                //Check if class types have not been loaded
                if (classTypes == null)
                {
                    //Assign class types
                    classTypes = GetClassTypes();
                }

                return classTypes;
            }

            // Setting null makes the next read scan the assemblies again.
            protected set
            {
                //Update class types
                classTypes = value;
            }
        }

        /// <summary>
        /// Attempts to find a type that is compatible with the driver given the current<see cref="ICompatibility"/> preference.
        /// </summary>
        /// <param name="driver">The driver to find the compatible device point for.</param>
        /// <param name="connectionType"> The device driver connection type.</param>
        /// <param name="preAssginedPointName"> The preassigned point name for this driver.</param>
        /// <returns>Returns the compatible instrument class. <see langword="null"/> is returned when an instrument could not be found.</returns>
        public IInstrumentPoint FindCompatibleClassPoint(IDriver driver, ConnectionTypes connectionType, string preAssginedPointName = "")
        {
            // Check if assigned point name was provided
            if (preAssginedPointName != null && preAssginedPointName != "") 
            {
                // Order matters: the preassigned type is tried before GenericPoint, and the first
                // Exact or Preferred match wins.
                List<Tuple<Type, Assembly>> instrumentPointTypes = new List<Tuple<Type, Assembly>>();

                //Assign matching point name to point list
                var preAssignedDevicePointType = GetGroupClassTypes(connectionType).FirstOrDefault(pt => pt.Item1.Name.Equals(preAssginedPointName));

                //Add preAssigned type to group
                if(preAssignedDevicePointType != null)
                {
                    // GenericPoint is added without a null check. If it is not in the group, the
                    // null entry throws on Item1 and the catch below swallows it, so the search
                    // falls through to the full scan.
                    instrumentPointTypes.Add(preAssignedDevicePointType);
                }

                //Assign generic point (last known access for this device driver)
                var genericDevicePointType = GetGroupClassTypes(connectionType).FirstOrDefault(pt => pt.Item1.Name.Equals("GenericPoint"));

                //Add generic type to group (as a last resort)
                instrumentPointTypes.Add(genericDevicePointType);

                // Itterate through device point types
                foreach (Tuple<Type, Assembly> devicePointType in instrumentPointTypes)
                {
                    //Try to instantiate device point object
                    try
                    {
                        // Create device point object
                        IInstrumentPoint instrumentPoint = Activator.CreateInstance(devicePointType.Item1) as IInstrumentPoint;

                        // Check device point compatiblity to device driver
                        CompatibilityMatch compatibility = instrumentPoint.GetDeviceCompatibility(driver);

                        //Check if point is compatible with the driver
                        if (compatibility == CompatibilityMatch.Exact || compatibility == CompatibilityMatch.Preferred)
                        {
                            //Return the preassigned point type
                            return instrumentPoint;
                        }
                    }
                    catch (Exception)
                    {
                        // Do nothing 
                    }
                }
            }

            //List of instrumentPoints that can talk to the driver
            List<KeyValuePair<CompatibilityMatch, IInstrumentPoint>> compatibilities = new List<KeyValuePair<CompatibilityMatch, IInstrumentPoint>>();

            //Scan each instrument get the compatibility level
            foreach (Tuple<Type, Assembly> devicePointType in GetGroupClassTypes(connectionType))
            {
                // A type that cannot be built, is not an IInstrumentPoint (so the cast gives
                // null), or throws while checking compatibility is skipped and does not stop the
                // scan.
                try
                {
                    // Create device point object
                    IInstrumentPoint instrumentPoint = Activator.CreateInstance(devicePointType.Item1) as IInstrumentPoint;

                    // Check device point compatiblity to device driver
                    CompatibilityMatch compatibility = instrumentPoint.GetDeviceCompatibility(driver);

                    //Check if point is compatible
                    if (compatibility != CompatibilityMatch.None)
                    {
                        //Cache instrument points that are compatible
                        compatibilities.Add(new KeyValuePair<CompatibilityMatch, IInstrumentPoint>(compatibility, instrumentPoint));
                    }
                }
                catch (Exception)
                {
                    //This instrument is not compatible
                    continue;
                }
            }

            //Finds theh highest common compatibility or returns the most compatible instrument point
            // On a tie the instrument's own point goes before the generic point, which is the fallback.
            KeyValuePair<CompatibilityMatch, IInstrumentPoint> highestPreferredCompatibleInstrumentPoint = compatibilities.Where(mo => mo.Key >= compatibilityLevel).OrderByDescending(mo => mo.Key).ThenBy(mo => mo.Value.GetType() == typeof(GenericPoint)).FirstOrDefault();

            //Return the generic device point if one could not be found
            if (highestPreferredCompatibleInstrumentPoint.Equals(default(KeyValuePair<CompatibilityMatch, IInstrumentPoint>)))
            {
                // A default KeyValuePair means nothing met the preference. Only a Generic match is
                // taken as the fallback; if there is none, Value is null and null is returned.
                highestPreferredCompatibleInstrumentPoint = compatibilities.FirstOrDefault(mo => mo.Key == CompatibilityMatch.Generic);
            }

            // Example: preference Preferred with matches {Generic, Exact} returns the Exact point.
            // Preference Exact with matches {Generic, Preferred} returns the Generic point.
            return highestPreferredCompatibleInstrumentPoint.Value;
        }

        /// <summary>
        /// Gets a group of point class types based on the connection type.
        /// </summary>
        /// <param name="connectionType">The connection type of the point.</param>
        /// <returns>A list of Instrument class types.</returns>
        private IList<Tuple<Type, Assembly>> GetGroupClassTypes(ConnectionTypes connectionType)
        {
            //Get group of class type names
            var groupOfTypes = GetClassTypeNames(connectionType);

            //Check if no group was provided
            if (groupOfTypes == null)
            {
                //Use all types as the group
                return GetClassTypes();
            }

            //Find the class type names
            return GetClassTypes().Where(tp => groupOfTypes.Contains(tp.Item1.Name)).ToList();
        }

        /// <summary>
        /// Gets the names of class types based on the connection type.
        /// </summary>
        /// <param name="connectionType">The connection type of the point.</param>
        /// <returns>A list of class type names.</returns>
        private List<string> GetClassTypeNames(ConnectionTypes connectionType)
        {
            // Each group includes GenericPoint so the fallback lookup can find it in every known
            // connection group.
            switch (connectionType)
            {
                //DCON connection types
                case ConnectionTypes.ICPCon4000ComPort:
                case ConnectionTypes.ICPDASUSBCard:
                    {
                        return dconClassTypes;
                    }

                //MODBUS connection types
                case ConnectionTypes.LorledorModbusTcpComPort:
                case ConnectionTypes.ModbusRtuComPort:
                case ConnectionTypes.ModbusTcpIpComPort:
                    {
                        return modbusClassTypes;
                    }

                //SOCKET connection types   
                case ConnectionTypes.KalmanUdpComPort:
                case ConnectionTypes.KalmanHttpComPort:
                    {
                        return socketClassTypes;
                    }

                //Send all devices
                default:
                    {
                        // Null means no filter: GetGroupClassTypes then offers every loaded type.
                        return null;
                    }
            }
        }

        /// <summary>
        /// Loads all the IInstrumentPoint types that are located immediately next to this <see cref="IInstrumentPoint"/>.
        /// </summary>
        /// <returns>Returns a list of IDeviceClassType.</returns>
        private IList<Tuple<Type, Assembly>> GetClassTypes()
        {
            try
            {
                // GetGroupClassTypes calls this directly, not the cached ClassTypes, so the
                // assemblies are scanned on each call.
                return fileManager.GetAssemblyTypes<IInstrumentPoint>(FilePattern).ToList();
            }
            catch (Exception)
            {
                //If the file could not be loaded. An exception is thrown
                return new List<Tuple<Type, Assembly>>();
            }
        }
    }
}
