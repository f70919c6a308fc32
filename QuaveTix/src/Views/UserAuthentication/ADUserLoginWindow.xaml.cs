using QuaveTix.Authentication;
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using QuaveTix.Annotations;
using QuaveTix.Controls;
using QuaveTix.ViewModels;
using Telerik.Windows.Controls;

namespace QuaveTix.Views.UserAuthentication
{
	public class ADUserLoginWindow : LorledorWindow, IComponentConnector, INotifyPropertyChanged
	{
		internal TextBlock Status;

		private bool _contentLoaded;

		private ADAuthenticationViewModel ViewModel => DataContext as ADAuthenticationViewModel;

		public ADUserLoginWindow()
		{
			this.InitializeComponent();
		}

		private void User_Login_OK_OnClick(object sender, RoutedEventArgs e)
		{
			if (!(sender is RadButton button)) return;
			button.IsEnabled = false;
			try
			{
				ViewModel.IsLoginSuccessful = ActiveDirectoryHelper.IsValidCredentials(ViewModel.Domain, ViewModel.Secure, ViewModel.Username, ViewModel.Password);
				if (ViewModel.IsLoginSuccessful)
				{
					Close();
				}
				else
				{
					Status.Text = TryFindResource("Validation_Login_Failed") as string;
				}
			}
			finally
			{
				button.IsEnabled = true;
			}
		}

		private void Cancel_OnClick(object sender, RoutedEventArgs e)
		{
			Close();
		}

		private void RadPasswordBox_OnPasswordChanged(object sender, RoutedEventArgs e)
		{
			var passwordBox = sender as RadPasswordBox;
			ViewModel.Password = passwordBox?.Password;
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
			Uri resourceLocator = new Uri("/QuaveTix;component/views/userauthentication/aduserloginwindow.xaml", UriKind.Relative);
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
					((RadPasswordBox)target).PasswordChanged += RadPasswordBox_OnPasswordChanged;
					break;
				case 2:
					Status = (TextBlock)target;
					break;
				case 3:
					((RadButton)target).Click += User_Login_OK_OnClick;
					break;
				case 4:
					((RadButton)target).Click += Cancel_OnClick;
					break;
				default:
					_contentLoaded = true;
					break;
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
			PropertyChangedNotificationInterceptor.Intercept(this, () => RaisePropertyChanged(propertyName), propertyName, before, after);
		}
	}

	public class ADAuthenticationViewModel
	{
		public string Domain { get; set; }
		public bool Secure { get; set; }
		public string Username { get; set; }
		public string Password { get; set; }
		public bool IsLoginSuccessful { get; set; }
	}
}
