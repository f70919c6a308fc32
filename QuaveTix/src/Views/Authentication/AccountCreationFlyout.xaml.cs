using QuaveTix.Authentication;
using Database.Model;
using System;
using System.Windows;

namespace QuaveTix.Views.Authentication
{

	/// <summary>
	/// Interaction logic for AccountCreationFlyout.xaml
	/// </summary>
	public partial class AccountCreationFlyout : IDisposable
	{
		public EventHandler OnSaveAccountOptions;

		private ConfigDbContext db = null;

		public AccountCreationFlyout()
		{
			InitializeComponent();

			VM = new ViewModels.Authentication.AuthenticationViewModel();
		}

		~AccountCreationFlyout()
		{
		}

		public void Dispose()
		{
		}

		private ViewModels.Authentication.AuthenticationViewModel vM;

		public ViewModels.Authentication.AuthenticationViewModel VM
		{
			get { return vM; }
			set { vM = value; }
		}

		private void AccountCreationButton_Click(object sender, RoutedEventArgs e)
		{
			// Nothing is created unless a handler is attached to OnSaveAccountOptions.
			if (OnSaveAccountOptions != null)
			{
				// An empty or non-AccountType selection makes the as-cast null, so this throws
				// before any database work.
				VM.AccountType = (AccountType_ComboBox.SelectedItem as AccountType).TypeName;
				VM.Level = (AccountType_ComboBox.SelectedItem as AccountType).Level;

				try
				{
					// The context is disposed when the block ends, but the db field still holds
					// the reference.
					using (db = AuthenticationService.Current.VerifyCurrentUserFromDatabase())
					{
						AuthenticationService.Current.CreateNewUser(db, VM.Username, VM.FirstName, VM.LastName, VM.AccountType, VM.Level, VM.ClearTextPassword);
					}
				}
				catch (Exception ex)
				{
					throw ex;
				}
			}
		}
	}
}
