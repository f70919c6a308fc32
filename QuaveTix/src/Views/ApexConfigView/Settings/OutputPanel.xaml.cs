/*
 * Rebuilds the print and formatting sub-panels each time the DataContext changes. It uses the V23
 * variants when the view model supports configuration version 2.03, and the older panels
 * otherwise.
 */
using System.Windows;
using System.Windows.Controls;
using QuaveTix.ViewModels;
using QuaveTix.Views.ApexConfigView.Comm;

namespace QuaveTix.Views.ApexConfigView.Settings
{
    /// <summary>
    /// Interaction logic for OutputPanel.xaml
    /// </summary>
    public partial class OutputPanel : UserControl
    {
        /// <summary>
        /// Null when the DataContext is not an GalriNorViewModelBase.
        /// </summary>
        private GalriNorViewModelBase GalriNorViewModel => DataContext as GalriNorViewModelBase;

        public OutputPanel()
        {
            InitializeComponent();
            // The containers get content only from this handler, so they keep their current
            // content until a DataContext with a version is set.
            this.DataContextChanged += OnDataContextChanged;
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {

            // Without a validated version the version check cannot be made, so the current panels
            // are left as they are.
            if (GalriNorViewModel?.Validation?.Version == null)
                return;

            if (GalriNorViewModel?.Settings?.outputParam?.csvFormatOptions == null
                && FormattingTabItem.IsSelected)
            {
                // Moves off the formatting tab when there are no CSV format options for it to
                // show.
                UsbTabItem.IsSelected = true;

            }

            if (GalriNorViewModel?.IsConfigurationVersionSupported("2.03") == true)
            {
                ContainerPrintPanel.Content = new PrintV23Panel();
                ContainerFormattingPanel.Content = new FormattingV23Panel();
            }
            else
            {
                ContainerPrintPanel.Content = new PrintPanel();
                ContainerFormattingPanel.Content = new FormattingPanel();
            }
        }
    }
}
