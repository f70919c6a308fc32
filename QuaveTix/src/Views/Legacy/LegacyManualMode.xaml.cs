/*
 * Code-behind for a manual sampling panel that reads its LegacyManifoldConfigViewModel from
 * DataContext. It fills a location picker and keeps the timing text boxes to digits. It restores
 * emptied timing fields from the view model's sample settings and passes start and stop clicks to
 * the instrument. Each handler that needs the view model returns silently when DataContext is not
 * one.
 */
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using QuaveTix.ViewModels.ConfigFiles;
using Castle.Core.Internal;

namespace QuaveTix.Views.Legacy
{
    /// <summary>
    /// Interaction logic for LegacyManualMode.xaml
    /// </summary>
    public partial class LegacyManualMode : UserControl
    {
        public LegacyManualMode()
        {
            InitializeComponent();
            LoadSettings();
        }

        private void LoadSettings()
        {
            // Adds the integers 1 through 32 as items, so a selected item is an int rather than a
            // string.
            for (int i = 1; i <= 32; i++)
            {
                LocationsComboBox.Items.Add(i);
            }
        }

        private void OnManualSampleParametersLostFocus(object sender, RoutedEventArgs e)
        {
            if (!(sender is TextBox textBox)) return;

            if (!(DataContext is LegacyManifoldConfigViewModel viewModel)) return;

            switch (textBox.Name)
            {
                case "PurgeTimeTextBox":
                    // An emptied purge-time box is refilled from DelayTime rather than left blank;
                    // text that is not empty stays as typed.
                    if (textBox.Text.IsNullOrEmpty())
                    {
                        textBox.Text = viewModel.Settings.SampleSettings.DelayTime.ToString();
                    }

                    break;
                case "SampleTimeTextBox":
                    if (textBox.Text.IsNullOrEmpty())
                    {
                        textBox.Text = viewModel.Settings.SampleSettings.SampleTime.ToString();
                    }

                    break;
            }
        }

        private void OnPreviewPositiveIntegerInput(object sender, TextCompositionEventArgs e)
        {
            // Text goes through only if it contains a digit; a typed letter is marked handled and
            // never inserted.
            e.Handled = !Regex.IsMatch(e.Text, "[0-9]");
        }

        private void OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Swallows the Space key so spaces cannot enter the fields; all other keys pass
            // through.
            e.Handled = (e.Key == Key.Space);
        }

        private void OnStartSampling(object sender, RoutedEventArgs e)
        {
            if (!(DataContext is LegacyManifoldConfigViewModel viewModel)) return;

            viewModel.Instrument.Instrument.Start();
        }

        private void OnStopSampling(object sender, RoutedEventArgs e)
        {
            if (!(DataContext is LegacyManifoldConfigViewModel viewModel)) return;

            viewModel.Instrument.Instrument.Stop();
        }
    }
}
