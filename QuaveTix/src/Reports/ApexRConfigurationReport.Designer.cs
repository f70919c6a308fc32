namespace QuaveTix.Reports
{
    using Telerik.Reporting;
    using Telerik.Reporting.Drawing;

    // The designer part of ApexRConfigurationReport: it creates and places the items whose fields
    // ApexRConfigurationReport.cs declares and LoadData fills. The channel rows (detail) bind the
    // ReportChannelLine members given through Data.
    public partial class ApexRConfigurationReport
    {
        /// <summary>
        /// Required method for telerik Reporting designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ApexRConfigurationReport));
            Telerik.Reporting.Group group1 = new Telerik.Reporting.Group();
            Telerik.Reporting.Group group2 = new Telerik.Reporting.Group();
            Telerik.Reporting.Group group3 = new Telerik.Reporting.Group();
            Telerik.Reporting.Drawing.StyleRule styleRule1 = new Telerik.Reporting.Drawing.StyleRule();
            this.reportHeaderSection1 = new Telerik.Reporting.ReportHeaderSection();
            this.GeneralInformationLabel = new Telerik.Reporting.TextBox();
            this.ModelNameLabel = new Telerik.Reporting.TextBox();
            this.ModelName = new Telerik.Reporting.TextBox();
            this.SerialNumberLabel = new Telerik.Reporting.TextBox();
            this.SerialNumber = new Telerik.Reporting.TextBox();
            this.SensorSerialNumberLabel = new Telerik.Reporting.TextBox();
            this.SensorSerialNumber = new Telerik.Reporting.TextBox();
            this.MainFirmwareLabel = new Telerik.Reporting.TextBox();
            this.MainFirmware = new Telerik.Reporting.TextBox();
            this.CounterFirmwareLabel = new Telerik.Reporting.TextBox();
            this.CounterFirmware = new Telerik.Reporting.TextBox();
            this.DisplayFirmwareLabel = new Telerik.Reporting.TextBox();
            this.DisplayFirmware = new Telerik.Reporting.TextBox();
            this.EthernetFirmwareLabel = new Telerik.Reporting.TextBox();
            this.EthernetFirmware = new Telerik.Reporting.TextBox();
            this.CalibrationDateLabel = new Telerik.Reporting.TextBox();
            this.CalDate = new Telerik.Reporting.TextBox();
            this.CalibrationDueLabel = new Telerik.Reporting.TextBox();
            this.CalDue = new Telerik.Reporting.TextBox();
            this.RecordsNumberLabel = new Telerik.Reporting.TextBox();
            this.RecordCount = new Telerik.Reporting.TextBox();
            this.EEPromParamLabel = new Telerik.Reporting.TextBox();
            this.EEPromParam = new Telerik.Reporting.TextBox();
            this.SampleInformationLabel = new Telerik.Reporting.TextBox();
            this.SampleTimeLabel = new Telerik.Reporting.TextBox();
            this.SampleTime = new Telerik.Reporting.TextBox();
            this.HoldTimeLabel = new Telerik.Reporting.TextBox();
            this.HoldTime = new Telerik.Reporting.TextBox();
            this.DelayTimeLabel = new Telerik.Reporting.TextBox();
            this.DelayTime = new Telerik.Reporting.TextBox();
            this.SampleCyclesLabel = new Telerik.Reporting.TextBox();
            this.SampleCycles = new Telerik.Reporting.TextBox();
            this.FlowInformationLabel = new Telerik.Reporting.TextBox();
            this.FlowRateLabel = new Telerik.Reporting.TextBox();
            this.FlowRate = new Telerik.Reporting.TextBox();
            this.FlowHealthLabel = new Telerik.Reporting.TextBox();
            this.FlowHealth = new Telerik.Reporting.TextBox();
            this.FlowUnitLabel = new Telerik.Reporting.TextBox();
            this.FlowUnit = new Telerik.Reporting.TextBox();
            this.PhotoDiodeInformationLabel = new Telerik.Reporting.TextBox();
            this.PhotoDiodeHealthLabel = new Telerik.Reporting.TextBox();
            this.PhotoDiodeHealth = new Telerik.Reporting.TextBox();
            this.PowerSupplyLabel = new Telerik.Reporting.TextBox();
            this.PowerSupply = new Telerik.Reporting.TextBox();
            this.LaserInformationLabel = new Telerik.Reporting.TextBox();
            this.LaserCurrentLabel = new Telerik.Reporting.TextBox();
            this.LaserCurrent = new Telerik.Reporting.TextBox();
            this.LaserBackgroundLabel = new Telerik.Reporting.TextBox();
            this.LaserBackground = new Telerik.Reporting.TextBox();
            this.LaserPowerLabel = new Telerik.Reporting.TextBox();
            this.LaserPower = new Telerik.Reporting.TextBox();
            this.LaserPowerSupplyLabel = new Telerik.Reporting.TextBox();
            this.LaserPowerSupply = new Telerik.Reporting.TextBox();
            this.DipSwitchInformationLabel = new Telerik.Reporting.TextBox();
            this.DipSwtichPresentLabel = new Telerik.Reporting.TextBox();
            this.DipSwitchPresent = new Telerik.Reporting.TextBox();
            this.ModbusSerialLabel = new Telerik.Reporting.TextBox();
            this.ModbusSerial = new Telerik.Reporting.TextBox();
            this.ModbusSlaveAddressLabel = new Telerik.Reporting.TextBox();
            this.ModbusSlaveAddress = new Telerik.Reporting.TextBox();
            this.ProtocolInfoLabel = new Telerik.Reporting.TextBox();
            this.ProtocolTypeLabel = new Telerik.Reporting.TextBox();
            this.ProtocolType = new Telerik.Reporting.TextBox();
            this.ProtocolAddressLabel = new Telerik.Reporting.TextBox();
            this.ProtocolAddress = new Telerik.Reporting.TextBox();
            this.ProtocolBaudrateLablel = new Telerik.Reporting.TextBox();
            this.ProtocolBaudRate = new Telerik.Reporting.TextBox();
            this.ProtocolStopBitsLabel = new Telerik.Reporting.TextBox();
            this.ProtocolStopBits = new Telerik.Reporting.TextBox();
            this.ProtocolDataBitsLabel = new Telerik.Reporting.TextBox();
            this.ProtocolDataBits = new Telerik.Reporting.TextBox();
            this.ProtocolParityLabel = new Telerik.Reporting.TextBox();
            this.ProtocolParity = new Telerik.Reporting.TextBox();
            this.ModbusDelayLabel = new Telerik.Reporting.TextBox();
            this.ModbusDelay = new Telerik.Reporting.TextBox();
            this.OtherProtocolInfoLabel = new Telerik.Reporting.TextBox();
            this.FastUpdateLabel = new Telerik.Reporting.TextBox();
            this.FastUpdate = new Telerik.Reporting.TextBox();
            this.SWControlRGBLabel = new Telerik.Reporting.TextBox();
            this.SWControlRGB = new Telerik.Reporting.TextBox();
            this.OtherSmartBracketModeLabel = new Telerik.Reporting.TextBox();
            this.OtherSmartBracketMode = new Telerik.Reporting.TextBox();
            this.PRMRProtocolLabel = new Telerik.Reporting.TextBox();
            this.PRMRProtocolEnabled = new Telerik.Reporting.TextBox();
            this.EthernetSettingsGroup = new Telerik.Reporting.GroupHeaderSection();
            this.EthernetInfoLabel = new Telerik.Reporting.TextBox();
            this.MacAddressLabel = new Telerik.Reporting.TextBox();
            this.MacAddress = new Telerik.Reporting.TextBox();
            this.EthernetEnabledLabel = new Telerik.Reporting.TextBox();
            this.EthernetEnabled = new Telerik.Reporting.TextBox();
            this.DHCPEnabledLabel = new Telerik.Reporting.TextBox();
            this.DHCPEnabled = new Telerik.Reporting.TextBox();
            this.IpAddressLabel = new Telerik.Reporting.TextBox();
            this.IpAddress = new Telerik.Reporting.TextBox();
            this.SubnetAddressLabel = new Telerik.Reporting.TextBox();
            this.SubnetAddress = new Telerik.Reporting.TextBox();
            this.GatewayAddressLabel = new Telerik.Reporting.TextBox();
            this.GatewayAddress = new Telerik.Reporting.TextBox();
            this.SmartBracketGroup = new Telerik.Reporting.GroupHeaderSection();
            this.SmartBracketInfoLabel = new Telerik.Reporting.TextBox();
            this.SmartBracketModeLabel = new Telerik.Reporting.TextBox();
            this.SmartBracketMode = new Telerik.Reporting.TextBox();
            this.SmartBracketLocationLabel = new Telerik.Reporting.TextBox();
            this.SmartBracketLocation = new Telerik.Reporting.TextBox();
            this.CurrentIPAddressLabel = new Telerik.Reporting.TextBox();
            this.CurrentIPAddress = new Telerik.Reporting.TextBox();
            this.CurrentSubnetAddressLabel = new Telerik.Reporting.TextBox();
            this.CurrentSubnetAddress = new Telerik.Reporting.TextBox();
            this.CurrentGatewayAddressLabel = new Telerik.Reporting.TextBox();
            this.CurrentGatewayAddress = new Telerik.Reporting.TextBox();
            this.ModbusLocationAddressLabel = new Telerik.Reporting.TextBox();
            this.ModbudLocationAddress = new Telerik.Reporting.TextBox();
            this.ProgramNextBracketLabel = new Telerik.Reporting.TextBox();
            this.ProgramNextBracket = new Telerik.Reporting.TextBox();
            this.BracketMacAddressIdLabel = new Telerik.Reporting.TextBox();
            this.BracketMacAddressId = new Telerik.Reporting.TextBox();
            this.NewIPAddressLabel = new Telerik.Reporting.TextBox();
            this.NewIPAddress = new Telerik.Reporting.TextBox();
            this.NewSubnetAddresLabel = new Telerik.Reporting.TextBox();
            this.NewSubnetAddress = new Telerik.Reporting.TextBox();
            this.NewGatewayAddressLabel = new Telerik.Reporting.TextBox();
            this.NewGatewayAddress = new Telerik.Reporting.TextBox();
            this.NewModbusLocationAddressLabel = new Telerik.Reporting.TextBox();
            this.NewModbusLocationAddress = new Telerik.Reporting.TextBox();
            this.groupHeaderSection1 = new Telerik.Reporting.GroupHeaderSection();
            this.ChannelInfoLalbel = new Telerik.Reporting.TextBox();
            this.ChannelSizeHeader = new Telerik.Reporting.TextBox();
            this.ChannelEnabledHeader = new Telerik.Reporting.TextBox();
            this.AlarmEnabledHeader = new Telerik.Reporting.TextBox();
            this.AlarmHighHeader = new Telerik.Reporting.TextBox();
            this.detail = new Telerik.Reporting.DetailSection();
            this.textBox1 = new Telerik.Reporting.TextBox();
            this.textBox2 = new Telerik.Reporting.TextBox();
            this.textBox3 = new Telerik.Reporting.TextBox();
            this.textBox4 = new Telerik.Reporting.TextBox();
            this.groupFooterSection2 = new Telerik.Reporting.GroupFooterSection();
            this.textBox5 = new Telerik.Reporting.TextBox();
            this.groupFooterSection = new Telerik.Reporting.GroupFooterSection();
            this.textBox6 = new Telerik.Reporting.TextBox();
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
            this.groupFooterSection1 = new Telerik.Reporting.GroupFooterSection();
            this.reportFooterSection1 = new Telerik.Reporting.ReportFooterSection();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // reportHeaderSection1
            // 
            this.reportHeaderSection1.Height = Telerik.Reporting.Drawing.Unit.Inch(9.2D);
            this.reportHeaderSection1.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.GeneralInformationLabel,
            this.ModelNameLabel,
            this.ModelName,
            this.SerialNumberLabel,
            this.SerialNumber,
            this.SensorSerialNumberLabel,
            this.SensorSerialNumber,
            this.MainFirmwareLabel,
            this.MainFirmware,
            this.CounterFirmwareLabel,
            this.CounterFirmware,
            this.DisplayFirmwareLabel,
            this.DisplayFirmware,
            this.EthernetFirmwareLabel,
            this.EthernetFirmware,
            this.CalibrationDateLabel,
            this.CalDate,
            this.CalibrationDueLabel,
            this.CalDue,
            this.RecordsNumberLabel,
            this.RecordCount,
            this.EEPromParamLabel,
            this.EEPromParam,
            this.SampleInformationLabel,
            this.SampleTimeLabel,
            this.SampleTime,
            this.HoldTimeLabel,
            this.HoldTime,
            this.DelayTimeLabel,
            this.DelayTime,
            this.SampleCyclesLabel,
            this.SampleCycles,
            this.FlowInformationLabel,
            this.FlowRateLabel,
            this.FlowRate,
            this.FlowHealthLabel,
            this.FlowHealth,
            this.FlowUnitLabel,
            this.FlowUnit,
            this.PhotoDiodeInformationLabel,
            this.PhotoDiodeHealthLabel,
            this.PhotoDiodeHealth,
            this.PowerSupplyLabel,
            this.PowerSupply,
            this.LaserInformationLabel,
            this.LaserCurrentLabel,
            this.LaserCurrent,
            this.LaserBackgroundLabel,
            this.LaserBackground,
            this.LaserPowerLabel,
            this.LaserPower,
            this.LaserPowerSupplyLabel,
            this.LaserPowerSupply,
            this.DipSwitchInformationLabel,
            this.DipSwtichPresentLabel,
            this.DipSwitchPresent,
            this.ModbusSerialLabel,
            this.ModbusSerial,
            this.ModbusSlaveAddressLabel,
            this.ModbusSlaveAddress,
            this.ProtocolInfoLabel,
            this.ProtocolTypeLabel,
            this.ProtocolType,
            this.ProtocolAddressLabel,
            this.ProtocolAddress,
            this.ProtocolBaudrateLablel,
            this.ProtocolBaudRate,
            this.ProtocolStopBitsLabel,
            this.ProtocolStopBits,
            this.ProtocolDataBitsLabel,
            this.ProtocolDataBits,
            this.ProtocolParityLabel,
            this.ProtocolParity,
            this.ModbusDelayLabel,
            this.ModbusDelay,
            this.OtherProtocolInfoLabel,
            this.FastUpdateLabel,
            this.FastUpdate,
            this.SWControlRGBLabel,
            this.SWControlRGB,
            this.OtherSmartBracketModeLabel,
            this.OtherSmartBracketMode,
            this.PRMRProtocolLabel,
            this.PRMRProtocolEnabled});
            this.reportHeaderSection1.Name = "reportHeaderSection1";
            // 
            // EthernetSettingsGroup
            // 
            this.EthernetSettingsGroup.Height = Telerik.Reporting.Drawing.Unit.Inch(1.4D);
            this.EthernetSettingsGroup.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.EthernetInfoLabel,
            this.MacAddressLabel,
            this.MacAddress,
            this.EthernetEnabledLabel,
            this.EthernetEnabled,
            this.DHCPEnabledLabel,
            this.DHCPEnabled,
            this.IpAddressLabel,
            this.IpAddress,
            this.SubnetAddressLabel,
            this.SubnetAddress,
            this.GatewayAddressLabel,
            this.GatewayAddress});
            this.EthernetSettingsGroup.Name = "EthernetSettingsGroup";
            // 
            // SmartBracketGroup
            // 
            this.SmartBracketGroup.Height = Telerik.Reporting.Drawing.Unit.Inch(2.6D);
            this.SmartBracketGroup.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.SmartBracketInfoLabel,
            this.SmartBracketModeLabel,
            this.SmartBracketMode,
            this.SmartBracketLocationLabel,
            this.SmartBracketLocation,
            this.CurrentIPAddressLabel,
            this.CurrentIPAddress,
            this.CurrentSubnetAddressLabel,
            this.CurrentSubnetAddress,
            this.CurrentGatewayAddressLabel,
            this.CurrentGatewayAddress,
            this.ModbusLocationAddressLabel,
            this.ModbudLocationAddress,
            this.ProgramNextBracketLabel,
            this.ProgramNextBracket,
            this.BracketMacAddressIdLabel,
            this.BracketMacAddressId,
            this.NewIPAddressLabel,
            this.NewIPAddress,
            this.NewSubnetAddresLabel,
            this.NewSubnetAddress,
            this.NewGatewayAddressLabel,
            this.NewGatewayAddress,
            this.NewModbusLocationAddressLabel,
            this.NewModbusLocationAddress});
            this.SmartBracketGroup.Name = "SmartBracketGroup";
            // 
            // groupHeaderSection1
            // 
            this.groupHeaderSection1.Height = Telerik.Reporting.Drawing.Unit.Inch(0.4D);
            this.groupHeaderSection1.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.ChannelInfoLalbel,
            this.ChannelSizeHeader,
            this.ChannelEnabledHeader,
            this.AlarmEnabledHeader,
            this.AlarmHighHeader});
            this.groupHeaderSection1.Name = "groupHeaderSection1";
            // 
            // detail
            // 
            this.detail.Height = Telerik.Reporting.Drawing.Unit.Inch(0.2D);
            this.detail.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.textBox1,
            this.textBox2,
            this.textBox3,
            this.textBox4});
            this.detail.Name = "detail";
            // 
            // groupFooterSection2
            // 
            this.groupFooterSection2.Height = Telerik.Reporting.Drawing.Unit.Inch(0.2D);
            this.groupFooterSection2.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.textBox5});
            this.groupFooterSection2.Name = "groupFooterSection2";
            // 
            // groupFooterSection
            // 
            this.groupFooterSection.Height = Telerik.Reporting.Drawing.Unit.Inch(0.2D);
            this.groupFooterSection.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.textBox6});
            this.groupFooterSection.Name = "groupFooterSection";
            // 
            // pageHeaderSection1
            // 
            this.pageHeaderSection1.Height = Telerik.Reporting.Drawing.Unit.Inch(1.0D);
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
            // groupFooterSection1
            // 
            this.groupFooterSection1.Height = Telerik.Reporting.Drawing.Unit.Inch(0.2D);
            this.groupFooterSection1.Name = "groupFooterSection1";
            // 
            // reportFooterSection1
            // 
            this.reportFooterSection1.Height = Telerik.Reporting.Drawing.Unit.Inch(0.2D);
            this.reportFooterSection1.Name = "reportFooterSection1";
            // 
            // pictureBoxLogo
            // 
            this.pictureBoxLogo.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(0D), Telerik.Reporting.Drawing.Unit.Inch(0D));
            this.pictureBoxLogo.MimeType = "image/png";
            this.pictureBoxLogo.Name = "pictureBoxLogo";
            this.pictureBoxLogo.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(2D), Telerik.Reporting.Drawing.Unit.Inch(0.6D));
            this.pictureBoxLogo.Sizing = Telerik.Reporting.Drawing.ImageSizeMode.Stretch;
            this.pictureBoxLogo.Value = ((object)(resources.GetObject("pictureBoxLogo.Value")));
            this.GeneralInformationLabel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(0D), Telerik.Reporting.Drawing.Unit.Inch(0.0D));
            this.GeneralInformationLabel.Name = "GeneralInformationLabel";
            this.GeneralInformationLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(6D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.GeneralInformationLabel.Style.Font.Bold = true;
            this.ModelNameLabel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(0.3D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.ModelNameLabel.Name = "ModelNameLabel";
            this.ModelNameLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(2.5D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.ModelName.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(2.8D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.ModelName.Name = "ModelName";
            this.ModelName.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(3.0D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.SerialNumberLabel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(0.3D), Telerik.Reporting.Drawing.Unit.Inch(0.4D));
            this.SerialNumberLabel.Name = "SerialNumberLabel";
            this.SerialNumberLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(2.5D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.SerialNumber.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(2.8D), Telerik.Reporting.Drawing.Unit.Inch(0.4D));
            this.SerialNumber.Name = "SerialNumber";
            this.SerialNumber.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(3.0D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.SensorSerialNumberLabel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(0.3D), Telerik.Reporting.Drawing.Unit.Inch(0.6D));
            this.SensorSerialNumberLabel.Name = "SensorSerialNumberLabel";
            this.SensorSerialNumberLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(2.5D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.SensorSerialNumber.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(2.8D), Telerik.Reporting.Drawing.Unit.Inch(0.6D));
            this.SensorSerialNumber.Name = "SensorSerialNumber";
            this.SensorSerialNumber.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(3.0D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.MainFirmwareLabel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(0.3D), Telerik.Reporting.Drawing.Unit.Inch(0.8D));
            this.MainFirmwareLabel.Name = "MainFirmwareLabel";
            this.MainFirmwareLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(2.5D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.MainFirmware.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(2.8D), Telerik.Reporting.Drawing.Unit.Inch(0.8D));
            this.MainFirmware.Name = "MainFirmware";
            this.MainFirmware.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(3.0D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.CounterFirmwareLabel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(0.3D), Telerik.Reporting.Drawing.Unit.Inch(1.0D));
            this.CounterFirmwareLabel.Name = "CounterFirmwareLabel";
            this.CounterFirmwareLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(2.5D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.CounterFirmware.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(2.8D), Telerik.Reporting.Drawing.Unit.Inch(1.0D));
            this.CounterFirmware.Name = "CounterFirmware";
            this.CounterFirmware.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(3.0D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.DisplayFirmwareLabel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(0.3D), Telerik.Reporting.Drawing.Unit.Inch(1.2D));
            this.DisplayFirmwareLabel.Name = "DisplayFirmwareLabel";
            this.DisplayFirmwareLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(2.5D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.DisplayFirmware.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(2.8D), Telerik.Reporting.Drawing.Unit.Inch(1.2D));
            this.DisplayFirmware.Name = "DisplayFirmware";
            this.DisplayFirmware.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(3.0D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.EthernetFirmwareLabel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(0.3D), Telerik.Reporting.Drawing.Unit.Inch(1.4D));
            this.EthernetFirmwareLabel.Name = "EthernetFirmwareLabel";
            this.EthernetFirmwareLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(2.5D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.EthernetFirmware.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(2.8D), Telerik.Reporting.Drawing.Unit.Inch(1.4D));
            this.EthernetFirmware.Name = "EthernetFirmware";
            this.EthernetFirmware.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(3.0D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.CalibrationDateLabel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(0.3D), Telerik.Reporting.Drawing.Unit.Inch(1.6D));
            this.CalibrationDateLabel.Name = "CalibrationDateLabel";
            this.CalibrationDateLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(2.5D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.CalDate.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(2.8D), Telerik.Reporting.Drawing.Unit.Inch(1.6D));
            this.CalDate.Name = "CalDate";
            this.CalDate.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(3.0D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.CalibrationDueLabel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(0.3D), Telerik.Reporting.Drawing.Unit.Inch(1.8D));
            this.CalibrationDueLabel.Name = "CalibrationDueLabel";
            this.CalibrationDueLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(2.5D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.CalDue.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(2.8D), Telerik.Reporting.Drawing.Unit.Inch(1.8D));
            this.CalDue.Name = "CalDue";
            this.CalDue.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(3.0D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.RecordsNumberLabel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(0.3D), Telerik.Reporting.Drawing.Unit.Inch(2.0D));
            this.RecordsNumberLabel.Name = "RecordsNumberLabel";
            this.RecordsNumberLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(2.5D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.RecordCount.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(2.8D), Telerik.Reporting.Drawing.Unit.Inch(2.0D));
            this.RecordCount.Name = "RecordCount";
            this.RecordCount.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(3.0D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.EEPromParamLabel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(0.3D), Telerik.Reporting.Drawing.Unit.Inch(2.2D));
            this.EEPromParamLabel.Name = "EEPromParamLabel";
            this.EEPromParamLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(2.5D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.EEPromParam.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(2.8D), Telerik.Reporting.Drawing.Unit.Inch(2.2D));
            this.EEPromParam.Name = "EEPromParam";
            this.EEPromParam.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(3.0D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.SampleInformationLabel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(0D), Telerik.Reporting.Drawing.Unit.Inch(2.4D));
            this.SampleInformationLabel.Name = "SampleInformationLabel";
            this.SampleInformationLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(6D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.SampleInformationLabel.Style.Font.Bold = true;
            this.SampleTimeLabel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(0.3D), Telerik.Reporting.Drawing.Unit.Inch(2.6D));
            this.SampleTimeLabel.Name = "SampleTimeLabel";
            this.SampleTimeLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(2.5D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.SampleTime.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(2.8D), Telerik.Reporting.Drawing.Unit.Inch(2.6D));
            this.SampleTime.Name = "SampleTime";
            this.SampleTime.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(3.0D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.HoldTimeLabel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(0.3D), Telerik.Reporting.Drawing.Unit.Inch(2.8D));
            this.HoldTimeLabel.Name = "HoldTimeLabel";
            this.HoldTimeLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(2.5D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.HoldTime.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(2.8D), Telerik.Reporting.Drawing.Unit.Inch(2.8D));
            this.HoldTime.Name = "HoldTime";
            this.HoldTime.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(3.0D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.DelayTimeLabel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(0.3D), Telerik.Reporting.Drawing.Unit.Inch(3.0D));
            this.DelayTimeLabel.Name = "DelayTimeLabel";
            this.DelayTimeLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(2.5D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.DelayTime.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(2.8D), Telerik.Reporting.Drawing.Unit.Inch(3.0D));
            this.DelayTime.Name = "DelayTime";
            this.DelayTime.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(3.0D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.SampleCyclesLabel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(0.3D), Telerik.Reporting.Drawing.Unit.Inch(3.2D));
            this.SampleCyclesLabel.Name = "SampleCyclesLabel";
            this.SampleCyclesLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(2.5D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.SampleCycles.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(2.8D), Telerik.Reporting.Drawing.Unit.Inch(3.2D));
            this.SampleCycles.Name = "SampleCycles";
            this.SampleCycles.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(3.0D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.FlowInformationLabel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(0D), Telerik.Reporting.Drawing.Unit.Inch(3.4D));
            this.FlowInformationLabel.Name = "FlowInformationLabel";
            this.FlowInformationLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(6D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.FlowInformationLabel.Style.Font.Bold = true;
            this.FlowRateLabel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(0.3D), Telerik.Reporting.Drawing.Unit.Inch(3.6D));
            this.FlowRateLabel.Name = "FlowRateLabel";
            this.FlowRateLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(2.5D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.FlowRate.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(2.8D), Telerik.Reporting.Drawing.Unit.Inch(3.6D));
            this.FlowRate.Name = "FlowRate";
            this.FlowRate.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(3.0D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.FlowHealthLabel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(0.3D), Telerik.Reporting.Drawing.Unit.Inch(3.8D));
            this.FlowHealthLabel.Name = "FlowHealthLabel";
            this.FlowHealthLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(2.5D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.FlowHealth.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(2.8D), Telerik.Reporting.Drawing.Unit.Inch(3.8D));
            this.FlowHealth.Name = "FlowHealth";
            this.FlowHealth.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(3.0D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.FlowUnitLabel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(0.3D), Telerik.Reporting.Drawing.Unit.Inch(4.0D));
            this.FlowUnitLabel.Name = "FlowUnitLabel";
            this.FlowUnitLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(2.5D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.FlowUnit.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(2.8D), Telerik.Reporting.Drawing.Unit.Inch(4.0D));
            this.FlowUnit.Name = "FlowUnit";
            this.FlowUnit.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(3.0D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.PhotoDiodeInformationLabel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(0D), Telerik.Reporting.Drawing.Unit.Inch(4.2D));
            this.PhotoDiodeInformationLabel.Name = "PhotoDiodeInformationLabel";
            this.PhotoDiodeInformationLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(6D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.PhotoDiodeInformationLabel.Style.Font.Bold = true;
            this.PhotoDiodeHealthLabel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(0.3D), Telerik.Reporting.Drawing.Unit.Inch(4.4D));
            this.PhotoDiodeHealthLabel.Name = "PhotoDiodeHealthLabel";
            this.PhotoDiodeHealthLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(2.5D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.PhotoDiodeHealth.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(2.8D), Telerik.Reporting.Drawing.Unit.Inch(4.4D));
            this.PhotoDiodeHealth.Name = "PhotoDiodeHealth";
            this.PhotoDiodeHealth.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(3.0D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.PowerSupplyLabel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(0.3D), Telerik.Reporting.Drawing.Unit.Inch(4.6D));
            this.PowerSupplyLabel.Name = "PowerSupplyLabel";
            this.PowerSupplyLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(2.5D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.PowerSupply.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(2.8D), Telerik.Reporting.Drawing.Unit.Inch(4.6D));
            this.PowerSupply.Name = "PowerSupply";
            this.PowerSupply.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(3.0D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.LaserInformationLabel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(0D), Telerik.Reporting.Drawing.Unit.Inch(4.8D));
            this.LaserInformationLabel.Name = "LaserInformationLabel";
            this.LaserInformationLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(6D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.LaserInformationLabel.Style.Font.Bold = true;
            this.LaserCurrentLabel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(0.3D), Telerik.Reporting.Drawing.Unit.Inch(5.0D));
            this.LaserCurrentLabel.Name = "LaserCurrentLabel";
            this.LaserCurrentLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(2.5D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.LaserCurrent.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(2.8D), Telerik.Reporting.Drawing.Unit.Inch(5.0D));
            this.LaserCurrent.Name = "LaserCurrent";
            this.LaserCurrent.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(3.0D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.LaserBackgroundLabel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(0.3D), Telerik.Reporting.Drawing.Unit.Inch(5.2D));
            this.LaserBackgroundLabel.Name = "LaserBackgroundLabel";
            this.LaserBackgroundLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(2.5D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.LaserBackground.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(2.8D), Telerik.Reporting.Drawing.Unit.Inch(5.2D));
            this.LaserBackground.Name = "LaserBackground";
            this.LaserBackground.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(3.0D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.LaserPowerLabel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(0.3D), Telerik.Reporting.Drawing.Unit.Inch(5.4D));
            this.LaserPowerLabel.Name = "LaserPowerLabel";
            this.LaserPowerLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(2.5D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.LaserPower.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(2.8D), Telerik.Reporting.Drawing.Unit.Inch(5.4D));
            this.LaserPower.Name = "LaserPower";
            this.LaserPower.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(3.0D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.LaserPowerSupplyLabel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(0.3D), Telerik.Reporting.Drawing.Unit.Inch(5.6D));
            this.LaserPowerSupplyLabel.Name = "LaserPowerSupplyLabel";
            this.LaserPowerSupplyLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(2.5D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.LaserPowerSupply.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(2.8D), Telerik.Reporting.Drawing.Unit.Inch(5.6D));
            this.LaserPowerSupply.Name = "LaserPowerSupply";
            this.LaserPowerSupply.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(3.0D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.DipSwitchInformationLabel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(0D), Telerik.Reporting.Drawing.Unit.Inch(5.8D));
            this.DipSwitchInformationLabel.Name = "DipSwitchInformationLabel";
            this.DipSwitchInformationLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(6D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.DipSwitchInformationLabel.Style.Font.Bold = true;
            this.DipSwtichPresentLabel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(0.3D), Telerik.Reporting.Drawing.Unit.Inch(6.0D));
            this.DipSwtichPresentLabel.Name = "DipSwtichPresentLabel";
            this.DipSwtichPresentLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(2.5D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.DipSwitchPresent.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(2.8D), Telerik.Reporting.Drawing.Unit.Inch(6.0D));
            this.DipSwitchPresent.Name = "DipSwitchPresent";
            this.DipSwitchPresent.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(3.0D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.ModbusSerialLabel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(0.3D), Telerik.Reporting.Drawing.Unit.Inch(6.2D));
            this.ModbusSerialLabel.Name = "ModbusSerialLabel";
            this.ModbusSerialLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(2.5D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.ModbusSerial.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(2.8D), Telerik.Reporting.Drawing.Unit.Inch(6.2D));
            this.ModbusSerial.Name = "ModbusSerial";
            this.ModbusSerial.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(3.0D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.ModbusSlaveAddressLabel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(0.3D), Telerik.Reporting.Drawing.Unit.Inch(6.4D));
            this.ModbusSlaveAddressLabel.Name = "ModbusSlaveAddressLabel";
            this.ModbusSlaveAddressLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(2.5D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.ModbusSlaveAddress.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(2.8D), Telerik.Reporting.Drawing.Unit.Inch(6.4D));
            this.ModbusSlaveAddress.Name = "ModbusSlaveAddress";
            this.ModbusSlaveAddress.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(3.0D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.ProtocolInfoLabel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(0D), Telerik.Reporting.Drawing.Unit.Inch(6.6D));
            this.ProtocolInfoLabel.Name = "ProtocolInfoLabel";
            this.ProtocolInfoLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(6D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.ProtocolInfoLabel.Style.Font.Bold = true;
            this.ProtocolTypeLabel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(0.3D), Telerik.Reporting.Drawing.Unit.Inch(6.8D));
            this.ProtocolTypeLabel.Name = "ProtocolTypeLabel";
            this.ProtocolTypeLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(2.5D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.ProtocolType.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(2.8D), Telerik.Reporting.Drawing.Unit.Inch(6.8D));
            this.ProtocolType.Name = "ProtocolType";
            this.ProtocolType.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(3.0D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.ProtocolAddressLabel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(0.3D), Telerik.Reporting.Drawing.Unit.Inch(7.0D));
            this.ProtocolAddressLabel.Name = "ProtocolAddressLabel";
            this.ProtocolAddressLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(2.5D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.ProtocolAddress.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(2.8D), Telerik.Reporting.Drawing.Unit.Inch(7.0D));
            this.ProtocolAddress.Name = "ProtocolAddress";
            this.ProtocolAddress.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(3.0D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.ProtocolBaudrateLablel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(0.3D), Telerik.Reporting.Drawing.Unit.Inch(7.2D));
            this.ProtocolBaudrateLablel.Name = "ProtocolBaudrateLablel";
            this.ProtocolBaudrateLablel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(2.5D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.ProtocolBaudRate.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(2.8D), Telerik.Reporting.Drawing.Unit.Inch(7.2D));
            this.ProtocolBaudRate.Name = "ProtocolBaudRate";
            this.ProtocolBaudRate.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(3.0D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.ProtocolStopBitsLabel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(0.3D), Telerik.Reporting.Drawing.Unit.Inch(7.4D));
            this.ProtocolStopBitsLabel.Name = "ProtocolStopBitsLabel";
            this.ProtocolStopBitsLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(2.5D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.ProtocolStopBits.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(2.8D), Telerik.Reporting.Drawing.Unit.Inch(7.4D));
            this.ProtocolStopBits.Name = "ProtocolStopBits";
            this.ProtocolStopBits.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(3.0D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.ProtocolDataBitsLabel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(0.3D), Telerik.Reporting.Drawing.Unit.Inch(7.6D));
            this.ProtocolDataBitsLabel.Name = "ProtocolDataBitsLabel";
            this.ProtocolDataBitsLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(2.5D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.ProtocolDataBits.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(2.8D), Telerik.Reporting.Drawing.Unit.Inch(7.6D));
            this.ProtocolDataBits.Name = "ProtocolDataBits";
            this.ProtocolDataBits.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(3.0D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.ProtocolParityLabel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(0.3D), Telerik.Reporting.Drawing.Unit.Inch(7.8D));
            this.ProtocolParityLabel.Name = "ProtocolParityLabel";
            this.ProtocolParityLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(2.5D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.ProtocolParity.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(2.8D), Telerik.Reporting.Drawing.Unit.Inch(7.8D));
            this.ProtocolParity.Name = "ProtocolParity";
            this.ProtocolParity.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(3.0D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.ModbusDelayLabel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(0.3D), Telerik.Reporting.Drawing.Unit.Inch(8.0D));
            this.ModbusDelayLabel.Name = "ModbusDelayLabel";
            this.ModbusDelayLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(2.5D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.ModbusDelay.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(2.8D), Telerik.Reporting.Drawing.Unit.Inch(8.0D));
            this.ModbusDelay.Name = "ModbusDelay";
            this.ModbusDelay.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(3.0D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.OtherProtocolInfoLabel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(0D), Telerik.Reporting.Drawing.Unit.Inch(8.2D));
            this.OtherProtocolInfoLabel.Name = "OtherProtocolInfoLabel";
            this.OtherProtocolInfoLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(6D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.OtherProtocolInfoLabel.Style.Font.Bold = true;
            this.FastUpdateLabel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(0.3D), Telerik.Reporting.Drawing.Unit.Inch(8.4D));
            this.FastUpdateLabel.Name = "FastUpdateLabel";
            this.FastUpdateLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(2.5D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.FastUpdate.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(2.8D), Telerik.Reporting.Drawing.Unit.Inch(8.4D));
            this.FastUpdate.Name = "FastUpdate";
            this.FastUpdate.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(3.0D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.SWControlRGBLabel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(0.3D), Telerik.Reporting.Drawing.Unit.Inch(8.6D));
            this.SWControlRGBLabel.Name = "SWControlRGBLabel";
            this.SWControlRGBLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(2.5D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.SWControlRGB.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(2.8D), Telerik.Reporting.Drawing.Unit.Inch(8.6D));
            this.SWControlRGB.Name = "SWControlRGB";
            this.SWControlRGB.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(3.0D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.OtherSmartBracketModeLabel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(0.3D), Telerik.Reporting.Drawing.Unit.Inch(8.8D));
            this.OtherSmartBracketModeLabel.Name = "OtherSmartBracketModeLabel";
            this.OtherSmartBracketModeLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(2.5D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.OtherSmartBracketMode.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(2.8D), Telerik.Reporting.Drawing.Unit.Inch(8.8D));
            this.OtherSmartBracketMode.Name = "OtherSmartBracketMode";
            this.OtherSmartBracketMode.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(3.0D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.PRMRProtocolLabel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(0.3D), Telerik.Reporting.Drawing.Unit.Inch(9.0D));
            this.PRMRProtocolLabel.Name = "PRMRProtocolLabel";
            this.PRMRProtocolLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(2.5D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.PRMRProtocolEnabled.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(2.8D), Telerik.Reporting.Drawing.Unit.Inch(9.0D));
            this.PRMRProtocolEnabled.Name = "PRMRProtocolEnabled";
            this.PRMRProtocolEnabled.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(3.0D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.EthernetInfoLabel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(0D), Telerik.Reporting.Drawing.Unit.Inch(0.0D));
            this.EthernetInfoLabel.Name = "EthernetInfoLabel";
            this.EthernetInfoLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(6D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.EthernetInfoLabel.Style.Font.Bold = true;
            this.MacAddressLabel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(0.3D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.MacAddressLabel.Name = "MacAddressLabel";
            this.MacAddressLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(2.5D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.MacAddress.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(2.8D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.MacAddress.Name = "MacAddress";
            this.MacAddress.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(3.0D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.EthernetEnabledLabel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(0.3D), Telerik.Reporting.Drawing.Unit.Inch(0.4D));
            this.EthernetEnabledLabel.Name = "EthernetEnabledLabel";
            this.EthernetEnabledLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(2.5D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.EthernetEnabled.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(2.8D), Telerik.Reporting.Drawing.Unit.Inch(0.4D));
            this.EthernetEnabled.Name = "EthernetEnabled";
            this.EthernetEnabled.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(3.0D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.DHCPEnabledLabel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(0.3D), Telerik.Reporting.Drawing.Unit.Inch(0.6D));
            this.DHCPEnabledLabel.Name = "DHCPEnabledLabel";
            this.DHCPEnabledLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(2.5D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.DHCPEnabled.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(2.8D), Telerik.Reporting.Drawing.Unit.Inch(0.6D));
            this.DHCPEnabled.Name = "DHCPEnabled";
            this.DHCPEnabled.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(3.0D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.IpAddressLabel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(0.3D), Telerik.Reporting.Drawing.Unit.Inch(0.8D));
            this.IpAddressLabel.Name = "IpAddressLabel";
            this.IpAddressLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(2.5D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.IpAddress.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(2.8D), Telerik.Reporting.Drawing.Unit.Inch(0.8D));
            this.IpAddress.Name = "IpAddress";
            this.IpAddress.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(3.0D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.SubnetAddressLabel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(0.3D), Telerik.Reporting.Drawing.Unit.Inch(1.0D));
            this.SubnetAddressLabel.Name = "SubnetAddressLabel";
            this.SubnetAddressLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(2.5D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.SubnetAddress.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(2.8D), Telerik.Reporting.Drawing.Unit.Inch(1.0D));
            this.SubnetAddress.Name = "SubnetAddress";
            this.SubnetAddress.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(3.0D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.GatewayAddressLabel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(0.3D), Telerik.Reporting.Drawing.Unit.Inch(1.2D));
            this.GatewayAddressLabel.Name = "GatewayAddressLabel";
            this.GatewayAddressLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(2.5D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.GatewayAddress.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(2.8D), Telerik.Reporting.Drawing.Unit.Inch(1.2D));
            this.GatewayAddress.Name = "GatewayAddress";
            this.GatewayAddress.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(3.0D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.SmartBracketInfoLabel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(0D), Telerik.Reporting.Drawing.Unit.Inch(0.0D));
            this.SmartBracketInfoLabel.Name = "SmartBracketInfoLabel";
            this.SmartBracketInfoLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(6D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.SmartBracketInfoLabel.Style.Font.Bold = true;
            this.SmartBracketModeLabel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(0.3D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.SmartBracketModeLabel.Name = "SmartBracketModeLabel";
            this.SmartBracketModeLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(2.5D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.SmartBracketMode.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(2.8D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.SmartBracketMode.Name = "SmartBracketMode";
            this.SmartBracketMode.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(3.0D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.SmartBracketLocationLabel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(0.3D), Telerik.Reporting.Drawing.Unit.Inch(0.4D));
            this.SmartBracketLocationLabel.Name = "SmartBracketLocationLabel";
            this.SmartBracketLocationLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(2.5D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.SmartBracketLocation.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(2.8D), Telerik.Reporting.Drawing.Unit.Inch(0.4D));
            this.SmartBracketLocation.Name = "SmartBracketLocation";
            this.SmartBracketLocation.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(3.0D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.CurrentIPAddressLabel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(0.3D), Telerik.Reporting.Drawing.Unit.Inch(0.6D));
            this.CurrentIPAddressLabel.Name = "CurrentIPAddressLabel";
            this.CurrentIPAddressLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(2.5D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.CurrentIPAddress.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(2.8D), Telerik.Reporting.Drawing.Unit.Inch(0.6D));
            this.CurrentIPAddress.Name = "CurrentIPAddress";
            this.CurrentIPAddress.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(3.0D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.CurrentSubnetAddressLabel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(0.3D), Telerik.Reporting.Drawing.Unit.Inch(0.8D));
            this.CurrentSubnetAddressLabel.Name = "CurrentSubnetAddressLabel";
            this.CurrentSubnetAddressLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(2.5D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.CurrentSubnetAddress.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(2.8D), Telerik.Reporting.Drawing.Unit.Inch(0.8D));
            this.CurrentSubnetAddress.Name = "CurrentSubnetAddress";
            this.CurrentSubnetAddress.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(3.0D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.CurrentGatewayAddressLabel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(0.3D), Telerik.Reporting.Drawing.Unit.Inch(1.0D));
            this.CurrentGatewayAddressLabel.Name = "CurrentGatewayAddressLabel";
            this.CurrentGatewayAddressLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(2.5D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.CurrentGatewayAddress.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(2.8D), Telerik.Reporting.Drawing.Unit.Inch(1.0D));
            this.CurrentGatewayAddress.Name = "CurrentGatewayAddress";
            this.CurrentGatewayAddress.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(3.0D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.ModbusLocationAddressLabel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(0.3D), Telerik.Reporting.Drawing.Unit.Inch(1.2D));
            this.ModbusLocationAddressLabel.Name = "ModbusLocationAddressLabel";
            this.ModbusLocationAddressLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(2.5D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.ModbudLocationAddress.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(2.8D), Telerik.Reporting.Drawing.Unit.Inch(1.2D));
            this.ModbudLocationAddress.Name = "ModbudLocationAddress";
            this.ModbudLocationAddress.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(3.0D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.ProgramNextBracketLabel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(0.3D), Telerik.Reporting.Drawing.Unit.Inch(1.4D));
            this.ProgramNextBracketLabel.Name = "ProgramNextBracketLabel";
            this.ProgramNextBracketLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(2.5D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.ProgramNextBracket.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(2.8D), Telerik.Reporting.Drawing.Unit.Inch(1.4D));
            this.ProgramNextBracket.Name = "ProgramNextBracket";
            this.ProgramNextBracket.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(3.0D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.BracketMacAddressIdLabel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(0.3D), Telerik.Reporting.Drawing.Unit.Inch(1.6D));
            this.BracketMacAddressIdLabel.Name = "BracketMacAddressIdLabel";
            this.BracketMacAddressIdLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(2.5D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.BracketMacAddressId.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(2.8D), Telerik.Reporting.Drawing.Unit.Inch(1.6D));
            this.BracketMacAddressId.Name = "BracketMacAddressId";
            this.BracketMacAddressId.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(3.0D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.NewIPAddressLabel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(0.3D), Telerik.Reporting.Drawing.Unit.Inch(1.8D));
            this.NewIPAddressLabel.Name = "NewIPAddressLabel";
            this.NewIPAddressLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(2.5D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.NewIPAddress.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(2.8D), Telerik.Reporting.Drawing.Unit.Inch(1.8D));
            this.NewIPAddress.Name = "NewIPAddress";
            this.NewIPAddress.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(3.0D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.NewSubnetAddresLabel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(0.3D), Telerik.Reporting.Drawing.Unit.Inch(2.0D));
            this.NewSubnetAddresLabel.Name = "NewSubnetAddresLabel";
            this.NewSubnetAddresLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(2.5D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.NewSubnetAddress.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(2.8D), Telerik.Reporting.Drawing.Unit.Inch(2.0D));
            this.NewSubnetAddress.Name = "NewSubnetAddress";
            this.NewSubnetAddress.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(3.0D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.NewGatewayAddressLabel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(0.3D), Telerik.Reporting.Drawing.Unit.Inch(2.2D));
            this.NewGatewayAddressLabel.Name = "NewGatewayAddressLabel";
            this.NewGatewayAddressLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(2.5D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.NewGatewayAddress.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(2.8D), Telerik.Reporting.Drawing.Unit.Inch(2.2D));
            this.NewGatewayAddress.Name = "NewGatewayAddress";
            this.NewGatewayAddress.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(3.0D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.NewModbusLocationAddressLabel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(0.3D), Telerik.Reporting.Drawing.Unit.Inch(2.4D));
            this.NewModbusLocationAddressLabel.Name = "NewModbusLocationAddressLabel";
            this.NewModbusLocationAddressLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(2.5D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.NewModbusLocationAddress.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(2.8D), Telerik.Reporting.Drawing.Unit.Inch(2.4D));
            this.NewModbusLocationAddress.Name = "NewModbusLocationAddress";
            this.NewModbusLocationAddress.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(3.0D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.ChannelInfoLalbel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(0D), Telerik.Reporting.Drawing.Unit.Inch(0.0D));
            this.ChannelInfoLalbel.Name = "ChannelInfoLalbel";
            this.ChannelInfoLalbel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(6D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.ChannelInfoLalbel.Style.Font.Bold = true;
            this.ChannelSizeHeader.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(0.3D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.ChannelSizeHeader.Name = "ChannelSizeHeader";
            this.ChannelSizeHeader.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(1.4D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.ChannelSizeHeader.Style.Font.Bold = true;
            this.ChannelSizeHeader.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.ChannelEnabledHeader.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(1.7D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.ChannelEnabledHeader.Name = "ChannelEnabledHeader";
            this.ChannelEnabledHeader.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(1.4D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.ChannelEnabledHeader.Style.Font.Bold = true;
            this.ChannelEnabledHeader.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.AlarmEnabledHeader.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(3.0999999999999996D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.AlarmEnabledHeader.Name = "AlarmEnabledHeader";
            this.AlarmEnabledHeader.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(1.4D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.AlarmEnabledHeader.Style.Font.Bold = true;
            this.AlarmEnabledHeader.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.AlarmHighHeader.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(4.5D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.AlarmHighHeader.Name = "AlarmHighHeader";
            this.AlarmHighHeader.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(1.4D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.AlarmHighHeader.Style.Font.Bold = true;
            this.AlarmHighHeader.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.textBox1.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(0.3D), Telerik.Reporting.Drawing.Unit.Inch(0.0D));
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(1.4D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.textBox1.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.textBox1.Value = "=Label";
            this.textBox2.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(1.7D), Telerik.Reporting.Drawing.Unit.Inch(0.0D));
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(1.4D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.textBox2.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.textBox2.Value = "=Enabled";
            this.textBox3.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(3.0999999999999996D), Telerik.Reporting.Drawing.Unit.Inch(0.0D));
            this.textBox3.Name = "textBox3";
            this.textBox3.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(1.4D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.textBox3.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.textBox3.Value = "=AlarmEnable";
            this.textBox4.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(4.5D), Telerik.Reporting.Drawing.Unit.Inch(0.0D));
            this.textBox4.Name = "textBox4";
            this.textBox4.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(1.4D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.textBox4.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.textBox4.Value = "=AlarmHigh";
            this.textBox5.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(0D), Telerik.Reporting.Drawing.Unit.Inch(0.0D));
            this.textBox5.Name = "textBox5";
            this.textBox5.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(6D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.textBox5.Style.Font.Bold = true;
            this.textBox6.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(0D), Telerik.Reporting.Drawing.Unit.Inch(0.0D));
            this.textBox6.Name = "textBox6";
            this.textBox6.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(6D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.textBox6.Style.Font.Bold = true;
            this.ReportNameLabel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(2.1D), Telerik.Reporting.Drawing.Unit.Inch(0D));
            this.ReportNameLabel.Name = "ReportNameLabel";
            this.ReportNameLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(1.2D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.ReportName.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(3.3D), Telerik.Reporting.Drawing.Unit.Inch(0D));
            this.ReportName.Name = "ReportName";
            this.ReportName.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(2.7D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.ReportDateLabel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(2.1D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.ReportDateLabel.Name = "ReportDateLabel";
            this.ReportDateLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(1.2D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.ReportDateValue.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(3.3D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.ReportDateValue.Name = "ReportDateValue";
            this.ReportDateValue.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(2.7D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.ReportStatusLabel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(2.1D), Telerik.Reporting.Drawing.Unit.Inch(0.4D));
            this.ReportStatusLabel.Name = "ReportStatusLabel";
            this.ReportStatusLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(1.2D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.CertificationStatus.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(3.3D), Telerik.Reporting.Drawing.Unit.Inch(0.4D));
            this.CertificationStatus.Name = "CertificationStatus";
            this.CertificationStatus.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(2.7D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.ReportPageLabel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(2.1D), Telerik.Reporting.Drawing.Unit.Inch(0.6D));
            this.ReportPageLabel.Name = "ReportPageLabel";
            this.ReportPageLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(1.2D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.ReportPageValue.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(3.3D), Telerik.Reporting.Drawing.Unit.Inch(0.6D));
            this.ReportPageValue.Name = "ReportPageValue";
            this.ReportPageValue.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(2.7D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.ReportPageValue.Value = "=PageNumber + \' of \' + PageCount";
            // 
            // ApexRConfigurationReport
            // 
            group1.GroupFooter = this.groupFooterSection2;
            group1.GroupHeader = this.EthernetSettingsGroup;
            group1.Name = "EthernetSettingsGroup";
            group2.GroupFooter = this.groupFooterSection;
            group2.GroupHeader = this.SmartBracketGroup;
            group2.Name = "SmartBracketGroup";
            group3.GroupFooter = this.groupFooterSection1;
            group3.GroupHeader = this.groupHeaderSection1;
            group3.Name = "ChannelSettingsGroup";
            this.Groups.AddRange(new Telerik.Reporting.Group[] {
            group1,
            group2,
            group3});
            this.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.EthernetSettingsGroup,
            this.groupFooterSection2,
            this.SmartBracketGroup,
            this.groupFooterSection,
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
        /// The channel rows of the report (ReportChannelLine items); forwards to DataSource.
        /// </summary>
        public System.Collections.IEnumerable Data
        {
            set
            {
                this.DataSource = value;
            }
        }
    }
}
