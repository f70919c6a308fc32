/*
 * Backs one custom channel row with dependency properties that bind two-way by default: channel
 * size and alert units as strings, warning and alarm limits as doubles, sample time as an int, and
 * a Calibration. Four flags complete the set: toggle enabled, channel enabled, warning limit
 * enabled and alarm limit enabled. Every CLR setter follows one pattern. It returns on an equal
 * value, captures the value before and after SetValue, and hands both to
 * PropertyChangedNotificationInterceptor.Intercept with a callback that raises PropertyChanged.
 * Loading the row refreshes the ChannelIsToggleEnabled binding from its source. A limit
 * value-change event with no new value resets that limit to zero.
 */
using System;
using System.ComponentModel;
using System.Windows.Data;
using BrivaTia.v200.Concretes;
using QuaveTix.ViewModels;
using Telerik.Windows.Controls;

namespace QuaveTix.Views.ApexConfigView.Controls.ChannelSettings
{
    public partial class CustomChannelRow : INotifyPropertyChanged
    {
        /// <summary>
        /// Default null, and two-way unless a binding names a Mode. The size is kept as a string.
        /// </summary>
        public static readonly System.Windows.DependencyProperty ChannelSizeProperty =
            System.Windows.DependencyProperty.Register(
                "ChannelSize",
                typeof
                    (string),
                typeof
                    (CustomChannelRow),
                new System.Windows.FrameworkPropertyMetadata(
                    null,
                    System.Windows.FrameworkPropertyMetadataOptions.
                        BindsTwoWayByDefault
                )
            );

        public string ChannelSize
        {
            get { return (string)GetValue(ChannelSizeProperty); }

            set
            {
                // This is an ordinal match. Null equals null, but null and an empty string count
                // as different and notify.
                if
                (
                    string.Equals
                    (
                        ChannelSize,
                        value,
                        StringComparison.Ordinal
                    )
                )
                {
                    return;
                }

                var before = ChannelSize;
                SetValue(ChannelSizeProperty, value);
                // Read back after SetValue, so it reports the value the property now holds rather
                // than the argument.
                var after = ChannelSize;

                OnPropertyChanged(nameof(ChannelSize), before, after);
            }
        }

        /// <summary>
        /// Default 0.0. WarningLimit_OnValueChanged resets it to 0 by way of -1 when an event
        /// arrives with no new value.
        /// </summary>
        public static readonly System.Windows.DependencyProperty WarningLimitProperty =
            System.Windows.DependencyProperty.Register(
                "WarningLimit",
                typeof(double),
                typeof(CustomChannelRow),
                new System.Windows.FrameworkPropertyMetadata(
                    0.0,
                    System.Windows.FrameworkPropertyMetadataOptions.
                        BindsTwoWayByDefault)
            );

        public double WarningLimit
        {
            get => (double) GetValue(WarningLimitProperty);
            set
            {
                // The double comparison is exact. 0.1 + 0.2 does not equal 0.3 and would notify,
                // and NaN never equals itself, so assigning NaN notifies every time.
                if (WarningLimit == value)
                {
                    return;
                }

                var before = WarningLimit;
                SetValue(WarningLimitProperty, value);
                var after = WarningLimit;

                OnPropertyChanged(nameof(WarningLimit), before, after);
            }
        }

        /// <summary>
        /// Default 0.0. It follows the same pattern as WarningLimit and is reset the same way by
        /// AlarmLimit_OnValueChanged.
        /// </summary>
        public static readonly System.Windows.DependencyProperty AlarmLimitProperty =
          System.Windows.DependencyProperty.Register(
              "AlarmLimit",
              typeof(double),
              typeof(CustomChannelRow),
              new System.Windows.FrameworkPropertyMetadata(
                  0.0,
                  System.Windows.FrameworkPropertyMetadataOptions.
                      BindsTwoWayByDefault)
          );

        public double AlarmLimit
        {
            get => (double)GetValue(AlarmLimitProperty);
            set
            {
                if (AlarmLimit == value)
                {
                    return;
                }

                var before = AlarmLimit;
                SetValue(AlarmLimitProperty, value);
                var after = AlarmLimit;

                OnPropertyChanged(nameof(AlarmLimit), before, after);
            }
        }

        /// <summary>
        /// Default null. Values are compared ordinally, so units that differ only in case, such as
        /// "a" and "A", count as a change.
        /// </summary>
        public static readonly System.Windows.DependencyProperty AlertUnitsProperty =
            System.Windows.DependencyProperty.Register(
                "AlertUnits",
                typeof
                    (string),
                typeof
                    (CustomChannelRow),
                new System.Windows.FrameworkPropertyMetadata(
                    null,
                    System.Windows.FrameworkPropertyMetadataOptions.
                        BindsTwoWayByDefault
                )
            );

        public string AlertUnits
        {
            get { return (string)GetValue(AlertUnitsProperty); }

            set
            {
                if
                (
                    string.Equals
                    (
                        AlertUnits,
                        value,
                        StringComparison.Ordinal
                    )
                )
                {
                    return;
                }

                var before = AlertUnits;
                SetValue(AlertUnitsProperty, value);
                var after = AlertUnits;

                OnPropertyChanged(nameof(AlertUnits), before, after);
            }
        }

        /// <summary>
        /// Default 0. The int comparison is exact, so any different number notifies.
        /// </summary>
        public static readonly System.Windows.DependencyProperty SampleTimeProperty =
            System.Windows.DependencyProperty.Register(
                "SampleTime",
                typeof
                    (int),
                typeof
                    (CustomChannelRow),
                new System.Windows.FrameworkPropertyMetadata(
                    0,
                    System.Windows.FrameworkPropertyMetadataOptions.
                        BindsTwoWayByDefault
                )
            );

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

        public static readonly System.Windows.DependencyProperty CalibrationProperty =
            System.Windows.DependencyProperty.Register(
                "Calibration",
                typeof
                    (Calibration),
                typeof
                    (CustomChannelRow),
                new System.Windows.FrameworkPropertyMetadata(
                    null,
                    System.Windows.FrameworkPropertyMetadataOptions.
                        BindsTwoWayByDefault
                )
            );

        public Calibration Calibration
        {
            get => (Calibration)GetValue(CalibrationProperty);
            set
            {
                // The static object.Equals treats two nulls as equal and otherwise defers to
                // Calibration's Equals. That is reference identity unless the type overrides it,
                // so a new instance with equal contents may still notify.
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

        /// <summary>
        /// Default false. Its binding is refreshed from the source each time the row loads.
        /// </summary>
        public static readonly System.Windows.DependencyProperty ChannelIsToggleEnabledProperty =
            System.Windows.DependencyProperty.Register(
                "ChannelIsToggleEnabled",
                typeof
                    (bool),
                typeof
                    (CustomChannelRow),
                new System.Windows.FrameworkPropertyMetadata(
                    false,
                    System.Windows.FrameworkPropertyMetadataOptions.
                        BindsTwoWayByDefault
                )
            );

        public bool ChannelIsToggleEnabled
        {
            get => (bool) GetValue(ChannelIsToggleEnabledProperty);
            set
            {
                if (ChannelIsToggleEnabled == value)
                {
                    return;
                }

                var before = ChannelIsToggleEnabled;
                SetValue(ChannelIsToggleEnabledProperty, value);
                var after = ChannelIsToggleEnabled;

                OnPropertyChanged(nameof(ChannelIsToggleEnabled), before, after);
            }
        }

        /// <summary>
        /// Default false, and two-way by default like the other flags.
        /// </summary>
        public static readonly System.Windows.DependencyProperty ChannelEnabledProperty =
            System.Windows.DependencyProperty.Register(
                "ChannelEnabled",
                typeof
                    (bool),
                typeof
                    (CustomChannelRow),
                new System.Windows.FrameworkPropertyMetadata(
                    false,
                    System.Windows.FrameworkPropertyMetadataOptions.
                        BindsTwoWayByDefault
                )
            );

        public bool ChannelEnabled
        {
            get => (bool) GetValue(ChannelEnabledProperty);
            set
            {
                if (ChannelEnabled == value)
                {
                    return;
                }

                var before = ChannelEnabled;
                SetValue(ChannelEnabledProperty, value);
                var after = ChannelEnabled;

                OnPropertyChanged(nameof(ChannelEnabled), before, after);
            }
        }

        /// <summary>
        /// Default false. It is a separate flag from the WarningLimit number, and nothing here
        /// changes one when the other changes.
        /// </summary>
        public static readonly System.Windows.DependencyProperty WarningLimitEnabledProperty =
            System.Windows.DependencyProperty.Register(
                "WarningLimitEnabled",
                typeof(bool),
                typeof(CustomChannelRow),
                new System.Windows.FrameworkPropertyMetadata(
                    false,
                    System.Windows.FrameworkPropertyMetadataOptions.
                        BindsTwoWayByDefault
                )
            );

        public bool WarningLimitEnabled
        {
            get => (bool) GetValue(WarningLimitEnabledProperty);
            set
            {
                if (WarningLimitEnabled == value)
                {
                    return;
                }

                var before = WarningLimitEnabled;
                SetValue(WarningLimitEnabledProperty, value);
                var after = WarningLimitEnabled;

                OnPropertyChanged(nameof(WarningLimitEnabled), before, after);
            }
        }

        /// <summary>
        /// Default false. It is paired with AlarmLimit the same way.
        /// </summary>
        public static readonly System.Windows.DependencyProperty AlarmLimitEnabledProperty =
            System.Windows.DependencyProperty.Register(
                "AlarmLimitEnabled",
                typeof(bool),
                typeof(CustomChannelRow),
                new System.Windows.FrameworkPropertyMetadata(
                    false,
                    System.Windows.FrameworkPropertyMetadataOptions.
                        BindsTwoWayByDefault
                )
            );

        public bool AlarmLimitEnabled
        {
            get => (bool)GetValue(AlarmLimitEnabledProperty);
            set
            {
                if (AlarmLimitEnabled == value)
                {
                    return;
                }

                var before = AlarmLimitEnabled;
                SetValue(AlarmLimitEnabledProperty, value);
                var after = AlarmLimitEnabled;

                OnPropertyChanged(nameof(AlarmLimitEnabled), before, after);
            }
        }

        /// <summary>
        /// Loaded can fire more than once in WPF, for example when the row is re-parented, and each
        /// firing refreshes the toggle binding.
        /// </summary>
        public CustomChannelRow()
        {
            InitializeComponent();
            Loaded += OnLoaded;
        }

        private void OnLoaded
        (
            object sender,
            System.Windows.RoutedEventArgs e
        )
        {
            // UpdateTarget copies the source value into ChannelIsToggleEnabled. The expression is
            // used without a null check, so ChannelIsToggleEnabled must be bound by the time the
            // row loads.
            var binding =
                BindingOperations.GetBindingExpression
                (
                    this,
                    ChannelIsToggleEnabledProperty
                );

            binding.UpdateTarget();
        }

        /// <summary>
        /// Acts only when the event carries no new value. Any other value leaves WarningLimit as it
        /// is here.
        /// </summary>
        private void WarningLimit_OnValueChanged(
            object sender,
            RadRangeBaseValueChangedEventArgs e)
        {
            // The two assignments are both real changes even when the limit is already 0. From 0,
            // assigning 0 alone would hit the equality return and push nothing to a two-way
            // binding, while 0 to -1 to 0 pushes two updates and settles on 0. From 5 the sequence
            // notifies 5 to -1, then -1 to 0.
            if (!e.NewValue.HasValue)
            {
                WarningLimit = -1;
                WarningLimit = 0;
            }
        }

        private void AlarmLimit_OnValueChanged(
           object sender,
           RadRangeBaseValueChangedEventArgs e)
        {
            // Same rule as for the warning limit: a missing new value sends AlarmLimit through -1,
            // so the final set to 0 is a real change even when it was already 0.
            if (!e.NewValue.HasValue)
            {
                AlarmLimit = -1;
                AlarmLimit = 0;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises the event unconditionally. The property setters reach it only through the
        /// interceptor overload below.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Passes a raise callback, the name and the old and new values to
        /// PropertyChangedNotificationInterceptor.Intercept. Whether PropertyChanged fires depends
        /// on that method invoking the callback.
        /// </summary>
        protected void OnPropertyChanged
        (
            string propertyName,
            object before,
            object after
        )
        {
            PropertyChangedNotificationInterceptor.Intercept(this, () => OnPropertyChanged(propertyName), propertyName, before, after);
        }
    }
}
