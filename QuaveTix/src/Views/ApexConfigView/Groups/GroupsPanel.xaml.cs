/*
 * Lists the groups of the current IGalriNorViewModel in a Telerik grid and adds, deletes and
 * searches them. Adding goes through AddNewGroup from the toolbar, the grid's own insert and the
 * Enter key, so the group limit and error messages apply the same way each time. When the data
 * context changes, validation moves from the old groups to the new ones, GroupDetails gets the new
 * model, and the first real group is selected. Deleting asks for confirmation first, then
 * refreshes GroupDetails' locations after each removal.
 */
namespace QuaveTix.Views.ApexConfigView.Groups
{
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Controls;
    using Helpers;
    using ViewModels;
    using ViewModels.Groups;
    using QuaveTix.Controls;
    using Telerik.Windows.Controls;
    using Telerik.Windows.Controls.GridView;
    using Telerik.Windows.Data;

    public partial class GroupsPanel : INotifyPropertyChanged
    {
        /// <summary>
        /// Bound selection of the grid, typed as object; the property wrapper below adds change
        /// notification on top of it.
        /// </summary>
        public static readonly DependencyProperty SelectedItemProperty =
            DependencyProperty.Register(nameof(SelectedItem),
                                        typeof(object),
                                        typeof(GroupsPanel), new PropertyMetadata());
        
        public GroupsPanel()
        {
            InitializeComponent();
            DataContextChanged += OnDataContextChanged;
            // Gives alternate rows the same style as normal rows, so the grid shows no striping.
            GroupsGridView.AlternateRowStyle = GroupsGridView.RowStyle;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Only assignments made through this wrapper are checked and raise PropertyChanged;
        /// bindings that write the dependency property directly skip this setter.
        /// </summary>
        public object SelectedItem
        {
            get { return GetValue(SelectedItemProperty); }
            set
            {
                // An equal value returns early, so setting the current selection again raises no
                // notification.
                if(object.Equals(SelectedItem, value))
                {
                    return;
                }
                var before = SelectedItem;
                SetValue(SelectedItemProperty, value);
                var after = SelectedItem;
                OnPropertyChanged(nameof(SelectedItem), before, after);
            }
        }

        private IGalriNorViewModel GalriNorViewModel => DataContext as IGalriNorViewModel;

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void OnPropertyChanged(string propertyName, object before, object after)
        {
            // Raising is routed through the interceptor with the old and new values rather than
            // invoked directly.
            PropertyChangedNotificationInterceptor.Intercept(this, () => RaisePropertyChanged(propertyName), propertyName, before, after);
        }

        /// <summary>
        /// Cancels the grid's built-in row insert and creates the group through AddNewGroup, so the
        /// limit checks below still apply.
        /// </summary>
        private void AddingNewDataItem(object sender, GridViewAddingNewEventArgs e)
        {
            e.Cancel = true;
            AddNewGroup();
        }

        private void OnAdd(object sender, RoutedEventArgs e)
        {
            AddNewGroup();
        }

        private void OnDelete(object sender, RoutedEventArgs e)
        {
            if(GroupsGridView.SelectedItems.Count == 0)
            {
                return;
            }
            // With one group selected the prompt names it; with, say, 3 selected it shows "3"
            // followed by the Header_Groups resource text.
            var name = GroupsGridView.SelectedItems.Count == 1
                           ? ((GroupViewModel)GroupsGridView.SelectedItems.Cast<object>().Single()).Name
                           : string.Format("{0} {1}", GroupsGridView.SelectedItems.Count, TryFindResource("Header_Groups"));
            var groupRemovalConfirmation = new ConfirmationDialog(System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Asterisk)
            {
                MessageText = string.Format(((string)TryFindResource("Message_Generic_Delete_Confirmation")), name)
            };
            groupRemovalConfirmation
                .ShowConfirmationDialogOverlay(() =>
                {
                    if (groupRemovalConfirmation.Result != System.Windows.Forms.DialogResult.Yes)
                    {
                        return;
                    }
                    // The selection is copied to a list first, so changes to the selection caused
                    // by removal don't change which groups the loop visits.
                    foreach (var group in GroupsGridView.SelectedItems.Cast<object>().ToList())
                    {
                        RemoveGroup(group as GroupViewModel);
                    }
                });
        }

        private void AddNewGroup()
        {
            // Groups that are not the no-group entry are counted; at 250 or more no group is
            // created and the error message is shown with 250.
            if (GalriNorViewModel.Groups.Count(group => !group.IsNoGroup()) >= 250)
            {
                new ConfirmationDialog(System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error)
                {
                    MessageText = string.Format(((string)TryFindResource("Message_Error_Max_Groups")), 250)
                }
                .ShowConfirmationDialogOverlay();
                return;
            }
            var group = GalriNorViewModel.CreateGroup();
            // A null result from CreateGroup is reported with the no-unassigned-locations message
            // instead of being selected.
            if (group == null)
            {
                new ConfirmationDialog(System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error)
                {
                    MessageText = ((string)TryFindResource("Message_Error_No_Unassigned_Locations"))
                }
                .ShowConfirmationDialogOverlay();
                return;
            }
            // The new group is selected through the wrapper, so it raises notification, and is
            // then scrolled into view.
            SelectedItem = group;
            GroupsGridView.ScrollIntoView(SelectedItem);
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            // Validation is switched off on the old model's groups and on for the new one's, so
            // only the groups on display are validated.
            var oldGalriNorVieWModel = dependencyPropertyChangedEventArgs.OldValue as IGalriNorViewModel;
            if (oldGalriNorVieWModel?.Groups != null)
            {
                foreach (var group in oldGalriNorVieWModel.Groups)
                {
                    group.EnableValidation = false;
                }
            }
            var newGalriNorVieWModel = dependencyPropertyChangedEventArgs.NewValue as IGalriNorViewModel;
            if (newGalriNorVieWModel?.Groups != null)
            {
                foreach (var group in newGalriNorVieWModel.Groups)
                {
                    group.EnableValidation = true;
                }
            }
            // A context that is not a GalriNorViewModelBase passes null to GroupDetails.
            GroupDetails.GalriNorViewModel = dependencyPropertyChangedEventArgs.NewValue as GalriNorViewModelBase;
            // The comparison is false when the model or its groups are null, so nothing is
            // selected then.
            if (GalriNorViewModel?.Groups?.Count(g => !g.IsNoGroup()) > 0)
            {
                SelectedItem = GalriNorViewModel.Groups.First(g => !g.IsNoGroup());
            }
            // The filter that hides rows with GroupNumber 0 is added only when none exists, so
            // repeated context changes don't stack copies of it.
            if (!GroupsGridView.FilterDescriptors.Any())
            {
                GroupsGridView.FilterDescriptors.Add(new FilterDescriptor(nameof(GroupViewModel.GroupNumber), FilterOperator.IsNotEqualTo, 0));
            }
        }

        private void RemoveGroup(GroupViewModel group)
        {
            GalriNorViewModel.DeleteGroup(group);
            // The details panel rebuilds its location lists after each deletion.
            GroupDetails.UpdateLocations();
        }

        private void GroupsGridView_OnKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            var dataContext = DataContext as GalriNorViewModelBase;
            if (e.Key == Key.Return)
            {
                var selectedGroup = SelectedItem as GroupViewModel;
                if (selectedGroup != null && selectedGroup.ViewIsValid)
                {
                    // Enter on the last group in the list, when that group is valid, appends a new
                    // group; Enter on any other row does nothing here.
                    if (selectedGroup == dataContext?.Groups.Last())
                    {
                        AddNewGroup();
                    }
                }
            }
        }

        private void GroupsSearchText_OnTextChanged(object sender, TextChangedEventArgs e)
        {
            var searchTextBox = e.OriginalSource as RadWatermarkTextBox;
            // The text of the search box that raised the event is passed to Telerik's SearchByText
            // command, run against the groups grid.
            var searchText = ((TextBox)searchTextBox)?.Text;
            (RadGridViewCommands.SearchByText as RoutedUICommand)?.Execute(searchText, GroupsGridView);
        }
    }
}
