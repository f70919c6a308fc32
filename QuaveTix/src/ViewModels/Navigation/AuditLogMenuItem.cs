/*
 * Menu entry carrying a ContentType of type AuditLogMenuType as a WPF dependency property, stored
 * through the base class's GetValue and SetValue so XAML can set or bind it.
 */
using System.Windows;

namespace QuaveTix.ViewModels.Navigation
{
    public class AuditLogMenuItem : NavigationMenuItemViewModel
    {
        public static readonly DependencyProperty ContentTypeProperty =
            DependencyProperty.Register("ContentType", typeof(AuditLogMenuType), typeof(AuditLogMenuItem), new PropertyMetadata());

        public AuditLogMenuType ContentType
        {
            get => (AuditLogMenuType) GetValue(ContentTypeProperty);
            set => SetValue(ContentTypeProperty, value);
        }
    }
}
