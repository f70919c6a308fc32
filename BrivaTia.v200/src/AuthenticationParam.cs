/*
 * Stores two on/off switches, one for users and one for guests, and reports each real change of
 * either. A setter compares first, writes the field, then hands the property name with the old and
 * new value to PropertyChangedNotificationInterceptor.Intercept, along with a callback that raises
 * PropertyChanged. The event is raised only through that callback. Subscribing and unsubscribing
 * update the shared handler list with a lock-free retry loop, so they can run from several
 * threads.
 */
using System;

namespace BrivaTia.v200.Concretes
{
	public class AuthenticationParam : IAuthenticationParam, System.ComponentModel.INotifyPropertyChanged
	{
		#region Fields
		private bool enableUsersField;
		private bool enableGuestField;
		#endregion

		#region Properties
		public bool enableUsers
		{
			get
			{
				return this.enableUsersField;
			}
			set
			{

				// Assigning the value already held does nothing and notifies no one. When
				// enableUsers goes from false to true, the call passes before=false and
				// after=true, both boxed.
				if ((this.enableUsersField.Equals(value) != true))
				{
					string name = nameof(this.enableUsers);
					var oldValue = this.enableUsers;
					this.enableUsersField = value;
					var newValue = this.enableUsers;
					this.OnPropertyChanged(name, oldValue, newValue);
				}
			}
		}

		public bool enableGuest
		{
			get
			{
				return this.enableGuestField;
			}
			set
			{

				if ((this.enableGuestField.Equals(value) != true))
				{
					string name = nameof(this.enableGuest);
					var oldValue = this.enableGuest;
					this.enableGuestField = value;
					var newValue = this.enableGuest;
					this.OnPropertyChanged(name, oldValue, newValue);
				}
			}
		}
		#endregion

		#region Members
		[NonSerialized]
		private System.ComponentModel.PropertyChangedEventHandler PropertyChanged_delegate;
		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged
		{
			add
			{
				// Delegates are immutable, so Combine builds a new list. CompareExchange installs
				// it only if the field still holds the list read here; otherwise the loop retries
				// with the newer list it returned.
				System.ComponentModel.PropertyChangedEventHandler handler = this.PropertyChanged_delegate;
				System.ComponentModel.PropertyChangedEventHandler currentHandler;
				do
				{
					currentHandler = handler;
					System.ComponentModel.PropertyChangedEventHandler newHandler = (System.ComponentModel.PropertyChangedEventHandler)System.Delegate.Combine(currentHandler, value);
					handler = System.Threading.Interlocked.CompareExchange<System.ComponentModel.PropertyChangedEventHandler>(ref this.PropertyChanged_delegate, newHandler, currentHandler);
				} while ((object)handler != (object)currentHandler);
			}
			remove
			{
				System.ComponentModel.PropertyChangedEventHandler handler = this.PropertyChanged_delegate;
				System.ComponentModel.PropertyChangedEventHandler currentHandler;
				do
				{
					currentHandler = handler;
					System.ComponentModel.PropertyChangedEventHandler newHandler = (System.ComponentModel.PropertyChangedEventHandler)System.Delegate.Remove(currentHandler, value);
					handler = System.Threading.Interlocked.CompareExchange<System.ComponentModel.PropertyChangedEventHandler>(ref this.PropertyChanged_delegate, newHandler, currentHandler);
				} while ((object)handler != (object)currentHandler);
			}
		}

		protected void OnPropertyChanged(string propertyName)
		{
			// Reading the field once into a local means a concurrent removal of the last handler,
			// between the null check and the call, cannot cause a null reference.
			System.ComponentModel.PropertyChangedEventHandler handler = this.PropertyChanged_delegate;
			if (handler != null)
			{
				handler(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
			}
		}
		protected void OnPropertyChanged(string propertyName, object before, object after)
		{
			// The interceptor receives the change details and the callback that raises the event
			// in one call.
			PropertyChangedNotificationInterceptor.Intercept(this, () => this.OnPropertyChanged(propertyName), propertyName, before, after);
		}
		#endregion
	}
}
