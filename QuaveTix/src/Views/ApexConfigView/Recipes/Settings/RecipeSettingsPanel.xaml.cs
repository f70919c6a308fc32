/*
 * Edits the preset choice of whichever location is selected in the embedded
 * RecipeSettingsLocationPanel by reading and writing that location's ManualPreset. Choosing a
 * preset stores only its number and drops the inline alarm, channel and sample parameters.
 * Clearing the choice fills those parameters from the previously linked preset or from defaults.
 * None of the derived properties has a backing field; NotifyPropertyChanged re-raises them all on
 * load, on every grid selection change and after each preset change.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using BrivaTia.v200.Concretes;
using QuaveTix.ViewModels;
using QuaveTix.Views.ApexConfigView.Recipes;
using Newtonsoft.Json;
using Telerik.Windows.Controls;

namespace QuaveTix.Views.ApexConfigView.Recipes.Settings
{
    /// <summary>
    /// Interaction logic for RecipeSettingsPanel.xaml
    /// </summary>
    public partial class RecipeSettingsPanel : UserControl, INotifyPropertyChanged
    {

        public PresetViewModel SelectedLocationPreset
        {
            // Matches on presetNumber between the recipe's presets and the selected location's
            // ManualPreset; with no selected location, the comparison is against null.
            get => RecipeViewModel?.Presets?.FirstOrDefault(preset => preset.Preset.presetNumber == RecipeSettingsLocationPanel.SelectedLocation?.ManualPreset?.presetNumber);
            set
            {
                // Skips all the work when a binding writes back the same preset, so the parameters
                // are not rebuilt for nothing.
                if (Equals(SelectedLocationPreset, value))
                {
                    return;
                }

                var selected = RecipeSettingsLocationPanel.SelectedLocation;
                if (selected == null)
                {
                    return;
                }

                if (value == null)
                {
                    // The linked preset has to be read before presetNumber is reset below, because
                    // the getter finds it through that number.
                    var existingPreset = SelectedLocationPreset;
                    if (existingPreset != null)
                    {
                        // Serializing to JSON and back gives the location its own copy of each
                        // parameter object, so later manual edits do not change the shared preset.
                        selected.ManualPreset.alarmParam = JsonConvert.DeserializeObject<AlarmParam>(JsonConvert.SerializeObject(existingPreset.Preset.alarmParam));
                        selected.ManualPreset.environmentalAlarmParam = JsonConvert.DeserializeObject<AlarmParam>(JsonConvert.SerializeObject(existingPreset.Preset.environmentalAlarmParam));

                        selected.ManualPreset.channelParam = JsonConvert.DeserializeObject<ChannelParam>(JsonConvert.SerializeObject(existingPreset.Preset.channelParam));
                        selected.ManualPreset.sampleParam = JsonConvert.DeserializeObject<SampleParam>(JsonConvert.SerializeObject(existingPreset.Preset.sampleParam));
                    }
                    else
                    {
                        selected.ManualPreset.alarmParam = AlarmParam.CreateDefault();
                        selected.ManualPreset.channelParam = ChannelParam.CreateDefault();
                        selected.ManualPreset.sampleParam = SampleParam.CreateDefault();
                        
                        // The environmental alarm default is added only when the parent
                        // RecipePanel's view model reports configuration version 2.03 as
                        // supported; a null result from that check counts as unsupported.
                        if (this.ParentOfType<RecipePanel>() is var recipePanel && recipePanel?.DataContext is GalriNorViewModelBase galriNorViewModelBase)
                        {
                            if(galriNorViewModelBase.IsConfigurationVersionSupported("2.03") is var envParamSupported && envParamSupported.GetValueOrDefault())
                            {
                                selected.ManualPreset.environmentalAlarmParam = AlarmParam.CreateDefaultEnvironmentalAlarmParam();
                            }
                        }
                    }
                    
                    selected.ManualPreset.presetNumber = default;
                }
                else
                {
                    selected.ManualPreset.presetNumber = value.Preset.presetNumber;

                    // With a preset chosen, the inline parameters are cleared so the location
                    // refers to the preset only by its number.
                    selected.ManualPreset.alarmParam = null;
                    selected.ManualPreset.environmentalAlarmParam = null;
                    selected.ManualPreset.channelParam = null;
                    selected.ManualPreset.sampleParam = null;
                }

                // UpdateManualPreset runs after every change to ManualPreset, and the notification
                // comes after it.
                selected.UpdateManualPreset();

                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// True when the location itself carries a Preset; in that case
        /// SelectedLocationAvailablePresets offers only that preset.
        /// </summary>
        public bool IsSelectedLocationPresetLocked => RecipeSettingsLocationPanel.SelectedLocation?.Location?.Preset != null;
        public bool IsSelectedLocationPresetSelected => SelectedLocationPreset != null;
        public bool IsSelectedLocationPresetNotSelected => SelectedLocationPreset == null;
        private RecipeViewModel RecipeViewModel => DataContext as RecipeViewModel;
        /// <summary>
        /// Gives every preset when the location is not locked, and only the location's own Preset
        /// when it is.
        /// </summary>
        public IEnumerable<PresetViewModel> SelectedLocationAvailablePresets => RecipeViewModel?.Presets.Where(preset => !IsSelectedLocationPresetLocked || preset == RecipeSettingsLocationPanel.SelectedLocation?.Location?.Preset);

        public event PropertyChangedEventHandler PropertyChanged;

        public RecipeSettingsPanel()
        {
            InitializeComponent();
            // Listens to the child panel's grid so that this panel's properties follow the
            // selected location.
            RecipeSettingsLocationPanel.SelectedLocationsGridView.SelectionChanged += SelectedLocationsGridViewOnSelectionChanged;

            Loaded += OnLoaded;
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // Raised once on load so bindings evaluated before the grid had a selection are
            // refreshed.
            NotifyPropertyChanged();
        }

        private void SelectedLocationsGridViewOnSelectionChanged(object sender, SelectionChangeEventArgs e)
        {
            NotifyPropertyChanged();
        }

        private void NotifyPropertyChanged()
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(SelectedLocationPreset)));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsSelectedLocationPresetLocked)));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsSelectedLocationPresetSelected)));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsSelectedLocationPresetNotSelected)));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(SelectedLocationAvailablePresets)));

            // The sample panel's flow unit options are refreshed together with every preset
            // notification.
            RecipeSettingsSamplePanel.UpdateFlowUnitOptions();
        }
    }
}
