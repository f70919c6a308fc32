/*
 * Builds a Telerik report describing a manifold instrument's configuration and renders it to PDF.
 * The constructor lays out every item through InitializeComponent, fills their text through
 * LoadData from the view model's Settings and Instrument plus WPF application resources, then
 * subscribes to two view model events. InstrumentUpdated reruns LoadData so all values are
 * rewritten, while SequencesLoaded only flips the header status to the completed label. Sequence
 * table rows come from whatever is assigned to Data, and ConvertSequencesToReportSequences maps
 * view model sequences into row objects for that. GeneratePdfReport renders a given report
 * instance and stores the bytes, a UTC timestamp and a success flag on that instance.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using Telerik.Reporting;
using Telerik.Reporting.Drawing;
using System.Windows;
using QuaveTix.ViewModels.ConfigFiles;
using QuaveTix.ViewModels;

namespace QuaveTix.Reports
{
    /// <summary>
    /// Report describing the configuration of a manifold instrument.
    /// </summary>
    public class ManifoldConfigurationReport : Telerik.Reporting.Report
    {
        /// <summary>
        /// The view model must be non-null and Application.Current must exist, since LoadData
        /// dereferences both before any event is wired.
        /// </summary>
        public ManifoldConfigurationReport(ManifoldDDTPConfigViewModel viewmodel)
        {
            //
            // Required for telerik Reporting designer support
            //
            InitializeComponent();
            // Set on the report's root style, which child items inherit. The designer code sets
            // font size and bold on some items but never a font name, so this name reaches every
            // text box.
            Style.Font.Name = "Arial Unicode MS";
            // Runs once before subscribing, so the report is fully populated even if neither event
            // is ever raised.
            this.LoadData(viewmodel);
            // Subscribing stores delegates to this report in the view model's event lists, so the
            // view model keeps the report reachable while the handlers stay attached.
            viewmodel.SequencesLoaded += OnSequencesLoaded;
            viewmodel.InstrumentUpdated += OnInstrumentUpdated;
        }

        /// <summary>
        /// Handler for update after Initalization
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnInstrumentUpdated(object sender, EventArgs e)
        {
            // Any sender that is not this view model type is ignored without an error, leaving the
            // report as it was.
            ManifoldDDTPConfigViewModel viewModel = sender as ManifoldDDTPConfigViewModel;
            if(viewModel != null)
            {
                // A full reload replaces every label and value, including the certification
                // status, which is recomputed from ManifoldSequencesCompleted.
                LoadData(viewModel);
            }
        }

        /// <summary>
        /// Handler an event that the sequences have loaded so that we can change the status.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnSequencesLoaded(object sender, EventArgs e)
        {
            // Overrides the loading status that LoadData sets when ManifoldSequencesCompleted is
            // false. No settings are read here; the raising of the event alone marks completion.
            CertificationStatus.Value = (string)Application.Current.TryFindResource("Label_Completed");
        }

        /// <summary>
        /// Load data that will be rendered into the report from the view model.
        /// </summary>
        public void LoadData(ManifoldDDTPConfigViewModel viewModel)
        {
            // The name uses local time. For example, serial "A123" with a Label_Report of "Report"
            // gives "2024-03-05 A123 LORLEDOR Report". CreatedOn in GeneratePdfReport is taken in
            // UTC instead.
            this.DocumentName = $"{DateTime.Now.ToString("yyyy-MM-dd")} {viewModel.Instrument.SerialNumber} LORLEDOR {Application.Current.TryFindResource("Label_Report")}";
            // TryFindResource returns null for a missing key, so the cast yields null and the box
            // shows nothing. The designer's placeholder text such as "Label_Name" is replaced
            // either way.
            ReportNameLabel.Value = (string)Application.Current.TryFindResource("Label_Name");
            ReportName.Value = (string)Application.Current.TryFindResource("Label_DDTP_Customer_Manifold_Report_Name");
            ReportDateLabel.Value = (string)Application.Current.TryFindResource("Label_Created_On");
            // Uses the local clock and the current culture's short date pattern, so the printed
            // date format follows the machine's culture.
            ReportDateValue.Value = DateTime.Now.ToShortDateString();
            ReportStatusLabel.Value = (string)Application.Current.TryFindResource("Label_Status");
            ReportPageLabel.Value = (string)Application.Current.TryFindResource("Report_Generic_Page");
            
            // Produces a Telerik expression rather than plain text. With a resource value of "of",
            // page 2 of 3 renders as "2 of 3". This replaces the designer's default expression.
            ReportPageValue.Value = $"= PageNumber + ' {Application.Current.TryFindResource("Report_Generic_Page_X_of_X")} ' + PageCount";
            // Shows the loading label until sequences are complete. OnSequencesLoaded later
            // switches it to the completed label without rerunning LoadData.
            CertificationStatus.Value = (viewModel.Settings.ManifoldSequencesCompleted) ? (string)Application.Current.TryFindResource("Label_Completed") : (string)Application.Current.TryFindResource("Label_Loading");

            GeneralInformationLabel.Value = (string)Application.Current.TryFindResource("Label_General_Information");
            ModelNameLabel.Value = (string)Application.Current.TryFindResource("Label_Model");
            // Enum ToString yields the member name, not a localized string.
            ModelName.Value = viewModel.Settings.DeviceModelType.ToString();
            SerialNumberLabel.Value = (string)Application.Current.TryFindResource("Label_Serial_Number");
            SerialNumber.Value = viewModel.Instrument.SerialNumber;
            MainFirmwareLabel.Value = (string)Application.Current.TryFindResource("Label_Main_Firmware");
            MainFirmware.Value = viewModel.Settings.MainFirmware;
            EthernetFirmwareLabel.Value = (string)Application.Current.TryFindResource("Label_Ethernet_Firmware");
            // Both null and empty firmware strings fall back to the literal "Not Supported", which
            // does not go through the resource lookup.
            EthernetFirmware.Value = String.IsNullOrEmpty(viewModel.Settings.EthernetFirmware) 
                ? "Not Supported" 
                : viewModel.Settings.EthernetFirmware;
            NumberLocationsLabel.Value = (string)Application.Current.TryFindResource("Label_Number_Of_Locations");
            LocationsNumber.Value = (viewModel.Settings.MaxManifoldLocations).ToString();
            SequencesNumberLabel.Value = (string)Application.Current.TryFindResource("Label_Number_Of_Sequences");
            SequencesCount.Value = viewModel.Settings.MaxManifoldSequences.ToString();

            CalibrationDateLabel.Value = (string)Application.Current.TryFindResource("Label_Calibration_Date");
            // In a custom format, "yyy" prints at least three year digits, so 2024 still prints as
            // "2024". The "/" is replaced by the current culture's date separator, giving
            // "2024/03/05" under a culture whose separator is "/".
            CalibrationDate.Value = viewModel.Settings.CalibrationDate.ToString("yyy/MM/dd");
            CalibrationDueLabel.Value = (string)Application.Current.TryFindResource("Label_Calibration_Due");
            CalibrationDue.Value = viewModel.Settings.CalibrationDue.ToString("yyy/MM/dd"); 
            
            DipSwitchInformationLabel.Value = (string)Application.Current.TryFindResource("Label_DipSwitch_Information");
            DipSwtichPresentLabel.Value = (string) Application.Current.TryFindResource("Label_DipSwitch_Present");
            DipSwitchPresent.Value = (viewModel.Settings.DipSwitchSettings.Present)
                ? (string)Application.Current.TryFindResource("Label_Yes")
                : (string)Application.Current.TryFindResource("Label_No");
            ModbusSerialLabel.Value = (string)Application.Current.TryFindResource("Label_Modbus_Serial");
            ModbusSerial.Value = viewModel.Settings.DipSwitchSettings.ModbusSerial;
            ModbusSlaveAddressLabel.Value = (string)Application.Current.TryFindResource("Label_Modbus_Slave_Address");
            ModbusSlaveAddress.Value = viewModel.Settings.DipSwitchSettings.ModbusAddress;

            // Ethernet Information
            if (viewModel.Settings.InstrumentVersion == 0 || viewModel.Settings.InstrumentVersion == InstrumentVersion.SoftwareSettings)
            {
                EthernetInfoLabel.Value = (string)Application.Current.TryFindResource("Label_Ethernet_Information");
                MacAddressLabel.Value = (string)Application.Current.TryFindResource("Label_Mac_Address");
                MacAddress.Value = viewModel.Settings.MacAddress;
                EthernetEnabledLabel.Value = (string)Application.Current.TryFindResource("Label_Ethernet_Enabled");
                EthernetEnabled.Value = QuaveTix.Helpers.ClassHelper.ConvertToYesNo(viewModel.Settings.EthernetEnabled);
                DHCPEnabledLabel.Value = (string)Application.Current.TryFindResource("Label_DHCP_Enabled");
                DHCPEnabled.Value = QuaveTix.Helpers.ClassHelper.ConvertToYesNo(viewModel.Settings.DHCPEnabled);
                IpAddressLabel.Value = (string)Application.Current.TryFindResource("Label_Ip_Address");
                // DHCPEnabled chooses which settings object supplies the address. The subnet and
                // gateway below follow the same choice, so all three come from the same source.
                IpAddress.Value = (viewModel.Settings.DHCPEnabled)
                    ? viewModel.Settings.DHCPNetworkSettings.IPAddress.ToString()
                    : viewModel.Settings.StaticNetworkSettings.IPAddress.ToString();
                SubnetAddressLabel.Value = (string)Application.Current.TryFindResource("Label_Subnet_Address");
                SubnetAddress.Value = (viewModel.Settings.DHCPEnabled)
                    ? viewModel.Settings.DHCPNetworkSettings.Subnet.ToString()
                    : viewModel.Settings.StaticNetworkSettings.Subnet.ToString();
                GatewayAddressLabel.Value = (string)Application.Current.TryFindResource("Label_Gateway_Address");
                GatewayAddress.Value = (viewModel.Settings.DHCPEnabled)
                    ? viewModel.Settings.DHCPNetworkSettings.Gateway.ToString()
                    : viewModel.Settings.StaticNetworkSettings.Gateway.ToString();
            }
            else
            {
                // Hiding the group header section removes the whole Ethernet block, including its
                // gray title bar, from the rendered report.
                EthernetSettingsGroup.Visible = false;
            }
            
            // Communication Information
            ProtocolInfoLabel.Value = (string)Application.Current.TryFindResource("Label_Protocol_Information");
            ProtocolTypeLabel.Value = (string)Application.Current.TryFindResource("Label_Protocol_Type");
            // The displayed protocol text comes from the helper, while the branch below compares
            // the raw enum value.
            ProtocolType.Value = QuaveTix.Helpers.ClassHelper.GetShortProtocolType(viewModel.Settings.ProtocolSerialSettings.ProtocolType);
            // Every protocol type other than MODBUS_TCP fills the serial fields. The fields are
            // set visible explicitly because LoadData can run again on the same report instance.
            if (viewModel.Settings.ProtocolSerialSettings.ProtocolType != QuaveTix.ViewModels.ProtocolType.MODBUS_TCP)
            {
                ProtocolBaudrateLablel.Visible = true;
                ProtocolBaudRate.Visible = true;
                ProtocolStopBitsLabel.Visible = true;
                ProtocolStopBits.Visible = true;
                ProtocolAddressLabel.Visible = true;
                ProtocolAddress.Visible = true;
                ProtocolDataBitsLabel.Visible = true;
                ProtocolDataBits.Visible = true;
                ProtocolParityLabel.Visible = true;
                ProtocolParity.Visible = true;
                ProtocolBaudrateLablel.Value = (string)Application.Current.TryFindResource("Label_Protocol_Baudrate");
                ProtocolBaudRate.Value = viewModel.Settings.ProtocolSerialSettings.BaudRate.ToString();
                ProtocolStopBitsLabel.Value = (string)Application.Current.TryFindResource("Label_Protocol_Stop_Bits");
                ProtocolStopBits.Value = viewModel.Settings.ProtocolSerialSettings.StopBits.ToString();
                ProtocolAddressLabel.Value = (string)Application.Current.TryFindResource("Label_Protocol_Address");
                ProtocolAddress.Value = viewModel.Settings.ProtocolSerialSettings.Address.ToString();

                ProtocolDataBitsLabel.Value = (string)Application.Current.TryFindResource("Label_Protocol_Data_Bits");
                ProtocolDataBits.Value = viewModel.Settings.ProtocolSerialSettings.DataBits.ToString();
                ProtocolParityLabel.Value = (string)Application.Current.TryFindResource("Label_Protocol_Parity");
                ProtocolParity.Value = viewModel.Settings.ProtocolSerialSettings.Parity.ToString();
            }
            else
            {
                // These items are hidden here. Switching away from MODBUS_TCP on a later reload
                // fills in their values and makes them visible again in the branch above.
                ProtocolBaudrateLablel.Visible = false;
                ProtocolBaudRate.Visible = false;
                ProtocolStopBitsLabel.Visible = false;
                ProtocolStopBits.Visible = false;
                ProtocolAddressLabel.Visible = false;
                ProtocolAddress.Visible = false;
                ProtocolDataBitsLabel.Visible = false;
                ProtocolDataBits.Visible = false;
                ProtocolParityLabel.Visible = false;
                ProtocolParity.Visible = false;
            }
            
            // The communication serial block is filled unconditionally, whatever the protocol type
            // or instrument version.
            CommunicationLabel.Value = (string)Application.Current.TryFindResource("Label_Communication_Information");
            CommunicationModbusAddressLabel.Value = (string)Application.Current.TryFindResource("Label_Modbus_Address");
            CommunicationAddress.Value = viewModel.Settings.CommunicationSerialSettings.Address.ToString();

            CommunicationSerialDataBitsLabel.Value = (string)Application.Current.TryFindResource("Label_Data_Bits");
            CommunicationDataBits.Value = viewModel.Settings.CommunicationSerialSettings.DataBits.ToString();
            CommunicationSerialParityLabel.Value = (string)Application.Current.TryFindResource("Label_Parity");
            CommunicationParity.Value = viewModel.Settings.CommunicationSerialSettings.Parity.ToString();
            CommunicationSerialBaudrateLabel.Value = (string)Application.Current.TryFindResource("Label_Baudrate");
            CommunicationBaudrate.Value = viewModel.Settings.CommunicationSerialSettings.BaudRate.ToString();
            CommunicationSerialStopBitsLabel.Value = (string)Application.Current.TryFindResource("Label_Stop_Bits");
            CommunicationStopBits.Value = viewModel.Settings.CommunicationSerialSettings.StopBits.ToString();

            // Vacuum Information
            VacuumLabel.Value = (string)Application.Current.TryFindResource("Label_Vacuum_Settings");
            CurrentVacuumValueLabel.Value = (string)Application.Current.TryFindResource("Label_Vacuum_Value");
            // Numeric vacuum values use ToString with the current culture, so decimal separators
            // follow the machine's settings.
            CurrentVacuumValue.Value = viewModel.Settings.VacuumSettings.CurrentValue.ToString();
            VacuumAlarmEnableLabel.Value = (string)Application.Current.TryFindResource("Label_Vacuum_Alarm_Enable");
            VacuumAlarmEnabled.Value = (viewModel.Settings.VacuumSettings.AlarmEnabled) 
                ? (string) Application.Current.TryFindResource("Label_Yes") 
                : (string) Application.Current.TryFindResource("Label_No");
            VacuumAlarmHighLabel.Value = (string)Application.Current.TryFindResource("Label_Vacuum_Alarm_High");
            VacuumAlarmHigh.Value = (viewModel.Settings.VacuumSettings.AlarmHigh).ToString();
            VacuumAlarmLowLabel.Value = (string)Application.Current.TryFindResource("Label_Vacuum_Alarm_Low");
            VacuumAlarmLow.Value = (viewModel.Settings.VacuumSettings.AlarmLow).ToString();

            // Sequences
            SequenceInfoLabel.Value = (string)Application.Current.TryFindResource("Label_sequence_Information");
            AutoStartModeLabel.Value = (string)Application.Current.TryFindResource("Label_AutoStart_Mode");
            AutoStartModeValue.Value = (viewModel.Settings.AutoStartMode)
                ? (string) Application.Current.TryFindResource("Label_Yes")
                : (string) Application.Current.TryFindResource("Label_No");
            // These fill only the header row of the sequence table. The detail rows draw their
            // cells from the data source through the "=Id", "=Location", "=SampleTime",
            // "=HoldTime" and "=PurgeTime" expressions.
            SequenceId.Value = (string)Application.Current.TryFindResource("Label_Sequence");
            SequenceLocationHeader.Value = (string)Application.Current.TryFindResource("Header_Location");

            SequenceSampleTimeHeader.Value = (string)Application.Current.TryFindResource("Label_Sample_Time");
            SequenceHoldTimeHeader.Value = (string)Application.Current.TryFindResource("Label_Hold_Time");
            SequencePurgeTimeHeader.Value = (string)Application.Current.TryFindResource("Label_Purge_Time");
        }

        /// <summary>
        /// The detail row expressions name Id, Location, SampleTime, HoldTime and PurgeTime, so any
        /// object placed in the data source must expose members with those names.
        /// </summary>
        public static IEnumerable<ReportSequenceLine> ConvertSequencesToReportSequences(IEnumerable<DDTPSequenceViewModel> sequences)
        {
            // Select is deferred, so ReportSequenceLine objects are built each time the result is
            // enumerated, and changes to the source made before enumeration show up.
            // Enumerable.Select throws ArgumentNullException for a null source, and an empty
            // source yields no rows.
            return sequences.Select(sequence => new ReportSequenceLine(sequence));
        }

        /// <summary>
        /// Operates on the instance passed in, not on this, so the results land on that argument.
        /// </summary>
        public void GeneratePdfReport(ManifoldConfigurationReport manifoldConfigurationReport)
        {
            try
            {
                var reportProcessor = new Telerik.Reporting.Processing.ReportProcessor();

                var instanceReportSource = new Telerik.Reporting.InstanceReportSource();
                instanceReportSource.ReportDocument = manifoldConfigurationReport;

                // Rendering processes the report's layout and data source at this point. The null
                // argument passes no device information to the PDF renderer.
                var renderingResult = reportProcessor.RenderReport("PDF", instanceReportSource, null);

                manifoldConfigurationReport.GeneratedPdf = renderingResult.DocumentBytes;
                // Unlike the DocumentName date in LoadData, this timestamp is UTC.
                manifoldConfigurationReport.CreatedOn = System.DateTime.UtcNow;
                // Set last, so a true value means the bytes and timestamp were assigned in the
                // same call.
                manifoldConfigurationReport.PDFGenerated = true;
            }
            catch
            {
                // Any exception is swallowed and only the flag reports failure. GeneratedPdf and
                // CreatedOn keep whatever values they held before the call.
                manifoldConfigurationReport.PDFGenerated = false;
            }
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for telerik Reporting designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ManifoldConfigurationReport));
            Telerik.Reporting.Group group1 = new Telerik.Reporting.Group();
            Telerik.Reporting.Group group2 = new Telerik.Reporting.Group();
            Telerik.Reporting.Drawing.StyleRule styleRule1 = new Telerik.Reporting.Drawing.StyleRule();
            this.groupFooterSection2 = new Telerik.Reporting.GroupFooterSection();
            this.EthernetSettingsGroup = new Telerik.Reporting.GroupHeaderSection();
            this.EthernetInfoLabel = new Telerik.Reporting.TextBox();
            this.MacAddress = new Telerik.Reporting.TextBox();
            this.IpAddressLabel = new Telerik.Reporting.TextBox();
            this.IpAddress = new Telerik.Reporting.TextBox();
            this.EthernetEnabledLabel = new Telerik.Reporting.TextBox();
            this.EthernetEnabled = new Telerik.Reporting.TextBox();
            this.MacAddressLabel = new Telerik.Reporting.TextBox();
            this.DHCPEnabledLabel = new Telerik.Reporting.TextBox();
            this.DHCPEnabled = new Telerik.Reporting.TextBox();
            this.SubnetAddressLabel = new Telerik.Reporting.TextBox();
            this.SubnetAddress = new Telerik.Reporting.TextBox();
            this.GatewayAddressLabel = new Telerik.Reporting.TextBox();
            this.GatewayAddress = new Telerik.Reporting.TextBox();
            this.groupFooterSection1 = new Telerik.Reporting.GroupFooterSection();
            this.groupHeaderSection1 = new Telerik.Reporting.GroupHeaderSection();
            this.SequenceInfoLabel = new Telerik.Reporting.TextBox();
            this.SequenceLocationHeader = new Telerik.Reporting.TextBox();
            this.SequenceSampleTimeHeader = new Telerik.Reporting.TextBox();
            this.SequenceHoldTimeHeader = new Telerik.Reporting.TextBox();
            this.SequenceId = new Telerik.Reporting.TextBox();
            this.textBox5 = new Telerik.Reporting.TextBox();
            this.textBox6 = new Telerik.Reporting.TextBox();
            this.SequencePurgeTimeHeader = new Telerik.Reporting.TextBox();
            this.detail = new Telerik.Reporting.DetailSection();
            this.textBox2 = new Telerik.Reporting.TextBox();
            this.textBox1 = new Telerik.Reporting.TextBox();
            this.textBox3 = new Telerik.Reporting.TextBox();
            this.textBox4 = new Telerik.Reporting.TextBox();
            this.textBox7 = new Telerik.Reporting.TextBox();
            this.reportFooterSection1 = new Telerik.Reporting.ReportFooterSection();
            this.pageHeaderSection1 = new Telerik.Reporting.PageHeaderSection();
            this.pictureBoxLogo = new Telerik.Reporting.PictureBox();
            this.ReportNameLabel = new Telerik.Reporting.TextBox();
            this.ReportDateLabel = new Telerik.Reporting.TextBox();
            this.ReportName = new Telerik.Reporting.TextBox();
            this.ReportDateValue = new Telerik.Reporting.TextBox();
            this.ReportPageLabel = new Telerik.Reporting.TextBox();
            this.ReportStatusLabel = new Telerik.Reporting.TextBox();
            this.ReportPageValue = new Telerik.Reporting.TextBox();
            this.CertificationStatus = new Telerik.Reporting.TextBox();
            this.reportHeaderSection1 = new Telerik.Reporting.ReportHeaderSection();
            this.GeneralInformationLabel = new Telerik.Reporting.TextBox();
            this.SerialNumberLabel = new Telerik.Reporting.TextBox();
            this.MainFirmwareLabel = new Telerik.Reporting.TextBox();
            this.EthernetFirmwareLabel = new Telerik.Reporting.TextBox();
            this.ModelName = new Telerik.Reporting.TextBox();
            this.NumberLocationsLabel = new Telerik.Reporting.TextBox();
            this.SequencesNumberLabel = new Telerik.Reporting.TextBox();
            this.LocationsNumber = new Telerik.Reporting.TextBox();
            this.ModelNameLabel = new Telerik.Reporting.TextBox();
            this.MainFirmware = new Telerik.Reporting.TextBox();
            this.EthernetFirmware = new Telerik.Reporting.TextBox();
            this.SequencesCount = new Telerik.Reporting.TextBox();
            this.SerialNumber = new Telerik.Reporting.TextBox();
            this.DipSwtichPresentLabel = new Telerik.Reporting.TextBox();
            this.DipSwitchPresent = new Telerik.Reporting.TextBox();
            this.ModbusSerialLabel = new Telerik.Reporting.TextBox();
            this.ModbusSerial = new Telerik.Reporting.TextBox();
            this.ModbusSlaveAddressLabel = new Telerik.Reporting.TextBox();
            this.ModbusSlaveAddress = new Telerik.Reporting.TextBox();
            this.DipSwitchInformationLabel = new Telerik.Reporting.TextBox();
            this.ProtocolTypeLabel = new Telerik.Reporting.TextBox();
            this.ProtocolType = new Telerik.Reporting.TextBox();
            this.ProtocolAddressLabel = new Telerik.Reporting.TextBox();
            this.ProtocolAddress = new Telerik.Reporting.TextBox();
            this.ProtocolBaudrateLablel = new Telerik.Reporting.TextBox();
            this.ProtocolBaudRate = new Telerik.Reporting.TextBox();
            this.ProtocolInfoLabel = new Telerik.Reporting.TextBox();
            this.ProtocolStopBitsLabel = new Telerik.Reporting.TextBox();
            this.ProtocolStopBits = new Telerik.Reporting.TextBox();
            this.ProtocolDataBitsLabel = new Telerik.Reporting.TextBox();
            this.ProtocolDataBits = new Telerik.Reporting.TextBox();
            this.ProtocolParityLabel = new Telerik.Reporting.TextBox();
            this.ProtocolParity = new Telerik.Reporting.TextBox();
            this.CommunicationModbusAddressLabel = new Telerik.Reporting.TextBox();
            this.CommunicationAddress = new Telerik.Reporting.TextBox();
            this.CommunicationSerialBaudrateLabel = new Telerik.Reporting.TextBox();
            this.CommunicationBaudrate = new Telerik.Reporting.TextBox();
            this.CommunicationSerialDataBitsLabel = new Telerik.Reporting.TextBox();
            this.CommunicationDataBits = new Telerik.Reporting.TextBox();
            this.CommunicationLabel = new Telerik.Reporting.TextBox();
            this.CommunicationSerialParityLabel = new Telerik.Reporting.TextBox();
            this.CommunicationParity = new Telerik.Reporting.TextBox();
            this.CommunicationSerialStopBitsLabel = new Telerik.Reporting.TextBox();
            this.CommunicationStopBits = new Telerik.Reporting.TextBox();
            this.CurrentVacuumValueLabel = new Telerik.Reporting.TextBox();
            this.CurrentVacuumValue = new Telerik.Reporting.TextBox();
            this.VacuumAlarmHighLabel = new Telerik.Reporting.TextBox();
            this.VacuumAlarmHigh = new Telerik.Reporting.TextBox();
            this.VacuumAlarmEnableLabel = new Telerik.Reporting.TextBox();
            this.VacuumAlarmEnabled = new Telerik.Reporting.TextBox();
            this.VacuumLabel = new Telerik.Reporting.TextBox();
            this.VacuumAlarmLowLabel = new Telerik.Reporting.TextBox();
            this.VacuumAlarmLow = new Telerik.Reporting.TextBox();
            this.AutoStartModeLabel = new Telerik.Reporting.TextBox();
            this.AutoStartModeValue = new Telerik.Reporting.TextBox();
            this.CalibrationDateLabel = new Telerik.Reporting.TextBox();
            this.CalibrationDate = new Telerik.Reporting.TextBox();
            this.CalibrationDueLabel = new Telerik.Reporting.TextBox();
            this.CalibrationDue = new Telerik.Reporting.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // groupFooterSection2
            // 
            this.groupFooterSection2.Height = Telerik.Reporting.Drawing.Unit.Inch(0.3D);
            this.groupFooterSection2.Name = "groupFooterSection2";
            // 
            // EthernetSettingsGroup
            // 
            this.EthernetSettingsGroup.Height = Telerik.Reporting.Drawing.Unit.Inch(1.1D);
            this.EthernetSettingsGroup.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.EthernetInfoLabel,
            this.MacAddress,
            this.IpAddressLabel,
            this.IpAddress,
            this.EthernetEnabledLabel,
            this.EthernetEnabled,
            this.MacAddressLabel,
            this.DHCPEnabledLabel,
            this.DHCPEnabled,
            this.SubnetAddressLabel,
            this.SubnetAddress,
            this.GatewayAddressLabel,
            this.GatewayAddress});
            this.EthernetSettingsGroup.Name = "EthernetSettingsGroup";
            // 
            // EthernetInfoLabel
            // 
            this.EthernetInfoLabel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(0D), Telerik.Reporting.Drawing.Unit.Inch(0D));
            this.EthernetInfoLabel.Name = "EthernetInfoLabel";
            this.EthernetInfoLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(6.521D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.EthernetInfoLabel.Style.BackgroundColor = System.Drawing.Color.Gray;
            this.EthernetInfoLabel.Style.Font.Bold = true;
            this.EthernetInfoLabel.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.EthernetInfoLabel.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.EthernetInfoLabel.Value = "";
            // 
            // MacAddress
            // 
            this.MacAddress.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(1.9D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.MacAddress.Name = "MacAddress";
            this.MacAddress.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(1.321D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.MacAddress.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.MacAddress.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.MacAddress.Value = "";
            // 
            // IpAddressLabel
            // 
            this.IpAddressLabel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(3.421D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.IpAddressLabel.Name = "IpAddressLabel";
            this.IpAddressLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(1.979D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.IpAddressLabel.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.IpAddressLabel.Value = "";
            // 
            // IpAddress
            // 
            this.IpAddress.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(5.4D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.IpAddress.Name = "IpAddress";
            this.IpAddress.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(1.121D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.IpAddress.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.IpAddress.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.IpAddress.Value = "";
            // 
            // EthernetEnabledLabel
            // 
            this.EthernetEnabledLabel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(0D), Telerik.Reporting.Drawing.Unit.Inch(0.4D));
            this.EthernetEnabledLabel.Name = "EthernetEnabledLabel";
            this.EthernetEnabledLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(2.1D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.EthernetEnabledLabel.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.EthernetEnabledLabel.Value = "";
            // 
            // EthernetEnabled
            // 
            this.EthernetEnabled.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(2.1D), Telerik.Reporting.Drawing.Unit.Inch(0.4D));
            this.EthernetEnabled.Name = "EthernetEnabled";
            this.EthernetEnabled.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(1.121D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.EthernetEnabled.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.EthernetEnabled.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.EthernetEnabled.Value = "";
            // 
            // MacAddressLabel
            // 
            this.MacAddressLabel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(0D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.MacAddressLabel.Name = "MacAddressLabel";
            this.MacAddressLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(1.9D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.MacAddressLabel.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.MacAddressLabel.Value = "";
            // 
            // DHCPEnabledLabel
            // 
            this.DHCPEnabledLabel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(0D), Telerik.Reporting.Drawing.Unit.Inch(0.6D));
            this.DHCPEnabledLabel.Name = "DHCPEnabledLabel";
            this.DHCPEnabledLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(2.1D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.DHCPEnabledLabel.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.DHCPEnabledLabel.Value = "";
            // 
            // DHCPEnabled
            // 
            this.DHCPEnabled.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(2.1D), Telerik.Reporting.Drawing.Unit.Inch(0.6D));
            this.DHCPEnabled.Name = "DHCPEnabled";
            this.DHCPEnabled.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(1.121D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.DHCPEnabled.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.DHCPEnabled.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.DHCPEnabled.Value = "";
            // 
            // SubnetAddressLabel
            // 
            this.SubnetAddressLabel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(3.421D), Telerik.Reporting.Drawing.Unit.Inch(0.4D));
            this.SubnetAddressLabel.Name = "SubnetAddressLabel";
            this.SubnetAddressLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(1.979D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.SubnetAddressLabel.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.SubnetAddressLabel.Value = "";
            // 
            // SubnetAddress
            // 
            this.SubnetAddress.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(5.4D), Telerik.Reporting.Drawing.Unit.Inch(0.4D));
            this.SubnetAddress.Name = "SubnetAddress";
            this.SubnetAddress.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(1.121D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.SubnetAddress.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.SubnetAddress.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.SubnetAddress.Value = "";
            // 
            // GatewayAddressLabel
            // 
            this.GatewayAddressLabel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(3.421D), Telerik.Reporting.Drawing.Unit.Inch(0.6D));
            this.GatewayAddressLabel.Name = "GatewayAddressLabel";
            this.GatewayAddressLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(1.979D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.GatewayAddressLabel.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.GatewayAddressLabel.Value = "";
            // 
            // GatewayAddress
            // 
            this.GatewayAddress.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(5.4D), Telerik.Reporting.Drawing.Unit.Inch(0.6D));
            this.GatewayAddress.Name = "GatewayAddress";
            this.GatewayAddress.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(1.121D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.GatewayAddress.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.GatewayAddress.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.GatewayAddress.Value = "";
            // 
            // groupFooterSection1
            // 
            this.groupFooterSection1.Height = Telerik.Reporting.Drawing.Unit.Inch(0.2D);
            this.groupFooterSection1.Name = "groupFooterSection1";
            // 
            // groupHeaderSection1
            // 
            this.groupHeaderSection1.Height = Telerik.Reporting.Drawing.Unit.Inch(0.9D);
            this.groupHeaderSection1.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.SequenceInfoLabel,
            this.SequenceLocationHeader,
            this.SequenceSampleTimeHeader,
            this.SequenceHoldTimeHeader,
            this.SequenceId,
            this.textBox5,
            this.textBox6,
            this.SequencePurgeTimeHeader,
            this.AutoStartModeLabel,
            this.AutoStartModeValue});
            this.groupHeaderSection1.Name = "groupHeaderSection1";
            // 
            // SequenceInfoLabel
            // 
            this.SequenceInfoLabel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(0D), Telerik.Reporting.Drawing.Unit.Inch(0D));
            this.SequenceInfoLabel.Name = "SequenceInfoLabel";
            this.SequenceInfoLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(6.521D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.SequenceInfoLabel.Style.BackgroundColor = System.Drawing.Color.Gray;
            this.SequenceInfoLabel.Style.Font.Bold = true;
            this.SequenceInfoLabel.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.SequenceInfoLabel.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.SequenceInfoLabel.Value = "";
            // 
            // SequenceLocationHeader
            // 
            this.SequenceLocationHeader.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(1.4D), Telerik.Reporting.Drawing.Unit.Inch(0.7D));
            this.SequenceLocationHeader.Name = "SequenceLocationHeader";
            this.SequenceLocationHeader.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(1.121D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.SequenceLocationHeader.Style.BackgroundColor = System.Drawing.Color.Gray;
            this.SequenceLocationHeader.Style.Font.Bold = true;
            this.SequenceLocationHeader.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.SequenceLocationHeader.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.SequenceLocationHeader.Value = "";
            // 
            // SequenceSampleTimeHeader
            // 
            this.SequenceSampleTimeHeader.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(2.521D), Telerik.Reporting.Drawing.Unit.Inch(0.7D));
            this.SequenceSampleTimeHeader.Name = "SequenceSampleTimeHeader";
            this.SequenceSampleTimeHeader.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(1.121D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.SequenceSampleTimeHeader.Style.BackgroundColor = System.Drawing.Color.Gray;
            this.SequenceSampleTimeHeader.Style.Font.Bold = true;
            this.SequenceSampleTimeHeader.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.SequenceSampleTimeHeader.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.SequenceSampleTimeHeader.Value = "";
            // 
            // SequenceHoldTimeHeader
            // 
            this.SequenceHoldTimeHeader.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(3.642D), Telerik.Reporting.Drawing.Unit.Inch(0.7D));
            this.SequenceHoldTimeHeader.Name = "SequenceHoldTimeHeader";
            this.SequenceHoldTimeHeader.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(1.179D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.SequenceHoldTimeHeader.Style.BackgroundColor = System.Drawing.Color.Gray;
            this.SequenceHoldTimeHeader.Style.Font.Bold = true;
            this.SequenceHoldTimeHeader.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.SequenceHoldTimeHeader.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.SequenceHoldTimeHeader.Value = "";
            // 
            // SequenceId
            // 
            this.SequenceId.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(0.3D), Telerik.Reporting.Drawing.Unit.Inch(0.7D));
            this.SequenceId.Name = "SequenceId";
            this.SequenceId.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(1.1D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.SequenceId.Style.BackgroundColor = System.Drawing.Color.Gray;
            this.SequenceId.Style.Font.Bold = true;
            this.SequenceId.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.SequenceId.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.SequenceId.Value = "";
            // 
            // textBox5
            // 
            this.textBox5.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(0D), Telerik.Reporting.Drawing.Unit.Inch(0.7D));
            this.textBox5.Name = "textBox5";
            this.textBox5.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(0.3D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.textBox5.Style.BackgroundColor = System.Drawing.Color.Gray;
            this.textBox5.Style.Font.Bold = true;
            this.textBox5.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.textBox5.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.textBox5.Value = "";
            // 
            // textBox6
            // 
            this.textBox6.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(6.021D), Telerik.Reporting.Drawing.Unit.Inch(0.7D));
            this.textBox6.Name = "textBox6";
            this.textBox6.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(0.5D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.textBox6.Style.BackgroundColor = System.Drawing.Color.Gray;
            this.textBox6.Style.Font.Bold = true;
            this.textBox6.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.textBox6.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.textBox6.Value = "";
            // 
            // SequencePurgeTimeHeader
            // 
            this.SequencePurgeTimeHeader.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(4.821D), Telerik.Reporting.Drawing.Unit.Inch(0.7D));
            this.SequencePurgeTimeHeader.Name = "SequencePurgeTimeHeader";
            this.SequencePurgeTimeHeader.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(1.2D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.SequencePurgeTimeHeader.Style.BackgroundColor = System.Drawing.Color.Gray;
            this.SequencePurgeTimeHeader.Style.Font.Bold = true;
            this.SequencePurgeTimeHeader.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.SequencePurgeTimeHeader.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.SequencePurgeTimeHeader.Value = "";
            // 
            // detail
            // 
            this.detail.CanShrink = true;
            this.detail.Height = Telerik.Reporting.Drawing.Unit.Inch(0.2D);
            this.detail.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.textBox2,
            this.textBox1,
            this.textBox3,
            this.textBox4,
            this.textBox7});
            this.detail.Name = "detail";
            // 
            // textBox2
            // 
            this.textBox2.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(1.4D), Telerik.Reporting.Drawing.Unit.Inch(0D));
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(1.121D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.textBox2.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.textBox2.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.textBox2.Value = "=Location";
            // 
            // textBox1
            // 
            this.textBox1.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(0.3D), Telerik.Reporting.Drawing.Unit.Inch(0D));
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(1.1D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.textBox1.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.textBox1.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.textBox1.Value = "=Id";
            // 
            // textBox3
            // 
            this.textBox3.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(2.521D), Telerik.Reporting.Drawing.Unit.Inch(0D));
            this.textBox3.Name = "textBox3";
            this.textBox3.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(1.121D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.textBox3.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.textBox3.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.textBox3.Value = "=SampleTime";
            // 
            // textBox4
            // 
            this.textBox4.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(3.642D), Telerik.Reporting.Drawing.Unit.Inch(0D));
            this.textBox4.Name = "textBox4";
            this.textBox4.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(1.179D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.textBox4.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.textBox4.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.textBox4.Value = "=HoldTime";
            // 
            // textBox7
            // 
            this.textBox7.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(4.821D), Telerik.Reporting.Drawing.Unit.Inch(0D));
            this.textBox7.Name = "textBox7";
            this.textBox7.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(1.2D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.textBox7.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.textBox7.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.textBox7.Value = "=PurgeTime";
            // 
            // reportFooterSection1
            // 
            this.reportFooterSection1.CanShrink = true;
            this.reportFooterSection1.Height = Telerik.Reporting.Drawing.Unit.Inch(0.2D);
            this.reportFooterSection1.Name = "reportFooterSection1";
            // 
            // pageHeaderSection1
            // 
            this.pageHeaderSection1.Height = Telerik.Reporting.Drawing.Unit.Inch(1D);
            this.pageHeaderSection1.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.pictureBoxLogo,
            this.ReportNameLabel,
            this.ReportDateLabel,
            this.ReportName,
            this.ReportDateValue,
            this.ReportPageLabel,
            this.ReportStatusLabel,
            this.ReportPageValue,
            this.CertificationStatus});
            this.pageHeaderSection1.Name = "pageHeaderSection1";
            // 
            // pictureBoxLogo
            // 
            this.pictureBoxLogo.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(0D), Telerik.Reporting.Drawing.Unit.Inch(0D));
            this.pictureBoxLogo.MimeType = "image/png";
            this.pictureBoxLogo.Name = "pictureBoxLogo";
            this.pictureBoxLogo.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(2D), Telerik.Reporting.Drawing.Unit.Inch(0.6D));
            this.pictureBoxLogo.Sizing = Telerik.Reporting.Drawing.ImageSizeMode.Stretch;
            this.pictureBoxLogo.Value = ((object)(resources.GetObject("pictureBoxLogo.Value")));
            // 
            // ReportNameLabel
            // 
            this.ReportNameLabel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(2.2D), Telerik.Reporting.Drawing.Unit.Inch(0D));
            this.ReportNameLabel.Name = "ReportNameLabel";
            this.ReportNameLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(0.8D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.ReportNameLabel.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(8D);
            this.ReportNameLabel.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Left;
            this.ReportNameLabel.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.ReportNameLabel.Value = "Label_Name";
            // 
            // ReportDateLabel
            // 
            this.ReportDateLabel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(2.2D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.ReportDateLabel.Name = "ReportDateLabel";
            this.ReportDateLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(0.8D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.ReportDateLabel.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(8D);
            this.ReportDateLabel.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Left;
            this.ReportDateLabel.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.ReportDateLabel.Value = "Label_Created_On";
            // 
            // ReportName
            // 
            this.ReportName.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(3D), Telerik.Reporting.Drawing.Unit.Inch(0D));
            this.ReportName.Name = "ReportName";
            this.ReportName.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(1.9D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.ReportName.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(8D);
            this.ReportName.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.ReportName.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.ReportName.Value = "";
            // 
            // ReportDateValue
            // 
            this.ReportDateValue.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(3D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.ReportDateValue.Name = "ReportDateValue";
            this.ReportDateValue.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(1.9D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.ReportDateValue.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(8D);
            this.ReportDateValue.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.ReportDateValue.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.ReportDateValue.Value = "";
            // 
            // ReportPageLabel
            // 
            this.ReportPageLabel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(5.021D), Telerik.Reporting.Drawing.Unit.Inch(0D));
            this.ReportPageLabel.Name = "ReportPageLabel";
            this.ReportPageLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(0.679D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.ReportPageLabel.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(8D);
            this.ReportPageLabel.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Left;
            this.ReportPageLabel.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.ReportPageLabel.Value = "Label_Page_Count";
            // 
            // ReportStatusLabel
            // 
            this.ReportStatusLabel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(5.021D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.ReportStatusLabel.Name = "ReportStatusLabel";
            this.ReportStatusLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(0.679D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.ReportStatusLabel.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(8D);
            this.ReportStatusLabel.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Left;
            this.ReportStatusLabel.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.ReportStatusLabel.Value = "Label_Status";
            // 
            // ReportPageValue
            // 
            this.ReportPageValue.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(5.7D), Telerik.Reporting.Drawing.Unit.Inch(0D));
            this.ReportPageValue.Name = "ReportPageValue";
            this.ReportPageValue.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(0.8D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.ReportPageValue.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(8D);
            this.ReportPageValue.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.ReportPageValue.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.ReportPageValue.Value = "=PageNumber + \' of \' + PageCount";
            // 
            // CertificationStatus
            // 
            this.CertificationStatus.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(5.7D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.CertificationStatus.Name = "CertificationStatus";
            this.CertificationStatus.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(0.8D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.CertificationStatus.Style.Font.Bold = true;
            this.CertificationStatus.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(8D);
            this.CertificationStatus.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.CertificationStatus.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            // 
            // reportHeaderSection1
            // 
            this.reportHeaderSection1.Height = Telerik.Reporting.Drawing.Unit.Inch(5.6D);
            this.reportHeaderSection1.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.GeneralInformationLabel,
            this.SerialNumberLabel,
            this.MainFirmwareLabel,
            this.EthernetFirmwareLabel,
            this.ModelName,
            this.NumberLocationsLabel,
            this.SequencesNumberLabel,
            this.LocationsNumber,
            this.ModelNameLabel,
            this.MainFirmware,
            this.EthernetFirmware,
            this.SequencesCount,
            this.SerialNumber,
            this.DipSwtichPresentLabel,
            this.DipSwitchPresent,
            this.ModbusSerialLabel,
            this.ModbusSerial,
            this.ModbusSlaveAddressLabel,
            this.ModbusSlaveAddress,
            this.DipSwitchInformationLabel,
            this.ProtocolTypeLabel,
            this.ProtocolType,
            this.ProtocolAddressLabel,
            this.ProtocolAddress,
            this.ProtocolBaudrateLablel,
            this.ProtocolBaudRate,
            this.ProtocolInfoLabel,
            this.ProtocolStopBitsLabel,
            this.ProtocolStopBits,
            this.ProtocolDataBitsLabel,
            this.ProtocolDataBits,
            this.ProtocolParityLabel,
            this.ProtocolParity,
            this.CommunicationModbusAddressLabel,
            this.CommunicationAddress,
            this.CommunicationSerialBaudrateLabel,
            this.CommunicationBaudrate,
            this.CommunicationSerialDataBitsLabel,
            this.CommunicationDataBits,
            this.CommunicationLabel,
            this.CommunicationSerialParityLabel,
            this.CommunicationParity,
            this.CommunicationSerialStopBitsLabel,
            this.CommunicationStopBits,
            this.CurrentVacuumValueLabel,
            this.CurrentVacuumValue,
            this.VacuumAlarmHighLabel,
            this.VacuumAlarmHigh,
            this.VacuumAlarmEnableLabel,
            this.VacuumAlarmEnabled,
            this.VacuumLabel,
            this.VacuumAlarmLowLabel,
            this.VacuumAlarmLow,
            this.CalibrationDateLabel,
            this.CalibrationDate,
            this.CalibrationDueLabel,
            this.CalibrationDue});
            this.reportHeaderSection1.Name = "reportHeaderSection1";
            this.reportHeaderSection1.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            // 
            // GeneralInformationLabel
            // 
            this.GeneralInformationLabel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(0D), Telerik.Reporting.Drawing.Unit.Inch(0D));
            this.GeneralInformationLabel.Name = "GeneralInformationLabel";
            this.GeneralInformationLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(6.521D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.GeneralInformationLabel.Style.BackgroundColor = System.Drawing.Color.Gray;
            this.GeneralInformationLabel.Style.Font.Bold = true;
            this.GeneralInformationLabel.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.GeneralInformationLabel.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.GeneralInformationLabel.Value = "";
            // 
            // SerialNumberLabel
            // 
            this.SerialNumberLabel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(0D), Telerik.Reporting.Drawing.Unit.Inch(0.4D));
            this.SerialNumberLabel.Name = "SerialNumberLabel";
            this.SerialNumberLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(2.1D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.SerialNumberLabel.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.SerialNumberLabel.Value = "Label_Serial_Nu";
            // 
            // MainFirmwareLabel
            // 
            this.MainFirmwareLabel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(0D), Telerik.Reporting.Drawing.Unit.Inch(0.6D));
            this.MainFirmwareLabel.Name = "MainFirmwareLabel";
            this.MainFirmwareLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(2.1D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.MainFirmwareLabel.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.MainFirmwareLabel.Value = "Label_Main_FW";
            // 
            // EthernetFirmwareLabel
            // 
            this.EthernetFirmwareLabel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(0D), Telerik.Reporting.Drawing.Unit.Inch(0.8D));
            this.EthernetFirmwareLabel.Name = "EthernetFirmwareLabel";
            this.EthernetFirmwareLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(2.1D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.EthernetFirmwareLabel.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.EthernetFirmwareLabel.Value = "Label_Ethernet_FW";
            // 
            // ModelName
            // 
            this.ModelName.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(2.1D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.ModelName.Name = "ModelName";
            this.ModelName.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(1.121D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.ModelName.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.ModelName.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.ModelName.Value = "";
            // 
            // NumberLocationsLabel
            // 
            this.NumberLocationsLabel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(3.421D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.NumberLocationsLabel.Name = "NumberLocationsLabel";
            this.NumberLocationsLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(1.979D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.NumberLocationsLabel.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.NumberLocationsLabel.Value = "Label_Num_Locations";
            // 
            // SequencesNumberLabel
            // 
            this.SequencesNumberLabel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(3.421D), Telerik.Reporting.Drawing.Unit.Inch(0.4D));
            this.SequencesNumberLabel.Name = "SequencesNumberLabel";
            this.SequencesNumberLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(1.979D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.SequencesNumberLabel.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.SequencesNumberLabel.Value = "Label_Sequences_Number";
            // 
            // LocationsNumber
            // 
            this.LocationsNumber.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(5.4D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.LocationsNumber.Name = "LocationsNumber";
            this.LocationsNumber.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(1.121D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.LocationsNumber.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.LocationsNumber.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.LocationsNumber.Value = "";
            // 
            // ModelNameLabel
            // 
            this.ModelNameLabel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(0D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.ModelNameLabel.Name = "ModelNameLabel";
            this.ModelNameLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(2.1D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.ModelNameLabel.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.ModelNameLabel.Value = "Label_Model";
            // 
            // MainFirmware
            // 
            this.MainFirmware.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(2.1D), Telerik.Reporting.Drawing.Unit.Inch(0.6D));
            this.MainFirmware.Name = "MainFirmware";
            this.MainFirmware.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(1.121D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.MainFirmware.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.MainFirmware.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.MainFirmware.Value = "";
            // 
            // EthernetFirmware
            // 
            this.EthernetFirmware.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(2.1D), Telerik.Reporting.Drawing.Unit.Inch(0.8D));
            this.EthernetFirmware.Name = "EthernetFirmware";
            this.EthernetFirmware.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(1.121D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.EthernetFirmware.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.EthernetFirmware.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.EthernetFirmware.Value = "";
            // 
            // SequencesCount
            // 
            this.SequencesCount.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(5.4D), Telerik.Reporting.Drawing.Unit.Inch(0.4D));
            this.SequencesCount.Name = "SequencesCount";
            this.SequencesCount.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(1.121D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.SequencesCount.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.SequencesCount.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.SequencesCount.Value = "";
            // 
            // SerialNumber
            // 
            this.SerialNumber.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(2.1D), Telerik.Reporting.Drawing.Unit.Inch(0.4D));
            this.SerialNumber.Name = "SerialNumber";
            this.SerialNumber.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(1.121D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.SerialNumber.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.SerialNumber.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.SerialNumber.Value = "";
            // 
            // DipSwtichPresentLabel
            // 
            this.DipSwtichPresentLabel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(0D), Telerik.Reporting.Drawing.Unit.Inch(1.5D));
            this.DipSwtichPresentLabel.Name = "DipSwtichPresentLabel";
            this.DipSwtichPresentLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(2.1D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.DipSwtichPresentLabel.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.DipSwtichPresentLabel.Value = "";
            // 
            // DipSwitchPresent
            // 
            this.DipSwitchPresent.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(2.1D), Telerik.Reporting.Drawing.Unit.Inch(1.5D));
            this.DipSwitchPresent.Name = "DipSwitchPresent";
            this.DipSwitchPresent.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(1.121D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.DipSwitchPresent.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.DipSwitchPresent.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.DipSwitchPresent.Value = "";
            // 
            // ModbusSerialLabel
            // 
            this.ModbusSerialLabel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(3.421D), Telerik.Reporting.Drawing.Unit.Inch(1.5D));
            this.ModbusSerialLabel.Name = "ModbusSerialLabel";
            this.ModbusSerialLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(1.979D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.ModbusSerialLabel.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.ModbusSerialLabel.Value = "";
            // 
            // ModbusSerial
            // 
            this.ModbusSerial.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(5.4D), Telerik.Reporting.Drawing.Unit.Inch(1.5D));
            this.ModbusSerial.Name = "ModbusSerial";
            this.ModbusSerial.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(1.121D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.ModbusSerial.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.ModbusSerial.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.ModbusSerial.Value = "";
            // 
            // ModbusSlaveAddressLabel
            // 
            this.ModbusSlaveAddressLabel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(0D), Telerik.Reporting.Drawing.Unit.Inch(1.7D));
            this.ModbusSlaveAddressLabel.Name = "ModbusSlaveAddressLabel";
            this.ModbusSlaveAddressLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(2.1D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.ModbusSlaveAddressLabel.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.ModbusSlaveAddressLabel.Value = "";
            // 
            // ModbusSlaveAddress
            // 
            this.ModbusSlaveAddress.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(2.1D), Telerik.Reporting.Drawing.Unit.Inch(1.7D));
            this.ModbusSlaveAddress.Name = "ModbusSlaveAddress";
            this.ModbusSlaveAddress.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(1.121D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.ModbusSlaveAddress.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.ModbusSlaveAddress.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.ModbusSlaveAddress.Value = "";
            // 
            // DipSwitchInformationLabel
            // 
            this.DipSwitchInformationLabel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(0D), Telerik.Reporting.Drawing.Unit.Inch(1.3D));
            this.DipSwitchInformationLabel.Name = "DipSwitchInformationLabel";
            this.DipSwitchInformationLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(6.521D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.DipSwitchInformationLabel.Style.BackgroundColor = System.Drawing.Color.Gray;
            this.DipSwitchInformationLabel.Style.Font.Bold = true;
            this.DipSwitchInformationLabel.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.DipSwitchInformationLabel.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.DipSwitchInformationLabel.Value = "";
            // 
            // ProtocolTypeLabel
            // 
            this.ProtocolTypeLabel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(0D), Telerik.Reporting.Drawing.Unit.Inch(2.5D));
            this.ProtocolTypeLabel.Name = "ProtocolTypeLabel";
            this.ProtocolTypeLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(2.1D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.ProtocolTypeLabel.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.ProtocolTypeLabel.Value = "";
            // 
            // ProtocolType
            // 
            this.ProtocolType.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(2.1D), Telerik.Reporting.Drawing.Unit.Inch(2.5D));
            this.ProtocolType.Name = "ProtocolType";
            this.ProtocolType.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(1.121D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.ProtocolType.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.ProtocolType.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.ProtocolType.Value = "";
            // 
            // ProtocolAddressLabel
            // 
            this.ProtocolAddressLabel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(3.421D), Telerik.Reporting.Drawing.Unit.Inch(2.5D));
            this.ProtocolAddressLabel.Name = "ProtocolAddressLabel";
            this.ProtocolAddressLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(1.979D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.ProtocolAddressLabel.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.ProtocolAddressLabel.Value = "";
            // 
            // ProtocolAddress
            // 
            this.ProtocolAddress.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(5.4D), Telerik.Reporting.Drawing.Unit.Inch(2.5D));
            this.ProtocolAddress.Name = "ProtocolAddress";
            this.ProtocolAddress.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(1.121D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.ProtocolAddress.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.ProtocolAddress.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.ProtocolAddress.Value = "";
            // 
            // ProtocolBaudrateLablel
            // 
            this.ProtocolBaudrateLablel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(0D), Telerik.Reporting.Drawing.Unit.Inch(2.7D));
            this.ProtocolBaudrateLablel.Name = "ProtocolBaudrateLablel";
            this.ProtocolBaudrateLablel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(2.1D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.ProtocolBaudrateLablel.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.ProtocolBaudrateLablel.Value = "";
            // 
            // ProtocolBaudRate
            // 
            this.ProtocolBaudRate.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(2.1D), Telerik.Reporting.Drawing.Unit.Inch(2.7D));
            this.ProtocolBaudRate.Name = "ProtocolBaudRate";
            this.ProtocolBaudRate.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(1.121D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.ProtocolBaudRate.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.ProtocolBaudRate.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.ProtocolBaudRate.Value = "";
            // 
            // ProtocolInfoLabel
            // 
            this.ProtocolInfoLabel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(0D), Telerik.Reporting.Drawing.Unit.Inch(2.3D));
            this.ProtocolInfoLabel.Name = "ProtocolInfoLabel";
            this.ProtocolInfoLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(6.521D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.ProtocolInfoLabel.Style.BackgroundColor = System.Drawing.Color.Gray;
            this.ProtocolInfoLabel.Style.Font.Bold = true;
            this.ProtocolInfoLabel.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.ProtocolInfoLabel.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.ProtocolInfoLabel.Value = "";
            // 
            // ProtocolStopBitsLabel
            // 
            this.ProtocolStopBitsLabel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(0D), Telerik.Reporting.Drawing.Unit.Inch(2.9D));
            this.ProtocolStopBitsLabel.Name = "ProtocolStopBitsLabel";
            this.ProtocolStopBitsLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(2.1D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.ProtocolStopBitsLabel.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.ProtocolStopBitsLabel.Value = "";
            // 
            // ProtocolStopBits
            // 
            this.ProtocolStopBits.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(2.1D), Telerik.Reporting.Drawing.Unit.Inch(2.9D));
            this.ProtocolStopBits.Name = "ProtocolStopBits";
            this.ProtocolStopBits.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(1.121D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.ProtocolStopBits.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.ProtocolStopBits.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.ProtocolStopBits.Value = "";
            // 
            // ProtocolDataBitsLabel
            // 
            this.ProtocolDataBitsLabel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(3.421D), Telerik.Reporting.Drawing.Unit.Inch(2.7D));
            this.ProtocolDataBitsLabel.Name = "ProtocolDataBitsLabel";
            this.ProtocolDataBitsLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(1.979D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.ProtocolDataBitsLabel.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.ProtocolDataBitsLabel.Value = "";
            // 
            // ProtocolDataBits
            // 
            this.ProtocolDataBits.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(5.4D), Telerik.Reporting.Drawing.Unit.Inch(2.7D));
            this.ProtocolDataBits.Name = "ProtocolDataBits";
            this.ProtocolDataBits.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(1.121D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.ProtocolDataBits.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.ProtocolDataBits.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.ProtocolDataBits.Value = "";
            // 
            // ProtocolParityLabel
            // 
            this.ProtocolParityLabel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(3.421D), Telerik.Reporting.Drawing.Unit.Inch(2.9D));
            this.ProtocolParityLabel.Name = "ProtocolParityLabel";
            this.ProtocolParityLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(1.979D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.ProtocolParityLabel.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.ProtocolParityLabel.Value = "";
            // 
            // ProtocolParity
            // 
            this.ProtocolParity.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(5.4D), Telerik.Reporting.Drawing.Unit.Inch(2.9D));
            this.ProtocolParity.Name = "ProtocolParity";
            this.ProtocolParity.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(1.121D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.ProtocolParity.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.ProtocolParity.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.ProtocolParity.Value = "";
            // 
            // CommunicationModbusAddressLabel
            // 
            this.CommunicationModbusAddressLabel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(0D), Telerik.Reporting.Drawing.Unit.Inch(3.7D));
            this.CommunicationModbusAddressLabel.Name = "CommunicationModbusAddressLabel";
            this.CommunicationModbusAddressLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(2.1D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.CommunicationModbusAddressLabel.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.CommunicationModbusAddressLabel.Value = "";
            // 
            // CommunicationAddress
            // 
            this.CommunicationAddress.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(2.1D), Telerik.Reporting.Drawing.Unit.Inch(3.7D));
            this.CommunicationAddress.Name = "CommunicationAddress";
            this.CommunicationAddress.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(1.121D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.CommunicationAddress.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.CommunicationAddress.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.CommunicationAddress.Value = "";
            // 
            // CommunicationSerialBaudrateLabel
            // 
            this.CommunicationSerialBaudrateLabel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(3.421D), Telerik.Reporting.Drawing.Unit.Inch(3.7D));
            this.CommunicationSerialBaudrateLabel.Name = "CommunicationSerialBaudrateLabel";
            this.CommunicationSerialBaudrateLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(1.979D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.CommunicationSerialBaudrateLabel.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.CommunicationSerialBaudrateLabel.Value = "";
            // 
            // CommunicationBaudrate
            // 
            this.CommunicationBaudrate.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(5.4D), Telerik.Reporting.Drawing.Unit.Inch(3.7D));
            this.CommunicationBaudrate.Name = "CommunicationBaudrate";
            this.CommunicationBaudrate.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(1.121D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.CommunicationBaudrate.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.CommunicationBaudrate.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.CommunicationBaudrate.Value = "";
            // 
            // CommunicationSerialDataBitsLabel
            // 
            this.CommunicationSerialDataBitsLabel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(0D), Telerik.Reporting.Drawing.Unit.Inch(3.9D));
            this.CommunicationSerialDataBitsLabel.Name = "CommunicationSerialDataBitsLabel";
            this.CommunicationSerialDataBitsLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(2.1D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.CommunicationSerialDataBitsLabel.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.CommunicationSerialDataBitsLabel.Value = "";
            // 
            // CommunicationDataBits
            // 
            this.CommunicationDataBits.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(2.1D), Telerik.Reporting.Drawing.Unit.Inch(3.9D));
            this.CommunicationDataBits.Name = "CommunicationDataBits";
            this.CommunicationDataBits.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(1.121D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.CommunicationDataBits.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.CommunicationDataBits.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.CommunicationDataBits.Value = "";
            // 
            // CommunicationLabel
            // 
            this.CommunicationLabel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(0D), Telerik.Reporting.Drawing.Unit.Inch(3.5D));
            this.CommunicationLabel.Name = "CommunicationLabel";
            this.CommunicationLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(6.521D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.CommunicationLabel.Style.BackgroundColor = System.Drawing.Color.Gray;
            this.CommunicationLabel.Style.Font.Bold = true;
            this.CommunicationLabel.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.CommunicationLabel.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.CommunicationLabel.Value = "";
            // 
            // CommunicationSerialParityLabel
            // 
            this.CommunicationSerialParityLabel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(0D), Telerik.Reporting.Drawing.Unit.Inch(4.1D));
            this.CommunicationSerialParityLabel.Name = "CommunicationSerialParityLabel";
            this.CommunicationSerialParityLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(2.1D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.CommunicationSerialParityLabel.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.CommunicationSerialParityLabel.Value = "";
            // 
            // CommunicationParity
            // 
            this.CommunicationParity.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(2.1D), Telerik.Reporting.Drawing.Unit.Inch(4.1D));
            this.CommunicationParity.Name = "CommunicationParity";
            this.CommunicationParity.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(1.121D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.CommunicationParity.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.CommunicationParity.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.CommunicationParity.Value = "";
            // 
            // CommunicationSerialStopBitsLabel
            // 
            this.CommunicationSerialStopBitsLabel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(3.421D), Telerik.Reporting.Drawing.Unit.Inch(3.9D));
            this.CommunicationSerialStopBitsLabel.Name = "CommunicationSerialStopBitsLabel";
            this.CommunicationSerialStopBitsLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(1.979D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.CommunicationSerialStopBitsLabel.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.CommunicationSerialStopBitsLabel.Value = "";
            // 
            // CommunicationStopBits
            // 
            this.CommunicationStopBits.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(5.4D), Telerik.Reporting.Drawing.Unit.Inch(3.9D));
            this.CommunicationStopBits.Name = "CommunicationStopBits";
            this.CommunicationStopBits.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(1.121D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.CommunicationStopBits.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.CommunicationStopBits.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.CommunicationStopBits.Value = "";
            // 
            // CurrentVacuumValueLabel
            // 
            this.CurrentVacuumValueLabel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(0D), Telerik.Reporting.Drawing.Unit.Inch(4.9D));
            this.CurrentVacuumValueLabel.Name = "CurrentVacuumValueLabel";
            this.CurrentVacuumValueLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(2.1D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.CurrentVacuumValueLabel.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.CurrentVacuumValueLabel.Value = "";
            // 
            // CurrentVacuumValue
            // 
            this.CurrentVacuumValue.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(2.1D), Telerik.Reporting.Drawing.Unit.Inch(4.9D));
            this.CurrentVacuumValue.Name = "CurrentVacuumValue";
            this.CurrentVacuumValue.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(1.121D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.CurrentVacuumValue.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.CurrentVacuumValue.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.CurrentVacuumValue.Value = "";
            // 
            // VacuumAlarmHighLabel
            // 
            this.VacuumAlarmHighLabel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(3.421D), Telerik.Reporting.Drawing.Unit.Inch(4.9D));
            this.VacuumAlarmHighLabel.Name = "VacuumAlarmHighLabel";
            this.VacuumAlarmHighLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(1.979D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.VacuumAlarmHighLabel.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.VacuumAlarmHighLabel.Value = "";
            // 
            // VacuumAlarmHigh
            // 
            this.VacuumAlarmHigh.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(5.4D), Telerik.Reporting.Drawing.Unit.Inch(4.9D));
            this.VacuumAlarmHigh.Name = "VacuumAlarmHigh";
            this.VacuumAlarmHigh.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(1.121D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.VacuumAlarmHigh.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.VacuumAlarmHigh.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.VacuumAlarmHigh.Value = "";
            // 
            // VacuumAlarmEnableLabel
            // 
            this.VacuumAlarmEnableLabel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(0D), Telerik.Reporting.Drawing.Unit.Inch(5.1D));
            this.VacuumAlarmEnableLabel.Name = "VacuumAlarmEnableLabel";
            this.VacuumAlarmEnableLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(2.1D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.VacuumAlarmEnableLabel.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.VacuumAlarmEnableLabel.Value = "";
            // 
            // VacuumAlarmEnabled
            // 
            this.VacuumAlarmEnabled.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(2.1D), Telerik.Reporting.Drawing.Unit.Inch(5.1D));
            this.VacuumAlarmEnabled.Name = "VacuumAlarmEnabled";
            this.VacuumAlarmEnabled.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(1.121D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.VacuumAlarmEnabled.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.VacuumAlarmEnabled.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.VacuumAlarmEnabled.Value = "";
            // 
            // VacuumLabel
            // 
            this.VacuumLabel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(0D), Telerik.Reporting.Drawing.Unit.Inch(4.7D));
            this.VacuumLabel.Name = "VacuumLabel";
            this.VacuumLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(6.521D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.VacuumLabel.Style.BackgroundColor = System.Drawing.Color.Gray;
            this.VacuumLabel.Style.Font.Bold = true;
            this.VacuumLabel.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.VacuumLabel.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.VacuumLabel.Value = "";
            // 
            // VacuumAlarmLowLabel
            // 
            this.VacuumAlarmLowLabel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(3.421D), Telerik.Reporting.Drawing.Unit.Inch(5.1D));
            this.VacuumAlarmLowLabel.Name = "VacuumAlarmLowLabel";
            this.VacuumAlarmLowLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(1.979D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.VacuumAlarmLowLabel.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.VacuumAlarmLowLabel.Value = "";
            // 
            // VacuumAlarmLow
            // 
            this.VacuumAlarmLow.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(5.4D), Telerik.Reporting.Drawing.Unit.Inch(5.1D));
            this.VacuumAlarmLow.Name = "VacuumAlarmLow";
            this.VacuumAlarmLow.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(1.121D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.VacuumAlarmLow.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.VacuumAlarmLow.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.VacuumAlarmLow.Value = "";
            // 
            // AutoStartModeLabel
            // 
            this.AutoStartModeLabel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(0D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.AutoStartModeLabel.Name = "AutoStartModeLabel";
            this.AutoStartModeLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(2.1D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.AutoStartModeLabel.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.AutoStartModeLabel.Value = "";
            // 
            // AutoStartModeValue
            // 
            this.AutoStartModeValue.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(2.1D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.AutoStartModeValue.Name = "AutoStartModeValue";
            this.AutoStartModeValue.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(1.121D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.AutoStartModeValue.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.AutoStartModeValue.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.AutoStartModeValue.Value = "";
            // 
            // CalibrationDateLabel
            // 
            this.CalibrationDateLabel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(3.421D), Telerik.Reporting.Drawing.Unit.Inch(0.6D));
            this.CalibrationDateLabel.Name = "CalibrationDateLabel";
            this.CalibrationDateLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(1.979D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.CalibrationDateLabel.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.CalibrationDateLabel.Value = "Label_Calibration_Date";
            // 
            // CalibrationDate
            // 
            this.CalibrationDate.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(5.4D), Telerik.Reporting.Drawing.Unit.Inch(0.6D));
            this.CalibrationDate.Name = "CalibrationDate";
            this.CalibrationDate.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(1.121D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.CalibrationDate.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.CalibrationDate.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.CalibrationDate.Value = "";
            // 
            // CalibrationDueLabel
            // 
            this.CalibrationDueLabel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(3.421D), Telerik.Reporting.Drawing.Unit.Inch(0.8D));
            this.CalibrationDueLabel.Name = "CalibrationDueLabel";
            this.CalibrationDueLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(1.979D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.CalibrationDueLabel.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.CalibrationDueLabel.Value = "Label_Calibration_Due";
            // 
            // CalibrationDue
            // 
            this.CalibrationDue.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(5.4D), Telerik.Reporting.Drawing.Unit.Inch(0.8D));
            this.CalibrationDue.Name = "CalibrationDue";
            this.CalibrationDue.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(1.121D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.CalibrationDue.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.CalibrationDue.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.CalibrationDue.Value = "";
            // 
            // ManifoldConfigurationReport
            // 
            group1.GroupFooter = this.groupFooterSection2;
            group1.GroupHeader = this.EthernetSettingsGroup;
            group1.Name = "EthernetSettingsGroup";
            group2.GroupFooter = this.groupFooterSection1;
            group2.GroupHeader = this.groupHeaderSection1;
            group2.Name = "ChannelSettingsGroup";
            this.Groups.AddRange(new Telerik.Reporting.Group[] {
            group1,
            group2});
            this.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.EthernetSettingsGroup,
            this.groupFooterSection2,
            this.groupHeaderSection1,
            this.groupFooterSection1,
            this.pageHeaderSection1,
            this.detail,
            this.reportHeaderSection1,
            this.reportFooterSection1});
            this.Name = "ApexRConfigurationReport";
            this.PageSettings.Margins = new Telerik.Reporting.Drawing.MarginsU(Telerik.Reporting.Drawing.Unit.Inch(1D), Telerik.Reporting.Drawing.Unit.Inch(1D), Telerik.Reporting.Drawing.Unit.Inch(1D), Telerik.Reporting.Drawing.Unit.Inch(1D));
            this.PageSettings.PaperKind = System.Drawing.Printing.PaperKind.Letter;
            styleRule1.Selectors.AddRange(new Telerik.Reporting.Drawing.ISelector[] {
            new Telerik.Reporting.Drawing.TypeSelector(typeof(Telerik.Reporting.TextItemBase)),
            new Telerik.Reporting.Drawing.TypeSelector(typeof(Telerik.Reporting.HtmlTextBox))});
            styleRule1.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Point(2D);
            styleRule1.Style.Padding.Right = Telerik.Reporting.Drawing.Unit.Point(2D);
            this.StyleSheet.AddRange(new Telerik.Reporting.Drawing.StyleRule[] {
            styleRule1});
            this.Width = Telerik.Reporting.Drawing.Unit.Inch(6.521D);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }
        /// <summary>
        /// Write-only pass-through to DataSource. The detail section repeats once per item, and the
        /// sequence header group sits above those rows.
        /// </summary>
        public System.Collections.IEnumerable Data
        {
            set
            {
                this.DataSource = value;
            }
        }
        #endregion

        #region Members
        /// <summary>
        /// Holds the PDF bytes from the most recent successful GeneratePdfReport call on this
        /// instance.
        /// </summary>
        public byte[] GeneratedPdf { get; set; }
        /// <summary>
        /// Reset to false by a failed GeneratePdfReport call. Before any call it has its default
        /// value of false.
        /// </summary>
        public bool PDFGenerated { get; set; }
        public DateTime CreatedOn { get; set; }
        public int Number { get; set; }
        /// <summary>
        /// The detail section is 0.2 inch high with CanShrink enabled. It holds the five bound
        /// cells, aligned under the sequence column headers.
        /// </summary>
        private DetailSection detail;
        /// <summary>
        /// Bound to "=Id" at the same x offset and width as the SequenceId header cell.
        /// </summary>
        private TextBox textBox1;
        private TextBox textBox2;
        private TextBox textBox3;
        private TextBox textBox4;
        private ReportFooterSection reportFooterSection1;
        private PageHeaderSection pageHeaderSection1;
        /// <summary>
        /// These page header items are public, unlike most items here. LoadData and
        /// OnSequencesLoaded overwrite their Value, and the logo image is loaded from the class
        /// resources in InitializeComponent.
        /// </summary>
        public PictureBox pictureBoxLogo;
        public TextBox ReportNameLabel;
        public TextBox ReportDateLabel;
        public TextBox ReportName;
        public TextBox ReportDateValue;
        public TextBox ReportPageLabel;
        public TextBox ReportStatusLabel;
        public TextBox ReportPageValue;
        /// <summary>
        /// The designer sets no initial Value here; it gets text first in LoadData and may change
        /// later in OnSequencesLoaded.
        /// </summary>
        public TextBox CertificationStatus;
        private ReportHeaderSection reportHeaderSection1;
        private TextBox SerialNumber;
        private TextBox SerialNumberLabel;
        private TextBox MainFirmwareLabel;
        private TextBox EthernetFirmwareLabel;
        private TextBox ModelName;
        private TextBox NumberLocationsLabel;
        private TextBox SequencesNumberLabel;
        private TextBox LocationsNumber;
        private TextBox ModelNameLabel;
        private TextBox MainFirmware;
        private TextBox EthernetFirmware;
        private TextBox SequencesCount;
        /// <summary>
        /// Holds the header text for the Id column, filled from "Label_Sequence". It does not hold
        /// a sequence value.
        /// </summary>
        private TextBox SequenceId;
        private TextBox SequenceLocationHeader;
        private TextBox SequenceSampleTimeHeader;
        private TextBox SequenceHoldTimeHeader;
        private TextBox GeneralInformationLabel;
        private TextBox DipSwtichPresentLabel;
        private TextBox DipSwitchPresent;
        private TextBox ModbusSerialLabel;
        private TextBox ModbusSerial;
        private TextBox ModbusSlaveAddressLabel;
        private TextBox ModbusSlaveAddress;
        private TextBox DipSwitchInformationLabel;
        private TextBox ProtocolTypeLabel;
        private TextBox ProtocolType;
        private TextBox ProtocolAddressLabel;
        private TextBox ProtocolAddress;
        /// <summary>
        /// Declared with this spelling, and InitializeComponent and LoadData use the same name, so
        /// any rename must cover every use.
        /// </summary>
        private TextBox ProtocolBaudrateLablel;
        private TextBox ProtocolBaudRate;
        private TextBox ProtocolInfoLabel;
        private TextBox ProtocolStopBitsLabel;
        private TextBox ProtocolStopBits;
        private TextBox ProtocolDataBitsLabel;
        private TextBox ProtocolDataBits;
        private TextBox ProtocolParityLabel;
        private TextBox ProtocolParity;
        private TextBox MacAddressLabel;
        private TextBox MacAddress;
        private TextBox IpAddressLabel;
        private TextBox IpAddress;
        private TextBox EthernetEnabledLabel;
        private TextBox EthernetEnabled;
        private TextBox EthernetInfoLabel;
        private TextBox DHCPEnabledLabel;
        private TextBox DHCPEnabled;
        private TextBox SubnetAddressLabel;
        private TextBox SubnetAddress;
        private TextBox GatewayAddressLabel;
        private TextBox GatewayAddress;
        private TextBox SequenceInfoLabel;
        /// <summary>
        /// Gray, bold, empty cell at the left edge of the sequence header row, 0.3 inch wide. It
        /// pads the row out to the full report width.
        /// </summary>
        private TextBox textBox5;
        /// <summary>
        /// Gray, bold, empty cell at the right end of the header row, starting at 6.021 inches and
        /// ending at the report width of 6.521 inches.
        /// </summary>
        private TextBox textBox6;
        /// <summary>
        /// Header of the group named "ChannelSettingsGroup". It holds the sequence title, the auto
        /// start row and the column headings.
        /// </summary>
        private GroupHeaderSection groupHeaderSection1;
        private GroupFooterSection groupFooterSection1;
        /// <summary>
        /// Header of the first report group. LoadData hides it when the instrument version is not 0
        /// or SoftwareSettings.
        /// </summary>
        private GroupHeaderSection EthernetSettingsGroup;
        private GroupFooterSection groupFooterSection2;
        private TextBox CommunicationModbusAddressLabel;
        private TextBox CommunicationAddress;
        private TextBox CommunicationSerialBaudrateLabel;
        private TextBox CommunicationBaudrate;
        private TextBox CommunicationSerialDataBitsLabel;
        private TextBox CommunicationDataBits;
        private TextBox CommunicationLabel;
        private TextBox CommunicationSerialParityLabel;
        private TextBox CommunicationParity;
        private TextBox CommunicationSerialStopBitsLabel;
        private TextBox CommunicationStopBits;
        private TextBox SequencePurgeTimeHeader;
        /// <summary>
        /// Bound to "=PurgeTime", aligned with SequencePurgeTimeHeader at 4.821 inches.
        /// </summary>
        private TextBox textBox7;
        private TextBox CurrentVacuumValueLabel;
        private TextBox CurrentVacuumValue;
        private TextBox VacuumAlarmHighLabel;
        private TextBox VacuumAlarmHigh;
        private TextBox VacuumAlarmEnableLabel;
        private TextBox VacuumAlarmEnabled;
        private TextBox VacuumLabel;
        private TextBox VacuumAlarmLowLabel;
        private TextBox VacuumAlarmLow;
        private TextBox AutoStartModeLabel;
        private TextBox AutoStartModeValue;
        private TextBox CalibrationDateLabel;
        private TextBox CalibrationDate;
        private TextBox CalibrationDueLabel;
        /// <summary>
        /// Filled by LoadData with the CalibrationDue setting, using the same "yyy/MM/dd" format as
        /// CalibrationDate.
        /// </summary>
        private TextBox CalibrationDue;

        #endregion
    }
}
