/*
 * Lets the user pick which locations a certification covers, using the shared location selector
 * with only its available-locations list shown. The constructor snapshots the certification's
 * selected locations and group before building the view, and UpdateLocations rebuilds the
 * selector's two lists from the view model and rewires their change handlers. Moves between the
 * lists, and group changes in the combo box, are written straight into the view model while the
 * popup is open. Closing without OK restores the snapshot; OK adds the highlighted locations and
 * makes sure at least one location remains.
 */
using System.Collections.Generic;
using System.Linq;
using QuaveTix.Controls;
using QuaveTix.ViewModels;
using QuaveTix.ViewModels.Groups;
using QuaveTix.ViewModels.Locations;
using Telerik.Windows.Controls;

namespace QuaveTix.Views.ApexConfigView.Certifications
{
	public partial class CertificationLocationPopup : LorledorWindow
	{
		/// <summary>
		/// Every edit made in this popup goes into this view model at once, so cancelling must undo
		/// them from the snapshot below.
		/// </summary>
		private readonly CertificationViewModel viewModel;
		private List<LocationViewModel> currentLocations;
		private GroupViewModel currentGroup;
		/// <summary>
		/// Starts true so that any close other than the OK button counts as a cancel.
		/// </summary>
		private bool isCanceled = true;

		public CertificationLocationPopup(CertificationViewModel viewModel)
		{
			this.viewModel = viewModel;

			// Taken before InitializeComponent and UpdateLocations so that the snapshot holds the
			// state the popup was opened with.
			SaveCurrentLocations(viewModel);

			this.InitializeComponent();
			Closed += OnClosed;

			//Hide some controls we don't need
			LocationSelector.HeaderAssignedLocations.Visibility = System.Windows.Visibility.Collapsed;
			LocationSelector.PanelAssignedLocations.Visibility = System.Windows.Visibility.Collapsed;
			LocationSelector.PanelLocationAddRemoveControls.Visibility = System.Windows.Visibility.Collapsed;

			//Spread the available locations out
			LocationSelector.HeaderAvailableLocations.SetValue(System.Windows.Controls.Grid.ColumnSpanProperty, 3);
			LocationSelector.PanelAvailableLocations.SetValue(System.Windows.Controls.Grid.ColumnSpanProperty, 3);

			UpdateLocations();
		}

		private void OnClosed(object sender, WindowClosedEventArgs windowClosedEventArgs)
		{
			if (isCanceled)
			{
				RestorePreviousLocations();
			}
		}

		/// <summary>
		/// Copies the selected locations into a new list, so later changes to the view model's
		/// Selected flags do not alter the snapshot.
		/// </summary>
		private void SaveCurrentLocations(CertificationViewModel certificationModel)
		{
			currentLocations = new List<LocationViewModel>(certificationModel.SelectedLocations.AvailableLocations.Where(l => l.Selected).Select(l => l.Location));
			currentGroup = viewModel.SelectedGroup;
		}

		private void RestorePreviousLocations()
		{
			// The group is set back first and the saved locations added after it.
			viewModel.SetGroup(currentGroup, false, false);
			viewModel.AddLocations(currentLocations);
		}

		/// <summary>
		/// Rebuilds both lists from each location's Selected flag. Handlers are detached first so
		/// that filling the new collections and setting the combo box's SelectedItem do not
		/// re-enter the change handlers, which would recurse back into this method.
		/// </summary>
		private void UpdateLocations()
		{
			if (LocationSelector.AvailableLocations != null)
			{
				LocationSelector.AvailableLocations.CollectionChanged -= AvailableLocationsOnCollectionChanged;
			}

			if (LocationSelector.SelectedLocations != null)
			{
				LocationSelector.SelectedLocations.CollectionChanged -= SelectedLocationsOnCollectionChanged;
			}

			LocationSelector.GroupsComboBox.SelectionChanged -= GroupsComboBox_OnSelectionChanged;

			LocationSelector.AvailableLocations = new System.Collections.ObjectModel.ObservableCollection<LocationViewModel>(viewModel.SelectedLocations.AvailableLocations.Where(l => !l.Selected).Select(l => l.Location));
			LocationSelector.AvailableLocationsGridView.ItemsSource = LocationSelector.AvailableLocations;
			LocationSelector.SelectedLocations = new System.Collections.ObjectModel.ObservableCollection<LocationViewModel>(viewModel.SelectedLocations.AvailableLocations.Where(l => l.Selected).Select(l => l.Location));
			LocationSelector.SelectedLocationsGridView.ItemsSource = LocationSelector.SelectedLocations;

			LocationSelector.AvailableLocations.CollectionChanged += AvailableLocationsOnCollectionChanged;
			LocationSelector.SelectedLocations.CollectionChanged += SelectedLocationsOnCollectionChanged;

			LocationSelector.GroupsComboBox.ItemsSource = viewModel.Groups;
			LocationSelector.GroupsComboBox.SelectedItem = viewModel.SelectedGroup;
			LocationSelector.GroupsComboBox.SelectionChanged += GroupsComboBox_OnSelectionChanged;
		}

		private void GroupsComboBox_OnSelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
		{
			var comboBox = sender as RadComboBox;
			var selectedGroup = (comboBox?.SelectedItem) as GroupViewModel;
			if (selectedGroup != null)
			{
				// Applying a new group changes which locations are selected, so both lists are
				// rebuilt from the view model afterwards.
				viewModel.SetGroup(selectedGroup, true, false);
				UpdateLocations();
			}
		}

		private void SelectedLocationsOnCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
		{
			// Removals carry no NewItems and need no update here; only items that arrive in the
			// list change the view model.
			if (e.NewItems == null)
			{
				return;
			}

			foreach (LocationViewModel selectedLocation in e.NewItems)
			{
				// Each moved item must match exactly one entry in the view model's list by
				// reference, since First throws when nothing matches.
				viewModel.SelectedLocations.AvailableLocations.First(l => l.Location == selectedLocation).Selected = true;
			}
		}

		private void AvailableLocationsOnCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
		{
			if (e.NewItems == null)
			{
				return;
			}

			foreach (LocationViewModel unselectedLocation in e.NewItems)
			{
				var availableLocation = viewModel.SelectedLocations.AvailableLocations.First(l => l.Location == unselectedLocation);
				// The view model can refuse the change, so the flag is read back after it is set.
				availableLocation.Selected = false;
				if (availableLocation.Selected)
				{
					//The location could not be unselected because it's the last one - undo moving it
					UpdateLocations();
				}
			}
		}

		private void OkButton_OnClick(object sender, System.Windows.RoutedEventArgs e)
		{
			isCanceled = false;
			// Only the rows highlighted in the available grid are added, not the whole list.
			var availableLocations = LocationSelector.AvailableLocationsGridView.SelectedItems.Cast<LocationViewModel>().ToList();
			viewModel.AddLocations(availableLocations);

			// With no locations left, the group's location with the lowest LocationNumber is
			// added; for example, locations numbered 7 and 3 give 3.
			if (viewModel.LocationCount == 0)
			{
				viewModel.AddLocation(viewModel.SelectedGroup.SelectedLocations.OrderBy(l => l.LocationNumber).First());
			}

			Close();
		}
	}
}
