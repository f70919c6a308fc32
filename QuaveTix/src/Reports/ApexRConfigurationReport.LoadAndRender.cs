/*
 * Fills a Telerik report with an instrument's configuration and renders it to PDF. LoadData copies
 * the view model's values into the report's text items and takes every caption from the WPF
 * application resources, so the report follows the current UI language. It also shows or hides
 * groups and rows according to instrument version, protocol type, device model and smart bracket
 * support. GeneratePdfReport renders whatever values the report holds when it is called, so
 * LoadData has to run first. ConvertChannelsToReportChannels turns channel view models into report
 * rows.
 */
using QuaveTix.Helpers;
using QuaveTix.ViewModels;
using QuaveTix.ViewModels.ConfigFiles;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Telerik.Reporting;
using Telerik.Reporting.Processing;

namespace QuaveTix.Reports
{
    public partial class ApexRConfigurationReport : Telerik.Reporting.Report
    {
        /// <summary>
        /// Reads from viewModel.Instrument, viewModel.Settings and its nested objects, and from
        /// viewModel.ModbusDelaySupport. It dereferences these without null checks, so each one
        /// must be set before the call. Captions come from TryFindResource cast to string: a
        /// missing key gives a null caption, and a resource that is not a string throws
        /// InvalidCastException.
        /// </summary>
        private void LoadData(ApexRDDTPConfigViewModel viewModel)
        {

            // The resource object is formatted by string interpolation, so a missing key just adds
            // nothing to the name. The date part uses a fixed yyyy-MM-dd pattern and the local
            // clock, so names sort by date whatever the culture.
            DocumentName = $"{DateTime.Now.ToString("yyyy-MM-dd")} {viewModel.Instrument.SerialNumber} LORLEDOR {Application.Current.TryFindResource("Label_Report")}";

            // Certification sheet
            ReportNameLabel.Value = (string)Application.Current.TryFindResource("Label_Name");
            // The title and status below are fixed resources and do not depend on the view model.
            ReportName.Value = (string)Application.Current.TryFindResource("Label_NORVOMEX_Customer_ApexR_Report_Name");
            ReportDateLabel.Value = (string)Application.Current.TryFindResource("Label_Created_On");
            // Uses the local clock and the current culture's short date pattern. CreatedOn in
            // GeneratePdfReport uses UTC instead.
            ReportDateValue.Value = DateTime.Now.ToShortDateString();
            ReportStatusLabel.Value = (string)Application.Current.TryFindResource("Label_Status");
            ReportPageLabel.Value = (string)Application.Current.TryFindResource("Report_Generic_Page");
            // The leading '=' makes this a Telerik expression that is evaluated when each page
            // renders, not text set now. PageNumber and PageCount are filled per page, with the
            // resource text quoted between them, so page 3 of 7 shows 3, the resource text, then
            // 7.
            ReportPageValue.Value = $"= PageNumber + ' {Application.Current.TryFindResource("Report_Generic_Page_X_of_X")} ' + PageCount";
            // Always set to the completed caption; nothing in the view model changes it.
            CertificationStatus.Value = (string)Application.Current.TryFindResource("Label_Completed");

            // General information
            GeneralInformationLabel.Value = (string)Application.Current.TryFindResource("Label_General_Information");
            ModelNameLabel.Value = (string)Application.Current.TryFindResource("Label_Model");
            // Model and serial come from Instrument; the remaining general fields come from
            // Settings.
            ModelName.Value = viewModel.Instrument.ModelName;
            SerialNumberLabel.Value = (string)Application.Current.TryFindResource("Label_Serial_Number");
            SerialNumber.Value = viewModel.Instrument.SerialNumber;
            SensorSerialNumberLabel.Value = (string)Application.Current.TryFindResource("Label_Sensor_Serial_Number");
            SensorSerialNumber.Value = viewModel.Settings.SensorSerialNumber;
            MainFirmwareLabel.Value = (string)Application.Current.TryFindResource("Label_Main_Firmware");
            MainFirmware.Value = viewModel.Settings.MainFirmware;
            CounterFirmwareLabel.Value = (string)Application.Current.TryFindResource("Label_Counter_Firmware");
            // An empty or null counter firmware string is shown as the localized not-supported
            // caption.
            CounterFirmware.Value = string.IsNullOrEmpty(viewModel.Settings.CounterFirmware) ? (string)Application.Current.TryFindResource("Label_Not_Supported") : viewModel.Settings.CounterFirmware;
            DisplayFirmwareLabel.Value = (string)Application.Current.TryFindResource("Label_Display_Firmware");
            // Display and Ethernet firmware use the literal text "Not Supported" for an empty
            // value, not a resource, so this text stays the same in every UI language.
            DisplayFirmware.Value = string.IsNullOrEmpty(viewModel.Settings.DisplayFirmware) ? "Not Supported" : viewModel.Settings.DisplayFirmware;
            EthernetFirmwareLabel.Value = (string)Application.Current.TryFindResource("Label_Ethernet_Firmware");
            EthernetFirmware.Value = string.IsNullOrEmpty(viewModel.Settings.EthernetFirmware) ? "Not Supported" : viewModel.Settings.EthernetFirmware;
            CalibrationDateLabel.Value = (string)Application.Current.TryFindResource("Label_Calibration_Date");
            // Calibration dates are shown in the current culture's short date format, without the
            // time part.
            CalDate.Value = viewModel.Settings.CalibrationDate.ToShortDateString();
            CalibrationDueLabel.Value = (string)Application.Current.TryFindResource("Label_Calibration_Due");
            CalDue.Value = viewModel.Settings.CalibrationDue.ToShortDateString();
            RecordsNumberLabel.Value = (string)Application.Current.TryFindResource("Label_Number_Records");
            // RecordsCounts is formatted with ToString, so a number is shown in the current
            // culture's default format.
            RecordCount.Value = viewModel.Settings.RecordsCounts.ToString();
            EEPromParamLabel.Value = (string)Application.Current.TryFindResource("Label_Eeprom_Param");
            EEPromParam.Value = viewModel.Settings.EEPromParam;

            // Sample Information
            SampleInformationLabel.Value = (string)Application.Current.TryFindResource("Label_Sample_Information");
            SampleTimeLabel.Value = (string)Application.Current.TryFindResource("Label_Sample_Time");
            // The four sample values are shown through plain ToString with no unit added, so the
            // unit has to come from the caption or the type.
            SampleTime.Value = viewModel.Settings.SampleSettings.SampleTime.ToString();
            HoldTimeLabel.Value = (string)Application.Current.TryFindResource("Label_Hold_Time");
            HoldTime.Value = viewModel.Settings.SampleSettings.HoldTime.ToString();
            DelayTimeLabel.Value = (string)Application.Current.TryFindResource("Label_Delay_Time");
            DelayTime.Value = viewModel.Settings.SampleSettings.DelayTime.ToString();
            SampleCyclesLabel.Value = (string)Application.Current.TryFindResource("Label_Cycles");
            SampleCycles.Value = viewModel.Settings.SampleSettings.Cycles.ToString();

            // Flow Information
            FlowInformationLabel.Value = (string)Application.Current.TryFindResource("Label_Flow_Information");
            FlowRateLabel.Value = (string)Application.Current.TryFindResource("Label_Flow_Rate");
            // FlowRate and FlowUnit are assigned directly, so the view model must already hold
            // them as display text.
            FlowRate.Value = viewModel.Settings.FlowRate;
            FlowHealthLabel.Value = (string)Application.Current.TryFindResource("Label_Flow_Health");
            // The health and status values in this and the next two groups all come from
            // Settings.DeviceStatus and are assigned without any conversion.
            FlowHealth.Value = viewModel.Settings.DeviceStatus.Flow;
            FlowUnitLabel.Value = (string)Application.Current.TryFindResource("Label_Flow_Unit");
            FlowUnit.Value = viewModel.Settings.FlowUnit;

            // Photo Diode Information
            PhotoDiodeInformationLabel.Value = (string)Application.Current.TryFindResource("Label_Photo_Diode_Information");
            PhotoDiodeHealthLabel.Value = (string)Application.Current.TryFindResource("Label_Photo_Diode_Health");
            PhotoDiodeHealth.Value = viewModel.Settings.DeviceStatus.PhotoDiode;
            PowerSupplyLabel.Value = (string)Application.Current.TryFindResource("Label_PA_Power_Supply");
            PowerSupply.Value = viewModel.Settings.DeviceStatus.PowerSupply;

            // Laser Information
            LaserInformationLabel.Value = (string)Application.Current.TryFindResource("Label_Laser_Information");
            LaserCurrentLabel.Value = (string)Application.Current.TryFindResource("Label_Laser_Current");
            LaserCurrent.Value = viewModel.Settings.DeviceStatus.LaserCurrent;
            LaserBackgroundLabel.Value = (string)Application.Current.TryFindResource("Label_Background");
            LaserBackground.Value = viewModel.Settings.DeviceStatus.Background;
            LaserPowerLabel.Value = (string)Application.Current.TryFindResource("Label_Laser_Power");
            LaserPower.Value = viewModel.Settings.DeviceStatus.LaserPower;
            LaserPowerSupplyLabel.Value = (string)Application.Current.TryFindResource("Label_Laser_Power_Supply");
            LaserPowerSupply.Value = viewModel.Settings.DeviceStatus.PAPowerSupply;

            // DipSwitches Information
            DipSwitchInformationLabel.Value = (string)Application.Current.TryFindResource("Label_DipSwitch_Information");
            DipSwtichPresentLabel.Value = (string)Application.Current.TryFindResource("Label_DipSwitch_Present");
            // ConvertToYesNo turns each flag into its display text, for the dip switch here and
            // the Ethernet and device options below.
            DipSwitchPresent.Value = ClassHelper.ConvertToYesNo(viewModel.Settings.DipSwitchSettings.Present);
            ModbusSerialLabel.Value = (string)Application.Current.TryFindResource("Label_Modbus_Serial");
            ModbusSerial.Value = viewModel.Settings.DipSwitchSettings.ModbusSerial;
            ModbusSlaveAddressLabel.Value = (string)Application.Current.TryFindResource("Label_Modbus_Slave_Address");
            ModbusSlaveAddress.Value = viewModel.Settings.DipSwitchSettings.ModbusAddress;

            // Ethernet Information (if present)
            if (viewModel.Settings.InstrumentVersion == InstrumentVersion.Ethernet ||
                viewModel.Settings.InstrumentVersion == InstrumentVersion.SoftwareSettings)
            {
                // Network details are filled only for Ethernet or SoftwareSettings. Every other
                // instrument version hides the whole Ethernet group instead.
                EthernetInfoLabel.Value = (string)Application.Current.TryFindResource("Label_Ethernet_Information");
                MacAddressLabel.Value = (string)Application.Current.TryFindResource("Label_Mac_Address");
                MacAddress.Value = viewModel.Settings.MacAddress;
                EthernetEnabledLabel.Value = (string)Application.Current.TryFindResource("Label_Ethernet_Enabled");
                EthernetEnabled.Value = ClassHelper.ConvertToYesNo(viewModel.Settings.EthernetEnabled);
                DHCPEnabledLabel.Value = (string)Application.Current.TryFindResource("Label_DHCP_Enabled");
                DHCPEnabled.Value = ClassHelper.ConvertToYesNo(viewModel.Settings.DHCPEnabled);
                IpAddressLabel.Value = (string)Application.Current.TryFindResource("Label_Ip_Address");
                // With DHCP on, the IP, subnet and gateway all come from DHCPNetworkSettings,
                // otherwise all three come from StaticNetworkSettings. The three addresses
                // therefore always come from the same source.
                IpAddress.Value = viewModel.Settings.DHCPEnabled ? viewModel.Settings.DHCPNetworkSettings.IPAddress.ToString() : viewModel.Settings.StaticNetworkSettings.IPAddress.ToString();
                SubnetAddressLabel.Value = (string)Application.Current.TryFindResource("Label_Subnet_Address");
                SubnetAddress.Value = viewModel.Settings.DHCPEnabled ? viewModel.Settings.DHCPNetworkSettings.Subnet.ToString() : viewModel.Settings.StaticNetworkSettings.Subnet.ToString();
                GatewayAddressLabel.Value = (string)Application.Current.TryFindResource("Label_Gateway_Address");
                GatewayAddress.Value = viewModel.Settings.DHCPEnabled ? viewModel.Settings.DHCPNetworkSettings.Gateway.ToString() : viewModel.Settings.StaticNetworkSettings.Gateway.ToString();
            }
            else
            {
                // Hiding the group suppresses all its items, so the captions and values above are
                // not needed in this case.
                EthernetSettingsGroup.Visible = false;
            }

            // Protocol Information
            ProtocolInfoLabel.Value = (string)Application.Current.TryFindResource("Label_Protocol_Information");
            ProtocolTypeLabel.Value = (string)Application.Current.TryFindResource("Label_Protocol_Type");
            // The short protocol name is always shown. The branches below decide which detail rows
            // appear next to it.
            ProtocolType.Value = ClassHelper.GetShortProtocolType(viewModel.Settings.ProtocolSerialSettings.ProtocolType);
            // Each branch sets the visibility of every protocol row it shows or hides explicitly.
            // If the type matches none of the five values tested, no branch runs and these rows
            // keep whatever visibility and values they already had.
            if (viewModel.Settings.ProtocolSerialSettings.ProtocolType == ViewModels.ProtocolType.AutoSelect ||
                viewModel.Settings.ProtocolSerialSettings.ProtocolType == ViewModels.ProtocolType.MODBUS_RTU_PROTOCOL)
            {
                ProtocolAddressLabel.Visible = true;
                ProtocolAddress.Visible = true;
                ProtocolBaudrateLablel.Visible = true;
                ProtocolBaudRate.Visible = true;
                ProtocolStopBitsLabel.Visible = true;
                ProtocolStopBits.Visible = true;
                ProtocolDataBitsLabel.Visible = true;
                ProtocolDataBits.Visible = true;
                ProtocolParityLabel.Visible = true;
                ProtocolParity.Visible = true;
                ProtocolBaudrateLablel.Value = (string)Application.Current.TryFindResource("Label_Protocol_Baudrate");
                // Only AutoSelect and MODBUS RTU show the full set of serial line settings. Each
                // setting is formatted with ToString.
                ProtocolBaudRate.Value = viewModel.Settings.ProtocolSerialSettings.BaudRate.ToString();
                ProtocolStopBitsLabel.Value = (string)Application.Current.TryFindResource("Label_Protocol_Stop_Bits");
                ProtocolStopBits.Value = viewModel.Settings.ProtocolSerialSettings.StopBits.ToString();
                ProtocolAddressLabel.Value = (string)Application.Current.TryFindResource("Label_Protocol_Address");
                ProtocolAddress.Value = viewModel.Settings.ProtocolSerialSettings.Address.ToString();
                ProtocolDataBitsLabel.Value = (string)Application.Current.TryFindResource("Label_Protocol_Data_Bits");
                ProtocolDataBits.Value = viewModel.Settings.ProtocolSerialSettings.DataBits.ToString();
                ProtocolParityLabel.Value = (string)Application.Current.TryFindResource("Label_Protocol_Parity");
                ProtocolParity.Value = viewModel.Settings.ProtocolSerialSettings.Parity.ToString();

                // Modbus delay support is read from the view model itself, not from Settings. It
                // only decides whether the delay row appears within the serial branch.
                if (viewModel.ModbusDelaySupport)
                {
                    ModbusDelayLabel.Visible = true;
                    ModbusDelay.Visible = true;
                    ModbusDelayLabel.Value = (string)Application.Current.TryFindResource("Label_Modbus_Delay");
                    ModbusDelay.Value = viewModel.Settings.ProtocolSerialSettings.ModbusDelay.ToString();
                }
                else
                {
                    ModbusDelayLabel.Visible = false;
                    ModbusDelay.Visible = false;
                }
            }
            else if (viewModel.Settings.ProtocolSerialSettings.ProtocolType == ViewModels.ProtocolType.MODBUS_TCP)
            {
                // Modbus TCP shows no serial detail rows at all, only the protocol type.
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
                ModbusDelayLabel.Visible = false;
                ModbusDelay.Visible = false;
            }
            else if (viewModel.Settings.ProtocolSerialSettings.ProtocolType == ViewModels.ProtocolType.MR_PROTOCOL ||
                viewModel.Settings.ProtocolSerialSettings.ProtocolType == ViewModels.ProtocolType.MR_FLOW_PROTOCOL)
            {
                // The MR protocols use only the address. Every other serial row, including the
                // Modbus delay, is hidden.
                ProtocolAddressLabel.Visible = true;
                ProtocolAddress.Visible = true;
                ProtocolAddressLabel.Value = (string)Application.Current.TryFindResource("Label_Protocol_Address");
                ProtocolAddress.Value = viewModel.Settings.ProtocolSerialSettings.Address.ToString();

                ProtocolBaudrateLablel.Visible = false;
                ProtocolBaudRate.Visible = false;
                ProtocolStopBitsLabel.Visible = false;
                ProtocolStopBits.Visible = false;
                ProtocolDataBitsLabel.Visible = false;
                ProtocolDataBits.Visible = false;
                ProtocolParityLabel.Visible = false;
                ProtocolParity.Visible = false;
                ModbusDelayLabel.Visible = false;
                ModbusDelay.Visible = false;
            }
            else if (viewModel.Settings.ProtocolSerialSettings.ProtocolType == ViewModels.ProtocolType.PR_PROTOCOL)
            {
                // PR mode reuses the baud rate, data bits and address items with different
                // captions: max sample time, buffer size and discovery multicast address. Their
                // item names no longer match what they show in this case.
                ProtocolBaudrateLablel.Visible = true;
                ProtocolBaudrateLablel.Value = (string)Application.Current.TryFindResource("Label_Max_Sample_Time");
                ProtocolBaudRate.Visible = true;
                ProtocolBaudRate.Value = viewModel.Settings.ProtocolSerialSettings.PRSettings.MaxSampleTime.ToString();

                ProtocolDataBitsLabel.Visible = true;
                ProtocolDataBitsLabel.Value = (string)Application.Current.TryFindResource("Label_Buffer_Size");
                ProtocolDataBits.Visible = true;
                ProtocolDataBits.Value = viewModel.Settings.ProtocolSerialSettings.PRSettings.BufferSize.ToString();

                ProtocolAddressLabel.Visible = true;
                ProtocolAddressLabel.Value = (string)Application.Current.TryFindResource("Label_Discovery_Address");
                ProtocolAddress.Visible = true;
                ProtocolAddress.Value = viewModel.Settings.ProtocolSerialSettings.PRSettings.DiscoveryMulticastAddress.ToString();

                // Stop bits, parity and Modbus delay have no PR counterpart, so they are hidden.
                ProtocolStopBitsLabel.Visible = false;
                ProtocolStopBits.Visible = false;
                ProtocolParityLabel.Visible = false;
                ProtocolParity.Visible = false;
                ModbusDelayLabel.Visible = false;
                ModbusDelay.Visible = false;
            }

            // Other Protocol Information
            OtherProtocolInfoLabel.Value = (string)Application.Current.TryFindResource("Label_Other_Protocol_Information");
            FastUpdateLabel.Value = (string)Application.Current.TryFindResource("Label_Other_Protocol_Fast_Update");
            FastUpdate.Value = ClassHelper.ConvertToYesNo(viewModel.Settings.DeviceOption.FastUpdate);
            SWControlRGBLabel.Value = (string)Application.Current.TryFindResource("Label_Other_Protocol_RGB_Control");
            SWControlRGB.Value = ClassHelper.ConvertToYesNo(viewModel.Settings.DeviceOption.SoftwareControlRgb);
            OtherSmartBracketModeLabel.Value = (string)Application.Current.TryFindResource("Label_Other_Protocol_SmartBracket_Mode");
            OtherSmartBracketMode.Value = ClassHelper.ConvertToYesNo(viewModel.Settings.DeviceOption.SmartBracket);
            // The PR/MR mode row only applies to Dual model devices. It is made visible first, and
            // the switch then either hides it again or fills it.
            if (viewModel.Settings.DeviceModelType == DDTPViewModel.DeviceModel.Dual)
            {
                PRMRProtocolLabel.Visible = true;
                PRMRProtocolEnabled.Visible = true;
                switch (viewModel.Settings.InstrumentVersion)
                {
                    // On an auto-selected instrument version the mode row is hidden even on a Dual
                    // device.
                    case InstrumentVersion.AutoSelect:
                        PRMRProtocolLabel.Visible = false;
                        PRMRProtocolEnabled.Visible = false;
                        break;

                    case InstrumentVersion.Ethernet:
                        // An Ethernet instrument reports the PR mode flag under the PR caption.
                        PRMRProtocolLabel.Value = (string)Application.Current.TryFindResource("Label_PR_Mode");
                        PRMRProtocolEnabled.Value = ClassHelper.ConvertToYesNo(viewModel.Settings.PrModeEnabled);
                        break;

                    case InstrumentVersion.Serial:
                        // A Serial instrument reports the MR mode flag in the same two items,
                        // under the MR caption.
                        PRMRProtocolLabel.Value = (string)Application.Current.TryFindResource("Label_MR_Mode");
                        PRMRProtocolEnabled.Value = ClassHelper.ConvertToYesNo(viewModel.Settings.MrModeEnabled);
                        break;

                }
            }
            else
            {
                // Every other device model never shows the mode row.
                PRMRProtocolLabel.Visible = false;
                PRMRProtocolEnabled.Visible = false;
            }

            // Smart Bracket Information
            if (viewModel.Settings.SmartBracketSupported)
            {
                // All smart bracket items are filled only when the device supports a smart
                // bracket. Otherwise the whole group is hidden below.
                SmartBracketInfoLabel.Value = (string)Application.Current.TryFindResource("Label_Smart_Bracket_Information");
                SmartBracketModeLabel.Value = (string)Application.Current.TryFindResource("Label_Smart_Bracket_Mode");
                SmartBracketMode.Value = viewModel.Settings.SelectedBracketMode.ToString();
                SmartBracketLocationLabel.Value = (string)Application.Current.TryFindResource("Label_Smart_Bracket_Location");
                SmartBracketLocation.Value = viewModel.Settings.SmartBracketLocation;
                CurrentIPAddressLabel.Value = (string)Application.Current.TryFindResource("Label_Smart_Bracket_Current_IP");
                // The current network values come from SmartBracketCurrentNetworkSettings. The new
                // values further down come from SmartBrackSetNetworkSettings, so both are shown
                // side by side.
                CurrentIPAddress.Value = viewModel.Settings.SmartBracketCurrentNetworkSettings.IPAddress.ToString();
                CurrentSubnetAddressLabel.Value = (string)Application.Current.TryFindResource("Label_Smart_Bracket_Current_Subnet");
                CurrentSubnetAddress.Value = viewModel.Settings.SmartBracketCurrentNetworkSettings.Subnet.ToString();
                CurrentGatewayAddressLabel.Value = (string)Application.Current.TryFindResource("Label_Smart_Bracket_Current_Gateway");
                CurrentGatewayAddress.Value = viewModel.Settings.SmartBracketCurrentNetworkSettings.Gateway.ToString();
                ModbusLocationAddressLabel.Value = (string)Application.Current.TryFindResource("Label_Smart_Bracket_Current_Modbus_Address");
                ModbudLocationAddress.Value = viewModel.Settings.SmartBracketCurrentModbusAddress.ToString();
                ProgramNextBracketLabel.Value = (string)Application.Current.TryFindResource("Label_Smart_Bracket_Program_Next");
                // The program-next flag is shown as yes or no text, like the other flags.
                ProgramNextBracket.Value = ClassHelper.ConvertToYesNo(viewModel.Settings.SmartBracketProgramNext);
                BracketMacAddressIdLabel.Value = (string)Application.Current.TryFindResource("Label_Smart_Bracket_Mac_ID");
                BracketMacAddressId.Value = viewModel.Settings.SmartBracketMACId;
                NewIPAddressLabel.Value = (string)Application.Current.TryFindResource("Label_Smart_Bracket_New_IP");
                NewIPAddress.Value = viewModel.Settings.SmartBrackSetNetworkSettings.IPAddress.ToString();
                NewSubnetAddresLabel.Value = (string)Application.Current.TryFindResource("Label_Smart_Bracket_New_Subnet");
                NewSubnetAddress.Value = viewModel.Settings.SmartBrackSetNetworkSettings.Subnet.ToString();
                NewGatewayAddressLabel.Value = (string)Application.Current.TryFindResource("Label_Smart_Bracket_New_Gateway");
                NewGatewayAddress.Value = viewModel.Settings.SmartBrackSetNetworkSettings.Gateway.ToString();
                NewModbusLocationAddressLabel.Value = (string)Application.Current.TryFindResource("Label_Smart_Bracket_New_Modbus_Location");
                NewModbusLocationAddress.Value = viewModel.Settings.SmartBracketSetModbusAddress.ToString();
            }
            else
            {
                SmartBracketGroup.Visible = false;
            }

            // Channel Information
            ChannelInfoLalbel.Value = (string)Application.Current.TryFindResource("Label_Channel_Information");
            // Only the column headers are set here; the channel rows are not filled in this
            // method.
            ChannelSizeHeader.Value = (string)Application.Current.TryFindResource("Label_Channel_Size");
            ChannelEnabledHeader.Value = (string)Application.Current.TryFindResource("Label_Channel_Enabled");
            AlarmEnabledHeader.Value = (string)Application.Current.TryFindResource("Label_Channel_Alarm_Enabled");
            AlarmHighHeader.Value = (string)Application.Current.TryFindResource("Label_Channel_Alarm_High");
        }

        /// <summary>
        /// Works on the report passed in, not on this instance. It renders that report with
        /// whatever values it holds at that moment, so LoadData must have filled it beforehand.
        /// </summary>
        public void GeneratePdfReport(ApexRConfigurationReport apexConfigurationReport)
        {
            try
            {
                // RenderReport takes the format name "PDF", wraps the report object in an
                // InstanceReportSource, and passes null device info, so the default PDF settings
                // apply.
                var processingResult = (new ReportProcessor()).RenderReport("PDF", new InstanceReportSource
                {
                    ReportDocument = apexConfigurationReport
                }, null);

                // The PDF bytes, the creation time and the success flag are stored on the report
                // object itself for the caller to read back.
                apexConfigurationReport.GeneratedPdf = processingResult.DocumentBytes;
                // Stored in UTC, unlike the local date printed on the report.
                apexConfigurationReport.CreatedOn = DateTime.UtcNow;
                apexConfigurationReport.PDFGenerated = true;
            }
            catch
            {
                // Any exception during rendering is swallowed; only the flag records the failure.
                // GeneratedPdf and CreatedOn keep their earlier values, so callers must check
                // PDFGenerated before using them.
                apexConfigurationReport.PDFGenerated = false;
            }
        }

        /// <summary>
        /// Select runs lazily: no ReportChannelLine is built until the result is enumerated, and
        /// each enumeration builds new ones from the current channel values. A null channels
        /// argument throws ArgumentNullException at the call, while an empty sequence gives no
        /// rows.
        /// </summary>
        public static IEnumerable<ReportChannelLine> ConvertChannelsToReportChannels(IEnumerable<DDTPChannelViewModel> channels)
        {
            // Each channel maps to one line built from its label, enabled flag, alarm enable flag
            // and high alarm value, in that order.
            return channels.Select(x => new ReportChannelLine(x.Label, x.Enabled, x.AlarmEnable, x.AlarmHigh));
        }
    }
}
