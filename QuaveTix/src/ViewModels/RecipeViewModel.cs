/*
 * Presents one IRecipe to the UI and keeps its location numbers and per-location manual presets in
 * step with the shared galriNorViewModel, which supplies settings, groups, presets, calibration
 * and the validation version. Adding a location appends its number together with a ManualPreset.
 * Removing a location drops both. The deletion callbacks for recipes, locations and presets shift
 * stored numbers down so they still match renumbered siblings. After each change to the location
 * set, SelectedLocations is refreshed through GetLocations and every selected location is
 * revalidated. ViewValidator then combines the recipe-name check with the clean-room standard
 * results.
 */
using BrivaTia.v200;
using BrivaTia.v200.Concretes;
using QuaveTix.CleanRoomStandards;
using QuaveTix.Helpers;
using QuaveTix.ViewModels.Groups;
using QuaveTix.ViewModels.Locations;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace QuaveTix.ViewModels
{
    public class RecipeViewModel : ValidationViewModel
    {
        readonly IGalriNorViewModel galriNorViewModel;
        RecipeLocationSelectionViewModel _selectedLocations;

        public RecipeViewModel(IGalriNorViewModel galriNorViewModel, IRecipe recipe)
        {
            Recipe = recipe;
            this.galriNorViewModel = galriNorViewModel;
            // SelectedLocations must be assigned before ValidateRecipe runs, because
            // ValidateRecipe returns immediately while it is null.
            SelectedLocations = new RecipeLocationSelectionViewModel(this, galriNorViewModel.Locations);
            ValidateRecipe();
        }

        /// <summary>
        /// Boxed as object because the two versions use unrelated print-option types; it yields the
        /// v210 value if present, otherwise the v230 one, otherwise null.
        /// </summary>
        public object OutputParamPrintOptions => (object)OutputParamV210?.printOptions ?? OutputParamV230?.printOptions;
        /// <summary>
        /// Null unless Recipe is the v210 concrete Recipe; the v230 property below works the same
        /// way for its version.
        /// </summary>
        public BrivaTia.v200.Concretes.InstrumentSettingsOutputParam OutputParamV210 => (Recipe as BrivaTia.v210.Concretes.Recipe)?.outputParam;
        public BrivaTia.v230.Concretes.InstrumentSettingsOutputParam OutputParamV230 => (Recipe as BrivaTia.v230.Concretes.Recipe)?.outputParam;
        public Calibration Calibration => galriNorViewModel.Calibration;
        public int LocationCount => Recipe.locations.Count;
        public int MinimumSampleLocations => 1;
        public IRecipe Recipe { get; }

        public string RecipeName
        {
            get => Recipe.name;
            set
            {
                // Ordinal comparison, so a change in case alone still counts as an edit and raises
                // a notification.
                if (string.Equals(RecipeName, value, StringComparison.Ordinal))
                    return;
                var before = RecipeName;
                Recipe.name = value;
                OnPropertyChanged(
                    before: before,
                    after: RecipeName);
            }
        }

        public ObservableCollection<bool> GlobalChannels
        {
            // Because ?? binds tighter than ?:, a null Settings, a null channelParam or enable ==
            // false all give null; AddLocation relies on that null to skip copying channels.
            get => galriNorViewModel.Settings?.channelParam?.enable ?? false
                ? galriNorViewModel.Settings.channelParam.globalChannels
                : null;
        }

        public string AlertUnits
        {
            get => galriNorViewModel.Settings.channelParam.alertUnits;
            set
            {
                if (string.Equals(AlertUnits, value, StringComparison.Ordinal))
                    return;
                var before = AlertUnits;
                // Written to the shared settings, not to the recipe, so every view model reading
                // that settings object sees the new units.
                galriNorViewModel.Settings.channelParam.alertUnits = value;
                OnPropertyChanged(
                    before: before,
                    after: AlertUnits);
            }
        }
        
        public ObservableCollection<GroupViewModel> Groups => galriNorViewModel.Groups;

        public ObservableCollection<PresetViewModel> Presets => galriNorViewModel.Presets;

        public RecipeLocationSelectionViewModel SelectedLocations
        {
            get => _selectedLocations;
            set
            {
                if (Equals(_selectedLocations, value))
                    return;
                var before = SelectedLocations;
                _selectedLocations = value;
                OnPropertyChanged(
                    before: before,
                    after: SelectedLocations);
            }
        }

        public void AddLocation(LocationViewModel locationViewModel)
        {
            // A location number already in the recipe is ignored, so no second manual preset is
            // created.
            if (Recipe.locations.Contains(locationViewModel.LocationNumber))
                return;

            Recipe.locations.Add(locationViewModel.LocationNumber);
            var manualPreset = new ManualPreset();
            if (locationViewModel.Preset == null)
            {
                manualPreset.channelParam = ChannelParam.CreateDefault();
                // Copies only as far as the shorter list; with 4 global channels and 6 default
                // ones, entries 0–3 are overwritten and 4–5 keep their defaults.
                if (GlobalChannels != null)
                    for (var i = 0; i < GlobalChannels.Count; i++)
                        if (manualPreset.channelParam.channelEnable.Count > i)
                            manualPreset.channelParam.channelEnable[i] = GlobalChannels[i];
                manualPreset.sampleParam = SampleParam.CreateDefault();
                manualPreset.alarmParam = AlarmParam.CreateDefault();
                manualPreset.locationNumber = locationViewModel.LocationNumber;
                // Preset number 0 marks a manual preset that carries its own parameters, as
                // PresetDeleted also shows.
                manualPreset.presetNumber = 0;
                // The version check is an ordinal string comparison; "2.03" or "2.10" adds an
                // environmental alarm parameter, while "2.02" does not.
                if (galriNorViewModel != null && string.CompareOrdinal(galriNorViewModel.Validation.Version, "2.03") >= 0)
                    manualPreset.environmentalAlarmParam = AlarmParam.CreateDefaultEnvironmentalAlarmParam();
            }
            else
            {
                // Preset-backed entry: only the two numbers are set, and the parameters stay as a
                // new ManualPreset leaves them.
                manualPreset.locationNumber = locationViewModel.LocationNumber;
                manualPreset.presetNumber = locationViewModel.Preset.Preset.presetNumber;
            }

            Recipe.manualPresets.Add(manualPreset);
            // Refreshed before validating so validation sees the new location; LocationCount is
            // announced last.
            SelectedLocations.GetLocations();
            ValidateRecipe();
            OnPropertyChanged(
                nameof(LocationCount));
        }
        
        public void RecipeDeleted(RecipeViewModel recipe)
        {
            // Closes the gap left by a deleted recipe: deleting recipe 3 turns 5 into 4, while 3
            // and lower stay unchanged.
            if (Recipe.recipeNumber > recipe.Recipe.recipeNumber)
                Recipe.recipeNumber--;
        }

        public void LocationDeleted(LocationViewModel location)
        {
            // Only numbers above the deleted one shift down; entries equal to it are left for the
            // caller to remove.
            for (var i = 0; i < Recipe.locations.Count; i++)
                if (Recipe.locations[i] > location.LocationNumber)
                    Recipe.locations[i]--;

            foreach (var item in Recipe.manualPresets)
                if (item.locationNumber > location.LocationNumber)
                    item.locationNumber--;
        }

        public void PresetDeleted(PresetViewModel preset)
        {
            // Each manual preset that used the deleted preset becomes a manual entry (number 0)
            // holding copies of its parameters. Higher preset numbers shift down, so with preset 2
            // deleted, 3 becomes 2.
            foreach (var item in Recipe.manualPresets)
                if (item.presetNumber == preset.Preset.presetNumber)
                {
                    item.presetNumber = 0;
                    // The JSON serialize/deserialize round trip makes independent copies, so the
                    // converted entry shares no objects with the deleted preset.
                    item.alarmParam = JsonConvert.DeserializeObject<AlarmParam>(JsonConvert.SerializeObject(preset.Preset.alarmParam));
                    item.environmentalAlarmParam = JsonConvert.DeserializeObject<AlarmParam>(JsonConvert.SerializeObject(preset.Preset.environmentalAlarmParam));
                    item.channelParam = JsonConvert.DeserializeObject<ChannelParam>(JsonConvert.SerializeObject(preset.Preset.channelParam));
                    item.sampleParam = JsonConvert.DeserializeObject<SampleParam>(JsonConvert.SerializeObject(preset.Preset.sampleParam));

                    // Refresh and validation run once for each converted entry, and only for those
                    // entries.
                    SelectedLocations.GetLocations();
                    ValidateRecipe();
                }
                else if (item.presetNumber > preset.Preset.presetNumber)
                {
                    item.presetNumber--;
                }
        }
        
        public bool RemoveLocation(LocationViewModel locationViewModel, bool ignoreMinLocationCount = false)
        {
            // The non-short-circuit | evaluates both sides. The last location can be removed only
            // when ignoreMinLocationCount is true, and false is returned when the location is
            // absent or the minimum blocks removal.
            if (Recipe.locations.Count > 1 | ignoreMinLocationCount)
                if (Recipe.locations.Contains(locationViewModel.LocationNumber))
                {
                    Recipe.locations.Remove(locationViewModel.LocationNumber);
                    // First throws InvalidOperationException if no manual preset carries this
                    // location number.
                    Recipe.manualPresets.Remove(Recipe.manualPresets.First(manualPreset => manualPreset.locationNumber == locationViewModel.LocationNumber));
                    SelectedLocations.GetLocations();
                    ValidateRecipe();
                    OnPropertyChanged(
                        nameof(LocationCount));
                    return true;
                }
            return false;
        }

        public bool ContainsLocation(LocationViewModel locationViewModel)
        {
            return Recipe.locations.Contains(locationViewModel.LocationNumber);
        }
        
        /// <summary>
        /// Keyed by property name; ViewValidator treats each entry's bool Key as that validator's
        /// current pass flag.
        /// </summary>
        protected override Dictionary<string, KeyValuePairMutable<bool, Func<string>>> GetValidators()
        {
            return new Dictionary<string, KeyValuePairMutable<bool, Func<string>>>
            {
                { nameof(RecipeName), new KeyValuePairMutable<bool, Func<string>>(true, () => RecipeNameValidator()) },
                { nameof(ViewIsValid), new KeyValuePairMutable<bool, Func<string>>(true, ViewValidator) },
            };
        }

        protected override string ViewValidator()
        {
            var viewIsValid = true;
            // The ViewIsValid entry is excluded because it is the validator now running.
            foreach (var validator in Validators.Where(v => v.Key != nameof(ViewIsValid)))
                viewIsValid &= validator.Value.Key;
            var cleanRoomStandards = SelectedLocations.AvailableLocations
                .Where(availableLocation => availableLocation.Selected && availableLocation.Validator != null)
                .Select(selectedLocation => selectedLocation.Validator).ToList();
            foreach (var validator in cleanRoomStandards)
                validator.Validate();

            // Warnings make the view invalid just as errors do, matching GetErrorLog, which lists
            // both.
            ViewIsValid = viewIsValid
                && !cleanRoomStandards.Any(validator => validator.ValidationErrors.Any())
                && !cleanRoomStandards.Any(validator => validator.ValidationWarnings.Any());
            return ViewIsValid ? string.Empty : GetErrorLog();
        }

        string GetErrorLog()
        {
            // For each selected location with a validator, its errors are listed and then its
            // warnings, one per line; the final newline is trimmed.
            var errorLog = string.Empty;
            var cleanRoomStandards = SelectedLocations.AvailableLocations
                .Where(availableLocation => availableLocation.Selected && availableLocation.Validator != null);
            foreach (var validator in cleanRoomStandards)
            {
                foreach (var validationRule in validator.Validator.ValidationErrors)
                    errorLog += validationRule.Value + "\n";
                foreach (var validationRule in validator.Validator.ValidationWarnings)
                    errorLog += validationRule.Value + "\n";
            }
            return errorLog.TrimEnd('\n');
        }

        string RecipeNameValidator(string value = null)
        {
            // When no value is passed, the current RecipeName is checked; an empty string means
            // valid.
            value = value ?? RecipeName;
            var validationWarning = string.Empty;
            if (string.IsNullOrWhiteSpace(value))
                validationWarning = (string)Application.Current.TryFindResource("Validation_Recipe_Name_Required");
            else if (value == "New Recipe" || value == "New Sample Plan")
                validationWarning = string.Format((string)Application.Current.TryFindResource("Validation_Invalid_Recipe_Name"), value);
            return validationWarning;
        }

        public void ValidateRecipe()
        {
            // Skipped while SelectedLocations is unset; otherwise only selected locations are
            // revalidated.
            if (SelectedLocations == null) return;
            foreach (var availableLocation in SelectedLocations.AvailableLocations.Where(availableLocation => availableLocation.Selected))
                availableLocation.ValidateRecipeLocation();
        }
    }
}
