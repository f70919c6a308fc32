/*
 * Describes one recipe (identity, numbering, type strings and enabled locations) and owns a
 * ParticleParam, a RoomParam and a SampleParam. Each nested object raises its own change events,
 * so a change inside one does not raise Recipe.PropertyChanged; only replacing the reference does.
 * Create and CreateArray turn any object Newtonsoft.Json can serialize into Recipe graphs by
 * writing JSON text and reading it back. CreateNewEmptyRecipe builds a fully populated default.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using BrivaTia.v101;

namespace BrivaTia.v101.Concretes
{
    /// <summary> Recipe information </summary>
    public class Recipe : INotifyPropertyChanged
    {
        private string _id = default;
        private List<int> _locations = default;
        private string _name = default;
        private ParticleParam _particleParam = default;
        private int _recipeNumber = default;
        private string _recipeType = default;
        private int _roomNumber = default;
        private RoomParam _roomParam = default;
        private SampleParam _sampleParam = default;
        private string _type = default;

        /// <summary> Id (hash)</summary>
        public string id
        {
            get => _id;
            set
            {
                // Ordinal comparison is case-sensitive and treats two nulls as equal, so clearing
                // an already-null id raises nothing. The other string setters behave the same way.
                if (string.Equals(_id, value, StringComparison.Ordinal)) return;
                _id = value;
                OnPropertyChanged(PropertyChangeArgs.id);
            }
        }
        /// <summary> Locations mapping to the particle channel numbers, values of 1 signal enabled and 0 disabled.</summary>
        public List<int> locations
        {
            get => _locations;
            set
            {
                // List<int> compares by reference here, so editing the current list in place
                // raises nothing; assign a new list to notify bound views.
                if (Equals(_locations, value)) return;
                _locations = value;
                OnPropertyChanged(PropertyChangeArgs.locations);
            }
        }
        /// <summary> Name for the recipe, max 64 chars</summary>
        public string name
        {
            get => _name;
            set
            {
                if (string.Equals(_name, value, StringComparison.Ordinal)) return;
                _name = value;
                OnPropertyChanged(PropertyChangeArgs.name);
            }
        }
        /// <summary> Particle Parameters</summary>
        public ParticleParam particleParam
        {
            get => _particleParam;
            set
            {
                if (Equals(_particleParam, value)) return;
                _particleParam = value;
                OnPropertyChanged(PropertyChangeArgs.particleParam);
            }
        }
        /// <summary> Recipe Number, 1 through n</summary>
        public int recipeNumber
        {
            get => _recipeNumber;
            set
            {
                if (_recipeNumber == value) return;
                _recipeNumber = value;
                OnPropertyChanged(PropertyChangeArgs.recipeNumber);
            }
        }
        /// <summary> Can be, "ISO14644" or "CUSTOM" or "PWTR"</summary>
        public string recipeType
        {
            get => _recipeType;
            set
            {
                if (string.Equals(_recipeType, value, StringComparison.Ordinal)) return;
                _recipeType = value;
                OnPropertyChanged(PropertyChangeArgs.recipeType);
            }
        }
        /// <summary> As of support, the only value allowed is 0 </summary>
        public int roomNumber
        {
            get => _roomNumber;
            set
            {
                if (_roomNumber == value) return;
                _roomNumber = value;
                OnPropertyChanged(PropertyChangeArgs.roomNumber);
            }
        }
        /// <summary> Room Parameters</summary>
        public RoomParam roomParam
        {
            get => _roomParam;
            set
            {
                if (Equals(_roomParam, value)) return;
                _roomParam = value;
                OnPropertyChanged(PropertyChangeArgs.roomParam);
            }
        }
        /// <summary> Sample Parameters </summary>
        public SampleParam sampleParam
        {
            get => _sampleParam;
            set
            {
                if (Equals(_sampleParam, value)) return;
                _sampleParam = value;
                OnPropertyChanged(PropertyChangeArgs.sampleParam);
            }
        }
        /// <summary> Userdefined</summary>
        public string type
        {
            get => _type;
            set
            {
                if (string.Equals(_type, value, StringComparison.Ordinal)) return;
                _type = value;
                OnPropertyChanged(PropertyChangeArgs.type);
            }
        }

        /// <summary> Create Recipe Instance</summary>
        /// <returns></returns>
        public static Recipe Create(object data)
        {
            // Round-trips data through JSON, so any shape with matching member names becomes a new
            // Recipe with its own nested objects. A null argument serializes to the JSON literal
            // null and comes back as null. Setters run during deserialization, but no handler is
            // attached yet, so no events fire.
            return JsonConvert.DeserializeObject<Recipe>(JsonConvert.SerializeObject(data));
        }

        /// <summary> Create Array Of Recipes</summary>
        /// <returns></returns>
        public static Recipe[] CreateArray(object data)
        {
            // Same round trip for a sequence. Data must serialize to a JSON array, otherwise
            // deserializing into Recipe[] throws.
            return JsonConvert.DeserializeObject<Recipe[]>(JsonConvert.SerializeObject(data));
        }
        
        /// <summary> Create Empty Recipe </summary>
        public static Recipe CreateNewEmptyRecipe(string newName, int number)
        {
            #region Sample Parameters
            // Every call builds fresh parameter objects and collections, so two empty recipes
            // never share mutable state. sampleHold and sampleDelay of 0 equal the field defaults,
            // so those setters store nothing new.
            var sampleParam = new SampleParam
            {
                sampleTime = 60,
                sampleHold = 0,
                sampleDelay = 0,
                sampleCycles = 1,
                sampleVolumeUnits = "m³",
                sampleMode = "auto",
            };
            #endregion

            #region Particle Parameters
            // Every per-channel list holds eight entries, indices 0 to 7. channelMax is 6, and
            // exactly the first six channelEnable flags are true to match it. Every warning and
            // alarm flag starts off, with every threshold at 0.
            var particleParam = new ParticleParam
            {
                channelMax = 6,
                channelEnable = new ObservableCollection<bool> { true, true, true, true, true, true, false, false },

                warningLowEnable = new ObservableCollection<bool> { false, false, false, false, false, false, false, false },
                warningHighEnable = new ObservableCollection<bool> { false, false, false, false, false, false, false, false },
                alarmLowEnable = new ObservableCollection<bool> { false, false, false, false, false, false, false, false },
                alarmHighEnable = new ObservableCollection<bool> { false, false, false, false, false, false, false, false },

                alarmHighThreshold = new ObservableCollection<int> { 0, 0, 0, 0, 0, 0, 0, 0 },
                warningHighThreshold = new ObservableCollection<int> { 0, 0, 0, 0, 0, 0, 0, 0 },
                warningLowThreshold = new ObservableCollection<int> { 0, 0, 0, 0, 0, 0, 0, 0 },
                alarmLowThreshold = new ObservableCollection<int> { 0, 0, 0, 0, 0, 0, 0, 0 },

            };
            #endregion

            #region Room Parameters
            // Area 10 is paired with the unit string "ft²", while sample volume uses "m³". Unit
            // strings are stored as given, and nothing here converts between them.
            var roomParam = new RoomParam
            {
                area = 10,
                areaUnits = "ft²",
                classOrGrade = "5",
                airflow = "unidirectional",
                roomStatus = "in-operation",
                roomType = "CUSTOM",
            };
            #endregion

            // locations {1} holds one entry with value 1, which the property docs call enabled.
            // recipeType "CUSTOM" matches roomParam.roomType. roomNumber 0 equals the field
            // default, so that setter does nothing. newName is stored unchecked, so null or a name
            // longer than 64 characters is accepted.
            return new Recipe
            {
                name = newName,
                recipeNumber = number,
                recipeType = "CUSTOM",
                sampleParam = sampleParam,
                particleParam = particleParam,
                roomParam = roomParam,
                locations = new List<int> { 1 },
                roomNumber = 0,
                type = "userGenerated",
            };
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Handlers run synchronously inside the setter, in the order they were attached, after the
        /// new value is stored.
        /// </summary>
        protected void OnPropertyChanged(PropertyChangedEventArgs eventArgs)
        {
            PropertyChanged?.Invoke(this, eventArgs);
        }
    }
}
