/*
 * Presents a certification's room parameters (type, airflow, class or grade, room status, area
 * units) as change-notifying properties that read from and write to the bound
 * CertificationViewModel's roomParam. When the DataContext changes, it moves the
 * CertificationTypeChanged subscription to the new view model and refreshes the controls, showing
 * or hiding each one by whether the view model's Validator offers options for it. The setters for
 * type, class and room status also rewrite the alarm high thresholds: they are copied from
 * CertAlarmLimits when the type is "EU GMP: 2022" and zeroed otherwise. The selection handlers
 * compare the location counts with MinimumSampleLocations, show an error dialog on a shortfall and
 * restore the previous value.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace QuaveTix.Views.ApexConfigView.Certifications.Settings
{
	public partial class CertificationSettingsGeneralPanel : System.ComponentModel.INotifyPropertyChanged
	{
		/// <summary>
		/// Read only by UpdateRoomStatus, so a change takes effect at the next UpdateControls call;
		/// when true, the room status controls stay hidden even if the Validator offers options.
		/// </summary>
		public bool HideRoomStatusOptions;
		private ViewModels.CertificationViewModel _viewModel;

		/// <summary>
		/// The item Content strings of both type lists are the values that ValidType and
		/// OnCertificationTypeSelectionChanged compare against; the second list splits EU GMP into
		/// 2022 and 2008 entries.
		/// </summary>
		public CertificationSettingsGeneralPanel()
		{
			InitializeComponent();
			// Subscribed before any DataContext arrives, so the first binding already hooks the
			// view model and refreshes the controls.
			DataContextChanged += OnDataContextChanged;
			CertificationTypeGalriNor23ComboBox.ItemsSource = new[]
				{
					new Telerik.Windows.Controls.RadComboBoxItem
						{
							Content = "None"
						},
					new Telerik.Windows.Controls.RadComboBoxItem
						{
							Content = "ISO 14644-1: 2015"
						},
					new Telerik.Windows.Controls.RadComboBoxItem
						{
							Content = "EU GMP"
						},
					new Telerik.Windows.Controls.RadComboBoxItem
						{
							Content = "ISO 14644-1: 1999"
						},
					new Telerik.Windows.Controls.RadComboBoxItem
						{
							Content = "FED 209E"
						},
				};

			CertificationTypeGalriNor24ComboBox.ItemsSource = new[]
				{
					new Telerik.Windows.Controls.RadComboBoxItem
						{
							Content = "None"
						},
					new Telerik.Windows.Controls.RadComboBoxItem
						{
							Content = "ISO 14644-1: 2015"
						},
					new Telerik.Windows.Controls.RadComboBoxItem
						{
							Content = "EU GMP: 2022"
						},
					new Telerik.Windows.Controls.RadComboBoxItem
						{
							Content = "EU GMP: 2008"
						},
					new Telerik.Windows.Controls.RadComboBoxItem
						{
							Content = "ISO 14644-1: 1999"
						},
					new Telerik.Windows.Controls.RadComboBoxItem
						{
							Content = "FED 209E"
						},
				};
		}

		private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
		{
			// Unsubscribing the old view model stops it from calling UpdateControls on this panel
			// after it is replaced.
			if (dependencyPropertyChangedEventArgs.OldValue is ViewModels.CertificationViewModel oldViewModel)
			{
				oldViewModel.CertificationTypeChanged -= ViewModelOnCertificationTypeChanged;
			}

			if (dependencyPropertyChangedEventArgs.NewValue is ViewModels.CertificationViewModel newViewModel)
			{
				viewModel = newViewModel;
				// Removing before adding keeps one subscription when the same view model instance
				// is assigned again.
				viewModel.CertificationTypeChanged -= ViewModelOnCertificationTypeChanged;
				viewModel.CertificationTypeChanged += ViewModelOnCertificationTypeChanged;

				UpdateControls();
			}
			else if (DataContext == null)
			{
				// Cleared only when the DataContext becomes null; a DataContext that is not a
				// CertificationViewModel leaves the previous view model in place.
				viewModel = null;
			}
		}

		public string CertificationType
		{
			// Yields null when there is no view model or no roomParam.
			get => viewModel?.Certification.roomParam?.roomType;
			set
			{
				if (string.Equals(CertificationType, value, StringComparison.Ordinal))
					return;

				// A null value skips the write but still raises PropertyChanged, so the bound
				// control re-reads the stored type; a non-null value needs a view model to be set.
				if (value != null
				    && value != viewModel.Certification.roomParam?.roomType)
				{
					if (!ValidType(value))
					{
						// On an invalid type nothing is stored, and the PropertyChanged raised
						// afterwards makes the binding show the unchanged stored type again.
						Helpers.TelerikRadWindowExt.ShowConfirmationDialogOverlay(new QuaveTix.Controls.ConfirmationDialog()
						{
							MessageText = (string)TryFindResource("Message_Error_Invalid_CertificationType")
						});
					}
					else
					{
						// The chained assignment keeps certificationType and roomParam.roomType
						// equal.
						viewModel.Certification.certificationType = viewModel.Certification.roomParam.roomType = value;
						if (value == "EU GMP: 2022")
						{
							// Indexes alarmHighThreshold by CertAlarmLimits positions, so the
							// threshold list must be at least that long; a null limit becomes 0,
							// e.g. limits [3520, null] give thresholds [3520, 0].
							for (int i = 0; i < viewModel.CertAlarmLimits.Count; i++)
							{
								viewModel.Certification.alarmParam.alarmHighThreshold[i] = viewModel.CertAlarmLimits[i] ?? 0d;
							}
						}
						else
						{
							// Any type other than "EU GMP: 2022" clears every threshold to 0.
							for (int i = 0; i < viewModel.Certification.alarmParam.alarmHighThreshold.Count; i++)
							{
								viewModel.Certification.alarmParam.alarmHighThreshold[i] = 0d;
							}
						}
					}
				}

				OnPropertyChanged();
			}
		}

		public string AirFlow
		{
			get => viewModel?.Certification.roomParam?.airflow;
			set
			{
				if (string.Equals(AirFlow, value, StringComparison.Ordinal))
					return;

				if (value != null
				    && value != viewModel.Certification.roomParam?.airflow)
				{
					viewModel.Certification.roomParam.airflow = value;
				}

				OnPropertyChanged();
			}
		}

		public string ClassOrGrade
		{
			get => viewModel?.Certification.roomParam?.classOrGrade;
			set
			{
				if (string.Equals(ClassOrGrade, value, StringComparison.Ordinal))
					return;

				if (value != null
				    && value != viewModel.Certification.roomParam?.classOrGrade)
				{
					viewModel.Certification.roomParam.classOrGrade = value;
					// Applies the same threshold rule as the CertificationType setter, using the
					// type already stored.
					if (CertificationType == "EU GMP: 2022")
					{
						for (int i = 0; i < viewModel.CertAlarmLimits.Count; i++)
						{
							viewModel.Certification.alarmParam.alarmHighThreshold[i] = viewModel.CertAlarmLimits[i] ?? 0d;
						}
					}
					else
					{
						for (int i = 0; i < viewModel.Certification.alarmParam.alarmHighThreshold.Count; i++)
						{
							viewModel.Certification.alarmParam.alarmHighThreshold[i] = 0d;
						}
					}
				}

				OnPropertyChanged();
			}
		}

		public string RoomStatus
		{
			get => viewModel?.Certification.roomParam?.roomStatus;
			set
			{
				if (string.Equals(RoomStatus, value, StringComparison.Ordinal))
					return;

				if (value != null
				    && value != viewModel.Certification.roomParam?.roomStatus)
				{
					viewModel.Certification.roomParam.roomStatus = value;
					// Applies the same threshold rule as the other setters, using the stored type.
					if (CertificationType == "EU GMP: 2022")
					{
						for (int i = 0; i < viewModel.CertAlarmLimits.Count; i++)
						{
							viewModel.Certification.alarmParam.alarmHighThreshold[i] = viewModel.CertAlarmLimits[i] ?? 0d;
						}
					}
					else
					{
						for (int i = 0; i < viewModel.Certification.alarmParam.alarmHighThreshold.Count; i++)
						{
							viewModel.Certification.alarmParam.alarmHighThreshold[i] = 0d;
						}
					}
				}

				OnPropertyChanged();
			}
		}

		public ViewModels.CertificationViewModel viewModel
		{
			get { return _viewModel; }
			private set
			{
				if (Equals(_viewModel, value))
					return;
				_viewModel = value;

				// After a view model swap, every property that reads through it is announced, so
				// all bindings refresh.
				OnPropertyChanged(nameof(CertificationType));
				OnPropertyChanged(nameof(AirFlow));
				OnPropertyChanged(nameof(ClassOrGrade));
				OnPropertyChanged(nameof(RoomStatus));
				OnPropertyChanged(nameof(AreaUnits));
				OnPropertyChanged();
			}
		}

		public string AreaUnits
		{
			get => viewModel?.Certification.roomParam?.areaUnits;
			set
			{
				if (string.Equals(AreaUnits, value, StringComparison.Ordinal))
					return;

				if (value != null
				    && value != viewModel.Certification.roomParam?.areaUnits)
				{
					// Only ft² and m² are converted, by the square-feet-per-square-metre factor,
					// e.g. 100 ft² becomes about 9.29 m²; any other pair of units only changes the
					// label.
					if (viewModel?.Certification.roomParam?.areaUnits == "ft²" && value == "m²")
					{
						viewModel.Certification.roomParam.area /= 10.76391041671;
						viewModel.Certification.roomParam.areaUnits = value;
					}
					else if (viewModel?.Certification.roomParam?.areaUnits == "m²" && value == "ft²")
					{
						// The reverse conversion multiplies, e.g. 10 m² becomes about 107.64 ft².
						viewModel.Certification.roomParam.areaUnits = value;
						viewModel.Certification.roomParam.area *= 10.76391041671;
					}
					else
						viewModel.Certification.roomParam.areaUnits = value;
				}

				OnPropertyChanged();
			}
		}

		/// <inheritdoc />
		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

		[Annotations.NotifyPropertyChangedInvocator]
		protected virtual void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
		{
			PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
		}

		private void UpdateAirflowControl()
		{
			// When the Validator or its airflow options are null, both the label and the combo box
			// are collapsed.
			var hideControl = viewModel?.Validator?.GetAirflowStatusOptions is null;
			AirFlowLabel.Visibility = hideControl ? Visibility.Collapsed : Visibility.Visible;
			AirFlowComboBox.Visibility = hideControl ? Visibility.Collapsed : Visibility.Visible;
			if (!hideControl)
			{
				// Each option becomes a Display/Value pair, and hyphens are replaced in the
				// resource key, e.g. "a-b" looks up "Airflow_Status_Option_a_b"; a missing
				// resource gives a null Display.
				AirFlowComboBox.ItemsSource = viewModel.Validator.GetAirflowStatusOptions
				                                           .Select(airflowStatusOption => new
				                                                                          {
					                                                                          Display = (string)TryFindResource($"Airflow_Status_Option_{airflowStatusOption.Replace("-", "_")}"),
					                                                                          Value = airflowStatusOption,
				                                                                          });
			}
		}

		private void UpdateControls()
		{
			UpdateGradeControl();

			UpdateAirflowControl();

			UpdateRoomStatus();

			UpdateRoomArea();
		}

		/// <summary>
		/// FED 209E needs at least two available locations and every other type needs one, e.g.
		/// with one location FED 209E is rejected while ISO 14644-1: 2015 is accepted.
		/// </summary>
		private bool ValidType(string certificationType)
		{
			if (certificationType == "FED 209E")
			{
				return viewModel.SelectedLocations.AvailableLocations.Count >= 2;
			}

			return viewModel.SelectedLocations.AvailableLocations.Count >= 1;
		}

		private void UpdateGradeControl()
		{
			var hideControl = viewModel?.Validator?.GetClassLabel is null;
			GradeOrClassLabel.Visibility = hideControl ? Visibility.Collapsed : Visibility.Visible;
			GradeOrClassComboBox.Visibility = hideControl ? Visibility.Collapsed : Visibility.Visible;

			if (!hideControl)
			{
				GradeOrClassLabel.Heading = viewModel.Validator.GetClassLabel;
				GradeOrClassComboBox.ItemsSource = viewModel.Validator.GetClassOptions;
				// Raised after ItemsSource is replaced, so the combo box selects the stored class
				// again.
				OnPropertyChanged(nameof(ClassOrGrade));
			}
		}

		private void UpdateRoomArea()
		{
			var hideControl = viewModel?.Validator?.GetRoomAreaUnitsOptions is null;
			AreaLabel.Visibility = hideControl ? Visibility.Collapsed : Visibility.Visible;
			AreaTextBox.Visibility = hideControl ? Visibility.Collapsed : Visibility.Visible;
			AreaUnitsComboBox.Visibility = hideControl ? Visibility.Collapsed : Visibility.Visible;

			if (!hideControl)
			{
				AreaUnitsComboBox.ItemsSource = viewModel.Validator.GetRoomAreaUnitsOptions;
			}
		}

		private void UpdateRoomStatus()
		{
			// Collapsed when the Validator offers no room status options or when
			// HideRoomStatusOptions is set.
			var hideControl = viewModel?.Validator?.RoomStatusOptions is null
			                  || HideRoomStatusOptions;

			RoomStatusLabel.Visibility = hideControl ? Visibility.Collapsed : Visibility.Visible;
			RoomStatusComboBox.Visibility = hideControl ? Visibility.Collapsed : Visibility.Visible;
			if (!hideControl)
			{
				RoomStatusComboBox.ItemsSource = viewModel.Validator.RoomStatusOptions
				                                          .Select(roomStatusOption => new
				                                                                      {
					                                                                      Display = (string)TryFindResource($"Room_Status_Option_{roomStatusOption.Replace("-", "_")}"),
					                                                                      Value = roomStatusOption,
				                                                                      });
				// Re-announced so the new item list shows the stored room status.
				OnPropertyChanged(nameof(RoomStatus));
			}
		}

		/// <summary>
		/// The argument is not used; every control is refreshed from the current view model.
		/// </summary>
		private void ViewModelOnCertificationTypeChanged(ViewModels.CertificationViewModel certificationViewModel)
		{
			UpdateControls();
		}

		private void GradeOrClassComboBox_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// The lifted comparison is false when viewModel is null, so nothing happens. With a
			// minimum of 5 and 3 available locations, the dialog shows and the previous class is
			// written straight to the model, bypassing ClassOrGrade and its threshold update.
			if (viewModel?.MinimumSampleLocations > viewModel?.SelectedLocations.AvailableLocations.Count)
			{
				Helpers.TelerikRadWindowExt.ShowConfirmationDialogOverlay(new QuaveTix.Controls.ConfirmationDialog
				{
					MessageText = (string)TryFindResource("Message_Error_Not_Enough_Locations")
				});
				if (e.RemovedItems?.Count == 1)
					viewModel.Certification.roomParam.classOrGrade = (string)e.RemovedItems[0];
			}
		}

		private void AreaTextBox_OnValueChanged(object sender, Telerik.Windows.Controls.RadRangeBaseValueChangedEventArgs e)
		{
			// A cleared box (null value) is stored as area 0.
			if (e.NewValue is null && viewModel != null)
				viewModel.Certification.roomParam.area = 0;
			// On a location shortfall the area is set back to the box's previous value, unless
			// there was none.
			if (viewModel?.MinimumSampleLocations > viewModel?.SelectedLocations.AvailableLocations.Count)
			{
				Helpers.TelerikRadWindowExt.ShowConfirmationDialogOverlay(new QuaveTix.Controls.ConfirmationDialog
				{
					MessageText = (string)TryFindResource("Message_Error_Not_Enough_Locations")
				});
				if (e.OldValue != null)
					viewModel.Certification.roomParam.area = (double)e.OldValue;
			}
		}

		private void OnCertificationTypeSelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// Returns early while no view model is bound or when the event carries no item lists.
			if (viewModel == null         //viewModel not loaded yet
			    || e.RemovedItems == null //not an actual change
			    || e.AddedItems == null)
			{
				return;
			}

			// An invalid type is undone by setting the combo box's selection back to the single
			// removed item; the model is not written here.
			if (e.AddedItems.Count > 0
			    && !ValidType((e.AddedItems[0] as Telerik.Windows.Controls.RadComboBoxItem).Content.ToString()))
			{
				if (sender is Telerik.Windows.Controls.RadComboBox cb
				    && e.RemovedItems.Count == 1)
				{
					cb.SelectedItem = e.RemovedItems[0];
				}
			}

			// This check counts the selected group's SelectedLocations rather than
			// AvailableLocations. On a shortfall it restores the previous type through the
			// CertificationType setter, which also recomputes the thresholds, and then re-runs
			// Validate.
			if (viewModel.MinimumSampleLocations > viewModel.SelectedGroup.SelectedLocations.Count)
			{
				Helpers.TelerikRadWindowExt.ShowConfirmationDialogOverlay(new QuaveTix.Controls.ConfirmationDialog
				                                                          {
					                                                          MessageText = (string)TryFindResource("Message_Error_Invalid_CertificationType")
				                                                          });

				if (e.RemovedItems.Count == 1)
					CertificationType = (e.RemovedItems[0] as Telerik.Windows.Controls.RadComboBoxItem).Content.ToString();

				viewModel.Validate();
			}
		}
	}
}
