/*
 * A WPF row control that edits one channel's environmental alert settings: warning and alarm
 * low/high limits with their enable flags, units, sample time and calibration, all as dependency
 * properties that bind two-way by default. The unit combo box is filled from the comma-separated
 * AvailableAlertUnits string, both when the row's DataContext changes and when that property
 * changes. When the user switches between °C and °F, the four limits are converted and rounded to
 * the digit count the converter gives for the new unit. IsDataContextChanging is set by the row's
 * DataContextChanged handler and cleared by the combo box's handler, and conversion runs only
 * while it is false. Every CLR setter skips equal values and reports before/after values through
 * OnPropertyChanged.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using BrivaTia.v200.Concretes;
using QuaveTix.ViewModels;
using QuaveTix.ValueConverters;

namespace QuaveTix.Views.ApexConfigView.Controls.ChannelSettings
{
    /// <summary>
    /// Interaction logic for CustomEnvironmentalRow.xaml
    /// </summary>
    public partial class CustomEnvironmentalRow : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// BindsTwoWayByDefault makes any binding to these properties write edits back to its
        /// source without an explicit Mode=TwoWay. Defaults are null for strings and Calibration, 0
        /// for numbers and false for flags. Bindings write through SetValue and never call the CLR
        /// setters, so only assignments made in code raise PropertyChanged.
        /// </summary>
        public static readonly DependencyProperty ChannelSizeProperty =
            DependencyProperty.Register(nameof(ChannelSize), typeof(string), typeof(CustomEnvironmentalRow), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public static readonly DependencyProperty WarningLowLimitProperty =
            DependencyProperty.Register(nameof(WarningLowLimit), typeof(double), typeof(CustomEnvironmentalRow), new FrameworkPropertyMetadata(default(double), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public static readonly DependencyProperty WarningHighLimitProperty =
            DependencyProperty.Register(nameof(WarningHighLimit), typeof(double), typeof(CustomEnvironmentalRow), new FrameworkPropertyMetadata(default(double), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public static readonly DependencyProperty AlarmLowLimitProperty =
            DependencyProperty.Register(nameof(AlarmLowLimit), typeof(double), typeof(CustomEnvironmentalRow), new FrameworkPropertyMetadata(default(double), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public static readonly DependencyProperty AlarmHighLimitProperty =
            DependencyProperty.Register(nameof(AlarmHighLimit), typeof(double), typeof(CustomEnvironmentalRow), new FrameworkPropertyMetadata(default(double), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public static readonly DependencyProperty AlertUnitsProperty =
            DependencyProperty.Register(nameof(AlertUnits), typeof(string), typeof(CustomEnvironmentalRow), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>
        /// Only this property has a change callback, so a new unit list refreshes the combo box
        /// even when the DataContext stays the same.
        /// </summary>
        public static readonly DependencyProperty AvailableAlertUnitsProperty =
            DependencyProperty.Register(nameof(AvailableAlertUnits), typeof(string), typeof(CustomEnvironmentalRow), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnAvailableAlertUnitsChanged));

        public static readonly DependencyProperty SampleTimeProperty =
            DependencyProperty.Register(nameof(SampleTime), typeof(int), typeof(CustomEnvironmentalRow), new FrameworkPropertyMetadata(default(int), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public static readonly DependencyProperty CalibrationProperty =
            DependencyProperty.Register(nameof(Calibration), typeof(Calibration), typeof(CustomEnvironmentalRow), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public static readonly DependencyProperty WarningLowLimitEnabledProperty =
            DependencyProperty.Register(nameof(WarningLowLimitEnabled), typeof(bool), typeof(CustomEnvironmentalRow), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public static readonly DependencyProperty WarningHighLimitEnabledProperty =
            DependencyProperty.Register(nameof(WarningHighLimitEnabled), typeof(bool), typeof(CustomEnvironmentalRow), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public static readonly DependencyProperty AlarmLowLimitEnabledProperty =
            DependencyProperty.Register(nameof(AlarmLowLimitEnabled), typeof(bool), typeof(CustomEnvironmentalRow), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public static readonly DependencyProperty AlarmHighLimitEnabledProperty =
            DependencyProperty.Register(nameof(AlarmHighLimitEnabled), typeof(bool), typeof(CustomEnvironmentalRow), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public CustomEnvironmentalRow()
        {
            // Must run before either refresh handler, because both use ComboBoxAlertUnits, which
            // this creates.
            InitializeComponent();

            DataContextChanged += CustomEnvironmentalRow_DataContextChanged;
        }

        /// <summary>
        /// Refreshes the unit list for the new data and raises the flag that stops the selection
        /// handler from converting limits.
        /// </summary>
        private void CustomEnvironmentalRow_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // A null list gives null items; "°C,°F" gives two items. Items are not trimmed, so
            // "°C, °F" yields " °F", which the conversion branches do not match.
            string[] alertUnits = AvailableAlertUnits?.Split(','); 
            ComboBoxAlertUnits.ItemsSource = alertUnits;
            // Selection is enabled only when there is a real choice: null, "" (one blank item) and
            // a single unit all leave the box disabled.
            ComboBoxAlertUnits.IsEnabled = alertUnits == null ? false : alertUnits.Length > 1;
            // The flag is raised after ItemsSource has already been replaced. It stays true until
            // ComboBoxAlertUnits_DataContextChanged clears it.
            IsDataContextChanging = true;
        }

        private static void OnAvailableAlertUnitsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The cast holds because the callback is registered for this type, and d is the row
            // whose property changed.
            var row = (CustomEnvironmentalRow)d;
            // Same split-and-enable logic as the DataContext handler, reading the value just
            // stored on this row.
            string[] alertUnits = row.AvailableAlertUnits?.Split(',');
            row.ComboBoxAlertUnits.ItemsSource = alertUnits;
            row.ComboBoxAlertUnits.IsEnabled = alertUnits == null ? false : alertUnits.Length > 1;
        }

        private void ComboBoxAlertUnits_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Clears the flag, so later selection changes are treated as user edits that convert
            // the limits.
            IsDataContextChanging = false;
        }

        /// <summary>
        /// Converts the four limits when the selected unit moves between °C and °F. Any other pair
        /// of units leaves the numbers as they are.
        /// </summary>
        private void ComboBoxAlertUnits_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Needs exactly one removed and one added string. An initial selection has nothing
            // removed, so it never triggers a conversion.
            if (!IsDataContextChanging && e.AddedItems.Count == 1 && e.AddedItems[0] is string newAlertUnits &&
                e.RemovedItems.Count == 1 && e.RemovedItems[0] is string oldAlertUnits)
            {
                // The digit count depends on the new unit. Math.Round throws if the count is below
                // 0 or above 15.
                var roundingDecimals = AlertUnitToDecimalDigitsConverter.GetDecimalDigits(newAlertUnits);

                // Example: an alarm high of 25 °C becomes 25 × 9 / 5 + 32 = 77 °F. Each assignment
                // goes through its setter, so each changed limit raises its own notification.
                if (oldAlertUnits == "°C" && newAlertUnits == "°F")
                {
                    // Rounding happens after every switch, so repeated toggling can drift. With 1
                    // digit, 20.35 °C → 68.63 → 68.6 °F → 20.33 → 20.3 °C.
                    AlarmHighLimit = Math.Round(ConvertCelsiusToFahrenheit(AlarmHighLimit), roundingDecimals);
                    AlarmLowLimit = Math.Round(ConvertCelsiusToFahrenheit(AlarmLowLimit), roundingDecimals);
                    WarningHighLimit = Math.Round(ConvertCelsiusToFahrenheit(WarningHighLimit), roundingDecimals);
                    WarningLowLimit = Math.Round(ConvertCelsiusToFahrenheit(WarningLowLimit), roundingDecimals);
                }

                else if (oldAlertUnits == "°F" && newAlertUnits == "°C")
                {
                    // Inverse path: 77 °F gives (77 − 32) × 5 / 9 = 25 °C. At −40 both scales give
                    // the same value.
                    AlarmHighLimit = Math.Round(ConvertFahrenheitToCelsius(AlarmHighLimit), roundingDecimals);
                    AlarmLowLimit = Math.Round(ConvertFahrenheitToCelsius(AlarmLowLimit), roundingDecimals);
                    WarningHighLimit = Math.Round(ConvertFahrenheitToCelsius(WarningHighLimit), roundingDecimals);
                    WarningLowLimit = Math.Round(ConvertFahrenheitToCelsius(WarningLowLimit), roundingDecimals);
                }
            }
        }

        private static double ConvertCelsiusToFahrenheit(double celsiusValue)
        {
            // Linear map with no clamping. Any finite double converts, and −40 maps to itself.
            return celsiusValue * 9.0 / 5.0 + 32.0;
        }

        private static double ConvertFahrenheitToCelsius(double fahrenheitValue)
        {
            // Exact inverse of ConvertCelsiusToFahrenheit, apart from floating-point error.
            return (fahrenheitValue - 32.0) * 5.0 / 9.0;
        }


        /// <summary>
        /// Every property below follows one pattern: skip the write if the value is unchanged,
        /// write the dependency property, read it back, then report old and new values.
        /// </summary>
        public string ChannelSize
        {
            get => (string)GetValue(ChannelSizeProperty);
            set
            {
                // Ordinal comparison, so two nulls count as equal and a change in case counts as a
                // change.
                if (string.Equals(ChannelSize, value, StringComparison.Ordinal))
                {
                    return;
                }

                var before = ChannelSize;
                SetValue(ChannelSizeProperty, value);
                // Reads back the stored value instead of reusing value, so the report shows what
                // the property system actually holds.
                var after = ChannelSize;

                OnPropertyChanged(nameof(ChannelSize), before, after);
            }
        }

        public double WarningLowLimit
        {
            get => (double)GetValue(WarningLowLimitProperty);
            set
            {
                // Exact double comparison. NaN never equals itself, so assigning NaN always writes
                // and notifies.
                if (WarningLowLimit == value)
                {
                    return;
                }

                var before = WarningLowLimit;
                SetValue(WarningLowLimitProperty, value);
                var after = WarningLowLimit;

                OnPropertyChanged(nameof(WarningLowLimit), before, after);
            }
        }

        public double WarningHighLimit
        {
            get => (double)GetValue(WarningHighLimitProperty);
            set
            {
                if (WarningHighLimit == value)
                {
                    return;
                }

                var before = WarningHighLimit;
                SetValue(WarningHighLimitProperty, value);
                var after = WarningHighLimit;

                OnPropertyChanged(nameof(WarningHighLimit), before, after);
            }
        }

        public double AlarmLowLimit
        {
            get => (double)GetValue(AlarmLowLimitProperty);
            set
            {
                if (AlarmLowLimit == value)
                {
                    return;
                }

                var before = AlarmLowLimit;
                SetValue(AlarmLowLimitProperty, value);
                var after = AlarmLowLimit;

                OnPropertyChanged(nameof(AlarmLowLimit), before, after);
            }
        }

        public double AlarmHighLimit
        {
            get => (double)GetValue(AlarmHighLimitProperty);
            set
            {
                if (AlarmHighLimit == value)
                {
                    return;
                }

                var before = AlarmHighLimit;
                SetValue(AlarmHighLimitProperty, value);
                var after = AlarmHighLimit;

                OnPropertyChanged(nameof(AlarmHighLimit), before, after);
            }
        }

        public string AlertUnits
        {
            get => (string)GetValue(AlertUnitsProperty);
            set
            {
                if (string.Equals(AlertUnits, value, StringComparison.Ordinal))
                {
                    return;
                }

                var before = AlertUnits;
                SetValue(AlertUnitsProperty, value);
                var after = AlertUnits;

                OnPropertyChanged(nameof(AlertUnits), before, after);
            }
        }

        public string AvailableAlertUnits
        {
            get => (string)GetValue(AvailableAlertUnitsProperty);
            set
            {
                if (string.Equals(AvailableAlertUnits, value, StringComparison.Ordinal))
                {
                    return;
                }

                var before = AvailableAlertUnits;
                SetValue(AvailableAlertUnitsProperty, value);
                var after = AvailableAlertUnits;

                OnPropertyChanged(nameof(AvailableAlertUnits), before, after);
            }
        }

        public int SampleTime
        {
            get => (int)GetValue(SampleTimeProperty);
            set
            {
                if (SampleTime == value)
                {
                    return;
                }

                var before = SampleTime;
                SetValue(SampleTimeProperty, value);
                var after = SampleTime;

                OnPropertyChanged(nameof(SampleTime), before, after);
            }
        }

        /// <summary>
        /// Equality uses static object.Equals: two nulls or the same reference match, otherwise the
        /// type's own Equals decides.
        /// </summary>
        public Calibration Calibration
        {
            get => (Calibration)GetValue(CalibrationProperty);
            set
            {
                if (Equals(Calibration, value))
                {
                    return;
                }

                var before = Calibration;
                SetValue(CalibrationProperty, value);
                var after = Calibration;

                OnPropertyChanged(nameof(Calibration), before, after);
            }
        }

        public bool WarningLowLimitEnabled
        {
            get => (bool)GetValue(WarningLowLimitEnabledProperty);
            set
            {
                if (WarningLowLimitEnabled == value)
                {
                    return;
                }

                var before = WarningLowLimitEnabled;
                SetValue(WarningLowLimitEnabledProperty, value);
                var after = WarningLowLimitEnabled;

                OnPropertyChanged(nameof(WarningLowLimitEnabled), before, after);
            }
        }

        public bool WarningHighLimitEnabled
        {
            get => (bool)GetValue(WarningHighLimitEnabledProperty);
            set
            {
                if (WarningHighLimitEnabled == value)
                {
                    return;
                }

                var before = WarningHighLimitEnabled;
                SetValue(WarningHighLimitEnabledProperty, value);
                var after = WarningHighLimitEnabled;

                OnPropertyChanged(nameof(WarningHighLimitEnabled), before, after);
            }
        }

        public bool AlarmLowLimitEnabled
        {
            get => (bool)GetValue(AlarmLowLimitEnabledProperty);
            set
            {
                if (AlarmLowLimitEnabled == value)
                {
                    return;
                }

                var before = AlarmLowLimitEnabled;
                SetValue(AlarmLowLimitEnabledProperty, value);
                var after = AlarmLowLimitEnabled;

                OnPropertyChanged(nameof(AlarmLowLimitEnabled), before, after);
            }
        }

        public bool AlarmHighLimitEnabled
        {
            get => (bool)GetValue(AlarmHighLimitEnabledProperty);
            set
            {
                if (AlarmHighLimitEnabled == value)
                {
                    return;
                }

                var before = AlarmHighLimitEnabled;
                SetValue(AlarmHighLimitEnabledProperty, value);
                var after = AlarmHighLimitEnabled;

                OnPropertyChanged(nameof(AlarmHighLimitEnabled), before, after);
            }
        }

        /// <summary>
        /// When the numeric control is cleared to null, the limit is reset to 0.
        /// </summary>
        private void WarningLowLimit_OnValueChanged(object sender, Telerik.Windows.Controls.RadRangeBaseValueChangedEventArgs e)
        {
            if (e.NewValue == null)
            {
                // Writing −1 first makes the second write differ from the stored value. Without
                // it, the equality guard would skip the 0 when the limit already holds 0, and
                // nothing would be written or notified.
                WarningLowLimit = -1.0;
                WarningLowLimit = 0.0;
            }
        }

        /// <summary>
        /// Same null-to-zero reset as WarningLowLimit_OnValueChanged.
        /// </summary>
        private void WarningHighLimit_OnValueChanged(object sender, Telerik.Windows.Controls.RadRangeBaseValueChangedEventArgs e)
        {
            if (e.NewValue == null)
            {
                WarningHighLimit = -1.0;
                WarningHighLimit = 0.0;
            }
        }

        /// <summary>
        /// Same null-to-zero reset, applied to the low alarm limit.
        /// </summary>
        private void AlarmLowLimit_OnValueChanged(object sender, Telerik.Windows.Controls.RadRangeBaseValueChangedEventArgs e)
        {
            if (e.NewValue == null)
            {
                AlarmLowLimit = -1.0;
                AlarmLowLimit = 0.0;
            }
        }

        /// <summary>
        /// Same null-to-zero reset, applied to the high alarm limit.
        /// </summary>
        private void AlarmHighLimit_OnValueChanged(object sender, Telerik.Windows.Controls.RadRangeBaseValueChangedEventArgs e)
        {
            if (e.NewValue == null)
            {
                AlarmHighLimit = -1.0;
                AlarmHighLimit = 0.0;
            }
        }

        /// <summary>
        /// Raised only through OnPropertyChanged(string), never directly by the setters.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Backing store for the flag that suppresses unit conversion. It starts false, so
        /// conversion is active until a DataContext change sets it.
        /// </summary>
        private bool _isDataContextChanging;

        /// <summary>
        /// Private, yet it still reports its changes through the interceptor like the public
        /// properties.
        /// </summary>
        private bool IsDataContextChanging
        {
            get => _isDataContextChanging;
            set
            {
                if (_isDataContextChanging == value)
                {
                    return;
                }

                var before = IsDataContextChanging;
                _isDataContextChanging = value;
                var after = IsDataContextChanging;

                OnPropertyChanged(nameof(IsDataContextChanging), before, after);
            }
        }

        /// <summary>
        /// Raises PropertyChanged directly with no old/new values. The interceptor uses it as its
        /// callback.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void OnPropertyChanged(string propertyName, object before, object after)
        {
            // The raise is wrapped in a delegate, so whether and when PropertyChanged fires is
            // decided inside Intercept, which also receives the property name and the before/after
            // values.
            PropertyChangedNotificationInterceptor.Intercept(this, () => OnPropertyChanged(propertyName), propertyName, before, after);
        }
    }
}
