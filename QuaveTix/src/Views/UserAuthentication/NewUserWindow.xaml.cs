using QuaveTix.Authentication;
using QuaveTix.ViewModels.Authentication;
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using QuaveTix.Controls;
using QuaveTix.Settings;
using Database.Model;
using Telerik.Windows.Controls;

namespace QuaveTix.Views.UserAuthentication
{
	public class NewUserWindow : LorledorWindow, IComponentConnector
	{
		internal RadComboBox ComboBoxAccountType;

		internal RadPasswordBox NewUserPassword;

		internal RadPasswordBox NewUserPasswordReEnter;

		private bool _contentLoaded;

		private ConfigDbContext Db { get; set; }

		private AuthenticationViewModel ViewModel => DataContext as AuthenticationViewModel;

		public NewUserWindow(ConfigDbContext db)
		{
			InitializeComponent();
			Db = db;
			ComboBoxAccountType.ItemsSource = new[]
			{
				new { Display = TryFindResource("User_Type_local") as string, Value = "local" },
				new { Display = TryFindResource("User_Type_AD") as string, Value = "AD" }
			};
			UpdateAccountTypeVisibility();
		}

		private void UpdateAccountTypeVisibility()
		{
			if (ViewModel?.AccountType == "AD")
			{
				NewUserPassword.Password = NewUserPasswordReEnter.Password = System.Guid.NewGuid().ToString();
				NewUserPassword.Visibility = NewUserPasswordReEnter.Visibility = Visibility.Collapsed;
			}
			else
			{
				NewUserPassword.Password = NewUserPasswordReEnter.Password = string.Empty;
				NewUserPassword.Visibility = NewUserPasswordReEnter.Visibility = Visibility.Visible;
			}
		}

		private void CreateNewUser_OnClick(object sender, RoutedEventArgs e)
		{
			var isADAccount = ViewModel.AccountType == "AD";
			if (string.IsNullOrEmpty(ViewModel.Username))
			{
				ViewModel.Status = TryFindResource("Validation_Username_Missing") as string;
				return;
			}
			if (string.IsNullOrEmpty(ViewModel.FirstName))
			{
				ViewModel.Status = TryFindResource("Validation_First_Name_Missing") as string;
				return;
			}
			if (string.IsNullOrEmpty(ViewModel.LastName))
			{
				ViewModel.Status = TryFindResource("Validation_Last_Name_Missing") as string;
				return;
			}
			if (isADAccount is false && string.IsNullOrEmpty(ViewModel.ClearTextPassword))
			{
				ViewModel.Status = TryFindResource("Validation_Password_Missing") as string;
				return;
			}
			if (ViewModel.ClearTextPassword != NewUserPasswordReEnter.Password)
			{
				ViewModel.Status = TryFindResource("Validation_Passwords_Not_Matching") as string;
				return;
			}
			if (!InputValidatedTextBox.FirstCharIsLetterOrNumber(ViewModel.ClearTextPassword))
			{
				ViewModel.Status = TryFindResource("Validation_Password_Not_Starting_With_Letter_Or_Number") as string;
				return;
			}
			if (isADAccount is false && SettingsService.Current.RequireComplexUserPasswords && !AuthenticationService.IsPasswordComplex(ViewModel.ClearTextPassword))
			{
				ViewModel.Status = (TryFindResource("Label_RequireComplexUserPasswords") as string) + "\r\n" +
				                   (TryFindResource("Tooltip_RequireComplexUserPasswords") as string);
				return;
			}
			
			if (ViewModel.CreateNewUser(Db))
			{
				Close();
			}
		}
		
		private void NewUserPassword_OnPasswordChanged(object sender, RoutedEventArgs e)
		{
			if (ViewModel == null || !(sender is RadPasswordBox passwordBox)) return;
			var sanitized = Regex.Replace(passwordBox.Password, @"[^\u0000-\u007F]+", string.Empty);
			if (passwordBox.Password != sanitized) passwordBox.Password = sanitized;
			ViewModel.ClearTextPassword = passwordBox.Password;
		}

		private void AccountType_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			UpdateAccountTypeVisibility();
		}
		
		[GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
		[DebuggerNonUserCode]
		public void InitializeComponent()
		{
			if (_contentLoaded)
			{
				return;
			}
			_contentLoaded = true;
			Uri resourceLocator = new Uri("/QuaveTix;component/views/userauthentication/newuserwindow.xaml", UriKind.Relative);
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
					ComboBoxAccountType = (RadComboBox)target;
					ComboBoxAccountType.SelectionChanged += AccountType_OnSelectionChanged;
					break;
				case 2:
					NewUserPassword = (RadPasswordBox)target;
					NewUserPassword.PasswordChanged += NewUserPassword_OnPasswordChanged;
					break;
				case 3:
					NewUserPasswordReEnter = (RadPasswordBox)target;
					break;
				case 4:
					((RadButton)target).Click += CreateNewUser_OnClick;
					break;
				default:
					_contentLoaded = true;
					break;
			}
		}
	}
}
