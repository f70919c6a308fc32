/*
 * Lists users from a ConfigDbContext in a grid and writes an audit log entry for each edit: first
 * name, last name, group, password and deletion. The panel owns one context at a time.
 * RefreshUserData saves and disposes the old context and opens a new one, and OnUnloaded disposes
 * the last one, so the handlers use this.db on the assumption that loading created it.
 * IsUsersEnabled and ActiveDirectoryDomain keep no state of their own; they forward to
 * SettingsService.Current and send change notifications through
 * PropertyChangedNotificationInterceptor.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using QuaveTix.Annotations;
using QuaveTix.Authentication;
using QuaveTix.Controls;
using QuaveTix.Helpers;
using QuaveTix.Settings;
using QuaveTix.ViewModels;
using QuaveTix.ViewModels.Authentication;
using QuaveTix.ViewModels.Users;
using Database.Model;
using Telerik.Windows.Controls;

namespace QuaveTix.Views.UserAuthentication
{
    public partial class UsersPanel : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// The grid rows are read from this context, so edits made in the grid are persisted by its
        /// SaveChanges. It is replaced by RefreshUserData and disposed on unload.
        /// </summary>
        private ConfigDbContext _db;

        private string _computerDomainName;

        private ConfigDbContext db
        {
            get
            {
                return this._db;
            }
            set
            {
                // Assigning the same instance, or null over null, raises no notification.
                if( object.Equals( this._db, value ) ) return;
                var before = this.db;
                this._db = value;
                var after = this.db;
                this.OnPropertyChanged( "db", before, after );
            }
        }

        /// <summary>
        /// Set once on load. Null means no computer domain was found, and in that case the
        /// auto-discover button is hidden.
        /// </summary>
        private string computerDomainName
        {
            get
            {
                return this._computerDomainName;
            }
            set
            {
                if( string.Equals( this._computerDomainName, value, StringComparison.Ordinal ) ) return;
                var before = this.computerDomainName;
                this._computerDomainName = value;
                var after = this.computerDomainName;
                this.OnPropertyChanged( "computerDomainName", before, after );
            }
        }

        public bool IsUsersEnabled
        {
            get
            {
                return SettingsService.Current.IsUsersEnabled;
            }
            set
            {
                // RefreshUserData runs before the setting changes, so pending edits are saved in
                // the current context. It is also passed to SetUsersEnabled as a callback, since
                // this setting changes which users are loaded.
                if( this.IsUsersEnabled == value ) return;
                var before = this.IsUsersEnabled;
                this.RefreshUserData();
                SettingsService.Current.SetUsersEnabled( value, this.RefreshUserData );
                var after = this.IsUsersEnabled;
                this.OnPropertyChanged( "IsUsersEnabled", before, after );
            }
        }

        public string ActiveDirectoryDomain
        {
            get
            {
                // The value is kept only in the settings service, so a read always returns the
                // current setting.
                return SettingsService.Current.ActiveDirectoryDomain;
            }
            set
            {
                if( string.Equals( this.ActiveDirectoryDomain, value, StringComparison.Ordinal ) ) return;
                var before = this.ActiveDirectoryDomain;
                SettingsService.Current.ActiveDirectoryDomain = value;
                var after = this.ActiveDirectoryDomain;
                this.OnPropertyChanged( "ActiveDirectoryDomain", before, after );
            }
        }

        public UsersPanel()
        {
            this.InitializeComponent();

            this.Loaded += this.OnLoaded;
            this.Unloaded += this.OnUnloaded;
        }

        private void OnLoaded( object sender, RoutedEventArgs e )
        {
            // In the designer no context is opened, and db stays null.
            if( !DesignerProperties.GetIsInDesignMode( this ) )
                this.RefreshUserData();

            this.computerDomainName = ActiveDirectoryHelper.GetComputerDomainName();

            // The resource string's placeholder is filled with the domain name. When no domain is
            // found, the button is collapsed and the text box gets a uniform margin of 10 to fill
            // the space.
            if( this.computerDomainName != null )
                this.ButtonADDomainAutoDiscover.ToolTip = string.Format( this.TryFindResource( "Label_AD_Domain_Use_My_Domain" ) as string, this.computerDomainName );
            else
            {
                this.ButtonADDomainAutoDiscover.Visibility = Visibility.Collapsed;
                this.TextBoxActiveDirectoryDomain.Margin = new Thickness( 10 );
            }
        }

        private void OnUnloaded( object sender, RoutedEventArgs e )
        {
            // RefreshUserData saves pending edits and opens a fresh context, which is then
            // disposed and cleared. Unloading therefore persists changes and leaves no open
            // context; a later Loaded opens a new one.
            this.RefreshUserData();

            this.db?.Dispose();
            this.db = null;
        }

        private void FirstNameBox_OnTextChanged( object sender, TextChangedEventArgs e )
        {
            // Only an InputValidatedTextBox bound to a User is audited; any other sender logs
            // nothing.
            if( !( sender is InputValidatedTextBox box ) || !( box.DataContext is User user ) )
                return;

            // Runs on every text change, so typing a name writes one audit entry and one
            // SaveChanges per change. After is read from the bound User, not from the box, and no
            // Before is recorded.
            DatabaseHelper.Record( new Database.Model.AuditLog
            {
                PropertyName = this.TryFindResource( "Header_User_FirstName" ) as string,
                After = user.FirstName,
                Identifier = string.Format( this.TryFindResource( "AuditLog_App_User_FirstName_Changed" ) as string, user.Username ),
                Username = AuthenticationService.Current.AuthenticatedUsername,
                CreatedOn = DateTime.UtcNow
            }, this.db );

            // This save also commits the name edit itself, because the User belongs to this
            // context.
            this.db.SaveChanges();
        }

        private void LastNameBox_OnTextChanged( object sender, TextChangedEventArgs e )
        {
            // Same flow as the first name handler, auditing LastName instead.
            if( !( sender is InputValidatedTextBox box ) || !( box.DataContext is User user ) )
                return;

            DatabaseHelper.Record( new Database.Model.AuditLog
            {
                PropertyName = this.TryFindResource( "Header_User_LastName" ) as string,
                After = user.LastName,
                Identifier = string.Format( this.TryFindResource( "AuditLog_App_User_LastName_Changed" ) as string, user.Username ),
                Username = AuthenticationService.Current.AuthenticatedUsername,
                CreatedOn = DateTime.UtcNow
            }, this.db );

            this.db.SaveChanges();
        }

        private void UserGroupComboBox_OnSelectionChanged( object sender, SelectionChangedEventArgs e )
        {
            if( !( sender is RadComboBox combo ) || !( combo.DataContext is User user ) )
                return;

            // Only a swap of exactly one level for another is audited; for example, a first
            // selection with nothing removed logs nothing.
            if( e.RemovedItems?.Count == 1 &&
                e.AddedItems?.Count == 1 &&
                e.RemovedItems[0] is UserLevel before &&
                e.AddedItems[0] is UserLevel after )
            {
                DatabaseHelper.Record( new Database.Model.AuditLog
                {
                    PropertyName = this.TryFindResource( "Header_User_Group" ) as string,
                    Before = before.DisplayName,
                    After = after.DisplayName,
                    Identifier = string.Format( this.TryFindResource( "AuditLog_App_User_User_Group_Changed" ) as string, user.Username ),
                    Username = AuthenticationService.Current.AuthenticatedUsername,
                    CreatedOn = DateTime.UtcNow
                }, this.db );

                this.db.SaveChanges();

                // A move into or out of the administrator level reloads the users from a new
                // context; other level changes leave the grid as it is.
                if( before.Level == UserLevel.UserLevelAdministrator.Level ||
                    after.Level == UserLevel.UserLevelAdministrator.Level )
                    this.RefreshUserData();
            }
        }

        /// <summary>
        /// Fill this view with user from the DB. Should only be called on load, or re-parent of parent window, and after settings
        /// changes that alter what users are loaded
        /// </summary>
        public void RefreshUserData()
        {
            // Pending edits in the old context are saved before it is disposed, so replacing it
            // loses nothing.
            this.db?.SaveChanges();
            this.db?.Dispose();

            this.db = new ConfigDbContext();

            // Clearing ItemsSource first makes the grid drop its old rows before it takes the new
            // list.
            this.UsersGridView.ItemsSource = null;
            this.UsersGridView.ItemsSource = this.db?.Users.ToList();

            // Raised directly so bindings re-read IsUsersEnabled even when the setting changed
            // outside this panel's setter.
            this.PropertyChanged?.Invoke( this, new PropertyChangedEventArgs( nameof( this.IsUsersEnabled ) ) );
        }

        private void OnAdd( object sender, RoutedEventArgs e )
        {
            // The window works on the panel's context. A new user starts as a local account at the
            // administrator level.
            var setPasswordWindow = new NewUserWindow( this.db ) { DataContext = new AuthenticationViewModel { 
                Level = UserLevel.UserLevelAdministrator.Level,
                AccountType = "local"
            } };

            setPasswordWindow.ShowDialogWithParent( this );

            // Saves whatever the window left in the shared context and reloads the grid.
            this.RefreshUserData();
        }

        private void OnDelete( object sender, RoutedEventArgs e )
        {
            var selectedUser = this.UsersGridView.SelectedItem as User;

            if( selectedUser == null )
                return;

            var loggedInUser = AuthenticationService.Current.AuthenticatedUser;

            // Don't allow deleting self
            if( string.Equals( selectedUser.Username, loggedInUser?.Username, StringComparison.OrdinalIgnoreCase ) )
            {
                var errMsg = new ConfirmationDialog { MessageText = this.TryFindResource( "Message_Error_Delete_Self" ) as string };
                TelerikRadWindowExt.ShowConfirmationDialogOverlay( errMsg, null, false );
                return;
            }

            // The last-local-admin guard applies only to local accounts while users are enabled.
            // For example, if the selected user is the only local admin, deletion is refused; AD
            // accounts skip the check.
            if( SettingsService.Current.IsUsersEnabled && selectedUser.AccountType == "local" )
            {
                var isAdmin = selectedUser.IsAdmin;

                if( isAdmin )
                {
                    // AsEnumerable loads all users into memory so the case-insensitive comparison
                    // runs in .NET rather than in the query.
                    var otherLocalAdmins = this.db.Users.AsEnumerable().Where( user => user.AccountType == "local" &&
                                                                        user.IsAdmin &&
                                                                        !string.Equals( user.Username,
                                                                                        selectedUser.Username,
                                                                                        StringComparison.OrdinalIgnoreCase ) );

                    if( otherLocalAdmins.Any() == false )
                    {
                        var errMsg = new ConfirmationDialog { MessageText = this.TryFindResource( "Message_Error_Delete_All_Local_Admins" ) as string };
                        TelerikRadWindowExt.ShowConfirmationDialogOverlay( errMsg, null, false );
                        return;
                    }
                }
            }

            var dialog = new ConfirmationDialog( System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Asterisk, null )
            {
                MessageText = string.Format( this.TryFindResource( "Message_Generic_Delete_Confirmation" ) as string, selectedUser.Username )
            };

            TelerikRadWindowExt.ShowConfirmationDialogOverlay( dialog, () =>
             {
                 // Anything but Yes cancels the deletion.
                 if( dialog.Result != System.Windows.Forms.DialogResult.Yes )
                     return;

                 this.db.Users.Remove( selectedUser );


                 // There is no SaveChanges here: the RefreshUserData call below saves both the
                 // removal and the audit entry before replacing the context.
                 DatabaseHelper.Record( new Database.Model.AuditLog
                 {
                     Identifier = string.Format( this.TryFindResource( "AuditLog_App_User_Deleted" ) as string, selectedUser.Username ),
                     Username = AuthenticationService.Current.AuthenticatedUsername,
                     CreatedOn = DateTime.UtcNow
                 }, this.db );

                 this.RefreshUserData();
             }, false );
        }

        private void PasswordButton_OnClick( object sender, RoutedEventArgs e )
        {
            if( !( sender is RadButton button ) || !( button.DataContext is User user ) )
                return;

            // AD accounts get an error message and are left unchanged.
            if( user.AccountType.Equals( "AD", StringComparison.OrdinalIgnoreCase ) )
            {
                var errMsg = new ConfirmationDialog { MessageText = this.TryFindResource( "Message_Error_Cant_Set_AD_Password" ) as string };
                TelerikRadWindowExt.ShowConfirmationDialogOverlay( errMsg, null, false );
                return;
            }

            // The view model wraps the current hash and salt. RequireChangedPassword is on
            // whenever a maximum password age other than zero is set.
            var viewModel = new UserViewModelV210( new BrivaTia.v210.Concretes.User
            {
                password = user.HashedPassword,
                salt = user.HashedPasswordSalt
            }, null )
                                {
                                    RequireComplexPassword = SettingsService.Current.RequireComplexUserPasswords,
                                    RequireChangedPassword = SettingsService.Current.MaxPasswordAgeInDays != 0
                                };

            var setPasswordControl = new QuaveTix.Views.ApexConfigView.Users.SetPasswordControl
            {
                DataContext = viewModel
            };

            setPasswordControl.ShowOverlay( () =>
            {
                // If the password was not set successfully, the user, the log and the database
                // stay unchanged.
                if( !setPasswordControl.PasswordSetSuccessfully ) return;
                
                // A new salt is generated for every change, and the hash is built from the new
                // password with that salt. PasswordCreatedOn restarts at the current UTC time.
                var salt = BrivaTia.v200.GalriNorPasswords.GenerateSalt();
                user.HashedPasswordSalt = salt;
                user.HashedPassword = BrivaTia.v200.GalriNorPasswords.CreateHash( viewModel.Password, salt );
                user.PasswordCreatedOn = DateTime.UtcNow;

                DatabaseHelper.Record( new Database.Model.AuditLog
                {
                    Identifier = string.Format( this.TryFindResource( "AuditLog_App_User_Password_Changed" ) as string, user.Username ),
                    Username = AuthenticationService.Current.AuthenticatedUsername,
                    CreatedOn = DateTime.UtcNow
                }, this.db );

                this.db.SaveChanges();
            } );
        }

        /// <summary>
        /// Same pattern as SettingsPanel: the property setters reach the event through the
        /// interceptor, while some methods raise it directly.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged( string propertyName )
        {
            this.PropertyChanged?.Invoke( this, new PropertyChangedEventArgs( propertyName ) );
        }

        [NotifyPropertyChangedInvocator]
        protected void OnPropertyChanged( string propertyName, object before, object after )
        {
            void Invoker()
            {
                this.OnPropertyChanged( propertyName );
            }

            PropertyChangedNotificationInterceptor.Intercept( this, Invoker, propertyName, before, after );
        }

        private void ADDomainAutoDiscover_OnClick( object sender, RoutedEventArgs e )
        {
            // Writes the discovered domain straight into the settings, bypassing the
            // ActiveDirectoryDomain setter. The interceptor is not called, and only a plain
            // PropertyChanged is raised. The button is collapsed when no domain was found, so this
            // value is normally set.
            SettingsService.Current.ActiveDirectoryDomain = this.computerDomainName;
            this.PropertyChanged?.Invoke( this, new PropertyChangedEventArgs( nameof( this.ActiveDirectoryDomain ) ) );
        }
    }
}
