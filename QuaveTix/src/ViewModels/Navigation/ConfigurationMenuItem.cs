/*
 * Menu entry exposing ContentType, a ConfigurationMenuType, as a WPF dependency property kept in
 * the base class's property store via GetValue and SetValue, so XAML can bind it.
 */
using System.Windows;

namespace QuaveTix.ViewModels.Navigation
{
    public class ConfigurationMenuItem : NavigationMenuItemViewModel
    {
        public static readonly DependencyProperty ContentTypeProperty =
            DependencyProperty.Register("ContentType", typeof(ConfigurationMenuType), typeof(ConfigurationMenuItem), new PropertyMetadata());

        public ConfigurationMenuType ContentType
        {
            get => (ConfigurationMenuType) GetValue(ContentTypeProperty);
            set => SetValue(ContentTypeProperty, value);
        }
    }
}
