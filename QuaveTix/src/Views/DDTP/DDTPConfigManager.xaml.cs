/*
 * Main-panel host for the DDTP configuration, built with the DDTPConfig panel type. It exposes an
 * ActivePanel dependency property whose CLR setter raises PropertyChanged only on a real change.
 * It passes its data context on to the navigation menu.
 */
using System;
using System.Windows;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using QuaveTix.ViewModels;
using QuaveTix.Controls.MainPanel;

namespace QuaveTix.Views.DDTP
{
    /// <summary>
    /// Interaction logic for DDTPConfigManager.xaml
    /// </summary>
    public partial class DDTPConfigManager : LorledorMainPanel, INotifyPropertyChanged
    {
        /// <summary>
        /// When nothing has been set, ActivePanel reads as ConfigSelection.
        /// </summary>
        public static readonly DependencyProperty ActivePanelProperty = DependencyProperty.Register("ActivePanel", typeof(MainPanelType), typeof(DDTPConfigManager), new PropertyMetadata(MainPanelType.ConfigSelection));

        /// <summary>
        /// The attribute targets the backing delegate field, so subscribers are excluded from
        /// serialization.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        public MainPanelType ActivePanel
        {
            get => (MainPanelType)GetValue(ActivePanelProperty);
            set
            {
                // Assigning the current value sends no SetValue and no notification. Changes made
                // through SetValue or bindings bypass this setter and raise no PropertyChanged.
                if (ActivePanel == value)
                    return;

                // The old value is captured before SetValue so that the old and new values can
                // both be passed on.
                Object before = ActivePanel;
                SetValue(ActivePanelProperty, value);
                OnPropertyChanged(nameof(ActivePanel), before, ActivePanel);
            }
        }

        public DDTPConfigManager() : base(MainPanelType.DDTPConfig)
        {
            InitializeComponent();
            this.DataContextChanged += OnDataContextChanged;
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // NavMenu receives the same object by explicit assignment each time the context
            // changes.
            this.NavMenu.DataContext = e.NewValue;
        }

        protected void RaisePropertyChanged(String propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void OnPropertyChanged(String propertyName, Object before, Object after)
        {
            // Raising the event is left to PropertyChangedNotificationInterceptor, which receives
            // a callback that raises it, together with the property name and the old and new
            // values.
            PropertyChangedNotificationInterceptor.Intercept(this, () => RaisePropertyChanged(propertyName), propertyName, before, after);
        }
    }
}
