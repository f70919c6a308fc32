/*
 * Lists compliance reports from the config database in a grid, lets the user add, copy, view or
 * delete them, and previews the selected report's PDF. On load the ComplianceReports collection is
 * filled from an untracked query. Add and copy build an unsaved record and show it in a
 * NewComplianceReportControl overlay. On OK they run document and PDF generation on a background
 * task, then save the record with an audit entry and reload the list. Delete confirms first, then
 * removes the row and logs it, and selection changes drive the Copy button and the PDF preview.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Database.Model;
using Microsoft.EntityFrameworkCore;
using Telerik.Windows.Controls;
using QuaveTix.Authentication;
using QuaveTix.Controls;
using QuaveTix.Helpers;
using BrivaTia.v200.Concretes;
using QuaveTix.ViewModels;
using Telerik.Windows.Controls.GridView;
using System.Windows.Controls;

namespace QuaveTix.Views.Data.ComplianceReport
{
    public partial class ComplianceReportPanel : INotifyPropertyChanged
    {
        /// <summary>
        /// Grid source; replacing the whole collection raises a change notification through the
        /// interceptor overload with the old and new collections.
        /// </summary>
        public ObservableCollection<Database.Model.ComplianceReport> ComplianceReports
        {
            get => _complianceReports;
            set
            {
                // The static Equals is true for the same reference or both null, so reassigning
                // the same collection raises nothing, while a freshly built collection always
                // notifies.
                if (Equals(_complianceReports, value)) return;

                var before = ComplianceReports;
                _complianceReports = value;
                var after = ComplianceReports;

                OnPropertyChanged(nameof(ComplianceReports), before, after);
            }
        }

        public ComplianceReportPanel()
        {
            InitializeComponent();
            // The query is deferred until the control is loaded, and it runs again each time
            // Loaded fires.
            Loaded += OnLoaded;
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            using (var db = new ConfigDbContext())
            {
                // The ObservableCollection constructor enumerates the query while the context is
                // still open; AsNoTracking leaves the rows detached, so each later save or delete
                // uses a new context.
                ComplianceReports = new ObservableCollection<Database.Model.ComplianceReport>(db.ComplianceReports.AsNoTracking());
            }
        }

        private void OnAdd(object sender, RoutedEventArgs e)
        {
            AddComplianceReport();
        }

        private void ComplianceReportsGridView_OnKeyDown(object sender, KeyEventArgs e)
        {
            // Enter opens the selected report read-only, or starts a new report when nothing is
            // selected.
            if (e.Key != Key.Return) return;
            if (ComplianceReportsGridView.SelectedItem != null) ViewComplianceReportDetails();
            else AddComplianceReport();
        }

        private void OnEdit(object sender, RoutedEventArgs e)
        {
            ViewComplianceReportDetails();
        }

        private void AddComplianceReport()
        {
            // Certification fields are seeded from a fresh empty certification, with class or
            // grade forced to "1".
            var lorledorCertification = Certification.CreateNewEmptyCertification(null, 0);
            lorledorCertification.roomParam.classOrGrade = "1";
            var complianceReport = new Database.Model.ComplianceReport
            {
                Name = "Report",
                CertificationType = lorledorCertification.certificationType,
                CertificationClassOrGrade = lorledorCertification.roomParam.classOrGrade,
                RoomArea = lorledorCertification.roomParam.area,
                RoomAreaUnits = lorledorCertification.roomParam.areaUnits,
                RoomStatus = lorledorCertification.roomParam.roomStatus,
                RoomAirFlow = lorledorCertification.roomParam.airflow,
                CreatedByUsername = AuthenticationService.Current.AuthenticatedUsername,
                CreatedOn = DateTime.UtcNow,
                GeneratedFrom = ComplianceReportGeneratedFrom.ComplianceReportCreator.ToString()
            };

            // The control's DataContext is the unsaved record itself, and that same instance is
            // later generated, saved and selected.
            var newComplianceReportControl = new NewComplianceReportControl
            {
                Title = TryFindResource("Label_New_Compliance_Report")?.ToString(),
                DataContext = complianceReport
            };

            // show window and wait for user to hit "OK" to refresh the grid
            newComplianceReportControl.ShowOverlay(async () =>
            {
                // Any result other than OK discards the record, so nothing is written to the
                // database.
                if (newComplianceReportControl.Result != MessageBoxResult.OK) return;

                var lorledorProgressBar = new LorledorProgressBar()
                {
                    ProgressLabel = (string)TryFindResource("Label_Creating_Compliance_Report"),
                    ProgressBar = { IsIndeterminate = true },
                };
                // An indeterminate overlay stays up while generation runs, because its duration is
                // unknown.
                lorledorProgressBar.ShowOverlay();

                try
                {
                    // Building the document and writing the PDF both happen on a thread-pool task
                    // so the UI stays responsive while the callback awaits it.
                    await Task.Run(() => QuaveTix.ComplianceReport.GenerateComplianceReportPdf(complianceReport, QuaveTix.ComplianceReport.GenerateComplianceReportDocument(complianceReport)));
                }
                catch (Exception)
                {
                    // On any generation exception the overlay is hidden, a failure message is
                    // shown, and the callback returns before saving, so a failed report leaves no
                    // row and no audit entry.
                    lorledorProgressBar.HideOverlay();
                    new ConfirmationDialog { MessageText = (string)TryFindResource("Message_Compliance_Report_Creation_Fail") }.ShowConfirmationDialogOverlay();
                    return;
                }

                lorledorProgressBar.HideOverlay();

                // The new row and its audit entry are given the same context, and a single
                // SaveChanges writes them together.
                using (var db = new ConfigDbContext())
                {
                    db.ComplianceReports.Add(complianceReport);
                    DatabaseHelper.Record(new Database.Model.AuditLog
                    {
                        Identifier = string.Format(TryFindResource("AuditLog_Compliance_Report_Created") as string, $"{complianceReport.Name} ({complianceReport.CertificationType})"),
                        Username = AuthenticationService.Current.AuthenticatedUsername,
                        CreatedOn = DateTime.UtcNow
                    }, db);
                    db.SaveChanges();

                    // refresh and select this compliance report
                    ComplianceReports = new ObservableCollection<Database.Model.ComplianceReport>(db.ComplianceReports.AsNoTracking());
                    // This relies on SaveChanges having filled ComplianceReportId; Single throws
                    // if the reloaded list has no match or more than one. Setting the selection
                    // also triggers the selection handler, which loads the PDF preview.
                    ComplianceReportsGridView.SelectedItem = ComplianceReports.Single(c => c.ComplianceReportId == complianceReport.ComplianceReportId);
                }
            });
        }

        private void ViewComplianceReportDetails()
        {
            // Nothing happens without a selected report.
            if (!(ComplianceReportsGridView.SelectedItem is Database.Model.ComplianceReport complianceReport)) return;

            // The view is read-only: edit controls are disabled and the record is never saved
            // back.
            var newComplianceReportControl = new NewComplianceReportControl
            {
                Title = TryFindResource("Label_Compliance_Report")?.ToString(),
                DataContext = complianceReport,
                EditControls = {IsEnabled = false}
            };

            // we don't save the record anyway, so we only need a close button
            newComplianceReportControl.ButtonCancel.Visibility = Visibility.Collapsed;

            // NOTE: we don't care what the result is here
            newComplianceReportControl.ShowOverlay();
        }

        /// <summary>
        /// Starts a new report prefilled from the selected one; like add, it is only stored after
        /// OK and successful generation.
        /// </summary>
        private void Copy_OnClick(object sender, RoutedEventArgs e)
        {
            if (!(ComplianceReportsGridView.SelectedItem is Database.Model.ComplianceReport complianceReport)) return;

            // ToList gives the copy its own limits list (the limit objects are shared) and keeps
            // null when the source has none. The name is cut to 64 characters after " - Copy" is
            // appended: a 60-character name becomes 67 characters and is trimmed to 64, so the
            // suffix reads " - C".
            var copyComplianceReport = new Database.Model.ComplianceReport
            {
                Name = complianceReport.Name + " - Copy",
                CertificationType = complianceReport.CertificationType,
                CertificationClassOrGrade = complianceReport.CertificationClassOrGrade,
                RoomArea = complianceReport.RoomArea,
                RoomAreaUnits = complianceReport.RoomAreaUnits,
                RoomStatus = complianceReport.RoomStatus,
                RoomAirFlow = complianceReport.RoomAirFlow,
                CertificationAlarmLimits = complianceReport.CertificationAlarmLimits?.ToList(),
                SampleGroupsCsv = complianceReport.SampleGroupsCsv,
                SampleLocationsCsv = complianceReport.SampleLocationsCsv,
                DataStartDate = complianceReport.DataStartDate,
                DataEndDate = complianceReport.DataEndDate,
                CreatedByUsername = AuthenticationService.Current.AuthenticatedUsername,
                CreatedOn = DateTime.UtcNow,
                GeneratedFrom = ComplianceReportGeneratedFrom.ComplianceReportCreator.ToString()
            };

            // make sure the name is <= 64 chars after appending " - Copy"
            if (copyComplianceReport.Name.Length > 64) copyComplianceReport.Name = copyComplianceReport.Name.Substring(0, 64);

            var newComplianceReportControl = new NewComplianceReportControl
            {
                Title = TryFindResource("Label_Copy_Compliance_Report")?.ToString(),
                DataContext = copyComplianceReport
            };

            // show window and wait for user to hit "OK" to refresh the grid
            newComplianceReportControl.ShowOverlay(async () =>
            {
                // Same confirm, generate, save and reselect sequence as for a new report, applied
                // to the copy.
                if (newComplianceReportControl.Result != MessageBoxResult.OK) return;

                var lorledorProgressBar = new LorledorProgressBar()
                {
                    ProgressLabel = (string)TryFindResource("Label_Creating_Compliance_Report"),
                    ProgressBar = { IsIndeterminate = true },
                };
                lorledorProgressBar.ShowOverlay();

                try
                {
                    // Generation runs off the UI thread; a throw skips saving entirely.
                    await Task.Run(() => QuaveTix.ComplianceReport.GenerateComplianceReportPdf(copyComplianceReport, QuaveTix.ComplianceReport.GenerateComplianceReportDocument(copyComplianceReport)));
                }
                catch (Exception)
                {
                    lorledorProgressBar.HideOverlay();
                    new ConfirmationDialog { MessageText = (string)TryFindResource("Message_Compliance_Report_Creation_Fail") }.ShowConfirmationDialogOverlay();
                    return;
                }

                lorledorProgressBar.HideOverlay();

                using (var db = new ConfigDbContext())
                {
                    // The copy is inserted as a new row in the same save as its audit entry.
                    db.ComplianceReports.Add(copyComplianceReport);
                    DatabaseHelper.Record(new Database.Model.AuditLog
                    {
                        Identifier = string.Format(TryFindResource("AuditLog_Compliance_Report_Created") as string, $"{copyComplianceReport.Name} ({copyComplianceReport.CertificationType})"),
                        Username = AuthenticationService.Current.AuthenticatedUsername,
                        CreatedOn = DateTime.UtcNow
                    }, db);
                    db.SaveChanges();

                    // refresh and select this compliance report
                    ComplianceReports = new ObservableCollection<Database.Model.ComplianceReport>(db.ComplianceReports.AsNoTracking());
                    // Selecting the saved copy loads its PDF through the selection handler.
                    ComplianceReportsGridView.SelectedItem = ComplianceReports.Single(c => c.ComplianceReportId == copyComplianceReport.ComplianceReportId);
                }
            });
        }

        private void OnDelete(object sender, RoutedEventArgs e)
        {

            // Delete needs a selected report.
            if (!(ComplianceReportsGridView.SelectedItem is Database.Model.ComplianceReport selectedComplianceReport)) return;

            var confirmationDialog = new ConfirmationDialog(System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Asterisk)
            {
                MessageText = string.Format(TryFindResource("Message_Generic_Delete_Confirmation") as string, selectedComplianceReport.Name)
            };

            confirmationDialog.ShowConfirmationDialogOverlay(() =>
            {
                // Only an OK result deletes; cancel leaves the database and grid unchanged.
                if (confirmationDialog.Result != System.Windows.Forms.DialogResult.OK) return;

                using (var db = new ConfigDbContext())
                {
                    // The grid item is untracked, so Remove attaches it to this context in the
                    // Deleted state and SaveChanges deletes it by key.
                    db.ComplianceReports.Remove(selectedComplianceReport);

                    // FindResource throws when the key is missing, unlike the TryFindResource
                    // calls used elsewhere.
                    DatabaseHelper.Record(new Database.Model.AuditLog
                    {
                        Identifier = string.Format(FindResource("AuditLog_Compliance_Report_Deleted") as string, $"{selectedComplianceReport.Name} ({selectedComplianceReport.CertificationType})"),
                        Username = AuthenticationService.Current.AuthenticatedUsername,
                        CreatedOn = DateTime.UtcNow
                    }, db);

                    // The delete and its audit entry are saved together. The grid collection is
                    // then updated in place by reference, which works because the selection is the
                    // instance held in that collection.
                    db.SaveChanges();

                    // refresh
                    ComplianceReports.Remove(selectedComplianceReport);
                }
            }, false);
        }

        /// <summary>
        /// The Copy button is located by its "CopyButton" tag among the header's StackPanel
        /// children; every child must be a RadButton, because Cast throws on any other element.
        /// </summary>
        private void ComplianceReportsGridView_OnSelectionChanged(object sender, SelectionChangeEventArgs e)
        {
            // enable Copy button only when something is selected
            var copyButton = (LorledorPanelHeader.AdditionalContent as StackPanel)?.Children.Cast<RadButton>().FirstOrDefault(i => i != null && (string)i.Tag == "CopyButton");
            // Without a header StackPanel or a tagged button the handler returns here, and the PDF
            // preview is not updated either.
            if (copyButton == null) return;

            if (!(ComplianceReportsGridView.SelectedItem is Database.Model.ComplianceReport complianceReport))
            {
                // With no selection the preview is blanked and Copy is disabled.
                ViewComplianceReportControl.PdfViewer.DocumentSource = null;
                copyButton.IsEnabled = false;
                return;
            }

            // load the new compliance report PDF
            copyButton.IsEnabled = true;
            // The viewer is given only the report id.
            ViewComplianceReportControl.DisplayComplianceReport(complianceReport.ComplianceReportId);
        }

        /// <summary>
        /// Clearing the selection first runs the selection handler, which blanks the preview and
        /// disables Copy before the grid is filtered. The text comes from the event's original
        /// source, so a source that is not a RadWatermarkTextBox searches with null.
        /// </summary>
        private void ComplianceReport_OnSearchTextChanged(object sender, TextChangedEventArgs e)
        {
            // clear the selection
            ComplianceReportsGridView.SelectedItem = null;

            // filter by search text
            var searchText = (e.OriginalSource as RadWatermarkTextBox)?.Text;
            (RadGridViewCommands.SearchByText as RoutedUICommand)?.Execute(searchText, ComplianceReportsGridView);
        }


        #region PropertyChanged Event
        /// <summary>
        /// Backing field for ComplianceReports; it stays null until the panel is loaded.
        /// </summary>
        private ObservableCollection<Database.Model.ComplianceReport> _complianceReports;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged directly; the interceptor overload passes this method in as a
        /// callback.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void OnPropertyChanged(string propertyName, object before, object after)
        {
            // Hands the raise callback, the property name and the before and after values to the
            // interceptor, which decides how the event is raised.
            PropertyChangedNotificationInterceptor.Intercept(this, () => OnPropertyChanged(propertyName), propertyName, before, after);
        }
        #endregion
    }
}
