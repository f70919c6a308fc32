/*
 * Shows the audit trail in a grid fed by a filtered Entity Framework query, exports the filtered
 * rows to Excel, CSV or PDF, and saves edits to a row's comment back to the database.
 * UpdateTableFromQuery, run one at a time under a semaphore, can rebuild the database context and
 * the instrument and config-file filter lists, then binds the result of GetAuditLogQuery to the
 * grid on the UI thread. GetAuditLogQuery reads the filter selectors and date pickers on the
 * dispatcher, combines them into predicates and projects each row into a display container with a
 * readable identifier and description. Exports and comment edits record their own audit entry
 * through the shared Db context, and exports then reload the grid. The context is disposed when
 * the dispatcher shuts down.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using QuaveTix.Authentication;
using QuaveTix.Controls;
using QuaveTix.Controls.MainPanel;
using QuaveTix.Fonts;
using QuaveTix.Helpers;
using QuaveTix.Settings;
using QuaveTix.ViewModels.DataTables;
using Database.Model;
using Microsoft.EntityFrameworkCore;
using Telerik.Reporting.Processing;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Controls.GridView.SpreadsheetStreamingExport;
using Telerik.Windows.Data;
using Telerik.Windows.Documents.Fixed.FormatProviders.Pdf;

namespace QuaveTix.Views.AuditLog
{
    public partial class AuditLogTable : LorledorMainPanel
    {
        public AuditLogTable()
            : base(MainPanelType.AuditLog)
        {
            InitializeComponent();
            // The panel keeps one Db for its lifetime, so shutdown is the point where it gets
            // disposed.
            Dispatcher.ShutdownStarted += DispatcherOnShutdownStarted;
        }

        /// <summary>
        /// Shows an indeterminate overlay and loads the rows oldest first. If there are none it
        /// shows a message and stops; otherwise it asks for a target file with the last used format
        /// preselected. XLSX and CSV are then written by the grid's streaming export, and PDF by a
        /// Telerik report. A successful export adds its own audit entry.
        /// </summary>
        private async void Export_OnClick(object sender, RoutedEventArgs e)
        {
            var lorledorProgressBar = new LorledorProgressBar
            {
                ProgressLabel = TryFindResource("Window_Title_Exporting_Audit_Log") as string,
                ProgressBar =
                {
                    IsIndeterminate = true
                }
            };

            lorledorProgressBar.ShowOverlay(null);

            // The whole query is materialized here, and this one list feeds both the PDF report
            // and the spreadsheet export.
            var auditLogQuery = await GetAuditLogQuery(Db, true);
            var itemsToExport = auditLogQuery.ToList();
            if (!itemsToExport.Any())
            {
                lorledorProgressBar.HideOverlay();

                new ConfirmationDialog
                {
                    MessageText = TryFindResource("Message_No_Records_Available") as string
                }.ShowConfirmationDialogOverlay();

                return;
            }

            // Maps the remembered extension to the dialog's 1-based filter index: ".csv" gives 2,
            // the second pair in the filter string. An unset or unrecognised value keeps 1
            // (Excel).
            var fileTypeFilterIndex = 1;
            switch (SettingsService.Current.PreferredAuditLogExportFileFormat)
            {
                case ".xlsx":
                    fileTypeFilterIndex = 1;
                    break;
                case ".csv":
                    fileTypeFilterIndex = 2;
                    break;
                case ".pdf":
                    fileTypeFilterIndex = 3;
                    break;
            }

            var saveFileDialog = new System.Windows.Forms.SaveFileDialog
            {
                FileName = "Audit Trail",
                Filter = "Excel files|*.xlsx|Csv files|*.csv|Pdf files|*.pdf",
                FilterIndex = fileTypeFilterIndex
            };

            string exportFileName;
            using (saveFileDialog)
            {
                if (saveFileDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                {
                    lorledorProgressBar.HideOverlay();
                    return;
                }

                try
                {
                    // Opening and closing the chosen file checks that it can be written before any
                    // export work starts. An IO or access error shows the file-unavailable message
                    // instead.
                    using (saveFileDialog.OpenFile())
                    {
                    }
                }
                catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
                {
                    new ConfirmationDialog
                    {
                        MessageText = TryFindResource("Message_File_Unavailable") as string
                    }.ShowConfirmationDialogOverlay();

                    lorledorProgressBar.HideOverlay();
                    return;
                }

                exportFileName = saveFileDialog.FileName;
            }

            var extension = Path.GetExtension(exportFileName);
            // The extension is stored exactly as returned. The switch above matches exact
            // lowercase strings, while the checks below ignore case.
            SettingsService.Current.PreferredAuditLogExportFileFormat = extension;

            // The grid's CreatedOn and Description columns are passed along so the per-element
            // handler can recognise and format their cells.
            if (extension.Equals(".xlsx", StringComparison.InvariantCultureIgnoreCase))
                Export(SpreadStreamExportFormat.Xlsx, CreatedOn, Description);
            else if (extension.Equals(".csv", StringComparison.InvariantCultureIgnoreCase))
                Export(SpreadStreamExportFormat.Csv, CreatedOn, Description);
            else if (extension.Equals(".pdf", StringComparison.InvariantCultureIgnoreCase))
            {
                // The report is rendered off the UI thread from the materialized list rather than
                // from the grid.
                await Task.Run(() =>
                {
                    using var fileStream = File.OpenWrite(exportFileName);

                    var reportSource = new Telerik.Reporting.InstanceReportSource
                    {
                        ReportDocument = new AuditTrailReport
                        {
                            DataSource = itemsToExport
                        }
                    };

                    var report = new ReportProcessor().RenderReport("PDF", reportSource, deviceInfo: null);

                    fileStream.Write(report.DocumentBytes, 0, report.DocumentBytes.Length);
                });

                lorledorProgressBar.HideOverlay();

                // The export is logged as its own audit entry, saved, and the grid is reloaded
                // without rebuilding filters so the new entry shows.
                DatabaseHelper.Record(new Database.Model.AuditLog
                {
                    Identifier = TryFindResource("AuditLog_Audit_Exported_PDF") as string,
                    Username = AuthenticationService.Current.AuthenticatedUsername,
                    CreatedOn = DateTime.UtcNow
                }, Db);

                await Db.SaveChangesAsync();
                await UpdateTableFromQuery(false);
            }
            else
            {
                // Any other extension, for example one typed by hand, ends with the
                // file-unavailable message.
                lorledorProgressBar.HideOverlay();

                new ConfirmationDialog
                {
                    MessageText = TryFindResource("Message_File_Unavailable") as string
                }.ShowConfirmationDialogOverlay();

                return;
            }

            // Starts an asynchronous spreadsheet export and returns straight away. Hiding the
            // overlay, logging and reloading happen in the completion handler.
            void Export(SpreadStreamExportFormat exportFormat, IExportableColumn createdOnColumn, IExportableColumn descriptionColumn)
            {
                const int PageSize = 100;
                // The bar's maximum is 100 unless the row count exceeds the pager's page size.
                // Then it scales with the count: with a page size of 50 and 500 rows, 500 * 100 /
                // 50 gives 1000.
                var maxSteps = 100;
                if (itemsToExport.Count > UserChangesListDataPager.PageSize)
                    maxSteps = itemsToExport.Count * PageSize / UserChangesListDataPager.PageSize;

                lorledorProgressBar.ProgressBar.IsIndeterminate = false;
                lorledorProgressBar.ProgressBar.Maximum = maxSteps;


                var gridViewExport = new GridViewSpreadStreamExport(UserChangesList, exportFormat);
                gridViewExport.AsyncExportProgressChanged += (o, args) =>
                {
                    // Only percentages divisible by 10 update the bar, so it moves in steps of 10
                    // rather than on every report.
                    if (args.ProgressPercentage % 10 == 0)
                        lorledorProgressBar.ProgressBar.Value = args.ProgressPercentage;
                };
                // Raised for each element written; the handler below rewrites values and formats
                // before they reach the file.
                gridViewExport.ElementExportingToDocument += (o, args) => 
                    GridViewSpreadStreamExportOnElementExportingToDocument(args, createdOnColumn, descriptionColumn);

                gridViewExport.AsyncExportCompleted += async (o, args) =>
                {
                    lorledorProgressBar.HideOverlay();

                    DatabaseHelper.Record(new Database.Model.AuditLog
                    {
                        Identifier = TryFindResource(exportFormat == SpreadStreamExportFormat.Csv ? "AuditLog_Audit_Exported_CSV" : "AuditLog_Audit_Exported_Excel") as string,
                        Username = AuthenticationService.Current.AuthenticatedUsername,
                        CreatedOn = DateTime.UtcNow
                    }, Db);

                    await Db.SaveChangesAsync();
                    await UpdateTableFromQuery(false);
                };

                // Items supplies the rows from the materialized list, while UserChangesList
                // supplies the columns and headers.
                gridViewExport.RunExportAsync(exportFileName, new TypedSpreadStreamExportRenderer(),
                    new GridViewSpreadStreamExportOptions
                    {
                        ShowColumnGroups = true,
                        ShowColumnHeaders = true,
                        ShowColumnFooters = true,
                        ExportDefaultStyles = true,
                        Items = itemsToExport
                    });
            }
        }

        /// <summary>
        /// Adjusts each exported element. It clears inherited number formats, turns header content
        /// into plain text, gives CreatedOn cells the renderer's date format and puts each
        /// description on a single line.
        /// </summary>
        private void GridViewSpreadStreamExportOnElementExportingToDocument(GridViewSpreadStreamElementExportingEventArgs args,
            IExportableColumn createdOnColumn, IExportableColumn descriptionColumn)
        {
            // Cleared for every element so that only CreatedOn cells end up with a number format
            // below.
            args.Style.CellFormat.NumberFormat = null;
            if (args.Element == SpreadStreamExportElement.HeaderCell ||
                args.Element == SpreadStreamExportElement.GroupHeaderContent)
            {
                // Header values can be TextBlock elements owned by the UI thread, and the
                // streaming export runs asynchronously, so their Text is read through the
                // dispatcher.
                this.Dispatcher.Invoke(() =>
                {
                    if (args.Value is TextBlock textBlock) 
                        args.Value = textBlock.Text;
                });
            }

            // The column-specific formatting below applies only to data cells.
            if (args.Element != SpreadStreamExportElement.CellContent) return;

            if (args.Column == createdOnColumn)
                args.Style.CellFormat.NumberFormat = TypedSpreadStreamExportRenderer.ExportDateFormat;
            else if (args.Column == descriptionColumn)
            {
                // "\r\n" is reduced to "\n" first so a Windows line break becomes one space, not
                // two: "a\r\nb" becomes "a b".
                if (args.Value is string value)
                    args.Value = value.Replace("\r\n", "\n").Replace("\n", " ");
            }
        }

        private async void ApplyButton_OnClick(object sender, RoutedEventArgs e)
        {
            await UpdateTableFromQuery(false);
        }

        /// <summary>
        /// Toggles the date filter area, using the start label's visibility as the only state.
        /// Visible collapses all four date controls and points the chevron right; otherwise they
        /// are shown and it points down.
        /// </summary>
        private void DateFilterHeader_OnPreviewMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (LabelHeaderStartDate.Visibility == Visibility.Visible)
            {
                LabelHeaderStartDate.Visibility = Visibility.Collapsed;
                LabelHeaderEndDate.Visibility = Visibility.Collapsed;
                DateTimePickerAuditLogStart.Visibility = Visibility.Collapsed;
                DateTimePickerAuditLogEnd.Visibility = Visibility.Collapsed;
                DateFilterExpandCollapseIcon.Icon = MaterialIcon.chevron_right;
                return;
            }

            LabelHeaderStartDate.Visibility = Visibility.Visible;
            LabelHeaderEndDate.Visibility = Visibility.Visible;
            DateTimePickerAuditLogStart.Visibility = Visibility.Visible;
            DateTimePickerAuditLogEnd.Visibility = Visibility.Visible;
            DateFilterExpandCollapseIcon.Icon = MaterialIcon.chevron_down;
        }

        /// <summary>
        /// Holds one permit, so overlapping reloads, such as Apply pressed while an export
        /// completion reloads, run one after another.
        /// </summary>
        private readonly SemaphoreSlim updateTableFromQueryLockObject = new SemaphoreSlim(1, 1);

        /// <summary>
        /// Reloads the grid. With updateFilterComboBoxItems true it also replaces the database
        /// context and rebuilds both filter lists. This is the only place Db is created, so a call
        /// with true must come before any other use of Db.
        /// </summary>
        public async Task UpdateTableFromQuery(bool updateFilterComboBoxItems)
        {
            await updateTableFromQueryLockObject.WaitAsync();
            try
            {
                if (updateFilterComboBoxItems)
                {
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        UserChangesList.IsBusy = true;
                        UserChangesList.ItemsSource = null;
                    });

                    // The grid's ItemsSource was cleared first, so it no longer holds a query tied
                    // to the context being disposed here.
                    Db?.Dispose();
                    Db = new ConfigDbContext();

                    // The app entry comes first and real instruments follow, limited to those with
                    // audit entries and sorted by display name. GetAuditLogQuery turns the "0"
                    // entry into an InstrumentId == null match.
                    var instruments = new ObservableCollection<ColumnSelectionItem>(new[]
                    {
                        new ColumnSelectionItem
                        {
                            DisplayName = TryFindResource("Label_App_Filter_Name") as string,
                            SystemName = "0" // Use 0 to signify the App filter
                        }
                    }.Concat(Db.Instruments.Where(instrument => instrument.AuditLogs.Any()).ToList()
                        .Select(instrument => new ColumnSelectionItem
                        {
                            DisplayName = instrument.ToString(),
                            SystemName = instrument.InstrumentId.ToString()
                        })
                        .OrderBy(instrument => instrument.DisplayName)));

                    // Distinct names are fetched from the database; nulls are dropped in memory
                    // after ToList.
                    var loadedConfigFiles = Db.AuditLogs
                        .Select(auditLog => auditLog.ConfigFileName)
                        .Distinct()
                        .ToList()
                        .Where(configFileName => configFileName != null);

                    var configFiles = new ObservableCollection<ColumnSelectionItem>(
                        loadedConfigFiles
                            .OrderBy(configFileName => configFileName)
                            .Select(configFileName => new ColumnSelectionItem(configFileName)));

                    // Ensure this action is synced with the UI thread
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        FilterSelectorInstruments.DataContext = instruments;
                        FilterSelectorConfigFiles.DataContext = configFiles;
                    });
                }

                // Without updateFilterComboBoxItems the existing context is reused, so entries it
                // just saved, such as export or comment records, appear.
                var auditLogQuery = await GetAuditLogQuery(Db);
                Application.Current.Dispatcher.Invoke(() =>
                {
                    // A newest-first sort on CreatedOn is added only when the grid has no sort, so
                    // a user's own sorting survives reloads.
                    if (!UserChangesList.SortDescriptors.Any())
                        UserChangesList.SortDescriptors.Add(new ColumnSortDescriptor
                        {
                            Column = UserChangesList.Columns["CreatedOn"],
                            SortDirection = ListSortDirection.Descending
                        });

                    UserChangesList.ItemsSource = auditLogQuery;
                    UserChangesList.IsBusy = false;
                });
            }
            finally
            {
                updateTableFromQueryLockObject.Release();
            }
        }

        /// <summary>
        /// Builds the projected query without executing it. Filter values are read on the
        /// dispatcher because the selector and picker controls belong to the UI thread.
        /// </summary>
        private async Task<IQueryable<object>> GetAuditLogQuery(ConfigDbContext db, bool defaultSort = false)
        {
            List<int> selectedInstruments = null;
            List<string> selectedConfigFileNames = null;
            DateTime? createdOnStartDate = null;
            DateTime? createdOnEndDate = null;

            // Needs to run on the UI thread or it will throw a thread ownership exception
            Application.Current.Dispatcher.Invoke(() =>
            {
                // An empty selection becomes null, meaning no filter on that dimension. int.Parse
                // relies on each instrument SystemName being numeric, as UpdateTableFromQuery
                // builds them.
                selectedInstruments = FilterSelectorInstruments.SelectedColumnSelectionItems.Any()
                    ? FilterSelectorInstruments.SelectedColumnSelectionItems.Select(c => int.Parse(c.SystemName)).ToList()
                    : null;

                selectedConfigFileNames = FilterSelectorConfigFiles.SelectedColumnSelectionItems.Any()
                    ? FilterSelectorConfigFiles.SelectedColumnSelectionItems.Select(c => c.SystemName).ToList()
                    : null;

                // Picker values are converted to UTC to compare with CreatedOn, which this file
                // writes with DateTime.UtcNow.
                if (DateTimePickerAuditLogStart.SelectedValue != null)
                    createdOnStartDate = DateTimePickerAuditLogStart.SelectedValue.Value.ToUniversalTime();

                if (DateTimePickerAuditLogEnd.SelectedValue != null)
                    createdOnEndDate = DateTimePickerAuditLogEnd.SelectedValue.Value.ToUniversalTime();
            });

            var dbQuery = db.AuditLogs.AsNoTracking();

            // Selected instruments and config files are OR-ed into one predicate. With instruments
            // 3 and 7 plus file "A", rows with InstrumentId 3 or 7, or ConfigFileName "A", are
            // kept.
            if ((selectedInstruments?.Any() ?? false) || (selectedConfigFileNames?.Any() ?? false))
            {
                var filterClause = LinqKit.PredicateBuilder.New<Database.Model.AuditLog>();
                var hasNoInstrument = false;
                if (selectedInstruments?.Any() ?? false)
                {
                    foreach (var selectedInstrumentId in selectedInstruments)
                    {
                        if (selectedInstrumentId == 0)
                        {
                            hasNoInstrument = true;
                            filterClause.Or(auditLog => auditLog.InstrumentId == null);
                            continue;
                        }

                        // Each lambda keeps its own value, because a foreach variable is fresh on
                        // every iteration.
                        filterClause.Or(auditLog => auditLog.InstrumentId == selectedInstrumentId);
                    }
                }

                // With the app entry chosen and no config file selected, an extra AND condition
                // requires ConfigFileName to be null for every row. That includes rows of other
                // selected instruments.
                if (selectedConfigFileNames?.Any() ?? false)
                {
                    foreach (var selectedConfigFileName in selectedConfigFileNames)
                        filterClause.Or(auditLog => auditLog.ConfigFileName == selectedConfigFileName);
                }
                else if(hasNoInstrument)
                    dbQuery = dbQuery.Where(auditLog => auditLog.ConfigFileName == null);

                dbQuery = dbQuery.Where(filterClause);
            }

            // Both bounds are inclusive and either can be set alone.
            if (createdOnStartDate != null)
                dbQuery = dbQuery.Where(auditLog => auditLog.CreatedOn >= createdOnStartDate.Value);
            if (createdOnEndDate != null)
                dbQuery = dbQuery.Where(auditLog => auditLog.CreatedOn <= createdOnEndDate.Value);

            if (defaultSort)
                dbQuery = dbQuery.OrderBy(auditLog => auditLog.CreatedOn);

            // Read here so the projection can fall back to it as a plain string when no other
            // identifier applies.
            var thisAppFilterName = TryFindResource("Label_App_Filter_Name") as string;
            // Identifier takes the first non-null of three things. First comes the serial number
            // with the name, or with the model name when the name is empty. Next is the config
            // file name for types other than Instrument and Application, or that name plus
            // ".lscx". Last is the app label. Description depends on IsCollectionModified and on
            // which of Before and After are null. Before "1" and After "2" on an ordinary property
            // gives "X modified P from 1 to 2". Task.Run only composes the expression; the query
            // runs when it is enumerated.
            var auditLogQuery = await Task.Run(() =>
                dbQuery.Select(auditLog => new AuditLogContainer
                {
                    AuditLogId = auditLog.AuditLogId,
                    Identifier =
                        (auditLog.Instrument.SerialNumber != null
                            ? (auditLog.Instrument.Name != null && auditLog.Instrument.Name != string.Empty
                                ? auditLog.Instrument.SerialNumber + " (" + auditLog.Instrument.Name + ")"
                                : auditLog.Instrument.SerialNumber + " (" + auditLog.Instrument.ModelName + ")")
                            : null)
                        ?? ((auditLog.ConfigurationType == null ||
                             auditLog.ConfigurationType == ConfigurationType.Instrument ||
                             auditLog.ConfigurationType == ConfigurationType.Application)
                            ? null
                            : auditLog.ConfigFileName)
                        ?? (auditLog.ConfigFileName != null ? auditLog.ConfigFileName + ".lscx" : null)
                        ?? thisAppFilterName,
                    Description =
                        auditLog.IsCollectionModified
                            ? (auditLog.Before == null && auditLog.After == null
                                ? auditLog.Identifier + " cleared " + auditLog.PropertyName
                                : auditLog.Before == null
                                    ? auditLog.Identifier + " added " + (auditLog.After ?? "''") + " to " + auditLog.PropertyName
                                    : auditLog.After == null
                                        ? auditLog.Identifier + " removed " + (auditLog.Before ?? "''") + " from " + auditLog.PropertyName
                                        : auditLog.Identifier + " removed " + (auditLog.Before ?? "''") + " and added " + (auditLog.After ?? "''") + " to " + auditLog.PropertyName)
                            : (auditLog.Before == null && auditLog.After == null && auditLog.PropertyName == null
                                ? auditLog.Identifier
                                : auditLog.Before == null && auditLog.After == null
                                    ? auditLog.Identifier + " modified " + auditLog.PropertyName
                                    : auditLog.Before == null
                                        ? auditLog.Identifier + " modified " + auditLog.PropertyName + " to " + (auditLog.After ?? "''")
                                        : auditLog.Identifier + " modified " + auditLog.PropertyName + " from " + (auditLog.Before ?? "''") + " to " + (auditLog.After ?? "''")),
                    User = auditLog.Username,
                    CreatedOn = auditLog.CreatedOn,
                    Comment = auditLog.Comment
                }));
            return auditLogQuery;
        }

        /// <summary>
        /// Saves a changed comment onto the database entity, stamps the time and user, and logs the
        /// change.
        /// </summary>
        private void UserChangesList_OnRowEditEnded(object sender, GridViewRowEditEndedEventArgs e)
        {
            if (e.NewData is not AuditLogContainer auditLogContainer)
                return;

            var oldComment = e.OldValues["Comment"] as string;
            // Changes between blank values are ignored: an old null and a new "  " save nothing.
            if (auditLogContainer.Comment == oldComment || 
                string.IsNullOrWhiteSpace(auditLogContainer.Comment) && string.IsNullOrWhiteSpace(oldComment))
                return;

            // Grid rows come from a no-tracking projection, so the entity is loaded again here to
            // be tracked and updated.
            var auditLogFromDb = Db.AuditLogs.Single(a => a.AuditLogId == auditLogContainer.AuditLogId);
            auditLogFromDb.Comment = auditLogContainer.Comment;
            auditLogFromDb.CommentCreatedOn = DateTime.UtcNow;
            auditLogFromDb.CommentUsername = AuthenticationService.Current.AuthenticatedUsername;

            // The message is formatted with the original entry's CreatedOn and the new comment
            // text.
            DatabaseHelper.Record(new Database.Model.AuditLog
            {
                Identifier = string.Format(TryFindResource("AuditLog_Comment_Updated") as string, auditLogFromDb.CreatedOn, auditLogContainer.Comment),
                Username = AuthenticationService.Current.AuthenticatedUsername,
                CreatedOn = DateTime.UtcNow
            }, Db);

            // Saves the comment and the new audit entry together.
            Db.SaveChanges();
        }

        private void DispatcherOnShutdownStarted(object sender, EventArgs e)
        {
            Db?.Dispose();
        }

        /// <summary>
        /// The flat row shape the grid binds to. AuditLogId lets an edited row be matched back to
        /// its database entity.
        /// </summary>
        private class AuditLogContainer
        {
            public int AuditLogId { get; set; }
            public string Identifier { get; set; }
            public string Description { get; set; }
            public string User { get; set; }
            public DateTime CreatedOn { get; set; }
            public string Comment { get; set; }
        }

        /// <summary>
        /// Shared by queries, exports and comment saves. It is null until
        /// UpdateTableFromQuery(true) runs, replaced on each such call, and disposed at shutdown.
        /// </summary>
        private ConfigDbContext Db { get; set; }
    }
}
