/*
 * Shows one stored data table at a time and lets the user create, open, save, copy and export it,
 * keeping each table's LastAccessed time current in the config database. The selection lives in
 * SelectedDataTable, whose setter passes old and new values to a change-notification interceptor.
 * EditDataTableControl supplies the unsaved-change state and applies settings before a save, and
 * ViewDataTableControl runs the query and writes the export files. Each database action opens its
 * own short-lived ConfigDbContext, so a table that came from elsewhere is attached and updated, or
 * cloned, before it is written. Nothing loads until the first Loaded event sets
 * IsFirstDataTableLoadCompleted, and RefreshLoadedDataTable does nothing before that.
 * SortableGridViewDataColumn is a grid column that reports it can always be sorted.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using QuaveTix.Helpers;
using Database.Model;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Internal;
using Newtonsoft.Json;
using Telerik.Windows.Controls;
using Channel = QuaveTix.Helpers.Channel;
#pragma warning disable 67

namespace QuaveTix.Views.Data.DataTable
{
    /// <summary>
    /// Grid column whose CanSort returns true regardless of the column's binding or any other
    /// setting.
    /// </summary>
    public class SortableGridViewDataColumn : GridViewDataColumn
    {
        public override bool CanSort()
        {
            return true;
        }
    }

    /// <summary>
    /// Interaction logic for DataTablePanel.xaml
    /// </summary>
    public partial class DataTablePanel : System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Backing field; null means no table is shown, which RefreshLoadedDataTable treats as a
        /// request to pick the most recently accessed table.
        /// </summary>
        private Database.Model.DataTable m_selectedDataTable;
        public Database.Model.DataTable SelectedDataTable
        {
            get { return m_selectedDataTable; }
            set
            {
                // Assigning a table that Equals the current one raises nothing, which is why
                // RefreshLoadedDataTable passes through null to force a reload.
                if (Equals(m_selectedDataTable, value))
                    return;

                // The getter is read before and after the write so the interceptor receives both
                // values; switching from table A to table B passes (A, B).
                var before = SelectedDataTable;
                m_selectedDataTable = value;
                var after = SelectedDataTable;

                OnPropertyChanged(nameof(SelectedDataTable), before, after);
            }
        }

        /// <summary>
        /// Gate for RefreshLoadedDataTable: it stays false until the first Loaded event, so earlier
        /// calls return without loading anything, and nothing in this class sets it back to false.
        /// </summary>
        private bool m_IsFirstDataTableLoadCompleted;
        private bool IsFirstDataTableLoadCompleted
        {
            get { return m_IsFirstDataTableLoadCompleted; }
            set
            {
                if (m_IsFirstDataTableLoadCompleted == value)
                    return;

                var before = IsFirstDataTableLoadCompleted;
                m_IsFirstDataTableLoadCompleted = value;
                var after = IsFirstDataTableLoadCompleted;

                OnPropertyChanged(nameof(IsFirstDataTableLoadCompleted), before, after);
            }
        }

        /// <summary>
        /// OnLoaded is never unhooked, so every Loaded event, such as after the panel is re-added
        /// to the visual tree, runs a refresh.
        /// </summary>
        public DataTablePanel()
        {
            InitializeComponent();

            // We need to manually load the first data table because modifying style/layoutation when SelectedDataTable is initially set doesn't seem to be supported.
            Loaded += OnLoaded;
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // The first Loaded event sets the flag and loads the first table. Later Loaded events
            // reload the current table.
            if (!IsFirstDataTableLoadCompleted)
            {
                // Set before the refresh because RefreshLoadedDataTable returns early while this
                // flag is false.
                IsFirstDataTableLoadCompleted = true;
            }

            RefreshLoadedDataTable();
        }

        public void RefreshLoadedDataTable()
        {
            if (!IsFirstDataTableLoadCompleted)
                return;

            if (SelectedDataTable == null)
            {
                using (var db = new ConfigDbContext())
                {
                    // The most recently accessed table wins; with no rows FirstOrDefault yields
                    // null and the selection stays null.
                    var dataTable = db.DataTables.OrderByDescending(dt => dt.LastAccessed).FirstOrDefault();
                    if (dataTable != null)
                    {
                        // Bumped on the tracked entity so SaveChanges writes it, keeping this
                        // table first in line on the next empty-selection load.
                        dataTable.LastAccessed = DateTime.UtcNow;
                        // Save the new date.
                        db.SaveChanges();

                        // And load it.
                        SelectedDataTable = dataTable;
                    }
                }
                return;
            }

            // Refresh results.
            var dataTableTemp = SelectedDataTable;
            // Going through null makes the setter fire twice, since reassigning the same instance
            // alone is swallowed by the Equals check; listeners see (T, null) and then (null, T).
            SelectedDataTable = null;
            SelectedDataTable = dataTableTemp;
        }

        private void OnAdd(object sender, RoutedEventArgs e)
        {
            // With no pending edits the add flow starts at once; otherwise the user must first
            // confirm discarding them.
            if (!EditDataTableControl.UnsavedChanges)
            {
                AddDataTable(null, null);
                return;
            }

            var confirmationDialog = new QuaveTix.Controls.ConfirmationDialog(System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Asterisk)
            {
                MessageText = (string)TryFindResource("Message_Discard_Changes_Confirmation"),
            };
            confirmationDialog.ShowConfirmationDialogOverlay(() =>
            {
                if (confirmationDialog.Result == System.Windows.Forms.DialogResult.Yes)
                {
                    AddDataTable(null, null);
                }
            });
        }

        private void Open_OnClick(object sender, RoutedEventArgs e)
        {
            // Same discard guard as OnAdd, placed in front of the open dialog.
            if (!EditDataTableControl.UnsavedChanges)
            {
                LaunchOpenDataTableWindow();
                return;
            }

            var confirmationDialog = new QuaveTix.Controls.ConfirmationDialog(System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Asterisk)
            {
                MessageText = (string)TryFindResource("Message_Discard_Changes_Confirmation"),
            };
            confirmationDialog.ShowConfirmationDialogOverlay(() =>
            {
                if (confirmationDialog.Result == System.Windows.Forms.DialogResult.Yes)
                {
                    LaunchOpenDataTableWindow();
                }
            });
        }

        private void LaunchOpenDataTableWindow()
        {
            // Tag hands this panel to the open window.
            var openDataTableWindow = new OpenDataTable
            {
                Tag = this
            };
            openDataTableWindow.ShowOverlay(async () =>
            {
                // A null selection means the window closed without a table being chosen, so
                // nothing is saved or changed.
                if (openDataTableWindow.SelectedDataTable != null)
                {
                    openDataTableWindow.SelectedDataTable.LastAccessed = DateTime.UtcNow;
                    using (var db = new ConfigDbContext())
                    {
                        // Attach starts tracking the entity in this new context, and Update marks
                        // it modified so SaveChangesAsync writes all its columns, including the
                        // new LastAccessed.
                        var data = db.DataTables.Attach(openDataTableWindow.SelectedDataTable).Entity;
                        db.DataTables.Update(data);
                        await db.SaveChangesAsync();
                    }
                    SelectedDataTable = openDataTableWindow.SelectedDataTable;
                }
            });
        }

        private async void Save_OnClick(object sender, RoutedEventArgs e)
        {
            if (SelectedDataTable == null)
                return;

            // Set before applying settings and saving so the new access time is written together
            // with the table.
            SelectedDataTable.LastAccessed = DateTime.UtcNow;

            // Awaited before any database work so whatever it applies is in place when the table
            // is attached and written; SaveAs passes false here instead.
            await EditDataTableControl.ApplySettings(true);

            using (var db = new ConfigDbContext())
            {
                var data = db.DataTables.Attach(SelectedDataTable).Entity;
                db.DataTables.Update(data);
                // The audit entry is recorded in the same context, so the same SaveChangesAsync
                // call stores it together with the table.
                new Database.Model.AuditLog
                {
                    Identifier = string.Format((string)TryFindResource("AuditLog_Data_Table_Edited"), SelectedDataTable.Name),
                    Username = QuaveTix.Authentication.AuthenticationService.Current.AuthenticatedUsername,
                    CreatedOn = DateTime.UtcNow
                }.Record(db);
                await db.SaveChangesAsync();
            }

            // The editor's current hash becomes the last saved one, making the saved state the
            // baseline for later edits.
            EditDataTableControl.LastSavedDataTableHash = EditDataTableControl.CurrentDataTableHash;
        }

        private async void SaveAs_OnClick(object sender, RoutedEventArgs e)
        {
            if (SelectedDataTable == null)
                return;

            await EditDataTableControl.ApplySettings(false);

            // Ideally, I shouldn't need to clone the DataTable - but holy shit otherwise it complains about already being tracked.
            var clone = JsonConvert.DeserializeObject<Database.Model.DataTable>(JsonConvert.SerializeObject(SelectedDataTable));

            // The key is reset to 0 so the copy is added as a new row instead of reusing the
            // original's id.
            clone.DataTableId = 0;
            clone.Name += " - Copy";
            clone.CreatedByUsername = QuaveTix.Authentication.AuthenticationService.Current.AuthenticatedUsername;
            clone.CreatedOn = DateTime.UtcNow;
            clone.LastAccessed = DateTime.UtcNow;
            // The cap applies after the suffix: a 60-character name grows to 67 characters and is
            // cut back to 64, losing part of " - Copy".
            if (clone.Name.Length > 64)
                clone.Name = clone.Name.Substring(0, 64);

            // The copy still goes through the name dialog, so the user can rename it or cancel.
            AddDataTable(clone, null);
        }

        /// <summary>
        /// Asks for the name of a new data table (a copy of the prototype, or an empty one), adds
        /// it with its audit entry and selects it; the callback gets whether it was created.
        /// </summary>
        public void AddDataTable(Database.Model.DataTable dataTablePrototype = null, Action<bool> callback = null)
        {
            var dataTable = dataTablePrototype ?? new Database.Model.DataTable
            {
                Name = "New Data Table",
                CreatedByUsername = QuaveTix.Authentication.AuthenticationService.Current.AuthenticatedUsername,
                CreatedOn = DateTime.UtcNow,
                LastAccessed = DateTime.UtcNow,
            };

            // The dialog edits the table through its DataContext, so the audit text below uses
            // whatever name the table holds once the dialog closes.
            var dialog = new NewDataTableControl
            {
                DataContext = dataTable
            };

            dialog.ShowOverlay(async () =>
            {
                // Any result other than OK reports false to the callback and adds nothing.
                if (dialog.Result != System.Windows.Forms.DialogResult.OK)
                {
                    callback?.Invoke(false);
                    return;
                }

                using (var db = new ConfigDbContext())
                {
                    // AddAsync only marks the table as added; nothing reaches the database until
                    // SaveChangesAsync below.
                    await db.DataTables.AddAsync(dataTable);

                    DatabaseHelper.Record(new Database.Model.AuditLog
                    {
                        Identifier = string.Format((string)TryFindResource("AuditLog_Data_Table_Created"), dataTable.Name),
                        Username = QuaveTix.Authentication.AuthenticationService.Current.AuthenticatedUsername,
                        CreatedOn = DateTime.UtcNow,
                    }, db);

                    await db.SaveChangesAsync();
                }

                SelectedDataTable = dataTable;

                callback?.Invoke(true);
            });
        }

        private async void Export_OnClick(object sender, RoutedEventArgs e)
        {
            if (SelectedDataTable == null)
                return;

            // The tuple holds the query's result table, the total count and the applied filters; a
            // null table ends the export silently.
            var (dataTableToExport, iTotalResults, dataFiltersApplied) = await ViewDataTableControl.GetTableFromQuery(false, false, true, true);
            if (dataTableToExport == null)
                return;

            // Only visible grid columns count toward the report width used in the page estimate
            // below.
            int iChannelsToDisplayOnReport = ViewDataTableControl.DataTableGridView.Columns.Cast<Telerik.Windows.Controls.GridViewColumn>().Count(column => column.IsVisible);

            if (dataTableToExport.DefaultView == null || !dataTableToExport.DefaultView.Any() || !dataTableToExport.DefaultView.OfType<System.Data.DataRowView>().Any())
            {
                new QuaveTix.Controls.ConfirmationDialog
                {
                    MessageText = (string)TryFindResource("Message_No_Records_Available")
                }.ShowConfirmationDialogOverlay();
                return;
            }

            // Checked before the estimate because 30 / channelsPerPage would throw a
            // DivideByZeroException with no visible columns.
            if (iChannelsToDisplayOnReport == 0)
            {
                new QuaveTix.Controls.ConfirmationDialog
                {
                    MessageText = (string)TryFindResource("Message_No_Columns_Visible")
                }.ShowConfirmationDialogOverlay();
                return;
            }

            // This is an upper bound that counts every pager page as full, for example 3 pages of
            // 50 count as 150 entries.
            var totalPagerEntries = (ViewDataTableControl.DataTableGridViewPager.PageCount * ViewDataTableControl.DataTableGridViewPager.PageSize);
            // Assumes 15 columns and 30 rows per printed page: 30 visible columns give 2, so
            // (int)(30 / 2 - 1) = 14 rows; 450 columns give 0, which is raised to 1.
            var channelsPerPage = (decimal)iChannelsToDisplayOnReport / 15;
            var rowsPerPage = (int)((30 / channelsPerPage) - 1);
            if (rowsPerPage <= 0)
                rowsPerPage = 1;

            // For example, 5000 entries at 14 rows per page estimate 357 pages.
            var pagesPerReport = totalPagerEntries / rowsPerPage;
            // Above either limit the user must confirm with OK, whichever file format is picked
            // later.
            if (totalPagerEntries > 500000 || pagesPerReport > 1500)
            {
                var confirmationDialog = new QuaveTix.Controls.ConfirmationDialog(System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Asterisk)
                {
                    MessageText = (string)TryFindResource("Message_Very_Large_Report"),
                };
                confirmationDialog.ShowConfirmationDialogOverlay(async () =>
                {
                    if (confirmationDialog.Result == System.Windows.Forms.DialogResult.OK)
                    {
                        await ExportToPDF(dataTableToExport, dataFiltersApplied);
                    }
                });
                return;
            }

            await ExportToPDF(dataTableToExport, dataFiltersApplied);
        }

        private async Task ExportToPDF(System.Data.DataTable dataTableToExport, IList<string> dataFiltersApplied)
        {
            // SaveFileDialog.FilterIndex is 1-based and follows the Filter order below; any other
            // remembered value keeps index 1, the Excel filter.
            int filterIndex = 1;
            switch (QuaveTix.Settings.SettingsService.Current.PreferredDataTableExportFileFormat)
            {
                case ".xlsx":
                    filterIndex = 1;
                    break;
                case ".csv":
                    filterIndex = 2;
                    break;
                case ".pdf":
                    filterIndex = 3;
                    break;
            }

            // Hopefully this prevents an exception due to invalid character in file name.
            var invalidFileNameChars = Path.GetInvalidFileNameChars();
            // Runs of invalid characters collapse to one underscore and trailing dots are dropped,
            // for example "Q1/Q2 results." becomes "Q1_Q2 results".
            var testName = string.Join("_", SelectedDataTable.Name.Split(invalidFileNameChars, options: StringSplitOptions.RemoveEmptyEntries)).TrimEnd('.');

            string file;
            using (var saveFileDialog = new System.Windows.Forms.SaveFileDialog
            {
                FileName = testName,
                Filter = "Excel files|*.xlsx|Csv files|*.csv|Pdf files|*.pdf",
                FilterIndex = filterIndex
            })
            {
                if (saveFileDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                    return;
                try
                {
                    // The file is opened and closed at once only to test that it can be written; a
                    // locked or protected path ends up in the catch and stops the export.
                    using (Stream s = saveFileDialog.OpenFile())
                    {
                    }
                }
                catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
                {
                    new QuaveTix.Controls.ConfirmationDialog
                    {
                        MessageText = (string)TryFindResource("Message_File_Unavailable")
                    }.ShowConfirmationDialogOverlay();
                    return;
                }

                file = saveFileDialog.FileName;
            }

            var fileExtension = Path.GetExtension(file);
            // Stored exactly as Path.GetExtension returns it, before the checks below, so the next
            // dialog preselects it only if it matches a lower-case case of the switch above.
            QuaveTix.Settings.SettingsService.Current.PreferredDataTableExportFileFormat = fileExtension;
            // These comparisons ignore case, so ".XLSX" is written as Excel too.
            if (fileExtension.Equals(".xlsx", StringComparison.InvariantCultureIgnoreCase))
            {
                ViewDataTableControl.ExportToExcel(file, dataTableToExport, dataFiltersApplied);
            }
            else if (fileExtension.Equals(".csv", StringComparison.InvariantCultureIgnoreCase))
            {
                ViewDataTableControl.ExportToCsv(file, dataTableToExport, dataFiltersApplied);
            }
            else if (fileExtension.Equals(".pdf", StringComparison.InvariantCultureIgnoreCase))
            {
                await ViewDataTableControl.ExportToPDF(file, dataTableToExport, dataFiltersApplied);
            }
            else
            {
                // Any other extension shows the unavailable-file message and writes no export.
                new QuaveTix.Controls.ConfirmationDialog
                {
                    MessageText = (string)TryFindResource("Message_File_Unavailable")
                }.ShowConfirmationDialogOverlay();
            }
        }

        /// <summary>
        /// NonSerialized keeps the event's backing delegate field out of serialization.
        /// </summary>
        [field: NonSerialized]
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }

        protected void OnPropertyChanged(string propertyName, object before, object after)
        {
            // The interceptor receives a callback that raises PropertyChanged along with the old
            // and new values, and it decides whether and when that callback runs.
            ViewModels.PropertyChangedNotificationInterceptor.Intercept(this, () => OnPropertyChanged(propertyName), propertyName, before, after);
        }
    }
}
