/*
 * Shows the certifications of the IGalriNorViewModel that is its DataContext in a grid, with
 * adding, deleting, searching and tracking of the selected certification. New rows from the grid
 * are cancelled and routed to AddNewCertification, which creates the certification through the
 * view model, up to a cap of 500. A DataContext change switches validation off for the old view
 * model's certifications, switches it on for the new ones and selects the first certification.
 * SelectedItem is a dependency property whose setter raises PropertyChanged through
 * PropertyChangedNotificationInterceptor with the values before and after the change.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Input;
using BrivaTia.v200.Concretes;
using BrivaTia.v200.Enums;
using QuaveTix.Controls;
using QuaveTix.Helpers;
using QuaveTix.ViewModels;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;
using FilterOperator = Telerik.Windows.Data.FilterOperator;
using KeyEventArgs = System.Windows.Input.KeyEventArgs;
using MessageBox = System.Windows.Forms.MessageBox;

namespace QuaveTix.Views.ApexConfigView.Certifications
{
	public partial class CertificationPanel : INotifyPropertyChanged
	{
		public static readonly DependencyProperty SelectedItemProperty =
			DependencyProperty.Register("SelectedItem", typeof (object), typeof (CertificationPanel), new PropertyMetadata(default(object)));

		[field: NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged;

		public object SelectedItem
		{
			get { return GetValue(SelectedItemProperty); }
			set
			{
				// Setting the current value again does nothing, so no change notification is
				// raised.
				if (Equals(SelectedItem, value))
				{
					return;
				}

				// The value is read back after SetValue, so the notification carries what the
				// property actually holds.
				var before = SelectedItem;
				SetValue(SelectedItemProperty, value);
				var after = SelectedItem;

				OnPropertyChanged("SelectedItem", before, after);
			}
		}

		private IGalriNorViewModel GalriNorViewModel => DataContext as IGalriNorViewModel;

		public CertificationPanel()
		{
			InitializeComponent();
			CertificationsList.AddingNewDataItem += AddingNewDataItem;
			DataContextChanged += OnDataContextChanged;
		}

		private void AddingNewDataItem(object sender, GridViewAddingNewEventArgs e)
		{
			// The grid's own new row is cancelled so that every new certification is created by
			// the view model.
			e.Cancel = true;
			AddNewCertification();
		}

		private void AddNewCertification()
		{
			// With 499 certifications a new one is added; at 500, an error message is shown with
			// the limit filled in instead.
			if (GalriNorViewModel.Certifications.Count < 500)
			{
				var createCertification = GalriNorViewModel.CreateCertification();
				SelectedItem = createCertification;
				CertificationsList.ScrollIntoView(SelectedItem);
				// The new certification is selected, scrolled into view and put into edit mode so
				// the user can type at once.
				CertificationsList.BeginEdit();
			}
			else
			{
				var myconfirmationDialog = new ConfirmationDialog
				{
					MessageText = string.Format((string)TryFindResource("Message_Error_Max_Certifications"), 500)
				};
				myconfirmationDialog.ShowConfirmationDialogOverlay(null, false);
			}
		}

		private void LoadRoomSettings(CertificationViewModel currentCert, RoomParam roomSettings)
		{
			currentCert.Certification.roomParam.area = roomSettings.area;
			currentCert.Certification.roomParam.areaUnits = roomSettings.areaUnits;
			currentCert.Certification.roomParam.classOrGrade = roomSettings.classOrGrade;
			currentCert.Certification.roomParam.airflow = roomSettings.airflow;
			currentCert.Certification.roomParam.roomType = roomSettings.roomType;
			// certificationType takes the same value as the room type.
			currentCert.Certification.certificationType = roomSettings.roomType;
		}

		private void DeleteCertification(CertificationViewModel certificationViewModel)
		{
			GalriNorViewModel.DeleteCertification(certificationViewModel);

			// After the delete, the location grid gets a filter showing only rows whose Selected
			// is true, unless it has a filter already.
			if (!CertificationDetails.CertificationSettingsLocationPanel.SelectedLocationsGridView.FilterDescriptors.Any())
			{
				CertificationDetails.CertificationSettingsLocationPanel.SelectedLocationsGridView.FilterDescriptors
					.Add(new FilterDescriptor("Selected", FilterOperator.IsEqualTo, true));
			}
		}

		private void OnAdd(object sender, RoutedEventArgs e)
		{
			AddNewCertification();
		}

		private void OnDelete(object sender, RoutedEventArgs e)
		{
			if (CertificationsList.SelectedItems.Count == 0)
			{
				return;
			}

			// One selection shows the certification's name; three selections show "3" followed by
			// the certifications header resource.
			var certificationName = CertificationsList.SelectedItems.Count == 1
				? ((CertificationViewModel) CertificationsList.SelectedItems.Single()).CertificationName
				: $"{CertificationsList.SelectedItems.Count} {TryFindResource("Header_Certifications")}";

			var confirmationDialog = new ConfirmationDialog(MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, null)
			{
				MessageText = string.Format((string)TryFindResource("Message_Generic_Delete_Confirmation"), certificationName)
			};
			confirmationDialog.ShowConfirmationDialogOverlay(() =>
			{
				if (confirmationDialog.Result != DialogResult.Yes)
				{
					return;
				}

				// The selection is copied first, because deleting items changes SelectedItems
				// while the loop runs.
				foreach (var item in CertificationsList.SelectedItems.ToList())
				{
					DeleteCertification(item as CertificationViewModel);
				}
			}, false);
		}

		private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
		{
			var oldViewModel = dependencyPropertyChangedEventArgs.OldValue as IGalriNorViewModel;
			if (oldViewModel != null)
			{
				foreach (var certificationViewModel in oldViewModel.Certifications)
				{
					certificationViewModel.EnableValidation = false;
				}
			}

			var newViewModel = dependencyPropertyChangedEventArgs.NewValue as IGalriNorViewModel;
			if (newViewModel != null)
			{
				foreach (var certificationViewModel in newViewModel.Certifications)
				{
					certificationViewModel.EnableValidation = true;
				}
			}

			// GalriNorViewModel reads DataContext, which already holds the new value, so this
			// picks the new list's first certification, or null when it is empty or absent.
			SelectedItem = GalriNorViewModel?.Certifications?.FirstOrDefault();
		}

		private void CertificationsList_OnKeyDown(object sender, KeyEventArgs e)
		{
			GalriNorViewModelBase galriNorViewModelBase = DataContext as GalriNorViewModelBase;

			if (e.Key == Key.Enter)
			{
				CertificationViewModel myCertification = SelectedItem as CertificationViewModel;
				// Enter adds a new certification only when the selected one is valid and is the
				// last in the list.
				if (myCertification != null && myCertification.CertificationValid)
				{
					if (myCertification == galriNorViewModelBase?.Certifications.Last())
					{
						AddNewCertification();
					}
				}
			}
		}

		private void GroupsSearchText_OnTextChanged(object sender, TextChangedEventArgs e)
		{
			var textBox = e.OriginalSource as Telerik.Windows.Controls.RadWatermarkTextBox;
			string searchTerm = textBox?.Text;
			(Telerik.Windows.Controls.RadGridViewCommands.SearchByText as RoutedUICommand)?.Execute(searchTerm, CertificationsList);
		}

		protected void OnPropertyChanged(string propertyName)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}

		protected void OnPropertyChanged(string propertyName, object before, object after)
		{
			// The interceptor receives the notifying callback together with the property name and
			// the old and new values.
			PropertyChangedNotificationInterceptor.Intercept(this, () => OnPropertyChanged(propertyName), propertyName, before, after);
		}
	}
}
