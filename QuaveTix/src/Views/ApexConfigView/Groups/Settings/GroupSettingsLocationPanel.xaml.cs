/*
 * Keeps a location selector in step with one group. The available side is rebuilt from the
 * locations that have no group, and the selected side is the group's own SelectedLocations
 * collection. Change handlers then turn list moves into model changes. Locations added to the
 * group are moved into it, and locations sent back to the available list go to the no-group entry.
 * The lists are rebuilt on load, on each data context change, and whenever UpdateLocations is
 * called from outside.
 */
namespace QuaveTix.Views.ApexConfigView.Groups.Settings
{
    using System.Collections.Specialized;
    using System.Linq;
    using System.Windows;
    using QuaveTix.Controls;
    using Microsoft.Win32;
    using ViewModels;
    using ViewModels.Groups;
    using ViewModels.Locations;
    public partial class GroupSettingsLocationPanel
    {
        public static readonly DependencyProperty GalriNorViewModelProperty =
            DependencyProperty.Register(nameof(GalriNorViewModel), typeof(GalriNorViewModelBase), typeof(GroupSettingsLocationPanel), new PropertyMetadata());

        public GroupSettingsLocationPanel()
        {
            InitializeComponent();
            Loaded += OnLoaded;
            DataContextChanged += OnDataContextChanged;  
        }

        /// <summary>
        /// Supplies the location source and the no-group entry; when it is null the available list
        /// is left empty.
        /// </summary>
        public GalriNorViewModelBase GalriNorViewModel { get { return (GalriNorViewModelBase)GetValue(GalriNorViewModelProperty); } set { SetValue(GalriNorViewModelProperty, value); } }

        /// <summary>
        /// The handlers are removed from the current collections before these are replaced, so
        /// collections that are no longer shown don't keep moving locations. They are added back
        /// only after the new collections are in place.
        /// </summary>
        public void UpdateLocations()
        {
            if (LocationSelector.AvailableLocations != null)
            {
                LocationSelector.AvailableLocations.CollectionChanged -= AvailableLocationsOnCollectionChanged;
            }
            if (LocationSelector.SelectedLocations != null)
            {
                LocationSelector.SelectedLocations.CollectionChanged -= SelectedLocationsOnCollectionChanged;
            }
            // A new collection is built on each call, so the available side is a snapshot of the
            // ungrouped locations at that moment.
            LocationSelector.AvailableLocations = GalriNorViewModel != null ? new System.Collections.ObjectModel.ObservableCollection<LocationViewModel>(GalriNorViewModel.Locations.GetLocationsWithoutGroup()) : new System.Collections.ObjectModel.ObservableCollection<LocationViewModel>();
            // The group's own collection is shared rather than copied, so changes on the selected
            // side change the group directly; with no GroupViewModel context it is null.
            LocationSelector.SelectedLocations = groupViewModel?.SelectedLocations;
            LocationSelector.AvailableLocations.CollectionChanged += AvailableLocationsOnCollectionChanged;
            if (LocationSelector.SelectedLocations != null)
            {
                LocationSelector.SelectedLocations.CollectionChanged += SelectedLocationsOnCollectionChanged;         
            }
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            UpdateLocations();
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            UpdateLocations();
            // The four move buttons get their tooltips again from resources on each context
            // change.
            LocationSelector.AddFocusedAvailableLocation.ToolTip = new LorledorToolTip
            {
                Heading = (string)TryFindResource("Tooltip_Add_Location_To_Group"),
                Message = (string)TryFindResource("Tooltip_Add_Location_To_Group_Details"),
            };
            LocationSelector.AddAllAvailableLocations.ToolTip = new LorledorToolTip
            {
                Heading = (string)TryFindResource("Tooltip_Add_All_Locations_To_Group"),
                Message = (string)TryFindResource("Tooltip_Add_All_Locations_To_Group_Details"),
            };
            LocationSelector.RemoveFocusedSelectedLocation.ToolTip = new LorledorToolTip
            {
                Heading = (string)TryFindResource("Tooltip_Delete_Location_From_Group"),
                Message = (string)TryFindResource("Tooltip_Delete_Location_From_Group_Details"),
            };
            LocationSelector.RemoveAllSelectedLocations.ToolTip = new LorledorToolTip
            {
                Heading = (string)TryFindResource("Tooltip_Delete_All_Locations_From_Group"),
                Message = (string)TryFindResource("Tooltip_Delete_All_Locations_From_Group_Details"),
            };
        }

        private void SelectedLocationsOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Removals carry no new items and are ignored; only added locations are moved.
            if (e.NewItems == null)
            {
                return;
            }
            foreach (LocationViewModel item in e.NewItems)
            {
                item.MoveToGroup(groupViewModel, true);
            }
        }

        private void AvailableLocationsOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems == null)
            {
                return;
            }
            foreach (LocationViewModel viewModel in e.NewItems)
            {
                // If the group has no selected locations left when a location arrives here, that
                // location is put back into the group and the lists are rebuilt. For example,
                // removing a group's only location returns it to the group instead of leaving the
                // group empty.
                if (!groupViewModel.SelectedLocations.Any())
                {
                    groupViewModel.SelectedLocations.Add(viewModel);
                    UpdateLocations();
                    return;
                }
                // Every other location returned to the available list is moved to the no-group
                // entry.
                viewModel.MoveToGroup(GalriNorViewModel.NoGroup, true);
            }
        }

        private GroupViewModel groupViewModel => DataContext as GroupViewModel;
    }
}
