/*
 * Fills the settings panel's options area each time its data context changes, choosing the
 * OptionsV23Panel when the bound view model supports configuration version "2.03" and the
 * OptionsPanel otherwise.
 */
using System.Windows;
using System.Windows.Controls;
using QuaveTix.ViewModels;
using QuaveTix.Views.ApexConfigView.Settings.Options;

namespace QuaveTix.Views.ApexConfigView.Settings
{
    /// <summary>
    /// Interaction logic for SettingsPanel.xaml
    /// </summary>
    public partial class SettingsPanel : UserControl
    {
        public SettingsPanel()
        {
            InitializeComponent();
            DataContextChanged += OnDataContextChanged;
        }

        GalriNorViewModelBase GalriNorViewModel => DataContext as GalriNorViewModelBase;

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // The result is a nullable bool, so when the data context is null or not a
            // GalriNorViewModelBase, neither case matches and the current child stays in place.
            switch (GalriNorViewModel?.IsConfigurationVersionSupported("2.03"))
            {
                case true:
                    TabOptionsContainer.Child = new OptionsV23Panel();
                    break;
                case false:
                    TabOptionsContainer.Child = new OptionsPanel();
                    break;
            }
        }
    }
}
