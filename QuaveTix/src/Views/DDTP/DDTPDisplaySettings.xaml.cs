/*
 * Fills and keeps in step the display-window channel and screen combo boxes for an
 * ApexRDDTPConfigViewModel. When the view model raises SettingsLoaded, both channel combos get the
 * full channel list and the flip-screen combos get their fixed choices. After that, three combo
 * events share the previousChannelDisplay field. Opening a dropdown records the current channel
 * and rebuilds the list from channels still marked Available. Choosing a channel marks it taken
 * and frees the recorded one, so the two combos cannot show the same channel. The cycle-screen
 * checkbox shows or hides the second screen choice.
 */
using QuaveTix.ViewModels;
using QuaveTix.ViewModels.ConfigFiles;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace QuaveTix.Views.DDTP
{
    /// <summary>
    /// Interaction logic for DDTPDisplaySettings.xaml
    /// </summary>
    public partial class DDTPDisplaySettings : UserControl
    {
        /// <summary>
        /// Holds the channel that was selected when a channel dropdown was opened. The next
        /// selection change sets it back to Available and clears this field.
        /// </summary>
        private ChannelDisplayProperty previousChannelDisplay;

        public DDTPDisplaySettings()
        {
            InitializeComponent();
            DataContextChanged += OnDataContextChanged;
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Settings are loaded only when the view model raises SettingsLoaded, not here. So the
            // combos stay empty until that event fires.
            if (e.NewValue is ApexRDDTPConfigViewModel data)
                data.SettingsLoaded += OnSettingsLoaded;
        }

        private void OnSettingsLoaded(object sender, System.EventArgs e)
        {
            if (sender is ApexRDDTPConfigViewModel viewModel)
                LoadSettings(viewModel);
        }

        private void LoadSettings(ApexRDDTPConfigViewModel viewModel)
        {
            // Nothing is filled when Settings is null or the device has no display window.
            if (viewModel.Settings != null && viewModel.Settings.DisplayWindowSupported)
                LoadDisplayWindow(viewModel);
        }

        private void LoadDisplayWindow(ApexRDDTPConfigViewModel viewModel)
        {
            if (viewModel.Settings.DisplayChannelList == null)
                return;

            foreach (var item in viewModel.Settings.DisplayChannelList)
            {
                DisplayChannel01ComboBox.Items.Add(item);
                DisplayChannel02ComboBox.Items.Add(item);
            }

            // The selected channel is found again in DisplayChannelList by ChannelNumber. This
            // makes the combo select the same instance it holds in Items.
            DisplayChannel01ComboBox.SelectedItem = viewModel.Settings.DisplayChannelList.
                FirstOrDefault(ch => ch.ChannelNumber == viewModel.Settings.Display1stChannelSelected.ChannelNumber);
            if (viewModel.Settings.Display2ndChannelSelected != null)
                DisplayChannel02ComboBox.SelectedItem = viewModel.Settings.DisplayChannelList.
                    FirstOrDefault(ch => ch.ChannelNumber == viewModel.Settings.Display2ndChannelSelected.ChannelNumber);

            DisplayFlipScreen01ComboBox.Items.Clear();
            DisplayFlipScreen01ComboBox.Items.Add(DisplaySelection.Data);
            DisplayFlipScreen01ComboBox.Items.Add(DisplaySelection.Information);
            DisplayFlipScreen01ComboBox.SelectedItem = viewModel.Settings.Display1stScreen;

            // Only the second screen offers None, so a single-screen setup can be shown. The first
            // screen must be Data or Information.
            DisplayFlipScreen02ComboBox.Items.Clear();
            DisplayFlipScreen02ComboBox.Items.Add(DisplaySelection.None);
            DisplayFlipScreen02ComboBox.Items.Add(DisplaySelection.Data);
            DisplayFlipScreen02ComboBox.Items.Add(DisplaySelection.Information);
            DisplayFlipScreen02ComboBox.SelectedItem = viewModel.Settings.Display2ndScreen;
        }

        /// <summary>
        /// Example: combo 1 shows channel 3 and the user opens it. Channel 3 is recorded, and
        /// picking channel 5 marks 5 unavailable and then marks 3 available again. The other combo
        /// can then offer 3 the next time it opens.
        /// </summary>
        private void OnSelectingChannelDisplayComboBox(object sender, SelectionChangedEventArgs e)
        {
            if (!(DataContext is ApexRDDTPConfigViewModel viewModel) || viewModel.Settings == null || !viewModel.Settings.DisplayWindowSupported)
                return;

            if (!(sender is Telerik.Windows.Controls.RadComboBox comboBox))
                return;

            if (comboBox.SelectedItem != null)
            {
                // A channel is matched by comparing its Name with the selected item's ToString().
                var item = viewModel?.Settings.DisplayChannelList.FirstOrDefault(ch => ch.Name == comboBox.SelectedItem.ToString());
                if (item != null)
                    item.Available = false;
            }

            if (previousChannelDisplay != null)
            {
                var item = viewModel?.Settings.DisplayChannelList.FirstOrDefault(ch => ch.Name == previousChannelDisplay.Name);
                if (item != null)
                    item.Available = true;
                previousChannelDisplay = null;
            }
        }
        /// <summary>
        /// The recorded selection is captured before Items.Clear runs, because clearing the list
        /// can drop the combo's current selection.
        /// </summary>
        private void OnChannelOpenDropDownComboBox(object sender, System.EventArgs e)
        {
            if (!(DataContext is ApexRDDTPConfigViewModel viewModel) || viewModel.Settings == null || !viewModel.Settings.DisplayWindowSupported)
                return;

            if (!(sender is Telerik.Windows.Controls.RadComboBox comboBox))
                return;

            if (comboBox.SelectedItem != null)
                previousChannelDisplay = comboBox?.SelectedItem as ChannelDisplayProperty;

            comboBox.Items.Clear();
            // The list is rebuilt from channels whose Available is true.
            var items = viewModel?.Settings.DisplayChannelList.Where(ch => ch.Available == true);
            foreach (var item in items)
            {
                comboBox.Items.Add(item);
            }
        }

        private void OnChannelDisplayDropDownClose(object sender, System.EventArgs e)
        {
            if (!(DataContext is ApexRDDTPConfigViewModel viewModel) || viewModel.Settings == null || !viewModel.Settings.DisplayWindowSupported)
                return;

            if (!(sender is Telerik.Windows.Controls.RadComboBox comboBox))
                return;

            // If the dropdown closes with nothing selected, the first item in the rebuilt list is
            // selected rather than leaving the box empty.
            if (comboBox.SelectedItem == null)
                comboBox.SelectedIndex = 0;
        }

        private void OnCycleScreenChecked(object sender, RoutedEventArgs e)
        {
            if (!(sender is CheckBox checkBox))
                return;

            // A null IsChecked, the indeterminate state, is treated like unchecked.
            if (checkBox.IsChecked.HasValue && checkBox.IsChecked.Value)
            {
                SecondScreenLabel.Visibility = System.Windows.Visibility.Visible;
                DisplayFlipScreen02ComboBox.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                SecondScreenLabel.Visibility = System.Windows.Visibility.Hidden;
                DisplayFlipScreen02ComboBox.Visibility = System.Windows.Visibility.Hidden;
            }
        }
    }
}
