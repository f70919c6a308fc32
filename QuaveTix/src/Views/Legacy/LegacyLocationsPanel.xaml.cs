/*
 * Code-behind for a panel that shows the locations of the bound LegacyInstrumentConfigViewModel's
 * location list in a Telerik grid with text search. At construction, outside the designer, it asks
 * the view model to update its locations and then binds the grid to LocationList.Locations. Later
 * DataContext changes only rebind, without asking for an update. The Locations object is disposed
 * when the panel unloads.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using QuaveTix.ViewModels;
using QuaveTix.ViewModels.ConfigFiles;
using QuaveTix.ViewModels.Locations;
using QuaveTix.Views.Navigation;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace QuaveTix.Views.Legacy
{
    public partial class LegacyLocationsPanel : UserControl, INotifyPropertyChanged
    {

        private LegacyLocationsViewModel _locations;

        public event PropertyChangedEventHandler PropertyChanged;

        public LegacyInstrumentConfigViewModel ViewModel => DataContext as LegacyInstrumentConfigViewModel;

        public LegacyLocationsViewModel Locations
        {
            get { return _locations; }
            set
            {
                if (Equals(_locations, value)) return;
                var original = Locations;
                _locations = value;
                OnPropertyChanged("Locations", original,value);
            }
        }


        public LegacyLocationsPanel()
        {
            InitializeComponent();

            if (!DesignerProperties.GetIsInDesignMode(this))
            {
                ContextChanged(true);
            }

            Unloaded += LegacyLocationsPanel_Unloaded;
            DataContextChanged += LegacyLocationsPanel_DataContextChanged;
        }

        private void LegacyLocationsPanel_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            ContextChanged(false);
        }

        /// <summary>
        /// Locations and the grid's ItemsSource become null when the context is not a
        /// LegacyInstrumentConfigViewModel or has no LocationList.
        /// </summary>
        private void ContextChanged(bool updateLocations)
        {
            var ctx = DataContext as LegacyInstrumentConfigViewModel;
            if (updateLocations)
                ctx?.UpdateLocations();
            Locations = ctx?.LocationList?.Locations;
            LocationGrid.ItemsSource = Locations;
        }

        private void LegacyLocationsPanel_Unloaded(object sender, RoutedEventArgs e)
        {
            // The panel keeps referencing the disposed object until the next DataContext change
            // replaces it.
            if(!DesignerProperties.GetIsInDesignMode(this))
            Locations?.Dispose();
        }

        private void LocationsSearchText_OnTextChanged(object sender, TextChangedEventArgs e)
        {
            // Reads the event's original source; if that is not a RadWatermarkTextBox, null is
            // passed as the search text to the grid's SearchByText command.
            var textBox = e.OriginalSource as RadWatermarkTextBox;
            object searchText = textBox?.Text;
            (RadGridViewCommands.SearchByText as RoutedUICommand)?.Execute(searchText, LocationGrid);
        }


        private void LocationGrid_OnSelectionChanged(object sender, SelectionChangeEventArgs e)
        {
            // Puts the grid into edit mode on each selection change, so the selection can be
            // edited without an extra click.
            LocationGrid.BeginEdit();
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
