/*
 * A WPF panel that manages the users of the IGalriNorViewModel in its DataContext. Users are added
 * through a modal UserWindow, deleted from the grid selection after checks and a confirmation,
 * given new passwords, or copied from the Users table of ConfigDbContext. The grid's own add
 * action and the Add button both go through AddUser. Cloning always passes through the list
 * overload of UpsertAppUsers, which validates the users and asks about name conflicts, and then
 * the three-argument overload, which creates or overwrites user view models. The add path and the
 * clone path both enforce a cap of 250 users.
 */
namespace QuaveTix.Views.ApexConfigView.Users
{
    #region Using

    using Database.Model;
    using Microsoft.EntityFrameworkCore;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Forms;
    using QuaveTix.Controls;
    using QuaveTix.Helpers;
    using QuaveTix.ViewModels;
    using QuaveTix.ViewModels.Users;
    using QuaveTix.Views.ApexConfigView.Users;
    using Telerik.Windows.Controls;
    using Telerik.Windows.Controls.GridView;
    using Telerik.Windows.Data;

    #endregion

    public partial class UsersPanelV200 : System.Windows.Controls.UserControl, INotifyPropertyChanged
    {
        #region Constructors

        public UsersPanelV200()
        {
            InitializeComponent();

            // Handling AddingNewDataItem sends the grid's built-in new-row action into the same
            // dialog flow as the Add button.
            UsersGridView.AddingNewDataItem += AddingNewDataItem;
            DataContextChanged += OnDataContextChanged;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Registered with a null default, so SelectedItem is null until a user is chosen or
        /// created.
        /// </summary>
        public static readonly DependencyProperty SelectedItemProperty =
            DependencyProperty.Register(nameof(SelectedItem), typeof(object), typeof(UsersPanelV200), new PropertyMetadata(null));

        public object SelectedItem
        {
            get => GetValue(SelectedItemProperty);
            set
            {
                // Returning early on an equal value means no change notification is raised when
                // nothing changed.
                if (Equals(SelectedItem, value))
                {
                    return;
                }

                // The old value is captured before SetValue and the new one read back after it, so
                // both can be passed to the interceptor.
                var before = SelectedItem;
                SetValue(SelectedItemProperty, value);
                var after = SelectedItem;

                OnPropertyChanged(nameof(SelectedItem), before, after);
            }
        }

        /// <summary>
        /// Opens a new ConfigDbContext on every read and asks whether any row exists in Users. The
        /// result is not cached, so bindings see a fresh value whenever PropertyChanged is raised
        /// for this property.
        /// </summary>
        public bool IsAnyExistingAppUsers
        {
            get
            {
                using (var dbContext = new ConfigDbContext())
                {
                    var currentAppUsers = dbContext.Users;
                    return currentAppUsers.Any();
                }
            }
        }

        /// <summary>
        /// This is null when the DataContext is of any other type.
        /// </summary>
        private IGalriNorViewModel GalriNorViewModel => DataContext as IGalriNorViewModel;

        #endregion Properties

        #region EventHandlers

        private void AddingNewDataItem(object sender, GridViewAddingNewEventArgs e)
        {
            // Cancelling stops the grid from inserting its own blank row. AddUser builds the user
            // instead and adds it only after confirmation.
            e.Cancel = true;

            AddUser();
        }

        private void AddUser()
        {
            // With 250 or more users the add is refused, and the limit is formatted into the error
            // message.
            if (GalriNorViewModel.Users.Count >= 250)
            {
                var confirmationDialog = new ConfirmationDialog
                {
                    MessageText = string.Format(this.TryFindResource("Message_Error_Max_Users") as string,
                        250),
                };

                confirmationDialog.ShowConfirmationDialogOverlay();

                return;
            }

            // Calculate user number
            var newUserNumber = GalriNorViewModel.Users.Max(u => u.UserNumber).GetValueOrDefault() + 1;
            // The number computed above is the highest UserNumber plus one. With numbers 1, 4 and
            // 7 the new user gets 8. If the list is empty or every number is null, Max gives null,
            // GetValueOrDefault gives 0, and the new user gets 1. The new user is given every
            // current location number.
            var locationNumbers = GalriNorViewModel.Locations.Items.Select(x => x.LocationNumber);
            // The view model is only a draft until the dialog returns true, and its account type
            // is set to "local".
            var newUser = new UserViewModelV200(
                new BrivaTia.v200.Concretes.User(null, null, null, 3, null, null, newUserNumber, "", "",
                    locationNumbers, null, null, "userGenerated")
                {
                    accountType = "local",
                },
                GalriNorViewModel);

            var addUserWindow = new UserWindow(GalriNorViewModel)
            {
                DataContext = newUser,
                Header = this.TryFindResource("Window_Title_New_User"),
            };

            addUserWindow.ShowDialogWithParent(this);

            // A null DialogResult means the window was closed and false means it was cancelled.
            // Only true creates the user.
            if (!addUserWindow.DialogResult.HasValue)
            {
                // If value is null, Window was closed
                return;
            }

            if (addUserWindow.DialogResult.Value)
            {
                // After creation the new user is selected and scrolled into view so it is visible
                // in the grid.
                GalriNorViewModel.CreateUser(newUser);

                SelectedItem = newUser;
                UsersGridView.ScrollIntoView(SelectedItem);
            }
        }

        private void OnAdd(object sender, RoutedEventArgs e)
        {
            AddUser();
        }

        private void OnDelete(object sender, RoutedEventArgs e)
        {
            // With nothing selected there is nothing to delete and no dialog is shown.
            if (UsersGridView.SelectedItems.Count == 0)
            {
                return;
            }

            // Check if this will delete all of the local admins
            if (GalriNorViewModel.Users.FirstOrDefault(u => u.IsLocalAdmin && !UsersGridView.SelectedItems.Contains(u)) == null
                && GalriNorViewModel.Settings.authenticationParam.enableUsers)
            {
                // This error is shown only when user accounts are enabled in the authentication
                // settings and no local admin would remain outside the selection.
                var errorDialog = new ConfirmationDialog
                {
                    MessageText = this.TryFindResource("Message_Error_Delete_All_Local_Admins") as string,
                };

                errorDialog.ShowConfirmationDialogOverlay();

                return;
            }

            // One selected user is named by username. Several are described as their count
            // followed by the Header_Users resource text.
            var userIdentifiers = UsersGridView.SelectedItems.Count == 1
                ? ((IUserViewModel)UsersGridView.SelectedItems.Single()).Username
                : $"{UsersGridView.SelectedItems.Count} {this.TryFindResource("Header_Users")}";
            var messageText = string.Format(this.TryFindResource("Message_Generic_Delete_Confirmation") as string,
                userIdentifiers);

            var confirmationDialog = new ConfirmationDialog(MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk)
            {
                MessageText = messageText,
            };

            // The callback runs once the dialog closes, and any answer other than Yes leaves every
            // user in place.
            confirmationDialog.ShowConfirmationDialogOverlay(() =>
            {
                if (confirmationDialog.Result != DialogResult.Yes)
                {
                    return;
                }

                // The selection is copied into a list so the loop does not run over the live
                // SelectedItems, which deleting users may change.
                var selectedUsers = UsersGridView.SelectedItems
                    .Cast<IUserViewModel>()
                    .ToList();

                foreach (var selectedUser in selectedUsers)
                {
                    // The logged-in user is skipped with an error, while the other selected users
                    // are still deleted.
                    if (selectedUser.IsLoggedInUser)
                    {
                        var errorDialog = new ConfirmationDialog
                        {
                            MessageText = string.Format(this.TryFindResource("Message_Error_Delete_Self") as string, userIdentifiers),
                        };

                        errorDialog.ShowConfirmationDialogOverlay();

                        continue;
                    }

                    GalriNorViewModel.DeleteUser(selectedUser);
                }
            });

        }

        private void OnDataContextChanged(Object sender, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            // Unhook Validation
            if (dependencyPropertyChangedEventArgs.OldValue is IGalriNorViewModel oldZViewModel && oldZViewModel.Users != null)
            {
                // The Cast requires every user to be a ValidationViewModel, otherwise an
                // InvalidCastException is thrown. Validation is switched off on the users of the
                // outgoing view model.
                foreach (var changedUser in oldZViewModel.Users.Cast<ValidationViewModel>())
                {
                    changedUser.EnableValidation = false;
                }
            }

            // Hook in validation
            if (dependencyPropertyChangedEventArgs.NewValue is IGalriNorViewModel newZViewModel && newZViewModel.Users != null)
            {
                foreach (var changedUser in newZViewModel.Users.Cast<ValidationViewModel>())
                {
                    changedUser.EnableValidation = true;
                }
            }

            // Set filters on the grid
            if (!UsersGridView.FilterDescriptors.Any())
            {
                // Filter out system generated users, which have a UserNumber of -1.
                UsersGridView.FilterDescriptors.Add(new FilterDescriptor("UserNumber", FilterOperator.IsNotEqualTo, -1));
            }

            // Raising this makes bindings re-query the database for IsAnyExistingAppUsers after
            // the view model changes.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsAnyExistingAppUsers)));
        }

        #endregion EventHandlers

        #region Events

        #region INotifyPropertyChanged Support

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName fills in the calling member's name when no name is passed.
        /// </summary>
        protected void NotifyPropertyChanged([CallerMemberName] String propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void OnPropertyChanged(string propertyName, object before, object after)
        {
            Action onPropertyChanged = () => NotifyPropertyChanged(propertyName);
            // The notification is handed to the interceptor together with the old and new values
            // rather than being raised directly.
            PropertyChangedNotificationInterceptor.Intercept(this, onPropertyChanged, propertyName, before, after);
        }

        #endregion INotifyPropertyChanged Support

        #endregion Events

        private void PasswordButton_OnClick(object sender, RoutedEventArgs e)
        {
            // This only acts for a RadButton whose row DataContext is a UserViewModelV200.
            if (!(sender is RadButton button) || !(button.DataContext is UserViewModelV200 existingUser))
                return;

            // A throwaway view model with no parent collects the new password. The existing user
            // is changed only when the control reports PasswordSetSuccessfully.
            var tempUserViewModel = new UserViewModelV200(
                new BrivaTia.v200.Concretes.User(null, null, null, 3, null, null, null, "", "",
                    null, null, null, "userGenerated"),
                null);
            var control = new SetPasswordControl { DataContext = tempUserViewModel };
            control.ShowOverlay(() =>
            {
                if (control.PasswordSetSuccessfully)
                    existingUser.SetPassword(tempUserViewModel.Password, true);
            });
        }

        private void CloneSingleAppUser_OnClick(object sender, RoutedEventArgs e)
        {
            var appUserSelectionWindow = new AppUserSelectionWindow();
            appUserSelectionWindow.ShowDialogWithParent(this);

            // Nothing is imported if the window was cancelled or closed, or if no User was
            // selected.
            if (!appUserSelectionWindow.DialogResult.GetValueOrDefault()
                || !(appUserSelectionWindow.UsersGridView.SelectedItem is User selectedAppUser))
                return;

            UpsertAppUsers(new List<User> { selectedAppUser });
        }

        private void CloneAllAppUsers_OnClick(object sender, RoutedEventArgs e)
        {
            // The Yes/No dialog guards against importing the whole Users table by accident.
            var confirmationDialog = new ConfirmationDialog(MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk)
            {
                MessageText = this.TryFindResource("Message_Clone_App_Users") as string
            };

            confirmationDialog.ShowConfirmationDialogOverlay(() =>
            {
                if (confirmationDialog.Result != DialogResult.Yes)
                    return;

                using (var dbContext = new ConfigDbContext())
                {
                    // AsNoTracking loads read-only rows, and ToList materialises them before the
                    // context is disposed.
                    var appUsersToImport = dbContext.Users.AsNoTracking().ToList();
                    UpsertAppUsers(appUsersToImport);
                }
            });
        }

        private void UpsertAppUsers(IList<User> appUsersToImport)
        {
            // Any username longer than 16 characters aborts the whole import, and the dialog lists
            // every such name.
            var usernamesTooLong = appUsersToImport.Where(u => u.Username.Length > 16).Select(u => u.Username)
                .ToList();
            if (usernamesTooLong.Any())
            {
                var confirmationDialog = new ConfirmationDialog
                {
                    MessageText = string.Format(this.FindResource("Message_Too_Long_Usernames") as string,
                        string.Join(", ", usernamesTooLong)),
                };

                confirmationDialog.ShowConfirmationDialogOverlay();

                return;
            }

            // Usernames are compared case-insensitively. ToDictionary throws if two imported users
            // share a name that differs only by case.
            var appUsersUsernameDictionary = appUsersToImport.ToDictionary(appUser => appUser.Username, appUser => true, StringComparer.OrdinalIgnoreCase);
            // Existing users whose username matches an imported one, ignoring case, count as
            // conflicts.
            var conflictingUsernames = GalriNorViewModel.Users.Cast<UserViewModelV200>()
                .Where(instrumentUser => appUsersUsernameDictionary.ContainsKey(instrumentUser.Username))
                .ToDictionary(instrumentUser => instrumentUser.Username, instrumentUser => instrumentUser, StringComparer.OrdinalIgnoreCase);

            // For example, importing 10 users of which 3 conflict adds 7 new users. With 245
            // existing users that makes 252, which exceeds 250 and is refused, while exactly 250
            // is allowed.
            var newUsersCount = appUsersToImport.Count - conflictingUsernames.Count;
            if (GalriNorViewModel.Users.Count + newUsersCount > 250)
            {
                var confirmationDialog = new ConfirmationDialog
                {
                    MessageText = string.Format(this.TryFindResource("Message_Clone_App_Users_Exceeds_Max") as string, 250),
                };

                confirmationDialog.ShowConfirmationDialogOverlay();
                return;
            }

            // On conflict, Yes overwrites the matching users, and any other answer still imports
            // the non-conflicting users but leaves the matching ones unchanged.
            if (conflictingUsernames.Any())
            {
                var confirmationDialog = new ConfirmationDialog(MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk)
                {
                    MessageText = string.Format(
                        this.TryFindResource("Message_Confirm_Overwrite_Instrument_Users") as string,
                        string.Join(", ", conflictingUsernames.Keys))
                };

                confirmationDialog.ShowConfirmationDialogOverlay(() =>
                    UpsertAppUsers(appUsersToImport, confirmationDialog.Result == DialogResult.Yes, conflictingUsernames));
                return;
            }

            UpsertAppUsers(appUsersToImport, false, conflictingUsernames);
        }

        /// <summary>
        /// Creates a user view model for each non-conflicting imported user, then copies the app
        /// user's fields onto it or onto an overwritten conflicting user.
        /// </summary>
        private void UpsertAppUsers(IEnumerable<User> appUsersToImport, bool overwriteConflictingUsers, Dictionary<string, UserViewModelV200> conflictingUsernames)
        {
            // The location numbers are materialised once and shared by every new user in this
            // import.
            var locationCache = GalriNorViewModel.Locations.Items.Select(x => x.LocationNumber).ToList();

            // Sorting on a boolean in descending order processes local admin accounts before all
            // other accounts.
            foreach (var appUser in appUsersToImport.OrderByDescending(appUser => appUser.IsAdmin && appUser.AccountType == "local"))
            {
                UserViewModelV200 placeHolderUser = null;

                if (conflictingUsernames.ContainsKey(appUser.Username))
                {
                    if (overwriteConflictingUsers)
                        placeHolderUser = conflictingUsernames[appUser.Username];
                }
                else
                {
                    // Max is recomputed for each imported user, so each new number depends on what
                    // Users holds after the previous CreateUser call.
                    var newUserNumber = GalriNorViewModel.Users.Max(u => u.UserNumber).GetValueOrDefault() + 1;
                    placeHolderUser = new UserViewModelV200(
                        new BrivaTia.v200.Concretes.User(null, null, null, 3, null, null, newUserNumber, "", "",
                            locationCache, null, null, "userGenerated"),
                        GalriNorViewModel);

                    GalriNorViewModel.CreateUser(placeHolderUser);
                }

                // The user is null only for a conflicting name when overwriting was declined, and
                // then that app user is skipped.
                if (placeHolderUser != null)
                {
                    placeHolderUser.Username = appUser.Username;
                    placeHolderUser.AccountType = appUser.AccountType;
                    placeHolderUser.Email = appUser.Email;
                    placeHolderUser.FirstName = appUser.FirstName;
                    placeHolderUser.LastName = appUser.LastName;
                    placeHolderUser.Level = appUser.Level;
                    // The stored hash and salt are written straight onto the wrapped User instead
                    // of going through SetPassword as the password button does.
                    placeHolderUser.User.password = appUser.HashedPassword;
                    placeHolderUser.User.salt = appUser.HashedPasswordSalt;
                }
            }
        }
    }
}
