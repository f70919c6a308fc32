/*
 * Models a numbered group that keeps integer lists for locations, recipes and certifications plus
 * its own RoomParam, serialized under fixed lowercase keys. Two factories build it: one converts
 * any object by a JSON round trip, and the other fills a fresh user-made group with starter
 * values. Every property setter compares, stores, then reports the change through
 * PropertyChangedNotificationInterceptor.Intercept with a callback that raises PropertyChanged.
 * Subscriptions are kept with a compare-and-swap loop.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;

namespace BrivaTia.v200.Concretes
{
	[DataContract]
	public class Group : System.ComponentModel.INotifyPropertyChanged
	{
		#region Fields
		private string idField;
		private ObservableCollection<int> locationsField;
		private string nameField;
		private ObservableCollection<int> recipesField;
		private ObservableCollection<int> certificationsField;
		private int groupNumberField;
		private RoomParam roomParamField;
		private string typeField;
		private string smartIDField;
		#endregion

		#region Constructors
		/// <summary>
		/// Serializing and reading back maps any source whose JSON keys match the DataMember names
		/// onto a new Group; for example, an anonymous object with groupNumber = 3 yields
		/// GroupNumber 3. Keys with no match are dropped, and null data yields a null group.
		/// </summary>
		public static Group Create(object data)
		{
			string jsonString = JsonConvert.SerializeObject(data);
			Group group = JsonConvert.DeserializeObject<Group>(jsonString);
			return group;
		}

		/// <summary>
		/// Locations starts empty, while Recipes and Certifications each start with a single 0
		/// entry. Id and SmartID stay null, and Type marks the group as userGenerated.
		/// </summary>
		public static Group CreateNewEmptyGroup(string newName, int number)
		{
			Group retGroup = new Group()
			{
				Name = newName,
				Locations = new ObservableCollection<int>(),
				Recipes = new ObservableCollection<int>() { 0 },
				Certifications = new ObservableCollection<int>() { 0 },
				GroupNumber = number,
				RoomParam = RoomParam.CreateNewDefaultRoomParam(),
				Type = "userGenerated",
			};
			// This line must follow the initializer, which is where RoomParam is first assigned.
			// It replaces whatever roomType the default instance carries.
			retGroup.RoomParam.roomType = "None";
			return retGroup;
		}
		#endregion

		#region Properties
		[DataMember(Name = "id")]
		public string Id
		{
			get
			{
				return this.idField;
			}
			set
			{
				// The comparison is ordinal, so ids that differ only in case count as different
				// and notify.
				if ((string.Equals(this.idField, value, StringComparison.Ordinal) != true))
				{
					string name = nameof(this.Id);
					var oldValue = this.Id;
					this.idField = value;
					var newValue = this.Id;
					this.OnPropertyChanged(name, oldValue, newValue);
				}
			}
		}

		[DataMember(Name = "locations")]
		public ObservableCollection<int> Locations
		{
			get
			{
				return this.locationsField;
			}
			set
			{
				// ObservableCollection does not override Equals, so this is a reference check.
				// Only assigning a different collection notifies; Add or Remove on the current one
				// never reaches this setter.
				if ((object.Equals(this.locationsField, value) != true))
				{
					string name = nameof(this.Locations);
					var oldValue = this.Locations;
					this.locationsField = value;
					var newValue = this.Locations;
					this.OnPropertyChanged(name, oldValue, newValue);
				}
			}
		}

		[DataMember(Name = "name")]
		public string Name
		{
			get
			{
				return this.nameField;
			}
			set
			{
				if ((string.Equals(this.nameField, value, StringComparison.Ordinal) != true))
				{
					string name = nameof(this.Name);
					var oldValue = this.Name;
					this.nameField = value;
					var newValue = this.Name;
					this.OnPropertyChanged(name, oldValue, newValue);
				}
			}
		}

		[DataMember(Name = "recipes")]
		public ObservableCollection<int> Recipes
		{
			get
			{
				return this.recipesField;
			}
			set
			{
				if ((object.Equals(this.recipesField, value) != true))
				{
					string name = nameof(this.Recipes);
					var oldValue = this.Recipes;
					this.recipesField = value;
					var newValue = this.Recipes;
					this.OnPropertyChanged(name, oldValue, newValue);
				}
			}
		}

		[DataMember(Name = "certifications")]
		public ObservableCollection<int> Certifications
		{
			get
			{
				return this.certificationsField;
			}
			set
			{
				if ((object.Equals(this.certificationsField, value) != true))
				{
					string name = nameof(this.Certifications);
					var oldValue = this.Certifications;
					this.certificationsField = value;
					var newValue = this.Certifications;
					this.OnPropertyChanged(name, oldValue, newValue);
				}
			}
		}

		[DataMember(Name = "groupNumber")]
		public int GroupNumber
		{
			get
			{
				return this.groupNumberField;
			}
			set
			{
				// Setting GroupNumber from 2 to 5 reports before=2 and after=5, boxed as objects.
				// Setting 5 again reports nothing.
				if ((this.groupNumberField.Equals(value) != true))
				{
					string name = nameof(this.GroupNumber);
					var oldValue = this.GroupNumber;
					this.groupNumberField = value;
					var newValue = this.GroupNumber;
					this.OnPropertyChanged(name, oldValue, newValue);
				}
			}
		}

		[DataMember(Name = "roomParam")]
		public RoomParam RoomParam
		{
			get
			{
				return this.roomParamField;
			}
			set
			{
				// object.Equals uses RoomParam's own Equals if it overrides one, and otherwise
				// compares references.
				if ((object.Equals(this.roomParamField, value) != true))
				{
					string name = nameof(this.RoomParam);
					var oldValue = this.RoomParam;
					this.roomParamField = value;
					var newValue = this.RoomParam;
					this.OnPropertyChanged(name, oldValue, newValue);
				}
			}
		}

		[DataMember(Name = "type", IsRequired = false)]
		public string Type
		{
			get
			{
				return this.typeField;
			}
			set
			{
				if ((string.Equals(this.typeField, value, StringComparison.Ordinal) != true))
				{
					string name = nameof(this.Type);
					var oldValue = this.Type;
					this.typeField = value;
					var newValue = this.Type;
					this.OnPropertyChanged(name, oldValue, newValue);
				}
			}
		}

		/// <summary>
		/// This key is optional. When it is absent from the JSON, SmartID keeps its null default.
		/// </summary>
		[DataMember(Name = "smartID", IsRequired = false)]
		public string SmartID
		{
			get
			{
				return this.smartIDField;
			}
			set
			{
				if ((string.Equals(this.smartIDField, value, StringComparison.Ordinal) != true))
				{
					string name = nameof(this.SmartID);
					var oldValue = this.SmartID;
					this.smartIDField = value;
					var newValue = this.SmartID;
					this.OnPropertyChanged(name, oldValue, newValue);
				}
			}
		}
		#endregion

		#region Members
		/// <summary>
		/// With no DataMember, the handler list stays out of JSON, so groups from Create and
		/// CreateNewEmptyGroup start without subscribers.
		/// </summary>
		[NonSerialized]
		private System.ComponentModel.PropertyChangedEventHandler PropertyChanged_delegate;
		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged
		{
			add
			{
				// Each pass rebuilds the list from the latest field value and swaps it in only if
				// the field is unchanged. A lost race repeats the attempt.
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
			// The local copy stops a concurrent removal from nulling the handler after the check.
			System.ComponentModel.PropertyChangedEventHandler handler = this.PropertyChanged_delegate;
			if (handler != null)
			{
				handler(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
			}
		}
		protected void OnPropertyChanged(string propertyName, object before, object after)
		{
			// Intercept gets the change data plus the callback that actually raises
			// PropertyChanged.
			PropertyChangedNotificationInterceptor.Intercept(this, () => this.OnPropertyChanged(propertyName), propertyName, before, after);
		}
		#endregion
	}
}
