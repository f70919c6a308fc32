/*
 * Shows a dialog for choosing a group. The first entry is a "Manual" group built from the
 * RoomParam passed to the constructor. After it come the groups from the data context that have a
 * RoomParam whose roomType is not "None". The list is filled when the window raises Loaded, so it
 * reads DataContext as it is at that point. Closing the dialog sets Result, and sets SelectedGroup
 * only on an OK with a selection, so callers should read both after the window closes.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Controls;
using System.Windows.Markup;
using BrivaTia.v200.Concretes;
using QuaveTix.Controls;
using QuaveTix.ViewModels;
using QuaveTix.ViewModels.Groups;
using Telerik.Windows.Controls;
using ComboBox = System.Windows.Controls.ComboBox;
using MessageBox = System.Windows.MessageBox;

namespace QuaveTix.Views.ApexConfigView.Certifications;

public partial class QuickCertificationList : LorledorWindow, IComponentConnector
{
	private RoomParam manual;
	public System.Windows.Forms.DialogResult Result;
	public GroupViewModel SelectedGroup;

	public QuickCertificationList(RoomParam manual)
	{
		InitializeComponent();
		this.manual = manual;
		AvailableGroupList = new ObservableCollection<GroupViewModel>();
		// The list is built on Loaded rather than here, because the DataContext that LoadGroups
		// reads is taken at load time.
		Loaded += LoadSettings;
	}

	private void LoadSettings(object sender, RoutedEventArgs e)
	{
		LoadGroups();
	}

	private IGalriNorViewModel GalriNorViewModel => DataContext as IGalriNorViewModel;

	public ObservableCollection<GroupViewModel> AvailableGroupList { get; set; }

	private void LoadGroups()
	{
		if (GalriNorViewModel != null)
		{
			// The manual entry wraps a new Group, takes its name from the "Label_Manual" resource
			// and carries the RoomParam given to the constructor, and it is added first.
			GroupViewModel Manual = new GroupViewModel(new Group())
			{
				Name = TryFindResource("Label_Manual").ToString(),
				Group =
				{
					RoomParam = this.manual
				}
			};

			AvailableGroupList.Add(Manual);
			// Groups without a RoomParam, or whose roomType is "None", are left out of the list.
			foreach (GroupViewModel groupViewModel in GalriNorViewModel.Groups.Where(g => g.Group.RoomParam != null && g.Group.RoomParam.roomType != "None"))
			{
				AvailableGroupList.Add(groupViewModel);
			}
		}

		// Without a matching data context nothing is added, and the list is shown empty.
		GroupList.ItemsSource = AvailableGroupList;
	}

	private void OkButton_OnClick(object sender, RoutedEventArgs e)
	{
		// Pressing OK with nothing selected closes as Cancel and leaves SelectedGroup unchanged.
		if (GroupList.SelectedItem == null)
		{
			Result = System.Windows.Forms.DialogResult.Cancel;
		}
		else
		{
			Result = System.Windows.Forms.DialogResult.OK;
			SelectedGroup = GroupList.SelectedItem as GroupViewModel;
		}

		Close();
	}

	private void CancelButton_OnClick(object sender, RoutedEventArgs e)
	{
		Result = System.Windows.Forms.DialogResult.Cancel;
		Close();
	}

	private void OnGroupSelectionChanged(object sender, SelectionChangeEventArgs e)
	{
		// The OK button is enabled once any item has been selected; nothing here disables it
		// again.
		if (e?.AddedItems != null && e.AddedItems.Count > 0)
		{
			OkButton.IsEnabled = true;
		}
	}
}
