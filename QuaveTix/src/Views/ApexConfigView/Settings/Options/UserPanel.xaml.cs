/*
 * Code-behind for a settings panel that exposes user-authentication switches (users, AD groups,
 * local password cache, guest access) and two time pickers as bindable properties over the view
 * model held in DataContext. Each getter reads a flag from the settings' authentication
 * parameters. Each setter skips unchanged values, checks CanManageUserOptions, shows a dialog when
 * the change is refused or needs confirmation, and then writes the flag and raises PropertyChanged
 * itself. Because every value is read through DataContext, the panel re-raises change
 * notifications whenever it loads or its DataContext changes. The time-picker handler writes zero
 * for a cleared picker, raises values below a minimum up to that minimum, and reloads the picker
 * from the model.
 */
namespace QuaveTix.Views.ApexConfigView.Settings.Options
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using QuaveTix.Authentication;
    using BrivaTia.v200;
    using System.ComponentModel;
    using System.Windows.Forms;
    using QuaveTix.Controls;
    using Telerik.Windows.Controls.TimeSpanPicker;
    using Telerik.Windows.Data;
    using QuaveTix.ViewModels;
    using BrivaTia.v210.Concretes;
    using System.Linq;
    using QuaveTix.Helpers;

    /// <summary>
    /// Interaction logic for UserPanel.xaml
    /// </summary>
    public partial class UserPanel : System.Windows.Controls.UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Decides whether the current user may change these options. The fast path returns true
        /// only when the ConfigureInstrumentUsers permission is held and either nobody is logged in
        /// or the Users entry marked IsLoggedInUser is a local admin. A missing entry counts as not
        /// an admin, because its null IsLocalAdmin is not true. In every other case the answer
        /// comes from the setting-screen instrument options edit permission, where any null link in
        /// that chain yields false.
        /// </summary>
        public static bool CanManageUserOptions(GalriNorViewModelBase viewModel)
        {
            if(AuthenticationService.Current.CheckPermission(UserPermissions.ConfigureInstrumentUsers) == false
                || (viewModel.LoggedInUser != null && viewModel.Users.FirstOrDefault(user => user.IsLoggedInUser)?.IsLocalAdmin != true))
            {
                return viewModel.LoggedInUserPermissions?.settingScreenPermissions?.instrument?.options?.edit == true;
            }

            return true;
        }

        /// <summary>
        /// Typed view of the authentication parameters. It is null when the chain is null or the
        /// object is not the v210 type, which makes the AD-group and password-cache properties read
        /// false and ignore writes.
        /// </summary>
        public BrivaTia.v210.Concretes.AuthenticationParam AuthenticationParamV210 => this?.GalriNorViewModel?.Settings?.authenticationParam as BrivaTia.v210.Concretes.AuthenticationParam;

        public UserPanel() : base()
        {
            this.InitializeComponent();
            // Both events lead to UpdateControls, so bindings re-read the properties once the
            // panel is shown and after every DataContext swap.
            this.Loaded += this.OnLoaded;
            this.DataContextChanged += this.OnDataContextChanged;
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            this.UpdateControls();
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            this.UpdateControls();
        }

        /// <summary>
        /// The panel keeps no state of its own for these five properties, so raising
        /// PropertyChanged for each is how bindings learn that a new view model is in place.
        /// </summary>
        private void UpdateControls()
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(this.AuthenticationParamV210)));
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(this.IsUsersEnabled)));
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(this.EnableUserADGroups)));
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(this.EnableUserPasswordLocalCache)));
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(this.EnableGuest)));
        }

        public bool IsUsersEnabled
        {
            get
            {
                // Reads true only when enableUsers is true; any null in the chain reads as false.
                return this.GalriNorViewModel?.Settings?.authenticationParam?.enableUsers == true;
            }
            set
            {
                // Unchanged values and a missing parameter object end here without any dialog.
                if (this.IsUsersEnabled == value || this.GalriNorViewModel?.Settings?.authenticationParam == null)
                {
                    return;
                }

                // A refusal only shows a message; the flag is left untouched and no notification
                // is raised.
                if (!CanManageUserOptions(this.GalriNorViewModel))
                {
                    TelerikRadWindowExt.ShowConfirmationDialogOverlay(new ConfirmationDialog
                    {
                        MessageText = (string)this.TryFindResource("UserNotAuthorizedToChangeConfigUsers")
                    });
                }
                else if (value)
                {
                    if(this.GalriNorViewModel != null)
                    {
                        // Enabling users is blocked unless at least one entry in Users is a local
                        // admin. For example, a list holding only ordinary users shows the error
                        // and returns before any confirmation is asked.
                        if (this.GalriNorViewModel.Users.Any(us => us.IsLocalAdmin) == false)
                        {
                            TelerikRadWindowExt.ShowConfirmationDialogOverlay(new ConfirmationDialog
                            {
                                MessageText = (string)this.TryFindResource("Message_Error_Need_Admin_User"),
                            });

                            return;
                        }
                    }

                    ConfirmationDialog confirmationDialog = new ConfirmationDialog(MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk){
                        MessageText = (string) this.TryFindResource("Message_Confirm_Enable_Users"),
                    };

                    // The flag is written only inside this callback and only when the dialog
                    // result is Yes. Choosing No leaves enableUsers as it was, and PropertyChanged
                    // is raised only for an accepted change.
                    TelerikRadWindowExt.ShowConfirmationDialogOverlay(confirmationDialog, () =>
                    {
                        if(confirmationDialog.Result == DialogResult.Yes)
                        {
                            this.GalriNorViewModel.Settings.authenticationParam.enableUsers = value;

                            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(this.IsUsersEnabled)));
                        }
                    });
                }
                else
                {
                    // Disabling has no admin precondition but still needs a Yes in the same
                    // confirmation pattern.
                    ConfirmationDialog confirmationDialog = new ConfirmationDialog(MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk){
                        MessageText = (string) this.TryFindResource("Message_Confirm_Disable_Users"),
                    };

                    TelerikRadWindowExt.ShowConfirmationDialogOverlay(confirmationDialog, () =>
                    {
                        if(confirmationDialog.Result == DialogResult.Yes)
                        {
                            this.GalriNorViewModel.Settings.authenticationParam.enableUsers = value;

                            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(this.IsUsersEnabled)));
                        }
                    });
                }
            }
        }

        /// <summary>
        /// This flag exists only on the v210 parameters, so it reads false for any other version.
        /// </summary>
        public bool EnableUserADGroups
        {
            get
            {
                return this.AuthenticationParamV210?.enableUserADGroups == true;
            }
            set
            {
                if (this.EnableUserADGroups == value || this.AuthenticationParamV210 == null)
                {
                    return;
                }

                if (!CanManageUserOptions(this.GalriNorViewModel))
                {
                    TelerikRadWindowExt.ShowConfirmationDialogOverlay(new ConfirmationDialog
                    {
                        MessageText = (string)this.TryFindResource("UserNotAuthorizedToChangeConfigUsers")
                    });
                }
                else
                {
                    if(value)
                    {
                        // When enabling and no user group has at least one AD group (for example,
                        // an empty UserGroups list, or groups whose adGroups are null or empty), a
                        // reminder is shown. The flag is still set below, because this branch does
                        // not return.
                        if(this.GalriNorViewModel?.UserGroups?.Any(userGroup => userGroup.UserGroup?.adGroups?.Any() == true) != true)
                        {
                            TelerikRadWindowExt.ShowConfirmationDialogOverlay(new ConfirmationDialog{
                                MessageText = (string)this.TryFindResource("Message_Enable_User_AD_Groups_Reminder"),
                            });
                        }
                    }

                    this.AuthenticationParamV210.enableUserADGroups = value;

                    this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(this.EnableUserADGroups)));
                }
            }
        }

        /// <summary>
        /// Stored only on the v210 parameters. After the permission check, the setter applies the
        /// change directly, with no confirmation.
        /// </summary>
        public bool EnableUserPasswordLocalCache
        {
            get
            {
                return this.AuthenticationParamV210?.enableUserPasswordLocalCache == true;
            }
            set
            {
                if (this.EnableUserPasswordLocalCache == value || this.AuthenticationParamV210 == null)
                {
                    return;
                }

                if (!CanManageUserOptions(this.GalriNorViewModel))
                {
                    TelerikRadWindowExt.ShowConfirmationDialogOverlay(new ConfirmationDialog
                    {
                        MessageText = (string)this.TryFindResource("UserNotAuthorizedToChangeConfigUsers")
                    });
                }
                else
                {
                    this.AuthenticationParamV210.enableUserPasswordLocalCache = value;

                    this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(this.EnableUserPasswordLocalCache)));
                }
            }
        }

        /// <summary>
        /// Unlike the two properties above, guest access lives on the base authentication
        /// parameters, so it works whatever parameter version is loaded.
        /// </summary>
        public bool EnableGuest
        {
            get
            {
                return this.GalriNorViewModel?.Settings?.authenticationParam?.enableGuest == true;
            }
            set
            {
                if (this.EnableGuest == value || this.GalriNorViewModel?.Settings?.authenticationParam == null)
                {
                    return;
                }

                if (!CanManageUserOptions(this.GalriNorViewModel))
                {
                    TelerikRadWindowExt.ShowConfirmationDialogOverlay(new ConfirmationDialog
                    {
                        MessageText = (string)this.TryFindResource("UserNotAuthorizedToChangeConfigUsers")
                    });
                }
                else
                {
                    this.GalriNorViewModel.Settings.authenticationParam.enableGuest = value;

                    this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(this.EnableGuest)));
                }
            }
        }

        /// <summary>
        /// Raised by UpdateControls and by each setter after a value is actually written.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Null when DataContext is not a GalriNorViewModelBase. Every getter then reads false and
        /// every setter returns at its guard.
        /// </summary>
        QuaveTix.ViewModels.GalriNorViewModelBase GalriNorViewModel
        {
            get { return (this.DataContext as QuaveTix.ViewModels.GalriNorViewModelBase); }
        }

        /// <summary>
        /// Handles value changes for both time pickers. The first block covers a cleared picker;
        /// the second enforces minimum durations on entered values.
        /// </summary>
        private void TimePickerChanged(object sender, ValueChangedEventArgs e)
        {
            if (!e.NewValue.HasValue && (this.GalriNorViewModel != null))
            {
                // A cleared timeout becomes 0 in the model, and the account lock duration is
                // zeroed only when v210 parameters exist. Either way, the picker is then reloaded
                // from its binding.
                if ((sender.Equals(this.TimerPickerTimeout)))
                {
                    this.GalriNorViewModel.Settings.timeoutParam.timer = 0;
                }
                else if (sender.Equals(this.TimerPickerAccountLockDuration) && (this.AuthenticationParamV210 != null))
                {
                    this.AuthenticationParamV210.accountLockDuration = 0;
                }

                (sender as Telerik.Windows.Controls.RadTimeSpanPicker).GetBindingExpression(Telerik.Windows.Controls.RadTimeSpanPicker.ValueProperty).UpdateTarget();
            }

            if (this.GalriNorViewModel != null)
            {
                if (sender is Telerik.Windows.Controls.RadTimeSpanPicker picker)
                {
                    // Only non-null values are clamped, so a picker cleared above keeps its field
                    // at 0 for this call.
                    if (e.NewValue.HasValue)
                    {
                        if (picker == this.TimerPickerTimeout)
                        {
                            // Timeouts under one minute are raised to 60, matching the seconds
                            // comparison. For example, 30 seconds entered gives timer = 60, and
                            // UpdateTarget reloads the picker from that model value.
                            if (e.NewValue.Value.TotalSeconds < 60)
                            {
                                this.GalriNorViewModel.Settings.timeoutParam.timer = 60;
                                picker.GetBindingExpression(Telerik.Windows.Controls.RadTimeSpanPicker.ValueProperty).UpdateTarget();
                            }
                        }
                        else if (picker == this.TimerPickerAccountLockDuration && (this.AuthenticationParamV210 != null))
                        {
                            // Account lock durations under five minutes are raised to 300. For
                            // example, 2 minutes (120 s) becomes 300, while values of 300 s or
                            // more are kept as entered.
                            if (e.NewValue.Value.TotalSeconds < 300)
                            {
                                this.AuthenticationParamV210.accountLockDuration = 300;
                                picker.GetBindingExpression(Telerik.Windows.Controls.RadTimeSpanPicker.ValueProperty).UpdateTarget();
                            }
                        }
                    }
                }
            }
        }
    }
}
