/*
 * Makes a legend panel that folds and unfolds, with a bindable Header, and keeps each listed
 * item's Selected flag in step with the list's selection. A header click goes to Collapse_OnClick,
 * which picks Expand or Collapse from the current visibility. Both methods are public, so other
 * code can also force a state, and each keeps the chevron in step with MainContent.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using QuaveTix.Fonts;
using QuaveTix.ViewModels.Graphs;

namespace QuaveTix.Views.Data.Graphs.SettingsPanel
{
    public partial class LegendPanel : UserControl
    {
        public static readonly DependencyProperty HeaderProperty = DependencyProperty.Register("Header", 
            typeof(string), typeof(LegendPanel), new PropertyMetadata(null));
        
        public string Header
        {
            get => (string) GetValue(HeaderProperty);
            set => SetValue(HeaderProperty, value);
        }
        
        public LegendPanel()
        {
            InitializeComponent();   
        }

        private void Collapse_OnClick(object sender, RoutedEventArgs e)
        {
            // As in the other panel, only Collapsed counts as closed; a Hidden MainContent is
            // collapsed on the next click.
            if (MainContent.Visibility == Visibility.Collapsed)
                Expand();
            else
                Collapse();
        }
        
        public void Expand()
        {
            MainContent.Visibility = Visibility.Visible;
            ExpandCollapseIcon.Icon = MaterialIcon.chevron_down;
        }
        
        public void Collapse()
        {
            MainContent.Visibility = Visibility.Collapsed;
            ExpandCollapseIcon.Icon = MaterialIcon.chevron_right;
        }

        /// <summary>
        /// The event gives only what changed, so items whose selection did not change keep their
        /// flag. OfType lets the list hold both series view models and control lines, and it skips
        /// any item of another type. If a series is deselected, only that series gets Selected =
        /// false.
        /// </summary>
        private void MainContent_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            foreach (var item in e.AddedItems.OfType<GraphSeriesViewModel>())
                item.Selected = true;

            foreach (var item in e.RemovedItems.OfType<GraphSeriesViewModel>())
                item.Selected = false;
            
            
            foreach (var item in e.AddedItems.OfType<GraphControlLine>())
                item.Selected = true;

            foreach (var item in e.RemovedItems.OfType<GraphControlLine>())
                item.Selected = false;
        }
    }
}
