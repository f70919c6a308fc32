using System.Windows;
using QuaveTix.Fonts;

namespace QuaveTix.ViewModels.Navigation
{
    /// <summary>
    /// Base of the navigation bars' menu entries: the label, icon and tool tip shown for an entry,
    /// and whether it is shown. Dependency properties, as the entries' ContentType, so XAML can set
    /// or bind them.
    /// </summary>
    public class NavigationMenuItemViewModel : DependencyObject
    {
        public static readonly DependencyProperty MenuLabelProperty =
            DependencyProperty.Register("MenuLabel", typeof(string), typeof(NavigationMenuItemViewModel), new PropertyMetadata());

        public static readonly DependencyProperty IconProperty =
            DependencyProperty.Register("Icon", typeof(MaterialIcon), typeof(NavigationMenuItemViewModel), new PropertyMetadata());

        public static readonly DependencyProperty ToolTipProperty =
            DependencyProperty.Register("ToolTip", typeof(object), typeof(NavigationMenuItemViewModel), new PropertyMetadata());

        public static readonly DependencyProperty VisibilityProperty =
            DependencyProperty.Register("Visibility", typeof(Visibility), typeof(NavigationMenuItemViewModel), new PropertyMetadata(Visibility.Visible));

        public string MenuLabel
        {
            get => (string) GetValue(MenuLabelProperty);
            set => SetValue(MenuLabelProperty, value);
        }

        public MaterialIcon Icon
        {
            get => (MaterialIcon) GetValue(IconProperty);
            set => SetValue(IconProperty, value);
        }

        public object ToolTip
        {
            get => GetValue(ToolTipProperty);
            set => SetValue(ToolTipProperty, value);
        }

        public Visibility Visibility
        {
            get => (Visibility) GetValue(VisibilityProperty);
            set => SetValue(VisibilityProperty, value);
        }
    }
}
