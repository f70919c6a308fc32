/*
 * Code-behind for a window where the user picks an instrument model and a connection route (TCP/IP
 * or serial Modbus, or DDTP over a COM port), searches for the instrument and passes it on through
 * routed events. A model change runs ResetInstrument and then UpdateConnectionVisibility, which
 * decide which inputs are shown. Connect branches on ConnectionType to one of three connect
 * methods; they share the AddressCancellation source and report progress through UpdateProgress.
 * Each bindable property skips equal values and hands its old and new values to OnPropertyChanged,
 * which passes a callback that raises PropertyChanged to PropertyChangedNotificationInterceptor. A
 * successful search raises InstrumentConnected, Continue raises ContinueClicked with the
 * Instrument, and Cancel raises CancelButtonClicked.
 */
using DDTPControls;
using DDTPInterface.Model.DDTPDevice;
using Database.Model;
using LegacyPortableDriver;
using LegacyPortableDriver.Concretes;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO.Ports;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media.Imaging;
using BrivaTia.Communication.AutoDiscovery;
using QuaveTix.Helpers;
using QuaveTix.ViewModels;
using LegacyPortableDriver.Interfaces;
using QuaveTix.ValueConverters;

namespace QuaveTix.Views.Legacy.Connection
{
    public partial class LegacyConnectionWindow : INotifyPropertyChanged
    {
        /// <summary>
        /// Defaults to Collapsed, so Continue stays hidden until a search succeeds; the CLR
        /// property further down reads and writes this dependency property.
        /// </summary>
        public static readonly DependencyProperty ContinueButtonVisibilityProperty = DependencyProperty.Register(
"ContinueButtonVisibility", typeof(Visibility), typeof(LegacyConnectionWindow), new PropertyMetadata(Visibility.Collapsed));
        /// <summary>
        /// All three events bubble; the first two use LegacyConnectionEventHandler so their
        /// arguments carry the Instrument, while the cancel event uses plain RoutedEventArgs.
        /// </summary>
        public static readonly RoutedEvent InstrumentConnectedEvent = EventManager.RegisterRoutedEvent(
nameof(InstrumentConnected), RoutingStrategy.Bubble, typeof(LegacyConnectionEventHandler), typeof(LegacyConnectionWindow));
        public static readonly RoutedEvent ContinueClickedEvent = EventManager.RegisterRoutedEvent(
nameof(ContinueClicked), RoutingStrategy.Bubble, typeof(LegacyConnectionEventHandler), typeof(LegacyConnectionWindow));
        public static readonly RoutedEvent CancelButtonClickedEvent = EventManager.RegisterRoutedEvent(
nameof(CancelButtonClicked), RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(LegacyConnectionWindow));
        /// <summary>
        /// Null until the first ResetInstrument call, which is why Cancel uses a null-conditional
        /// call on it. Each search passes it to the Modbus lookup, or to Task.Run and the timeout
        /// delay for DDTP.
        /// </summary>
        protected CancellationTokenSource AddressCancellation;
        /// <summary>
        /// Disposed by ResetInstrument and by Cancel when idle, but not by Continue, so the
        /// instrument handed out with ContinueClicked stays usable.
        /// </summary>
        private ILorledorInstrument _instrument;
        private LegacyConnectionTypes _connectionType = LegacyConnectionTypes.TCPIP;
        private string _status;
        private ConfigurationType _configurationType;
        private Visibility _connectionTypeVisibility = Visibility.Collapsed;
        /// <summary>
        /// No initializer, so it starts at Visibility's zero value, Visible, and the IP field shows
        /// for the default TCPIP connection type.
        /// </summary>
        private Visibility _ipAddressVisibility;
        private Visibility _comVisibility = Visibility.Collapsed;
        private Visibility _modbusAddressVisibility = Visibility.Collapsed;
        private bool _isLegacy;
        private BitmapImage _instrumentIcon;
        private IList<ComboBoxItemDisplayHelper> _modbusAddresses;
        private IList<string> _comPorts;
        private string _selectedPort;
        private string _ipAddress;
        /// <summary>
        /// 0 is the auto-detect entry built by GetModbusAddresses; 1 to 63 are fixed addresses
        /// passed to the search as they are.
        /// </summary>
        private int _modbusAddress;
        private bool _isIdle = true;
        /// <summary>
        /// Cleared when Cancel is pressed during a search, and set back by ConnectButton_Click once
        /// the search has finished.
        /// </summary>
        private bool _isCancelAvailable = true;

        public LegacyConnectionWindow()
        {
            // The ports, address list and icon are assigned before InitializeComponent, so the
            // bindings created there read values that are already filled in.
            ComPorts = SerialPort.GetPortNames();
            ModbusAddresses = GetModbusAddresses();
            // The icon comes from the default ConfigurationType value until the user chooses a
            // model.
            InstrumentIcon = DeviceHelper.GetDeviceImage(ConfigurationType.ToString());
            InitializeComponent();
        }
        #region Properties
        public ILorledorInstrument Instrument
        {
            get => _instrument;
            set
            {
                // Equals compares references unless the instrument type overrides it, so assigning
                // the same object twice raises no notification.
                if (Equals(_instrument, value))
                {
                    return;
                }

                var oldValue = Instrument;
                _instrument = value;
                var newValue = Instrument;
                OnPropertyChanged(nameof(Instrument), oldValue, newValue);
            }
        }

        public string Status
        {
            get => _status;
            set
            {
                // Ordinal comparison, so a change in case counts as a new status; ResetInstrument
                // sets null to clear the message.
                if (string.Equals(_status, value, StringComparison.Ordinal))
                {
                    return;
                }

                var oldValue = Status;
                _status = value;
                var newValue = Status;
                OnPropertyChanged(nameof(Status), oldValue, newValue);
            }
        }
        
        public ConfigurationType ConfigurationType
        {
            get => _configurationType;
            set
            {
                if (_configurationType == value)
                {
                    return;
                }

                var oldValue = ConfigurationType;
                _configurationType = value;
                var newValue = ConfigurationType;
                OnPropertyChanged(nameof(ConfigurationType), oldValue, newValue);
            }
        }

        public LegacyConnectionTypes ConnectionType
        {
            get => _connectionType;
            set
            {
                if (_connectionType == value)
                {
                    return;
                }

                var oldValue = ConnectionType;
                _connectionType = value;
                var newValue = ConnectionType;
                OnPropertyChanged(nameof(ConnectionType), oldValue, newValue);
            }
        }

        public Visibility ConnectionTypeVisibility
        {
            get => _connectionTypeVisibility;
            set
            {
                if (_connectionTypeVisibility == value)
                {
                    return;
                }

                var oldValue = ConnectionTypeVisibility;
                _connectionTypeVisibility = value;
                var newValue = ConnectionTypeVisibility;
                OnPropertyChanged(nameof(ConnectionTypeVisibility), oldValue, newValue);
            }
        }

        public Visibility ComVisibility
        {
            get => _comVisibility;
            set
            {
                if (_comVisibility == value)
                {
                    return;
                }

                var oldValue = ComVisibility;
                _comVisibility = value;
                var newValue = ComVisibility;
                OnPropertyChanged(nameof(ComVisibility), oldValue, newValue);
            }
        }

        public Visibility IpAddressVisibility
        {
            get => _ipAddressVisibility;
            set
            {
                if (_ipAddressVisibility == value)
                {
                    return;
                }

                var oldValue = IpAddressVisibility;
                _ipAddressVisibility = value;
                var newValue = IpAddressVisibility;
                OnPropertyChanged(nameof(IpAddressVisibility), oldValue, newValue);
            }
        }

        public Visibility ModbusAddressVisibility
        {
            get => _modbusAddressVisibility;
            set
            {
                if (_modbusAddressVisibility == value)
                {
                    return;
                }

                var oldValue = ModbusAddressVisibility;
                _modbusAddressVisibility = value;
                var newValue = ModbusAddressVisibility;
                OnPropertyChanged(nameof(ModbusAddressVisibility), oldValue, newValue);
            }
        }

        public bool IsLegacy
        {
            get => _isLegacy;
            set
            {
                if (_isLegacy == value)
                {
                    return;
                }

                var oldValue = IsLegacy;
                _isLegacy = value;
                var newValue = IsLegacy;
                OnPropertyChanged(nameof(IsLegacy), oldValue, newValue);
            }
        }

        public BitmapImage InstrumentIcon
        {
            get => _instrumentIcon;
            set
            {
                if (Equals(_instrumentIcon, value))
                {
                    return;
                }

                var oldValue = InstrumentIcon;
                _instrumentIcon = value;
                var newValue = InstrumentIcon;
                OnPropertyChanged(nameof(InstrumentIcon), oldValue, newValue);
            }
        }

        /// <summary>
        /// The list is built once in the constructor, and later changes to its items raise no
        /// notification because only replacing the list goes through this setter.
        /// </summary>
        public IList<ComboBoxItemDisplayHelper> ModbusAddresses
        {
            get => _modbusAddresses;
            set
            {
                if (Equals(_modbusAddresses, value))
                {
                    return;
                }

                var oldValue = ModbusAddresses;
                _modbusAddresses = value;
                var newValue = ModbusAddresses;
                OnPropertyChanged(nameof(ModbusAddresses), oldValue, newValue);
            }
        }

        /// <summary>
        /// Replaced with a new array each time UpdateConnectionVisibility selects Serial or DDTP,
        /// which is why the comparison here rarely skips.
        /// </summary>
        public IList<string> ComPorts
        {
            get => _comPorts;
            set
            {
                if (Equals(_comPorts, value))
                {
                    return;
                }

                var oldValue = ComPorts;
                _comPorts = value;
                var newValue = ComPorts;
                OnPropertyChanged(nameof(ComPorts), oldValue, newValue);
            }
        }

        public string SelectedPort
        {
            get => _selectedPort;
            set
            {
                if (string.Equals(_selectedPort, value, StringComparison.Ordinal))
                {
                    return;
                }

                var oldValue = SelectedPort;
                _selectedPort = value;
                var newValue = SelectedPort;
                OnPropertyChanged(nameof(SelectedPort), oldValue, newValue);
            }
        }

        public string IpAddress
        {
            get => _ipAddress;
            set
            {
                if (string.Equals(_ipAddress, value, StringComparison.Ordinal))
                {
                    return;
                }

                var oldValue = IpAddress;
                _ipAddress = value;
                var newValue = IpAddress;
                OnPropertyChanged(nameof(IpAddress), oldValue, newValue);
            }
        }

        public int ModbusAddress
        {
            get => _modbusAddress;
            set
            {
                if (_modbusAddress == value)
                {
                    return;
                }

                var oldValue = ModbusAddress;
                _modbusAddress = value;
                var newValue = ModbusAddress;
                OnPropertyChanged(nameof(ModbusAddress), oldValue, newValue);
            }
        }

        public bool IsIdle
        {
            get => _isIdle;
            set
            {
                if (_isIdle == value)
                {
                    return;
                }

                var oldValue = IsIdle;
                _isIdle = value;
                var newValue = IsIdle;
                OnPropertyChanged(nameof(IsIdle), oldValue, newValue);
            }
        }

        public bool IsCancelAvailable
        {
            get => _isCancelAvailable;
            set
            {
                if (_isCancelAvailable == value)
                {
                    return;
                }

                var oldValue = IsCancelAvailable;
                _isCancelAvailable = value;
                var newValue = IsCancelAvailable;
                OnPropertyChanged(nameof(IsCancelAvailable), oldValue, newValue);
            }
        }

        /// <summary>
        /// A new list is built on every read; display names come from the converter, except the
        /// literal for GalriNor, and become null if the converter returns null.
        /// </summary>
        public List<ComboBoxItemDisplayHelper> InstrumentModels => new List<ComboBoxItemDisplayHelper>
        {
            new ComboBoxItemDisplayHelper{Display = "GalriNor",       Value = ConfigurationType.GalriNor},
            new ComboBoxItemDisplayHelper{Display = ConfigurationTypeToName.Current.Convert(ConfigurationType.eAPEXtp2, null, null, null)?.ToString(), Value = ConfigurationType.eAPEXtp2},
            new ComboBoxItemDisplayHelper{Display = ConfigurationTypeToName.Current.Convert(ConfigurationType.fAPEXxp, null, null, null)?.ToString(),  Value = ConfigurationType.fAPEXxp},
            new ComboBoxItemDisplayHelper{Display = ConfigurationTypeToName.Current.Convert(ConfigurationType.pMAXxp, null, null, null)?.ToString(),   Value = ConfigurationType.pMAXxp},
            new ComboBoxItemDisplayHelper{Display = ConfigurationTypeToName.Current.Convert(ConfigurationType.eRAXxp, null, null, null)?.ToString(),   Value = ConfigurationType.eRAXxp},
            new ComboBoxItemDisplayHelper{Display = ConfigurationTypeToName.Current.Convert(ConfigurationType.iMAX, null, null, null)?.ToString(),     Value = ConfigurationType.iMAX}
        };
        /// <summary>
        /// The setter writes through SetValue and also raises PropertyChanged. A direct SetValue
        /// call from elsewhere would update the dependency property without running
        /// OnPropertyChanged.
        /// </summary>
        public Visibility ContinueButtonVisibility
        {
            get => (Visibility)GetValue(ContinueButtonVisibilityProperty);
            set
            {
                if (ContinueButtonVisibility == value)
                {
                    return;
                }

                var oldValue = ContinueButtonVisibility;
                SetValue(ContinueButtonVisibilityProperty, value);
                var newValue = ContinueButtonVisibility;
                OnPropertyChanged(nameof(ContinueButtonVisibility), oldValue, newValue);
            }
        }
        #endregion
        #region Events
        /// <summary>
        /// Handler type for the two events whose arguments carry the connected instrument.
        /// </summary>
        public delegate void LegacyConnectionEventHandler(object sender, LegacyConnectionEventArgs e);

        public event LegacyConnectionEventHandler InstrumentConnected
        {
            add => AddHandler(InstrumentConnectedEvent, value);
            remove => RemoveHandler(InstrumentConnectedEvent, value);
        }

        public event LegacyConnectionEventHandler ContinueClicked
        {
            add => AddHandler(ContinueClickedEvent, value);
            remove => RemoveHandler(ContinueClickedEvent, value);
        }

        public event RoutedEventHandler CancelButtonClicked
        {
            add => AddHandler(CancelButtonClickedEvent, value);
            remove => RemoveHandler(CancelButtonClickedEvent, value);
        }

        #endregion
        #region UI Events

        /// <summary>
        /// Cancel is requested first in either case. During a search it only disables the button
        /// and leaves the window open, and the running connect method then finishes and resets
        /// IsIdle. When idle, it disposes the instrument, closes the window and only then raises
        /// CancelButtonClicked.
        /// </summary>
        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            AddressCancellation?.Cancel();
            if (!IsIdle)
            {
                IsCancelAvailable = false;
                return;
            }

            Instrument?.Dispose();
            Close();
            RoutedEventArgs arg;
            arg = new RoutedEventArgs(CancelButtonClickedEvent);
            RaiseEvent(arg);
        }
        /// <summary>
        /// IsIdle is false for the whole search, which disables the inputs and the Connect button
        /// and makes Cancel stop the search instead of closing the window. A found instrument
        /// shows the Continue button and raises InstrumentConnected.
        /// </summary>
        private async void ConnectButton_Click(object sender, RoutedEventArgs e)
        {
            IsIdle = false;
            // Releases an instrument found by an earlier search (it stays registered under its Id
            // otherwise) and gives this search a fresh, uncancelled token source.
            ResetInstrument();
            bool connected;
            switch (ConnectionType)
            {
                case LegacyConnectionTypes.TCPIP:
                    connected = await ConnectTcpInstrument();
                    break;
                case LegacyConnectionTypes.Serial:
                    connected = await ConnectSerialInstrument();
                    break;
                case LegacyConnectionTypes.DDTP:
                    connected = await ConnectDdtpInstrument();
                    break;
                default:
                    // Connection types other than these three, LegacyConnectionTypes.GalriNor among
                    // them, land here and throw from the event handler.
                    throw new ArgumentOutOfRangeException();
            }

            // Set before the event is raised, so InstrumentConnected handlers already see Continue
            // as visible.
            ContinueButtonVisibility = connected ? Visibility.Visible : Visibility.Collapsed;
            if (connected)
            {
                RaiseEvent(new LegacyConnectionEventArgs(InstrumentConnectedEvent, Instrument));
            }
            else
            {
                // TryFindResource returns null for a missing key, and the cast then leaves Status
                // null.
                Status = (string)TryFindResource("Message_Error_Connection_Failed");
            }

            // Runs after every outcome except the default branch that throws, restoring the inputs
            // and the Cancel button for a new try.
            IsIdle = true;
            IsCancelAvailable = true;
        }

        private void ConnectionTypeComboBox_OnSelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            UpdateConnectionVisibility();
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Builds 64 entries: index 0 is the localized auto-detect label with Value 0, then entries
        /// for 1 to 63, whose Display is the number itself (for example i = 5 gives Display "5",
        /// Value 5).
        /// </summary>
        private IList<ComboBoxItemDisplayHelper> GetModbusAddresses()
        {
            var result = new List<ComboBoxItemDisplayHelper>();
            result.Add(new ComboBoxItemDisplayHelper { Display = (string)TryFindResource("Label_Auto_Detect"), Value = 0 });
            for (int i = 1; i < 64; i++)
            {
                result.Add(new ComboBoxItemDisplayHelper { Display = i.ToString(), Value = i });
            }
            return result;
        }

        /// <summary>
        /// Receives reports through Progress&lt;T&gt;, which posts to the synchronization context
        /// captured when it is created in the UI handler, so the progress bar is touched on the UI
        /// thread. During a scan the bar is determinate: CurrentAddress 12 with SlaveAddresses 63
        /// shows 12 of 63. A successful report switches to the indeterminate "Initializing" state.
        /// </summary>
        private void UpdateProgress(AddressAutoDetectProgress progressReport)
        {
            if (progressReport.Success)
            {
                ProgressBar.ProgressLabel = TryFindResource("Label_Initializing").ToString();
                ProgressBar.ProgressBar.IsIndeterminate = true;
                // Value is set to SlaveAddresses; with Maximum set to that same count by earlier
                // reports, the bar would read as full behind the indeterminate animation.
                ProgressBar.ProgressBar.Value = progressReport.SlaveAddresses;
                return;
            }
            ProgressBar.ProgressBar.Value = progressReport.CurrentAddress;
            ProgressBar.ProgressBar.Maximum = progressReport.SlaveAddresses;
        }

        /// <summary>
        /// The window is closed before ContinueClicked is raised, and the instrument is passed
        /// along with the event rather than disposed.
        /// </summary>
        private void ContinueButton_OnClick(object sender, RoutedEventArgs e)
        {
            Close();
            var arg = new LegacyConnectionEventArgs(ContinueClickedEvent, Instrument);
            RaiseEvent(arg);
        }

        /// <summary>
        /// Any model change drops the current instrument first. GalriNor and eAPEXtp are forced to
        /// DDTP with the route picker hidden; every other model shows the picker and keeps its
        /// route unless it was DDTP. For example, GalriNor to pMAXxp gives TCPIP, while iMAX on
        /// Serial to fAPEXxp stays Serial.
        /// </summary>
        private void ConfigurationTypeComboBox_OnSelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            ResetInstrument();

            switch (ConfigurationType)
            {
                case ConfigurationType.GalriNor:
                case ConfigurationType.eAPEXtp:
                    //we always use ddtp, this a design choice
                    ConnectionType = LegacyConnectionTypes.DDTP;
                    ConnectionTypeVisibility = Visibility.Collapsed;
                    break;
                default:
                    ConnectionTypeVisibility = Visibility.Visible;
                    ConnectionType = (ConnectionType != LegacyConnectionTypes.DDTP
                        ? ConnectionType
                        : LegacyConnectionTypes.TCPIP);
                    break;
            }
            // Runs after ConnectionType has been settled, because the visibilities depend on its
            // final value.
            UpdateConnectionVisibility();
        }

        /// <summary>
        /// Only the three input visibilities change here. The COM port list is read again each time
        /// Serial or DDTP is chosen, so ports that appeared since the window opened are listed.
        /// </summary>
        private void UpdateConnectionVisibility()
        {
            switch (ConnectionType)
            {
                case LegacyConnectionTypes.DDTP:
                    // A DDTP device connects over a COM port (DeviceInterface(comPort)).
                    ComPorts = SerialPort.GetPortNames();
                    ModbusAddressVisibility = Visibility.Collapsed;
                    ComVisibility = Visibility.Visible;
                    IpAddressVisibility = Visibility.Collapsed;
                    break;
                case LegacyConnectionTypes.TCPIP:
                    ModbusAddressVisibility = Visibility.Visible;
                    ComVisibility = Visibility.Collapsed;
                    IpAddressVisibility = Visibility.Visible;
                    break;
                case LegacyConnectionTypes.Serial:
                    ComPorts = SerialPort.GetPortNames();
                    ModbusAddressVisibility = Visibility.Visible;
                    IpAddressVisibility = Visibility.Collapsed;
                    ComVisibility = Visibility.Visible;
                    break;
                // GalriNor as a route hides all three inputs, although ConnectButton_Click has no
                // branch for it.
                case LegacyConnectionTypes.GalriNor:
                    ModbusAddressVisibility = Visibility.Collapsed;
                    IpAddressVisibility = Visibility.Collapsed;
                    ComVisibility = Visibility.Collapsed;
                    break;
            }
        }

        /// <summary>
        /// Puts the window back to its pre-search state: instrument disposed and cleared, Continue
        /// hidden, icon taken from the chosen model, and progress and status cleared.
        /// </summary>
        private void ResetInstrument()
        {
            Instrument?.Dispose();
            Instrument = null;
            IsLegacy = false;
            ContinueButtonVisibility = Visibility.Collapsed;
            InstrumentIcon = DeviceHelper.GetDeviceImage(ConfigurationType.ToString());
            // A fresh source per model change and per search, so a Cancel pressed during an earlier
            // search does not end the next one.
            AddressCancellation = new CancellationTokenSource();
            // ProgressBar is a named XAML element and is still null when this runs before
            // InitializeComponent has assigned it.
            if (ProgressBar != null)
            {
                ProgressBar.ProgressBar.Maximum = 0;
                ProgressBar.ProgressBar.Value = 0;
                // A fixed Modbus address leaves no address scan to count, so the bar spins
                // indeterminately. With auto-detect (0) it stays determinate, and UpdateProgress
                // fills in Value and Maximum.
                ProgressBar.ProgressBar.IsIndeterminate = ModbusAddress > 0;
            }
            Status = null;
        }

        /// <summary>
        /// Builds the DDTP instrument on a thread-pool thread and closes the device interface in
        /// finally, whatever the outcome. If construction throws, returns null or takes longer than
        /// 2 seconds, NotSupportedException is thrown. Task.WhenAny cancels nothing, so on timeout
        /// the construction task keeps running in the background.
        /// </summary>
        private async Task<DDTPControls.DDTPInstrument> GetDdtpInstrument(DeviceInterface dev, string comport)
        {
            Task<DDTPControls.DDTPInstrument> instrumentTask = Task.Run(() =>
            {
                var ddtpInstrument = default(DDTPControls.DDTPInstrument);
                try
                {
                    ddtpInstrument = new DDTPControls.DDTPInstrument(dev, comport);
                }
                catch
                {
                    return null;
                }
                finally
                {
                    dev.Close();
                }
                return ddtpInstrument;
            });

            var delayTask = Task.Delay(TimeSpan.FromSeconds(2));
            // WhenAny returns whichever task finished first. The delay is a plain Task, so the
            // type pattern fails when the timeout wins, and the reference check confirms the
            // winner is the construction task.
            if (await Task.WhenAny(instrumentTask, delayTask) is Task<DDTPControls.DDTPInstrument> result && result == instrumentTask)
            {
                var ddtpInstrument = await instrumentTask;
                if (ddtpInstrument != null)
                {
                    return ddtpInstrument;
                }
            }
            throw new NotSupportedException("Device not found");
        }

        /// <summary>
        /// IPAddress.Parse throws on an empty or malformed address, and that exception, like a
        /// failed or cancelled search, ends in the catch with false returned.
        /// </summary>
        private async Task<bool> ConnectTcpInstrument()
        {
            try
            {
                Status = TryFindResource("Label_Searching").ToString();
                var instrumentPoint = await DeviceHelper.Current.GetModbusInstrument(System.Net.IPAddress.Parse(IpAddress), slaveAddress: ModbusAddress, progress: new Progress<AddressAutoDetectProgress>(UpdateProgress), cancellationToken: AddressCancellation);
                // Keeps the model's icon when nothing is found or the found point has no icon of
                // its own.
                InstrumentIcon = instrumentPoint?.InstrumentIcon ?? InstrumentIcon;
                Instrument = new LegacyInstrument(instrumentPoint);
                return true;
            }
            catch
            {
                // The caller shows the failure in Status.
            }

            return false;
        }

        /// <summary>
        /// Same flow as the TCP search, but the COM port named by SelectedPort takes the place of
        /// the IP address.
        /// </summary>
        private async Task<bool> ConnectSerialInstrument()
        {
            try
            {
                Status = TryFindResource("Label_Searching").ToString();
                var instrumentPoint = await DeviceHelper.Current.GetModbusInstrument(SelectedPort, ModbusAddress, new Progress<AddressAutoDetectProgress>(UpdateProgress), AddressCancellation);
                InstrumentIcon = instrumentPoint?.InstrumentIcon ?? InstrumentIcon;
                Instrument = new LegacyInstrument(instrumentPoint);
                return true;
            }
            catch
            {
                // The caller shows the failure in Status.
            }
            return false;
        }

        /// <summary>
        /// Wraps GetDdtpInstrument, with its 2-second limit, in a 10-second race against a delay
        /// tied to AddressCancellation. Cancel completes that delay as cancelled; WhenAny then
        /// returns it without throwing, the type check fails, and the method reports failure.
        /// </summary>
        private async Task<bool> ConnectDdtpInstrument()
        {
            Status = TryFindResource("Label_Searching").ToString();
            try
            {
                Task<DDTPControls.DDTPInstrument> instrumentTask = Task.Run(async () =>
                {
                    var dev = new DeviceInterface(SelectedPort);
                    return await GetDdtpInstrument(dev, SelectedPort);
                }, AddressCancellation.Token);
                if (await Task.WhenAny(instrumentTask, Task.Delay(TimeSpan.FromSeconds(10), AddressCancellation.Token)) is Task<DDTPControls.DDTPInstrument> result && result == instrumentTask)
                {
                    // The task has already completed here. If it faulted with the "Device not
                    // found" exception, Result throws an AggregateException, which the catch below
                    // absorbs.
                    var ddtpInstrument = result.Result;
                    if (ddtpInstrument != null)
                    {
                        Instrument = ddtpInstrument;
                        // The icon follows the model name the device reports, not the model chosen
                        // in the combo box.
                        InstrumentIcon = DeviceHelper.GetDeviceImage(Instrument.ModelName);
                        return true;
                    }
                }
            }
            catch
            {
                // The caller shows the failure in Status.
            }
            // Every DDTP failure path waits 3 more seconds before returning false, with IsIdle
            // still false for that time.
            await Task.Delay(TimeSpan.FromSeconds(3));
            return false;
        }
        #endregion

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Takes a local copy of the handler so a subscriber removed between the null check and the
        /// call cannot cause a null reference.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            handler?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        /// <summary>
        /// The property setters call this overload. It wraps the plain notification in a local
        /// function and lets PropertyChangedNotificationInterceptor decide, with the before and
        /// after values, how that callback is run.
        /// </summary>
        protected void OnPropertyChanged(string propertyName, object before, object after)
        {
            void eventAction()
            {
                OnPropertyChanged(propertyName);
            }
            PropertyChangedNotificationInterceptor.Intercept(this, eventAction, propertyName, before, after);
        }
    }
}
