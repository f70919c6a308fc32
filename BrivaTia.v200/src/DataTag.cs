/*
 * Holds one tag's name, entry kind, id, value, type, optional annotations and a nested
 * DataTagPrompt as a data contract whose member names fix the JSON keys. Only members marked
 * DataMember take part in serialization, so the handler list is never written out. Each setter
 * skips equal values, stores the new one, then forwards name, old and new value to
 * PropertyChangedNotificationInterceptor.Intercept with a callback that raises PropertyChanged.
 * Handler subscriptions use a compare-and-swap retry loop.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;

namespace BrivaTia.v200.Concretes
{
	[DataContract]
	public class DataTag : System.ComponentModel.INotifyPropertyChanged
	{
		#region Fields
		private string nameField;
		private string entryTypeField;
		private BrivaTia.v200.Concretes.DataTagPrompt promptField;
		private bool lockEntryField;
		private ObservableCollection<string> customAnnotationsField;
		private string typeField;
		private string idField;
		private string valueField;
		#endregion

		#region Constructors
		#endregion

		#region Properties
		[DataMember(Name = "name")]
		public string name
		{
			get
			{
				return this.nameField;
			}
			set
			{

				// Comparison is ordinal, so case counts. Changing name from "Tag" to "tag"
				// notifies, while assigning null over null does not.
				if ((string.Equals(this.nameField, value, StringComparison.Ordinal) != true))
				{
					string name = nameof(this.name);
					var oldValue = this.name;
					this.nameField = value;
					var newValue = this.name;
					this.OnPropertyChanged(name, oldValue, newValue);
				}
			}
		}

		[DataMember(Name = "entryType")]
		public string entryType
		{
			get
			{
				return this.entryTypeField;
			}
			set
			{

				if ((string.Equals(this.entryTypeField, value, StringComparison.Ordinal) != true))
				{
					string name = nameof(this.entryType);
					var oldValue = this.entryType;
					this.entryTypeField = value;
					var newValue = this.entryType;
					this.OnPropertyChanged(name, oldValue, newValue);
				}
			}
		}

		[DataMember(Name = "prompt")]
		public BrivaTia.v200.Concretes.DataTagPrompt prompt
		{
			get
			{
				return this.promptField;
			}
			set
			{

				// DataTagPrompt does not override Equals, so this compares references. Assigning a
				// fresh prompt with identical settings still notifies.
				if ((object.Equals(this.promptField, value) != true))
				{
					string name = nameof(this.prompt);
					var oldValue = this.prompt;
					this.promptField = value;
					var newValue = this.prompt;
					this.OnPropertyChanged(name, oldValue, newValue);
				}
			}
		}

		[DataMember(Name = "lockEntry")]
		public bool lockEntry
		{
			get
			{
				return this.lockEntryField;
			}
			set
			{

				if ((this.lockEntryField.Equals(value) != true))
				{
					string name = nameof(this.lockEntry);
					var oldValue = this.lockEntry;
					this.lockEntryField = value;
					var newValue = this.lockEntry;
					this.OnPropertyChanged(name, oldValue, newValue);
				}
			}
		}

		/// <summary>
		/// IsRequired=false is the DataMember default. The key may be absent, and the collection
		/// then stays null, since no constructor creates it.
		/// </summary>
		[DataMember(Name = "customAnnotations", IsRequired = false)]
		public ObservableCollection<string> customAnnotations
		{
			get
			{
				return this.customAnnotationsField;
			}
			set
			{

				// Only replacing the whole collection notifies here. Adding or removing items
				// inside it goes through the collection's own CollectionChanged, not this class's
				// event.
				if ((object.Equals(this.customAnnotationsField, value) != true))
				{
					string name = nameof(this.customAnnotations);
					var oldValue = this.customAnnotations;
					this.customAnnotationsField = value;
					var newValue = this.customAnnotations;
					this.OnPropertyChanged(name, oldValue, newValue);
				}
			}
		}

		[DataMember(Name = "type", IsRequired = false)]
		public string type
		{
			get
			{
				return this.typeField;
			}
			set
			{

				if ((string.Equals(this.typeField, value, StringComparison.Ordinal) != true))
				{
					string name = nameof(this.type);
					var oldValue = this.type;
					this.typeField = value;
					var newValue = this.type;
					this.OnPropertyChanged(name, oldValue, newValue);
				}
			}
		}

		[DataMember(Name = "id")]
		public string id
		{
			get
			{
				return this.idField;
			}
			set
			{

				if ((string.Equals(this.idField, value, StringComparison.Ordinal) != true))
				{
					string name = nameof(this.id);
					var oldValue = this.id;
					this.idField = value;
					var newValue = this.id;
					this.OnPropertyChanged(name, oldValue, newValue);
				}
			}
		}

		/// <summary>
		/// Json.NET leaves this key out when the value is null and skips a null in incoming JSON,
		/// so an existing value is not overwritten by null.
		/// </summary>
		[JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
		[DataMember(Name = "value")]
		public string value
		{
			get
			{
				return this.valueField;
			}
			set
			{

				if ((string.Equals(this.valueField, value, StringComparison.Ordinal) != true))
				{
					string name = nameof(this.value);
					var oldValue = this.value;
					this.valueField = value;
					var newValue = this.value;
					this.OnPropertyChanged(name, oldValue, newValue);
				}
			}
		}
		#endregion

		#region Members
		/// <summary>
		/// This field carries no DataMember, so neither the data contract nor Json.NET writes
		/// subscribers out, and a deserialized tag starts with no handlers.
		/// </summary>
		[NonSerialized]
		private System.ComponentModel.PropertyChangedEventHandler PropertyChanged_delegate;
		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged
		{
			add
			{
				// The loop retries until CompareExchange finds the list it read still in place, so
				// concurrent subscriptions are never lost.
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
			// The local copy guards against the last handler being removed between the check and
			// the call.
			System.ComponentModel.PropertyChangedEventHandler handler = this.PropertyChanged_delegate;
			if (handler != null)
			{
				handler(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
			}
		}
		protected void OnPropertyChanged(string propertyName, object before, object after)
		{
			// Each setter calls this overload. The name-only overload runs only through the lambda
			// given to Intercept.
			PropertyChangedNotificationInterceptor.Intercept(this, () => this.OnPropertyChanged(propertyName), propertyName, before, after);
		}
		#endregion
	}
}
