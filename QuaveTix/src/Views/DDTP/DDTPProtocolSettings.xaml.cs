/*
 * Code-behind for a WPF panel that shows and edits a device's communication protocol settings:
 * serial Modbus, MR and PR variants, Modbus TCP with its Ethernet addresses, and DHCP. The
 * constructor fills the fixed serial choice lists. Whenever the data context becomes an
 * ApexRDDTPConfigViewModel or a ManifoldDDTPConfigViewModel, the control subscribes to that view
 * model's SettingsLoaded and SmartBracketModeChanged events. LoadProtocolDisplay then shows the
 * serial, Ethernet or PR grid that matches the selected protocol type, bracket-mode changes lock
 * or unlock the editable fields, and the DHCP checkbox switches between the DHCP address readout
 * and the manual address entry.
 */
using Telerik.Windows.Controls;
using System.IO.Ports;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using QuaveTix.Controls;
using QuaveTix.ViewModels;
using QuaveTix.ViewModels.ConfigFiles;

namespace QuaveTix.Views.DDTP
{
    /// <summary>
    /// Interaction logic for DDTPProtocolSettings.xaml
    /// </summary>
    public partial class DDTPProtocolSettings : UserControl
    {
        public DDTPProtocolSettings()
        {
            // InitializeComponent must run first so the named controls exist before
            // LoadDisplaySettings fills their item lists.
            this.InitializeComponent();

            // Insert code required on object creation below this point.
            this.DataContextChanged += OnDataContextChanged;

            // These choice lists are fixed, so they are filled once here rather than on every
            // settings load.
            LoadDisplaySettings();
        }

        /// <summary>
        /// Null whenever the data context is not an ApexRDDTPConfigViewModel, for example a
        /// ManifoldDDTPConfigViewModel, so DisplayProtocolSettings then keeps the Modbus delay row
        /// collapsed.
        /// </summary>
        private ApexRDDTPConfigViewModel ApexRDDTPConfigViewModel => DataContext as ApexRDDTPConfigViewModel;

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Both view model types raise the same two events, and both are routed to the same
            // handlers.
            if (e.NewValue is ApexRDDTPConfigViewModel apexRDDTPConfigViewModel)
            {
                apexRDDTPConfigViewModel.SettingsLoaded += OnSettingsLoaded;
                apexRDDTPConfigViewModel.SmartBracketModeChanged += OnSmartBracketModeChanged; ;
            }
            else if(e.NewValue is ManifoldDDTPConfigViewModel manifoldDDTPConfigViewModel)
            {
                manifoldDDTPConfigViewModel.SettingsLoaded += OnSettingsLoaded;
                manifoldDDTPConfigViewModel.SmartBracketModeChanged += OnSmartBracketModeChanged;
            }
            // Runs for any new data context, including null. With no ProtocolType selected yet,
            // LoadProtocolDisplay changes nothing.
            LoadProtocolDisplay();
        }

        private void OnSmartBracketModeChanged(object sender, System.EventArgs e)
        {
            // Only an ApexRDDTPConfigViewModel sender has an effect here; any other sender leaves
            // the controls as they are.
            if(sender is ApexRDDTPConfigViewModel apexRDDTPConfigViewModel)
            {
                // Without loaded settings there is no bracket mode to read, so the current enabled
                // state is kept.
                if (apexRDDTPConfigViewModel.Settings == null)
                {
                    return;
                }

                BracketMode selectedBracketType = apexRDDTPConfigViewModel.Settings.SelectedBracketMode;
                // Disabled and Legacy unlock the fields and CommSupport locks them. Any other mode
                // keeps the current state. The Modbus delay box and the DHCP refresh button are in
                // neither list.
                switch (selectedBracketType)
                {
                    case BracketMode.Disabled:
                    case BracketMode.Legacy:
                        ProtocolTypeComboBox.IsEnabled = true;
                        SerialProtocolAddressComboBox.IsEnabled = true;
                        SerialProtocolBaudrateComboBox.IsEnabled = true;
                        SerialProtocolDataBitsComboBox.IsEnabled = true;
                        SerialProtocolStopBitComboBox.IsEnabled = true;
                        SerialProtocolParityComboBox.IsEnabled = true;
                        DHCPEnabledCheckBox.IsEnabled = true;
                        IpAddressStackPanel.IsEnabled = true;
                        SubnetStackPanel.IsEnabled = true;
                        GatewayStackPanel.IsEnabled = true;
                        MaxSampleTimeTextBox.IsEnabled = true;
                        BufferSizeTextBox.IsEnabled = true;
                        MulticastAddressStackPanel.IsEnabled = true;
                        break;
                    case BracketMode.CommSupport:
                        ProtocolTypeComboBox.IsEnabled = false;
                        SerialProtocolAddressComboBox.IsEnabled = false;
                        SerialProtocolBaudrateComboBox.IsEnabled = false;
                        SerialProtocolDataBitsComboBox.IsEnabled = false;
                        SerialProtocolStopBitComboBox.IsEnabled = false;
                        SerialProtocolParityComboBox.IsEnabled = false;
                        DHCPEnabledCheckBox.IsEnabled = false;
                        IpAddressStackPanel.IsEnabled = false;
                        SubnetStackPanel.IsEnabled = false; 
                        GatewayStackPanel.IsEnabled = false;
                        MaxSampleTimeTextBox.IsEnabled = false;
                        BufferSizeTextBox.IsEnabled = false;
                        MulticastAddressStackPanel.IsEnabled = false;
                        break;
                }
            }
        }

        /// <summary>
        /// Ignores the event unless the sender is a RadComboBox, then re-evaluates which grids and
        /// serial fields are visible.
        /// </summary>
        private void OnProtocolTypeSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (sender is not RadComboBox)
            {
                return;
            }

            LoadProtocolDisplay();
        }

        private void OnSettingsLoaded(object sender, System.EventArgs e)
        {
            DDTPViewModel? viewModel;

            // Settings is taken from whichever of the two view model types raised the event; any
            // other sender is ignored.
            if (sender is ApexRDDTPConfigViewModel apexRDDTPConfigViewModel)
            {
                viewModel = apexRDDTPConfigViewModel.Settings;
            }
            else if (sender is ManifoldDDTPConfigViewModel manifoldDDTPConfigViewModel)
            {
                viewModel = manifoldDDTPConfigViewModel.Settings;
            }
            else
            {
                return;
            }

            LoadSettings(viewModel);
        }

        /// <summary>
        /// Addresses 1 to 31 give 31 entries. Baud rates run through seven values from 4800 to
        /// 115200. Data bits are 7 or 8, stop bits are One or Two, and parity is None, Odd or Even.
        /// Items are boxed ints or enum values, so a selection only matches an item of the same
        /// type and value, e.g. the int 9600 matches the second baud entry.
        /// </summary>
        private void LoadDisplaySettings()
        {
            SerialProtocolAddressComboBox.Items.Clear();
            for (int i = 1; i <= 31; i++)
            {
                SerialProtocolAddressComboBox.Items.Add(i);
            }

            SerialProtocolBaudrateComboBox.Items.Clear();
            SerialProtocolBaudrateComboBox.Items.Add(4800);
            SerialProtocolBaudrateComboBox.Items.Add(9600);
            SerialProtocolBaudrateComboBox.Items.Add(14400);
            SerialProtocolBaudrateComboBox.Items.Add(19200);
            SerialProtocolBaudrateComboBox.Items.Add(38400);
            SerialProtocolBaudrateComboBox.Items.Add(57600);
            SerialProtocolBaudrateComboBox.Items.Add(115200);

            SerialProtocolDataBitsComboBox.Items.Clear();
            SerialProtocolDataBitsComboBox.Items.Add(7);
            SerialProtocolDataBitsComboBox.Items.Add(8);

            SerialProtocolStopBitComboBox.Items.Clear();
            SerialProtocolStopBitComboBox.Items.Add(StopBits.One);
            SerialProtocolStopBitComboBox.Items.Add(StopBits.Two);

            SerialProtocolParityComboBox.Items.Clear();
            SerialProtocolParityComboBox.Items.Add(Parity.None);
            SerialProtocolParityComboBox.Items.Add(Parity.Odd);
            SerialProtocolParityComboBox.Items.Add(Parity.Even);
        }

        private void LoadSettings(DDTPViewModel viewModel)
        {
            // The list is cleared first so that repeated SettingsLoaded events do not add
            // duplicate protocol types.
            ProtocolTypeComboBox.Items.Clear();
            foreach (ProtocolType type in viewModel.AvailableProtocoltypes)
            {
                ProtocolTypeComboBox.Items.Add(type);
            }
            // Selects the view model's current protocol type among the types it reports as
            // available.
            ProtocolTypeComboBox.SelectedItem = viewModel.ProtocolSerialSettings.ProtocolType;

            // Hidden rather than Collapsed, so the button keeps its layout space while DHCP is
            // off.
            DHCPRefeshButton.Visibility = viewModel.DHCPEnabled ? Visibility.Visible : Visibility.Hidden;
            // Passing true also asks the view model to reload the DHCP addresses before the DHCP
            // panels are shown.
            DHCPEnabled(viewModel.DHCPEnabled);
        }

        /// <summary>
        /// Shows (true) or collapses (false) each serial field together with its label. Collapsed
        /// removes the space, so the grid shrinks to the fields still shown.
        /// </summary>
        private void DisplayProtocolSettings(bool value)
        {
            if (value)
            {
                SerialProtocolAddressComboBox.Visibility = Visibility.Visible;
                SerialProtocolAddressTextBlock.Visibility = Visibility.Visible;

                SerialProtocolBaudrateComboBox.Visibility = Visibility.Visible;
                SerialProtocolBaudrateTextBlock.Visibility = Visibility.Visible;

                SerialProtocolDataBitsComboBox.Visibility = Visibility.Visible;
                SerialProtocolDataBitsTextBlock.Visibility = Visibility.Visible;

                SerialProtocolStopBitComboBox.Visibility = Visibility.Visible;
                SerialProtocolStopBitTextBlock.Visibility = Visibility.Visible;

                SerialProtocolParityComboBox.Visibility = Visibility.Visible;
                SerialProtocolParityTextBlock.Visibility = Visibility.Visible;

                // The ?? binds tighter than ?:, so the expression reads (ModbusDelaySupport ??
                // false) ? Visible : Collapsed. A non-Apex data context gives false and keeps the
                // row collapsed.
                SerialProtocolModbusDelayTextBlock.Visibility = ApexRDDTPConfigViewModel?.ModbusDelaySupport ?? false ? Visibility.Visible : Visibility.Collapsed;
                SerialProtocolModbusDelayNumericUpDown.Visibility = ApexRDDTPConfigViewModel?.ModbusDelaySupport ?? false ? Visibility.Visible : Visibility.Collapsed;
            }
            else
            {
                SerialProtocolAddressComboBox.Visibility = Visibility.Collapsed;
                SerialProtocolAddressTextBlock.Visibility = Visibility.Collapsed;

                SerialProtocolBaudrateComboBox.Visibility = Visibility.Collapsed;
                SerialProtocolBaudrateTextBlock.Visibility = Visibility.Collapsed;

                SerialProtocolDataBitsComboBox.Visibility = Visibility.Collapsed;
                SerialProtocolDataBitsTextBlock.Visibility = Visibility.Collapsed;

                SerialProtocolStopBitComboBox.Visibility = Visibility.Collapsed;
                SerialProtocolStopBitTextBlock.Visibility = Visibility.Collapsed;

                SerialProtocolParityComboBox.Visibility = Visibility.Collapsed;
                SerialProtocolParityTextBlock.Visibility = Visibility.Collapsed;

                SerialProtocolModbusDelayTextBlock.Visibility = Visibility.Collapsed;
                SerialProtocolModbusDelayNumericUpDown.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Display protocol settings dependent on selection.
        /// </summary>
        private void LoadProtocolDisplay()
        {
            object selection = ProtocolTypeComboBox.SelectedItem;

            // A null selection or any other item type leaves every grid and field as it was.
            if (selection is ProtocolType)
            {
                ProtocolType type = (ProtocolType)selection;

                switch (type)
                {
                    // Both serial Modbus variants show the full set of serial fields, including
                    // the Modbus delay row when supported.
                    case ProtocolType.MODBUS_ASCII_PROTOCOL:
                    case ProtocolType.MODBUS_RTU_PROTOCOL:
                    {
                        DisplayProtocolSettings(true);
                        ProtocolSerialGrid.Visibility = Visibility.Visible;
                        ProtocolEthernetGrid.Visibility = Visibility.Collapsed;
                        ProtocolPRSettingsGrid.Visibility = Visibility.Collapsed;
                    }
                    break;

                    // Modbus TCP shows only the Ethernet grid; the serial fields are collapsed as
                    // well.
                    case ProtocolType.MODBUS_TCP:
                    {
                        DisplayProtocolSettings(false);
                        ProtocolSerialGrid.Visibility = Visibility.Collapsed;
                        ProtocolPRSettingsGrid.Visibility = Visibility.Collapsed;
                        ProtocolEthernetGrid.Visibility = Visibility.Visible;
                    }
                    break;

                    case ProtocolType.MR_FLOW_PROTOCOL:
                    case ProtocolType.MR_PROTOCOL:
                    {
                        // The order matters: all serial fields are collapsed first, then only the
                        // address pair is made visible again. Calling
                        // DisplayProtocolSettings(false) after these lines would hide the address
                        // too.
                        DisplayProtocolSettings(false);
                        SerialProtocolAddressComboBox.Visibility = Visibility.Visible;
                        SerialProtocolAddressTextBlock.Visibility = Visibility.Visible;
                        ProtocolSerialGrid.Visibility = Visibility.Visible;

                        ProtocolPRSettingsGrid.Visibility = Visibility.Collapsed;
                        ProtocolEthernetGrid.Visibility = Visibility.Collapsed;
                    }
                    break;

                    case ProtocolType.PR_PROTOCOL:
                    {
                        // PR shows only its own settings grid; the serial and Ethernet grids are
                        // collapsed.
                        DisplayProtocolSettings(false);

                        ProtocolSerialGrid.Visibility = Visibility.Collapsed;
                        ProtocolEthernetGrid.Visibility = Visibility.Collapsed;
                        ProtocolPRSettingsGrid.Visibility = Visibility.Visible;
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Event handler for checking key press and sending it to validation
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnPreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Setting Handled to true cancels the input. A typed "5" passes, while "a" is blocked.
            // Because the pattern is unanchored, any text that contains at least one digit is
            // accepted.
            e.Handled = !IfTextIsNumeric(e.Text);
        }


        /// <summary>
        /// Validate text input to ensure that it is numeric
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        private bool IfTextIsNumeric(string text)
        {
            Regex regex = new Regex("[0-9]");    //regex that matches allowed text
            return regex.IsMatch(text);
        }

        /// <summary>
        /// Event handler to process key events
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Spaces are rejected here at the key level, separate from the digit check on the text
            // input.
            e.Handled = (e.Key == Key.Space); //do not allow spaces!
        }

        /// <summary>
            /// DHCP Check event.
            /// </summary>
            /// <param name="sender"></param>
            /// <param name="e"></param>
        private void OnDHCPEnabledChecked(object sender, RoutedEventArgs e)
        {
            if (sender is CheckBox value)
            {
                // IsChecked is a nullable bool, so each comparison treats null as neither checked
                // nor unchecked: the refresh button is shown only for true, and the manual-address
                // tooltips only for false.
                DHCPRefeshButton.Visibility = value.IsChecked == true ? Visibility.Visible : Visibility.Hidden;
                IPAddressTooltip.Visibility = value?.IsChecked == false ? Visibility.Visible : Visibility.Collapsed;
                SubnetToolTip.Visibility = value?.IsChecked == false ? Visibility.Visible : Visibility.Collapsed;
                GatewayToolTip.Visibility = value?.IsChecked == false ? Visibility.Visible : Visibility.Collapsed;
                // Routes the new state to DHCPEnabled, which swaps the visible address panels and
                // reloads the DHCP values when checked.
                DHCPEnabled((bool)value?.IsChecked);
            }
        }

        /// <summary>
        /// Swaps between the DHCP readout panels and the manual IP, gateway and subnet panels.
        /// Hidden is used in both directions, so each set keeps its layout space and the two sets
        /// do not shift the surrounding layout.
        /// </summary>
        private void DHCPEnabled(bool value)
        {
            if (value)
            {
                // The reload happens before the DHCP panels are made visible, so they show freshly
                // requested values.
                RefreshDHCAddress();

                DHCPIpAddressStackPanel.Visibility = Visibility.Visible;
                DHCPGatewayStackPanel.Visibility = Visibility.Visible;
                DHCPSubnetStackPanel.Visibility = Visibility.Visible;

                IpAddressStackPanel.Visibility = Visibility.Hidden;
                GatewayStackPanel.Visibility = Visibility.Hidden;
                SubnetStackPanel.Visibility = Visibility.Hidden;
            }
            else
            {
                DHCPIpAddressStackPanel.Visibility = Visibility.Hidden;
                DHCPGatewayStackPanel.Visibility = Visibility.Hidden;
                DHCPSubnetStackPanel.Visibility = Visibility.Hidden;

                IpAddressStackPanel.Visibility = Visibility.Visible;
                GatewayStackPanel.Visibility = Visibility.Visible;
                SubnetStackPanel.Visibility = Visibility.Visible;
            }
        }

        private void OnRefreshDHCP(object sender, RoutedEventArgs e)
        {
            RefreshDHCAddress();
        }

        /// <summary>
        /// Does nothing unless the data context is a DDTPConfigViewModel; otherwise it delegates
        /// the reload to that view model.
        /// </summary>
        private void RefreshDHCAddress()
        {
            if (this.DataContext is DDTPConfigViewModel viewModel)
            {
                viewModel.ReloadDHCPSettings();
            }
        }

        /// <summary>
        /// When the numeric box has no value, it is given its NullValue text parsed as a double.
        /// For example, NullValue "0" turns an empty box into 0, while a box that already has a
        /// value is left unchanged.
        /// </summary>
        private void LorledorNumericUpDown_RestNullToNullValue(object sender, RoutedEventArgs e)
        {
            if (sender is LorledorNumericUpDown value)
            {
                if (!value.Value.HasValue)
                {
                    // Can not convert to double then leave it alone.
                    if (!double.TryParse(value.NullValue, out double newValue))
                    {
                        return;
                    }

                    value.Value = newValue;
                }
            }
        }
    }
}
