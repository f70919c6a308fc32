/*
 * Fills the two combo boxes on the report settings panel. The page sizes are a fixed list from 10
 * to 1000, set in the constructor. The temperature units are set on Loaded, because their labels
 * come from resources found with TryFindResource, which resolves once the control sits in the
 * visual tree.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using QuaveTix.Controls.MainPanel;
using QuaveTix.Settings;
using Telerik.Windows.Controls;

namespace QuaveTix.Views.Settings
{
    public partial class ReportSettingsPanel : UserControl
    {
        public ReportSettingsPanel()
        {
            this.InitializeComponent();
            this.Loaded += this.OnLoaded;

            var comboBoxItemss = new[]
            {
                new { Value = 10 },
                new { Value = 20 },
                new { Value = 50 },
                new { Value = 100 },
                new { Value = 200 },
                new { Value = 500 },
                new { Value = 1000 }
            };

            this.TablePageSizeComboBox.ItemsSource = comboBoxItemss;
        }

        private void OnLoaded( object sender, RoutedEventArgs e )
        {
            // A missing resource key gives null, and "as string" also turns a non-string resource
            // into null, so an item may show no label.
            var tempUnitComboItems = new[]
            {
                new { Display = this.TryFindResource( "Label_Celsius" ) as string, Value = TemperatureUnit.Celsius },
                new { Display = this.TryFindResource( "Label_Fahrenheit" ) as string, Value = TemperatureUnit.Fahrenheit }
            };

            this.TemperatureUnitComboBox.ItemsSource = tempUnitComboItems;
            // UpdateTarget re-reads the bound source so the stored unit is selected among the new
            // items.
            this.TemperatureUnitComboBox.GetBindingExpression( Selector.SelectedValueProperty ).UpdateTarget();
        }
    }
}
