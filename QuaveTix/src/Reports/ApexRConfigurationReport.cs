/*
 * Builds a printable configuration report for one instrument from an ApexRDDTPConfigViewModel,
 * using a layout of Telerik report sections and text boxes held in the fields below. The
 * constructor builds the layout, sets the report font, fills the report once through LoadData, and
 * subscribes to the view model's InstrumentUpdated event. After that, each raised update runs
 * LoadData again with the same view model, so one report object shows the instrument's latest
 * state rather than a snapshot. The view model's event then holds a reference to this report, so
 * the report stays reachable while it remains subscribed.
 */
using System;
using QuaveTix.ViewModels.ConfigFiles;
namespace QuaveTix.Reports
{
    public partial class ApexRConfigurationReport : Telerik.Reporting.Report
    {
        /// <summary>
        /// Detail, header and footer sections that hold the text boxes; the boxes become visible
        /// output only once placed in one of these sections' item collections.
        /// </summary>
        private Telerik.Reporting.DetailSection detail;
        private Telerik.Reporting.TextBox textBox1;
        private Telerik.Reporting.TextBox textBox2;
        private Telerik.Reporting.TextBox textBox3;
        private Telerik.Reporting.TextBox textBox4;
        private Telerik.Reporting.ReportFooterSection reportFooterSection1;
        private Telerik.Reporting.PageHeaderSection pageHeaderSection1;
        /// <summary>
        /// These header controls are public, unlike most of the layout, so code outside the class
        /// can set the logo, report name, date, page and certification status directly on a built
        /// report. As fields they are null until created, so they may only be used after
        /// construction.
        /// </summary>
        public Telerik.Reporting.PictureBox pictureBoxLogo;
        public Telerik.Reporting.TextBox ReportNameLabel;
        public Telerik.Reporting.TextBox ReportDateLabel;
        public Telerik.Reporting.TextBox ReportName;
        public Telerik.Reporting.TextBox ReportDateValue;
        public Telerik.Reporting.TextBox ReportPageLabel;
        public Telerik.Reporting.TextBox ReportStatusLabel;
        public Telerik.Reporting.TextBox ReportPageValue;
        public Telerik.Reporting.TextBox CertificationStatus;
        /// <summary>
        /// From here on, most value boxes are paired with a "...Label" box; the label holds the
        /// caption and the unsuffixed box holds the value.
        /// </summary>
        private Telerik.Reporting.ReportHeaderSection reportHeaderSection1;
        private Telerik.Reporting.TextBox SerialNumber;
        private Telerik.Reporting.TextBox SerialNumberLabel;
        private Telerik.Reporting.TextBox MainFirmwareLabel;
        private Telerik.Reporting.TextBox CounterFirmwareLabel;
        private Telerik.Reporting.TextBox DisplayFirmwareLabel;
        private Telerik.Reporting.TextBox EthernetFirmwareLabel;
        private Telerik.Reporting.TextBox ModelName;
        private Telerik.Reporting.TextBox CalibrationDateLabel;
        private Telerik.Reporting.TextBox CalibrationDueLabel;
        private Telerik.Reporting.TextBox RecordsNumberLabel;
        private Telerik.Reporting.TextBox EEPromParamLabel;
        private Telerik.Reporting.TextBox CalDate;
        private Telerik.Reporting.TextBox ModelNameLabel;
        private Telerik.Reporting.TextBox MainFirmware;
        private Telerik.Reporting.TextBox CounterFirmware;
        private Telerik.Reporting.TextBox DisplayFirmware;
        private Telerik.Reporting.TextBox EthernetFirmware;
        private Telerik.Reporting.TextBox EEPromParam;
        private Telerik.Reporting.TextBox RecordCount;
        private Telerik.Reporting.TextBox CalDue;
        private Telerik.Reporting.TextBox SampleTimeLabel;
        private Telerik.Reporting.TextBox SampleTime;
        private Telerik.Reporting.TextBox DelayTime;
        private Telerik.Reporting.TextBox DelayTimeLabel;
        private Telerik.Reporting.TextBox HoldTimeLabel;
        private Telerik.Reporting.TextBox SampleCyclesLabel;
        private Telerik.Reporting.TextBox HoldTime;
        private Telerik.Reporting.TextBox SampleCycles;
        /// <summary>
        /// Column headers for per-channel settings (size, channel enabled, alarm enabled, alarm
        /// high), kept separate from the single-value label and value pairs.
        /// </summary>
        private Telerik.Reporting.TextBox ChannelSizeHeader;
        private Telerik.Reporting.TextBox ChannelEnabledHeader;
        private Telerik.Reporting.TextBox AlarmEnabledHeader;
        private Telerik.Reporting.TextBox AlarmHighHeader;
        private Telerik.Reporting.TextBox FlowRateLabel;
        private Telerik.Reporting.TextBox FlowRate;
        private Telerik.Reporting.TextBox FlowHealthLabel;
        private Telerik.Reporting.TextBox FlowHealth;
        private Telerik.Reporting.TextBox FlowUnitLabel;
        private Telerik.Reporting.TextBox FlowUnit;
        private Telerik.Reporting.TextBox GeneralInformationLabel;
        private Telerik.Reporting.TextBox SampleInformationLabel;
        private Telerik.Reporting.TextBox FlowInformationLabel;
        private Telerik.Reporting.TextBox PhotoDiodeHealthLabel;
        private Telerik.Reporting.TextBox PhotoDiodeHealth;
        private Telerik.Reporting.TextBox PowerSupplyLabel;
        private Telerik.Reporting.TextBox PowerSupply;
        private Telerik.Reporting.TextBox PhotoDiodeInformationLabel;
        private Telerik.Reporting.TextBox DipSwtichPresentLabel;
        private Telerik.Reporting.TextBox DipSwitchPresent;
        private Telerik.Reporting.TextBox ModbusSerialLabel;
        private Telerik.Reporting.TextBox ModbusSerial;
        private Telerik.Reporting.TextBox ModbusSlaveAddressLabel;
        private Telerik.Reporting.TextBox ModbusSlaveAddress;
        private Telerik.Reporting.TextBox DipSwitchInformationLabel;
        private Telerik.Reporting.TextBox ProtocolTypeLabel;
        private Telerik.Reporting.TextBox ProtocolType;
        private Telerik.Reporting.TextBox ProtocolAddressLabel;
        private Telerik.Reporting.TextBox ProtocolAddress;
        private Telerik.Reporting.TextBox ProtocolBaudrateLablel;
        private Telerik.Reporting.TextBox ProtocolBaudRate;
        private Telerik.Reporting.TextBox ProtocolInfoLabel;
        private Telerik.Reporting.TextBox ProtocolStopBitsLabel;
        private Telerik.Reporting.TextBox ProtocolStopBits;
        private Telerik.Reporting.TextBox ProtocolDataBitsLabel;
        private Telerik.Reporting.TextBox ProtocolDataBits;
        private Telerik.Reporting.TextBox ProtocolParityLabel;
        private Telerik.Reporting.TextBox ProtocolParity;
        private Telerik.Reporting.TextBox FastUpdateLabel;
        private Telerik.Reporting.TextBox FastUpdate;
        private Telerik.Reporting.TextBox SWControlRGBLabel;
        private Telerik.Reporting.TextBox SWControlRGB;
        private Telerik.Reporting.TextBox OtherSmartBracketModeLabel;
        private Telerik.Reporting.TextBox OtherSmartBracketMode;
        private Telerik.Reporting.TextBox OtherProtocolInfoLabel;
        private Telerik.Reporting.TextBox LaserCurrentLabel;
        private Telerik.Reporting.TextBox LaserCurrent;
        private Telerik.Reporting.TextBox LaserPowerLabel;
        private Telerik.Reporting.TextBox LaserPower;
        private Telerik.Reporting.TextBox LaserBackgroundLabel;
        private Telerik.Reporting.TextBox LaserBackground;
        private Telerik.Reporting.TextBox LaserInformationLabel;
        private Telerik.Reporting.TextBox LaserPowerSupplyLabel;
        private Telerik.Reporting.TextBox LaserPowerSupply;
        private Telerik.Reporting.TextBox MacAddressLabel;
        private Telerik.Reporting.TextBox MacAddress;
        private Telerik.Reporting.TextBox IpAddressLabel;
        private Telerik.Reporting.TextBox IpAddress;
        private Telerik.Reporting.TextBox EthernetEnabledLabel;
        private Telerik.Reporting.TextBox EthernetEnabled;
        private Telerik.Reporting.TextBox EthernetInfoLabel;
        private Telerik.Reporting.TextBox DHCPEnabledLabel;
        private Telerik.Reporting.TextBox DHCPEnabled;
        private Telerik.Reporting.TextBox SubnetAddressLabel;
        private Telerik.Reporting.TextBox SubnetAddress;
        private Telerik.Reporting.TextBox GatewayAddressLabel;
        private Telerik.Reporting.TextBox GatewayAddress;
        private Telerik.Reporting.TextBox SmartBracketModeLabel;
        private Telerik.Reporting.TextBox SmartBracketMode;
        private Telerik.Reporting.TextBox BracketMacAddressIdLabel;
        private Telerik.Reporting.TextBox BracketMacAddressId;
        private Telerik.Reporting.TextBox SmartBracketLocationLabel;
        private Telerik.Reporting.TextBox SmartBracketLocation;
        private Telerik.Reporting.TextBox SmartBracketInfoLabel;
        private Telerik.Reporting.TextBox CurrentIPAddressLabel;
        private Telerik.Reporting.TextBox CurrentIPAddress;
        private Telerik.Reporting.TextBox NewIPAddressLabel;
        private Telerik.Reporting.TextBox NewIPAddress;
        private Telerik.Reporting.TextBox NewSubnetAddresLabel;
        private Telerik.Reporting.TextBox NewSubnetAddress;
        private Telerik.Reporting.TextBox CurrentSubnetAddressLabel;
        private Telerik.Reporting.TextBox CurrentSubnetAddress;
        private Telerik.Reporting.TextBox CurrentGatewayAddressLabel;
        private Telerik.Reporting.TextBox CurrentGatewayAddress;
        private Telerik.Reporting.TextBox ModbusLocationAddressLabel;
        private Telerik.Reporting.TextBox ModbudLocationAddress;
        private Telerik.Reporting.TextBox ProgramNextBracketLabel;
        private Telerik.Reporting.TextBox ProgramNextBracket;
        private Telerik.Reporting.TextBox NewGatewayAddressLabel;
        private Telerik.Reporting.TextBox NewGatewayAddress;
        private Telerik.Reporting.TextBox NewModbusLocationAddressLabel;
        private Telerik.Reporting.TextBox NewModbusLocationAddress;
        private Telerik.Reporting.TextBox ChannelInfoLalbel;
        private Telerik.Reporting.TextBox textBox5;
        private Telerik.Reporting.TextBox textBox6;
        /// <summary>
        /// Group header and footer pairs; SmartBracketGroup and EthernetSettingsGroup carry names
        /// that match the smart bracket and Ethernet boxes, while the others use generic names.
        /// </summary>
        private Telerik.Reporting.GroupHeaderSection SmartBracketGroup;
        private Telerik.Reporting.GroupFooterSection groupFooterSection;
        private Telerik.Reporting.GroupHeaderSection groupHeaderSection1;
        private Telerik.Reporting.GroupFooterSection groupFooterSection1;
        private Telerik.Reporting.GroupHeaderSection EthernetSettingsGroup;
        private Telerik.Reporting.GroupFooterSection groupFooterSection2;
        private Telerik.Reporting.TextBox PRMRProtocolLabel;
        private Telerik.Reporting.TextBox PRMRProtocolEnabled;
        private Telerik.Reporting.TextBox SensorSerialNumberLabel;
        private Telerik.Reporting.TextBox SensorSerialNumber;
        private Telerik.Reporting.TextBox ModbusDelayLabel;
        private Telerik.Reporting.TextBox ModbusDelay;
        /// <summary>
        /// These four auto-properties are plain storage with language defaults until a caller sets
        /// them: 0, null, false and DateTime.MinValue. Nothing in this constructor or handler reads
        /// or writes them.
        /// </summary>
        public int Number { get; set; }
        public byte[] GeneratedPdf { get; set; }
        public bool PDFGenerated { get; set; }
        public DateTime CreatedOn { get; set; }
        /// <summary>
        /// A null viewmodel throws a NullReferenceException at the event subscription, before
        /// LoadData runs.
        /// </summary>
        public ApexRConfigurationReport(ApexRDDTPConfigViewModel viewmodel)
        {
            //
            // Required for telerik Reporting designer support
            //
            InitializeComponent();
            // Set on the report's root style, so items that do not set their own font use this one
            // through Telerik's style inheritance.
            Style.Font.Name = "Arial Unicode MS";
            
            // Subscribes before the first load, so any InstrumentUpdated raised from then on
            // reaches OnInstrumentUpdated. Nothing here removes the handler, so later updates keep
            // refreshing this report.
            viewmodel.InstrumentUpdated += OnInstrumentUpdated;
            // The first fill uses the view model passed in, so the report has content even if
            // InstrumentUpdated is never raised. It runs after InitializeComponent, so the layout
            // controls exist when LoadData is called.
            LoadData(viewmodel);
        }
        /// <summary>
        /// Refreshes the report's content whenever the subscribed view model reports a change. It
        /// takes the data source from the event's sender rather than from a stored field, so it
        /// holds no reference to the view model of its own.
        /// </summary>
        private void OnInstrumentUpdated(object sender, EventArgs e)
        {
            // The "as" cast yields null rather than throwing when the sender is null or of another
            // type.
            ApexRDDTPConfigViewModel viewmodel = sender as ApexRDDTPConfigViewModel;
            // A null or foreign sender is ignored, so the report keeps its last loaded content
            // instead of failing inside the event.
            if(viewmodel != null)
            {
                // Reloads every value from the current view model state. Because the event runs on
                // whatever thread raises it, the reload happens on that same thread.
                LoadData(viewmodel);
            }
        }
    }
}
