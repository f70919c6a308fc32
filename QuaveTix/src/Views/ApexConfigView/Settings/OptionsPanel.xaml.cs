/*
 * Code-behind for a WPF settings panel that exposes authentication and global-channel switches as
 * bindable properties over the Settings of the GalriNorViewModelBase found in the DataContext, and
 * handles the alert-unit radio buttons and timer pickers directly. Each switch setter runs
 * CanManageUserOptions before writing, shows a ConfirmationDialog overlay when the change is
 * refused or needs confirming, writes the flag into Settings, and then hands the old and current
 * value to OnPropertyChanged. UpdateControls runs on Loaded and on each DataContext change; it
 * rebuilds the channel list, restores the radio buttons from the stored alertUnits and raises
 * PropertyChanged for the six switch properties. RawNorm_Checked and TimePickerChanged write
 * straight into Settings from control events, and TimePickerChanged clamps timer values to fixed
 * bounds.
 */
using QuaveTix.Authentication;
using QuaveTix.Controls;
using QuaveTix.Helpers;
using QuaveTix.ViewModels;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using BrivaTia.v210.Concretes;
using QuaveTix.ViewModels.Users;
using Telerik.Windows.Controls;
using System.ComponentModel;
namespace QuaveTix.Views.ApexConfigView.Settings
{
    /// <summary>
    /// Interaction logic for OptionsPanel.xaml
    /// </summary>
    public partial class OptionsPanel : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Null whenever the DataContext is not an GalriNorViewModelBase. Every property below then
        /// reads false and ignores writes.
        /// </summary>
        private GalriNorViewModelBase GalriNorViewModel => this.DataContext as GalriNorViewModelBase;
        /// <summary>
        /// This is the same authenticationParam the other properties reach, but only when it is the
        /// AuthenticationParam type from BrivaTia.v210; otherwise it is null, and the AD-group,
        /// password-cache and lock-duration settings then read false or are skipped.
        /// </summary>
        public AuthenticationParam AuthenticationParamV210 => GalriNorViewModel?.Settings?.authenticationParam as AuthenticationParam;

        /// <summary>
        /// Turning users on or off needs both the permission check and a Yes answer in a
        /// confirmation overlay; the flag itself is written only inside the dialog callback.
        /// </summary>
        public bool IsUsersEnabled
        {
            #pragma warning disable 0612
            get => GalriNorViewModel?.Settings?.authenticationParam?.enableUsers ?? false;

            set
            {
                // Returning early for an unchanged value means no dialog appears when a binding
                // writes back the value the setting already holds.
                if (IsUsersEnabled == value)
                    return;

                var before = IsUsersEnabled;

                if (GalriNorViewModel?.Settings?.authenticationParam != null && IsUsersEnabled != value)
                {
                    // When permission is refused, only a message is shown and enableUsers is left
                    // as it was.
                    if (!CanManageUserOptions(GalriNorViewModel))
                    {
                        TelerikRadWindowExt.ShowConfirmationDialogOverlay(new ConfirmationDialog
                        {
                            MessageText = (string)TryFindResource("UserNotAuthorizedToChangeConfigUsers")
                        });
                    }
                    else
                    {
                        if (value) // turning from false to true
                        {
                            if (GalriNorViewModel != null)
                            {
                                // Enabling is refused while no user in Users is a local admin; for
                                // example, a list of only ordinary users shows the error and
                                // leaves enableUsers false.
                                if (!GalriNorViewModel.Users.Any(us => us.IsLocalAdmin))
                                {
                                    TelerikRadWindowExt.ShowConfirmationDialogOverlay(new ConfirmationDialog
                                    {
                                        MessageText = (string)TryFindResource("Message_Error_Need_Admin_User")
                                    });
                                    // Reports the unchanged value (before and after are both
                                    // false) before leaving, so the refusal still goes through
                                    // OnPropertyChanged.
                                    OnPropertyChanged(nameof(IsUsersEnabled), before, IsUsersEnabled);
                                    return;
                                }
                            }

                            var confirmationDialog = new ConfirmationDialog(System.Windows.Forms.MessageBoxButtons.YesNo,
                                                                            System.Windows.Forms.MessageBoxIcon.Asterisk)
                                                     {
                                                         MessageText =
                                                             (string)TryFindResource("Message_Confirm_Enable_Users")
                                                     };

                            // The write and its notification sit in the callback, so enableUsers
                            // changes only when the overlay closes with Yes; No leaves the setting
                            // untouched.
                            TelerikRadWindowExt.ShowConfirmationDialogOverlay(confirmationDialog, () =>
                                                                                         {
                                                                                             if (confirmationDialog.Result ==
                                                                                                 System.Windows.Forms.DialogResult.Yes)
                                                                                             {
                                                                                                 GalriNorViewModel.Settings.authenticationParam.enableUsers =
                                                                                                     value;
                                                                                                 PropertyChanged?.Invoke(this,
                                                                                                                         new
                                                                                                                             PropertyChangedEventArgs(nameof(IsUsersEnabled)));
                                                                                             }
                                                                                         });
                        }
                        else
                        {
                            var confirmationDialog = new ConfirmationDialog(System.Windows.Forms.MessageBoxButtons.YesNo,
                                                                            System.Windows.Forms.MessageBoxIcon.Asterisk)
                                                     {
                                                         MessageText =
                                                             (string)TryFindResource("Message_Confirm_Disable_Users")
                                                     };

                            TelerikRadWindowExt.ShowConfirmationDialogOverlay(confirmationDialog, () =>
                                                                                         {
                                                                                             if (confirmationDialog.Result ==
                                                                                             System.Windows.Forms.DialogResult.Yes)
                                                                                             {
                                                                                                 GalriNorViewModel.Settings.authenticationParam.enableUsers =
                                                                                                     value;
                                                                                                 PropertyChanged?.Invoke(this,
                                                                                                                         new
                                                                                                                             PropertyChangedEventArgs(nameof(IsUsersEnabled)));
                                                                                             }
                                                                                         });
                        }
                    }
                }

                // Reached on every path that did not return early, including refusals, and
                // compares against the value as it stands at this point; the confirmed change
                // itself is raised from the callbacks above.
                OnPropertyChanged(nameof(IsUsersEnabled), before, IsUsersEnabled);
            }
#pragma warning restore 0612
        }

        /// <summary>
        /// Reads and writes only through AuthenticationParamV210, so it reads false and ignores
        /// writes when the settings hold another authentication type.
        /// </summary>
        public bool EnableUserADGroups
        {
            get => AuthenticationParamV210?.enableUserADGroups ?? false;
            set
            {
                var before = EnableUserADGroups;
                if (AuthenticationParamV210 != null && EnableUserADGroups != value)
                {
                    if (!CanManageUserOptions(GalriNorViewModel))
                    {
                        TelerikRadWindowExt.ShowConfirmationDialogOverlay(new ConfirmationDialog
                        {
                            MessageText = (string)TryFindResource("UserNotAuthorizedToChangeConfigUsers")
                        });
                    }
                    else
                    {
                        if (value)
                        {
                            // True only when at least one user group has a non-empty adGroups
                            // list; null groups or null lists count as none, and a null UserGroups
                            // makes the test false, so the reminder shows.
                            if (!(GalriNorViewModel?.UserGroups?.Any(userGroup =>
                                                                      userGroup.UserGroup?.adGroups?.Any() ?? false) ?? false))
                            {
                                TelerikRadWindowExt.ShowConfirmationDialogOverlay(new ConfirmationDialog
                                {
                                    MessageText = (string)TryFindResource("Message_Enable_User_AD_Groups_Reminder")
                                });
                            }
                        }

                        // The reminder overlay has no callback, so the flag is written whether or
                        // not any AD groups are configured.
                        AuthenticationParamV210.enableUserADGroups = value;
                        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(EnableUserADGroups)));
                    }
                }

                // Runs whether or not the write happened, handing the old and current value to
                // OnPropertyChanged.
                OnPropertyChanged(nameof(EnableUserADGroups), before, EnableUserADGroups);
            }
        }

        public bool EnableUserPasswordLocalCache
        {
            get => AuthenticationParamV210?.enableUserPasswordLocalCache ?? false;
            set
            {
                var before = EnableUserPasswordLocalCache;
                // Same guard as EnableUserADGroups: no write without settings of the v210 type, an
                // actual change and permission.
                if (AuthenticationParamV210 != null && EnableUserPasswordLocalCache != value)
                {
                    if (!CanManageUserOptions(GalriNorViewModel))
                    {
                        TelerikRadWindowExt.ShowConfirmationDialogOverlay(new ConfirmationDialog
                        {
                            MessageText = (string)TryFindResource("UserNotAuthorizedToChangeConfigUsers")
                        });
                    }
                    else
                    {
                        AuthenticationParamV210.enableUserPasswordLocalCache = value;
                        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(EnableUserPasswordLocalCache)));
                    }
                }

                OnPropertyChanged(nameof(EnableUserPasswordLocalCache), before, EnableUserPasswordLocalCache);
            }
        }

        public bool EnableGuest
        {
            #pragma warning disable 0612
            // Reads authenticationParam through Settings rather than through
            // AuthenticationParamV210, so it does not depend on the v210 type.
            get => GalriNorViewModel?.Settings?.authenticationParam?.enableGuest ?? false;

            set
            {
                var before = EnableGuest;
                if (GalriNorViewModel?.Settings?.authenticationParam != null && EnableGuest != value)
                {
                    if (!CanManageUserOptions(GalriNorViewModel))
                    {
                        TelerikRadWindowExt.ShowConfirmationDialogOverlay(new ConfirmationDialog
                        {
                            MessageText = (string)TryFindResource("UserNotAuthorizedToChangeConfigUsers")
                        });
                    }
                    else
                    {
                        GalriNorViewModel.Settings.authenticationParam.enableGuest = value;
                        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(EnableGuest)));
                    }
                }
                OnPropertyChanged(nameof(EnableGuest), before, EnableGuest);
            }
            #pragma warning restore 0612
        }

        /// <summary>
        /// Uses the same CanManageUserOptions check as the user switches but shows its own refusal
        /// message, and raises no PropertyChanged directly, leaving that to OnPropertyChanged
        /// below.
        /// </summary>
        public bool GlobalChannelEnable
        {
            get => GalriNorViewModel?.Settings?.channelParam?.enable ?? false;
            set
            {
                if (GlobalChannelEnable == value)
                    return;
                var before = GlobalChannelEnable;
                if (GalriNorViewModel?.Settings?.channelParam != null)
                {
                    if (!CanManageUserOptions(GalriNorViewModel))
                    {
                        TelerikRadWindowExt.ShowConfirmationDialogOverlay(new ConfirmationDialog
                        {
                            MessageText = (string)TryFindResource("UserNotAuthorizedToChangeConfigGlobalChannels")
                        });
                    }
                    else
                    {
                        GalriNorViewModel.Settings.channelParam.enable = value;
                    }
                }
                OnPropertyChanged(nameof(GlobalChannelEnable), before, GlobalChannelEnable);
            }
        }

        /// <summary>
        /// Returns true when the current session has ConfigureInstrumentUsers and either nobody is
        /// logged into the view model or the user marked IsLoggedInUser is a local admin; every
        /// other case falls back to the options edit permission. For example, with the permission
        /// present and the logged-in user in Users but not a local admin, the result is the edit
        /// flag; with the permission present and LoggedInUser null, it is true. A logged-in user
        /// missing from Users counts as not a local admin.
        /// </summary>
        public static bool CanManageUserOptions(GalriNorViewModelBase viewModel)
        {
            if (!AuthenticationService.Current.CheckPermission(UserPermissions.ConfigureInstrumentUsers) ||
                (viewModel.LoggedInUser != null &&
                 !(viewModel.Users.FirstOrDefault(user => user.IsLoggedInUser)?.IsLocalAdmin ?? false)))
            {
                // Comparing with true turns a null anywhere in the permission chain into false.
                return viewModel.LoggedInUserPermissions?
                                .settingScreenPermissions?.instrument?.options?.edit == true;
            }

            return true;
        }

        public OptionsPanel()
        {
            InitializeComponent();

            // Both events lead to UpdateControls: Loaded covers the first display, and
            // DataContextChanged covers a view model swapped in later.
            Loaded += OnLoaded;
            DataContextChanged += OnDataContextChanged;
        }
        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            UpdateControls();
        }
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            UpdateControls();
        }
        private void UpdateControls()
        {
            // The data-tag header and panel are shown only when the output settings carry
            // csvFormatOptions.
            var showUserTag = GalriNorViewModel?.Settings?.outputParam?.csvFormatOptions != null;

            // Labels "15.0" and "20.0" are dropped before Select numbers the rest, so indexes
            // count only the kept labels; for example, ["10.0","15.0","25.0"] gives "10.0" index 0
            // and "25.0" index 1. Without a view model the list source becomes null.
            GlobalChannelsList.ItemsSource =
                GalriNorViewModel?.Validation.ChannelLabels.Where(channelLabel => channelLabel != "15.0" && channelLabel != "20.0")
                               .Select((channelLabel, channelIndex) =>
                                           new GlobalChannel(GalriNorViewModel, channelLabel, channelIndex));

            //Set the Normalized and unit radio buttons
            if (GalriNorViewModel?.Settings?.channelParam != null)
            {
                // Only the four listed unit strings set radio buttons; any other alertUnits value
                // leaves the buttons as they were.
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
            // Hidden, unlike Collapsed, keeps the layout space these elements take.
            HeaderDataTags.Visibility = DataTagPanel.Visibility = showUserTag ? Visibility.Visible : Visibility.Hidden;

            // The properties hold no values of their own and read through DataContext on every
            // get, so these notifications make bindings re-read them from the current view model.
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(AuthenticationParamV210)));
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsUsersEnabled)));
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(EnableUserADGroups)));
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(EnableUserPasswordLocalCache)));
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(EnableGuest)));
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(GlobalChannelEnable)));

        }
        /// <summary>
        /// Shared by the Raw and Normalized buttons and the unit buttons; the sender decides which
        /// branch runs, and nothing happens without channel settings.
        /// </summary>
        private void RawNorm_Checked(object sender, RoutedEventArgs e)
        {
            if (GalriNorViewModel?.Settings?.channelParam == null)
            {
                return;
            }

            if (sender == RawNorm_Raw)
            {
                GalriNorViewModel.Settings.channelParam.alertUnits = "raw";

                // Clears every unit button so no unit stays selected while raw is chosen.
                foreach (var r in new[] { NormalizeUnits_FT3, NormalizeUnits_M3, NormalizeUnits_L })
                {
                    r.IsChecked = false;
                }
            }
            else if (sender == RawNorm_Normalized)
            {
                // Choosing Normalized without a unit defaults to ft³ and checks the matching
                // button.
                GalriNorViewModel.Settings.channelParam.alertUnits = "ft³";
                NormalizeUnits_FT3.IsChecked = true;
            }
            else
            {
                if (sender is System.Windows.Controls.RadioButton rb)
                {
                    // Checking Normalized, when it was not already checked, can re-enter this
                    // handler through the branch above and write ft³; the tag value is assigned
                    // last, so the chosen unit wins.
                    RawNorm_Normalized.IsChecked = true;
                    rb.IsChecked = true;
                    // The unit button's Tag holds the unit string stored in alertUnits.
                    GalriNorViewModel.Settings.channelParam.alertUnits = (string)(rb.Tag);
                }
            }
        }
        /// <summary>
        /// Handles value changes from the timer pickers: a cleared picker stores 0, and a set value
        /// is pulled back into its allowed range, with the picker refreshed from the binding after
        /// each adjustment.
        /// </summary>
        private void TimePickerChanged(object sender, Telerik.Windows.Controls.TimeSpanPicker.ValueChangedEventArgs e)
        {
            // A cleared picker gives no value; the matching setting is reset to 0, and account
            // lock duration is reset only when the v210 authentication type is present.
            if (!e.NewValue.HasValue && GalriNorViewModel != null)
            {
                if (sender.Equals(TimerPickerTimeout))
                {
                    GalriNorViewModel.Settings.timeoutParam.timer = 0;
                }
                else if (sender.Equals(SampleTimerPicker))
                {
                    GalriNorViewModel.Settings.zeroCountParam.timer = 0;
                }
                else if (sender.Equals(DelayTimePicker))
                {
                    GalriNorViewModel.Settings.zeroCountParam.delayTimer = 0;
                }
                else if (sender.Equals(TimerPickerAccountLockDuration) && AuthenticationParamV210 != null)
                {
                    AuthenticationParamV210.accountLockDuration = 0;
                }

                // Pushes the stored value back into the picker so it shows that value instead of
                // staying empty.
                var bindingExpression = BindingOperations.GetBindingExpression(sender as RadTimeSpanPicker, RadTimeSpanPicker.ValueProperty);
                bindingExpression.UpdateTarget();
            }

            if (GalriNorViewModel != null)
            {
                if (sender is RadTimeSpanPicker rsp)
                {
                    if (e.NewValue.HasValue)
                    {
                        if (rsp == TimerPickerTimeout)
                        {
                            // The session timeout is at least 60 seconds; entering 00:00:30 stores
                            // 60, and the refreshed picker shows 00:01:00.
                            if (e.NewValue.Value.TotalSeconds < 60)
                            {
                                GalriNorViewModel.Settings.timeoutParam.timer = 60;
                                rsp.GetBindingExpression(RadTimeSpanPicker.ValueProperty).UpdateTarget();
                            }
                        }
                        else if (rsp == SampleTimerPicker)
                        {
                            // The sample timer is kept between 6 seconds and 1 hour; 00:00:03
                            // stores 6, 01:30:00 (TotalHours 1.5) stores 3600, and values in
                            // between are not touched here.
                            if (e.NewValue.Value.TotalSeconds < 6)
                            {
                                GalriNorViewModel.Settings.zeroCountParam.timer = 6;
                                rsp.GetBindingExpression(RadTimeSpanPicker.ValueProperty).UpdateTarget();
                            }
                            else if (e.NewValue.Value.TotalHours > 1)
                            {
                                GalriNorViewModel.Settings.zeroCountParam.timer =
                                    (int)TimeSpan.FromHours(1).TotalSeconds;
                                rsp.GetBindingExpression(RadTimeSpanPicker.ValueProperty).UpdateTarget();
                            }
                        }
                        else if (rsp == TimerPickerAccountLockDuration && AuthenticationParamV210 != null)
                        {
                            // Account lock duration is at least 300 seconds; entering 00:02:00
                            // stores 300, shown as 00:05:00.
                            if (e.NewValue.Value.TotalSeconds < 300)
                            {
                                AuthenticationParamV210.accountLockDuration = 300;
                                rsp.GetBindingExpression(RadTimeSpanPicker.ValueProperty).UpdateTarget();
                            }
                        }
                    }

                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged directly; the interceptor overload below passes this as its
        /// callback.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void OnPropertyChanged(string propertyName, object before, object after)
        {
            // Leaves whether and when PropertyChanged is raised to
            // PropertyChangedNotificationInterceptor, which receives the raising callback together
            // with the name and both values.
            PropertyChangedNotificationInterceptor.Intercept(this,
                                                             () => OnPropertyChanged(propertyName),
                                                             propertyName,
                                                             before,
                                                             after);
        }
    }
}
