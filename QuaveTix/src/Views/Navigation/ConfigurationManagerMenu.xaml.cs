/*
 * A WPF user control that builds a menu of configuration entries and, when the navigation view's
 * selection changes, shows or hides a tab control and selects the tab matching the chosen entry.
 * The Items and ActivePanel setters ignore equal values, then pass the property name, old and new
 * values, and a delegate that raises PropertyChanged to
 * PropertyChangedNotificationInterceptor.Intercept. The constructor fills Items before
 * InitializeComponent and subscribes to SelectionChanged after it, since the named NavigationView
 * element is assigned only by InitializeComponent.
 */
using QuaveTix.Controls.MainPanel;
using QuaveTix.ViewModels;
using QuaveTix.ViewModels.Navigation;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace QuaveTix.Views.Navigation
{
    public partial class ConfigurationManagerMenu : UserControl, INotifyPropertyChanged
    {
        private ObservableCollection<ConfigurationManagerMenuItem> items;

        public event PropertyChangedEventHandler PropertyChanged;

        public IGalriNorViewModel ViewModel => this.DataContext as IGalriNorViewModel;

        public ObservableCollection<ConfigurationManagerMenuItem> Items
        {
            get => this.items;
            set
            {
                // Assigning the same collection, or null when the field is already null, returns
                // without any notification.
                if (Equals(this.items, value))
                {
                    return;
                }

                var before = this.Items;
                this.items = value;
                var after = this.Items;
                this.OnPropertyChanged(nameof(Items), before, after);
            }
        }

        /// <summary>
        /// Defaults to ConfigSelection until set.
        /// </summary>
        public static readonly DependencyProperty ActivePanelProperty = DependencyProperty.Register(nameof(ActivePanel),
                                                                                                    typeof(MainPanelType),
                                                                                                    typeof(ConfigurationManagerMenu),
                                                                                                    new PropertyMetadata(MainPanelType.ConfigSelection));

        public MainPanelType ActivePanel
        {
            get => (MainPanelType)GetValue(ActivePanelProperty);
            set
            {
                // A binding or style sets the value through SetValue directly and skips this
                // setter, so only code that calls the setter reaches the interceptor.
                if (ActivePanel == value)
                {
                    return;
                }

                var before = ActivePanel;
                SetValue(ActivePanelProperty, value);
                var after = ActivePanel;
                this.OnPropertyChanged(nameof(ActivePanel), before, after);
            }
        }

        public ConfigurationManagerMenu()
        {
            this.Items = new ObservableCollection<ConfigurationManagerMenuItem>();
            // Only the GalriNor configuration list has a screen; its item shows that list.
            this.Items.Add(new ConfigurationManagerMenuItem
            {
                MenuLabel = (string)this.TryFindResource("Tab_Configuration"),
                Icon = Fonts.MaterialIcon.cog,
                ContentType = ConfigurationManagerMenuType.GalriNor
            });
            this.InitializeComponent();

            this.NavigationView.SelectionChanged += this.NavigationViewSelectionChanged;
        }

        private void NavigationViewSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var selectedItem = this.NavigationView.SelectedItem;
            // A null selection or an item that is not a ConfigurationManagerMenuItem leaves the
            // tabs unchanged.
            if (!(selectedItem is ConfigurationManagerMenuItem selectedMenuItem))
            {
                return;
            }

            // Only Legacy entries show the tab control, so selecting the GalriNor entry collapses
            // it.
            this.ContentTab.Visibility = selectedMenuItem.ContentType.Equals(ConfigurationManagerMenuType.Legacy)
                ? Visibility.Visible
                : Visibility.Collapsed;

            // Cast throws if ContentTab holds anything other than TabItem, and FirstOrDefault
            // yields null when no header equals the content type, which clears the tab selection.
            var selectedTab = this.ContentTab.Items.Cast<TabItem>()
                                                   .FirstOrDefault(tab => tab.Header.Equals(selectedMenuItem.ContentType));
            // Assigning only on a difference avoids raising a redundant SelectionChanged on the
            // tab control.
            if (this.ContentTab.SelectedItem is null || !this.ContentTab.SelectedItem.Equals(selectedTab))
            {
                this.ContentTab.SelectedItem = selectedTab;
            }
        }

        protected void RaisePropertyChanged(string propertyName)
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void OnPropertyChanged(string propertyName, object before, object after)
        {
            // The delegate is handed over rather than invoked here, so PropertyChanged fires only
            // when the interceptor calls it.
            Action raise = () => this.RaisePropertyChanged(propertyName);
            PropertyChangedNotificationInterceptor.Intercept(this, raise, propertyName, before, after);
        }
    }
}
