/*
 * Shows the global channel settings of a GalriNorViewModelBase data context. These are a channel
 * list, an enable switch, and radio buttons that choose raw alerts or one of three normalised
 * volume units. UpdateControls runs on Loaded and on each data-context change; it rebuilds the
 * channel list and sets the radio buttons from the stored alertUnits. GlobalChannelEnable reads
 * and writes channelParam.enable behind a user-permission check. RawNorm_Checked writes the chosen
 * radio option back to alertUnits.
 */
using QuaveTix.ViewModels;
using QuaveTix.ViewModels.Locations;
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using QuaveTix.Helpers;
using System.Windows.Controls.Primitives;
using Telerik.Windows.Controls;
using QuaveTix.Controls;

namespace QuaveTix.Views.ApexConfigView.Settings.Options
{
    /// <summary>
    /// Interaction logic for GlobalChannelsPanel.xaml
    /// </summary>
    public partial class GlobalChannelsPanel : UserControl, INotifyPropertyChanged
    {
        #region Constructor

        public GlobalChannelsPanel()
        {
            InitializeComponent();
            Loaded += OnLoaded;
            DataContextChanged += OnDataContextChanged;
        }
        #endregion

        #region Event Handlers

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            UpdateControls();
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
            {
            UpdateControls();
        }
        #endregion

        #region Private Methods

        private void UpdateControls()
        {
            // Labels '15.0' and '20.0' are removed before indices are assigned, so for labels a,
            // 15.0, b the channels get indices 0 and 1. The query is deferred, so ChannelLabels is
            // read again and new GlobalChannel objects are built each time the list enumerates it.
            GlobalChannelsList.ItemsSource =
                GalriNorViewModel?.Validation.ChannelLabels.Where((channelLabel) => channelLabel != "15.0" && channelLabel != "20.0").Select((channelLabel, channelIndex) => new GlobalChannel(GalriNorViewModel, channelLabel, channelIndex));

            if (GalriNorViewModel?.Settings?.channelParam != null)
            {
                // An alertUnits value other than these four leaves the radio buttons as they were.
                switch (GalriNorViewModel.Settings.channelParam.alertUnits)
                {
                    case "raw":
                        RawNorm_Raw.IsChecked = true;
                        break;
                    case "ft³":
                        RawNorm_Normalized.IsChecked = true;
                        NormalizeUnits_FT3.IsChecked = true;
                        break;
                    case "m³":
                        RawNorm_Normalized.IsChecked = true;
                        NormalizeUnits_M3.IsChecked = true;
                        break;
                    case "L":
                        RawNorm_Normalized.IsChecked = true;
                        NormalizeUnits_L.IsChecked = true;
                        break;
                }
            }

            // Tells bindings to re-read GlobalChannelEnable, because the data context it reads
            // from may have changed.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(GlobalChannelEnable)));
        }

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void OnPropertyChanged(string propertyName, object before, object after)
        {
            PropertyChangedNotificationInterceptor.Intercept(this, () => OnPropertyChanged(propertyName), propertyName, before, after);
        }
        #endregion

        #region Properties

        public bool GlobalChannelEnable
        {
            // False when any link of the Settings.channelParam chain is missing.
            get => GalriNorViewModel?.Settings?.channelParam?.enable ?? false;
            set
            {
                if (GlobalChannelEnable != value)
                {
                    var before = GlobalChannelEnable;

                    if (GalriNorViewModel?.Settings?.channelParam != null)
                    {
                        // Without permission the stored value stays unchanged and a not-authorized
                        // message is shown.
                        if (UserPanel.CanManageUserOptions(GalriNorViewModel))
                        {
                            GalriNorViewModel.Settings.channelParam.enable = value;
                        }
                        else
                        {
                            string message = TryFindResource("UserNotAuthorizedToChangeConfigGlobalChannels") as String;
                            TelerikRadWindowExt.ShowConfirmationDialogOverlay(new ConfirmationDialog { MessageText = message });
                        }
                    }

                    // The value is re-read to get what was actually stored. The notification goes
                    // out even when that equals before, so bindings hear about a refused change
                    // too.
                    var after = GlobalChannelEnable;

                    this.OnPropertyChanged(nameof(GlobalChannelEnable), before, after);
                }
            }
        }

        [SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "")]
        private GalriNorViewModelBase GalriNorViewModel => (DataContext as GalriNorViewModelBase);

        #endregion

        #region Events

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        private void RawNorm_Checked(object sender, RoutedEventArgs e)
        {
            if (GalriNorViewModel?.Settings?.channelParam == null)
                return;

            // Choosing Raw clears all three unit buttons.
            if (sender == RawNorm_Raw)
            {
                GalriNorViewModel.Settings.channelParam.alertUnits = "raw";
                foreach (RadioButton button in new[] { NormalizeUnits_FT3, NormalizeUnits_M3, NormalizeUnits_L })
                    button.IsChecked = false;
                return;
            }
            if (sender == RawNorm_Normalized)
            {
                // Choosing Normalized always resets to ft³ and checks that button, whatever unit
                // was selected before.
                GalriNorViewModel.Settings.channelParam.alertUnits = "ft³";
                NormalizeUnits_FT3.IsChecked = true;
                return;
            }
            // Any other RadioButton is treated as a unit button. The Normalized option is checked
            // as well, and alertUnits comes from the button's Tag, which must be a string or null
            // for the cast to succeed.
            if (sender is RadioButton { } radioButton)
            {
                RawNorm_Normalized.IsChecked = true;
                radioButton.IsChecked = true;
                GalriNorViewModel.Settings.channelParam.alertUnits = (string)radioButton.Tag;
            }
        }
    }
}
