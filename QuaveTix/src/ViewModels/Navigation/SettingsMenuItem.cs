/*
 * Menu entry carrying a ContentType of type SettingsMenuType as a WPF dependency property, held
 * through the base class's GetValue and SetValue so XAML can bind it.
 */
using System.Windows;

namespace QuaveTix.ViewModels.Navigation
{
    public class SettingsMenuItem : NavigationMenuItemViewModel
    {
        public static readonly DependencyProperty ContentTypeProperty =
            DependencyProperty.Register("ContentType", typeof(SettingsMenuType), typeof(SettingsMenuItem), new PropertyMetadata());

        public SettingsMenuType ContentType
        {
            get => (SettingsMenuType) GetValue(ContentTypeProperty);
            set => SetValue(ContentTypeProperty, value);
        }
    }
}
