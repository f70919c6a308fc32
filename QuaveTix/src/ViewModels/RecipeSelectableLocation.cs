/*
 * Binds one location to a recipe for editing. It tracks whether the location is in the recipe,
 * finds the recipe's manual preset for that location, and builds a PresetStandard validator when
 * that preset's number is zero. Limits such as minimum and maximum sample volume are worked out on
 * every read from the validator and the recipe's calibration flow rate, so they are announced
 * again instead of being stored. UpdateManualPreset moves change handlers from the old preset to
 * the new one; those handlers clamp sample time, clear high alarms on disabled channels and
 * revalidate the recipe.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using BrivaTia.Helper.Conversion;
using BrivaTia.v200.Concretes;
using QuaveTix.CleanRoomStandards;
using QuaveTix.ViewModels.Locations;

namespace QuaveTix.ViewModels
{
    /// <summary>
    /// Most members read through to the owning RecipeViewModel held in target, so an instance only
    /// makes sense alongside that recipe.
    /// </summary>
    public class RecipeSelectableLocation : INotifyPropertyChanged, ICustomChannelSettings
    {
        private LocationViewModel _location;
        private ManualPreset _manualPreset;
        /// <summary>
        /// Null unless the location has a manual preset whose presetNumber is zero; every limit
        /// property falls back to a default while it is null.
        /// </summary>
        private ICleanRoomStandard validator;
        private string certChannelWarning;
        /// <summary>
        /// The recipe being edited; selection changes, alert units and calibration data all go
        /// through it.
        /// </summary>
        private readonly RecipeViewModel target;
        /// <summary>
        /// Backing field for Selected, seeded in the constructor from whether the recipe's location
        /// list holds this location number.
        /// </summary>
        private bool selected;


        #region Properties
        public LocationViewModel Location
        {
            get => _location;
            private set
            {
                if (Equals(_location, value)) return;
                var oldValue = _location;
                _location = value;
                var newValue = _location;
                OnPropertyChanged(nameof(Location), oldValue, newValue);
            }
        }
        public ManualPreset ManualPreset
        {
            get => _manualPreset;
            private set
            {
                if (Equals(_manualPreset, value)) return;
                var oldValue = _manualPreset;
                // Every dependent value is read before the field changes and read again after it,
                // so each notification carries a real old and new value; moving the assignment
                // earlier would make both sides equal.
                var newValue0 = SampleVolume;
                var oldValue0 = newValue0;
                var oldValue1 = ChannelIsToggleEnabled;
                var newValue = SampleTime;
                var oldValue2 = newValue;
                var newValue1 = EnvironmentalAlarmParam;
                var oldValue3 = newValue1;
                var newValue2 = AlarmParam;
                var oldValue4 = newValue2;
                var newValue3 = ChannelParam;
                var oldValue5 = newValue3;
                var newValue4 = MinimumSampleVolume;
                double oldValue6 = newValue4;
                var newValue5 = MaxSampleVolume;
                double oldValue7 = newValue5;
                _manualPreset = value;
                newValue5 = MaxSampleVolume;
                newValue4 = newValue5;
                var newValue6 = newValue4;
                OnPropertyChanged(nameof(MaxSampleVolume), oldValue7, newValue6);
                newValue4 = MinimumSampleVolume;
                newValue5 = newValue4;
                var newValue7 = newValue5;
                OnPropertyChanged(nameof(MinimumSampleVolume), oldValue6, newValue7);
                newValue3 = ChannelParam;
                var newValue8 = newValue3;
                OnPropertyChanged(nameof(ChannelParam), oldValue5, newValue8);
                newValue2 = AlarmParam;
                var newValue9 = newValue2;
                OnPropertyChanged(nameof(AlarmParam), oldValue4, newValue9);
                newValue1 = EnvironmentalAlarmParam;
                var newValue10 = newValue1;
                OnPropertyChanged(nameof(EnvironmentalAlarmParam), oldValue3, newValue10);
                newValue = SampleTime;
                var newValue11 = newValue;
                OnPropertyChanged(nameof(SampleTime), oldValue2, newValue11);
                var newValue12 = ChannelIsToggleEnabled;
                OnPropertyChanged(nameof(ChannelIsToggleEnabled), oldValue1, newValue12);
                newValue0 = SampleVolume;
                var newValue13 = newValue0;
                OnPropertyChanged(nameof(SampleVolume), oldValue0, newValue13);

                var newValue14 = _manualPreset;
                var newValue15 = newValue14;
                // ManualPreset itself is announced last, after every value derived from it.
                OnPropertyChanged(nameof(ManualPreset), oldValue, newValue15);
            }
        }
        public ICleanRoomStandard Validator
        {
            get => validator;
            private set
            {
                if (Equals(this.validator, value)) return;
                var oldValue = this.validator;
                // Same before-and-after capture as ManualPreset, covering each value that reads
                // the validator; ChannelIsToggleEnabled depends on both preset and validator, so
                // both setters report it.
                var newValue = ChannelIsToggleEnabled;
                var oldValue0 = newValue;
                var newValue0 = CertTargetLimit;
                var oldValue1 = newValue0;
                var newValue1 = MinRoomArea;
                double oldValue2 = newValue1;
                var newValue2 = MinimumSampleVolume;
                double oldValue3 = newValue2;
                var oldValue4 = MinimumSampleTime;
                var newValue3 = MinimumSampleLocations;
                var oldValue5 = newValue3;
                var newValue4 = MinimumCycles;
                var oldValue6 = newValue4;
                var newValue5 = MaxSampleVolume;
                double oldValue7 = newValue5;
                var newValue6 = MaxRoomArea;
                double oldValue8 = newValue6;
                this.validator = value;

                newValue6 = MaxRoomArea;

                var newValue7 = newValue6;
                OnPropertyChanged(nameof(MaxRoomArea), oldValue8, newValue7);
                newValue5 = MaxSampleVolume;
                var newValue8 = newValue5;
                OnPropertyChanged(nameof(MaxSampleVolume), oldValue7, newValue8);
                newValue4 = MinimumCycles;
                var newValue9 = newValue4;

                OnPropertyChanged(nameof(MinimumCycles), oldValue6, newValue9);
                newValue3 = MinimumSampleLocations;
                var newValue10 = newValue3;

                OnPropertyChanged(nameof(MinimumSampleLocations), oldValue5, newValue10);
                var newValue11 = MinimumSampleTime;
                OnPropertyChanged(nameof(MinimumSampleTime), oldValue4, newValue11);
                newValue1 = MinimumSampleVolume;
                var newValue12 = newValue1;

                OnPropertyChanged(nameof(MinimumSampleVolume), oldValue3, newValue12);
                newValue1 = MinRoomArea;
                var newValue13 = newValue1;

                OnPropertyChanged(nameof(MinRoomArea), oldValue2, newValue13);
                var newValue14 = CertTargetLimit;

                OnPropertyChanged(nameof(CertTargetLimit), oldValue1, newValue14);
                newValue = ChannelIsToggleEnabled;
                var newValue15 = newValue;

                OnPropertyChanged(nameof(ChannelIsToggleEnabled), oldValue0, newValue15);

                var newValue16 = this.validator;
                var newValue17 = newValue16;
                OnPropertyChanged(nameof(Validator), oldValue, newValue17);
            }
        }

        public double MaxRoomArea => Validator?.MaxRoomArea ?? 0;

        public double MaxSampleVolume
        {
            get
            {
                // Volume comes from the validator's maximum sample time and the calibration flow
                // rate, in the preset's volume units; with no validator the time converted is 0.
                if (ManualPreset?.sampleParam != null)
                {
                    return Units.CalculateSampleVolumeFromSampleTime(Validator?.MaxSampleTime ?? 0,
                        target.Calibration.FlowParam.FlowRate, ManualPreset.sampleParam.sampleVolumeUnits,
                        target.Calibration.FlowParam.FlowRateUnits);
                }

                // Returns 0 when the location has no sample parameters, whatever the validator
                // holds.
                return 0;
            }
        }

        /// <summary>
        /// With no validator the other limits fall back to 0, but MinimumCycles falls back to 1.
        /// </summary>
        public int MinimumCycles => Validator?.MinCycles ?? 1;
        public int MinimumSampleLocations => Validator?.MinSampleLocations ?? 0;
        public int MinimumSampleTime => Validator?.MinSampleTime ?? 0;

        public double MinimumSampleVolume
        {
            get
            {
                if (ManualPreset?.sampleParam != null)
                {
                    // Uses MinimumSampleTime, which is already 0 without a validator, so this
                    // bound goes through the same flow-rate conversion as SampleVolume.
                    return Units.CalculateSampleVolumeFromSampleTime(MinimumSampleTime,
                        target.Calibration.FlowParam.FlowRate, ManualPreset.sampleParam.sampleVolumeUnits,
                        target.Calibration.FlowParam.FlowRateUnits);
                }

                return 0;
            }
        }

        public double MinRoomArea => Validator?.MinRoomArea ?? 0;

        /// <summary>
        /// Labels are indexed by channel number in the loops below, so this list needs at least
        /// channelMax entries.
        /// </summary>
        public ObservableCollection<string> ChannelLabels => target.Calibration.ChannelParam.ChannelLabels;

        public ChannelParam ChannelParam => ManualPreset?.channelParam;
        public AlarmParam AlarmParam => ManualPreset?.alarmParam;
        public AlarmParam EnvironmentalAlarmParam => ManualPreset?.environmentalAlarmParam;

        public string AlertUnits
        {
            get => target.AlertUnits;
            set
            {
                // The value lives on the recipe view model, so every location of the same recipe
                // shares it; the ordinal comparison skips the write and the notification when the
                // text is unchanged.
                if (string.Equals(AlertUnits, value, StringComparison.Ordinal)) return;
                var oldValue = AlertUnits;
                target.AlertUnits = value;
                var newValue = AlertUnits;
                OnPropertyChanged(nameof(AlertUnits), oldValue, newValue);
            }
        }

        /// <summary>
        /// 0 when there is no preset or it has no sample parameters.
        /// </summary>
        public int SampleTime => ManualPreset?.sampleParam?.sampleTime ?? 0;
        public Calibration Calibration => target.Calibration;

        public string CertTargetLimit => Validator?.CertTargetLimit;

        /// <summary>
        /// Set by ValidateRecipeLocation from the validator's NotAllChannelsEnable warning, or null
        /// when there is none.
        /// </summary>
        public string CertChannelWarning
        {
            get => certChannelWarning;
            set
            {
                if (string.Equals(certChannelWarning, value, StringComparison.Ordinal)) return;
                var oldValue = certChannelWarning;
                certChannelWarning = value;
                var newValue = certChannelWarning;
                OnPropertyChanged(nameof(CertChannelWarning), oldValue, newValue);
            }
        }

        public IList<bool> ChannelIsToggleEnabled
        {
            get
            {
                // Null, not an empty list, when there are no channel parameters or no validator.
                if (ManualPreset?.channelParam == null || Validator == null) return null;
                var list = new List<bool>();

                int? firstTrue = null;
                bool hit2Whammys = false;
                for (int i = 0; i < ManualPreset.channelParam.channelMax; i++)
                {
                    // When the recipe uses global channels, no per-location channel can be
                    // toggled; otherwise the validator decides for each channel label.
                    if (target?.GlobalChannels != null)
                    {
                        list.Add(false);
                    }
                    else
                    {
                        list.Add(Validator.IsChannelToggleEnabled(target.Calibration.ChannelParam.ChannelLabels[i]));
                    }

                    // Enabled channels are only tracked far enough to know whether there are none,
                    // one, or more than one.
                    if (ManualPreset.channelParam.channelEnable[i])
                    {
                        if (firstTrue == null)
                            firstTrue = i;
                        else
                            hit2Whammys = true;
                    }
                }

                // If exactly one channel is enabled, its toggle is turned off so the last enabled
                // channel cannot be switched off. Example: channelEnable [false, true, false]
                // gives firstTrue 1 and no second hit, so entry 1 becomes false; with [true, true,
                // false] both entries keep what the validator returned.
                if (firstTrue != null && !hit2Whammys)
                    list[firstTrue.Value] = false;

                return list;
            }
        }

        public double SampleVolume
        {
            get
            {
                if (ManualPreset?.sampleParam != null)
                {
                    return Units.CalculateSampleVolumeFromSampleTime(ManualPreset.sampleParam.sampleTime,
                        target.Calibration.FlowParam.FlowRate, ManualPreset.sampleParam.sampleVolumeUnits,
                        target.Calibration.FlowParam.FlowRateUnits);
                }

                return 0;
            }
        }
        #endregion

        public event PropertyChangedEventHandler PropertyChanged;

        public RecipeSelectableLocation(LocationViewModel locationViewModel, RecipeViewModel target)
        {
            // Location is assigned before UpdateManualPreset because the preset lookup matches on
            // its LocationNumber; the recipe's location list must not be null.
            Location = locationViewModel;
            this.target = target;
            selected = target.Recipe.locations.Contains(Location.LocationNumber);
            UpdateManualPreset();
        }

        public bool Selected
        {
            get { return selected; }
            set
            {
                OnPropertyChanged(nameof(Selected), Selected, Selected);
                var oldValue = Selected;
                var newValue = value;

                var oldValue0 = selected;

                // Nothing below runs when the value is unchanged.
                if (newValue != oldValue0)
                {
                    selected = value;
                    if (selected)
                    {
                        target.AddLocation(Location);
                    }
                    else
                    {
                        // RemoveLocation may refuse; selected is then put back to true and
                        // announced again, so the bound view shows the location still selected.
                        if (!target.RemoveLocation(Location, false))
                        {
                            selected = true;
                            OnPropertyChanged(nameof(Selected), oldValue, Selected);
                        }
                    }
                    // The preset and validator are looked up again after any change in selection,
                    // so they follow whatever the recipe now holds for this location.
                    UpdateManualPreset();
                }
            }
        }

        /// <summary>
        /// Runs when a channel's enable flag changes in the current preset; it is subscribed only
        /// while channelParam is non-null, and the loops below rely on that.
        /// </summary>
        private void ChannelEnableOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
        {
            if (ManualPreset == null)
                return;
            bool hasAlarmLimit = false;

            for (int i = 0; i < ManualPreset.channelParam.channelMax; i++)
            {
                // hasAlarmLimit becomes true if any enabled channel has an alarm limit from the
                // validator; with no validator the comparison is false for every channel.
                hasAlarmLimit |= ManualPreset.channelParam.channelEnable[i] &&
                                  Validator?.GetAlarmLimit(target.Calibration.ChannelParam.ChannelLabels[i]) != null;
            }

            if (hasAlarmLimit)
            {
                // Disabled channels then have their high warning and high alarm switched off.
                // Example: channels 0 and 2 are enabled and channel 0 has a limit, so channel 1's
                // two high flags become false.
                for (int i = 0; i < ManualPreset.channelParam.channelMax; i++)
                {
                    if (ManualPreset.channelParam.channelEnable[i]) continue;

                    ManualPreset.alarmParam.warningHighEnable[i] = false;
                    ManualPreset.alarmParam.alarmHighEnable[i] = false;
                }
            }
            // The whole recipe is revalidated on every change, whether or not any flag was
            // cleared.
            target.ValidateRecipe();
        }

        private void SampleParamOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            if (ManualPreset == null)
                return;

            if (propertyChangedEventArgs.PropertyName == "sampleTime")
            {
                // Clamps the new sample time into the validator's range: for a range of 60 to 600,
                // a value of 30 becomes 60, 900 becomes 600, and 300 is left alone. Without a
                // validator no clamp is applied.
                if (Validator != null && ManualPreset.sampleParam.sampleTime < Validator.MinSampleTime)
                {
                    ManualPreset.sampleParam.sampleTime = Validator.MinSampleTime;
                }
                else if (Validator != null && ManualPreset.sampleParam.sampleTime > Validator.MaxSampleTime)
                {
                    ManualPreset.sampleParam.sampleTime = Validator.MaxSampleTime;
                }

                // SampleVolume is derived from sample time, so it is announced even when no clamp
                // happened.
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(SampleVolume)));
            }
            else if (propertyChangedEventArgs.PropertyName == "sampleVolumeUnits")
            {
                // A unit change alters every value derived here, so all of them are announced.
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(SampleTime)));
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(SampleVolume)));
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(MinimumSampleVolume)));
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(MaxSampleVolume)));
            }
        }

        /// <summary>
        /// Raises plain notifications, without old and new values, for every derived property so a
        /// view reads them all again; it is called after the preset is replaced and after
        /// validation.
        /// </summary>
        public void NotifySampleSettingsChanged()
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(MaxRoomArea)));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(MinRoomArea)));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(CertTargetLimit)));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(MinimumSampleTime)));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(MinimumSampleVolume)));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(MaxSampleVolume)));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(MinimumCycles)));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(MinimumSampleLocations)));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(ChannelIsToggleEnabled)));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(ChannelParam)));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(AlarmParam)));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(EnvironmentalAlarmParam)));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(SampleTime)));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(AlertUnits)));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(SampleVolume)));
        }

        public void UpdateManualPreset()
        {
            // Handlers are detached from the outgoing preset first; otherwise the old preset would
            // keep calling into this object, and a repeat call would attach a second copy to the
            // same preset.
            if (ManualPreset?.channelParam != null)
            {
                ManualPreset.channelParam.channelEnable.CollectionChanged -= ChannelEnableOnCollectionChanged;
            }

            if (ManualPreset?.sampleParam != null)
            {
                ManualPreset.sampleParam.PropertyChanged -= SampleParamOnPropertyChanged;
            }

            // Takes the first preset whose location number matches; null if the recipe has no
            // presets or none for this location.
            ManualPreset = target.Recipe.manualPresets?.FirstOrDefault(manualPreset =>
                manualPreset.locationNumber == Location.LocationNumber);
            // ManualPreset is set first so the validator gets the new preset's channel and sample
            // parameters. A validator is built only when a preset was found and its presetNumber
            // is 0; a missing preset gives null because null does not equal 0.
            Validator = ManualPreset?.presetNumber != 0
                ? null
                : new PresetStandard(RoomParam.CreateNewDefaultRoomParam(), ManualPreset.channelParam,
                    ManualPreset.sampleParam, new[] { Location.LocationNumber }, target.Calibration, string.Empty);

            if (ManualPreset?.channelParam != null)
            {
                // Handlers go on the new preset only after both properties are replaced, so they
                // never run against a half-updated state.
                ManualPreset.channelParam.channelEnable.CollectionChanged += ChannelEnableOnCollectionChanged;
            }
            if (ManualPreset?.sampleParam != null)
            {
                ManualPreset.sampleParam.PropertyChanged += SampleParamOnPropertyChanged;
            }

            NotifySampleSettingsChanged();
        }


        public void ValidateRecipeLocation()
        {
            // Without a validator this returns early, and CertChannelWarning keeps its previous
            // value.
            if (Validator == null)
                return;

            Validator.Validate();

            // Only the NotAllChannelsEnable warning is shown here; any other warnings from
            // validation are left out.
            CertChannelWarning = Validator.ValidationWarnings.ContainsKey(ValidationRules.NotAllChannelsEnable)
                ? Validator.ValidationWarnings[ValidationRules.NotAllChannelsEnable]
                : null;

            NotifySampleSettingsChanged();
        }

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void OnPropertyChanged(string propertyName, object before, object after)
        {
            // The event is raised only through this callback, which is handed to
            // PropertyChangedNotificationInterceptor along with the old and new values.
            void OnPropertyChanged() => this.OnPropertyChanged(propertyName);
            PropertyChangedNotificationInterceptor.Intercept(this, OnPropertyChanged, propertyName, before, after);
        }
    }

}
