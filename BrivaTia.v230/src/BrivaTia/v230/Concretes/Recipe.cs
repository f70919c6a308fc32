/*
 * Holds a recipe's identity, locations, output settings and manual presets as observable
 * properties, and provides a factory that builds a new user recipe around a single preset. Each
 * setter stores a value only when it differs from the current one, then passes the property name
 * with the old and new values to the three-argument OnPropertyChanged. That overload wraps the
 * plain PropertyChanged raise in an action and hands it, with those values, to
 * PropertyChangedNotificationInterceptor.Intercept.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using BrivaTia.v200.Concretes;
using PropertyChanged;


namespace BrivaTia.v230.Concretes
{
    public class Recipe : v200.Concretes.IRecipe, INotifyPropertyChanged
    {
        private string _id;

        public new string id
        {
            get => _id;
            set
            {
                // Ordinal comparison is case-sensitive, so changing "Abc" to "abc" counts as a
                // change, while assigning null over null does not.
                if (!string.Equals(_id, value, StringComparison.Ordinal))
                {
                    // Both values are read through the getter, so the interceptor sees exactly
                    // what callers of the property would see.
                    var before = this.id;
                    _id = value;
                    var after = this.id;
                    OnPropertyChanged(nameof(id), before, after);
                }
            }
        }

        private ObservableCollection<int> _locations;
        public new ObservableCollection<int> locations
        {
            get => _locations;
            set
            {
                // ObservableCollection does not override Equals, so this compares references: a
                // new collection with the same items still notifies, while adding or removing
                // items in the current collection never passes through this setter.
                if (!object.Equals(_locations, value))
                {
                    var before = this.locations;
                    _locations = value;
                    var after = this.locations;
                    OnPropertyChanged(nameof(locations), before, after);
                }
            }
        }

        private string _name;
        public new string name
        {
            get => _name;
            set
            {
                if (!string.Equals(_name, value, StringComparison.Ordinal))
                {
                    var before = this.name;
                    _name = value;
                    var after = this.name;
                    OnPropertyChanged(nameof(name), before, after);
                }
            }
        }

        private InstrumentSettingsOutputParam _outputParam;
        public new InstrumentSettingsOutputParam outputParam
        {
            get => _outputParam;
            set
            {
                // Whether a replacement counts as a change depends on the Equals defined by
                // InstrumentSettingsOutputParam.
                if (!object.Equals(_outputParam, value))
                {
                    var before = this.outputParam;
                    _outputParam = value;
                    var after = this.outputParam;
                    OnPropertyChanged(nameof(outputParam), before, after);
                }
            }
        }

        private int _recipeNumber;
        public new int recipeNumber
        {
            get => _recipeNumber;
            set
            {
                if (_recipeNumber != value)
                {
                    var before = this.recipeNumber;
                    _recipeNumber = value;
                    var after = this.recipeNumber;
                    OnPropertyChanged(nameof(recipeNumber), before, after);
                }
            }
        }

        private string _recipeType;
        public new string recipeType
        {
            get => _recipeType;
            set
            {
                if (!string.Equals(_recipeType, value, StringComparison.Ordinal))
                {
                    var before = this.recipeType;
                    _recipeType = value;
                    var after = this.recipeType;
                    OnPropertyChanged(nameof(recipeType), before, after);
                }
            }
        }

        private string _type;
        public new string type
        {
            get => _type;
            set
            {
                if (!string.Equals(_type, value, StringComparison.Ordinal))
                {
                    var before = this.type;
                    _type = value;
                    var after = this.type;
                    OnPropertyChanged(nameof(type), before, after);
                }
            }
        }

        private ObservableCollection<ManualPreset> _manualPresets;
        public new ObservableCollection<ManualPreset> manualPresets 
        {
            get => _manualPresets;
            set
            {
                // Reference comparison as for locations, so edits inside the current preset
                // collection raise no change here.
                if (!object.Equals(_manualPresets, value))
                {
                    var before = this.manualPresets;
                    
                    _manualPresets = value;
                    var after = this.manualPresets;
                    OnPropertyChanged(nameof(manualPresets), before, after);
                }
            }
        }

        /// <summary>
        /// Builds a "ROUTINE" recipe of type "userGenerated" whose single manual preset either
        /// points at the location's first stored preset or carries freshly created default
        /// parameters.
        /// </summary>
        public new static Recipe CreateNewEmptyRecipe(string newName, int number, bool[] globalChannels, Location defaultAssignedLocation)
        {
            ManualPreset presetToUse;
            // A missing location, a missing preset list, an empty list and a first preset of 0 all
            // fall to the default branch. For example, presets [3, 5] give presetNumber 3, but [0,
            // 5] build defaults.
            if ((defaultAssignedLocation?.presets?.FirstOrDefault() ?? 0) != 0)
            {
                presetToUse = new ManualPreset()
                {
                    locationNumber = defaultAssignedLocation.locationNumber,
                    presetNumber = defaultAssignedLocation.presets.First()
                };
            }
            else
            {
                // With no location given, the preset is placed at location 1 and gets preset
                // number 0.
                presetToUse = new ManualPreset()
                {
                    channelParam = ChannelParam.CreateDefault(),
                    sampleParam = SampleParam.CreateDefault(),
                    alarmParam = AlarmParam.CreateDefault(),
                    environmentalAlarmParam = AlarmParam.CreateDefaultEnvironmentalAlarmParam(),
                    locationNumber = defaultAssignedLocation?.locationNumber ?? 1,
                    presetNumber = 0
                };
            }

            // Copies the global channel flags index by index, stopping at the shorter of the two
            // lists. For example, 8 flags against 4 channel entries set only the first 4. This
            // step only applies when the preset carries a channelParam.
            if ((globalChannels != null) && (presetToUse.channelParam != null))
            {
                for (int i = 0; i < globalChannels.Length; i++)
                {
                    if (presetToUse.channelParam.channelEnable.Count > i)
                    {
                        presetToUse.channelParam.channelEnable[i] = globalChannels[i];
                    }
                }
            }

            // The initializer runs each setter, so every assignment goes through the interceptor
            // even though no handler can be attached yet. The locations list always holds exactly
            // the preset's location number.
            return new Recipe()
            {
                name = newName,
                recipeNumber = number,
                recipeType = "ROUTINE",
                outputParam = InstrumentSettingsOutputParam.CreateDefault(true, false, false, null),
                locations = new ObservableCollection<int>() { presetToUse.locationNumber},
                manualPresets = new ObservableCollection<ManualPreset>() { presetToUse },
                type = "userGenerated"
            };
        }
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName]string propertyName = null)
        {
            // Copying the delegate to a local means a handler removed between the null check and
            // the call cannot cause a null invocation.
            PropertyChangedEventHandler propertyChanged = PropertyChanged;
            if (propertyChanged != null)
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        protected void OnPropertyChanged(string propertyName, object before, object after)
        {
            System.Action num;
            // The interceptor receives this deferred raise rather than the event itself.
            num = () => OnPropertyChanged(propertyName);
            PropertyChangedNotificationInterceptor.Intercept(this, num, propertyName, before, after);
        }
    }
}
