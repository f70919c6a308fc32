/*
 * Edits the sample settings of the ManualPreset belonging to the RecipeSelectableLocation in the
 * DataContext. Sample volume is converted to a sample time, and changing the sample time rescales
 * the nonzero high alarm and warning thresholds so that their normalized values stay the same.
 * After each change, PropertyChanged notifications prompt bindings to read FlowUnits, SampleTime
 * and SampleVolume again. When the DataContext changes, the panel rebuilds the list of flow units
 * and sets the upper limit for cycles. Cleared time pickers and a cleared cycles box write
 * fallback values back into sampleParam.
 */
using System;
using System.Windows;
using System.ComponentModel;
using System.Windows.Controls;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using QuaveTix.ViewModels;
using BrivaTia.Helper.Conversion;
using QuaveTix.Annotations;

namespace QuaveTix.Views.ApexConfigView.Recipes.Settings
{
    public partial class RecipeSettingsSamplePanel : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Null when the DataContext is not a RecipeSelectableLocation; the getters fall back to
        /// null or 0 in that case.
        /// </summary>
        private RecipeSelectableLocation ViewModel => DataContext as RecipeSelectableLocation;

        public RecipeSettingsSamplePanel()
        {
            InitializeComponent();
            Loaded += OnLoaded;
            DataContextChanged += OnDataContextChanged;
        }

        public string FlowUnits
        {
            get
            {
                return ViewModel?.ManualPreset?.sampleParam?.sampleVolumeUnits;
            }
            set
            {
                if (string.Equals(FlowUnits, value))
                    return;

                // A null value writes nothing, but both notifications are still raised so bindings
                // read the stored units again.
                if (value != null && !value.Equals(ViewModel.ManualPreset.sampleParam.sampleVolumeUnits))
                {
                    ViewModel.ManualPreset.sampleParam.sampleVolumeUnits = value;
                }

                // SampleVolume is also announced, so its bindings read the value again after the
                // units change.
                OnPropertyChanged(nameof(SampleVolume));
                OnPropertyChanged(nameof(FlowUnits));
            }
        }

        public int SampleTime
        {
            get { return ViewModel?.ManualPreset?.sampleParam?.sampleTime ?? 0; }
            set
            {
                if (SampleTime == value)
                    return;

                // A zero time is never stored; the notifications at the end still make the bound
                // control show the stored value again.
                if (ViewModel.ManualPreset.sampleParam.sampleTime == value || value == 0)
                {
                    // do nothing
                }
                else
                {
                    // The old time is captured before the overwrite because the normalization
                    // below has to use it.
                    var sampleTime = ViewModel.ManualPreset.sampleParam.sampleTime;
                    ViewModel.ManualPreset.sampleParam.sampleTime = value;

                    // When alert units are "raw", thresholds are left as they are; any other unit
                    // is treated as a non-linear transform of the sample time.
                    if (ViewModel.AlertUnits != "raw")  // Non-linear transform
                    {
                        for (int i = 0; i < ViewModel.ManualPreset.alarmParam.alarmHighThreshold.Count; i++)
                        {
                            // A zero threshold is skipped and stays zero; any other threshold is
                            // converted to its normalized value using the old time, then converted
                            // back to raw using the new time.
                            if (ViewModel.ManualPreset.alarmParam.alarmHighThreshold[i] != 0)
                            {
                                var originalValue = Normalization.CalculateNormalizedValue(
                                    ViewModel.ManualPreset.alarmParam.alarmHighThreshold[i],
                                    ViewModel.AlertUnits,
                                    sampleTime,
                                    ViewModel.Calibration.FlowParam.FlowRate,
                                    ViewModel.Calibration.FlowParam.FlowRateUnits);

                                var rawValue = Normalization.CalculateRawValue(
                                    originalValue,
                                    ViewModel.AlertUnits,
                                    value,
                                    ViewModel.Calibration.FlowParam.FlowRate,
                                    ViewModel.Calibration.FlowParam.FlowRateUnits);
                                ViewModel.ManualPreset.alarmParam.alarmHighThreshold[i] = rawValue;
                            }
                        }

                        for (int i = 0; i < ViewModel.ManualPreset.alarmParam.warningHighThreshold.Count; i++)
                        {
                            if (ViewModel.ManualPreset.alarmParam.warningHighThreshold[i] != 0)
                            {
                                var originalValue = Normalization.CalculateNormalizedValue(
                                    ViewModel.ManualPreset.alarmParam.warningHighThreshold[i],
                                    ViewModel.AlertUnits,
                                    sampleTime,
                                    ViewModel.Calibration.FlowParam.FlowRate,
                                    ViewModel.Calibration.FlowParam.FlowRateUnits);

                                var rawValue = Normalization.CalculateRawValue(
                                    originalValue,
                                    ViewModel.AlertUnits,
                                    value,
                                    ViewModel.Calibration.FlowParam.FlowRate,
                                    ViewModel.Calibration.FlowParam.FlowRateUnits);
                                ViewModel.ManualPreset.alarmParam.warningHighThreshold[i] = rawValue;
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
            get { return ViewModel?.SampleVolume ?? 0; }
            set
            {
                if (SampleVolume == value)
                    return;

                // Converts the requested volume into a sample time, using the calibration flow
                // rate and both unit settings.
                int sampleTime = Units.GetSampleTimeFromVolume(value, ViewModel.Calibration.FlowParam.FlowRate, ViewModel.ManualPreset.sampleParam.sampleVolumeUnits, ViewModel.Calibration.FlowParam.FlowRateUnits);

                // If rounding maps the new volume back to the current time, the time is moved by
                // one in the direction of the change; for example, time 10 with a slightly larger
                // volume becomes 11, so the edit is not lost.
                if (SampleTime == sampleTime)
                {
                    if (value < SampleVolume)        // Decrement time to compensate for display rounding when lower than expected
                        --sampleTime;
                    else if (value > SampleVolume)   // Increment time to compensate for display rounding when higher than expected
                        ++sampleTime;
                }
                // Goes through the SampleTime setter, so threshold rescaling, the zero guard and
                // notifications all apply.
                SampleTime = sampleTime;

                OnPropertyChanged(nameof(SampleVolume));
            }
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            ViewModel?.NotifySampleSettingsChanged();
        }

        void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            var viewModel = ViewModel;

            if (viewModel == null)
                return;

            // The order matters: unit options are filled before time and volume are announced, so
            // bindings read them against the current unit list.
            UpdateFlowUnitOptions();
            OnPropertyChanged(nameof(SampleTime));
            OnPropertyChanged(nameof(SampleVolume));
            bool hasEnvAlarmParam = viewModel.EnvironmentalAlarmParam != null;
            // The cycles limit is 999 when there is an environmental alarm parameter and 99
            // otherwise.
            CyclesTextBox.Maximum = hasEnvAlarmParam ? 999 : 99;
            // For example, MinimumCycles 1 with no environmental alarm parameter shows "(1 - 99)".
            LabelCycles.SubHeading = $"({viewModel.MinimumCycles} - {CyclesTextBox.Maximum})";
        }

        void TimePickerChanged(object sender, Telerik.Windows.Controls.TimeSpanPicker.ValueChangedEventArgs e)
        {
            if (!e.NewValue.HasValue)
            {
                // A cleared picker writes 0 into whichever of sampleTime, sampleHold or
                // sampleDelay it is bound to.
                if (ViewModel?.ManualPreset?.sampleParam != null)
                {
                    if (sender.Equals(SampleTimePicker))
                        ViewModel.ManualPreset.sampleParam.sampleTime = 0;
                    else if (sender.Equals(HoldTimePicker))
                        ViewModel.ManualPreset.sampleParam.sampleHold = 0;
                    else if (sender.Equals(DelayTimePicker))
                        ViewModel.ManualPreset.sampleParam.sampleDelay = 0;

                    ((Telerik.Windows.Controls.RadTimeSpanPicker)sender).GetBindingExpression(Telerik.Windows.Controls.RadTimeSpanPicker.ValueProperty).UpdateTarget();
                }
            }
        }

        public void UpdateFlowUnitOptions()
        {
            // The list is cleared and made editable first; if there is no validator, the panel is
            // left with an empty, editable list.
            FlowUnitsTextBox.Items.Clear();
            FlowUnitsTextBox.IsReadOnly = false;
            if (ViewModel?.Validator == null)
                return;

            string[] unitOptions = ViewModel.Validator.GetAllowedFlowUnits;

            foreach (string unitOption in unitOptions)
            {
                FlowUnitsTextBox.Items.Add(unitOption);
            }

            // With exactly one allowed unit, the box is made read-only.
            if (FlowUnitsTextBox.Items.Count == 1)
            {
                FlowUnitsTextBox.IsReadOnly = true;
            }

            OnPropertyChanged(nameof(FlowUnits));
            OnPropertyChanged(nameof(SampleTime));
        }

        public event PropertyChangedEventHandler PropertyChanged;

        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private void CyclesTextBox_OnValueChanged(object sender, Telerik.Windows.Controls.RadRangeBaseValueChangedEventArgs e)
        {
            if (!e.NewValue.HasValue)
            {
                if (ViewModel?.ManualPreset?.sampleParam != null)
                {
                    // The value passes through -2 before settling on -1, so the last write always
                    // differs from the value just before it.
                    ViewModel.ManualPreset.sampleParam.sampleCycles = -2;
                    ViewModel.ManualPreset.sampleParam.sampleCycles = -1;
                }
            }
        }
    }
}
