/*
 * Code-behind for the manual sampling panel of a ManifoldDDTPConfigViewModel. It fills a location
 * combo and filters keyboard input in the numeric text boxes. When a purge-time or sample-time box
 * loses focus while empty, the box gets back the value held in the view model's manual sample
 * settings. A home button forwards to the view model's GoHome.
 */
using QuaveTix.ViewModels.ConfigFiles;
using Castle.Core.Internal;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace QuaveTix.Views.DDTP
{
    /// <summary>
    /// Interaction logic for DDTPManualInterface.xaml
    /// </summary>
    public partial class DDTPManualInterface : UserControl
    {
        public DDTPManualInterface()
        {
            InitializeComponent();
            LoadSettings();
        }
        private void LoadSettings()
        {
            // Adds the integers 1 through 32, both included, as location choices.
            for (int number = 1; number <= 32; number++)
            {
                LocationsComboBox.Items.Add(number);
            }
        }
        /// <summary>
        /// Space is blocked at key-down level because the text-input filter below does not catch
        /// it.
        /// </summary>
        private void OnPreviewKeyDown(object sender, KeyEventArgs e) => e.Handled = e.Key == Key.Space;

        /// <summary>
        /// The pattern is not anchored, so text is let through if it contains any digit. A single
        /// typed "7" passes and "a" is rejected.
        /// </summary>
        private void OnPreviewPositiveIntegerInput(object sender, TextCompositionEventArgs e) => e.Handled = !Regex.IsMatch(e.Text, @"[0-9]");

        private void OnManulSampleParametersLostFocus(object sender, RoutedEventArgs e)
        {
            if (!(sender is TextBox textBox))
                return;

            if (!(DataContext is ManifoldDDTPConfigViewModel viewModel))
                return;

            switch (textBox.Name)
            {
                // The purge-time box is restored from DelayTime, not from a field with a matching
                // name.
                case var _ when textBox.Name == PurgeTimeTextBox.Name:
                    if (textBox.Text.IsNullOrEmpty())
                        textBox.Text = viewModel.Settings.ManualInterfaceSettings.SampleSettings.DelayTime.ToString();
                    break;
                case var _ when textBox.Name == SampleTimeTextBox.Name:
                    if (textBox.Text.IsNullOrEmpty())
                        textBox.Text = viewModel.Settings.ManualInterfaceSettings.SampleSettings.SampleTime.ToString();
                    break;
            }
        }

        private void OnGoHomeClick(object sender, RoutedEventArgs e)
        {
            (DataContext as ManifoldDDTPConfigViewModel)?.GoHome();
        }
    }
}
