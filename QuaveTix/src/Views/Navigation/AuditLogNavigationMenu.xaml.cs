/*
 * Shows the audit log's navigation menu, which lists one entry and switches an inner tab control
 * to the tab whose Header equals that entry's ContentType. The menu list is built before
 * InitializeComponent loads the XAML. The selection handler is attached right after
 * InitializeComponent, once the NavigationView field has been set. Items and Context report
 * changes through a shared interceptor rather than raising PropertyChanged directly.
 */
using QuaveTix.Views.AuditLog;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace QuaveTix.Views.Navigation
{
    /// <summary>
    /// Interaction logic for AuditLogNavigationMenu.xaml
    /// </summary>
    public partial class AuditLogNavigationMenu : UserControl, System.ComponentModel.INotifyPropertyChanged
    {
        private ObservableCollection<ViewModels.Navigation.AuditLogMenuItem> _Items;
        /// <summary>
        /// Assigning the same collection instance again returns early, so no notification is
        /// raised; a different instance passes its before and after values on to the interceptor.
        /// </summary>
        public ObservableCollection<ViewModels.Navigation.AuditLogMenuItem> Items { get => _Items; set { if (Equals(_Items, value)) return; object before = _Items; _Items = value; this.OnPropertyChanged("Items", before, _Items); } }
        /// <summary>
        /// Context is stored in ContextProperty so it can be bound, yet only this wrapper raises
        /// PropertyChanged; a value set directly with SetValue or through a binding skips that
        /// notification.
        /// </summary>
        public object Context { get => this.GetValue(ContextProperty); set { if (Equals(Context, value)) return; object before = Context; this.SetValue(ContextProperty, value); this.OnPropertyChanged("Context", before, Context); } }
        public AuditLogNavigationMenu()
        {
            this.Items = new ObservableCollection<ViewModels.Navigation.AuditLogMenuItem>();
            // The audit log has one screen; its item selects the tab whose Header is its ContentType.
            this.Items.Add(new ViewModels.Navigation.AuditLogMenuItem
            {
                MenuLabel = (string)this.TryFindResource("Tab_Audit_Log"),
                Icon = Fonts.MaterialIcon.information_outline,
                ContentType = ViewModels.Navigation.AuditLogMenuType.AuditLogTable
            });

            this.InitializeComponent();
            this.NavigationView.SelectionChanged += NavigationViewSelectionChanged;
        }

        private void NavigationViewSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            object retval = this.NavigationView.SelectedItem;
            if (!(retval is ViewModels.Navigation.AuditLogMenuItem selectedMenuItem)) return;
            // Cast throws if ContentTab holds anything but TabItems, and each Header must be
            // non-null; when no Header matches, tab is null and the tab selection is cleared.
            TabItem tab = ContentTab.Items.Cast<TabItem>()
                .FirstOrDefault(item => item.Header.Equals(selectedMenuItem.ContentType));
            if (ContentTab.SelectedItem == null || !ContentTab.SelectedItem.Equals(tab))
            {
                ContentTab.SelectedItem = tab;
            }
        }

        public static readonly DependencyProperty ContextProperty = DependencyProperty.Register("Context", typeof(object), typeof(AuditLogNavigationMenu));
        [field: NonSerialized]
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises the <see cref="E:PropertyChanged" /> event.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        protected void OnPropertyChanged(String propertyName)
        {
            var handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
        /// <summary>
        /// Raises the <see cref="E:PropertyChanged" /> event.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="before">The before.</param>
        /// <param name="after">The after.</param>
        protected void OnPropertyChanged(String propertyName, object before, object after)
        {
            void raise() => this.OnPropertyChanged(propertyName);
            // The one-argument overload is wrapped as a callback and handed to the interceptor
            // together with the old and new values.
            ViewModels.PropertyChangedNotificationInterceptor.Intercept(this, raise, propertyName, before, after);
        }

    }
}
