/*
 * Lists discovered instruments in a Telerik grid and lets the user pick one or several. All
 * instances share one static AutoDiscoveryViewModel. The first instance built outside the designer
 * creates it, starts an initial USB scan and starts discovery, and later instances bind to that
 * same model. Selection changes and double-clicks are raised as events. A manual USB scan prunes
 * non-IP devices from the shared list under devicesLock.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using BrivaTia.Communication;
using BrivaTia.Communication.AutoDiscovery;
using BrivaTia.Communication.Concretes;
using QuaveTix.Controls;
using QuaveTix.ViewModels.AutoDiscovery;
using QuaveTix.Helpers;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Controls.GridView.SearchPanel;
using Type = System.Type;

namespace QuaveTix.Views.AutoDiscovery
{
    public partial class ApexAutoDiscoveryList
    {
        /// <summary>
        /// Because this is static, every list control shows and edits the same devices and
        /// settings.
        /// </summary>
        public static AutoDiscoveryViewModel AutoDiscoveryViewModel;

        public event EventHandler<ILorledorInstrument> ApexSelected;

        public event EventHandler<SelectionChangeEventArgs> SelectedInstrumentChanged;

        /// <summary>
        /// The getter reads false before the shared model exists, but the setter and IncludeUSB
        /// need the model to be created.
        /// </summary>
        public bool CanUserSearch
        {
            get => AutoDiscoveryViewModel?.CanUserSearch ?? false;
            set => AutoDiscoveryViewModel.CanUserSearch = value;
        }

        public bool IncludeUSB
        {
            get => AutoDiscoveryViewModel.IncludeUSB;
            set => AutoDiscoveryViewModel.IncludeUSB = value;
        }

        /// <summary>
        /// Returns a list of ILorledorInstruments
        /// </summary>
        public IEnumerable<ILorledorInstrument> SelectedInstruments => DeviceView.SelectedItems.Cast<ILorledorInstrument>();

        public System.Windows.Controls.SelectionMode SelectionMode
        {
            get => DeviceView.SelectionMode;
            set => DeviceView.SelectionMode = value;
        }

        /// <summary>
        /// Scan for new USB devices
        /// </summary>
        /// <returns></returns>
        public async void AutoUsbScan()
        {
            // No cancellation source is passed and the returned devices are ignored. Since the
            // method is async void, callers carry on before the scan ends.
            await AutoDiscoveryViewModel.ManualUsbScan(null);
        }
        /// <summary>
        /// Manually trigger a scanning for USB devices
        /// </summary>
        /// <returns></returns>
        public async void UsbManualScan()
        {
            // The same token source goes to both the overlay and the scan, so the overlay can
            // cancel that scan.
            var cancellationTokenSource = new CancellationTokenSource();
            LorledorProgressBar progressBar = new LorledorProgressBar
            {
                ProgressLabel = (string)TryFindResource("Label_Finding_Usb_Instruments"),
                ProgressBar = { IsIndeterminate = true },
                CancellationTokenSource = cancellationTokenSource
            };
            progressBar.ShowOverlay();

            // A null result counts as no devices found, so the pruning below then removes every
            // non-IP device.
            var devices = (await AutoDiscoveryViewModel
                .ManualUsbScan(cancellationTokenSource))
                ?.ToArray() ?? new ILorledorInstrument[0];

            // count is the number of scan results, not the number of devices left after pruning,
            // and it picks the message below.
            int count = devices.Length;

            //Use lock to make ViewModel thread safe
            lock (AutoDiscoveryViewModel.devicesLock)
            {
                //Remove all devices that do not exist in the recently scanned devices.
                AutoDiscoverResponse[] listDeviceToRemove = AutoDiscoveryViewModel.Devices
                    .OfType<AutoDiscoverResponse>()
                    .Where(device => !device.IsIpBased).ToArray();
               
                // The candidates were copied with ToArray, so removing from Devices inside this
                // loop is allowed. Matching uses SerialNumber only. IP-based devices are never
                // candidates, so they stay listed whatever the scan finds.
                for (int i = 0; i < listDeviceToRemove.Length; i++)
                {
                    var listDevice = listDeviceToRemove[i];
                    var deviceFound = devices.FirstOrDefault(device => device.SerialNumber == listDevice.SerialNumber);

                    if (deviceFound == null)
                    {
                        AutoDiscoveryViewModel.Devices.Remove(listDevice);
                    }
                }
            }
          

            progressBar.HideOverlay();

            ConfirmationDialog resultConfirmationDialog = new ConfirmationDialog
            {
                MessageText = count > 0
                    ? $"{string.Format((string)TryFindResource("Message_Instruments_Found"), count)}"
                    : (string)TryFindResource("Message_No_Instruments_Found")
            };
            resultConfirmationDialog.ShowConfirmationDialogOverlay();
        }

        public async Task<ILorledorInstrument> ConnectToCachedInstrument(CachedInstrumentConnection cachedInstrumentConnection)
        {
            LorledorProgressBar progressBar = new LorledorProgressBar
            {
                ProgressLabel = (string)Application.Current.TryFindResource("Label_Connecting"),
                ProgressBar =
                {
                    IsIndeterminate = true
                }
            };
            progressBar.ShowOverlay();
            // HideOverlay is in finally, so the overlay closes even when connecting throws, and
            // the exception still reaches the caller.
            try
            {
                ILorledorInstrument device = await AutoDiscoveryViewModel.ConnectToCachedInstrument(cachedInstrumentConnection);
                return device;
            }
            finally
            {
                progressBar.HideOverlay();
            }
        }

        public ApexAutoDiscoveryList()
        {
            var inDesignMode = DesignerProperties.GetIsInDesignMode(new DependencyObject());
            if (AutoDiscoveryViewModel == null && !inDesignMode)
            {
                // The model is created only when the static field is empty. The USB scan starts
                // without being awaited, so construction continues while it runs.
                AutoDiscoveryViewModel = new AutoDiscoveryViewModel(10)
                {
                    IncludeUSB = true
                };
                AutoUsbScan();
                AutoDiscoveryViewModel.Start();
            }
            InitializeComponent();

            // In the designer no view model exists, so binding and event hookups are skipped.
            if (inDesignMode)
                return;

            this.DataContext = AutoDiscoveryViewModel;
            this.DeviceView.SearchPanelVisibilityChanged += RadGridViewSearchPanelVisibilityChanged;
            this.DeviceView.MouseDoubleClick += DeviceViewOnMouseDoubleClick;
        }

        private void DeviceViewOnMouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs mouseButtonEventArgs)
        {
            // In Multiple selection mode a double-click chooses nothing and raises no event.
            if (SelectionMode == System.Windows.Controls.SelectionMode.Multiple)
            {
                return;
            }
            var instrument = (sender as RadGridView)?.SelectedItem as ILorledorInstrument;
            if (instrument != null)
            {
                ApexSelected?.Invoke(this, instrument);    
            }
        }

        private void DeviceViewSelectionChanged(object sender, SelectionChangeEventArgs e)
        {
            SelectedInstrumentChanged?.Invoke(sender, e);
        }

        private void RadGridViewSearchPanelVisibilityChanged(object sender, VisibilityChangedEventArgs e)
        {
            // This acts only when the search panel is being collapsed and searching is allowed. It
            // then clears the search text, which removes the filter, and shows the panel again.
            if (e.NewVisibility != System.Windows.Visibility.Collapsed || AutoDiscoveryViewModel.CanUserSearch == false) return;

            (GridViewSearchPanelCommands.ClearSearchValue as RoutedUICommand)?.Execute(null, this.DeviceView.ChildrenOfType<GridViewSearchPanel>().FirstOrDefault());

            this.DeviceView.ShowSearchPanel = true;
        }
    }
}
