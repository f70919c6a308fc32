/*
 * Menu entry whose ContentType, a ConfigurationManagerMenuType, is a registered WPF dependency
 * property read and written through the base class's GetValue and SetValue, making it settable and
 * bindable from XAML.
 */
using System.Windows;

namespace QuaveTix.ViewModels.Navigation
{
    public class ConfigurationManagerMenuItem : NavigationMenuItemViewModel
    {
        public static readonly DependencyProperty ContentTypeProperty =
            DependencyProperty.Register("ContentType", typeof(ConfigurationManagerMenuType), typeof(ConfigurationManagerMenuItem), new PropertyMetadata());

        public ConfigurationManagerMenuType ContentType
        {
            get => (ConfigurationManagerMenuType) GetValue(ContentTypeProperty);
            set => SetValue(ContentTypeProperty, value);
        }
    }
}
