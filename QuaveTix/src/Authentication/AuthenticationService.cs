using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using BrivaTia.v200;
using QuaveTix.Controls;
using QuaveTix.Helpers;
using QuaveTix.Settings;
using QuaveTix.Views.ApexConfigManager;
using Database.Model;
using LORLEDOR.Core;
using Microsoft.EntityFrameworkCore;
using QuaveTix.ViewModels;
using QuaveTix.ViewModels.Users;
using Telerik.Windows.Controls;
using AuditLog = Database.Model.AuditLog;

namespace QuaveTix.Authentication
{
	/// <summary>
	/// Singleton class which contains methods and properties regarding the current user.
	/// </summary>
	public class AuthenticationService : INotifyPropertyChanged
	{
		#region Fields
		
		public readonly TimeSpan AccountLockoutDuration = TimeSpan.FromMinutes(15);
		private DispatcherTimer AutoLogoutTimer { get; } = new DispatcherTimer
		{
			Interval = TimeSpan.FromSeconds(5)
		};
		public const int MaxFailedLoginAttempts = 3;
		private bool _temporarilyDisableAutoLogout;
		private DateTime _lastActivity;
		private TimeSpan _idleTimeoutIntervalValue;
		#endregion

		#region Constructor

		/// <summary>
		/// Default constructor
		/// </summary>
		private AuthenticationService()
		{
			// The setting is in minutes, and 0 turns automatic logout off.
			IdleTimeoutInterval = TimeSpan.FromMinutes(SettingsService.Current.AutoLogoutTimeInMinutes);
			AutoLogoutTimer.Tick += AutoLogoutTimerOnTick;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets whether the current user has been authenticated or not.
		/// </summary>
		public bool IsAuthenticated => Thread.CurrentPrincipal.Identity.IsAuthenticated;

		/// <summary>
		/// Gets the name of the currently authenticated user. <c>null</c> if the user has not been authenticated.
		/// </summary>
		public string AuthenticatedUsername => Thread.CurrentPrincipal.Identity.Name == string.Empty ? null : Thread.CurrentPrincipal.Identity.Name;

		/// <summary>
		/// Gets the currently authenticated user object from the database.
		/// </summary>
		/// <returns>The currently authenticated user from the database.</returns>
		public User AuthenticatedUser
		{
			get
			{
				if (!IsAuthenticated)
				{
					return null;
				}

				using (var db = new ConfigDbContext())
				{
					// Each get opens a new context and returns an untracked copy, so changes made
					// to the result are never saved.
					// Usernames compare ignoring case (SQL lower() folds ASCII letters).
					return db.Users.AsNoTracking().SingleOrDefault(user => user.Username.ToLower() == AuthenticatedUsername.ToLower());
				}
			}
		}

		/// <summary>
		/// Gets or sets whether to temporarily disable the auto-logout functionality.
		/// </summary>
		public bool TemporarilyDisableAutoLogout
		{
			get => _temporarilyDisableAutoLogout;
			set
			{
				if (_temporarilyDisableAutoLogout == value)
				{
					return;
				}

				var before = TemporarilyDisableAutoLogout;
				_temporarilyDisableAutoLogout = value;
				var after = TemporarilyDisableAutoLogout;
				OnPropertyChanged(nameof(TemporarilyDisableAutoLogout), before, after);
			}
		}

		/// <summary>
		/// Gets or sets the last point at which a user was active.
		/// </summary>
		public DateTime LastActivity
		{
			get => _lastActivity;

			set
			{
				if (DateTime.Equals(_lastActivity, value))
				{
					return;
				}

				// Old and new values are captured so the interceptor gets both. IdleTimeRemaining
				// is derived from LastActivity, so it is raised too.
				var currentLastActivity = LastActivity;
				var currentIdleTimeRemaining = IdleTimeRemaining;
				_lastActivity = value;
				var newIdleTimeRemaining = IdleTimeRemaining;
				var newLastActivity = LastActivity;
				OnPropertyChanged(nameof(IdleTimeRemaining), currentIdleTimeRemaining, newIdleTimeRemaining);
				OnPropertyChanged(nameof(LastActivity), currentLastActivity, newLastActivity);
			}
		}

		/// <summary>
		/// Gets or sets the interval at which a user is allowed to stay idle before they are automatically logged out.
		/// </summary>
		/// <remarks>
		/// Setting to 0 will disable the feature.
		/// </remarks>
		private TimeSpan _idleTimeoutInterval
		{
			get => _idleTimeoutIntervalValue;
			set
			{
				if (TimeSpan.Equals(_idleTimeoutIntervalValue, value))
				{
					return;
				}

				var currentIdleTimeoutInterval = _idleTimeoutInterval;
				var currentIdleTimeRemaining = IdleTimeRemaining;
				_idleTimeoutIntervalValue = value;
				var newIdleTimeoutInterval = IdleTimeoutInterval;
				var newIdleTimeRemaining = IdleTimeRemaining;
				OnPropertyChanged(nameof(IdleTimeoutInterval), currentIdleTimeoutInterval, newIdleTimeoutInterval);
				OnPropertyChanged(nameof(IdleTimeRemaining), currentIdleTimeRemaining, newIdleTimeRemaining);
				OnPropertyChanged(nameof(_idleTimeoutInterval), currentIdleTimeoutInterval, _idleTimeoutInterval);
			}
		}

		/// <summary>
		/// Gets or sets the interval at which a user is allowed to stay idle before they are automatically logged out.
		/// </summary>
		/// <remarks>
		/// Setting to 0 will disable the feature.
		/// </remarks>
		public TimeSpan IdleTimeoutInterval
		{
			get => _idleTimeoutInterval;

			set
			{
				if (TimeSpan.Equals(IdleTimeoutInterval, value))
				{
					return;
				}

				var currentIdleTimeoutInterval = IdleTimeoutInterval;
				var currentIdleTimeRemaining = IdleTimeRemaining;
				_idleTimeoutInterval = value;
				PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(AuthenticatedUsername)));
				var newIdleTimeRemaining = IdleTimeRemaining;
				OnPropertyChanged(nameof(IdleTimeRemaining), currentIdleTimeRemaining, newIdleTimeRemaining);
				var newIdleTimeoutInterval = IdleTimeoutInterval;
				OnPropertyChanged(nameof(IdleTimeoutInterval), currentIdleTimeoutInterval, newIdleTimeoutInterval);
			}
		}

		/// <summary>
		/// Gets the amount of idle time remaining until a user would be automatically logged out.
		/// </summary>
		public TimeSpan IdleTimeRemaining
		{
			// LastActivity must be in UTC because it is compared with UtcNow. Example: a 15-minute
			// interval with activity 4 minutes ago leaves 11 minutes. The value goes negative once
			// time has run out.
			get => IdleTimeoutInterval - (DateTime.UtcNow - LastActivity);
		}

		#endregion

		#region Methods

		/// <summary>
		/// Recurring method which is used to determine whether a user has expired their auto-logout interval
		/// and log them out if so.
		/// </summary>
		/// <param name="sender">The object sending the event.</param>
		/// <param name="e">The event arguments for the event.</param>
		private async void AutoLogoutTimerOnTick(object sender, EventArgs e)
		{
			// Ticks come every 5 seconds, so logout happens up to 5 seconds after expiry. Example:
			// a 10-minute timeout with last activity at 12:00:00 logs out at the first tick after
			// 12:10:00. An interval of zero disables the check.
			if (!IsAuthenticated || IdleTimeoutInterval == TimeSpan.Zero) return;

			if (IdleTimeRemaining < TimeSpan.Zero)
			{
				// This is read before Logout, because Logout sets an anonymous identity and
				// AuthenticatedUsername then returns null.
				var oldUsername = AuthenticatedUsername;

				// The timer stays off while the prompt or restart runs, so a later tick cannot log
				// out twice. On the prompt path it is turned back on only by the prompt's
				// callback.
				AutoLogoutTimer.IsEnabled = false;
				Logout();

				if (TemporarilyDisableAutoLogout && 
					Application.Current.MainWindow?.Content is ApexConfigManagerWindow apexConfigManagerWindow)
				{
					apexConfigManagerWindow.PromptForUserLogin(false, false, oldUsername, () => AutoLogoutTimer.IsEnabled = true);
				}
				else
				{
					await RestartApp();
				}
			}
			else
			{
				PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(AuthenticatedUsername)));
			}
		}

		/// <summary>
		/// Creates a new user with the provided username and clear text password.
		/// </summary>
		/// <param name="username">The username of the user.</param>
		/// <param name="firstName">The first name of the user.</param>
		/// <param name="lastName">The last name of the user.</param>
		/// <param name="accountType">The type of account the user has.</param>
		/// <param name="level">The user level of the user.</param>
		/// <param name="clearTextPassword">The clear text password of the user.</param>
		/// <returns>The new user or null if a user with the provided username already exists.</returns>
		public User CreateNewUser(string username, string firstName, string lastName, string accountType, int level, string clearTextPassword)
		{
			using (var db = new ConfigDbContext())
			{
				return CreateNewUser(db, username, firstName, lastName, accountType, level, clearTextPassword);
			}
		}

		public User CreateNewUser(ConfigDbContext db, string username, string firstName, string lastName, string accountType, int level, string clearTextPassword)
		{
			// "admin" is reserved, and both it and the duplicate check ignore case, so "Admin" or
			// an existing "bob" as "BOB" returns null.
			if (string.Equals(username, "admin", StringComparison.OrdinalIgnoreCase) ||
				db.Users.SingleOrDefault(user => user.Username.ToLower() == username.ToLower()) != null)
			{
				return null;
			}

			var salt = GalriNorPasswords.GenerateSalt();

			var newUser = new User
			{
				Username = username,
				Email = null,
				FirstName = firstName,
				LastName = lastName,
				HashedPassword = GalriNorPasswords.CreateHash(clearTextPassword, salt),
				HashedPasswordSalt = salt,
				Roles = string.Empty,
				Level = level,
				AccountType = accountType,
				LastLogin = DateTime.UtcNow,
				CreatedOn = DateTime.UtcNow,
				PasswordCreatedOn = DateTime.UtcNow
			};

			db.Users.Add(newUser);
			// The audit entry goes into the same context, so it is saved in the same SaveChanges
			// call as the new user.
			DatabaseHelper.Record(new AuditLog
			{
				Identifier = string.Format((string) Application.Current.TryFindResource("AuditLog_New_App_User_Created"), username),
				Username = AuthenticatedUsername,
				CreatedOn = DateTime.UtcNow
			}, db);

			// The save after REINDEX is retried only once, and a second failure is not caught
			// here.
			try
			{
				db.SaveChanges();
			}
			catch (DbUpdateException ex) when (ex.InnerException is System.Data.SQLite.SQLiteException sex &&
			                                   sex.ResultCode == System.Data.SQLite.SQLiteErrorCode.Constraint)
			{
				/*
				 * There is currently (as of 6/21/2019) a bug in the System.Data.SQLite library that causes a unique index constraint exception
				 * to be thrown erroneously when the index is re-assigned to a different value.
				 *
				 * For example, a table in the SQLite database has the following records and the table has a unique index on the Name column:
				 * _______________
				 * | ID |   Name   |
				 * | 1  | Steve    |
				 * | 2  | John     |
				 * | 3  | Suzanne  |
				 * ---------------
				 *
				 * IF the Name column for the record with ID 1 is changed to John, the System.Data.SQLite library will incorrectly throw
				 * a unique constraint exception when the unique index constraint is violated even though it will not.
				 *
				 * According to the SQLite documentation (https://sqlite.org/lang_createindex.html [Search for REINDEX])
				 * this is because the indexes become corrupt and must be recreated.
				 *
				 * Therefore, we must re-create the unique indexes on the table using REINDEX to resolve the issue.
				 */

				db.Database.ExecuteSqlCommand("REINDEX");

				db.SaveChanges();
			}

			return newUser;
		}

		/// <summary>
		/// Validates the credentials that have been provided for a user.
		/// </summary>
		/// <param name="username">The username of the user.</param>
		/// <param name="clearTextPassword">The clear text password of the user.</param>
		/// <returns>The login status result.</returns>
		private async Task<(User authenticatedUser, LoginStatus loginStatus)> AuthenticateUserAsync(string username, string clearTextPassword)
		{
			using (var db = new ConfigDbContext())
			{
				// Find the user with the provided username
				var user = db.Users.SingleOrDefault(potentialUser => potentialUser.Username.ToLower() == username.ToLower());

				if (user == null)
				{
					return (null, LoginStatus.InvalidUsername);
				}

				// A lock applies only while the counter is at or above MaxFailedLoginAttempts and
				// the setting is on. Once AccountLockoutDuration has passed since AccountLockedOn,
				// the counter is reset and the password is checked as normal. Example: locked at
				// 10:00, an attempt at 10:14 is refused, and one at 10:15 goes on to the password
				// check.
				if (user.ConsecutiveFailedLogins >= MaxFailedLoginAttempts && SettingsService.Current.IsFailedLoginLockEnabled)
				{
					// Stored in UTC; the database gives it back with Kind Unspecified.
					if(DateTime.UtcNow - DateTime.SpecifyKind(user.AccountLockedOn, DateTimeKind.Utc) >= AccountLockoutDuration)
					{
						user.ConsecutiveFailedLogins = 0;
						db.SaveChanges();
					}
					else
					{
						// Attempts made during the lock raise the counter and return early without
						// touching AccountLockedOn, so the 15 minutes still run from the moment of
						// locking.
						user.ConsecutiveFailedLogins++;
						db.SaveChanges();

						return (null, LoginStatus.AccountIsLocked);
					}
					
				}

				string hashedAdPassword;
				// Directory accounts are checked against the configured domain only, never against
				// the stored hash. After a successful check, the local hash is rebuilt from the
				// entered password and the user's existing salt, and it is saved by the
				// SaveChanges call on the success path below.
				if (user.AccountType == "AD")
				{
					var ldapDomainName = SettingsService.Current.ActiveDirectoryDomain;

					if (string.IsNullOrWhiteSpace(ldapDomainName))
					{
						// Login catches this and returns LoginStatus.Error with this message.
						throw new Exception((string) Application.Current.TryFindResource("Validation_AD_Domain_Not_Set"));
					}

					// Validate the credentials against the active directory domain in the background.
					bool isValidCredentials = await Task.Run(() => ActiveDirectoryHelper.IsValidCredentials(ldapDomainName, SettingsService.Current.UseSecureActiveDirectory, username, clearTextPassword));
					if (!isValidCredentials)
					{
						// The counter is raised before the comparison, so the third consecutive
						// failure (2 becomes 3) is the one that locks. With the setting off, the
						// counter keeps rising but never locks.
						var shouldLockUser = ++user.ConsecutiveFailedLogins >= MaxFailedLoginAttempts && SettingsService.Current.IsFailedLoginLockEnabled;
						if (shouldLockUser)
						{
							user.AccountLockedOn = DateTime.UtcNow;
							DatabaseHelper.Record(new AuditLog
							{
								Identifier = (string) Application.Current.TryFindResource("AuditLog_User_Account_Locked"),
								Username = username,
								CreatedOn = DateTime.UtcNow
							}, db);
						}

						db.SaveChanges();

						return (null, shouldLockUser ? LoginStatus.AccountIsLocked : LoginStatus.InvalidPassword);
					}

					// Store the hashed AD password using the user's salt
					hashedAdPassword = GalriNorPasswords.CreateHash(clearTextPassword, user.HashedPasswordSalt);
					if (user.HashedPassword != hashedAdPassword)
					{
						user.HashedPassword = hashedAdPassword;
					}
				}
				else if (string.IsNullOrWhiteSpace(clearTextPassword) || !GalriNorPasswords.CheckPassword(clearTextPassword, user.HashedPassword, user.HashedPasswordSalt))
				{
					var shouldLockUser = ++user.ConsecutiveFailedLogins >= MaxFailedLoginAttempts && SettingsService.Current.IsFailedLoginLockEnabled;
					if (shouldLockUser)
					{
						user.AccountLockedOn = DateTime.UtcNow;
						DatabaseHelper.Record(new AuditLog
						{
							Identifier = (string) Application.Current.TryFindResource("AuditLog_User_Account_Locked"),
							Username = username,
							CreatedOn = DateTime.UtcNow
						}, db);
					}

					db.SaveChanges();

					return (null, shouldLockUser ? LoginStatus.AccountIsLocked : LoginStatus.InvalidPassword);
				}

				// Everything checks out, yay! Mark the user as authenticated (updating LastLogin since they just logged in) and save the changes
				user.LastLogin = DateTime.UtcNow;
				user.ConsecutiveFailedLogins = 0;
				db.SaveChanges();

				// Local accounts whose password is older than the allowed age are flagged as expired
				// (PasswordCreatedOn is stored in UTC and read back with Kind Unspecified)
				return (user, SettingsService.Current.MaxPasswordAgeInDays != 0 && user.AccountType == "local" && DateTime.UtcNow - DateTime.SpecifyKind(user.PasswordCreatedOn, DateTimeKind.Utc) > TimeSpan.FromDays(SettingsService.Current.MaxPasswordAgeInDays) ? LoginStatus.PasswordAgeExpired : LoginStatus.Success);
			}
		}

		/// <summary>
		/// Authenticates a user given their username and clear text password.
		/// </summary>
		/// <param name="username">The username of the user to authenticate.</param>
		/// <param name="clearTextPassword">The clear text password to authenticate.</param>
		/// <returns>The result of the authentication.</returns>
		public async Task<(LoginStatus loginStatus, string errorMessage)> Login(string username, string clearTextPassword)
		{
			try
			{
				// Authenticate the user given the credentials they provided
				var (user, loginStatus) = await AuthenticateUserAsync(username, clearTextPassword);

				// Invalid user was returned. Could be for a variety of reasons, but ultimately pass this to calling code and show a message to the user
				if (user == null)
				{
					string errorMessage;
					if (loginStatus == LoginStatus.AccountIsLocked)
					{
						// The minutes come from AccountLockoutDuration, so the message reads 15.
						errorMessage = string.Format((string)Application.Current.TryFindResource("Validation_Login_Failed_Account_Lock"), (int)AccountLockoutDuration.TotalMinutes);
					}
					else
					{
						errorMessage = (string) Application.Current.TryFindResource("Validation_Login_Failed");
					}
						
					DatabaseHelper.Record(new AuditLog
					{
						Identifier = (string) Application.Current.TryFindResource("AuditLog_User_Failed_To_Log_In"),
						Username = username,
						CreatedOn = DateTime.UtcNow
					});

					return (loginStatus, errorMessage);
				}

				// The identity is replaced on the existing principal object, so
				// Thread.CurrentPrincipal itself is never reassigned. A user created here has
				// empty Roles, which Split turns into a single empty role.
				var currentPrincipal = Thread.CurrentPrincipal as CustomPrincipal;

				// Couldn't retrieve the current principal successfully, should never happen...
				if (currentPrincipal == null)
				{
					throw new ArgumentException("The application's default thread principal must be set to a CustomPrincipal object on startup.");
				}

				// Actually create the identity information and set it on the UI thread (logging in is really only practical for BLL purposes - and thread restrictions with Telerik datasource pre-fetch requirements)
				currentPrincipal.Identity = new CustomIdentity(user.Username, user.Roles.Split(','));

				// Trigger an audit log saying the user logged into the app
				DatabaseHelper.Record(new AuditLog
				{
					Identifier = (string) Application.Current.TryFindResource("AuditLog_User_Logged_In"),
					Username = username,
					CreatedOn = DateTime.UtcNow
				});

				AutoLogoutTimer.IsEnabled = true;

				return (loginStatus, null);
			}
			catch (Exception e)
			{
				// Log the failed login attempt, and signal the calling method something went wrong
				DatabaseHelper.Record(new AuditLog
				{
					Identifier = (string) Application.Current.TryFindResource("AuditLog_User_Failed_To_Log_In"),
					Username = username,
					CreatedOn = DateTime.UtcNow
				});

				return (LoginStatus.Error, e.Message);
			}
			finally
			{
				// This runs on every path, failures included, so bindings on the username always
				// refresh after an attempt.
				PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(AuthenticatedUsername)));
			}
		}

		/// <summary>
		/// Logs the currently authenticated user out of the application.
		/// </summary>
		public void Logout()
		{
			var currentPrincipal = Thread.CurrentPrincipal as CustomPrincipal;

			// This principal was not loaded correctly at startup, ignore request
			if (currentPrincipal == null)
			{
				return;
			}

			AutoLogoutTimer.IsEnabled = false;


			// Only the timer path calls this with the remaining time already below zero, which
			// picks the idle entry.
			var identifier = IdleTimeRemaining < TimeSpan.Zero
				? (string) Application.Current.TryFindResource("AuditLog_User_Logged_Out_Idle")
				: (string) Application.Current.TryFindResource("AuditLog_User_Logged_Out");

			// Record the logout event as an audit item
			DatabaseHelper.Record(new AuditLog
			{
				Identifier = identifier,
				Username = AuthenticatedUsername,
				CreatedOn = DateTime.UtcNow
			});

			// Do not discard changes - this is handled in the Exit event on the main driver windows

			// Reset the current principal to an anonymous principal, to represent a user with no rights
			currentPrincipal.Identity = new AnonymousIdentity();
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(AuthenticatedUsername)));
		}

		/// <summary>
		/// Whitespace at either end is trimmed before the length check. At least 6 characters and 3
		/// of the 4 classes are needed. Example: "abc123!" has lowercase, digit and symbol and
		/// passes, while "Abcdef" has only two classes and fails. An underscore is a word character
		/// and does not count as a symbol.
		/// </summary>
		public static bool IsPasswordComplex(string clearTextPassword)
		{
			if (clearTextPassword == null)
			{
				return false;
			}

			clearTextPassword = clearTextPassword.Trim();

			if (clearTextPassword.Length < 6)
			{
				return false;
			}

			var passwordComplexityResults = new[]
			{
				Regex.IsMatch(clearTextPassword, "[A-Z]"),
				Regex.IsMatch(clearTextPassword, "[a-z]"),
				Regex.IsMatch(clearTextPassword, "\\d"), // d is digit
				Regex.IsMatch(clearTextPassword, "\\W"), // w is word, capital W is non-word
			};

			return passwordComplexityResults.Count(passwordComplexityCondition => passwordComplexityCondition) >= 3;
		}

		/// <summary>
		/// Without the configuration window the app simply shuts down. Otherwise pending changes in
		/// both navigation menus are discarded before the window is replaced.
		/// </summary>
		public static async Task RestartApp()
		{
			var oldApexConfigManagerWindow = Application.Current.MainWindow?.Content as ApexConfigManagerWindow;
			if (oldApexConfigManagerWindow == null)
			{
				Application.Current.Shutdown();
				return;
			}

			await oldApexConfigManagerWindow.ConfigManager.InstrumentConfig.NavMenu.DiscardChanges();
			oldApexConfigManagerWindow.ConfigManager.LegacyConfig.NavMenu.DiscardChanges();

			var progressBar = new LorledorProgressBar
			{
				ProgressLabel = (string) Application.Current.TryFindResource("Label_Logging_Out")
			};
			progressBar.ProgressBar.Visibility = Visibility.Collapsed;
			progressBar.ShowOverlay();

			// Do NOT set show in task bar to false as we want the dialog showing up to the user. However, we do want the new ApexConfigManagerWindow to be hidden until
			// all necessary controls are loaded.
			var newApexConfigManagerWindow = await Task.Run(() =>
			{
				Thread.Sleep(TimeSpan.FromSeconds(0.2));
				// The window is built through the dispatcher, because WPF objects must be created
				// on the UI thread. The background task only keeps the overlay responsive during
				// the pause.
				return Application.Current.Dispatcher.Invoke(() => new ApexConfigManagerWindow());
			});

			// The new window gets the exit handler before the old one is closed, so shutdown
			// always reaches a live window.
			Application.Current.Exit += newApexConfigManagerWindow.App_OnExit;

			progressBar.HideOverlay();
			oldApexConfigManagerWindow.Close();

			newApexConfigManagerWindow.ShowInTaskBar();
			newApexConfigManagerWindow.BringToFront();
			Application.Current.MainWindow = Window.GetWindow(newApexConfigManagerWindow);
		}

		#endregion

		#region Global Members

		/// <summary>
		/// Singleton instance
		/// </summary>
		public static AuthenticationService Current { get; } = new AuthenticationService();

		/// <summary>
		/// When users are disabled, everything is allowed. Admin users pass every check.
		/// </summary>
		public bool CheckPermission(UserPermissions userPermission)
		{
			if (!SettingsService.Current.IsUsersEnabled)
			{
				return true;
			}

			var user = AuthenticationService.Current.AuthenticatedUser;
			if (user?.IsAdmin == true)
			{
				return true;
			}

			var settings = SettingsService.Current;

			switch (userPermission)
			{
				case UserPermissions.ManageAppUsers:
					// Only the exact administrator level passes, not anything above it.
					return user?.Level == UserLevel.UserLevelAdministrator.Level;

				case UserPermissions.ManageInstrumentConfiguration:
				case UserPermissions.ConfigureInstrumentUsers:
				case UserPermissions.ManageAppConfiguration:
					return user?.Level >= UserLevel.UserLevelPowerUser.Level;

				case UserPermissions.DeleteDataTables:
				case UserPermissions.EditDataTables:
					// The operator settings grant these rights even when no one is signed in.
					// Without a user, the level comparison is false, but the setting can still
					// return true.
					return user?.Level >= UserLevel.UserLevelPowerUser.Level || settings.AllowOperatersToChangeDataTables;

				case UserPermissions.DeleteComplianceReports:
					return user?.Level >= UserLevel.UserLevelPowerUser.Level || settings.AllowOperatersToChangeReports;

				case UserPermissions.DeleteGraphs:
				case UserPermissions.EditGraphs:
					return user?.Level >= UserLevel.UserLevelPowerUser.Level || settings.AllowOperatersToChangeGraphs;

				case UserPermissions.ViewAuditTrail:
				case UserPermissions.ViewInstrumentData:
					return user?.Level >= UserLevel.UserLevelOperator.Level;

				// Permissions not listed here are refused.
				default:
					return false;
			}
		}

		#endregion
		#region INotifyPropertyChanged

public event PropertyChangedEventHandler PropertyChanged;

protected void OnPropertyChanged([CallerMemberName]string propertyName = null) 
{
PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
}

protected void OnPropertyChanged(string propertyName, object before, object after)
	{
		ViewModels.PropertyChangedNotificationInterceptor.Intercept(this, () => OnPropertyChanged(propertyName), propertyName, before, after);
	}

#endregion
	}
}
