/*
 * Exposes sample settings as bindable properties on the panel itself: flow units, mode, sample
 * time and sample volume. Each property reads and writes the sampleParam of the DataContext's
 * PresetViewModel. Changing the sample time rescales nonzero alarm and warning thresholds from the
 * old time to the new one. Setting a volume converts it into a whole-second sample time and then
 * goes through the SampleTime setter. A DataContext change rebuilds the flow unit choices,
 * refreshes every bound property and sets the cycle limit. Time and volume controls are hidden
 * while the mode is concentration.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using BrivaTia.Helper.Conversion;
using QuaveTix.Annotations;
using QuaveTix.ViewModels;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.TimeSpanPicker;

namespace QuaveTix.Views.ApexConfigView.Presets.Settings
{
    /// <summary>
    /// Interaction logic for PresetSettingsSamplePanel.xaml
    /// </summary>
    public partial class PresetSettingsSamplePanel : System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// The view model is re-read on every access and is null when DataContext is not a
        /// PresetViewModel. The setters dereference it without a null check.
        /// </summary>
        private PresetViewModel viewModel => DataContext as PresetViewModel;

        /// <summary>
        /// Initializes the view and sets a few properties
        /// </summary>
        public PresetSettingsSamplePanel()
        {
            InitializeComponent();

            Loaded += OnLoaded;

            DataContextChanged += OnDataContextChanged;
        }

        public string FlowUnits
        {
            get => viewModel?.Preset.sampleParam.sampleVolumeUnits;
            set
            {
                // The comparison goes through the getter, and string.Equals also treats two nulls
                // as equal.
                if (string.Equals(FlowUnits, value, StringComparison.Ordinal))
                {
                    return;
                }

                // A null value is not stored, but both notifications are still raised.
                // SampleVolume is raised as well so that a bound volume display re-reads after a
                // unit change.
                if (value != null && !value.Equals(viewModel.Preset.sampleParam.sampleVolumeUnits))
                {
                    viewModel.Preset.sampleParam.sampleVolumeUnits = value;
                }

                OnPropertyChanged(nameof(SampleVolume));
                OnPropertyChanged(nameof(FlowUnits));
            }
        }

        public string SampleMode
        {
            get
            {
                // Every read of SampleMode also refreshes the visibility of the controls, so a
                // binding refresh updates the layout too.
                UpdateSampleControlsVisibility();
                return viewModel?.Preset.sampleParam.sampleMode;
            }
            set
            {
                if (string.Equals(SampleMode, value, StringComparison.Ordinal))
                {
                    return;
                }

                if (value != null && !value.Equals(viewModel.Preset.sampleParam.sampleMode))
                {
                    viewModel.Preset.sampleParam.sampleMode = value;

                    // Picking beep mode also turns on the first high alarm, which requires
                    // alarmHighEnable to have at least one element.
                    if (value == "beep")
                    {
                        viewModel.Preset.alarmParam.alarmHighEnable[0] = true;
                    }
            }
                // Hide unused mode parameters
                UpdateSampleControlsVisibility();

                OnPropertyChanged(nameof(SampleMode));
            }
        }

        public int SampleTime
        {
            get => viewModel?.Preset.sampleParam.sampleTime ?? 0;
            set
            {
                if (SampleTime == value)
                {
                    return; // no change
                }

                // A value of 0 is never stored: it skips the write and the conversion, and only
                // the notifications below are raised.
                if (viewModel.Preset.sampleParam.sampleTime == value ||
                        value == 0) // Need to check sp_sampTime >= 1 second.
                {
                    // do not do alarm conversions
                }
                else
                {
                    // get the original sample time before setting the new sample time
                    int oldSampleTime = viewModel.Preset.sampleParam.sampleTime;

                    viewModel.Preset.sampleParam.sampleTime = value;
                    // With raw alert units the thresholds are left unchanged. Otherwise each
                    // threshold is normalized using the old sample time and then turned back into
                    // a raw value for the new time, so its normalized level stays the same.
                    if (viewModel.AlertUnits != "raw")
                    {
                        for (int i = 0; i < viewModel.Preset.alarmParam.alarmHighThreshold.Count; i++)
                        {
                            // Zero thresholds are skipped and stay zero.
                            if (viewModel.Preset.alarmParam.alarmHighThreshold[i] != 0.0f) // No checks for o.0
                            {
                                double normalizedValue = Normalization.CalculateNormalizedValue(
                                        viewModel.Preset.alarmParam.alarmHighThreshold[i], viewModel.AlertUnits,
                                        oldSampleTime, viewModel.Calibration.FlowParam.FlowRate,
                                        viewModel.Calibration.FlowParam.FlowRateUnits);

                                double rawValue = Normalization.CalculateRawValue(normalizedValue, viewModel.AlertUnits, value,
                                        viewModel.Calibration.FlowParam.FlowRate,
                                        viewModel.Calibration.FlowParam.FlowRateUnits);
                                viewModel.Preset.alarmParam.alarmHighThreshold[i] = rawValue;
                            }
                        }

                        for (int i = 0; i < viewModel.Preset.alarmParam.warningHighThreshold.Count; i++)
                        {
                            if (viewModel.Preset.alarmParam.warningHighThreshold[i] != 0.0f) // No checks for o.0
                            {
                                double normalizedValue = Normalization.CalculateNormalizedValue(
                                        viewModel.Preset.alarmParam.warningHighThreshold[i], viewModel.AlertUnits,
                                        oldSampleTime, viewModel.Calibration.FlowParam.FlowRate,
                                        viewModel.Calibration.FlowParam.FlowRateUnits);

                                double rawValue = Normalization.CalculateRawValue(normalizedValue, viewModel.AlertUnits, value,
                                        viewModel.Calibration.FlowParam.FlowRate,
                                        viewModel.Calibration.FlowParam.FlowRateUnits);
                                viewModel.Preset.alarmParam.warningHighThreshold[i] = rawValue;
                            }
                        }
                    }
                }

                OnPropertyChanged(nameof(SampleVolume));
                OnPropertyChanged(nameof(SampleTime));
            }
        }

        public double SampleVolume
        {
            get => viewModel?.SampleVolume ?? 0;
            set
            {
                if (SampleVolume == value)
                {
                    return; // no change
                }

                // The volume is converted into whole seconds using the calibration flow rate. If
                // that gives the current time, the time is nudged one second toward the change.
                // For example, at a current time of 10, a smaller volume that still converts to 10
                // becomes 9, and a larger one becomes 11.
                int sampleTime = Units.GetSampleTimeFromVolume(value, viewModel.Calibration.FlowParam.FlowRate,
                        viewModel.Preset.sampleParam.sampleVolumeUnits,
                        viewModel.Calibration.FlowParam.FlowRateUnits);

                if (SampleTime == sampleTime)
                {
                    if (value < SampleVolume)
                    {
                        sampleTime -= 1;
                    }
                    else if (value > SampleVolume)
                    {
                        sampleTime += 1;
                    }
                }

                // This goes through the SampleTime setter, so threshold conversion applies here as
                // well. If the nudge gives 0, for example stepping down from 1, the stored time
                // stays unchanged.
                SampleTime = sampleTime;

                OnPropertyChanged(nameof(SampleVolume));
            }
        }

        // Hide unused mode parameters
        private void UpdateSampleControlsVisibility()
        {
            // Hidden rather than Collapsed keeps the space of the hidden controls in the layout.
            // The mode is compared case-insensitively, and a missing view model, preset or
            // parameter set counts as not concentration.
            Visibility isConcentrationMode = "concentration".Equals(viewModel?.Preset?.sampleParam?.sampleMode,
                    StringComparison.OrdinalIgnoreCase)
                    ? Visibility.Hidden
                    : Visibility.Visible;
            LabelVolume.Visibility = GridVolume.Visibility = LabelSample.Visibility =
                    SampleTimePicker.Visibility = LabelHold.Visibility = CyclesTextBox.Visibility = LabelCycles.Visibility =
                            HoldTimePicker.Visibility = isConcentrationMode;
        }



        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // This is to update the combo box initiall after loading the ui
            OnPropertyChanged(nameof(FlowUnits));
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            // A DataContext that is not a PresetViewModel is ignored, and the controls keep their
            // previous state.
            if (viewModel == null)
            {
                return;
            }

            // The unit options are rebuilt before the property notifications, so the combo box
            // already holds its items when FlowUnits refreshes.
            UpdateFlowUnitOptions();
            OnPropertyChanged(nameof(SampleMode));
            OnPropertyChanged(nameof(SampleTime));
            OnPropertyChanged(nameof(SampleVolume));

            // The cycle limit is 999 when environmental alarm parameters exist and 99 otherwise.
            // With a minimum of 1, the subheading reads "(1 - 99)".
            bool hasEnvironmental = viewModel.EnvironmentalAlarmParam != null;
            CyclesTextBox.Maximum = hasEnvironmental ? 999 : 99;

            LabelCycles.SubHeading = $"({viewModel.MinimumCycles} - {CyclesTextBox.Maximum})";
        }

        /// <summary>
        /// Updates the source control
        /// </summary>
        private void TimePickerChanged(object sender, ValueChangedEventArgs e)
        {
            // Only a cleared picker, with a null new value, is handled. The matching field is set
            // to 0, and UpdateTarget then reloads the picker from its binding so that it shows the
            // stored value.
            if (!e.NewValue.HasValue && viewModel != null)
            {
                if (sender.Equals(SampleTimePicker))
                {
                    viewModel.Preset.sampleParam.sampleTime = 0;
                }
                else if (sender.Equals(HoldTimePicker))
                {
                    viewModel.Preset.sampleParam.sampleHold = 0;
                }
                else if (sender.Equals(DelayTimePicker))
                {
                    viewModel.Preset.sampleParam.sampleDelay = 0;
                }

                (sender as RadTimeSpanPicker).GetBindingExpression(RadTimeSpanPicker.ValueProperty).UpdateTarget();
            }
        }

        private void UpdateFlowUnitOptions()
        {
            // The list is rebuilt from the validator's allowed units. Exactly one allowed unit
            // makes the box read-only, and an empty list leaves it editable.
            FlowUnitsTextBox.Items.Clear();
            FlowUnitsTextBox.IsReadOnly = false;
            foreach (string i in viewModel.Validator.GetAllowedFlowUnits)
            {
                FlowUnitsTextBox.Items.Add(i);
            }

            if (FlowUnitsTextBox.Items.Count == 1)
            {
                FlowUnitsTextBox.IsReadOnly = true;
            }

            OnPropertyChanged(nameof(FlowUnits));
        }

        /// <summary>
        /// PropertyChanged event for property change notification
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the PropertyChanged event for property change notification
        /// </summary>
        /// <param name="propertyName">The name of the source property</param>
        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }

        private void CyclesTextBox_OnValueChanged(object sender, RadRangeBaseValueChangedEventArgs e)
        {
            if (!e.NewValue.HasValue && viewModel != null)
            {
                // A cleared box ends with sampleCycles at -1. Setting -2 first makes the final
                // assignment a change even when the field already held -1.
                viewModel.Preset.sampleParam.sampleCycles = -2;
                viewModel.Preset.sampleParam.sampleCycles = -1;
            }
        }
    }
}
