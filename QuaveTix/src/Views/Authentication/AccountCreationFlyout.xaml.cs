/*
 * Code-behind for the account creation flyout. It collects a new user's details in its
 * AuthenticationViewModel and, when the create button is clicked, stores them through
 * AuthenticationService.
 */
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
		/// <summary>
		/// Public delegate field rather than an event, so callers can assign or invoke it directly.
		/// </summary>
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
			// Nothing happens unless a handler is attached to OnSaveAccountOptions.
			if (OnSaveAccountOptions != null)
			{
				// An empty or non-AccountType selection makes the as-cast null, so nothing
				// is created and no database work is done.
				var selectedType = AccountType_ComboBox.SelectedItem as AccountType;
				if (selectedType == null)
					return;
				VM.AccountType = selectedType.TypeName;
				VM.Level = selectedType.Level;

				try
				{
					// The context from VerifyCurrentUserFromDatabase is disposed when the using
					// block ends, after both CreateNewUser and the OnSaveAccountOptions call. The
					// handler runs whatever CreateNewUser returned.
					using (db = AuthenticationService.Current.VerifyCurrentUserFromDatabase())
					{
						AuthenticationService.Current.CreateNewUser(db, VM.Username, VM.FirstName, VM.LastName, VM.AccountType, VM.Level, VM.ClearTextPassword);
						OnSaveAccountOptions(this, EventArgs.Empty);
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
