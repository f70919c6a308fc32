using QuaveTix.ViewModels;
using QuaveTix.ViewModels.Navigation;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;

namespace QuaveTix.Views.Navigation
{
    /// <summary>
    /// Interaction logic for SettingsNavigationMenu.xaml
    /// </summary>
    public partial class SettingsNavigationMenu : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Registered by string with no default, so Context starts as null and the name must match
        /// the Context property. Bindings set the value directly and bypass the setter's check and
        /// notification.
        /// </summary>
        public static readonly DependencyProperty ContextProperty
            = DependencyProperty.Register("Context", typeof(object), typeof(SettingsNavigationMenu));

        private ObservableCollection<SettingsMenuItem> _items;

        /// <summary>
        /// Initializes a new instance of the <see cref="SettingsNavigationMenu"/> class.
        /// </summary>
        public SettingsNavigationMenu()
        {
            // Created before InitializeComponent so the ItemsSource binding through the ancestor
            // UserControl finds a collection.
            Items = new ObservableCollection<SettingsMenuItem>();
            // One item per settings screen; each selects the tab whose Header is its ContentType.
            Items.Add(new SettingsMenuItem { MenuLabel = (string)TryFindResource("Tab_Settings"), Icon = Fonts.MaterialIcon.cog, ContentType = SettingsMenuType.Settings });
            Items.Add(new SettingsMenuItem { MenuLabel = (string)TryFindResource("Header_Users"), Icon = Fonts.MaterialIcon.monitor, ContentType = SettingsMenuType.Users });

            InitializeComponent();

            // Subscribed after InitializeComponent, which is where NavigationView is assigned.
            NavigationView.SelectionChanged += NavigationViewSelectionChanged;
        }

        /// <summary>
        /// Gets or sets the settings menu items.
        /// </summary>
        /// <value>The menu items.</value>
        public ObservableCollection<SettingsMenuItem> Items
        {
            get => _items;
            set
            {
                // Assigning the same instance raises no notification.
                if (Equals(_items, value))
                {
                    return;
                }

                var oldValue = Items;
                _items = value;
                var newValue = Items;
                OnPropertyChanged(nameof(Items), oldValue, newValue);
            }
        }

        /// <summary>
        /// Gets or sets the context.
        /// </summary>
        /// <value>
        /// The context.
        /// </value>
        public object Context
        {
            get => GetValue(ContextProperty);
            set
            {
                // Equals compares by value for types that override it, so an equal but different
                // instance raises nothing.
                if (Equals(Context, value))
                {
                    return;
                }

                var oldValue = Context;
                SetValue(ContextProperty, value);
                var newValue = Context;
                OnPropertyChanged(nameof(Context), oldValue, newValue);
            }
        }

        #region INotifyPropertyChanged implementation

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Invokes the <see cref="PropertyChanged" /> event.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Invokes the <see cref="PropertyChanged" /> event and the property value changed action manager for unit tests.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="before">The value before the property value has changed.</param>
        /// <param name="after">The value after the property value has changed.</param>
        protected void OnPropertyChanged(string propertyName, object before, object after)
        {
            // Invoking OnPropertyChanged in this method implementation allows for unit tests to intercept the PropertyChanged event handler and provide custom integration tests through the PropertyValueAction value
            var onPropertyChanged = new Action(() => { OnPropertyChanged(propertyName); }); // Action for unit testing
            PropertyChangedNotificationInterceptor.Intercept(this, onPropertyChanged, propertyName, before, after);
        }

        #endregion

        /// <summary>
        /// Updates the settings tab content.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="SelectionChangedEventArgs" /> instance containing the event data.</param>
        private void NavigationViewSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var selectedItem = NavigationView.SelectedItem;
            if (selectedItem is not SettingsMenuItem selectedMenuItem)
            {
                return;
            }

            // Tabs are found by a Header equal to the selected item's ContentType.
            var selectedTab = ContentTab.Items.Cast<TabItem>()
                                        .FirstOrDefault(
                                                        tab => tab.Header.Equals(selectedMenuItem.ContentType));

            // Assigning only on a change avoids a selection change for the tab already shown.
            if (ContentTab.SelectedItem == null || !ContentTab.SelectedItem.Equals(selectedTab))
            {
                ContentTab.SelectedItem = selectedTab;
            }
        }
    }
}
