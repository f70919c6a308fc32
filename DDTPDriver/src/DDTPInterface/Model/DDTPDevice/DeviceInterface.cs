using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;

namespace DDTPInterface.Model.DDTPDevice
{
    /// <summary>
    /// Device Interface Object
    /// </summary>
    public class DeviceInterface
    {
        #region Fields
        /// <summary>
        /// Read Command
        /// </summary>
        private const string ReadCommand = "ReadCommand";

        /// <summary>
        /// The channel properties node list.
        /// </summary>
        private readonly XmlNodeList channelProperties;

        /// <summary>
        /// The device configuration.
        /// </summary>
        private readonly XmlDocument deviceConfig = new XmlDocument();

        /// <summary>
        /// DDTP Device Interface
        /// </summary>
        private readonly DDTPInterface ddtpInterface;

        /// <summary>
        /// The properties node list.
        /// </summary>
        private readonly XmlNodeList properties;
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceInterface"/> class.
        /// </summary>
        /// <param name="comPort">
        /// The com port.
        /// </param>
        public DeviceInterface(string comPort)
        {
            this.ddtpInterface = new DDTPInterface(comPort);

            // Exactly one embedded resource must end with this name; none or several makes Single
            // throw and the constructor fails.
            string resource = Assembly.GetExecutingAssembly()
                .GetManifestResourceNames()
                .Single(name => name.EndsWith("DDTPDevice.PropertiesConfig.xml", StringComparison.OrdinalIgnoreCase));
            // If the stream is null, the empty MemoryStream is loaded and XmlDocument.Load throws,
            // so a missing resource still fails construction.
            Stream resourceStream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resource);
            var stream = new MemoryStream();
            if (resourceStream != null)
            {
                resourceStream.CopyTo(stream);
                // Rewind after copying, otherwise Load would start reading at the end of the
                // stream.
                stream.Seek(0, SeekOrigin.Begin);
            }

            this.deviceConfig.Load(stream);
            // Each child element of Main maps a property name (the element name) to its device
            // command (the ReadCommand attribute).
            this.properties = this.deviceConfig.SelectNodes("/Properties/Main/*");
            this.channelProperties = this.deviceConfig.SelectNodes("/Properties/ParticleChannel/*");
        }

        #endregion

        #region Enumerations
        /// <summary>
        /// The apex rxp property enumeration.
        /// </summary>
        public enum ApexRXPProperties
        {
            /// <summary>
            /// The flow offset.
            /// </summary>
            FlowOffset,

            /// <summary>
            /// The open loop.
            /// </summary>
            OpenLoop,

            /// <summary>
            /// The open loop set point.
            /// </summary>
            OpenLoopSetPoint,

            /// <summary>
            /// The temp channel enabled.
            /// </summary>
            TemperatureChannelEnabled,

            /// <summary>
            /// The channel enabled.
            /// </summary>
            RelativeHumidityChannelEnabled,

            TemperatureEnableSetting,

            RelativeHumidityEnableSetting,
        }

        /// <summary>
        /// The particle channel enumeration.
        /// </summary>
        public enum ParticleChannelProperties
        {
            /// <summary>
            /// The data.
            /// </summary>
            Data,

            /// <summary>
            /// The label.
            /// </summary>
            Label,

            /// <summary>
            /// The enabled.
            /// </summary>
            Enabled,

            /// <summary>
            /// The units.
            /// </summary>
            Units,

            /// <summary>
            /// The threshold.
            /// </summary>
            Threshold,

            /// <summary>
            /// The threshold alarm enabled.
            /// </summary>
            ThresholdAlarmEnabled,

            /// <summary>
            /// The threshold alarm high.
            /// </summary>
            ThresholdAlarmHigh,

            /// <summary>
            /// The threshold alarm low.
            /// </summary>
            ThresholdAlarmLow,

            Active,

            AlarmEnable,

            AlarmHi,
        }

        /// <summary>
        /// The properties enumeration.
        /// </summary>
        public enum Properties
        {
            /// <summary>
            /// The calibration service access.
            /// </summary>
            CalibrationServiceAccess,

            /// <summary>
            /// The calibration manufacturing access.
            /// </summary>
            CalibrationManufacturingAccess,

            /// <summary>
            /// The model.
            /// </summary>
            Model,

            /// <summary>
            /// The model type.
            /// </summary>
            ModelType,

            /// <summary>
            /// The serial number.
            /// </summary>
            SerialNumber,

            /// <summary>
            /// The sensor serial number.
            /// </summary>
            SensorSerialNumber,

            /// <summary>
            /// The date time.
            /// </summary>
            DateTime,

            /// <summary>
            /// The date time unix.
            /// </summary>
            DateTimeUnix,

            /// <summary>
            /// The calibration due date.
            /// </summary>
            CalibrationDueDate,

            /// <summary>
            /// The calibration due date unix.
            /// </summary>
            CalibrationDueDateUnix,

            /// <summary>
            /// The last calibration date unix.
            /// </summary>
            LastCalibrationDateUnix,

            /// <summary>
            /// The flow rate.
            /// </summary>
            FlowRate,

            /// <summary>
            /// The flow units.
            /// </summary>
            FlowUnits,

            /// <summary>
            /// The flow value.
            /// </summary>
            FlowValue,

            /// <summary>
            /// The flow alarm high.
            /// </summary>
            FlowAlarmHigh,

            /// <summary>
            /// The flow alarm low.
            /// </summary>
            FlowAlarmLow,

            /// <summary>
            /// The vacuum value.
            /// </summary>
            VacuumValue,

            /// <summary>
            /// The vacuum value mfg.
            /// </summary>
            VacuumValueMfg,

            /// <summary>
            /// The sample time.
            /// </summary>
            SampleTime,

            /// <summary>
            /// The delay.
            /// </summary>
            Delay,

            /// <summary>
            /// The hold time.
            /// </summary>
            HoldTime,

            /// <summary>
            /// The cycles.
            /// </summary>
            Cycles,

            /// <summary>
            /// The laser current.
            /// </summary>
            LaserCurrent,

            /// <summary>
            /// The laser current mfg.
            /// </summary>
            LaserCurrentMfg,

            /// <summary>
            /// The laser current alarm low.
            /// </summary>
            LaserCurrentAlarmLow,

            /// <summary>
            /// The laser current alarm high.
            /// </summary>
            LaserCurrentAlarmHigh,

            /// <summary>
            /// The laser voltage diagnostics enabled.
            /// </summary>
            LaserVoltageDiagnosticsEnabled,

            /// <summary>
            /// The laser power.
            /// </summary>
            LaserPower,

            /// <summary>
            /// The laser power mfg.
            /// </summary>
            LaserPowerMfg,

            /// <summary>
            /// The photo diode health timer.
            /// </summary>
            PhotoDiodeHealthTimer,

            /// <summary>
            /// The laser power alarm low.
            /// </summary>
            LaserPowerAlarmLow,

            /// <summary>
            /// The laser power alarm high.
            /// </summary>
            LaserPowerAlarmHigh,

            /// <summary>
            /// The laser power diagnostics enabled.
            /// </summary>
            LaserPowerDiagnosticsEnabled,

            /// <summary>
            /// The laser power supply.
            /// </summary>
            LaserPowerSupply,

            /// <summary>
            /// The laser power supply mfg.
            /// </summary>
            LaserPowerSupplyMfg,

            /// <summary>
            /// The laser power supply alarm high.
            /// </summary>
            LaserPowerSupplyAlarmHigh,

            /// <summary>
            /// The laser power supply alarm low.
            /// </summary>
            LaserPowerSupplyAlarmLow,

            /// <summary>
            /// The laser background voltage.
            /// </summary>
            LaserBackgroundVoltage,

            /// <summary>
            /// The laser background voltage mfg.
            /// </summary>
            LaserBackgroundVoltageMfg,

            /// <summary>
            /// The laser background voltage alarm low.
            /// </summary>
            LaserBackgroundVoltageAlarmLow,

            /// <summary>
            /// The laser background voltage alarm high.
            /// </summary>
            LaserBackgroundVoltageAlarmHigh,

            /// <summary>
            /// The laser background voltage diagnostics enabled.
            /// </summary>
            LaserBackgroundVoltageDiagnosticsEnabled,

            /// <summary>
            /// The laser pa power supply.
            /// </summary>
            LaserPAPowerSupply,

            /// <summary>
            /// The laser pa power supply mfg.
            /// </summary>
            LaserPAPowerSupplyMfg,

            /// <summary>
            /// The laser pa power supply alarm high.
            /// </summary>
            LaserPAPowerSupplyAlarmHigh,

            /// <summary>
            /// The laser pa power supply alarm low.
            /// </summary>
            LaserPAPowerSupplyAlarmLow,

            /// <summary>
            /// The calibration pwd channel.
            /// </summary>
            CalibrationPWDChannel,

            /// <summary>
            /// The calibration pwd enabled.
            /// </summary>
            CalibrationPWDEnabled,

            /// <summary>
            /// The calibration pwd value.
            /// </summary>
            CalibrationPWDValue,

            /// <summary>
            /// The laser life.
            /// </summary>
            LaserLife,

            /// <summary>
            /// The gamma.
            /// </summary>
            Gamma,

            /// <summary>
            /// The gamma detection enable.
            /// </summary>
            GammaDetectionEnable,

            /// <summary>
            /// The gamma threshold.
            /// </summary>
            GammaThreshold,

            /// <summary>
            /// The ip address 0.
            /// </summary>
            IpAddress0,

            /// <summary>
            /// The ip address 1.
            /// </summary>
            IpAddress1,

            /// <summary>
            /// The ip address 2.
            /// </summary>
            IpAddress2,

            /// <summary>
            /// The ip address 3.
            /// </summary>
            IpAddress3,
            
            /// <summary>
            /// The subnet address 0.
            /// </summary>
            SubnetAddress0,

            /// <summary>
            /// The subnet address 1.
            /// </summary>
            SubnetAddress1,

            /// <summary>
            /// The subnet address 2.
            /// </summary>
            SubnetAddress2,

            /// <summary>
            /// The subnet address 3.
            /// </summary>
            SubnetAddress3,

            /// <summary>
            /// The gateway address 0.
            /// </summary>
            GatewayAddress0,

            /// <summary>
            /// The gateway address 1.
            /// </summary>
            GatewayAddress1,

            /// <summary>
            /// The gateway address 2.
            /// </summary>
            GatewayAddress2,

            /// <summary>
            /// The gateway address 3.
            /// </summary>
            GatewayAddress3,

            /// <summary>
            /// The dhcp enabled.
            /// </summary>
            DHCPEnabled,

            /// <summary>
            /// The ethernet enabled.
            /// </summary>
            EthernetEnabled,

            /// <summary>
            /// The mac address 0.
            /// </summary>
            MacAddress0,

            /// <summary>
            /// The mac address 1.
            /// </summary>
            MacAddress1,

            /// <summary>
            /// The mac address 2.
            /// </summary>
            MacAddress2,

            /// <summary>
            /// The mac address 3.
            /// </summary>
            MacAddress3,

            /// <summary>
            /// The mac address 4.
            /// </summary>
            MacAddress4,

            /// <summary>
            /// The mac address 5.
            /// </summary>
            MacAddress5,

            /// <summary>
            /// The dhcp ip address 0.
            /// </summary>
            DHCPIpAddress0,

            /// <summary>
            /// The dhcp ip address 1.
            /// </summary>
            DHCPIpAddress1,

            /// <summary>
            /// The dhcp ip address 2.
            /// </summary>
            DHCPIpAddress2,

            /// <summary>
            /// The dhcp ip address 3.
            /// </summary>
            DHCPIpAddress3,

            /// <summary>
            /// The dhcp subnet address 0.
            /// </summary>
            DHCPSubnetAddress0,

            /// <summary>
            /// The dhcp subnet address 1.
            /// </summary>
            DHCPSubnetAddress1,

            /// <summary>
            /// The dhcp subnet address 2.
            /// </summary>
            DHCPSubnetAddress2,

            /// <summary>
            /// The dhcp subnet address 3.
            /// </summary>
            DHCPSubnetAddress3,

            /// <summary>
            /// The dhcp gateway address 0.
            /// </summary>
            DHCPGatewayAddress0,

            /// <summary>
            /// The dhcp gateway address 1.
            /// </summary>
            DHCPGatewayAddress1,

            /// <summary>
            /// The dhcp gateway address 2.
            /// </summary>
            DHCPGatewayAddress2,

            /// <summary>
            /// The dhcp gateway address 3.
            /// </summary>
            DHCPGatewayAddress3,

            /// <summary>
            /// The flip screen enabled.
            /// </summary>
            FlipScreenEnabled,

            /// <summary>
            /// The flip cycles screen.
            /// </summary>
            FlipCyclesScreen,

            /// <summary>
            /// The flip data screens.
            /// </summary>
            FlipDataScreens,

            /// <summary>
            /// The screen channel list.
            /// </summary>
            ScreenChannelList,

            /// <summary>
            /// The smart bracket enabled.
            /// </summary>
            SmartBracketEnabled,

            /// <summary>
            /// The smart bracket location.
            /// </summary>
            SmartBracketLocation,

            /// <summary>
            /// The smart bracket mac id.
            /// </summary>
            SmartBracketMACID,

            /// <summary>
            /// The ethernet supported.
            /// </summary>
            EthernetSupported,

            /// <summary>
            /// The firmware version.
            /// </summary>
            FirmwareVersion,

            /// <summary>
            /// The build number.
            /// </summary>
            BuildNumber,

            /// <summary>
            /// The max number enableable channels.
            /// </summary>
            MaxNumberEnableableChannels,

            /// <summary>
            /// The instrument un locked.
            /// </summary>
            InstrumentUnLocked,

            /// <summary>
            /// The pass word.
            /// </summary>
            PassWord,

            /// <summary>
            /// The pass code.
            /// </summary>
            PassCode,

            /// <summary>
            /// The buffer record count.
            /// </summary>
            BufferRecordCount,

            /// <summary>
            /// The start laser.
            /// </summary>
            StartLaser,

            /// <summary>
            /// The stop laser.
            /// </summary>
            StopLaser,

            /// <summary>
            /// The ethernet reset.
            /// </summary>
            EthernetReset,

            /// <summary>
            /// The device options.
            /// </summary>
            DeviceOptions,

            /// <summary>
            /// The even sw control.
            /// </summary>
            EvenSWControlRGBValue0,

            /// <summary>
            /// The even sw control.
            /// </summary>
            EvenSWControlRGBValue1,

            /// <summary>
            /// The even sw control.
            /// </summary>
            EvenSWControlRGBValue2,

            /// <summary>
            /// The odd sw control.
            /// </summary>
            OddSWControlRGBValue0,

            /// <summary>
            /// The odd sw control.
            /// </summary>
            OddSWControlRGBValue1,

            /// <summary>
            /// The odd sw control.
            /// </summary>
            OddSWControlRGBValue2,

            /// <summary>
            /// The dip switch present.
            /// </summary>
            DipSwitchPresent,

            /// <summary>
            /// The protocol type.
            /// </summary>
            ProtocolType,

            /// <summary>
            /// The serial protocol address.
            /// </summary>
            SerialProtocolAddress,

            /// <summary>
            /// The serial protocol baudrate.
            /// </summary>
            SerialProtocolBaudrate,

            /// <summary>
            /// The serial protocol data bits.
            /// </summary>
            SerialProtocolDataBits,

            /// <summary>
            /// The serial protocol stop bits.
            /// </summary>
            SerialProtocolStopBits,

            /// <summary>
            /// The serial protocol parity.
            /// </summary>
            SerialProtocolParity,

            /// <summary>
            /// The ddtp protocol modbusdelay.
            /// </summary>
            DDTP_PROTOCOL_MODBUSDELAY,

            /// <summary>
            /// The dip switch value.
            /// </summary>
            DipSwitchValue,

            /// <summary>
            /// The pms mode enabled.
            /// </summary>
            PMSModeEnabled,

            /// <summary>
            /// The max sample time.
            /// </summary>
            MaxSampleTime,

            /// <summary>
            /// The buffer size.
            /// </summary>
            BufferSize,

            /// <summary>
            /// The multicast discovery address 0.
            /// </summary>
            MulticastDiscoveryAddress0,

            /// <summary>
            /// The multicast discovery address 1.
            /// </summary>
            MulticastDiscoveryAddress1,

            /// <summary>
            /// The multicast discovery address 2.
            /// </summary>
            MulticastDiscoveryAddress2,

            /// <summary>
            /// The multicast discovery address 3.
            /// </summary>
            MulticastDiscoveryAddress3,

            /// <summary>
            /// The mr mode enabled.
            /// </summary>
            MRModeEnabled,

            /// <summary>
            /// The device status.
            /// </summary>
            DeviceStatus,

            /// <summary>
            /// The start stop instrument.
            /// </summary>
            StartStopInstrument,

            /// <summary>
            /// The sample time stamp unix.
            /// </summary>
            SampleTimeStampUnix,

            /// <summary>
            /// The sample time rercords.
            /// </summary>
            SampleTimeRercords,

            /// <summary>
            /// The record status.
            /// </summary>
            RecordStatus,

            /// <summary>
            /// The record new.
            /// </summary>
            RecordNew,

            /// <summary>
            /// The record count 01.
            /// </summary>
            RecordCount01,

            /// <summary>
            /// The record count 02.
            /// </summary>
            RecordCount02,

            /// <summary>
            /// The record count 03.
            /// </summary>
            RecordCount03,

            /// <summary>
            /// The record count 04.
            /// </summary>
            RecordCount04,

            /// <summary>
            /// The record count 05.
            /// </summary>
            RecordCount05,

            /// <summary>
            /// The record count 06.
            /// </summary>
            RecordCount06,

            /// <summary>
            /// The record count 07.
            /// </summary>
            RecordCount07,

            /// <summary>
            /// The record count 08.
            /// </summary>
            RecordCount08,

            /// <summary>
            /// The real time stamp unix.
            /// </summary>
            RealTimeStampUnix,

            /// <summary>
            /// The real time count 01.
            /// </summary>
            RealTimeCount01,

            /// <summary>
            /// The real time count 02.
            /// </summary>
            RealTimeCount02,

            /// <summary>
            /// The real time count 03.
            /// </summary>
            RealTimeCount03,

            /// <summary>
            /// The real time count 04.
            /// </summary>
            RealTimeCount04,

            /// <summary>
            /// The real time count 05.
            /// </summary>
            RealTimeCount05,

            /// <summary>
            /// The real time count 06.
            /// </summary>
            RealTimeCount06,

            /// <summary>
            /// The real time count 07.
            /// </summary>
            RealTimeCount07,

            /// <summary>
            /// The real time count 08.
            /// </summary>
            RealTimeCount08,

            /// <summary>
            /// The health parameter.
            /// </summary>
            HealthParameter,

            /// <summary>
            /// The clear data buffer.
            /// </summary>
            ClearDataBuffer,

            /// <summary>
            /// The hard save.
            /// </summary>
            HardSave,

            /// <summary>
            /// The laser pa power supply set.
            /// </summary>
            LaserPAPowerSupplySet,

            /// <summary>
            /// The laser power supply set.
            /// </summary>
            LaserPowerSupplySet,

            /// <summary>
            /// The hysteresis enable.
            /// </summary>
            HysteresisEnable,

            /// <summary>
            /// The hysteresis type.
            /// </summary>
            HysteresisType,

            /// <summary>
            /// The hysteresis supply voltage.
            /// </summary>
            HysteresisSupplyVoltage,

            /// <summary>
            /// The hysteresis pullup resistor.
            /// </summary>
            HysteresisPullupResistor,

            /// <summary>
            /// The hysteresis input resistor.
            /// </summary>
            HysteresisInputResistor,

            /// <summary>
            /// The hysteresis hysteresis resistor.
            /// </summary>
            HysteresisHysteresisResistor,

            /// <summary>
            /// The location ip address read 0.
            /// </summary>
            LocationIPAddressRead0,

            /// <summary>
            /// The location ip address read 1.
            /// </summary>
            LocationIPAddressRead1,

            /// <summary>
            /// The location ip address read 2.
            /// </summary>
            LocationIPAddressRead2,

            /// <summary>
            /// The location ip address read 3.
            /// </summary>
            LocationIPAddressRead3,

            /// <summary>
            /// The location gateway address read 0.
            /// </summary>
            LocationGatewayAddressRead0,

            /// <summary>
            /// The location gateway address read 1.
            /// </summary>
            LocationGatewayAddressRead1,

            /// <summary>
            /// The location gateway address read 2.
            /// </summary>
            LocationGatewayAddressRead2,

            /// <summary>
            /// The location gateway address read 3.
            /// </summary>
            LocationGatewayAddressRead3,

            /// <summary>
            /// The location subnet address read 0.
            /// </summary>
            LocationSubnetAddressRead0,

            /// <summary>
            /// The location subnet address read 1.
            /// </summary>
            LocationSubnetAddressRead1,

            /// <summary>
            /// The location subnet address read 2.
            /// </summary>
            LocationSubnetAddressRead2,

            /// <summary>
            /// The location subnet address read 3.
            /// </summary>
            LocationSubnetAddressRead3,

            /// <summary>
            /// The location modbus address read.
            /// </summary>
            LocationModbusAddressRead,

            /// <summary>
            /// The location ip address 0.
            /// </summary>
            LocationIPAddress0,

            /// <summary>
            /// The location ip address 1.
            /// </summary>
            LocationIPAddress1,

            /// <summary>
            /// The location ip address 2.
            /// </summary>
            LocationIPAddress2,

            /// <summary>
            /// The location ip address 3.
            /// </summary>
            LocationIPAddress3,

            /// <summary>
            /// The location gateway address 0.
            /// </summary>
            LocationGatewayAddress0,

            /// <summary>
            /// The location gateway address 1.
            /// </summary>
            LocationGatewayAddress1,

            /// <summary>
            /// The location gateway address 2.
            /// </summary>
            LocationGatewayAddress2,

            /// <summary>
            /// The location gateway address 3.
            /// </summary>
            LocationGatewayAddress3,

            /// <summary>
            /// The location subnet address 0.
            /// </summary>
            LocationSubnetAddress0,

            /// <summary>
            /// The location subnet address 1.
            /// </summary>
            LocationSubnetAddress1,

            /// <summary>
            /// The location subnet address 2.
            /// </summary>
            LocationSubnetAddress2,

            /// <summary>
            /// The location subnet address 3.
            /// </summary>
            LocationSubnetAddress3,

            /// <summary>
            /// The location modbus address.
            /// </summary>
            LocationModbusAddress,

            /// <summary>
            /// The mode program next bracket.
            /// </summary>
            ModeProgramNextBracket,

            /// <summary>
            /// The mode smart bracket.
            /// </summary>
            ModeSmartBracket,

            /// <summary>
            /// The mr flow enable.
            /// </summary>
            MRFlowEnable,

            /// <summary>
            /// The flow scalar.
            /// </summary>
            FlowScalar,

            /// <summary>
            /// The flow offset.
            /// </summary>
            FlowOffset,

            /// <summary>
            /// The flow dp voltage.
            /// </summary>
            FlowDPVoltage,

            /// <summary>
            /// The flow diagnostics enabled.
            /// </summary>
            FlowDiagnosticsEnabled,

            /// <summary>
            /// Values from here on have no XML comments; the enum name text, not the number, is
            /// what lookups match against XML element names, so renaming a member changes which
            /// command it resolves to.
            /// </summary>
            MainFirmware,

            CounterFirmware,

            DisplayFirmware,

            EthernetFirmware,

            PowerFirmware,

            FlowControlFirmware,

            MotorControlFirmware,

            MainBuildNumber,

            CounterBuildNumber,

            DisplayBuildNumber,

            EthernetBuildNumber,

            PowerBuildNumbere,

            FlowControlBuildNumber,

            MotorControlBuildNumber,

            DDTP_MANIFOLD_SET_HOME,

            DDTP_MANIFOLD_GO_HOME,

            DDTP_MANIFOLD_MOVE,

            DDTP_MANIFOLD_HOME,

            DDTP_MANIFOLD_MANUAL_MODE,

            DDTP_MANIFOLD_LOCATION,

            DDTP_MANIFOLD_MANUAL_LOCATION,

            DDTP_MANIFOLD_AUTOSTART_MODE,

            DDTP_MANIFOLD_NUM_OF_LOCATIONS,

            DDTP_MANIFOLD_CALIBRATION_MODE,

            DDTP_MANIFOLD_SENSOR_BAUDRATE,

            DDTP_MANIFOLD_SENSOR_DATABITS,

            DDTP_MANIFOLD_SENSOR_STOPBITS,

            DDTP_MANIFOLD_SENSOR_PARITY,

            DDTP_MANIFOLD_SENSOR_ADDRESS,

            DDTP_MANIFOLD_SEQUENCE_INDEX,

            DDTP_MANIFOLD_SEQUENCE_SAMPLE_TIME,

            DDTP_MANIFOLD_SEQUENCE_HOLD_TIME,

            DDTP_MANIFOLD_SEQUENCE_PURGE_TIME,

            DDTP_MANIFOLD_SEQUENCE_LOCATION,

            DDTP_MANIFOLD_SEQUENCE_READY,

            DDTP_MANIFOLD_SEQUENCE_MAX_COUNT,

            DDTP_MANIFOLD_SEQUENCE_CLEAR,

            DDTP_MANIFOLD_VACUUM_CURRENT_VALUE,

            DDTP_MANIFOLD_VACUUM_ENABLE_ALARM,

            DDTP_MANIFOLD_VACUUM_ALARM_HIGH,

            DDTP_MANIFOLD_VACUUM_ALARM_LOW,

            ResetEthernet,

            ALT_HIGH_VAC,

            ALT_LOW_VAC,

            APPENDSEQ_V150USER,

            AUTOSTART,

            BAUDRATE,

            BaudRate,

            BoardConfiguration,

            BracketAddress0,

            BracketAddress1,

            BracketAddress2,

            BracketAddress3,

            BracketEnable,

            BracketFriendlyModbusAddress,

            BracketGateway0,

            BracketGateway1,

            BracketGateway2,

            BracketGateway3,

            BracketLocation,

            BracketMode,

            BracketProgramNext,

            BracketSubnet0,

            BracketSubnet1,

            BracketSubnet2,

            BracketSubnet3,

            CALISTARTSTOP,

            CFG_Max_Number_Of_Channels,

            CURRENTSEQ_V14X,

            CalibrationDateUnix,

            CounterFirmBuildNumber,

            CounterVersion,

            CurrentGatewayAddr00,

            CurrentGatewayAddr01,

            CurrentGatewayAddr02,

            CurrentGatewayAddr03,

            CurrentIPAddr00,

            CurrentIPAddr01,

            CurrentIPAddr02,

            CurrentIPAddr03,

            CurrentSubnetAddr00,

            CurrentSubnetAddr01,

            CurrentSubnetAddr02,

            CurrentSubnetAddr03,

            DATABITS,

            DDTPADDRESS,

            DDTPMODEL,

            DHCOLastAssingedAddr00,

            DHCOLastAssingedAddr01,

            DHCOLastAssingedAddr02,

            DHCOLastAssingedAddr03,

            DHCOLastAssingedGwayAddr00,

            DHCOLastAssingedGwayAddr01,

            DHCOLastAssingedGwayAddr02,

            DHCOLastAssingedGwayAddr03,

            DHCOLastAssingedSubnetAddr00,

            DHCOLastAssingedSubnetAddr01,

            DHCOLastAssingedSubnetAddr02,

            DHCOLastAssingedSubnetAddr03,

            DataBits,

            DeviceAddress,

            DeviceHealth,

            DipSwitchSettings,

            DisplayCFG_Analyze_Selection,

            DisplayCFG_Byte_54,

            DisplayCFG_Byte_55,

            DisplayCFG_Enabled,

            DisplayFirmBuildNumber,

            DisplayVersion,

            EEPROMSAVE_V150USER,

            EEPromParam,

            EnableDHCP,

            EnableEthernet,

            EthernetExists,

            EthernetFirmBuildNumber,

            EthernetVersion,

            FlowRateUnits,

            GOHOME,

            GwayAddr00,

            GwayAddr01,

            GwayAddr02,

            GwayAddr03,

            HOLDTIME_V150USER,

            Helium,

            INCONTROL,

            IPAddr00,

            IPAddr01,

            IPAddr02,

            IPAddr03,

            ISIDLE_V150USER,

            InstrumentDateUnix,

            InstrumentSerialNumber,

            InstrumentVersion,

            InstrumentVersionMinor,

            MANUALLOCATION,

            MAX_SEQUENCES,

            MOVESTEPS,

            MOVETOLOC,

            MacAddr00,

            MacAddr01,

            MacAddr02,

            MacAddr03,

            MacAddr04,

            MacAddr05,

            MainFirmBuildNumber,

            MemoryModified,

            ModbusProtocolDelay,

            MrModeEnabled,

            PARITY,

            PURGETIME,

            PURGETIME_V150USER,

            Parity,

            PrBufferSize,

            PrMaxSampleTime,

            PrMcAddr00,

            PrMcAddr01,

            PrMcAddr02,

            PrMcAddr03,

            PrModeEnabled,

            SAMPLETIME,

            SAMPLETIME_V150USER,

            SAMPLINGSTATUS,

            SEQPOS_V14X,

            SETHOME,

            STARTSTOP,

            STOPBITS,

            SaveValuesCommand,

            SbBracketMode,

            SbCurrentModbusAddress,

            SbGatewayAddr00,

            SbGatewayAddr01,

            SbGatewayAddr02,

            SbGatewayAddr03,

            SbIpAddr00,

            SbIpAddr01,

            SbIpAddr02,

            SbIpAddr03,

            SbProgramNext,

            SbSetModbusAddress,

            SbSubnetAddr00,

            SbSubnetAddr01,

            SbSubnetAddr02,

            SbSubnetAddr03,

            Setup,

            SmartBracketCFG_Function,

            StopBits,

            SubNetAddr00,

            SubNetAddr01,

            SubNetAddr02,

            SubNetAddr03,

            SwitchLocation,

            SwitchMACId,

            VACCUM_SOURCE,

            VAC_ALT_ENABLED,
        }
        #endregion

        #region Indexers

        /// <summary>
        /// The this.
        /// </summary>
        /// <param name="index">
        /// The index.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        public string this[string index]
        {
            // Returns null when the name has no entry in the Main section, without contacting the
            // device.
            get
            {
                string command = this.GetCommand(index);
                if (command == null)
                {
                    return null;
                }

                return this.ddtpInterface.GetProperty(command);
            }

            set
            {
                // An unknown name gives a null command, which is sent as the frame "<|value>".
                string command = this.GetCommand(index);
                this.ddtpInterface.SetProperty(command, value);
            }
        }

        /// <summary>
        /// The this.
        /// </summary>
        /// <param name="channel">
        /// The channel.
        /// </param>
        /// <param name="index">
        /// The index.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        public string this[int channel, string index]
        {
            get
            {
                string command = this.GetCommand(index, true);
                if (command == null)
                {
                    return null;
                }

                // The channel number is appended to the command, for example command "abc" and
                // channel 3 give "abc3 "; the trailing space is removed again in GetProperty.
                return this.ddtpInterface.GetProperty(command + channel.ToString(CultureInfo.InvariantCulture) + " ");
            }

            set
            {
                // No trailing space here; SetProperty does not strip spaces, so one would be sent
                // on the line.
                string command = this.GetCommand(index, true) + channel.ToString(CultureInfo.InvariantCulture);
                this.ddtpInterface.SetProperty(command, value);
            }
        }
        #endregion

        #region methods

        /// <summary>
        /// The close.
        /// </summary>
        public void Close()
        {
            this.ddtpInterface.Close();
        }

        /// <summary>
        /// The apex with pump.
        /// </summary>
        /// <param name="device">
        /// The device.
        /// </param>
        /// <returns>
        /// The apex with pump.
        /// </returns>
        public static bool ApexWithPump(string device)
        {
            // Matching is case-insensitive through ToLower; a null device name throws
            // NullReferenceException.
            switch (device.ToLower())
            {
                case "apexr5p":
                case "apexr3p":
                case "apexr2p":
                case "apexrxp":
                case "apexrbp":
                case "apexr05p":
                case "apexr03p":
                case "apexr02p":
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// The protocol support.
        /// </summary>
        /// <param name="apexWithPump">
        /// The apex with pump.
        /// </param>
        /// <param name="firmware">
        /// The firmware.
        /// </param>
        /// <param name="build">
        /// The build.
        /// </param>
        /// <returns>
        /// The protocol support.
        /// </returns>
        public static bool ProtocolSupport(bool apexWithPump = false, int firmware = 0, int build = 0)
        {
            // Version checks compare firmware first and build only at the exact boundary: firmware
            // 26 build 0 is false, 26 build 1 true, 27 with any build true. Devices with a pump
            // always pass.
            return apexWithPump || firmware > 26 || firmware == 26 && build >= 1;
        }

        /// <summary>
        /// The dhcp support.
        /// </summary>
        /// <param name="apexWithPump">
        /// The apex with pump.
        /// </param>
        /// <param name="firmware">
        /// The firmware.
        /// </param>
        /// <param name="build">
        /// The build.
        /// </param>
        /// <returns>
        /// The dhcp support.
        /// </returns>
        public static bool DHCPSupport(bool apexWithPump = false, int firmware = 0, int build = 0)
        {
            // Same rule at firmware 101 build 2: 101.1 is false, 101.2 and 102.0 are true.
            return apexWithPump || firmware > 101 || firmware == 101 && build >= 2;
        }

        /// <summary>
        /// The gamma support.
        /// </summary>
        /// <param name="apexWithPump">
        /// The apex with pump.
        /// </param>
        /// <param name="firmware">
        /// The firmware.
        /// </param>
        /// <param name="build">
        /// The build.
        /// </param>
        /// <returns>
        /// The gamma support.
        /// </returns>
        public static bool GammaSupport(bool apexWithPump = false, int firmware = 0, int build = 0)
        {
            return apexWithPump || firmware > 101 || firmware == 101 && build >= 2;
        }

        /// <summary>
        /// The mac address support.
        /// </summary>
        /// <param name="apexWithPump">
        /// The apex with pump.
        /// </param>
        /// <param name="firmware">
        /// The firmware.
        /// </param>
        /// <param name="build">
        /// The build.
        /// </param>
        /// <returns>
        /// The mac address support.
        /// </returns>
        public static bool MacAddressSupport(bool apexWithPump = false, int firmware = 0, int build = 0)
        {
            return apexWithPump || firmware > 101 || firmware == 101 && build >= 2;
        }

        /// <summary>
        /// The TRH probe support.
        /// </summary>
        /// <param name="apexWithPump">
        /// The apex with pump.
        /// </param>
        /// <param name="firmware">
        /// The firmware.
        /// </param>
        /// <param name="build">
        /// The build.
        /// </param>
        /// <returns>
        /// The TRH probe support.
        /// </returns>
        public static bool TrhProbeSupport(bool apexWithPump = false, int firmware = 0, int build = 0)
        {
            // True from firmware 107 build 1 upward, or always for devices with a pump.
            return apexWithPump || firmware > 107 || firmware == 107 && build >= 1;
        }

        /// <summary>
        /// The smart mode support.
        /// </summary>
        /// <param name="apexWithPump">
        /// The apex with pump.
        /// </param>
        /// <param name="firmware">
        /// The firmware.
        /// </param>
        /// <param name="build">
        /// The build.
        /// </param>
        /// <returns>
        /// The smart mode support.
        /// </returns>
        public static bool SmartBracketModeSupport(bool apexWithPump = false, int firmware = 0, int build = 0)
        {
            // Devices with a pump pass from 101.1; every device, pump or not, passes from 105.1.
            // So a pump device at 101.0 is false and any device at 105.1 is true.
            return (apexWithPump && (firmware > 101 || (firmware == 101 && build >= 1)))
                   || (firmware > 105 || (firmware == 105 && build >= 1));
        }

        /// <summary>
        /// The mr flow settings support.
        /// </summary>
        /// <param name="firmware">
        /// The firmware.
        /// </param>
        /// <param name="build">
        /// The build.
        /// </param>
        /// <returns>
        /// The mr flow settings support.
        /// </returns>
        public static bool MrFlowSettingsSupport(int firmware = 0, int build = 0)
        {
            // No pump shortcut here: only 105.11 and above pass, so 105.10 is false even for pump
            // devices.
            return firmware > 105 || (firmware == 105 && build >= 11);
        }

        /// <summary>
        /// The modbus delay support.
        /// </summary>
        /// <param name="apexWithPump">
        /// The apex with pump.
        /// </param>
        /// <param name="firmware">
        /// The firmware.
        /// </param>
        /// <returns>
        /// The modbus delay support.
        /// </returns>
        public static bool ModbusDelaySupport(bool apexWithPump = false, int firmware = 0)
        {
            // Build number is ignored: pump devices pass from firmware 105, all devices from 109.
            return (apexWithPump && (firmware >= 105)) || (((firmware >= 109)));
        }

        /// <summary>
        /// The get command.
        /// </summary>
        /// <param name="index">
        /// The index.
        /// </param>
        /// <returns>
        /// The get command.
        /// </returns>
        private string GetCommand(ParticleChannelProperties index)
        {
            // Matches the first element whose name equals the enum name exactly (case-sensitive);
            // a name with no element gives null, and an element without the attribute gives an
            // empty string.
            return this.channelProperties.Cast<XmlElement>().Where(xmlElement => xmlElement.Name == index.ToString()).Select(xmlElement => xmlElement.GetAttribute(ReadCommand)).FirstOrDefault();
        }

        /// <summary>
        /// The get command.
        /// </summary>
        /// <param name="index">
        /// The index.
        /// </param>
        /// <returns>
        /// The get command.
        /// </returns>
        private string GetCommand(Properties index)
        {
            return this.properties.Cast<XmlElement>().Where(xmlElement => xmlElement.Name == index.ToString()).Select(xmlElement => xmlElement.GetAttribute(ReadCommand)).FirstOrDefault();
        }

        /// <summary>
        /// The get command.
        /// </summary>
        /// <param name="index">
        /// The index.
        /// </param>
        /// <param name="channel">
        /// The channel.
        /// </param>
        /// <returns>
        /// The get command.
        /// </returns>
        private string GetCommand(string index, bool channel)
        {
            // The channel flag only selects this overload to search the ParticleChannel section;
            // its value is not otherwise used.
            return this.channelProperties.Cast<XmlElement>().Where(xmlElement => xmlElement.Name == index.ToString()).Select(xmlElement => xmlElement.GetAttribute(ReadCommand)).FirstOrDefault();
        }

        /// <summary>
        /// The get command.
        /// </summary>
        /// <param name="index">
        /// The index.
        /// </param>
        /// <returns>
        /// The get command.
        /// </returns>
        private string GetCommand(string index)
        {
            // A numeric key is the number of a Properties member.
            if (int.TryParse(index, NumberStyles.None, CultureInfo.InvariantCulture, out int number))
            {
                return this.GetCommand((Properties)number);
            }

            return this.properties.Cast<XmlElement>().Where(xmlElement => xmlElement.Name == index.ToString()).Select(xmlElement => xmlElement.GetAttribute(ReadCommand)).FirstOrDefault();
        }
        #endregion
    }
}
