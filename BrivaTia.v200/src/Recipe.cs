/*
 * Defines a recipe: an id, a name, a number, two type strings, a list of location numbers, an
 * output setting and a list of manual presets. Each property notifies through
 * PropertyChangedNotificationInterceptor.Intercept when its value changes. CreateNewEmptyRecipe
 * builds one ManualPreset from the given location and copies the caller's channel flags onto it.
 * It then wraps the preset in a new Recipe whose locations list holds that preset's location
 * number. PropertyChanged here is a plain event field, not a hand-written add/remove pair.
 */
using BrivaTia.v200.Interfaces;


using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Linq;
using System.Collections.ObjectModel;
using System;

namespace BrivaTia.v200.Concretes
{
    public class Recipe: IRecipe, INotifyPropertyChanged
    {   
        /// <summary>
        /// CreateNewEmptyRecipe leaves this null, and nothing in this class assigns it.
        /// </summary>
        private string _id;

        /// <summary>
        /// Holds the location numbers the recipe uses. A recipe from CreateNewEmptyRecipe gets
        /// exactly one number, the same as its single preset's locationNumber.
        /// </summary>
        private ObservableCollection<int> _locations;

        private string _name;

        private OutputParam _outputParam;

        private int _recipeNumber;

        private string _recipeType;

        private string _type;

        /// <summary>
        /// A recipe from CreateNewEmptyRecipe holds exactly one preset here.
        /// </summary>
        private ObservableCollection<ManualPreset> _manualPresets;

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        public string id
        {
            get
            {
                return _id;
            }
            set
            {
                // The comparison is ordinal, and null equal to null returns early. The other
                // string properties follow the same rule.
                if (string.Equals(_id, value, System.StringComparison.Ordinal))
                    return;
                    
                var previousValue = id;
                _id = value;
                var loggedValue = id;
                OnPropertyChanged("id", previousValue, loggedValue);                   
            }
        }

        public ObservableCollection<int> locations
        {
            get
            {
                return _locations;
            }
            set
            {
                // This compares references only. Adding or removing numbers in the current list
                // never passes through this setter.
                if (Equals(_locations, value))
                    return;
                    
                var previousValue = locations;
                _locations = value;
                var loggedValue = locations;
                OnPropertyChanged("locations", previousValue, loggedValue);                   
            }
        }

        public string name
        {
            get
            {
                return _name;
            }
            set
            {
                if (string.Equals(_name, value, System.StringComparison.Ordinal))
                    return;
                    
                var previousValue = name;
                _name = value;
                var loggedValue = name;
                OnPropertyChanged("name", previousValue, loggedValue);                   
            }
        }

        public OutputParam outputParam
        {
            get
            {
                return _outputParam;
            }
            set
            {
                if (Equals(_outputParam, value))
                    return;
                    
                var previousValue = outputParam;
                _outputParam = value;
                var loggedValue = outputParam;
                OnPropertyChanged("outputParam", previousValue, loggedValue);                   
            }
        }

        public int recipeNumber
        {
            get
            {
                return _recipeNumber;
            }
            set
            {
                // An equal number returns here, before any notification.
                if (_recipeNumber == value)
                    return;
                    
                var previousValue = recipeNumber;
                _recipeNumber = value;
                var loggedValue = recipeNumber;
                OnPropertyChanged("recipeNumber", previousValue, loggedValue);                   
            }
        }

        public string recipeType
        {
            get
            {
                return _recipeType;
            }
            set
            {
                if (string.Equals(_recipeType, value, System.StringComparison.Ordinal))
                    return;
                    
                var previousValue = recipeType;
                _recipeType = value;
                var loggedValue = recipeType;
                OnPropertyChanged("recipeType", previousValue, loggedValue);                   
            }
        }

        public string type
        {
            get
            {
                return _type;
            }
            set
            {
                if (string.Equals(_type, value, System.StringComparison.Ordinal))
                    return;
                    
                var previousValue = type;
                _type = value;
                var loggedValue = type;
                OnPropertyChanged("type", previousValue, loggedValue);                   
            }
        }

        public ObservableCollection<ManualPreset> manualPresets
        {
            get
            {
                return _manualPresets;
            }
            set
            {
                // Assigning the same collection instance does nothing. Changes made inside that
                // collection are reported only by its own CollectionChanged event.
                if (Equals(_manualPresets, value))
                    return;
                    
                var previousValue = manualPresets;
                _manualPresets = value;
                var loggedValue = manualPresets;
                OnPropertyChanged("manualPresets", previousValue, loggedValue);                   
            }
        }

        /// <summary>
        /// Builds a user-generated ROUTINE recipe that holds one manual preset. Both globalChannels
        /// and defaultAssignedLocation may be null.
        /// </summary>
        public static Recipe CreateNewEmptyRecipe(string newName, int number, bool[] globalChannels, Location defaultAssignedLocation)
        {
            ManualPreset mp;

            // If there is a valid assigned location with presets, create pointer preset
            if ((defaultAssignedLocation?.presets?.FirstOrDefault() ?? 0) != 0)
            {
                // This is a pointer preset: only the two numbers are set, so channelParam stays
                // null and the channel loop below is skipped. This branch is taken unless the
                // location is null, its presets are null or empty, or its first preset is 0. For
                // example, location 3 with presets 7 and 9 gives locationNumber 3 and presetNumber
                // 7.
                mp = new ManualPreset
                {
                    locationNumber = defaultAssignedLocation.locationNumber,
                    presetNumber = defaultAssignedLocation.presets.First()
                };
            } 
            else // Otherwise, create what is required of a default ManualPreset
            {
                // A location that is present but whose first preset is 0 keeps its own number
                // here. A null location falls back to 1. environmentalAlarmParam is not set and
                // stays null.
                mp = new ManualPreset
                {
                    channelParam = ChannelParam.CreateDefault(),
                    sampleParam = SampleParam.CreateDefault(),
                    alarmParam = AlarmParam.CreateDefault(),
                    locationNumber = defaultAssignedLocation?.locationNumber ?? 1,
                    presetNumber = 0
                };
            }

            // Only the fallback preset has a channelParam, so only that preset gets the caller's
            // flags.
            if (globalChannels != null && mp.channelParam != null) {
                for (int i = 0; i < globalChannels.Length; i++)
                {
                    // The list is never grown. With eight default entries, a ten-flag array copies
                    // indexes 0 to 7 and ignores 8 and 9. A three-flag array replaces indexes 0 to
                    // 2 and leaves 3 to 7 as true, true, true, false, false.
                    if (mp.channelParam.channelEnable.Count > i) // If the i-th channel doesn't exist yet, just skip it. bounds check it
                    {
                        // Setting an item through the indexer raises the collection's
                        // CollectionChanged event. It does not go through ChannelParam's
                        // channelEnable setter.
                        mp.channelParam.channelEnable[i] = globalChannels[i];
                    }
                }
            }

            // Taking locations from mp.locationNumber keeps the recipe's only location and its
            // only preset pointing at the same place. id is left unset.
            return new Recipe
            {
                name = newName,
                recipeNumber = number,
                recipeType = "ROUTINE",
                outputParam = OutputParam.CreateDefault(),
                locations = new ObservableCollection<int> { mp.locationNumber },
                manualPresets = new ObservableCollection<ManualPreset> { mp },
                type = "userGenerated"
            };
        }

        [NotifyPropertyChangedInvocatorAttribute()]

        protected void OnPropertyChanged(string propertyName)
        {
            // The local copy avoids a null call if the last subscriber leaves between the check
            // and the invoke.
            PropertyChangedEventHandler handler = PropertyChanged;
            if ((handler != null))
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void OnPropertyChanged(string propertyName, object before, object after)
        {
            System.Action callbackMethod;
            // The interceptor receives this deferred raise together with the old and new values.
            callbackMethod = () =>
            {
                this.OnPropertyChanged(propertyName);
            };
            PropertyChangedNotificationInterceptor.Intercept(this, callbackMethod, propertyName, before, after);
        }
    }
}
