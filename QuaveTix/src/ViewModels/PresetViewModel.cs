/*
 * Wraps one Preset for editing, keeps it checked against a PresetStandard validator, and keeps its
 * location assignments in step with the other presets and recipes held by the shared
 * IGalriNorViewModel. The constructor stores the preset and the shared view model, can reset the
 * parameters, subscribes to channel-enable and sample-parameter changes, builds the location
 * selection and then validates once. Adding or removing a location, toggling a channel and the
 * public Validate call all end in ValidatePreset. ValidatePreset reruns the validator, updates the
 * validity flag, tooltip and channel warning, raises OnValidated and re-notifies every property
 * derived from the validator. The validator is created lazily by UpdatePresetType the first time
 * it is needed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Windows;
using System.Linq;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using BrivaTia.v200.Concretes;
using Application = System.Windows.Application;
using Conversion = BrivaTia.Helper.Conversion;
using BrivaTia.v200.Interfaces;
using QuaveTix.CleanRoomStandards;
using QuaveTix.Helpers;
using QuaveTix.ViewModels.Groups;
using LORLEDOR.DataStructures;
using System.Collections.Generic;
using LORLEDOR.DataStructures.Database;
using Channel = LORLEDOR.DataStructures.Database.Channel;

namespace QuaveTix.ViewModels
{
    public class PresetViewModel : ValidationViewModel, ICustomChannelSettings
    {
        #region Members

        /// <summary>
        /// One entry per calibration channel label holding the validator's alarm limit for that
        /// channel, or null where it has none; rebuilt by updateCertChannels.
        /// </summary>
        private List<double?> _certAlarmLimits;
        private string        _certChannelWarning;
        private bool          _presetValid;
        private string        _presetValidToolTip;

        /// <summary>
        /// Supplies Groups, Calibration, Settings, the Presets and Recipes lists and Locations, so
        /// every calibration-based value and every cross-preset update goes through it.
        /// </summary>
        private readonly IGalriNorViewModel _galriNorViewModel;

        private PresetLocationSelectionViewModel _selectedLocations;

        #endregion

        #region Listeners

        /// <summary>
        /// Raised at the end of each ValidatePreset with the validator's error dictionary;
        /// ViewValidator runs the validator without raising it.
        /// </summary>
        public event Action<Dictionary<ValidationRules, string>> OnValidated;

        #endregion

        #region Constructor

        /// <summary>
        /// With resetPreset set, the validator is built and ResetParameters runs before the change
        /// handlers are attached, so changes made by that reset are not handled here.
        /// </summary>
        public PresetViewModel(IGalriNorViewModel galriNorViewModel, Preset preset, bool resetPreset = false)
        {
            Preset                      = preset;
            _galriNorViewModel = galriNorViewModel;
            if (resetPreset)
            {
                UpdatePresetType(true);
            }
            Preset.channelParam.channelEnable.CollectionChanged += ChannelEnableOnCollectionChanged;
            Preset.sampleParam.PropertyChanged                  += SampleParamOnPropertyChanged;

            SelectedLocations = new PresetLocationSelectionViewModel(this, galriNorViewModel.Locations);

            // Runs last so PresetValid, the tooltip and the channel warning are filled before the
            // view first reads them; it also creates Validator when no reset was asked for.
            ValidatePreset();
        }

       
        #endregion

        public ObservableCollection<GroupViewModel> Groups => _galriNorViewModel.Groups;

        public Calibration Calibration => _galriNorViewModel.Calibration;

        public List<double?> CertAlarmLimits
        {
            get => _certAlarmLimits;
            private set
            {
                // Lists compare by reference, and updateCertChannels always builds a new list, so
                // every rebuild raises a change.
                if (Equals(_certAlarmLimits, value)) return;
                var oldValue = CertAlarmLimits;
                _certAlarmLimits = value;
                var newValue = CertAlarmLimits;
                OnPropertyChanged(nameof(CertAlarmLimits), oldValue, newValue);
            }
        }

        public string CertChannelWarning
        {
            get => _certChannelWarning;
            set
            {
                if (string.Equals(_certChannelWarning, value, StringComparison.Ordinal)) return;
                var oldValue = CertChannelWarning;
                _certChannelWarning = value;
                var newValue = CertChannelWarning;
                OnPropertyChanged(nameof(CertChannelWarning), oldValue, newValue);
            }
        }

        public string CertTargetLimit => Validator?.CertTargetLimit;

        public int LocationCount => Preset.locations.Count;

        /// <summary>
        /// Shows the disable icon only when the preset is invalid and has at least one error; a
        /// preset that fails on warnings alone gets no icon here.
        /// </summary>
        public string LocationErrorIcon => PresetValid || Validator?.ValidationErrors?.Any() != true
                                               ? null
                                               : "pack://application:,,,/QuaveTix;Component/Icons/Disable_16x16.png";

        public double MaxRoomArea => Validator?.MaxRoomArea ?? 0;

        /// <summary>
        /// Converts the validator's longest sample time into a volume using the calibration flow
        /// rate and units; with no validator the time used is 0.
        /// </summary>
        public double MaxSampleVolume =>
            Conversion.Units.CalculateSampleVolumeFromSampleTime(Validator?.MaxSampleTime ?? 0,
                                                                 Calibration.FlowParam.FlowRate,
                                                                 Preset.sampleParam.sampleVolumeUnits,
                                                                 Calibration.FlowParam.FlowRateUnits);

        public int MinimumCycles => Validator?.MinCycles ?? 0;

        public int MinimumSampleLocations => Validator?.MinSampleLocations ?? 0;

        public int MinimumSampleTime => Validator?.MinSampleTime ?? 0;

        public double MinimumSampleVolume =>
            Conversion.Units.CalculateSampleVolumeFromSampleTime(MinimumSampleTime,
                                                                 Calibration.FlowParam.FlowRate,
                                                                 Preset.sampleParam.sampleVolumeUnits,
                                                                 Calibration.FlowParam.FlowRateUnits);

        public double MinRoomArea => Validator?.MinRoomArea ?? 0;


        public Preset Preset { get; }

        public ObservableCollection<string> ChannelLabels => Calibration.ChannelParam.ChannelLabels;

        public ChannelParam ChannelParam => Preset.channelParam;

        public AlarmParam AlarmParam => Preset.alarmParam;

        public AlarmParam EnvironmentalAlarmParam => Preset.environmentalAlarmParam;

        public string AlertUnits
        {
            // Stored on the shared settings rather than on the preset, so all presets read the
            // same value, but only this instance raises the change.
            get => _galriNorViewModel.Settings.channelParam.alertUnits;
            set
            {
                if (string.Equals(AlertUnits, value, StringComparison.Ordinal)) return;
                var oldValue = AlertUnits;
                _galriNorViewModel.Settings.channelParam.alertUnits = value;
                var newValue = AlertUnits;
                OnPropertyChanged(nameof(AlertUnits), oldValue, newValue);
            }
        }

        public int SampleTime => Preset.sampleParam.sampleTime;

        public string PresetName
        {
            get => Preset.name;
            set
            {
                if (string.Equals(PresetName, value, StringComparison.Ordinal)) return;
                var oldValue = PresetName;
                Preset.name = value;
                var newValue = PresetName;
                OnPropertyChanged(nameof(PresetName), oldValue, newValue);
            }
        }

        public bool PresetValid
        {
            get => _presetValid;
            private set
            {
                // The old values of LocationErrorIcon and PresetValidImage are read before the
                // field changes because both are computed from PresetValid; the new values are
                // read after.
                if (_presetValid == value) return;
                var oldValue1 = PresetValid;
                var oldValue2 = PresetValidImage;
                var oldValue3 = LocationErrorIcon;
                _presetValid = value;
                var newValue1 = LocationErrorIcon;
                OnPropertyChanged(nameof(LocationErrorIcon), oldValue3, newValue1);
                var newValue2 = PresetValidImage;
                OnPropertyChanged(nameof(PresetValidImage), oldValue2, newValue2);
                var newValue3 = PresetValid;
                OnPropertyChanged(nameof(PresetValid), oldValue1, newValue3);
            }
        }

        /// <summary>
        /// Three states: valid gives the enable icon, invalid with warnings but no errors gives the
        /// warning icon, and invalid with errors gives the disable icon.
        /// </summary>
        public string PresetValidImage => PresetValid
                                               ? "pack://application:,,,/QuaveTix;Component/Icons/Enable_16x16.png"
                                               : Validator?.ValidationErrors?.Any() != true
                                                   ? "pack://application:,,,/QuaveTix;Component/Icons/Warning_16x16.png"
                                                   : "pack://application:,,,/QuaveTix;Component/Icons/Disable_16x16.png";


        public string PresetValidToolTip
        {
            get => _presetValidToolTip;
            set
            {
                if (string.Equals(_presetValidToolTip, value, StringComparison.Ordinal)) return;
                var oldValue = PresetValidToolTip;
                _presetValidToolTip = value;
                var newValue = PresetValidToolTip;
                OnPropertyChanged(nameof(PresetValidToolTip), oldValue, newValue);
            }
        }

        public double SampleVolume => Conversion.Units.CalculateSampleVolumeFromSampleTime(Preset.sampleParam.sampleTime,
                                                                                           Calibration.FlowParam.FlowRate,
                                                                                           Preset.sampleParam.sampleVolumeUnits,
                                                                                           Calibration.FlowParam.FlowRateUnits);

        public PresetLocationSelectionViewModel SelectedLocations
        {
            get => _selectedLocations;
            set
            {
                if (Equals(_selectedLocations, value)) return;
                var oldValue = SelectedLocations;
                _selectedLocations = value;
                var newValue = SelectedLocations;
                OnPropertyChanged(nameof(SelectedLocations), oldValue, newValue);
            }
        }

        /// <summary>
        /// Null until UpdatePresetType runs; ValidatePreset and ViewValidator create it on demand,
        /// and the constructor ends with ValidatePreset.
        /// </summary>
        public ICleanRoomStandard Validator { get; private set; } = null;

        #region Functions

        /// <summary>
        /// Does nothing when the location is already in this preset. A location holds a single
        /// preset number, so its list is emptied before this preset's number is added.
        /// </summary>
        public void AddLocation(Locations.LocationViewModel locationViewModel)
        {
            if (!Preset.locations.Contains(locationViewModel.LocationNumber))
            {
                Preset.locations.Add(locationViewModel.LocationNumber);
                foreach (var presetNumber in locationViewModel.Location.presets.ToList())
                {
                    locationViewModel.Location.presets.Remove(presetNumber);
                }
                locationViewModel.Location.presets.Add(Preset.presetNumber);
                ValidatePreset();
                OnPropertyChanged("LocationCount", null, null);
                // Every preset refreshes its available locations, because this location may have
                // been offered by another preset's selection.
                foreach (var preset in _galriNorViewModel.Presets)
                {
                    preset.SelectedLocations.UpdateAvailableLocations();
                }

                locationViewModel.Preset = this;

                // Recipes that select this location with a manual preset pointing at another
                // preset number are switched to this preset, and their parameter overrides are
                // cleared so they take this preset's values.
                foreach (var availableLocation in _galriNorViewModel.Recipes.SelectMany(recipe => recipe.SelectedLocations.AvailableLocations.Where(availableLocation => availableLocation.Selected && availableLocation.Location == locationViewModel && availableLocation.ManualPreset.presetNumber != Preset.presetNumber)))
                {
                    availableLocation.ManualPreset.presetNumber      = Preset.presetNumber;
                    availableLocation.ManualPreset.alarmParam        = null;
                    availableLocation.ManualPreset.channelParam      = null;
                    availableLocation.ManualPreset.sampleParam       = null;
                    availableLocation.ManualPreset.environmentalAlarmParam     = null;
                    availableLocation.UpdateManualPreset();
                }
            }
        }

        /// <summary>
        /// Keeps preset numbers contiguous after a deletion: when preset 2 is deleted this preset's
        /// number 5 becomes 4, while numbers 2 or lower stay as they are.
        /// </summary>
        public void PresetDeleted(PresetViewModel preset)
        {
            if (Preset.presetNumber > preset.Preset.presetNumber)
            {
                Preset.presetNumber -= 1;
            }
        }

       
        /// <summary>
        /// Shifts stored location numbers above the deleted one down by one, e.g. locations [1, 3,
        /// 4] after deleting location 2 become [1, 2, 3].
        /// </summary>
        public void LocationDeleted(Locations.LocationViewModel location)
        {
            for (int i = 0; i < Preset.locations.Count; i++)
            {
                if (Preset.locations[i] > location.LocationNumber)
                {
                    Preset.locations[i] -= 1;
                }
            }
        }

        /// <summary>
        /// Returns false and changes nothing when the location is not in this preset. On removal,
        /// the location's preset list is left holding a single 0 entry, every preset refreshes its
        /// available locations, and the back-link is cleared.
        /// </summary>
        public bool RemoveLocation(Locations.LocationViewModel locationViewModel)
        {
            if (Preset.locations.Count > 0 && Preset.locations.Contains(locationViewModel.LocationNumber))
            {
                Preset.locations.Remove(locationViewModel.LocationNumber);

                foreach (var presetNumber in locationViewModel.Location.presets.ToArray())
                {
                    locationViewModel.Location.presets.Remove(presetNumber);
                }
                locationViewModel.Location.presets.Add(0);

                OnPropertyChanged("LocationCount", null, null);
                ValidatePreset();
                foreach (var preset in _galriNorViewModel.Presets)
                {
                    preset.SelectedLocations.UpdateAvailableLocations();
                }
                locationViewModel.Preset = null;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Gives one flag per channel up to channelMax, or null while the preset or validator is
        /// missing. When the shared settings' channelParam.enable is true every toggle is off;
        /// otherwise the validator decides per channel label.
        /// </summary>
        public IList<bool> ChannelIsToggleEnabled
        {
            get
            {
                if (Preset?.channelParam == null || Validator == null)
                    return null;

                var toggles = new List<bool>();
                int? firstChannel = null;
                bool channelIsSet = false;
                for (int i = 0; i < Preset.channelParam.channelMax; i++)
                {
                    if (_galriNorViewModel?.Settings?.channelParam?.enable == true)
                    {
                        toggles.Add(false);
                    }
                    else
                    {
                        toggles.Add(Validator.IsChannelToggleEnabled(Calibration.ChannelParam.ChannelLabels[i]));
                    }
                    if (Preset.channelParam.channelEnable[i])
                    {
                        if (firstChannel == null)
                            firstChannel = i;
                        else
                            channelIsSet = true;
                    }
                }
                // When exactly one channel is enabled its toggle is forced off so the last channel
                // cannot be switched off: channelEnable [false, true, false] gives firstChannel 1
                // and channelIsSet false, so toggles[1] becomes false. With two channels enabled
                // channelIsSet is true and nothing is overridden.
                if (firstChannel != null && !channelIsSet)
                {
                    toggles[(int)firstChannel] = false;
                }

                return toggles;
            }
        }

        public void Validate()
        {
            ValidatePreset();
        }

        /// <summary>
        /// Two entries: the preset name check and the whole-view check; ViewValidator combines the
        /// Key flags of every entry other than ViewIsValid.
        /// </summary>
        protected override Dictionary<string, KeyValuePairMutable<bool, Func<string>>> GetValidators()
        {
            return new Dictionary<string, KeyValuePairMutable<bool, Func<string>>>{
                {nameof(PresetName), new KeyValuePairMutable<bool, Func<string>>(true, () => PresetNameValidator())},
                {nameof(ViewIsValid), new KeyValuePairMutable<bool, Func<string>>(true, ViewValidator)}
            };
        }

        /// <summary>
        /// Runs the same validator pass as ValidatePreset, then folds in the other entries' flags
        /// to set ViewIsValid. It returns an empty string when valid, otherwise the tooltip text,
        /// and leaves CertChannelWarning and the notifications alone.
        /// </summary>
        protected override string ViewValidator()
        {
            bool valid = true;
            if (Validator == null)
                UpdatePresetType();

            // The ViewIsValid entry is skipped so the result does not depend on its own previous
            // flag.
            foreach (var key in Validators.Where(v => v.Key != nameof(ViewIsValid)))
            {
                valid &= key.Value.Key;
            }

            Validator.Validate();
            PresetValid         = !Validator.ValidationErrors.Any() && !Validator.ValidationWarnings.Any();
            PresetValidToolTip = PresetValid ? (string)Application.Current.TryFindResource("Validation_Valid_Preset") : GetErrorLog();
            ViewIsValid = valid && PresetValid;
            return ViewIsValid ? string.Empty : PresetValidToolTip;
        }
        #endregion

        #region Callbacks

        /// <summary>
        /// If any enabled channel has an alarm limit from the validator, the high warning and high
        /// alarm flags are cleared on every disabled channel. When no enabled channel has a limit,
        /// the alarm flags are left untouched. Validation runs in both cases.
        /// </summary>
        private void ChannelEnableOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
        {
            bool alertIsEnabled = false;
            for (int c = 0; c < Preset.channelParam.channelMax; c++)
            {
                alertIsEnabled |= Preset.channelParam.channelEnable[c] && Validator.GetAlarmLimit(Calibration.ChannelParam.ChannelLabels[c]).HasValue;
            }

            if (alertIsEnabled)
            {
                for (int c = 0; c < Preset.channelParam.channelMax; c++)
                {
                    if (!Preset.channelParam.channelEnable[c])
                    {
                        Preset.alarmParam.warningHighEnable[c]     = false;
                        Preset.alarmParam.alarmHighEnable[c]       = false;
                    }
                }
            }

            ValidatePreset();
        }

        /// <summary>
        /// Errors come first and then warnings, one message per line; the trailing newline is
        /// trimmed, and an empty string results when there are neither.
        /// </summary>
        private string GetErrorLog()
        {
            var error = string.Empty;
            foreach (var validationError in Validator.ValidationErrors)
            {
                error += validationError.Value + "\n";
            }
            foreach (var validationWarning in Validator.ValidationWarnings)
            {
                error += validationWarning.Value + "\n";
            }
            return error.TrimEnd('\n');
        }

        /// <summary>
        /// Old and new values are passed as null because these values are computed from the
        /// validator and are not cached.
        /// </summary>
        private void NotifySampleSettingsChanged()
        {
            OnPropertyChanged("MaxRoomArea", null, null);
            OnPropertyChanged("MinRoomArea", null, null);
            OnPropertyChanged("CertTargetLimit", null, null);
            OnPropertyChanged("MinimumSampleTime", null, null);
            OnPropertyChanged("MinimumSampleVolume", null, null);
            OnPropertyChanged("MaxSampleVolume", null, null);
            OnPropertyChanged("MinimumCycles", null, null);
            OnPropertyChanged("MinimumSampleLocations", null, null);
            OnPropertyChanged("PresetValidImage", null, null);
            OnPropertyChanged("LocationErrorIcon", null, null);
            OnPropertyChanged("ChannelIsToggleEnabled", null, null);
        }

        /// <summary>
        /// An empty string means the name is valid. A blank name gets the required message, and the
        /// exact, case-sensitive name "New Preset" gets the invalid-name message with the name
        /// inserted.
        /// </summary>
        private string PresetNameValidator(string value = null)
        {
            value = value ?? PresetName;
            var error = string.Empty;
            if (string.IsNullOrWhiteSpace(value))
            {
                error = (string)Application.Current.TryFindResource("Validation_Preset_Name_Required");
            }
            else if (value == "New Preset")
            {
                error = string.Format((string)Application.Current.TryFindResource("Validation_Invalid_Preset_Name"), value);
            }
            return error;
        }

        private void SampleParamOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // A sample time outside the validator's range is clamped to the nearest bound, e.g.
            // with a minimum of 60 and a maximum of 3600, a time of 30 is set to 60.
            if (propertyChangedEventArgs.PropertyName == nameof(SampleParam.sampleTime))
            {
                if (Preset.sampleParam.sampleTime < Validator.MinSampleTime)
                {
                    Preset.sampleParam.sampleTime = Validator.MinSampleTime;
                }
                else if (Preset.sampleParam.sampleTime > Validator.MaxSampleTime)
                {
                    Preset.sampleParam.sampleTime = Validator.MaxSampleTime;
                }

                OnPropertyChanged("SampleVolume", null, null);
            }
            else if (propertyChangedEventArgs.PropertyName == nameof(SampleParam.sampleVolumeUnits))
            {
                OnPropertyChanged("SampleTime", null, null);
                OnPropertyChanged("SampleVolume", null, null);
                OnPropertyChanged("MinimumSampleVolume", null, null);
                OnPropertyChanged("MaxSampleVolume", null, null);
            }
        }

        private void updateCertChannels()
        {
            // Uses the current Validator, so it must run after the validator is replaced.
            CertAlarmLimits = Calibration.ChannelParam.ChannelLabels.Select(t => Validator.GetAlarmLimit(t)).ToList();
        }

        private void UpdatePresetType(bool reset = false)
        {
            // This needs Preset and _galriNorViewModel to be set, because Calibration reads through
            // _galriNorViewModel. The constructor assigns both before this runs.
            Validator   = new PresetStandard(null, Preset.channelParam, Preset.sampleParam, Preset.locations, Calibration, string.Empty);
            updateCertChannels();
            if (reset)
            {
                // The reset runs after the alarm limits are read from the new validator.
                Validator.ResetParameters();
            }
        }

        private void ValidatePreset()
        {
            // Covers the first call, when the constructor was not asked to reset.
            if (Validator == null) UpdatePresetType();

            Validator.Validate();
            // Any warning makes the preset invalid, not only errors.
            PresetValid         = !Validator.ValidationErrors.Any() && !Validator.ValidationWarnings.Any();
            PresetValidToolTip = PresetValid ? (string)Application.Current.TryFindResource("Validation_Valid_Preset") : GetErrorLog();
            // Holds the text of the NotAllChannelsEnable warning when the validator reports it,
            // otherwise null.
            CertChannelWarning  = Validator.ValidationWarnings.ContainsKey(ValidationRules.NotAllChannelsEnable) ? Validator.ValidationWarnings[ValidationRules.NotAllChannelsEnable]  : null;

            // Listeners receive the errors before the derived properties are re-notified.
            OnValidated?.Invoke(Validator.ValidationErrors);
            NotifySampleSettingsChanged();
        }
        #endregion
    }
}
