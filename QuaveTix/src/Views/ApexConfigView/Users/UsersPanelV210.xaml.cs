using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using BrivaTia.Instrument;
using BrivaTia.v210.Concretes;
using QuaveTix.Controls;
using QuaveTix.Helpers;
using QuaveTix.ViewModels;
using QuaveTix.ViewModels.Users;
using Database.Model;
using Microsoft.EntityFrameworkCore;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;
using Telerik.Windows.Input;
using MessageBox = System.Windows.Forms.MessageBox;
using MessageBoxButtons = System.Windows.Forms.MessageBoxButtons;
using MessageBoxIcon = System.Windows.Forms.MessageBoxIcon;
using User = Database.Model.User;
using InstrumentUser = BrivaTia.v210.Concretes.User;

namespace QuaveTix.Views.ApexConfigView.Users
{
	/// <summary>
	/// Interaction logic for UsersPanelV210.xaml
	/// </summary>
	public partial class UsersPanelV210 : UserControl, INotifyPropertyChanged
	{
		public UsersPanelV210()
		{
			InitializeComponent();

			DataContextChanged += OnDataContextChanged;
			Loaded += OnLoaded;
		}

		private void OnLoaded(object sender, RoutedEventArgs e)
		{
			// The issue: sometimes, still have local admin users in instrument after switching from local admin to other group
			// This happens because CanEditUserGroup and CanEditUserDetails properties in local admin UserVM were not set to true
			// To resolve the issue, simply call Loaded event back then update the CanEditUserGroup and CanEditUserDetails properties in local admin user UserVM
			if (GalriNorViewModel?.Users == null)
				return;

			foreach (var userVm in GalriNorViewModel.Users.OfType<UserViewModelV210>())
			{
				userVm.InvokePropertyChanged(nameof(userVm.CanEditUserGroup));
				userVm.InvokePropertyChanged(nameof(userVm.CanEditUserDetails));
			}
		}

		public GalriNorViewModelBase GalriNorViewModel => DataContext as GalriNorViewModelBase;

		#region Private Methods - Users
		private void AddUser()
		{
			// Count includes the entries hidden by the grid's filter, so they take up part of the
			// limit.
			if (GalriNorViewModel.Users.Count >= 1000)
			{
				// Only allow users to add 1000 users
				TelerikRadWindowExt.ShowConfirmationDialogOverlay(new ConfirmationDialog()
				{
					MessageText = string.Format((string) TryFindResource("Message_Error_Max_Users"), 1000)
				});
				return;
			}

			// Max skips null user numbers and returns null when there are none. Null + 1 stays
			// null, so the first user gets 1. Otherwise numbers 3, 7 and null give 8.
			var nextUserNumber = GalriNorViewModel.Users.Max(u => u.UserNumber) + 1 ?? 1;
			var newUser = new InstrumentUser
			{
				userNumber = nextUserNumber,
				accountType = "local"
			};
			newUser.userGroup = new ObservableCollection<int>();
			newUser.userGroup.Add(0);
			newUser.type = "userGenerated";
			var userViewModel = new UserViewModelV210(newUser, GalriNorViewModel);

			// Add the view-model to the users collection so that it can be validated (via IDataErrorInfo) from the dialog that opens
			GalriNorViewModel.CreateUser(userViewModel);

			// Show the create user window
			var userWindow = new UserWindow(GalriNorViewModel)
			{
				DataContext = userViewModel, Header = FindResource("Window_Title_New_User")
			};
			userWindow.ShowDialogWithParent(this);

			// A dialog closed without a result (null) is treated as a cancel.
			if (!userWindow.DialogResult.HasValue || !userWindow.DialogResult.Value)
			{
				// Remove the view-model from the users collection so that the changes are reverted
				GalriNorViewModel.DeleteUser(userViewModel);
				return;
			}

			// Select and scroll to new user
			SelectedItem = userViewModel;
			UsersGridView.ScrollIntoView(SelectedItem);
		}
		#endregion

		#region Private Methods - UserGroups
		private void PermissionLevels_OnAdd(object sender, RoutedEventArgs e)
		{
			if (GalriNorViewModel.UserGroups.Count >= 10)
			{
				// Limit to 10 permission levels (and 1 system group)
				TelerikRadWindowExt.ShowConfirmationDialogOverlay(new ConfirmationDialog(MessageBoxButtons.OK, MessageBoxIcon.Error)
				{
					MessageText = string.Format((string) TryFindResource("Message_Error_Max_Permission_Levels"), 10)
				});
				return;
			}

			// Create new user level with default (empty) values
			var newPermissionLevel = GalriNorViewModel.CreateUserGroup();

			var addPermissionLevelControl = new NewPermissionLevelControl(GalriNorViewModel) { DataContext = newPermissionLevel };
			TelerikRadWindowExt.ShowOverlay(addPermissionLevelControl, () =>
			{
				if (addPermissionLevelControl.Result != MessageBoxResult.OK)
				{
					// Any result other than OK, closing included, removes the level created above.
					GalriNorViewModel.DeleteUserGroup(newPermissionLevel);
					return;
				}

				// Sort
				PermissionLevelsGridView.SortDescriptors.Clear();
				// The sort is re-applied so the new priority takes its place in order.
				PermissionLevelsGridView.SortDescriptors.Add(new ColumnSortDescriptor { Column = PriorityColumn });

				// Select and scroll to new item
				PermissionLevelsGridView.SelectedItem = newPermissionLevel;
				PermissionLevelsGridView.ScrollIntoView(newPermissionLevel);
			});
		}

		private void PermissionLevels_OnEdit(object sender, RoutedEventArgs e)
		{
			if (!(PermissionLevelsGridView.SelectedItem is PermissionLevelViewModel permissionLevel)
				// Can't edit the system permission level
				|| permissionLevel.UserGroup.userGroupNumber == 1)
			{
				return;
			}

			NewPermissionLevelControl editPermissionLevelControl = new NewPermissionLevelControl(GalriNorViewModel)
			{
				DataContext = PermissionLevelsGridView.SelectedItem,
			};
			// The control is bound to the selected level itself, with no copy to go back to, so
			// Cancel is hidden.
			editPermissionLevelControl.ButtonCancel.Visibility = Visibility.Collapsed;

			TelerikRadWindowExt.ShowOverlay(editPermissionLevelControl, () =>
			{
				// Sort
				PermissionLevelsGridView.SortDescriptors.Clear();
				PermissionLevelsGridView.SortDescriptors.Add(new ColumnSortDescriptor { Column = PriorityColumn });
			});
		}

		private void PermissionLevels_OnDelete(object sender, RoutedEventArgs e)
		{
			if (PermissionLevelsGridView.SelectedItems.Count == 0)
				return;

			// The selection is copied first so that deletions, which can change SelectedItems, do
			// not alter the collection being enumerated.
			var items = PermissionLevelsGridView.SelectedItems.Cast<PermissionLevelViewModel>().ToList();
			foreach (var permissionLevel in items)
			{
				// System levels in the selection are skipped without a message; the rest are still
				// deleted.
				if (permissionLevel.UserGroup.IsSystem == false)
				{
					GalriNorViewModel.DeleteUserGroup(permissionLevel);
				}
			}
		}
		#endregion

		#region Events - Users
		private void UsersGridView_AddingNewDataItem(object sender, GridViewAddingNewEventArgs e)
		{
			// The grid's own inline new row is suppressed; users are only created through the
			// dialog.
			e.Cancel = true;
			AddUser();
		}

		private void Users_OnAdd(object sender, RoutedEventArgs e)
		{
			AddUser();
		}

		private void Users_OnDelete(object sender, RoutedEventArgs e)
		{
			if (UsersGridView.SelectedItems.Count == 0)
				return;

			// Prohibit deleting all local admin users if authentication is enabled
			if (GalriNorViewModel.Users.FirstOrDefault(u => u.IsLocalAdmin && !UsersGridView.SelectedItems.Contains(u)) == null
			    && GalriNorViewModel.Settings.authenticationParam.enableUsers)
			{
				TelerikRadWindowExt.ShowConfirmationDialogOverlay(new ConfirmationDialog()
				{
					MessageText = (string) FindResource("Message_Error_Delete_All_Local_Admins")
				});
				return;
			}

			// One selected user is named in the message; more than one is shown as a count.
			string userIdentifiers = (UsersGridView.SelectedItems.Count == 1)
				? ((IUserViewModel) UsersGridView.SelectedItems.Cast<object>().Single()).Username
				: $"{UsersGridView.SelectedItems.Count} {FindResource("Header_Users")}";

			var deleteConfirmationDialog = new ConfirmationDialog(MessageBoxButtons.YesNo, MessageBoxIcon.Information)
			{
				MessageText = string.Format((string) FindResource("Message_Generic_Delete_Confirmation"), userIdentifiers)
			};
			TelerikRadWindowExt.ShowConfirmationDialogOverlay(deleteConfirmationDialog, () =>
			{
				if (deleteConfirmationDialog.Result != global::System.Windows.Forms.DialogResult.Yes)
					return;

				// The selection is copied here for the same reason as in the permission level
				// delete.
				var items = UsersGridView.SelectedItems.Cast<IUserViewModel>().ToList();
				foreach (var user in items)
				{
					if (user.IsLoggedInUser)
					{
						// Prohibit deleting the logged in user.
						TelerikRadWindowExt.ShowConfirmationDialogOverlay(new ConfirmationDialog()
						{
							MessageText = string.Format((string) FindResource("Message_Error_Delete_Self"), userIdentifiers)
						});
						// The remaining selected users are still deleted.
						continue;
					}

					GalriNorViewModel.DeleteUser(user);
				}
			});
		}
		#endregion

		#region Event Handlers - Other
		/// <summary> Handle events for a change in the view-model. </summary>
		private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
		{
			// Disable validation for all users for the old view-model
			if (dependencyPropertyChangedEventArgs.OldValue is IGalriNorViewModel oldViewModel && oldViewModel.Users != null)
			{
				// The cast throws if any user is not a ValidationViewModel.
				foreach (var user in oldViewModel.Users.Cast<ValidationViewModel>())
					user.EnableValidation = false;
			}

			// Enable validation for all users for the current view-model
			if (dependencyPropertyChangedEventArgs.NewValue is IGalriNorViewModel newViewModel && newViewModel.Users != null)
			{
				foreach (var user in newViewModel.Users.Cast<ValidationViewModel>())
					user.EnableValidation = true;
			}

			// Add default sort
			if (!PermissionLevelsGridView.SortDescriptors.Any())
			{
				// Default sort by priority
				PermissionLevelsGridView.SortDescriptors.Add(new ColumnSortDescriptor { Column = PriorityColumn });
			}

			// Add default filter to filter out UnknownUser's and Devices's entries
			if (!UsersGridView.FilterDescriptors.Any())
			{
				UsersGridView.FilterDescriptors.Add(new FilterDescriptor(nameof(IUserViewModel.UserNumber), Telerik.Windows.Data.FilterOperator.IsNotEqualTo, -1));
			}

			// This makes the clone buttons re-read IsAnyExistingAppUsers after a view-model
			// change.
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsAnyExistingAppUsers)));
		}

		private void PasswordButton_OnClick(object sender, RoutedEventArgs e)
		{
			if (!(sender is RadButton button && button.DataContext is UserViewModelV210 existingUser))
				return;

			// The password is entered into a throwaway view model, so the existing user is
			// untouched unless setting it succeeds.
			var tempUserViewModel = new UserViewModelV210(new InstrumentUser(), null);
			var editPasswordControl = new SetPasswordControl { DataContext = tempUserViewModel };
			TelerikRadWindowExt.ShowOverlay(editPasswordControl, () =>
			{
				if (editPasswordControl.PasswordSetSuccessfully == true)
					existingUser.SetPassword(tempUserViewModel.Password, true);
			});
		}
		#endregion

		#region Dependency Properties
		/// <summary> The currently selected item. </summary>
		public static readonly DependencyProperty SelectedItemProperty = DependencyProperty.Register("SelectedItem", typeof(object), typeof(UsersPanelV210), new PropertyMetadata(null));

		/// <summary> The currently selected item. </summary>
		public object SelectedItem
		{
			get { return GetValue(SelectedItemProperty); }
			set
			{
				// Setting the same value again neither calls SetValue nor raises a notification.
				if (Equals(SelectedItem, value)) return;
				var before = SelectedItem;
				SetValue(SelectedItemProperty, value);
				var after = SelectedItem;
				OnPropertyChanged(nameof(SelectedItem), before, after);
			}
		}
		#endregion

		#region Notify Property Changed
		public event PropertyChangedEventHandler PropertyChanged;
		protected void OnPropertyChanged(string propertyName)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}

		protected void OnPropertyChanged(string propertyName, object before, object after)
		{
			PropertyChangedNotificationInterceptor.Intercept(this, () => OnPropertyChanged(propertyName), propertyName, before, after);
		}
		#endregion

		#region UI Bindings
		public bool IsAnyExistingAppUsers
		{
			get
			{
				// Every read opens a new context and queries the database.
				using var dbContext = new ConfigDbContext();
				return dbContext.Users.Any();
			}
		}

		private void CloneSingleAppUser_OnClick(object sender, RoutedEventArgs e)
		{
			var appUserSelectionWindow = new AppUserSelectionWindow();
			appUserSelectionWindow.ShowDialogWithParent(this);

			// A null DialogResult counts as a cancel.
			if (appUserSelectionWindow.DialogResult!= true || !(appUserSelectionWindow.UsersGridView.SelectedItem is User selectedAppUser))
			{
				return;
			}

			UpsertAppUsers(new List<User> { selectedAppUser});
		}

		private void CloneAllAppUsers_OnClick(object sender, RoutedEventArgs e)
		{
			var cloneConfirmationDialog = new ConfirmationDialog(MessageBoxButtons.YesNo, MessageBoxIcon.Information)
			{
				MessageText = (string)FindResource("Message_Clone_App_Users"),
			};
			TelerikRadWindowExt.ShowConfirmationDialogOverlay(cloneConfirmationDialog, () =>
			{
				if (cloneConfirmationDialog.Result != global::System.Windows.Forms.DialogResult.Yes)
				{
					return;
				}

				using var dbContext = new ConfigDbContext();
				// ToList loads the users before the context is disposed; the conflict dialog uses
				// the list later.
				UpsertAppUsers(dbContext.Users.AsNoTracking().ToList());
			});
		}

		private void UpsertAppUsers(IList<User> appUsersToImport)
		{
			// Validate username length
			if (GalriNorViewModel.IsConfigurationVersionSupported("2.03") != true)
			{
				var tooLongUsernames = appUsersToImport.Where(u => u.Username.Length > 16).Select(u => u.Username).ToList();
				if (tooLongUsernames.Any())
				{
					TelerikRadWindowExt.ShowConfirmationDialogOverlay(new ConfirmationDialog()
					{
						MessageText = string.Format((string)FindResource("Message_Too_Long_Usernames"), string.Join(", ", tooLongUsernames))
					});
					return;
				}
			}

			// Detect conflicts - duplicate usernames in the instrument which are also in the app's DB
			var appUsersUsernameDictionary = appUsersToImport.ToDictionary(appUser => appUser.Username, appUser => true, StringComparer.OrdinalIgnoreCase);
			// The cast throws if Users holds anything other than UserViewModelV210.
			var conflictingUsernames = GalriNorViewModel.Users.Cast<UserViewModelV210>()
				.Where(instrumentUser => appUsersUsernameDictionary.ContainsKey(instrumentUser.Username))
				.ToDictionary(instrumentUser => instrumentUser.Username, instrumentUser => instrumentUser, StringComparer.OrdinalIgnoreCase);
			// Conflicting users are never counted as additions, even when they will be skipped.
			// For example, with 990 instrument users and 15 app users of which 5 clash, 10 are
			// added and the total of 1000 is allowed.
			var numOfUsersToAdd = appUsersToImport.Count - conflictingUsernames.Count;

			// Validate instrument's max capacity wouldn't be exceeded
			if (GalriNorViewModel.Users.Count + numOfUsersToAdd > 1000)
			{
				TelerikRadWindowExt.ShowConfirmationDialogOverlay(new ConfirmationDialog
				{
					MessageText = string.Format((string)FindResource("Message_Clone_App_Users_Exceeds_Max"), 1000),
				});
				return;
			}

			// Request confirmation when there are conflicting usernames
			if (conflictingUsernames.Any())
			{
				var cloneConfirmationDialog = new ConfirmationDialog(MessageBoxButtons.YesNo, MessageBoxIcon.Information)
				{
					MessageText = string.Format((string)FindResource("Message_Confirm_Overwrite_Instrument_Users"), string.Join(", ", conflictingUsernames.Keys))
				};
				TelerikRadWindowExt.ShowConfirmationDialogOverlay(cloneConfirmationDialog, () =>
				{
					// Answering No does not cancel the import. Conflicting usernames are skipped,
					// and every non-conflicting user is still added.
					UpsertAppUsers(appUsersToImport, cloneConfirmationDialog.Result == global::System.Windows.Forms.DialogResult.Yes, conflictingUsernames);
				});
				return;
			}

			// Clone app users into the instrument
			UpsertAppUsers(appUsersToImport, overwriteConflictingUsers: false, conflictingUsernames);
		}
		
		/// <summary>
		/// Insert (clone) app users into the instrument loaded into ZUi.
		/// Conflicting usernames can either be overwritten or skipped.
		/// </summary>
		/// <param name="appUsersToImport">App users to be cloned into the instrument</param>
		private void UpsertAppUsers(IEnumerable<User> appUsersToImport, bool overwriteConflictingUsers, Dictionary<string, UserViewModelV210> conflictingUsernames)
		{
			// Cache default permission levels
			// Other logic uses Local admin, POwer admin and operator.
			// These are the default users provided in the instrument's V2.10 configuration file.
			var defaultPowerUserPermissionLevel = ConfigurationHelper.GetPowerUserPermissionLevel(true);
			var defaultOperatorPermissionLevel = ConfigurationHelper.GetOperatorPermissionLevel(true);
			// A match needs both the system name and the default permissions. A renamed or edited
			// level leaves this null, and such users fall through to group 1.
			var defaultPowerUserPermissionLevelViewModel = GalriNorViewModel.UserGroups.FirstOrDefault(ug => ug.UserGroup.name == UserLevel.UserLevelPowerUser.SystemName && ConfigurationHelper.IsPermissionEqualTo(ug.UserGroup, defaultPowerUserPermissionLevel));
			var defaultOperatorPermissionLevelViewModel = GalriNorViewModel.UserGroups.FirstOrDefault(ug => ug.UserGroup.name == UserLevel.UserLevelOperator.SystemName && ConfigurationHelper.IsPermissionEqualTo(ug.UserGroup, defaultOperatorPermissionLevel));

			// Sorting on a bool puts true first, so local admin accounts are processed before all
			// other users. The sort is stable, so the rest keep their input order.
			foreach (var appUser in appUsersToImport.OrderByDescending(appUser => appUser.IsAdmin && appUser.AccountType == "local"))
			{
				UserViewModelV210 cloneInstrumentUser = null;

				// Detect conflicts - duplicate usernames in the instrument which are also in the app's DB
				if (conflictingUsernames.ContainsKey(appUser.Username))
				{
					if (overwriteConflictingUsers)
					{
						cloneInstrumentUser = conflictingUsernames[appUser.Username];
					}
				}
				else
				{
					// Generate new user number
					// Get the largest user number. Note that "null" user numbers correspond to unknown and device machines.
					var nextUserNumber = GalriNorViewModel.Users.Max(u => u.UserNumber) + 1 ?? 1;
					// Inline with adding new users in this UI, we need to create a new user with default (empty) values and hook it up to GalriNorViewModel
					cloneInstrumentUser = new UserViewModelV210(new InstrumentUser 
					{
						userNumber = nextUserNumber, 
						userGroup = new ObservableCollection<int>(),
						type = "userGenerated",
					}, GalriNorViewModel);
					GalriNorViewModel.CreateUser(cloneInstrumentUser);		//Adds this user to GalriNorViewModel
				}

				// Proceed with the user, if applicable
				if (cloneInstrumentUser != null)
				{
					// The following lines actually clone the user
					cloneInstrumentUser.Username = appUser.Username;
					cloneInstrumentUser.AccountType = appUser.AccountType;	//Copies account type to cloned user
					cloneInstrumentUser.FirstName = appUser.FirstName;
					cloneInstrumentUser.LastName = appUser.LastName;
					// The hash and salt are copied unchanged, so the instrument user keeps the
					// same password as the app user.
					cloneInstrumentUser.User.password = appUser.HashedPassword;
					cloneInstrumentUser.User.salt = appUser.HashedPasswordSalt;
					
					// Convert app permissions to instrument permission.
					// Admins need special handling as they can manually assign permissions to their users
					// Set user group to 0 to make admin
					if (appUser.IsAdmin)
					{
						cloneInstrumentUser.UserGroup = 0;
					}
					// Saved permissions that are equal to the system-wide permission level are converted to
					// the corresponding pre-defined permissions levels ("Power Admin and Operator") in the instrument's V2.10 configuration file.
					else if (appUser.Level == UserLevel.UserLevelPowerUser.Level && defaultPowerUserPermissionLevelViewModel != null)
					{
						cloneInstrumentUser.UserGroup = defaultPowerUserPermissionLevelViewModel.UserGroup.userGroupNumber;
					}
					else if (appUser.Level == UserLevel.UserLevelOperator.Level && defaultOperatorPermissionLevelViewModel != null)
					{
						cloneInstrumentUser.UserGroup = defaultOperatorPermissionLevelViewModel.UserGroup.userGroupNumber;
					}
					// Saved permissions that are custom (i.e. unequal to the system-wide permission level) are converted to "Custom Permissions"
					else
					{
						// This group is also used when the app level is a standard one but no
						// unmodified default level exists in the instrument.
						cloneInstrumentUser.UserGroup = 1;
					}

					// The list only gets an entry when it is empty. New clones start empty; an
					// overwritten user whose list already has entries gets nothing added here.
					if (!cloneInstrumentUser.User.userGroup.Any())
					{
						cloneInstrumentUser.User.userGroup.Add(cloneInstrumentUser.UserGroup);
					}
				}
			}
		}
		#endregion
	}
}
