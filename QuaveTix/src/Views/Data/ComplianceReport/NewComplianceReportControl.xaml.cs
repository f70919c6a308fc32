/*
 * Edits a compliance report taken from the DataContext inside an overlay. It fills the group and
 * location pickers from distinct sample values and restores the report's saved selections once the
 * control has loaded. Each change to a certification setting runs UpdateControls. That method
 * picks a clean-room standard from the certification type and loads its class, airflow, area, unit
 * and room status options into the controls. It also coerces report values that the standard does
 * not offer and merges the report's alarm limits with the standard's defaults. IsFirstLoaded holds
 * updates back until Loaded, and IsUpdatingControls blocks re-entry. OK validates the report,
 * writes the selections back as comma-joined text, converts the dates to UTC, sets Result and
 * hides the overlay.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using BrivaTia.v200.Concretes;
using QuaveTix.CleanRoomStandards;
using QuaveTix.Helpers;
using QuaveTix.ViewModels;
using Database.Model;
using Microsoft.EntityFrameworkCore.Internal;
using Telerik.Windows.Controls;
using ConfirmationDialog = QuaveTix.Controls.ConfirmationDialog;

#endregion

namespace QuaveTix.Views.Data.ComplianceReport
{
    public partial class NewComplianceReportControl : UserControl, INotifyPropertyChanged
    {
        #region Constructors

        public NewComplianceReportControl()
        {
            InitializeComponent();

            this.Loaded += OnLoaded;

            // The context is disposed when the constructor ends, so each query is materialized
            // with ToList inside this scope.
            using var configDbContext = new ConfigDbContext();

            // Distinct runs in the database query, while null removal and ordering happen in
            // memory; for example "B", null, "A", "A" becomes ["A", "B"].
            GroupsComboBox.ItemsSource = configDbContext.Samples
                .Select(sample => sample.GroupName)
                .Distinct()
                .ToList()
                .Where(i => i != null)
                .OrderBy(i => i)
                .ToList();

            LocationsComboBox.ItemsSource = configDbContext.Samples
                .Select(sample => sample.LocationName)
                .Distinct()
                .ToList()
                .Where(i => i != null)
                .OrderBy(i => i)
                .ToList();
        }

        #endregion

        #region Properties

        /// <summary>
        /// DataContext must hold a ComplianceReport by the time Loaded fires, because OnLoaded and
        /// UpdateControls read this property directly.
        /// </summary>
        private Database.Model.ComplianceReport ComplianceReport => DataContext as Database.Model.ComplianceReport;

        /// <summary>
        /// Read-only mode is derived from EditControls being disabled. In that mode, selection
        /// changes keep the stored alarm limits, and newly built channels start disabled.
        /// </summary>
        private bool IsReadOnly => !EditControls.IsEnabled;

        #endregion

        #region Methods

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // This must be set before UpdateControls runs, because UpdateControls returns at once
            // while the flag is false; selection events raised before load are therefore ignored.
            IsFirstLoaded = true;
            // Passing false keeps the alarm limits already stored on the report when the form
            // opens.
            UpdateControls(false);

            if (!string.IsNullOrWhiteSpace(ComplianceReport.SampleGroupsCsv))
            {
                // The split reverses the comma join done in OkButton_OnClick.
                foreach (var group in ComplianceReport.SampleGroupsCsv.Split(','))
                {
                    GroupsComboBox.SelectedItems.Add(group);
                }
            }

            if (!string.IsNullOrWhiteSpace(ComplianceReport.SampleLocationsCsv))
            {
                foreach (var location in ComplianceReport.SampleLocationsCsv.Split(','))
                {
                    LocationsComboBox.SelectedItems.Add(location);
                }
            }
        }

        private void CertificationTypeComboBox_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Changing the type, class or room status in an editable form passes true, which
            // discards the stored alarm limits and rebuilds them from defaults; airflow, area and
            // unit changes below pass false and keep them.
            UpdateControls(!IsReadOnly);
        }

        private void GradeOrClassComboBox_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            UpdateControls(!IsReadOnly);
        }

        private void RoomStatusComboBox_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            UpdateControls(!IsReadOnly);
        }

        private void AirFlowComboBox_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            UpdateControls(false);
        }

        private void RoomArea_OnValueChanged(object sender, RadRangeBaseValueChangedEventArgs e)
        {
            UpdateControls(false);
        }

        private void AreaUnitsComboBox_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            UpdateControls(false);
        }

        private void UpdateControls(bool resetCustomAlarmLimits)
        {
            if (!IsFirstLoaded)
            {
                return;
            }

            // Assigning ItemsSource and calling UpdateTarget below can raise the SelectionChanged
            // handlers, which call back into this method; the flag turns those nested calls into
            // no-ops.
            if (IsUpdatingControls)
            {
                return;
            }

            IsUpdatingControls = true;

            // Snapshot of the report's current room settings, handed to the standard's
            // constructor.
            var roomParam = new RoomParam
            {
                roomType = ComplianceReport.CertificationType,
                classOrGrade = ComplianceReport.CertificationClassOrGrade,
                area = ComplianceReport.RoomArea,
                areaUnits = ComplianceReport.RoomAreaUnits,
                roomStatus = ComplianceReport.RoomStatus,
                airflow = ComplianceReport.RoomAirFlow
            };

            CertBase cleanRoomStandard;
            
            // The type must match one of these strings exactly. Any other value, including null,
            // throws NotSupportedException.
            switch (ComplianceReport.CertificationType)
            {
                case "ISO 14644-1: 2015":
                    cleanRoomStandard = new Iso146441_2015(roomParam, null, null, null, null, null);
                    break;
                case "ISO 14644-1: 1999":
                    cleanRoomStandard = new Iso146441(roomParam, null, null, null, null, null);
                    break;
                case "EU GMP":
                    cleanRoomStandard = new EuGmp(roomParam, null, null, null, null, null);
                    break;
                case "EU GMP: 2022":
                    cleanRoomStandard = new EuGmp2022(roomParam, null, null, null, null, null);
                    break;
                case "FED 209E":
                    cleanRoomStandard = new Fed209E(roomParam, null, null, null, null, null);
                    break;
                default:
                    throw new NotSupportedException("New certification type needs to be implemented");
            }

             GradeOrClassLabel.Heading = cleanRoomStandard.GetClassLabel;

            GradeOrClassComboBox.ItemsSource = cleanRoomStandard.GetClassOptions;

            // When the current class is not among the options, it is replaced by the first option,
            // or null if there are none. The entity and roomParam are updated together, and
            // UpdateTarget pushes the new value into the combo box.
            if (!cleanRoomStandard.GetClassOptions.Contains(ComplianceReport.CertificationClassOrGrade))
            {
                ComplianceReport.CertificationClassOrGrade = roomParam.classOrGrade = cleanRoomStandard.GetClassOptions.FirstOrDefault();
                BindingOperations.GetBindingExpression(GradeOrClassComboBox, Selector.SelectedValueProperty)
                    .UpdateTarget();
            }
            else if (roomParam.classOrGrade != ComplianceReport.CertificationClassOrGrade)
            {
                roomParam.classOrGrade = ComplianceReport.CertificationClassOrGrade;
            }

            var airflowStatusOptions = cleanRoomStandard.GetAirflowStatusOptions;
            // A null option list means the standard has no airflow setting, so the label and combo
            // box are collapsed instead of filled.
            if (airflowStatusOptions != null)
            {
                AirFlowLabel.Visibility = Visibility.Visible;
                AirFlowComboBox.Visibility = Visibility.Visible;
                // Each item pairs the display text from resources with the raw option value. The
                // resource key swaps hyphens for underscores.
                AirFlowComboBox.ItemsSource = airflowStatusOptions
                    .Select(airflowStatusOption => new
                    {
                        Heading = (string)TryFindResource($"Airflow_Status_Option_{airflowStatusOption.Replace("-", "_")}"),
                        airflowStatusOption
                    });
            }
            else
            {
                AirFlowLabel.Visibility = Visibility.Collapsed;
                AirFlowComboBox.Visibility = Visibility.Collapsed;
            }

            // N3 gives three decimals using the current culture, and the spin box limits are set
            // to the same range.
            LabelArea.SubHeading = $"({cleanRoomStandard.MinRoomArea:N3} - {cleanRoomStandard.MaxRoomArea:N3})";
            AreaNumericUpDown.Minimum = cleanRoomStandard.MinRoomArea;
            AreaNumericUpDown.Maximum = cleanRoomStandard.MaxRoomArea;

            AreaUnitsComboBox.ItemsSource = cleanRoomStandard.GetRoomAreaUnitsOptions;

            // For example, the status "in-operation" takes its text from resource
            // "Room_Status_Option_in_operation".
            RoomStatusComboBox.ItemsSource =
                cleanRoomStandard.RoomStatusOptions.Select(roomStatusOption => new
                {
                    Heading = (string)TryFindResource($"Room_Status_Option_{roomStatusOption.Replace("-", "_")}"),
                    roomStatusOption
                });

            // Same coercion as for the class: an unsupported room status falls back to the first
            // option, and the combo box is refreshed.
            if (!cleanRoomStandard.RoomStatusOptions.Contains(ComplianceReport.RoomStatus))
            {
                ComplianceReport.RoomStatus = roomParam.roomStatus = cleanRoomStandard.RoomStatusOptions.FirstOrDefault();
                BindingOperations.GetBindingExpression(RoomStatusComboBox, Selector.SelectedValueProperty)
                    .UpdateTarget();
            }

            string gradeOrClass;
            // The pattern also matches any subclass of EuGmp, while the tooltip checks below
            // compare exact types. The lookup key found here indexes AlarmLimits and selects the
            // tooltip footer.
            if (cleanRoomStandard is EuGmp euGmp)
            {
                gradeOrClass = euGmp.GetGradeLookupWithRoomStatus();
            }
            else
            {
                gradeOrClass = cleanRoomStandard.GetGradeLookup();
            }

            if (resetCustomAlarmLimits)
            {
                ComplianceReport.CertificationAlarmLimits = null;
            }

            // A reset or missing list becomes empty, so the merge below always has a list to
            // search.
            if (ComplianceReport.CertificationAlarmLimits == null)
            {
                ComplianceReport.CertificationAlarmLimits = new List<CertificationAlarmLimit>();
            }

            // If the standard has no entry for this key, the report's limits stay as they are,
            // which is empty after a reset.
            if (cleanRoomStandard.AlarmLimits.ContainsKey(gradeOrClass))
            {
                // The standard's particle sizes for this grade define the channels. An existing
                // limit with the same ChannelSize string is reused; otherwise a default is built.
                // Stored channels whose size is not among the keys are dropped.
                ComplianceReport.CertificationAlarmLimits = cleanRoomStandard.AlarmLimits[gradeOrClass].Keys
                    .Select(particleSize =>
                    {
                        var certificationAlarmLimit = ComplianceReport.CertificationAlarmLimits?.FirstOrDefault(
                                certificationAlarmLimit => certificationAlarmLimit.ChannelSize == particleSize) ?? new CertificationAlarmLimit
                            {
                                ChannelSize = particleSize,
                                AlarmLimit = cleanRoomStandard.GetAlarmLimit(particleSize),
                                IsEnabled = !IsReadOnly &&
                                            cleanRoomStandard.IsChannelEnabledByDefault(particleSize),
                                IsEditable = cleanRoomStandard.IsAlarmLimitEditable(particleSize),
                                ChannelIsToggleEnabled = cleanRoomStandard.IsChannelToggleEnabled(particleSize)
                            };
                        return certificationAlarmLimit;
                    })
                    .OrderBy(
                        certificationAlarmLimit =>
                            double.TryParse(certificationAlarmLimit.ChannelSize, NumberStyles.Any, CultureInfo.InvariantCulture, out var channelSize)
                                ? channelSize
                                : Double.NaN).ToList();

                // Reused limits that carry no value are filled in with the standard's default for
                // their channel.
                foreach (var certificationAlarmLimit in ComplianceReport.CertificationAlarmLimits.Where(
                    certificationAlarmLimit => !certificationAlarmLimit.AlarmLimit.HasValue))
                {
                    certificationAlarmLimit.AlarmLimit =
                        cleanRoomStandard.GetAlarmLimit(certificationAlarmLimit.ChannelSize);
                }
            }

            // set tool tip text
            var toolTip = $"{TryFindResource("Tooltip_Particle_Sizes")}";

            // Only the exact EuGmp type gets the extra particle-size note. EuGmp2022 gets a footer
            // for grades "A" or "B-AR", or for grade "D" in operation.
            if (cleanRoomStandard.GetType() == typeof(EuGmp))
            {
                toolTip += $"\r\n{TryFindResource("Tooltip_Particle_Sizes_EU_GMP_2008")}";
            }
            else if (cleanRoomStandard.GetType() == typeof(EuGmp2022) && (gradeOrClass == "A" || gradeOrClass == "B-AR"))
            {
                toolTip += $"\r\n{TryFindResource("Footer_EU_GMP_2022_Custom_Alarm_Limit")}";
            }
            else if (cleanRoomStandard is EuGmp2022 && gradeOrClass == "D" &&
                     ComplianceReport.RoomStatus == "in-operation")
            {
                toolTip += $"\r\n{TryFindResource("Footer_EU_GMP_2022_Grade_D")}";
            }

            CertificationAlarmLimitsToolTip.Message = toolTip;

            // The guard is released here, so the next selection change can rebuild the controls
            // again.
            IsUpdatingControls = false;
        }

        #endregion

        #region Properties

        private bool isFirstLoaded;
        /// <summary>
        /// Like the other properties here, the setter does nothing when the value is unchanged and
        /// otherwise reports the old and new values.
        /// </summary>
        private bool IsFirstLoaded
        {
            get => isFirstLoaded;
            set
            {
                if (isFirstLoaded == value) return;
                var __previous = IsFirstLoaded;
                isFirstLoaded = value;
                var __current = IsFirstLoaded;
                OnPropertyChanged(nameof(IsFirstLoaded), __previous, __current);
            }
        }

        private bool isUpdatingControls;
        private bool IsUpdatingControls
        {
            get => isUpdatingControls;
            set
            {
                if (isUpdatingControls == value) return;
                var __previous = IsUpdatingControls;
                isUpdatingControls = value;
                var __current = IsUpdatingControls;
                OnPropertyChanged(nameof(IsUpdatingControls), __previous, __current);
            }
        }

        private string title;
        public string Title
        {
            get => title;
            set
            {
                if (string.Equals(title, value, StringComparison.Ordinal)) return;
                var __previous = Title;
                title = value;
                var __current = Title;
                OnPropertyChanged(nameof(Title), __previous, __current);
            }
        }

        #endregion

        #region Properties

        private MessageBoxResult result;

        /// <summary>
        /// Starts as MessageBoxResult.None and becomes OK or Cancel only through the two buttons.
        /// Callers read it after the overlay is hidden.
        /// </summary>
        public MessageBoxResult Result
        {
            get => result;
            private set
            {
                if (result == value) return;
                var __previous = Result;
                result = value;
                var __current = Result;
                OnPropertyChanged(nameof(Result), __previous, __current);
            }
        }

        #endregion

        #region Methods

        private void OkButton_OnClick(object sender, RoutedEventArgs e)
        {
            // At least one channel must be enabled. An empty list also fails this test and shows
            // the error without closing.
            if (!ComplianceReport.CertificationAlarmLimits.Any(certificationAlarmLimit => certificationAlarmLimit.IsEnabled))
            {
                var confirmationDialog = new ConfirmationDialog
                {
                    MessageText = (string)TryFindResource("Message_Error_Select_Channels")
                };

                confirmationDialog.ShowConfirmationDialogOverlay();

                return;
            }

            // The dates are compared only when both are set; an open-ended range passes.
            if (ComplianceReport.DataStartDate.HasValue
                && ComplianceReport.DataEndDate.HasValue
                && ComplianceReport.DataStartDate.Value > ComplianceReport.DataEndDate.Value)
            {
                var confirmationDialog = new ConfirmationDialog
                {
                    MessageText = (string)TryFindResource("Message_Error_Start_Date_After_End_Date")
                };

                confirmationDialog.ShowConfirmationDialogOverlay();

                return;
            }

            // An empty selection is stored as null rather than an empty string. OnLoaded treats
            // both alike through IsNullOrWhiteSpace.
            ComplianceReport.SampleGroupsCsv = GroupsComboBox.SelectedItems.Any()
                    ? string.Join(",", GroupsComboBox.SelectedItems.Cast<string>())
                    : null;
            
            ComplianceReport.SampleLocationsCsv = LocationsComboBox.SelectedItems.Any()
                    ? string.Join(",", LocationsComboBox.SelectedItems.Cast<string>())
                    : null;

            // ToUniversalTime treats a value of Unspecified kind as local time. The conversion
            // happens only after validation succeeds.
            if (ComplianceReport.DataStartDate.HasValue)
            {
                ComplianceReport.DataStartDate = ComplianceReport.DataStartDate.Value.ToUniversalTime();
            }

            if (ComplianceReport.DataEndDate.HasValue)
            {
                ComplianceReport.DataEndDate = ComplianceReport.DataEndDate.Value.ToUniversalTime();
            }

            // Result is set before the overlay hides, so code waiting on the overlay sees the
            // outcome.
            Result = MessageBoxResult.OK;

            this.HideOverlay();
        }

        #endregion

        private void ButtonCancel_OnClick(object sender, RoutedEventArgs e)
        {
            // Cancel skips validation and leaves the edited report values as they are.
            Result = MessageBoxResult.Cancel;

            this.HideOverlay();
        }

        public event PropertyChangedEventHandler? PropertyChanged;
        protected void NotifyPropertyChanged(string propertyName) =>
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

        protected void OnPropertyChanged(string propertyName, object? before, object? after)
        {
            // The interceptor receives a callback that raises PropertyChanged, together with the
            // property name and the before and after values.
            PropertyChangedNotificationInterceptor.Intercept(this, () => NotifyPropertyChanged(propertyName), propertyName, before, after);
        }
    }
}
