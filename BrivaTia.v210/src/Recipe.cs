/*
 * Represents a recipe as a bindable object with an id, name, number, two type strings, output
 * settings, a list of location numbers and a list of manual presets. Setters skip unchanged values
 * and otherwise report the name with old and new values through OnPropertyChanged to
 * PropertyChangedNotificationInterceptor. The static CreateNewEmptyRecipe builds a ready recipe
 * holding one manual preset. That preset either points at a default location's first preset or
 * carries default channel, sample and alarm parameters. The method copies global channel enables
 * into it when a channel parameter exists and lists that preset's location as the recipe's only
 * location.
 */
using BrivaTia.v200.Concretes;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

#region using

#endregion

namespace BrivaTia.v210.Concretes
{
    public class Recipe : IRecipe, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private string _id;
        private ObservableCollection<int> _locations;
        private string _name;
        private InstrumentSettingsOutputParam _outputParams;
        private int _recipeNumber;
        private string _recipeType;
        private string _type;
        private ObservableCollection<ManualPreset> _manualPresets;
        public string id
        {
            get => _id;
            set
            {
                if (string.Equals(_id, value, StringComparison.Ordinal)) return;
                var before = id;
                _id = value;
                var after = id;
                OnPropertyChanged(nameof(id), before, after);
            }
        }
        public ObservableCollection<int> locations
        {
            get => _locations;
            set
            {
                // Replacing the whole collection notifies; adding or removing items inside it does
                // not pass through this setter.
                if (Equals(_locations, value)) return;
                var before = locations;
                _locations = value;
                var after = locations;
                OnPropertyChanged(nameof(locations), before, after);
            }
        }
        public string name
        {
            get => _name;
            set
            {
                if (string.Equals(_name, value, StringComparison.Ordinal)) return;
                var before = name;
                _name = value;
                var after = name;
                OnPropertyChanged(nameof(name), before, after);
            }
        }
        public InstrumentSettingsOutputParam outputParam
        {
            get => _outputParams;
            set
            {
                if (Equals(_outputParams, value)) return;
                var before = outputParam;
                _outputParams = value;
                var after = outputParam;
                OnPropertyChanged(nameof(outputParam), before, after);
            }
        }
        public int recipeNumber
        {
            get => _recipeNumber;
            set
            {
                if (_recipeNumber == value) return;
                var before = recipeNumber;
                _recipeNumber = value;
                var after = recipeNumber;
                OnPropertyChanged(nameof(recipeNumber), before, after);
            }
        }
        public string recipeType
        {
            get => _recipeType;
            set
            {
                if (string.Equals(_recipeType, value, StringComparison.Ordinal)) return;
                var before = recipeType;
                _recipeType = value;
                var after = recipeType;
                OnPropertyChanged(nameof(recipeType), before, after);
            }
        }
        public string type
        {
            get => _type;
            set
            {
                if (string.Equals(_type, value, StringComparison.Ordinal)) return;
                var before = type;
                _type = value;
                var after = type;
                OnPropertyChanged(nameof(type), before, after);
            }
        }
        public ObservableCollection<ManualPreset> manualPresets
        {
            get => _manualPresets;
            set
            {
                if (Equals(_manualPresets, value)) return;
                var before = manualPresets;
                _manualPresets = value;
                var after = manualPresets;
                OnPropertyChanged(nameof(manualPresets), before, after);
            }
        }

        /// <summary>
        /// Creates a new empty recipe with a channel parameter and alarm
        /// parameter created through the defaults.
        /// </summary>
        /// <param name="newName">The name to give to the recipe</param>
        /// <param name="number">The number to assign to the recipe</param>
        /// <returns></returns>
        public static Recipe CreateNewEmptyRecipe(
            string newName,
            int number,
            bool[] globalChannels,
            Location defaultAssignedLocation)
        {
            // The branch depends on whether the location has a non-zero first preset. Presets {5,
            // 2} give the location's number with preset 5. A null location, null or empty presets,
            // or a first preset of 0 fall through to the defaults branch.
            ManualPreset defaultManualPreset;
            if ((defaultAssignedLocation?.presets?.FirstOrDefault() ?? 0) != 0)
            {
                // Only the location and preset numbers are set here; the channel, sample and alarm
                // parameters keep whatever ManualPreset starts with.
                defaultManualPreset = new ManualPreset
                {
                    locationNumber = defaultAssignedLocation.locationNumber,
                    presetNumber = defaultAssignedLocation.presets.First()
                };
            }
            else
            {
                // Without a location, the preset falls back to location 1 and preset 0.
                defaultManualPreset = new ManualPreset
                {
                    channelParam = ChannelParam.CreateDefault(),
                    sampleParam = SampleParam.CreateDefault(),
                    alarmParam = AlarmParam.CreateDefault(),
                    locationNumber = defaultAssignedLocation?.locationNumber ?? 1,
                    presetNumber = 0
                };
            }

            // Skipped when globalChannels is null or the preset has no channel parameter.
            if (globalChannels != null && defaultManualPreset.channelParam != null)
            {
                //  Copy the values of the global channel enable params to the new recipe
                for (var i = 0; i < globalChannels.Length; i++)
                {
                    // Only the shorter of the two lengths is copied. Four global flags into three
                    // channels set indices 0 to 2 and drop the fourth. Two flags into three
                    // channels leave channel 2 at its default.
                    if (defaultManualPreset.channelParam.channelEnable.Count > i)
                    {
                        defaultManualPreset.channelParam.channelEnable[i] = globalChannels[i];
                    }
                }
            }

            // Properties go through their setters, so each non-default value calls
            // OnPropertyChanged while the object is built, before any caller can subscribe; id
            // stays null. The single location is the one the default preset uses, which keeps
            // locations and manualPresets consistent.
            return new Recipe
            {
                name = newName,
                recipeNumber = number,
                recipeType = "ROUTINE",
                outputParam = InstrumentSettingsOutputParam.CreateDefault(false, false, false, true),
                locations = new ObservableCollection<int> { defaultManualPreset.locationNumber },
                manualPresets = new ObservableCollection<ManualPreset> { defaultManualPreset },
                type = "userGenerated"
            };
        }

        /// <summary>
        /// Raises PropertyChanged directly; the setters reach it only through the interceptor
        /// callback.
        /// </summary>
        protected void NotifyPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void OnPropertyChanged(string propertyName, object before, object after)
        {
            PropertyChangedNotificationInterceptor.Intercept(this, () => NotifyPropertyChanged(propertyName), propertyName, before, after);
        }
    }
}
