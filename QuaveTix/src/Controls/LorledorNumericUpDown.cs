using System.Windows;
using Telerik.Windows.Controls;

namespace QuaveTix.Controls
{
    /// <summary>
    /// The numeric input of the settings screens: a RadNumericUpDown whose Value (double?) is kept
    /// within Minimum and Maximum and rounded to NumberDecimalDigits. An empty box leaves Value null;
    /// NullValue is the text the screens put back then (see their LostFocus handlers).
    /// </summary>
    public class LorledorNumericUpDown : RadNumericUpDown
    {
        public static readonly DependencyProperty MinimumProperty = DependencyProperty.Register("Minimum", typeof(double), typeof(LorledorNumericUpDown), new PropertyMetadata(double.MinValue, OnLimitChanged));
        public static readonly DependencyProperty MaximumProperty = DependencyProperty.Register("Maximum", typeof(double), typeof(LorledorNumericUpDown), new PropertyMetadata(double.MaxValue, OnLimitChanged));
        public static readonly DependencyProperty NumberDecimalDigitsProperty = DependencyProperty.Register("NumberDecimalDigits", typeof(int), typeof(LorledorNumericUpDown), new PropertyMetadata(-1, OnLimitChanged));
        public static readonly DependencyProperty NullValueProperty = DependencyProperty.Register("NullValue", typeof(string), typeof(LorledorNumericUpDown), new PropertyMetadata(null));

        static LorledorNumericUpDown()
        {
            ValueProperty.OverrideMetadata(typeof(LorledorNumericUpDown), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, null, CoerceValue));
        }

        public double Minimum
        {
            get { return (double)GetValue(MinimumProperty); }
            set { SetValue(MinimumProperty, value); }
        }

        public double Maximum
        {
            get { return (double)GetValue(MaximumProperty); }
            set { SetValue(MaximumProperty, value); }
        }

        /// <summary>
        /// Digits kept after the decimal mark; negative keeps all.
        /// </summary>
        public int NumberDecimalDigits
        {
            get { return (int)GetValue(NumberDecimalDigitsProperty); }
            set { SetValue(NumberDecimalDigitsProperty, value); }
        }

        public string NullValue
        {
            get { return (string)GetValue(NullValueProperty); }
            set { SetValue(NullValueProperty, value); }
        }

        private static void OnLimitChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            d.CoerceValue(ValueProperty);
        }

        private static object CoerceValue(DependencyObject d, object baseValue)
        {
            var control = (LorledorNumericUpDown)d;
            var value = baseValue as double?;
            if (!value.HasValue)
                return null;

            var coerced = System.Math.Max(control.Minimum, System.Math.Min(control.Maximum, value.Value));
            if (control.NumberDecimalDigits >= 0)
                coerced = System.Math.Round(coerced, System.Math.Min(control.NumberDecimalDigits, 15));

            return coerced;
        }
    }
}
