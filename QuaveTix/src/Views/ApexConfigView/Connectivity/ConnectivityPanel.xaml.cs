/*
 * Shows or hides the network printer and Wi-Fi certificates tabs whenever the data context
 * changes, according to the configuration versions the view model supports. If a tab that is now
 * hidden was selected, the selection moves to the AD/LDAP tab.
 */
using System.Windows;
using System.Windows.Controls;
using QuaveTix.ViewModels;

namespace QuaveTix.Views.ApexConfigView.Connectivity
{
    /// <summary>
    /// Interaction logic for ConnectivityPanel.xaml
    /// </summary>
    public partial class ConnectivityPanel : UserControl
    {
        private GalriNorViewModelBase GalriNorViewModel => DataContext as GalriNorViewModelBase;

        public ConnectivityPanel()
        {
            InitializeComponent();
            DataContextChanged += OnDataContextChanged;
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Both start collapsed, so a null or unrelated data context hides both tabs.
            Visibility visibilityNetworkPrinter = Visibility.Collapsed, visibilityWifiCerts = Visibility.Collapsed;

            // The network printer tab needs configuration version 2.03 or later.
            if (GalriNorViewModel?.IsConfigurationVersionSupported("2.03") == true)
            {
                visibilityNetworkPrinter = Visibility.Visible;
            }

            // The Wi-Fi certificates tab needs configuration 2.5 or later, the concrete
            // GalriNorViewModel and an initialized certificates view model.
            if (GalriNorViewModel?.IsConfigurationVersionSupported("2.5") == true && GalriNorViewModel is GalriNorViewModel viewModel
                && viewModel.WifiCertsViewModel.IsInitialized)
            {
                visibilityWifiCerts = Visibility.Visible;
            }

            TabItemNetworkPrinter.Visibility = visibilityNetworkPrinter;
            TabItemWifiCerts.Visibility = visibilityWifiCerts;

            // Keeps the control from staying on a tab that is no longer shown.
            if (visibilityNetworkPrinter == Visibility.Collapsed && TabItemNetworkPrinter.IsSelected
                || visibilityWifiCerts == Visibility.Collapsed && TabItemWifiCerts.IsSelected)
            {
                TabItemAdLdap.IsSelected = true;
            }
        }
    }
}
