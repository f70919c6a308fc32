/*
 * Holds a prompt's settings: an enable switch, a when string, a bypass switch, and whether it
 * applies to certifications. DataTag nests it as a data contract under its prompt key. Setters
 * ignore assignments of the current value and report real changes through
 * PropertyChangedNotificationInterceptor.Intercept, passing a callback that raises
 * PropertyChanged. The class enforces no rules among its fields, so any combination of values is
 * accepted, including a null when.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BrivaTia.v200.Concretes
{
	[DataContract]
	public class DataTagPrompt : System.ComponentModel.INotifyPropertyChanged
	{
		#region Fields
		private bool enableField;
		private string whenField;
		private bool allowBypassField;
		private bool applyToCertificationsField;
		#endregion

		#region Constructors
		#endregion

		#region Properties
		[DataMember(Name = "enable")]
		public bool enable
		{
			get
			{
				return this.enableField;
			}
			set
			{

				// When enable goes from false to true, the call passes before=false and
				// after=true. A second assignment of true raises nothing.
				if ((this.enableField.Equals(value) != true))
				{
					string name = nameof(this.enable);
					var oldValue = this.enable;
					this.enableField = value;
					var newValue = this.enable;
					this.OnPropertyChanged(name, oldValue, newValue);
				}
			}
		}

		[DataMember(Name = "when")]
		public string when
		{
			get
			{
				return this.whenField;
			}
			set
			{

				// The comparison is ordinal, so a change in letter case alone counts as a change
				// and is reported.
				if ((string.Equals(this.whenField, value, StringComparison.Ordinal) != true))
				{
					string name = nameof(this.when);
					var oldValue = this.when;
					this.whenField = value;
					var newValue = this.when;
					this.OnPropertyChanged(name, oldValue, newValue);
				}
			}
		}

		[DataMember(Name = "allowBypass")]
		public bool allowBypass
		{
			get
			{
				return this.allowBypassField;
			}
			set
			{

				if ((this.allowBypassField.Equals(value) != true))
				{
					string name = nameof(this.allowBypass);
					var oldValue = this.allowBypass;
					this.allowBypassField = value;
					var newValue = this.allowBypass;
					this.OnPropertyChanged(name, oldValue, newValue);
				}
			}
		}

		[DataMember(Name = "applyToCertifications")]
		public bool applyToCertifications
		{
			get
			{
				return this.applyToCertificationsField;
			}
			set
			{

				if ((this.applyToCertificationsField.Equals(value) != true))
				{
					string name = nameof(this.applyToCertifications);
					var oldValue = this.applyToCertifications;
					this.applyToCertificationsField = value;
					var newValue = this.applyToCertifications;
					this.OnPropertyChanged(name, oldValue, newValue);
				}
			}
		}
		#endregion

		#region Members
		/// <summary>
		/// This field is not a DataMember, so handlers never reach serialized output.
		/// </summary>
		[NonSerialized]
		private System.ComponentModel.PropertyChangedEventHandler PropertyChanged_delegate;
		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged
		{
			add
			{
				// The update is lock-free. Combine returns a new delegate, and CompareExchange
				// installs it only if no other thread replaced the field meanwhile; otherwise the
				// loop retries with the newer value.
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
					// Remove returns null once the last handler is gone. That leaves the field
					// null, so OnPropertyChanged raises nothing.
					System.ComponentModel.PropertyChangedEventHandler newHandler = (System.ComponentModel.PropertyChangedEventHandler)System.Delegate.Remove(currentHandler, value);
					handler = System.Threading.Interlocked.CompareExchange<System.ComponentModel.PropertyChangedEventHandler>(ref this.PropertyChanged_delegate, newHandler, currentHandler);
				} while ((object)handler != (object)currentHandler);
			}
		}

		protected void OnPropertyChanged(string propertyName)
		{
			// A single read of the field avoids a race with a concurrent removal.
			System.ComponentModel.PropertyChangedEventHandler handler = this.PropertyChanged_delegate;
			if (handler != null)
			{
				handler(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
			}
		}
		protected void OnPropertyChanged(string propertyName, object before, object after)
		{
			// The boxed old and new values reach the interceptor, and the event itself comes only
			// from the callback.
			PropertyChangedNotificationInterceptor.Intercept(this, () => this.OnPropertyChanged(propertyName), propertyName, before, after);
		}
		#endregion
	}
}
