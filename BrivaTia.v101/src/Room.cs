using Newtonsoft.Json;
using System;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using System.Runtime.CompilerServices;
using BrivaTia.v101;

namespace BrivaTia.v101.Concretes
{
    /// <summary> Room Information </summary>
    [DataContract]
    public class Room : INotifyPropertyChanged
    {
        /// <summary>
        /// DataContract makes serialization opt-in. Only DataMember members are written, under the
        /// lowercase names given, so these PascalCase properties map to keys such as "roomNumber".
        /// </summary>
        private string _id = default;
        private ObservableCollection<int> _locations = default;
        private string _name = default;
        private System.Collections.Generic.List<int> _recipes = default;
        private int _roomNumber = default;
        private string _type = default;

        /// <summary> Equipment serial number. </summary>
        [DataMember(Name = "id")]
        public string Id
        {
            get => _id;
            set
            {
                if (string.Equals(_id, value, StringComparison.Ordinal)) return;
                _id = value;
                OnPropertyChanged(PropertyChangeArgs.Id);
            }
        }
        /// <summary> An array of valid locations the equipment can provide. Examples include, 0 (room 1), 1 (Room 2), 2 (duct). The array length provides the number of physical inputs the equipment provides. </summary>
        [DataMember(Name = "locations")]
        public ObservableCollection<int> Locations
        {
            get => _locations;
            set
            {
                // Reference comparison: a new collection with equal contents notifies, while item
                // edits raise only CollectionChanged.
                if (Equals(_locations, value)) return;
                _locations = value;
                OnPropertyChanged(PropertyChangeArgs.Locations);
            }
        }
        /// <summary> The room name, max of 64 chars. </summary>
        [DataMember(Name = "name")]
        public string Name
        {
            get => _name;
            set
            {
                if (string.Equals(_name, value, StringComparison.Ordinal)) return;
                _name = value;
                OnPropertyChanged(PropertyChangeArgs.Name);
            }
        }
        /// <summary> An array of supported recipes. The high-order nibble (4 bit) should represent the room number, and low-order nibble the recipe number. For example 0x01 is room zero, recipe one. 0x11 is room one, recipe one.  </summary>
        [DataMember(Name = "recipes")]
        public System.Collections.Generic.List<int> Recipes
        {
            // Worked packing: room 2, recipe 3 is 0x23 = 2 × 16 + 3 = 35. Room is value >> 4 and
            // recipe is value & 0xF, so each part ranges 0–15. Item edits to this List raise no
            // events.
            get => _recipes;
            set
            {
                if (Equals(_recipes, value)) return;
                _recipes = value;
                OnPropertyChanged(PropertyChangeArgs.Recipes);
            }
        }
        /// <summary> A zero-based index which identifies the room, all the same value for a particle GALRINOR </summary>
        [DataMember(Name = "roomNumber")]
        public int RoomNumber
        {
            get => _roomNumber;
            set
            {
                if (_roomNumber == value) return;
                _roomNumber = value;
                OnPropertyChanged(PropertyChangeArgs.RoomNumber);
            }
        }
        /// <summary> Indicates how the GALRINOR modulates isokinetic flow based on the room’s applicable standard: ISO14644 or custom </summary>
        [DataMember(Name = "type")]
        public string Type
        {
            get => _type;
            set
            {
                if (string.Equals(_type, value, StringComparison.Ordinal)) return;
                _type = value;
                OnPropertyChanged(PropertyChangeArgs.Type);
            }
        }

        /// <summary> Create Instance</summary>
        /// <returns></returns>
        public static Room Create(object data)
        {
            // Round-trips data through JSON, matching keys against the DataMember names. Null data
            // yields null, and unmatched keys are ignored.
            return JsonConvert.DeserializeObject<Room>(JsonConvert.SerializeObject(data));
        }

        /// <summary>
        /// Keeps event subscribers out of serializers that honor NonSerialized. DataContract
        /// already excludes the event because it is not a DataMember.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(PropertyChangedEventArgs eventArgs)
        {
            PropertyChanged?.Invoke(this, eventArgs);
        }
    }
}
