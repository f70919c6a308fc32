// Stand-in for Telerik UI for WPF: input controls (text, password, combo box, date/time and number
// pickers, progress bar, color picker/editor, label), written from QuaveTix's callers and XAML.
// Each is based on the WPF control it stands for; values set are kept and reported back.
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace Telerik.Windows.Controls
{
    public class RadWatermarkTextBox : TextBox
    {
        public static readonly DependencyProperty WatermarkContentProperty =
            DependencyProperty.Register(nameof(WatermarkContent), typeof(object), typeof(RadWatermarkTextBox));

        /// <summary>Shown while the box is empty (not drawn: there is no template).</summary>
        public object WatermarkContent
        {
            get => GetValue(WatermarkContentProperty);
            set => SetValue(WatermarkContentProperty, value);
        }

        /// <summary>The text as typed so far (the same as Text here).</summary>
        public string CurrentText => Text;
    }

    /// <summary>A password input: Password, and PasswordChanged whenever it changes.</summary>
    public class RadPasswordBox : Control
    {
        public static readonly RoutedEvent PasswordChangedEvent = EventManager.RegisterRoutedEvent(
            nameof(PasswordChanged), RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(RadPasswordBox));

        private string password = string.Empty;

        public string Password
        {
            get => password;
            set
            {
                value ??= string.Empty;
                if (password == value)
                {
                    return;
                }
                password = value;
                RaiseEvent(new RoutedEventArgs(PasswordChangedEvent, this));
            }
        }

        public event RoutedEventHandler PasswordChanged
        {
            add => AddHandler(PasswordChangedEvent, value);
            remove => RemoveHandler(PasswordChangedEvent, value);
        }
    }

    /// <summary>
    /// A combo box. With AllowMultipleSelection, SelectedItems holds every chosen item; otherwise it
    /// follows SelectedItem.
    /// </summary>
    public class RadComboBox : ComboBox
    {
        public static readonly DependencyProperty AllowMultipleSelectionProperty =
            DependencyProperty.Register(nameof(AllowMultipleSelection), typeof(bool), typeof(RadComboBox));

        public static readonly DependencyProperty ClearSelectionButtonVisibilityProperty =
            DependencyProperty.Register(nameof(ClearSelectionButtonVisibility), typeof(Visibility), typeof(RadComboBox),
                new PropertyMetadata(Visibility.Collapsed));

        public bool AllowMultipleSelection
        {
            get => (bool)GetValue(AllowMultipleSelectionProperty);
            set => SetValue(AllowMultipleSelectionProperty, value);
        }

        public Visibility ClearSelectionButtonVisibility
        {
            get => (Visibility)GetValue(ClearSelectionButtonVisibilityProperty);
            set => SetValue(ClearSelectionButtonVisibilityProperty, value);
        }

        public ObservableCollection<object> SelectedItems { get; } = new ObservableCollection<object>();

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            if (!AllowMultipleSelection)
            {
                SelectedItems.Clear();
                if (SelectedItem != null)
                {
                    SelectedItems.Add(SelectedItem);
                }
            }
            base.OnSelectionChanged(e);
        }
    }

    public class RadComboBoxItem : ComboBoxItem
    {
    }

    /// <summary>A date and time picker: SelectedValue, and SelectionChanged when it changes.</summary>
    public class RadDateTimePicker : Control
    {
        public static readonly DependencyProperty SelectedValueProperty =
            DependencyProperty.Register(nameof(SelectedValue), typeof(DateTime?), typeof(RadDateTimePicker),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnSelectedValueChanged));

        public static readonly RoutedEvent SelectionChangedEvent = EventManager.RegisterRoutedEvent(
            nameof(SelectionChanged), RoutingStrategy.Bubble, typeof(SelectionChangedEventHandler), typeof(RadDateTimePicker));

        public DateTime? SelectedValue
        {
            get => (DateTime?)GetValue(SelectedValueProperty);
            set => SetValue(SelectedValueProperty, value);
        }

        public bool IsDropDownOpen { get; set; }

        /// <summary>The culture dates are shown in.</summary>
        public CultureInfo Culture { get; set; }

        public event SelectionChangedEventHandler SelectionChanged
        {
            add => AddHandler(SelectionChangedEvent, value);
            remove => RemoveHandler(SelectionChangedEvent, value);
        }

        private static void OnSelectedValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var removed = e.OldValue == null ? new object[0] : new[] { e.OldValue };
            var added = e.NewValue == null ? new object[0] : new[] { e.NewValue };
            ((RadDateTimePicker)d).RaiseEvent(new SelectionChangedEventArgs(SelectionChangedEvent, removed, added));
        }
    }

    /// <summary>A time span picker: Value, and ValueChanged when it changes.</summary>
    public class RadTimeSpanPicker : Control
    {
        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register(nameof(Value), typeof(TimeSpan?), typeof(RadTimeSpanPicker),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnValueChanged));

        public TimeSpan? Value
        {
            get => (TimeSpan?)GetValue(ValueProperty);
            set => SetValue(ValueProperty, value);
        }

        public event EventHandler<TimeSpanPicker.ValueChangedEventArgs> ValueChanged;

        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var picker = (RadTimeSpanPicker)d;
            picker.ValueChanged?.Invoke(picker, new TimeSpanPicker.ValueChangedEventArgs((TimeSpan?)e.NewValue));
        }
    }

    /// <summary>The old and new value of a RadRangeBase-style control.</summary>
    public class RadRangeBaseValueChangedEventArgs : RoutedEventArgs
    {
        public RadRangeBaseValueChangedEventArgs(RoutedEvent routedEvent, double? oldValue, double? newValue)
            : base(routedEvent)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }

        public double? OldValue { get; }

        public double? NewValue { get; }
    }

    public delegate void RadRangeBaseValueChangedEventHandler(object sender, RadRangeBaseValueChangedEventArgs e);

    /// <summary>A number input: Value, and ValueChanged when it changes.</summary>
    public class RadNumericUpDown : Control
    {
        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register(nameof(Value), typeof(double?), typeof(RadNumericUpDown),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnValueChanged));

        public static readonly RoutedEvent ValueChangedEvent = EventManager.RegisterRoutedEvent(
            nameof(ValueChanged), RoutingStrategy.Bubble, typeof(RadRangeBaseValueChangedEventHandler), typeof(RadNumericUpDown));

        public double? Value
        {
            get => (double?)GetValue(ValueProperty);
            set => SetValue(ValueProperty, value);
        }

        public event RadRangeBaseValueChangedEventHandler ValueChanged
        {
            add => AddHandler(ValueChangedEvent, value);
            remove => RemoveHandler(ValueChangedEvent, value);
        }

        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((RadNumericUpDown)d).RaiseEvent(new RadRangeBaseValueChangedEventArgs(ValueChangedEvent, (double?)e.OldValue, (double?)e.NewValue));
        }
    }

    public class RadProgressBar : RangeBase
    {
        public static readonly DependencyProperty IsIndeterminateProperty =
            DependencyProperty.Register(nameof(IsIndeterminate), typeof(bool), typeof(RadProgressBar));

        public bool IsIndeterminate
        {
            get => (bool)GetValue(IsIndeterminateProperty);
            set => SetValue(IsIndeterminateProperty, value);
        }
    }

    /// <summary>A color choice with extra content in its drop-down.</summary>
    public class RadColorPicker : Control
    {
        public static readonly DependencyProperty SelectedColorProperty =
            DependencyProperty.Register(nameof(SelectedColor), typeof(Color), typeof(RadColorPicker),
                new FrameworkPropertyMetadata(default(Color), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public static readonly DependencyProperty AdditionalContentProperty =
            DependencyProperty.Register(nameof(AdditionalContent), typeof(object), typeof(RadColorPicker));

        public Color SelectedColor
        {
            get => (Color)GetValue(SelectedColorProperty);
            set => SetValue(SelectedColorProperty, value);
        }

        public object AdditionalContent
        {
            get => GetValue(AdditionalContentProperty);
            set => SetValue(AdditionalContentProperty, value);
        }

        public bool IsDropDownOpen { get; set; }
    }

    /// <summary>A color editor: starts from InitialColor, SelectedColor is the edited color.</summary>
    public class RadColorEditor : Control
    {
        private Color initialColor;

        public Color InitialColor
        {
            get => initialColor;
            set
            {
                initialColor = value;
                SelectedColor = value;
            }
        }

        public Color SelectedColor { get; set; }
    }

    public class Label : System.Windows.Controls.Label
    {
    }
}

namespace Telerik.Windows.Controls.TimeSpanPicker
{
    /// <summary>The new value of a RadTimeSpanPicker.</summary>
    public class ValueChangedEventArgs : EventArgs
    {
        public ValueChangedEventArgs(TimeSpan? newValue)
        {
            NewValue = newValue;
        }

        public TimeSpan? NewValue { get; }
    }
}
