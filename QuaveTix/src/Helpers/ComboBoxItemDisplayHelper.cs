/*
 * Pairs a display string with a value of any type, both held as WPF dependency properties so they
 * can be set or bound from XAML; each defaults to null.
 */
using System.Windows;

namespace QuaveTix.Helpers
{
    public class ComboBoxItemDisplayHelper : DependencyObject
    {
        public static readonly DependencyProperty DisplayProperty =
           DependencyProperty.Register("Display", typeof(string), typeof(ComboBoxItemDisplayHelper),
               new PropertyMetadata(null));

        public string Display
        {
            get { return (string)GetValue(DisplayProperty); }
            set { SetValue(DisplayProperty, value); }
        }

        /// <summary>
        /// Typed as object, so any value fits; callers must cast it when reading.
        /// </summary>
        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register("Value", typeof(object), typeof(ComboBoxItemDisplayHelper),
                new PropertyMetadata(null));

        public object Value
        {
            get { return GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }
    }
}
