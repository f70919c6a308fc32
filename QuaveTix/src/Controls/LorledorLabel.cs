using System.Windows;
using System.Windows.Controls;

namespace QuaveTix.Controls
{
    /// <summary>
    /// A field label: Heading, and after it SubHeading (e.g. an allowed range) when one is set.
    /// Setting either replaces the label's Content; a label given only Content shows that.
    /// </summary>
    public class LorledorLabel : Label
    {
        public static readonly DependencyProperty HeadingProperty = DependencyProperty.Register("Heading", typeof(string), typeof(LorledorLabel), new PropertyMetadata(null, OnHeadingChanged));
        public static readonly DependencyProperty SubHeadingProperty = DependencyProperty.Register("SubHeading", typeof(string), typeof(LorledorLabel), new PropertyMetadata(null, OnHeadingChanged));

        public string Heading
        {
            get { return (string)GetValue(HeadingProperty); }
            set { SetValue(HeadingProperty, value); }
        }

        public string SubHeading
        {
            get { return (string)GetValue(SubHeadingProperty); }
            set { SetValue(SubHeadingProperty, value); }
        }

        private static void OnHeadingChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var label = (LorledorLabel)d;
            label.Content = string.IsNullOrEmpty(label.SubHeading) ? label.Heading : $"{label.Heading} {label.SubHeading}";
        }
    }
}
