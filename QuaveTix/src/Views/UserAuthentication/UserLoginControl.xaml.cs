using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Security.Cryptography;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using BrivaTia.Communication;
using BrivaTia.Helper;
using BrivaTia.v200;
using BrivaTia.v210.Concretes;
using QuaveTix.Authentication;
using QuaveTix.Helpers;
using QuaveTix.Settings;
using QuaveTix.ViewModels;
using QuaveTix.ViewModels.Authentication;
using QuaveTix.ViewModels.Users;
using QuaveTix.Views.ApexConfigView.Users;
using Database.Model;
using Telerik.Windows.Controls;

namespace QuaveTix.Views.UserAuthentication
{
	public class UserLoginControl : UserControl, IComponentConnector, INotifyPropertyChanged
	{
		public class LoggedInEventArgs : EventArgs
		{
			public AuthenticationViewModel AuthenticationViewModel { get; set; }
		}

		public delegate void LoggedInEventHandler(object sender, LoggedInEventArgs e);

		private ushort _passcode;

		private int _passcodeRetries;

		internal RadTabItem TabItemUserLogin;

		internal RadWatermarkTextBox TextBoxUsername;

		internal RadPasswordBox UserPasswordBox;

		internal RadButton ButtonClose;

		internal RadTabItem TabItemServiceLogin;

		internal RadPasswordBox ServicePasswordBox;

		private bool _contentLoaded;

		private AuthenticationViewModel ViewModel => DataContext as AuthenticationViewModel;

		public ushort Passcode
		{
			get { return _passcode; }
			set
			{
				if (_passcode == value) return;
				var oldValue = Passcode;
				_passcode = value;
				var after = Passcode;
				OnPropertyChanged(nameof(Passcode), oldValue, after);
			}
		}

		public int PasscodeRetries
		{
			get { return _passcodeRetries; }
			set
			{
				if (_passcodeRetries == value) return;
				var oldValue = PasscodeRetries;
				_passcodeRetries = value;
				var after = PasscodeRetries;
				OnPropertyChanged(nameof(PasscodeRetries), oldValue, after);
			}
		}


		public event LoggedInEventHandler UserLoggedIn;

		public UserLoginControl()
		{
			InitializeComponent();
			ResetViewModel();
			ResetPasscode();
		}

		public void ResetPasscode()
		{
			var bytes = new byte[4];
			using (var random = RandomNumberGenerator.Create())
			{
				random.GetBytes(bytes);
			}
			Passcode = (ushort)(1000 + BitConverter.ToUInt32(bytes, 0) % 64535);
			PasscodeRetries = 5;
		}

		public void ResetViewModel()
		{
			DataContext = new AuthenticationViewModel();
			UserPasswordBox.Password = string.Empty;
		}

		public void SetRequiredUsername(string username)
		{
			if (string.IsNullOrEmpty(username))
			{
				TextBoxUsername.IsEnabled = true;
				ButtonClose.Visibility = Visibility.Visible;
			}
			else
			{
				TextBoxUsername.IsEnabled = false;
				ButtonClose.Visibility = Visibility.Collapsed;
				ViewModel.Username = username;
				ViewModel.Status = TryFindResource("Message_App_Locked_Idle") as string;
			}
		}
		
		private async void User_Login_OK_OnClick(object sender, RoutedEventArgs e)
		{
			if (!(sender is RadButton button)) return;
			button.IsEnabled = false;
			try
			{
				var (status, message) = await AuthenticationService.Current.Login(ViewModel.Username, ViewModel.ClearTextPassword);

				switch (status)
				{
					case QuaveTix.Authentication.LoginStatus.Success:
					case QuaveTix.Authentication.LoginStatus.PasswordChangeRequired:
						UserLoggedIn?.Invoke(this, new LoggedInEventArgs() { AuthenticationViewModel = ViewModel });
						ResetViewModel();
						break;

					default:
						ViewModel.Status = message;
						break;
				}
				if (status != QuaveTix.Authentication.LoginStatus.PasswordChangeRequired) return;
				
				var instrumentUser = new BrivaTia.v210.Concretes.User();
				using (var db = new ConfigDbContext())
				{
					var dbUser = db.Users.Single(user => user.Username.ToLower() ==
						AuthenticationService.Current.AuthenticatedUsername.ToLower());
					instrumentUser.password = dbUser.HashedPassword;
					instrumentUser.salt = dbUser.HashedPasswordSalt;
				}
				var userViewModel = new UserViewModelV210(instrumentUser, null)
				{
					RequireComplexPassword = SettingsService.Current.RequireComplexUserPasswords,
					RequireChangedPassword = SettingsService.Current.MaxPasswordAgeInDays != 0
				};
				var setPasswordControl = new SetPasswordControl() { DataContext = userViewModel };
				setPasswordControl.PasswordChangeRequiredText.Visibility = Visibility.Visible;
				setPasswordControl.ShowOverlay(async () =>
				{
					if (!setPasswordControl.PasswordSetSuccessfully)
					{
						AuthenticationService.Current.Logout();
						await AuthenticationService.RestartApp();
					}
					else
					{
						using (var db = new ConfigDbContext())
						{
							var dbUser = db.Users.Single(user => user.Username.ToLower() ==
								AuthenticationService.Current.AuthenticatedUsername.ToLower());
							var salt = GalriNorPasswords.GenerateSalt();
							dbUser.HashedPasswordSalt = salt;
							dbUser.HashedPassword = GalriNorPasswords.CreateHash(userViewModel.Password, salt);
							dbUser.PasswordCreatedOn = System.DateTime.UtcNow;
							DatabaseHelper.Record(new Database.Model.AuditLog()
							{
								Identifier = string.Format(TryFindResource("AuditLog_App_User_Password_Changed") as string, dbUser.Username),
								Username = AuthenticationService.Current.AuthenticatedUsername,
								CreatedOn = System.DateTime.UtcNow
							}, db);
							db.SaveChanges();
						}
					}
				});
			}
			finally
			{
				button.IsEnabled = true;
			}
		}

		private void Service_Login_OK_OnClick(object sender, RoutedEventArgs e)
		{
			if (PasscodeRetries <= 1)
			{
				ResetPasscode();
			}
			else
			{
				PasscodeRetries--;
			}
			var generator = new GalriNorPasswordGenerator(Configuration.FirmwareVersion20, Passcode);
			if (ServicePasswordBox.Password == generator.GetPassword(PasscodeType.ServiceUser))
			{
				DatabaseHelper.Record(
					new Database.Model.AuditLog()
					{
						Identifier = TryFindResource("AuditLog_Service_Login_Success") as string,
						CreatedOn = DateTime.UtcNow
					}, null);
				SettingsService.Current.SetUsersEnabled(false, async () => await AuthenticationService.RestartApp());
			}
			else
			{
				DatabaseHelper.Record(
					new Database.Model.AuditLog()
					{
						Identifier = TryFindResource("AuditLog_Service_Login_Fail") as string,
						CreatedOn = DateTime.UtcNow
					}, null);
			}
			ServicePasswordBox.Password = string.Empty;
		}

		private void Cancel_OnClick(object sender, RoutedEventArgs e)
		{
			UserLoggedIn?.Invoke(this, new LoggedInEventArgs() { AuthenticationViewModel = null });
		}

		private void RadPasswordBox_OnPasswordChanged(object sender, RoutedEventArgs e)
		{
			var passwordBox = sender as RadPasswordBox;
			ViewModel.ClearTextPassword = passwordBox?.Password;
		}
		
		[GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
		[DebuggerNonUserCode]
		public void InitializeComponent()
		{
			if (this._contentLoaded)
			{
				return;
			}
			this._contentLoaded = true;
			Uri resourceLocator = new Uri("/QuaveTix;component/views/userauthentication/userlogincontrol.xaml", UriKind.Relative);
			Application.LoadComponent(this, resourceLocator);
		}

		[GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
		[DebuggerNonUserCode]
		internal Delegate _CreateDelegate(Type delegateType, string handler)
		{
			return Delegate.CreateDelegate(delegateType, this, handler);
		}

		[GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
		[DebuggerNonUserCode]
		[EditorBrowsable(EditorBrowsableState.Never)]
		void IComponentConnector.Connect(int connectionId, object target)
		{
			switch (connectionId)
			{
				case 1:
					this.TabItemUserLogin = (RadTabItem)target;
					return;
				case 2:
					this.TextBoxUsername = (RadWatermarkTextBox)target;
					return;
				case 3:
					this.UserPasswordBox = (RadPasswordBox)target;
					this.UserPasswordBox.PasswordChanged += this.RadPasswordBox_OnPasswordChanged;
					return;
				case 4:
					((RadButton)target).Click += this.User_Login_OK_OnClick;
					return;
				case 5:
					this.ButtonClose = (RadButton)target;
					this.ButtonClose.Click += this.Cancel_OnClick;
					return;
				case 6:
					this.TabItemServiceLogin = (RadTabItem)target;
					return;
				case 7:
					this.ServicePasswordBox = (RadPasswordBox)target;
					return;
				case 8:
					((RadButton)target).Click += this.Service_Login_OK_OnClick;
					return;
				case 9:
					((RadButton)target).Click += this.Cancel_OnClick;
					return;
				default:
					this._contentLoaded = true;
					return;
			}
		}

		[field: NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged;

		protected void RaisePropertyChanged(string propertyName)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}

		protected void OnPropertyChanged(string propertyName, object before, object after)
		{
			QuaveTix.ViewModels.PropertyChangedNotificationInterceptor.Intercept(this, () => RaisePropertyChanged(propertyName), propertyName, before, after);
		}
	}
}
