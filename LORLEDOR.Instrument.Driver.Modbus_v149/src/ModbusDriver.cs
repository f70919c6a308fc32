namespace LORLEDOR.Instrument.Driver.Modbus_v149
{
    using LORLEDOR.Communication;
    using LORLEDOR.Communication.Modbus;
    using LORLEDOR.Core;
    using LORLEDOR.DataStructures;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using System.Text.RegularExpressions;
    using System.Threading;
    using System.Xml.Linq;

    public class ModbusDriver : IDriver, IDisposable
    {
        /// <summary>
        /// Manages the modbus connection.
        /// </summary>
        protected IModbusConnection connection;

        /// <summary>
        /// Object is used to communicate commands to the instrument and repeat the communication to ensure that it is successful.
        /// </summary>
        protected Repeater repeater;

        /// <summary>
        /// Gets the <see cref="ModbusDriver"/> class specific time delay that allows time
        /// for the client (this) to complete writing a clock command to the instrument before
        /// reading data back from the instrument.
        /// </summary>
        protected virtual int ClockCommandDelay => 750; // Milliseconds

        /// <summary>
        /// Gets the <see cref="ModbusDriver"/> class specific time tolerance (in seconds)
        /// that the instrument's clock and your local machine's clock is allowed to differ while still allowing a
        /// device synchronization to occur.
        /// </summary>
        /// <remarks>Example: If the actual clock difference between this (the client) and instrument is 5.55 seconds,
        /// but the default clock window for this driver is 5 seconds, then it will be determined that synchronization is
        /// required, and a synchronization command will be sent to the instrument.</remarks>
        protected virtual int DefaultClockWindow => 5; // Seconds

        /// <summary>
        /// Gets the <see cref="ModbusDriver"/> class specific time delay that allows time
        /// for the client (this) to complete writing a command to the instrument before
        /// continuing with other operations.
        /// </summary>
        protected virtual int DefaultCommandDelay => 500; // Milliseconds

        /// <summary>
        /// Gets a maximum integer value that represents the largest gap in registers between
        /// polled settings that will still allow combining those Modbus settings into one
        /// single polling operation.
        /// </summary>
        protected virtual int MaxDistanceBetweenRegistersToRead => 10;

        /// <summary>
        /// Gets a maximum integer value that represents the maximum number of registers
        /// that can be asked for in one single Modbus poll.  This number is dependent
        /// on limitations within the instrument.
        /// </summary>
        protected virtual int MaxNumberOfRegistersToRead => 120;

        /// <summary>
        /// Gets the name of an embedded XML resource that represents the Modbus register
        /// map used to communicate with the instrument.
        /// </summary>
        /// <remarks>The name you select must map to the name of the XML resource exactly
        /// as named within the <i>LORLEDOR.Instrument.Driver.Modbus.v149</i> project. Currently
        /// the master register map's embedded XML resource is named
        /// <i>RegisterMap.xml</i>.</remarks>
        protected virtual string RegisterMapXmlFile => "RegisterMap.xml";

        /// <summary>
        /// Gets an integer value that represents the number of times the client should try
        /// to synchronize its clock with the instrument's clock.
        /// </summary>
        protected virtual int SetClockRetryNumber => 10;

        /// <summary>
        /// Gets a list of the initialization settings used by the instrument's initialize command.
        /// </summary>
        protected virtual string[] initializationSettings
        {
            get { return this.initSettings; }
        }

        /// <summary>
        /// Gets an IEnumerable KeyValuePair collection used to identify compatible firmware versions
        /// with this driver.
        /// </summary>
        /// <value>The key of the KeyValuePair represents a human readable firmware
        /// version, while the value of the KeyValuePair represents the numeric version
        /// of the firmware.</value>
        protected virtual IEnumerable<KeyValuePair<string, uint>> CompatibleFirmwareVersions
        {
            get { return this.compatibleFirmwareVersions; }
        }

        /// <summary>
        /// Gets an IEnumerable KeyValuePair collection used to identify compatible Modbus register map
        /// versions with this driver.
        /// </summary>
        /// <value>The key of the KeyValuePair represents a human readable firmware
        /// version, while the value of the KeyValuePair represents the numeric version
        /// of the firmware.</value>
        protected virtual IEnumerable<KeyValuePair<string, uint>> CompatibleRegistryMaps
        {
            get { return this.compatibleRegistryMaps; }
        }

        /// <summary>
        /// Gets a KeyValuePair collection used to identify portable instrument types.
        /// </summary>
        /// <value>The key represents the Product Name setting's value, value
        /// represents the Model Name setting's value.</value>
        protected virtual IEnumerable<KeyValuePair<string, string>> PortableProductModels
        {
            get { return this.portableDevices; }
        }

        /// <summary>
        /// Gets the delay setting supported by the device
        /// </summary>
        protected virtual TimeSpan defaultDelay
        {
            get { return this.defDelay; }

            set { this.defDelay = value; }
        }

        /// <summary>
        /// Gets the hold time setting supported by the device
        /// </summary>
        protected virtual TimeSpan defaultHold
        {
            get { return this.defHold; }

            set { this.defHold = value; }
        }

        /// <summary>
        /// Gets the sample time setting supported by the device
        /// </summary>
        protected virtual TimeSpan defaultSample
        {
            get { return this.defSample; }

            set { this.defSample = value; }
        }

        /// <summary>
        /// Gets a constant integer value that represents the delay amount between each
        /// iteration of the repeating re-try code block.
        /// </summary>
        protected virtual int repeatDelay
        {
            get { return 100; }
        }

        /// <summary>
        /// Gets a constant integer value that represents the number of times that a
        /// repeating code procedure will be called in the event of an exception being
        /// thrown.
        /// </summary>
        protected virtual int repeatIterations
        {
            get { return 3; }
        }

        /// <summary>
        /// The list of initialization settings used by the instrument's initialize command.
        /// </summary>
        private string[] initSettings =
        {
            "Clock",
            "Command Register",
            "Data Set",
            "Device Options",
            "Device Status",
            "Firmware Version",
            "Flow Rate",
            "Flow Unit",
            "Hold Time",
            "Initial Delay",
            "Laser Reference Voltage",
            "Location Number",
            "Modbus Register Map Version",
            "Model Name",
            "Number Of Available Location Names",
            "Product Name",
            "Record Count",
            "Record Index",
            "Record Number",
            "Relay Mode And Alarm Mode",
            "Relay Parameter",
            "Sample Cycle",
            "Sample Time",
            "Serial Number",
            "View Volume"
        };

        /// <summary>
        /// Gets an IEnumerable KeyValuePair collection used to identify compatible firmware versions
        /// with this driver.
        /// </summary>
        /// <value>The key of the KeyValuePair represents a human readable firmware
        /// version, while the value of the KeyValuePair represents the numeric version
        /// of the firmware.</value>
        private IEnumerable<KeyValuePair<string, uint>> compatibleFirmwareVersions = new[]
        {
            new KeyValuePair<string, uint>("LORLEDOR v4.50", 450)
        };

        /// <summary>
        /// Gets an IEnumerable KeyValuePair collection used to identify compatible Modbus register map
        /// versions with this driver.
        /// </summary>
        /// <value>The key of the KeyValuePair represents a human readable firmware
        /// version, while the value of the KeyValuePair represents the numeric version
        /// of the firmware.</value>
        private IEnumerable<KeyValuePair<string, uint>> compatibleRegistryMaps = new[]
        {
            new KeyValuePair<string, uint>("LORLEDOR Modbus Register Map v1.49", 149),
            new KeyValuePair<string, uint>("LORLEDOR Modbus Register Map Generic v1.38+", 138),
        };

        /// <summary>
        /// Gets a KeyValuePair collection used to identify portable instrument types.
        /// </summary>
        /// <value>The key represents the Product Name setting's value, value
        /// represents the Model Name setting's value.</value>
        private KeyValuePair<string, string>[] portableDevices = new[]
        {
            new KeyValuePair<string, string>("APC", "HANDHELD"),
            new KeyValuePair<string, string>("APC", "SOLAIR"),
        };

        /// <summary>
        /// Gets the delay setting supported by the device
        /// </summary>
        private TimeSpan defDelay = new TimeSpan(0, 0, 0, 0);

        /// <summary>
        /// Gets the hold time setting supported by the device
        /// </summary>
        private TimeSpan defHold = new TimeSpan(0, 0, 0, 0);

        /// <summary>
        /// Gets the sample time setting supported by the device
        /// </summary>
        private TimeSpan defSample = new TimeSpan(0, 0, 0, 30);

        /// <summary>
        /// Initializes a new instance of the <see cref="ModbusDriver"/> class during its startup.
        /// </summary>
        public ModbusDriver()
        {
            this.repeater = new Repeater(this.repeatDelay, this.repeatIterations);
        }

        /// <summary>
        /// Gets or sets the list of channels that make up this driver.
        /// </summary>
        public virtual IList<IChannel> Channels { get; set; }

        /// <summary>
        /// Gets the ConnectionId from the underlying connection structure.  This may be used to
        /// ensure that the underlying driver does not change without notifying everyone of a
        /// new instrument configuration.
        /// </summary>
        public Guid ConnectionId { get; protected set; }

        /// <summary>
        /// Gets a complete list of settings that are supported by this device.
        /// </summary>
        public virtual IDictionary<string, ISetting> Settings
        {
            get
            {
                // Built fresh on every get, so adding or removing keys in the returned dictionary
                // never changes the register map; the setting objects inside are shared with it.
                return this.RegisterMap.AvailableSettings.ToDictionary(
                   s => s.Key,
                   s => s.Value as ISetting);
            }
        }

        /// <summary>
        /// Gets or sets the Modbus address for the LORLEDOR instrument.
        /// </summary>
        public virtual byte ModbusAddress { get; set; }

        /// <summary>
        /// Gets or sets the IModbusRegisterMap that contains all information specific to the
        /// LORLEDOR instrument.
        /// </summary>
        public virtual IModbusRegisterMap RegisterMap { get; set; }

        /// <summary>
        /// Destroy this LORLEDOR instrument instance
        /// </summary>
        public virtual void Dispose()
        {
            try
            {
                IModbusSetting commandRegister = this.RegisterMap.GetSetting("Command Register");
                if (commandRegister != null)
                {
                    // The instrument is handed back to local mode as the driver goes away. Any
                    // failure is swallowed, so Dispose never throws even when the connection is
                    // already gone.
                    commandRegister.Data = (uint)CommandRegister.LeaveRemote;
                    this.Write(commandRegister);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Retrieves the Modbus master register map from LORLEDOR assembly resources.
        /// </summary>
        /// <returns>The Modbus master register map used to communicate with the Light
        /// Weight Sampler instrument.</returns>
        public virtual IModbusRegisterMap GetLocalRegisterMap()
        {
            Assembly assembly = Assembly.GetAssembly(this.GetType());
            string driverFile = assembly.GetName().Name;
            // The manifest resource name is the assembly's simple name, a dot, then
            // RegisterMapXmlFile. If the resource is not embedded under exactly that name, the
            // stream is null and XDocument.Load throws.
            XDocument doc = XDocument.Load(assembly.GetManifestResourceStream(driverFile + "." + this.RegisterMapXmlFile));
            IByteConverter converter = new ByteConverter();
            return new ModbusRegisterMap(doc, converter);
        }

        /// <summary>
        /// Returns a list of all samples typically generated when the "Record Count" setting
        /// has incremented.
        /// </summary>
        /// <param name="retryExcludedException">An exception type that should not be retried if
        /// a modbus operation were to fail.</param>
        /// <returns>A generic list of Sample type.</returns>
        public virtual IList<ISample> GetSamples(Type retryExcludedException = null)
        {
            IModbusSetting timestampUTC = this.RegisterMap.GetSetting("Data Timestamp");
            IModbusSetting sampleTime = this.RegisterMap.GetSetting("Data Sample Time");
            IModbusSetting location = this.RegisterMap.GetSetting("Data Location");
            IModbusSetting status = this.RegisterMap.GetSetting("Data Status");
            IModbusSetting validParticleChannels = this.RegisterMap.GetSetting("Valid Particle Channels");
            IModbusSetting validAnalogChannels = this.RegisterMap.GetSetting("Valid Analog Channels");
            IEnumerable<IModbusSetting> channelSettings = this.GetChannelSettings("Data");
            List<IModbusSetting> sampleSettingsToModbusRead = new List<IModbusSetting>()
            {
                timestampUTC,
                sampleTime,
                location,
                status,
                validAnalogChannels,
                validParticleChannels,
            };

            sampleSettingsToModbusRead.AddRange(channelSettings);

            // The bitmaps are taken from the setting objects before the read. ModbusRead updates
            // those same objects in place, so they still hold the values the device returns.
            IBitmap validParticleBitmap = (IBitmap)validParticleChannels.Data;
            IBitmap validAnalogBitmap = (IBitmap)validAnalogChannels.Data;
            // One batched read fills the timestamp, sample time, location, status, the two
            // valid-channel bitmaps and every "... Data" channel setting.
            IDictionary<string, IModbusSetting> dataSettings = this.ModbusRead(sampleSettingsToModbusRead, retryExcludedException);

            List<ISample> sampleOutput = new List<ISample>();
            IModbusSetting[] availableAnalogSettings = sampleSettingsToModbusRead.Where(s => s.Name.StartsWith("Analog Channel")).ToArray();
            IModbusSetting[] availableParticleSettings = sampleSettingsToModbusRead.Where(s => s.Name.StartsWith("Particle Channel")).ToArray();
            IChannel[] analogChannels = this.Channels.Where(c => c.ChannelName.StartsWith("Analog Channel")).ToArray();
            IChannel[] particleChannels = this.Channels.Where(c => c.ChannelName.StartsWith("Particle Channel")).ToArray();

            // Sample time is reported in whole seconds. For example, a TimeSpan of 90.6 s rounds
            // to 91. It is null when the register did not decode to a TimeSpan.
            uint? sampleTimeSeconds = sampleTime.Data is TimeSpan
                ? Convert.ToUInt32(((TimeSpan)sampleTime.Data).TotalSeconds)
                : (uint?)null;

            IEnumerable<string> enabledOptions = validAnalogBitmap.Options.Select(vc => vc.Key);
            IEnumerable<string> particleOptions = validParticleBitmap.Options.Select(vc => vc.Key);
            // This uses the object returned by the batched read, which is the same instance as
            // before. The lookup throws if "Data Location" is missing from the result.
            location = dataSettings.FirstOrDefault(r => r.Key == "Data Location").Value;
            int? locationValue = location.Data as int?;

            foreach (string option in particleOptions)
            {
                if (validParticleBitmap.OptionEnabled(option))
                {
                    // Matching uses Contains, so an option key of "1" would also match "Particle
                    // Channel 10". The first setting in register order wins.
                    IModbusSetting channelSetting = availableParticleSettings.FirstOrDefault(c => c.Name.Contains(option));
                    if (channelSetting != null)
                    {
                        IChannel channel = particleChannels.FirstOrDefault(c => c.ChannelName.Contains(option));
                        if (channel != null)
                        {
                            // Each particle sample gets its own copy of the status bitmap, so
                            // later changes to the shared status setting do not alter samples that
                            // were already built. Analog samples further down share the live
                            // object instead.
                            IBitmap statusClone = status.Data as IBitmap;
                            Bitmap statusCopy = new Bitmap()
                            {
                                Data = statusClone.Data,
                                Options = statusClone.Options.ToDictionary(o => o.Key, o => o.Value),
                            };

                            sampleOutput.Add(new Sample()
                            {
                                Channel = channel,
                                ChannelNumber = channel.Identifier,
                                ChannelType = channel.ChannelType,
                                Location = locationValue != null ? (int)locationValue : 0,
                                Data = channelSetting.Data,
                                DataStatus = statusCopy,
                                InAlarm = this.ChannelIsInAlarm(channel, channelSetting.Data),
                                SampleTime = sampleTimeSeconds,
                                Timestamp = (DateTimeOffset)timestampUTC.Data,
                            });
                        }
                    }
                }
            }

            foreach (string option in enabledOptions)
            {
                if (validAnalogBitmap.OptionEnabled(option))
                {
                    IModbusSetting channelSetting = availableAnalogSettings.FirstOrDefault(c => c.Name.Contains(option));
                    if (channelSetting != null)
                    {
                        IChannel channel = analogChannels.FirstOrDefault(c => c.ChannelName.Contains(option));
                        if (channel != null)
                        {
                            sampleOutput.Add(new Sample()
                            {
                                Channel = channel,
                                ChannelNumber = channel.Identifier,
                                ChannelType = channel.ChannelType,
                                Location = locationValue != null ? (int)locationValue : 0,
                                Data = channelSetting.Data,
                                DataStatus = (IBitmap)status.Data,
                                InAlarm = this.ChannelIsInAlarm(channel, channelSetting.Data),
                                SampleTime = sampleTimeSeconds,
                                Timestamp = (DateTimeOffset)timestampUTC.Data,
                            });
                        }
                    }
                }
            }

            // An empty result comes back as null, not as an empty list, so callers must check for
            // null.
            return sampleOutput.Count > 0 ? sampleOutput : null;
        }

        /// <summary>
        /// Gets the setting that matches the provided settings name.
        /// </summary>
        /// <param name="name">A friendly name for the setting.</param>
        /// <returns>Returns a setting that can be manipulated then written to the instrument.</returns>
        public ISetting GetSetting(string name)
        {
            // Throws if the name is unknown, because the default KeyValuePair has a null value.
            return this.RegisterMap.AvailableSettings
                .FirstOrDefault(s => s.Key.Equals(name))
                .Value;
        }

        /// <summary>
        /// Initializes the local driver by polling the instrument, and caching off a few commonly used settings.
        /// </summary>
        /// <param name="portableMode">Gets a value indicating whether to initialize the driver for portable only commands.</param>
        /// <param name="retryExcludedException">An exception type that should not be retried if
        /// a modbus operation were to fail.</param>
        /// <returns>Returns a value indicating whether the operation was a success.</returns>
        public virtual bool Initialize(bool portableMode = false, Type retryExcludedException = null)
        {
            return this.Initialize(null, null, null, portableMode, retryExcludedException);
        }

        /// <summary>
        /// Initializes the local driver by polling the instrument, and caching off a few commonly used settings.
        /// </summary>
        /// <param name="initialDelay">Amount of time to delay the sampling process after the start command is given.</param>
        /// <param name="holdTime">Amount of time to hold in the first location before starting the first sample.</param>
        /// <param name="sampleTime">Amount of time to hold at each sample location for sample collection.</param>
        /// <param name="portableMode">Gets a value indicating whether to initialize the driver for portable only commands.</param>
        /// <param name="retryExcludedException">An exception type that should not be retried if
        /// a modbus operation were to fail.</param>
        /// <returns>Returns a value indicating whether the operation was a success.</returns>
        public virtual bool Initialize(
            TimeSpan? initialDelay,
            TimeSpan? holdTime,
            TimeSpan? sampleTime,
            bool portableMode = false,
            Type retryExcludedException = null)
        {
            // The cached settings must be read first. IsPortable, ConfigureLocationNames and the
            // Device Options lookup below all rely on the values this read leaves in the register
            // map.
            this.ModbusRead(this.initializationSettings, retryExcludedException);

            IModbusSetting commandRegister = this.RegisterMap.GetSetting("Command Register");
            // A fixed instrument is put into remote mode before its configuration is touched.
            // Portable units, or callers running in portable mode, skip this step.
            if (this.IsPortable() && !portableMode)
            {
                commandRegister.Data = (uint)CommandRegister.EnterRemote;
                this.ModbusWrite(commandRegister, retryExcludedException);
            }

            // This must run before any channel settings are read, because it can replace the
            // "Location Name N" entries in the register map.
            this.ConfigureLocationNames();

            IModbusSetting[] enabledSettings = this.GetChannelSettings("Enable").ToArray();
            this.ModbusRead(enabledSettings, retryExcludedException);

            IModbusSetting[] dataTypes = this.GetChannelSettings("Data Type").ToArray();
            this.ModbusRead(dataTypes, retryExcludedException);

            IModbusSetting[] dataUnits = this.GetChannelSettings("Data Unit").ToArray();
            this.ModbusRead(dataUnits, retryExcludedException);

            IModbusSetting[] lowThresholds = this.GetChannelSettings("Threshold Low").ToArray();
            this.ModbusRead(lowThresholds, retryExcludedException);

            IModbusSetting[] highThresholds = this.GetChannelSettings("Threshold High").ToArray();
            this.ModbusRead(highThresholds, retryExcludedException);

            // Channels are rebuilt from these five reads. A channel that lacks any one of the five
            // settings is dropped by the inner joins.
            this.BuildChannels(dataTypes, dataUnits, enabledSettings, lowThresholds, highThresholds);

            List<IModbusSetting> userSettings = new List<IModbusSetting>();

            IModbusSetting initDelay = this.RegisterMap.GetSetting("Initial Delay");
            if (initialDelay != null)
            {
                initDelay.Data = initialDelay;
                userSettings.Add(initDelay);
            }

            IModbusSetting hTime = this.RegisterMap.GetSetting("Hold Time");
            if (holdTime != null)
            {
                hTime.Data = holdTime;
                userSettings.Add(hTime);
            }

            IModbusSetting sTime = this.RegisterMap.GetSetting("Sample Time");
            if (sampleTime != null)
            {
                sTime.Data = sampleTime;
                userSettings.Add(sTime);
            }

            IBitmap deviceOptions = (IBitmap)this.RegisterMap.GetSetting("Device Options").Data;
            // The Device Options bitmap decides which register points at the displayed record.
            // Writing -1 to it always adds one entry to userSettings.
            string recordSettingName = deviceOptions.OptionEnabled("Display Data Record Using Index/Record") ? "Record Number" : "Record Index";
            IModbusSetting recordSetting = this.RegisterMap.GetSetting(recordSettingName);
            recordSetting.Data = -1;
            userSettings.Add(recordSetting);

            // The batched Write sends its own follow-up command after the settings. A Record
            // Number or Record Index entry only gets a true result, with no command sent.
            this.Write(userSettings, retryExcludedException);

            // Give the settings a little time to settle before switching
            // off of the Command Register
            Thread.Sleep(100);

            // The record register is always in the list, so a count of 1 means no timing values
            // were given. Refresh is then sent on its own, because the batch write above sent no
            // command that would make the device reload.
            if (userSettings.Count == 1) //Meaning that there was no change to the user settings.
            {
                commandRegister.Data = (uint)CommandRegister.Refresh;
                this.Write(commandRegister, retryExcludedException);
            }

            return true;
        }

        /// <summary>
        /// Returns the compatibility that this driver has with the instrument's current firmware
        /// and mapregister settings.
        /// </summary>
        /// <param name="retryExcludedException">An exception type that should not be retried if
        /// a modbus operation were to fail.</param>
        /// <returns>Returns the CompatiblityMatch structure outlining the level of compatbility
        /// between this driver's supported information, and the instrument's firmware/map register
        /// configuration.  This method queries the instrument to determine its firmware and map
        /// register version.</returns>
        public virtual CompatibilityMatch GetDriverCompatibility(Type retryExcludedException = null)
        {
            ISetting mapVersion = null;
            CompatibilityMatch driverCompatibility = CompatibilityMatch.None;

            // LoadDriver has not run, so no compatibility can be reported.
            if (this.connection == null)
            {
                return driverCompatibility;
            }

            try
            {
                Func<CompatibilityMatch> tryMethod = delegate ()
                {
                    try
                    {
                        mapVersion = this.Read("Register Map Version", retryExcludedException);
                        // The compatible range runs from the smallest to the largest listed map
                        // version, inclusive, currently 138 to 149. Any version in between counts
                        // as an exact match, even one that is not listed.
                        uint min = this.CompatibleRegistryMaps.Min(rm => rm.Value);
                        uint max = this.CompatibleRegistryMaps.Max(rm => rm.Value);
                        uint registerMapVersion;
                        if (mapVersion.Data != null && uint.TryParse(mapVersion.Data.ToString(), out registerMapVersion) && registerMapVersion >= min && registerMapVersion <= max)
                        {
                            return CompatibilityMatch.Exact;
                        }
                    }
                    catch (ModbusOperationException)
                    {
                    }

                    // A failed read or a version outside the range both return None. The repeater
                    // therefore does not retry on a mismatch; it only retries on exceptions other
                    // than ModbusOperationException.
                    return CompatibilityMatch.None;
                };

                if (retryExcludedException != null)
                {
                    driverCompatibility = this.repeater.Try(tryMethod, retryExcludedException);
                }
                else
                {
                    driverCompatibility = this.repeater.Try(tryMethod);
                }
            }
            catch (Exception)
            {
            }

            return driverCompatibility;
        }

        /// <summary>
        /// Configures the ModbusDriver by loading a local register map from LORLEDOR assembly
        /// resources, and conducting modbus communication using the provided parameters.
        /// </summary>
        /// <param name="connection">IModbusConnection object for communication.</param>
        /// <param name="modbusAddress">Modbus address for the device (defaults to Modbus address 0).</param>
        public virtual void LoadDriver(ICommunicationConnection connection, int modbusAddress)
        {
            this.RegisterMap = this.GetLocalRegisterMap();
            this.connection = connection as IModbusConnection;
            this.ModbusAddress = (byte)modbusAddress;

            if (this.connection == null)
            {
                // The register map and the address are already assigned before this check throws,
                // so a failed call still leaves them changed.
                throw new Exception("Error: The connection provided to the LoadDriver method was the incorrect type for this driver type.");
            }

            if (this.connection.ConnectionStructure != null)
            {
                this.ConnectionId = this.connection.ConnectionStructure.Id;
            }
        }

        /// <summary>
        /// Configures the ModbusDriver using the provided parameters.
        /// </summary>
        /// <param name="registerMap">IModbusRegisterMap object for communication.</param>
        /// <param name="connection">IModbusConnection object for communication.</param>
        /// <param name="modbusAddress">Modbus address for the device (defaults to Modbus address 0).</param>
        public virtual void LoadDriver(IModbusRegisterMap registerMap, ICommunicationConnection connection, int modbusAddress)
        {
            this.RegisterMap = registerMap;
            this.connection = connection as IModbusConnection;
            this.ModbusAddress = (byte)modbusAddress;

            if (this.connection == null)
            {
                throw new Exception("Error: The connection provided to the LoadDriver method was the incorrect type for this driver type.");
            }
        }

        /// <summary>
        /// Processes a specific device command.
        /// </summary>
        /// <param name="command">Command to be processed</param>
        /// <param name="settings">State of the command in the case that setting must be written</param>
        /// <param name="retryExcludedException">An exception type that should not be retried if
        /// a modbus operation were to fail.</param>
        /// <returns>Associated reply from the command.</returns>
        public virtual bool ProcessCommand(string command, IEnumerable<KeyValuePair<string, string>> settings, Type retryExcludedException = null)
        {
            bool queued = false;
            CommandRegister parsedCommand;

            IModbusSetting commandRegister = this.RegisterMap.GetSetting("Command Register");
            if (Enum.TryParse(command, out parsedCommand) && commandRegister != null)
            {
                // These commands are refused and return false without anything being written to
                // the device.
                if (parsedCommand == CommandRegister.RestoreAll4xxxxRegisters ||
                    parsedCommand == CommandRegister.SetPumpToOn ||
                    parsedCommand == CommandRegister.SetPumpToOff ||
                    parsedCommand == CommandRegister.SetPumpToAuto ||
                    parsedCommand == CommandRegister.SendMeAllAvailableRecords)
                {
                    queued = false;
                }
                else
                {
                    commandRegister.Data = (uint)parsedCommand;
                    queued = this.Write(commandRegister, retryExcludedException);
                }
            }

            return queued;
        }

        /// <summary>
        /// Reads a single setting using its friendly name from the LORLEDOR instrument.
        /// </summary>
        /// <param name="setting">The friendly name of the setting to read.</param>
        /// <param name="retryExcludedException">An exception type that should not be retried if
        /// a modbus operation were to fail.</param>
        /// <returns>Returns a reference to the Modbus setting object that was read.</returns>
        public virtual ISetting Read(string setting, Type retryExcludedException = null)
        {
            // Returns null if the name is not in the register map or has no readable register
            // type.
            return this.ModbusRead(setting, retryExcludedException);
        }

        /// <summary>
        /// Reads a single setting from the instrument.
        /// </summary>
        /// <param name="setting">The existing setting from the RegisterMap object.</param>
        /// <param name="retryExcludedException">An exception type that should not be retried if
        /// a modbus operation were to fail.</param>
        /// <returns>Returns a reference to the Modbus setting object that was read.</returns>
        public virtual ISetting Read(ISetting setting, Type retryExcludedException = null)
        {
            IModbusSetting modbusSetting = setting as IModbusSetting;
            if (modbusSetting == null)
            {
                return null;
            }

            return this.ModbusRead(modbusSetting, retryExcludedException);
        }

        /// <summary>
        /// Reads multiple settings from the LORLEDOR instrument.
        /// </summary>
        /// <param name="settings">A list of friendly names referring to Modbus settings to be read.</param>
        /// <param name="retryExcludedException">An exception type that should not be retried if
        /// a modbus operation were to fail.</param>
        /// <returns>A key-value pair collection of settings, and their associated values.</returns>
        public virtual IDictionary<string, ISetting> Read(IEnumerable<string> settings, Type retryExcludedException = null)
        {
            var filteredModbusSettings = this.RegisterMap.AvailableSettings
                                    .Join(
                                        settings,
                                        rs => rs.Key,
                                        s => s,
                                        (rs, s) => rs.Value);

            // Names are matched to the map by an inner join, so unknown names are silently dropped
            // and duplicate names are read twice.
            return this.Read(filteredModbusSettings, retryExcludedException);
        }

        /// <summary>
        /// Reads multiple settings from the LORLEDOR instrument.
        /// </summary>
        /// <param name="settings">A list of Modbus settings that are available in the
        /// RegisterMap property.</param>
        /// <param name="retryExcludedException">An exception type that should not be retried if
        /// a modbus operation were to fail.</param>
        /// <returns>A key-value pair collection of settings, and their associated values.</returns>
        public virtual IDictionary<string, ISetting> Read(IEnumerable<ISetting> settings, Type retryExcludedException = null)
        {
            IEnumerable<IModbusSetting> modbusSettings = settings.Where(s => s is IModbusSetting).Select(s => s as IModbusSetting);
            // Where/Select never produce null, so this branch is never taken. An empty input gives
            // an empty dictionary.
            if (modbusSettings == null)
            {
                return null;
            }

            // Throws if two settings share a name, because the keys are setting names.
            return this.ModbusRead(modbusSettings, retryExcludedException)
                .ToDictionary(ms => ms.Key, ms => ms.Value as ISetting);
        }

        /// <summary>
        /// Sets the Device Mode setting to 'Remote' (enable is true), or 'Local' (enable is false).
        /// </summary>
        /// <param name="enable">A value determining whether to set the instrument to "Remote" (true) or "Local" (false).</param>
        /// <returns>Returns a boolean value indicating whether the Modbus write command was successfully communicated
        /// to the device.</returns>
        public virtual bool RemoteMode(bool enable)
        {
            IModbusSetting commandRegister = this.RegisterMap.GetSetting("Command Register");
            commandRegister.Data = (uint)(enable ? CommandRegister.EnterRemote : CommandRegister.LeaveRemote);
            bool status = this.Write(commandRegister);

            // Allow the instrument to respond and change modes.
            Thread.Sleep(1000);

            return status;
        }

        /// <summary>
        /// Synchronizes the clock to the current desired time.
        /// </summary>
        /// <param name="time">The desired time to use when synchronizing the instrument's clock.</param>
        /// <param name="retryExcludedException">An exception type that should not be retried if
        /// a modbus operation were to fail.</param>
        /// <returns>Returns the instrument's clock setting read after the operation completes.</returns>
        public virtual DateTimeOffset? SetClock(DateTimeOffset time, Type retryExcludedException = null)
        {
            return this.SetClock(time, this.DefaultClockWindow, retryExcludedException);
        }

        /// <summary>
        /// Synchronizes the clock to the current desired time.
        /// </summary>
        /// <param name="time">The desired time to use when synchronizing the instrument's clock.</param>
        /// <param name="driftWindowInSeconds">A time window (in seconds) that the instrument's clock should be able
        /// to drift (in either direction) while still allowing this method to succeed.</param>
        /// <param name="retryExcludedException">An exception type that should not be retried if
        /// a modbus operation were to fail.</param>
        /// <returns>Returns the Clock setting read after the operation completes.</returns>
        public virtual DateTimeOffset? SetClock(DateTimeOffset time, int driftWindowInSeconds, Type retryExcludedException = null)
        {
            ISetting clock;
            IModbusSetting dataSet = this.RegisterMap.GetSetting("Data Set");
            IModbusSetting commandRegister = this.RegisterMap.GetSetting("Command Register");
            var repeater = new Repeater(100, this.SetClockRetryNumber);
            commandRegister.Data = (uint)CommandRegister.SetClock;
            // The target time is converted to the local machine's offset before it is written, so
            // the device is given local time. The comparison below is still against the original
            // time, and DateTimeOffset compares instants, so the offset does not skew the drift
            // check.
            dataSet.Data = time.ToOffset(DateTimeOffset.Now.Offset);

            try
            {
                Func<DateTimeOffset?> tryMethod = delegate ()
                {
                    try
                    {
                        // Writing "Data Set" also makes WriteCommandRegister send SetClock and
                        // wait ClockCommandDelay before the clock is read back.
                        this.Write(dataSet, retryExcludedException);
                        clock = this.Read("Clock", retryExcludedException);

                        if (clock == null || clock.Data == null)
                        {
                            return null;
                        }

                        if (Math.Abs(((DateTimeOffset)clock.Data - time).TotalSeconds) > driftWindowInSeconds)
                        {
                            // Throwing, rather than returning, makes the repeater try again. After
                            // SetClockRetryNumber attempts the outer catch returns null.
                            throw new Exception("Error: Could not set the clock.");
                        }

                        return (DateTimeOffset)clock.Data;
                    }
                    catch (ModbusOperationException)
                    {
                        // A Modbus failure returns null straight away and is not retried.
                        return default(DateTimeOffset?);
                    }
                };

                DateTimeOffset? clockTime;
                if (retryExcludedException != null)
                {
                    clockTime = repeater.Try(tryMethod, retryExcludedException);
                }
                else
                {
                    clockTime = repeater.Try(tryMethod);
                }

                return clockTime;
            }
            catch (Exception)
            {
            }

            return null;
        }

        /// <summary>
        /// Sends commands to the instrument to start sampling.
        /// </summary>
        /// <param name="portableMode">Gets a value indicating whether the start command is being communicated
        /// in portable mode (if portable mode false, mode will be temporarily switched back to local for this
        /// command).</param>
        /// <param name="retryExcludedException">An exception type that should not be retried if
        /// a modbus operation were to fail.</param>
        /// <returns>Returns a value indicating whether the operation was a success.</returns>
        /// <remarks>
        /// <para>Returns the instrument back to normal operating mode (remote and leaving network maps).</para>
        /// </remarks>
        public virtual bool Start(bool portableMode = false, Type retryExcludedException = null)
        {
            IModbusSetting commandRegister = this.RegisterMap.GetSetting("Command Register");
            bool queued = true;

            // A fixed instrument is dropped out of remote mode for the command, and remote mode is
            // restored afterwards.
            if (this.IsPortable() && !portableMode)
            {
                commandRegister.Data = (uint)CommandRegister.LeaveRemote;
                queued &= this.Write(commandRegister, retryExcludedException);
                System.Threading.Thread.Sleep(25);
            }

            commandRegister.Data = (uint)CommandRegister.Start;
            queued &= this.Write(commandRegister, retryExcludedException);
            System.Threading.Thread.Sleep(25);

            // Ensure that the settings are saved on the device by reading back from the register location
            queued &= this.repeater.Try(
                () =>
                {
                    // This only changes the in-memory value before a read, and the read then
                    // overwrites it with the device's actual command register. Success means the
                    // read returned a setting.
                    commandRegister.Data = (uint)CommandRegister.EnterRemote;
                    return this.Read(commandRegister, retryExcludedException) != null;
                }, null);

            if (this.IsPortable() && !portableMode)
            {
                commandRegister.Data = (uint)CommandRegister.EnterRemote;
                queued &= this.Write(commandRegister, retryExcludedException);
                System.Threading.Thread.Sleep(25);
            }

            return queued;
        }

        /// <summary>
        /// Sends commands to the instrument to stop sampling.
        /// </summary>
        /// <param name="portableMode">Gets a value indicating whether the stop command is being communicated
        /// in portable mode (if portable mode false, mode will be temporarily switched back to local for this
        /// command).</param>
        /// <param name="retryExcludedException">An exception type that should not be retried if
        /// a modbus operation were to fail.</param>
        /// <returns>Returns a value indicating whether the operation was a success.</returns>
        /// <remarks>
        /// <para>Returns the instrument back to normal operating mode (remote and leaving network maps).</para>
        /// </remarks>
        public virtual bool Stop(bool portableMode = false, Type retryExcludedException = null)
        {
            IModbusSetting commandRegister = this.RegisterMap.GetSetting("Command Register");
            bool queued = true;

            if (this.IsPortable() && !portableMode)
            {
                commandRegister.Data = (uint)CommandRegister.LeaveRemote;
                queued &= this.Write(commandRegister, retryExcludedException);
                System.Threading.Thread.Sleep(25);
            }

            commandRegister.Data = (uint)CommandRegister.Halt;
            queued &= this.Write(commandRegister, retryExcludedException);
            System.Threading.Thread.Sleep(25);

            if (this.IsPortable() && !portableMode)
            {
                commandRegister.Data = (uint)CommandRegister.EnterRemote;
                queued &= this.Write(commandRegister, retryExcludedException);
                System.Threading.Thread.Sleep(25);
            }

            return queued;
        }

        /// <summary>
        /// Synchronizes the instrument's clock with the local machine's current time.
        /// </summary>
        /// <param name="retryExcludedException">An exception type that should not be retried if
        /// a modbus operation were to fail.</param>
        /// <returns>Returns the instrument's clock setting read after the operation completes.</returns>
        public virtual DateTimeOffset? UpdateClock(Type retryExcludedException = null)
        {
            // Get Instrument Settings
            IModbusSetting dataSetSetting = this.RegisterMap.GetSetting("Data Set");
            IModbusSetting iClockSetting = this.RegisterMap.GetSetting("Clock");
            IModbusSetting commandRegister = this.RegisterMap.GetSetting("Command Register");
            commandRegister.Data = (uint)CommandRegister.SetClock;

            DateTimeOffset t;
            int count = 0;
            DateTimeOffset localTime;
            TimeSpan timeSpan;

            do
            {
                count++; // For exceeding attempted retries to synchronize.

                localTime = DateTimeOffset.Now;
                // The time written is pushed ahead by ClockCommandDelay, because
                // WriteCommandRegister sleeps that long after sending SetClock. For example,
                // 12:00:00.000 becomes 12:00:00.750.
                t = localTime.AddMilliseconds(this.ClockCommandDelay);

                dataSetSetting.Data = t;
                iClockSetting.Data = t;

                this.ModbusWrite(dataSetSetting, retryExcludedException);
                iClockSetting = this.ModbusRead("Clock", retryExcludedException);
                timeSpan = (DateTimeOffset)iClockSetting.Data - t;

                // Allow the driver to go through X attepmts to synchronize. (Default = 10)
            }
            while (Math.Abs(timeSpan.TotalSeconds) > this.DefaultClockWindow && count < this.SetClockRetryNumber);

            // Check if we succeeded.
            timeSpan = (DateTimeOffset)iClockSetting.Data - t;
            // A clock still out of the window after the last attempt returns null, not the
            // device's time.
            if (Math.Abs(timeSpan.TotalSeconds) > this.DefaultClockWindow)
            {
                return null;
            }
            else
            {
                return (DateTimeOffset)iClockSetting.Data;
            }
        }

        /// <summary>
        /// Writes the data from the given setting object to the associated registers housed within the
        /// given setting object.
        /// </summary>
        /// <param name="setting">The setting object that contains the source data to write to the instrument.</param>
        /// <param name="retryExcludedException">An exception type that should not be retried if
        /// a modbus operation were to fail.</param>
        /// <returns>Returns a value indicating whether the write operation succeeded.</returns>
        public virtual bool Write(ISetting setting, Type retryExcludedException = null)
        {
            IModbusSetting modbusSetting = setting as IModbusSetting;
            if (modbusSetting == null)
            {
                return false;
            }

            return this.ModbusWrite(modbusSetting, retryExcludedException);
        }

        /// <summary>
        /// Writes a list of provided settings to the instrument.
        /// </summary>
        /// <param name="settings">The list of settings to write to the instrument.</param>
        /// <param name="retryExcludedException">An exception type that should not be retried if
        /// a modbus operation were to fail.</param>
        /// <returns>Returns a dictionary data structure that tells if the each setting write operation was successful or not.</returns>
        public virtual IDictionary<ISetting, bool> Write(IEnumerable<ISetting> settings, Type retryExcludedException = null)
        {
            // Where/Select never give null, so the fallback below is never used. Settings that are
            // not Modbus settings do not appear in the result at all.
            IEnumerable<IModbusSetting> modbusSettings = settings.Where(s => s is IModbusSetting).Select(s => s as IModbusSetting);
            if (modbusSettings == null)
            {
                return settings.ToDictionary(s => s, s => false);
            }

            var groupedModbusSettings =
                from s in modbusSettings
                where s != null
                group s by s.Registers.First().Number / 10000 into os
                select os;

            Dictionary<ISetting, bool> nestedStatus = new Dictionary<ISetting, bool>();

            foreach (var group in groupedModbusSettings)
            {
                IModbusSetting[] os = (from sg in @group
                                       orderby sg.Registers.First().Number
                                       where sg.Name.ToUpper() != "COMMAND REGISTER"
                                       select sg).ToArray();

                // This throws if a group held nothing but the command register, because that
                // leaves the array empty.
                int registerNumber = os.First().Registers.First().Number;
                bool isHoldingRegister = registerNumber > 39999 && registerNumber < 41000;

                for (int i = 0; i < os.Length; i++)
                {
                    // Throws on duplicate settings, because Dictionary.Add rejects a repeated key.
                    nestedStatus.Add(os[i], this.WriteRegister(os[i], retryExcludedException));

                    if (os[i].Name.ToUpper() == "DATA SET")
                    {
                        this.WriteCommandRegister(os[i], retryExcludedException);
                    }
                    else if (isHoldingRegister && (i + 1) < os.Length && os[i + 1].Registers.First().Number > 40999)
                    {
                        isHoldingRegister = false;
                        this.WriteCommandRegister(os[i], retryExcludedException);
                    }
                    else if (i == os.Length - 1)
                    {
                        this.WriteCommandRegister(os[i], retryExcludedException);
                    }
                }
            }

            return nestedStatus;
        }

        /// <summary>
        /// Queues a record send request.
        /// </summary>
        /// <param name="queueItem">The queue item.</param>
        public virtual void ConnectionHighPriorityEnQueue(IQueueItem queueItem)
        {
            this.connection.HighPriorityEnQueue(queueItem);
        }

        /// <summary>
        /// Queues a deferred send request.
        /// </summary>
        /// <param name="queueItem">The queue item.</param>
        public virtual void ConnectionLowPriorityEnQueue(IQueueItem queueItem)
        {
            this.connection.LowPriorityEnQueue(queueItem);
        }

        /// <summary>
        /// Builds the Channels property with information polled from the instrument.
        /// </summary>
        /// <param name="dataTypes">The collection of data types to be filtered for matching channels.</param>
        /// <param name="dataUnits">The collection of data units to be filtered for matching channels.</param>
        /// <param name="enabledSettings">The collection of enabled settings to be filtered for matching channels.</param>
        /// <param name="lowThresholds">The collection of low thresholds to be filtered for matching channels.</param>
        /// <param name="highThresholds">The collection of high thresholds to be filtered for matching channels.</param>
        /// <remarks>This method assumes that the settings provided as parameters further below contain data, and its
        /// associated setting type.</remarks>
        protected virtual void BuildChannels(
            IEnumerable<IModbusSetting> dataTypes,
            IEnumerable<IModbusSetting> dataUnits,
            IEnumerable<IModbusSetting> enabledSettings,
            IEnumerable<IModbusSetting> lowThresholds,
            IEnumerable<IModbusSetting> highThresholds)
        {
            // Gather the necessary information, and build the Channels.
            var nameRegex = new Regex(@"[P|A][a-z]+ Channel [0-9]+");
            // The name pattern accepts any capital P or A, or a literal "|", followed by lowercase
            // letters. For example, "Particle Channel 3 Data Type" gives "Particle Channel 3".
            var channelNumberRegex = new Regex(@"[0-9]+");
            IEnumerable<Channel> availableChannels =
                from dt in dataTypes.Select(dtype => new { ChannelName = nameRegex.Match(dtype.Name).Groups[0].ToString(), Data = dtype })
                join du in dataUnits.Select(dunit => new { ChannelName = nameRegex.Match(dunit.Name).Groups[0].ToString(), Data = dunit }) on dt.ChannelName equals du.ChannelName
                join es in enabledSettings.Select(eset => new { ChannelName = nameRegex.Match(eset.Name).Groups[0].ToString(), Data = eset }) on dt.ChannelName equals es.ChannelName
                join lt in lowThresholds.Select(lthresh => new { ChannelName = nameRegex.Match(lthresh.Name).Groups[0].ToString(), Data = lthresh }) on dt.ChannelName equals lt.ChannelName
                join ht in highThresholds.Select(hthresh => new { ChannelName = nameRegex.Match(hthresh.Name).Groups[0].ToString(), Data = hthresh }) on dt.ChannelName equals ht.ChannelName
                select new Channel()
                {
                    // Identifier is the first number in the channel name. ChannelType is the first
                    // word, such as "Particle" or "Analog".
                    Identifier = int.Parse(channelNumberRegex.Match(dt.ChannelName).Groups[0].ToString()),
                    ChannelName = dt.ChannelName,
                    ChannelType = dt.ChannelName.Substring(0, dt.ChannelName.IndexOf(" ")),
                    Settings = new Dictionary<string, ISetting>()
                    {
                    { "Data Type", dt.Data },
                    { "Data Unit", du.Data },
                    { "Enable", es.Data },
                    { "Threshold Low", lt.Data },
                    { "Threshold High", ht.Data },
                    },
                };

            // The query is deferred and only runs here. int.Parse throws if a setting name did not
            // match the name pattern.
            this.Channels = availableChannels.ToList<IChannel>();
        }

        /// <summary>
        /// Determines whether a channel is in alarm based on its low and high thresholds.
        /// </summary>
        /// <param name="channel">The channel to check.</param>
        /// <param name="data">The data of the channel.</param>
        /// <returns>Returns true, if the data is outside the ranges for the respective channel.</returns>
        protected virtual bool ChannelIsInAlarm(IChannel channel, object data)
        {
            bool isInAlarm = false;
            ISetting lowSetting = channel.Settings
                .FirstOrDefault(s => s.Key == "Threshold Low").Value;
            ISetting hightSetting = channel.Settings
                .FirstOrDefault(s => s.Key == "Threshold High").Value;

            try
            {
                // Only float and int readings are checked, and both bounds are exclusive. For
                // example, with low 0 and high 100, 100 is not in alarm but 100.1 is. A threshold
                // of a different type throws, and that is treated as no alarm.
                if (data is float)
                {
                    float lowThreshold = (float)lowSetting.Data;
                    float highThreshold = (float)hightSetting.Data;
                    float dataValue = (float)data;
                    isInAlarm = dataValue < lowThreshold || dataValue > highThreshold;
                }
                else if (data is int)
                {
                    int lowThreshold = (int)lowSetting.Data;
                    int highThreshold = (int)hightSetting.Data;
                    int dataValue = (int)data;
                    isInAlarm = dataValue < lowThreshold || dataValue > highThreshold;
                }
            }
            catch (Exception)
            {
                // Data is not within the bounds of a number.
            }

            return isInAlarm;
        }

        /// <summary>
        /// Determines whether the number of Location Names in the Modbus Register Map XML
        /// document matches the actual number of Location Names as configured on the instrument.
        /// </summary>
        protected virtual void ConfigureLocationNames()
        {
            IModbusSetting locationNamesNumberSetting = this.RegisterMap.GetSetting("Number Of Available Location Names");
            if (locationNamesNumberSetting == null || locationNamesNumberSetting.Data == null)
            {
                return;
            }

            // This cast assumes the setting decodes to a uint. Any other boxed type throws an
            // InvalidCastException.
            if ((uint)locationNamesNumberSetting.Data == 0)
            {
                return;
            }

            Regex regex = new Regex(string.Format("^{0} [0-9]+", "Location Name"));
            KeyValuePair<string, IModbusSetting>[] locationNameSettings = this.GetSettings(regex).OrderBy(s => s.Value.Registers.First().Number)
                .ToArray();
            if (locationNameSettings.Length == 0)
            {
                return;
            }

            IModbusSetting deviceOptions = this.RegisterMap.GetSetting("Device Options");
            if (deviceOptions == null)
            {
                return;
            }

            IBitmap deviceOptionBitMap = deviceOptions.Data as IBitmap;
            if (deviceOptionBitMap == null)
            {
                return;
            }

            // The "Number Of Locations" option selects 400 location names; otherwise 200 are
            // expected.
            int expectedLocationNamesNumber = deviceOptionBitMap.OptionEnabled("Number Of Locations") ? 400 : 200;
            if (locationNameSettings.Length == expectedLocationNamesNumber)
            {
                return;
            }

            // At this point all assumptions have failed and we need to remove all "Location Name #" from the register map
            // and reconfigure based on the expected 200 or 400 entities.
            foreach (var setting in locationNameSettings)
            {
                this.RegisterMap.AvailableSettings.Remove(setting.Key);
            }

            // Both .First() and .Last() should be valid, since we check the Count of augments
            // earlier on in this method.
            IRegister first = locationNameSettings.First().Value.Registers.First();
            IRegister last = locationNameSettings.Last().Value.Registers.Last();
            // The existing register span is split evenly among the expected number of names. For
            // example, 4000 registers over 400 names gives 10 registers for each name. The
            // division is integer division, so any leftover registers at the end are not used.
            this.RegisterMap.LoadRegisterRange((last.Number - first.Number + 1) / expectedLocationNamesNumber, first.Number, last.Number, "Location Name", "string");
        }

        /// <summary>
        /// Filters out available instrument channel settings based on the registry type.
        /// </summary>
        /// <param name="registerType">The string describing the type of Modbus channel.</param>
        /// <returns>A enumeration of filtered Modbus settings belonging to channels for
        /// the instrument.</returns>
        /// <remarks>Example: "Data" are Modbus register types.</remarks>
        protected virtual IEnumerable<IModbusSetting> GetChannelSettings(string registerType)
        {
            // Matches names ending in a digit, a space and the type, ignoring case. For example,
            // "Data" matches "Particle Channel 2 Data" but not "Data Timestamp".
            var channelEndingRegex = new Regex(string.Format("[0-9] {0}$", registerType), RegexOptions.IgnoreCase);

            return this.GetSettings(channelEndingRegex)
                    .Select(s => s.Value);
        }

        /// <summary>
        /// Gets the Modbus command that corresponds to the provided register type.
        /// </summary>
        /// <param name="registerType">Type of register being shifted on for determing Modbus command.</param>
        /// <param name="type">The read, write, or readwrite command type.</param>
        /// <returns>Returns the Modbus command that corresponds to the provided register type.</returns>
        protected virtual ModbusCommand? GetModbusCommand(string registerType, CommandType type)
        {
            switch (registerType)
            {
                case "Coil":
                    if (type == CommandType.Read || type == CommandType.ReadWrite)
                    {
                        return ModbusCommand.CoilRead;
                    }
                    else if (type == CommandType.Write)
                    {
                        return ModbusCommand.CoilWrite;
                    }

                    break;
                case "Input":
                    if (type == CommandType.Read || type == CommandType.ReadWrite)
                    {
                        return ModbusCommand.InputRegisterRead;
                    }

                    break;
                case "Holding":
                    // Both Read and ReadWrite map to the holding-register read.
                    if (type == CommandType.Read)
                    {
                        return ModbusCommand.HoldingRegisterRead;
                    }
                    else if (type == CommandType.ReadWrite)
                    {
                        return ModbusCommand.HoldingRegisterRead;
                    }
                    else if (type == CommandType.Write)
                    {
                        return ModbusCommand.HoldingRegisterWrite;
                    }

                    break;
            }

            // A null result means this register type does not support the operation. Callers treat
            // null as a failure and skip the operation.
            return null;
        }

        /// <summary>
        /// Converts a setting's data into its more raw state.  This is used to help naturally encapsulate
        /// complex data structures while being able to transfer Modbus data to/from them in an efficient manner.
        /// </summary>
        /// <param name="setting">The setting object that contains embedded derived data structures, such as IBitmap (e.g.)</param>
        /// <returns>Returns an object that represents the setting's raw format.</returns>
        protected virtual object GetRawData(IModbusSetting setting)
        {
            // Bitmaps and nibbles are sent as their integer payload, and every other type is sent
            // as it stands.
            if (setting.DataType == typeof(IBitmap))
            {
                return (setting.Data as IBitmap).Data;
            }
            else if (setting.DataType == typeof(INibble))
            {
                return (setting.Data as INibble).Data;
            }

            return setting.Data;
        }

        /// <summary>
        /// Prepares a provided expression to be evaluated against the available Modbus register settings,
        /// and returns a dictionary data structure of those filtered results.
        /// </summary>
        /// <param name="regex">The regular expression to evaluate the available Modbus register settings.</param>
        /// <returns> Returns a dictionary data structure of available Modbus settings that match the provided
        /// regex expression.</returns>
        protected virtual IDictionary<string, IModbusSetting> GetSettings(Regex regex)
        {
            return this.RegisterMap.AvailableSettings.Where(s => regex.IsMatch(s.Key))
                            .ToDictionary(s => s.Key, s => s.Value);
        }

        /// <summary>
        /// Determines whether this driver's instrument is considered to be a portable/mobile device.
        /// </summary>
        /// <returns>Returns a value indicating whether the instrument is set to a portable mode of operation.</returns>
        protected virtual bool IsPortable()
        {
            bool status = false;
            IModbusSetting productName = this.RegisterMap.GetSetting("Product Name");
            IModbusSetting modelName = this.RegisterMap.GetSetting("Model Name");

            if (productName == null || modelName == null)
            {
                return status;
            }

            string productValue = productName.Data as string;
            string modelValue = modelName.Data as string;
            if (productValue == null || modelValue == null)
            {
                return status;
            }

            // A device counts as portable only when both the product name and the model name
            // contain a listed portable key and value, compared after trimming and upper-casing.
            // The two matches do not have to come from the same pair.
            bool productMatch = this.PortableProductModels.Any(pm => productValue.Trim().ToUpper().Contains(pm.Key));
            bool modelMatch = this.PortableProductModels.Any(pm => modelValue.Trim().ToUpper().Contains(pm.Value));

            if (productMatch && modelMatch)
            {
                status = true;
            }

            return status;
        }

        /// <summary>
        /// Places a provided setting into the connection's receive queue using an available instrument
        /// setting name.
        /// </summary>
        /// <param name="modbusSetting">A friendly name string for an instrument setting available
        /// inside the RegisterMap object.</param>
        /// <param name="retryExcludedException">An exception type that should not be retried if
        /// a modbus operation were to fail.</param>
        /// <returns>Returns an updated setting object read from the instrument.</returns>
        protected virtual IModbusSetting ModbusRead(string modbusSetting, Type retryExcludedException = null)
        {
            IModbusSetting setting = this.RegisterMap.GetSetting(modbusSetting);
            if (setting == null)
            {
                return null;
            }

            return this.ModbusRead(setting, retryExcludedException);
        }

        /// <summary>
        /// Places a provided setting into the connection's receive queue.
        /// </summary>
        /// <param name="modbusSetting">A reference to the setting object that will be communicated, then updated
        /// when the device replies.</param>
        /// <param name="retryExcludedException">An exception type that should not be retried if
        /// a modbus operation were to fail.</param>
        /// <returns>Returns an updated setting object read from the instrument.</returns>
        protected virtual IModbusSetting ModbusRead(IModbusSetting modbusSetting, Type retryExcludedException = null)
        {
            ModbusCommand? modbusCommand = this.GetModbusCommand(modbusSetting.RegisterType, CommandType.Read);
            if (modbusCommand == null)
            {
                return null;
            }

            IRegister firstRegister = modbusSetting.Registers.FirstOrDefault();
            if (firstRegister == null)
            {
                return null;
            }

            Func<IEnumerable<byte>> tryMethod = delegate ()
            {
                try
                {
                    // Addresses are sent as the offset within the register's block. For example,
                    // register 40123 is sent as 123. The count sent is the number of registers in
                    // the setting.
                    return this.connection.ReadRegisters(modbusCommand.Value, this.ModbusAddress, (ushort)(firstRegister.Number % 10000), (ushort)modbusSetting.Registers.Count, false);
                }
                catch (ModbusOperationException)
                {
                    // A failed read gives no bytes instead of an exception. ConvertBytes then
                    // decodes an empty array.
                    return Enumerable.Empty<byte>();
                }
            };

            byte[] data;

            if (retryExcludedException != null)
            {
                data = this.repeater.Try(tryMethod, retryExcludedException).ToArray();
            }
            else
            {
                data = this.repeater.Try(tryMethod).ToArray();
            }

            object convertedData = this.RegisterMap.ConvertBytes(modbusSetting, data);
            this.SetRawData(modbusSetting, convertedData);

            return modbusSetting;
        }

        /// <summary>
        /// Places multiple settings into the connection's queue belonging to instrument setting names.
        /// </summary>
        /// <param name="settings">A reference to a generic list of setting names to request from the instrument.</param>
        /// <param name="retryExcludedException">An exception type that should not be retried if
        /// a modbus operation were to fail.</param>
        /// <returns>Returns a dictionary data structure of settings that were read from the instrument.</returns>
        protected virtual IDictionary<string, IModbusSetting> ModbusRead(IEnumerable<string> settings, Type retryExcludedException = null)
        {
            var filteredModbusSettings = this.RegisterMap.AvailableSettings
                                    .Join(
                                        settings,
                                        rs => rs.Key,
                                        s => s,
                                        (rs, s) => rs.Value);

            return this.ModbusRead(filteredModbusSettings, retryExcludedException);
        }

        /// <summary>
        /// Places multiple settings into the connection's queue based on a reference to
        /// existing instrument setting objects.
        /// </summary>
        /// <param name="modbusSettings">A reference to the settings that shall be queued in the connection
        /// object.</param>
        /// <param name="retryExcludedException">An exception type that should not be retried if
        /// a modbus operation were to fail.</param>
        /// <returns>Returns a dictionary data structure of settings that were read from the instrument.</returns>
        protected virtual IDictionary<string, IModbusSetting> ModbusRead(IEnumerable<IModbusSetting> modbusSettings, Type retryExcludedException = null)
        {
            var options =
                from s in modbusSettings
                where s != null
                group s by s.Registers.First().Number / 10000 into os
                orderby os.Key
                select new { os.Key, SubGroups = from osg in os group osg by (osg.Registers.First().Number - (os.Key * 10000)) / 1000 into gosg orderby gosg.Key select gosg };

            var orderedSettings = from os in options from og in os.SubGroups select og;

            // At this point we have been able to pull out the setting objects that will be read from the
            // instrument into groups by KeyValuePairs.
            List<IModbusSetting> readSettingResults = new List<IModbusSetting>();
            foreach (var group in orderedSettings)
            {
                List<IModbusSetting> osgList = (from sg in @group orderby sg.Registers.First().Number select sg).ToList();
                List<IModbusSetting> unsortedSettings = new List<IModbusSetting>();
                int numberOfRegistersInGroup = 0;

                for (int i = 0; i < osgList.Count; i++)
                {
                    IModbusSetting sg = osgList[i];
                    if (i > 0)
                    {
                        // Reset group if it is too large, this is done because more registers
                        // need more room for the data being returned by the instrument.  Sometimes
                        // the instrument chokes if more data is asked to be returned than it can
                        // fit in its memory.
                        // Reset group if the registers are not contiguous: e.g. the range of registers are too large.
                        if (numberOfRegistersInGroup > this.MaxNumberOfRegistersToRead ||
                            (sg.Registers.First().Number - unsortedSettings.Last().Registers.Last().Number) > this.MaxDistanceBetweenRegistersToRead)
                        {
                            readSettingResults.AddRange(this.ReadRegisters(unsortedSettings.ToArray(), retryExcludedException));
                            unsortedSettings.Clear();
                            numberOfRegistersInGroup = 0;
                        }
                    }

                    // Add current setting to list, and keep track of how many registers
                    // are being asked for by the instrument.
                    unsortedSettings.Add(sg);
                    numberOfRegistersInGroup += sg.Registers.Count;
                }

                // After going through each setting in a group of modbus settings
                // and we have numerous lists to be communicated to the instrument,
                // pass the settings off to be read from the instrument.
                readSettingResults.AddRange(this.ReadRegisters(unsortedSettings.ToArray(), retryExcludedException));
            }

            // By the time we have reached this part of the code, we should
            // have read all of the instrument settings off of the device,
            // and those settings have been updated to include the replied
            // data of the instrument.
            return readSettingResults.ToDictionary(cs => cs.Name, cs => cs);
        }

        /// <summary>
        /// Reads a list of instrument settings from its registers.
        /// </summary>
        /// <param name="orderedSettings">The list of instrument settings to read, the
        /// list of settings reads from the first setting's first register number up
        /// to and through the last setting's last register number.</param>
        /// <param name="retryExcludedException">An exception type that should not be retried if
        /// a modbus operation were to fail.</param>
        /// <returns>Returns a list of instrument settings with updated Data properties.</returns>
        protected virtual IEnumerable<IModbusSetting> ReadRegisters(IModbusSetting[] orderedSettings, Type retryExcludedException = null)
        {
            List<IModbusSetting> returnList = new List<IModbusSetting>();

            // A single read command is used for the whole batch, so every setting in the batch
            // must share the first setting's register type. Batching by register block keeps that
            // true.
            ModbusCommand? modbusCommand = this.GetModbusCommand(orderedSettings.First().RegisterType, CommandType.Read);
            if (modbusCommand == null)
            {
                return null;
            }

            // The actual number of registers that we must ask for.  Different from orderedSettings list count,
            // because we are communicating the range of registers first to last. This way we are grouping
            // register communication across device settings in order to minimize the number of writes we demand
            // from the instrument.
            IRegister firstRegister = orderedSettings.First().Registers.First();
            IRegister lastRegister = orderedSettings.Last().Registers.Last();
            // Registers in the gaps are requested too. For example, settings at 40010 and at
            // 40015-40016 give a read of 7 registers starting at 40010.
            int registerCount = (lastRegister.Number - firstRegister.Number) + 1;

            Func<IEnumerable<byte>> tryMethod = delegate ()
            {
                try
                {
                    return this.connection.ReadRegisters(modbusCommand.Value, this.ModbusAddress, (ushort)(firstRegister.Number % 10000), (ushort)registerCount, false);
                }
                catch (ModbusOperationException)
                {
                    return Enumerable.Empty<byte>();
                }
            };

            byte[] rawData;

            if (retryExcludedException != null)
            {
                rawData = this.repeater.Try(tryMethod, retryExcludedException).ToArray();
            }
            else
            {
                rawData = this.repeater.Try(tryMethod).ToArray();
            }

            foreach (IModbusSetting modbusSetting in orderedSettings)
            {
                if (modbusCommand.Value == ModbusCommand.CoilRead)
                {
                    // Get the byte number in array where current setting is held; the reply starts at the batch's first coil
                    var registerNumber = modbusSetting.Registers.First().Number - firstRegister.Number;
                    int arrayIndex = registerNumber / 8;
                    int currentBit = rawData[arrayIndex];

                    // Get the bit position within byte
                    int bitPositionInByte = registerNumber % 8;
                    int bitMask = (int)Math.Pow(2, bitPositionInByte);
                    bool data = (currentBit & bitMask) == bitMask ? true : false;

                    modbusSetting.Data = data;
                    returnList.Add(modbusSetting);
                }
                else
                {
                    List<byte> dataList = new List<byte>();

                    foreach (IRegister register in modbusSetting.Registers)
                    {
                        int index = (register.Number - firstRegister.Number) * 2;
                        // Registers that fall outside a short or empty reply are skipped, so the
                        // setting is decoded from fewer bytes.
                        if ((index + 1) < rawData.Length)
                        {
                            dataList.Add(rawData[index]);
                            dataList.Add(rawData[index + 1]);
                        }
                    }

                    returnList.Add(modbusSetting);
                    object convertedData = this.RegisterMap.ConvertBytes(modbusSetting, dataList.ToArray());
                    this.SetRawData(modbusSetting, convertedData);
                }
            }

            return returnList;
        }

        /// <summary>
        /// Sets the provided data as the setting's Data property.
        /// </summary>
        /// <param name="setting">The setting referenced to receive the new data.</param>
        /// <param name="data">The data to be assigned to the setting.</param>
        protected virtual void SetRawData(IModbusSetting setting, object data)
        {
            if (setting.DataType == typeof(IBitmap))
            {
                (setting.Data as IBitmap).Data = (int)data;
                return;
            }

            if (setting.DataType == typeof(INibble))
            {
                (setting.Data as INibble).Data = (int)data;
                return;
            }

            setting.Data = data;
        }

        /// <summary>
        /// Optionally writes a command to the command register if the setting is either written to within
        /// the holding register range of 40000 - 40999, or if the setting that was wrote to is the "Data Set".
        /// </summary>
        /// <param name="setting">The setting that was previously written to the device.</param>
        /// <param name="retryExcludedException">An exception type that should not be retried if
        /// a modbus operation were to fail.</param>
        /// <returns>Returns a value indicating whether the command was a success.</returns>
        protected virtual bool WriteCommandRegister(IModbusSetting setting, Type retryExcludedException = null)
        {
            IRegister firstRegister = setting.Registers.FirstOrDefault();
            bool queued = false;

            if (firstRegister == null)
            {
                return queued;
            }

            IModbusSetting commandRegister = this.RegisterMap.GetSetting("Command Register");

            // Must write Set Clock Command to command register if the Data Set register is written to.
            string settingName = setting.Name.ToUpper();
            // Record Number and Record Index need no follow-up command and report success.
            if (settingName == "RECORD NUMBER" ||
                settingName == "RECORD INDEX")
            {
                queued = true;
            }
            else if (settingName == "DATA SET")
            {
                commandRegister.Data = (uint)CommandRegister.SetClock;
                queued = this.Write(commandRegister, retryExcludedException);
                System.Threading.Thread.Sleep(this.ClockCommandDelay);
            }
            else if (firstRegister.Number < 41000)
            {
                // Must write Refresh Command to command register if the register is in the holding register range
                commandRegister.Data = (uint)CommandRegister.Refresh;
                queued = this.Write(commandRegister, retryExcludedException);
                System.Threading.Thread.Sleep(this.DefaultCommandDelay);
            }
            else if (firstRegister.Number > 39999 && firstRegister.Number < 50000)
            {
                // Must write Save All To EEPROM to command register after writing to any register in the 4xxxx range
                commandRegister.Data = (uint)CommandRegister.SaveAll4xxxxRegistersToEeprom;
                queued = this.Write(commandRegister, retryExcludedException);
                System.Threading.Thread.Sleep(this.DefaultCommandDelay);
            }

            return queued;
        }

        /// <summary>
        /// Places a setting into connection's dataTransmitQueue using instrument setting objects.
        /// </summary>
        /// <param name="modbusSetting">A reference to the setting object that will be removed from the queue and communicated
        /// to the instrument.</param>
        /// <param name="retryExcludedException">An exception type that should not be retried if
        /// a modbus operation were to fail.</param>
        /// <returns>Returns a successful value indicating whether the setting was written to the instrument (not whether the
        /// setting's underlying value was accepted by the instrument.</returns>
        protected virtual bool ModbusWrite(IModbusSetting modbusSetting, Type retryExcludedException = null)
        {
            IRegister firstRegister = modbusSetting.Registers.FirstOrDefault();
            if (firstRegister == null)
            {
                return false;
            }

            bool settingObjectWriteStatus = this.WriteRegister(modbusSetting, retryExcludedException);

            // Must ignore the command register for the following procedure because
            // we are already writing the command register as a separate task.
            // Example: Once the command register is written, there is nothing
            // left to be done.
            if (modbusSetting.Name.ToUpper() == "COMMAND REGISTER")
            {
                return true;
            }

            // Our current objective is to write to the Command Register if one is needed.  There are certain
            // scenarios where we will need to execute a command in the instrument in order for the value
            // we just wrote to be accepted by the instrument and take effect.  Those scenarios involve
            // writing to the "Data Set" DateTime object, or writing the any Modbus setting that belongs to
            // 40000 - 40999 register range.  Writing to these Modbus settings requires a Set Clock command,
            // or a Save All To EEPROM command.  This behavior is exempt for Modbus settings that are behind
            // the 40001 and 30001 range because in those cases communicating the underlying setting data
            // will immediately take effect without the need for an additional command.

            bool commandRegisterWriteStatus = this.WriteCommandRegister(modbusSetting, retryExcludedException);

            // Return an aggregate of both statuses
            return commandRegisterWriteStatus && settingObjectWriteStatus;
        }

        /// <summary>
        /// Places a setting into connection's dataTransmitQueue using instrument setting objects.
        /// </summary>
        /// <param name="setting">A reference to the setting object that will be removed from the queue and communicated
        /// to the instrument.</param>
        /// <param name="retryExcludedException">An exception type that should not be retried if
        /// a modbus operation were to fail.</param>
        /// <returns>Returns a successful value indicating whether the setting was written to the instrument (not whether the
        /// setting's underlying value was accepted by the instrument.</returns>
        protected virtual bool WriteRegister(IModbusSetting setting, Type retryExcludedException = null)
        {
            if (setting == null)
            {
                return false;
            }

            ModbusCommand? modbusCommand = this.GetModbusCommand(setting.RegisterType, CommandType.Write);
            if (modbusCommand == null)
            {
                return false;
            }

            IRegister firstRegister = setting.Registers.FirstOrDefault();
            if (firstRegister == null)
            {
                return false;
            }

            // Get data bytes that are in correct order based on the options available per a setting.
            object rawData = this.GetRawData(setting);
            byte[] data = this.RegisterMap.ConvertToBytes(setting, rawData);

            for (int i = 0; i < setting.Registers.Count; i++)
            {
                var register = setting.Registers[i];
                // Each register takes two bytes, in the order ConvertToBytes gives them. The
                // converted data must hold at least twice as many bytes as there are registers.
                byte firstByte = data[i * 2];
                byte secondByte = data[(i * 2) + 1];

                Func<byte[]> tryMethod = delegate ()
                {
                    try
                    {
                        // Each register is written by its own request. If one fails, the method
                        // returns at once, and the registers written before it keep their new
                        // values.
                        return this.connection.WriteRegister(modbusCommand.Value, this.ModbusAddress, (ushort)(register.Number % 10000), firstByte, secondByte);
                    }
                    catch (ModbusOperationException)
                    {
                        return null;
                    }
                };

                byte[] status;
                if (retryExcludedException != null)
                {
                    status = this.repeater.Try(tryMethod, retryExcludedException);
                }
                else
                {
                    status = this.repeater.Try(tryMethod);
                }

                if (status == null)
                {
                    return false;
                }
            }

            // We should now be done and successful.
            return true;
        }
    }
}
