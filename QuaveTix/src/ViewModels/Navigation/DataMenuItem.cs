/*
 * Menu entry whose ContentType, a DataMenuType, is a registered WPF dependency property stored
 * through GetValue and SetValue so XAML can set or bind it.
 */
using System.Windows;

namespace QuaveTix.ViewModels.Navigation
{
    public class DataMenuItem : NavigationMenuItemViewModel
    {
        public static readonly DependencyProperty ContentTypeProperty =
            DependencyProperty.Register("ContentType", typeof(DataMenuType), typeof(DataMenuItem), new PropertyMetadata());

        public DataMenuType ContentType
        {
            get => (DataMenuType) GetValue(ContentTypeProperty);
            set => SetValue(ContentTypeProperty, value);
        }
    }
}
