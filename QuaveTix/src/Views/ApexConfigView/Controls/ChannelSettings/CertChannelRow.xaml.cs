/*
 * Backs one certification channel row with five dependency properties that bind two-way by
 * default: the alarm-limit-editable flag, the channel-enabled flag, the channel size and threshold
 * limit as strings, and the toggle-enabled flag. Each CLR setter returns early on an equal value
 * and reads the property before and after SetValue. It then passes the name and both values to
 * PropertyChangedNotificationInterceptor.Intercept, together with a callback that raises
 * PropertyChanged. When the row loads, it refreshes the ChannelIsToggleEnabled binding from its
 * source. A threshold value change asks a CertificationViewModel DataContext to update its custom
 * alarm limits.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using QuaveTix.ViewModels;
using Telerik.Windows.Controls;

namespace QuaveTix.Views.ApexConfigView.Controls.ChannelSettings
{
    public partial class CertChannelRow : INotifyPropertyChanged
    {
        /// <summary>
        /// Defaults to false. A binding that names no Mode becomes two-way, so edits made in the
        /// row flow back to the source.
        /// </summary>
        public static readonly DependencyProperty CertChannelAlarmLimitIsEditableProperty =
            DependencyProperty.Register(
                "CertChannelAlarmLimitIsEditable",
                typeof(bool),
                typeof(CertChannelRow),
                new FrameworkPropertyMetadata(
                    false,
                    FrameworkPropertyMetadataOptions.
                        BindsTwoWayByDefault
                )
            );

        /// <summary>
        /// The WPF binding engine calls SetValue directly, so only code that assigns through this
        /// wrapper reaches the change notification below.
        /// </summary>
        public bool CertChannelAlarmLimitIsEditable
        {
            get => (bool) GetValue(CertChannelAlarmLimitIsEditableProperty);
            set
            {
                // Assigning the current value raises nothing, so repeated assignments of the same
                // value stay silent.
                if (CertChannelAlarmLimitIsEditable == value)
                {
                    return;
                }

                var before = CertChannelAlarmLimitIsEditable;
                SetValue(CertChannelAlarmLimitIsEditableProperty, value);
                // This is read back through GetValue rather than taken from value, so it is
                // whatever the property holds once SetValue returns.
                var after = CertChannelAlarmLimitIsEditable;

                OnPropertyChanged(nameof(CertChannelAlarmLimitIsEditable), before, after);
            }
        }

        /// <summary>
        /// Same registration as the editable flag: default false, and two-way unless a binding says
        /// otherwise.
        /// </summary>
        public static readonly DependencyProperty CertChannelEnabledProperty =
            DependencyProperty.Register(
                "CertChannelEnabled",
                typeof(bool),
                typeof(CertChannelRow),
                new FrameworkPropertyMetadata(
                    false,
                    FrameworkPropertyMetadataOptions.
                        BindsTwoWayByDefault
                )
            );

        public bool CertChannelEnabled
        {
            get => (bool) GetValue(CertChannelEnabledProperty);
            set
            {
                if (CertChannelEnabled == value)
                {
                    return;
                }

                var before = CertChannelEnabled;
                SetValue(CertChannelEnabledProperty, value);
                var after = CertChannelEnabled;

                OnPropertyChanged(nameof(CertChannelEnabled), before, after);
            }
        }

        /// <summary>
        /// Default null. The channel size is held as a string, not as a number.
        /// </summary>
        public static readonly DependencyProperty CertChannelSizeProperty =
            DependencyProperty.Register(
                "CertChannelSize",
                typeof(string),
                typeof(
                    CertChannelRow
                ),
                new FrameworkPropertyMetadata(
                    null,
                    FrameworkPropertyMetadataOptions.
                        BindsTwoWayByDefault
                )
            );

        public string CertChannelSize
        {
            get => (string) GetValue(CertChannelSizeProperty);
            set
            {
                // The comparison is ordinal. Null equals null and is skipped, but null and an
                // empty string differ, so changing one into the other notifies.
                if (string.Equals(CertChannelSize, value, StringComparison.Ordinal))
                {
                    return;
                }

                var before = CertChannelSize;
                SetValue(CertChannelSizeProperty, value);
                var after = CertChannelSize;

                OnPropertyChanged(nameof(CertChannelSize), before, after);
            }
        }



        /// <summary>
        /// Default null. Like the size, the threshold limit is held as a string.
        /// </summary>
        public static readonly DependencyProperty CertThresholdLimitProperty =
            DependencyProperty.Register(
                "CertThresholdLimit",
                typeof(string),
                typeof(
                    CertChannelRow
                ),
                new FrameworkPropertyMetadata(
                    null,
                    FrameworkPropertyMetadataOptions.
                        BindsTwoWayByDefault
                )
            );

        public string CertThresholdLimit
        {
            get => (string) GetValue(CertThresholdLimitProperty);
            set
            {
                if (string.Equals(CertThresholdLimit, value, StringComparison.Ordinal))
                {
                    return;
                }

                var before = CertThresholdLimit;
                SetValue(CertThresholdLimitProperty, value);
                var after = CertThresholdLimit;

                OnPropertyChanged(nameof(CertThresholdLimit), before, after);
            }
        }

        /// <summary>
        /// Default false. It is refreshed from its binding source each time the row loads.
        /// </summary>
        public static readonly DependencyProperty ChannelIsToggleEnabledProperty =
            DependencyProperty.Register(
                "ChannelIsToggleEnabled",
                typeof(bool),
                typeof(CertChannelRow),
                new FrameworkPropertyMetadata(
                    false,
                    FrameworkPropertyMetadataOptions.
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
        /// Loaded can fire more than once in WPF, for example when the row is re-added to a tree,
        /// and each firing refreshes the toggle binding.
        /// </summary>
        public CertChannelRow()
        {
            InitializeComponent();
            Loaded += OnLoaded;
        }

        private void OnLoaded
        (
            object sender,
            RoutedEventArgs e
        )
        {
            // This is null when ChannelIsToggleEnabled has no binding, and the null-conditional
            // call then does nothing. Otherwise UpdateTarget pulls the current source value into
            // the property.
            var binding =
                BindingOperations.GetBindingExpression
                (
                    this,
                    ChannelIsToggleEnabledProperty
                );

            binding?.UpdateTarget();
        }

        /// <summary>
        /// The new value carried in e is not used; the handler only reacts to the change. Without a
        /// CertificationViewModel as DataContext it returns and nothing is updated.
        /// </summary>
        private void CertThresholdLimit_OnValueChanged(object sender, RadRangeBaseValueChangedEventArgs e)
        {
            if (!(DataContext is CertificationViewModel vm))
                return;

            vm.UpdateCustomAlarmLimits(false);
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises the event with no equality check. The property setters reach it only through the
        /// interceptor overload below.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Hands the raise to PropertyChangedNotificationInterceptor.Intercept as a callback, with
        /// the name and the old and new values. Whether PropertyChanged fires depends on Intercept
        /// invoking that callback.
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
