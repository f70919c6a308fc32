/*
 * Shows the channel list of an ApexRDDTPConfigViewModel and restricts text input in its editors.
 * The list source is set when the data context changes and set again on each SettingsLoaded event,
 * so it shows the channels held after a load. It is cleared when the context is any other type.
 * Two input filters block Space and non-digit text.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using QuaveTix.ViewModels.ConfigFiles;

namespace QuaveTix.Views.DDTP
{
    /// <summary>
    /// Interaction logic for DDTPChannelSettings.xaml
    /// </summary>
    public partial class DDTPChannelSettings : UserControl
    {
        public DDTPChannelSettings()
        {
            InitializeComponent();
            this.DataContextChanged += OnDataContextChanged;
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue is ApexRDDTPConfigViewModel ddtpViewModel)
            {
                // Settings may still be null before a load, which leaves the list empty until
                // SettingsLoaded assigns the source again.
                ChannelsListView.ItemsSource = ddtpViewModel.Settings?.Channels;
                ddtpViewModel.SettingsLoaded += SettingsLoaded;
            }
            else
            {
                ChannelsListView.ItemsSource = null;
            }
        }

        private void SettingsLoaded(object sender, EventArgs e)
        {
            if (sender is ApexRDDTPConfigViewModel ddtpViewModel)
            {
                ChannelsListView.ItemsSource = ddtpViewModel.Settings.Channels;
            }
        }

        private void OnPreviewKeyDown(Object sender, KeyEventArgs e)
        {
            e.Handled = (e.Key == Key.Space);
        }

        private void OnPreviewTextInput(Object sender, TextCompositionEventArgs e)
        {
            // The pattern is not anchored, so input passes when it contains at least one digit:
            // '7' passes and 'a' is blocked.
            e.Handled = !Regex.IsMatch(e.Text, "[0-9]");
        }
    }
}
