/*
 * Holds the fields of a new user account as change-notifying properties and creates that user
 * through AuthenticationService.Current. Each setter ignores a value equal to the current one,
 * then records the old and new values and passes them with the property name to OnPropertyChanged.
 * OnPropertyChanged routes the notification through PropertyChangedNotificationInterceptor.
 * CreateNewUser reads every field at call time, so they must be set beforehand, and it reports
 * failure through Status.
 */
using QuaveTix.Authentication;
using Database.Model;
using System;
using System.ComponentModel;

namespace QuaveTix.ViewModels.Authentication
{
	public class AuthenticationViewModel : INotifyPropertyChanged
	{
		#region Member Variables

		#endregion

		#region Public Properties

		private string username;

		public string Username
		{
			get { return username; }
			set
			{
				// Ordinal comparison means "bob" and "Bob" differ and raise a notification, while
				// null replaced by null does not.
				if (string.Equals(username, value, StringComparison.Ordinal))
					return;

				// Before and after are read through the getter so the interceptor receives the
				// exact old and new values of the property.
				var before = this.Username;
				username = value;
				var after = this.Username;

				this.OnPropertyChanged(nameof(this.Username), before, after);
			}
		}

		private string firstName;

		public string FirstName
		{
			get { return firstName; }
			set
			{
				if (string.Equals(firstName, value, StringComparison.Ordinal))
					return;

				var before = this.FirstName;
				firstName = value;
				var after = this.FirstName;

				this.OnPropertyChanged(nameof(this.FirstName), before, after);
			}
		}

		private string lastName;

		public string LastName
		{
			get { return lastName; }
			set
			{
				if (string.Equals(lastName, value, StringComparison.Ordinal))
					return;

				var before = this.LastName;
				lastName = value;
				var after = this.LastName;

				this.OnPropertyChanged(nameof(this.LastName), before, after);
			}
		}

		private string accountType;

		public string AccountType
		{
			get { return accountType; }
			set
			{
				if (string.Equals(accountType, value, StringComparison.Ordinal))
					return;

				var before = this.AccountType;
				accountType = value;
				var after = this.AccountType;

				this.OnPropertyChanged(nameof(this.AccountType), before, after);
			}
		}

		private int level;

		public int Level
		{
			get { return level; }
			set
			{
				if (level == value)
					return;

				var before = this.Level;
				level = value;
				var after = this.Level;

				this.OnPropertyChanged(nameof(this.Level), before, after);
			}
		}

		private string clearTextPassword;

		public string ClearTextPassword
		{
			get { return clearTextPassword; }
			set
			{
				if (string.Equals(clearTextPassword, value, StringComparison.Ordinal))
					return;

				var before = this.ClearTextPassword;
				clearTextPassword = value;
				var after = this.ClearTextPassword;

				this.OnPropertyChanged(nameof(this.ClearTextPassword), before, after);
			}
		}

		private string status;

		public string Status
		{
			get { return status; }
			set
			{
				if (string.Equals(status, value, StringComparison.Ordinal))
					return;

				var before = this.Status;
				status = value;
				var after = this.Status;

				this.OnPropertyChanged(nameof(this.Status), before, after);
			}
		}
		#endregion

		public bool CreateNewUser(ConfigDbContext db)
		{
			var newUser = AuthenticationService.Current.CreateNewUser(db, Username, FirstName, LastName, AccountType, Level, ClearTextPassword);

			// A null result from the service is the only failure signal checked and is reported as
			// an unavailable username. Status is cleared on success so an earlier message
			// disappears.
			if (newUser != null)
			{
				Status = string.Empty;
				return true;
			}

			// TryFindResource returns null when the key is absent, which leaves Status null rather
			// than throwing.
			Status = (string)System.Windows.Application.Current.TryFindResource("Validation_Username_Not_Available");
			return false;
		}

		#region Constructors

		public AuthenticationViewModel()
		{
		}

		#endregion

		#region INotificationPropertyChanged Implementation

		[field: NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged;

		protected void OnPropertyChanged(string propertyName)
		{
			// With no subscribers the event field is null and nothing is raised.
			if (this.PropertyChanged != null)
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}

		/// <summary>
		/// Instead of raising PropertyChanged directly, passes the raising as a callback to the
		/// interceptor together with the name and the old and new values, so whether and when the
		/// event fires is up to the interceptor.
		/// </summary>
		protected void OnPropertyChanged(string propertyName, object before, object after)
		{
			// > Logging what caused property changed notifications
			PropertyChangedNotificationInterceptor.Intercept
			(
				this,
				() => this.OnPropertyChanged(propertyName),
				propertyName,
				before,
				after
			);
		}
		#endregion
	}
}
