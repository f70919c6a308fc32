/*
 * Code-behind for a main panel of type LegacyConfig that hosts a navigation menu and tracks which
 * sub-panel is active. ActivePanel is a dependency property that starts at ConfigSelection, and
 * changes made through its setter are reported via OnPropertyChanged with the old and new values.
 * Whenever the control's DataContext changes, the same object is handed to NavMenu so the menu
 * binds to the panel's view model.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using QuaveTix.Controls.MainPanel;
using QuaveTix.ViewModels;
using QuaveTix.ViewModels.ConfigFiles;

namespace QuaveTix.Views.Legacy
{
    public partial class LegacyConfigManager : LorledorMainPanel, INotifyPropertyChanged
    {

        public static readonly DependencyProperty ActivePanelProperty = DependencyProperty.Register(
            "ActivePanel", typeof(MainPanelType), typeof(LegacyConfigManager), new PropertyMetadata(MainPanelType.ConfigSelection));

        public event PropertyChangedEventHandler PropertyChanged;

        public LegacyInstrumentConfigViewModel ViewModel => DataContext as LegacyInstrumentConfigViewModel;

        public MainPanelType ActivePanel
        {
            get { return (MainPanelType) GetValue(ActivePanelProperty); }
            // Only assignments through this setter raise PropertyChanged, because WPF bindings and
            // animations call SetValue directly and skip it. An equal value returns early, so no
            // notification fires.
            set
            {
                if (ActivePanel == value) return;
                var original = ActivePanel;
                SetValue(ActivePanelProperty, value);
                OnPropertyChanged("ActivePanel", original, value);
            }
        }

        public LegacyConfigManager() : base(MainPanelType.LegacyConfig)
        {
            InitializeComponent();
            DataContextChanged += OnDataContextChanged;
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            NavMenu.DataContext = e.NewValue;
        }

        private void NavMenu_Loaded(object sender, RoutedEventArgs e)
        {
        }

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void OnPropertyChanged(string propertyName, object before, object after)
        {
            PropertyChangedNotificationInterceptor.Intercept(this, () => RaisePropertyChanged(propertyName), propertyName, before, after);
        }
    }
}
