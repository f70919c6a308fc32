/*
 * Shows instrument records in a grid and imports them into the local database. Either constructor
 * flattens its packages into simplified samples, builds one grid column per distinct channel or
 * analog label, and wraps each sample as a row whose AllData array follows that label order. The
 * import button calls the public InsertRecords, which turns both kinds of package into one shape,
 * can filter them by the date pickers, and shows a cancellable progress overlay. It then hands
 * each package in turn to the static worker, which runs on a pool thread with its own database
 * context. The worker upserts the instrument, merges or adds samples, audit logs and compliance
 * reports, and returns four counters that are summed for the final dialog.
 */
using BrivaTia.v200.Concretes;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using Telerik.Windows.Controls;
using BrivaTia.Communication.AutoDiscovery;
using BrivaTia.Communication.Concretes;
using Database.Model;
using BrivaTia.v200.Concretes.DataDownload;
using QuaveTix.Authentication;
using QuaveTix.Controls;
using QuaveTix.Helpers;
using QuaveTix.ValueConverters;
using QuaveTix.ViewModels;
using LegacyPortableDriver.Concretes;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json.Linq;
using System.Threading;
using System.Windows.Threading;
using QuaveTix.Settings;
using LORLEDOR.Instrument.Class;

namespace QuaveTix.Views.Data.DataImport
{
    public partial class RecordsImportSelection : INotifyPropertyChanged
    {
        /// <summary>
        /// Set only by the bulk-records constructor and left null by the other one; InsertRecords
        /// reads it only when importMethod is not None.
        /// </summary>
        private readonly IList<BulkDataRecords> bulkDataRecordsList;
        /// <summary>
        /// None marks the buffer-package path. Any other value makes InsertRecords read
        /// bulkDataRecordsList instead of dataBufferPackages.
        /// </summary>
        private readonly InstrumentDataSource importMethod;
        /// <summary>
        /// Set only by the buffer-package constructor and read only when importMethod is None.
        /// </summary>
        private readonly IList<DataBufferPackage> dataBufferPackages;
        /// <summary>
        /// Batch size for the worker. After every 1000 new samples or new audit logs the context is
        /// saved, disposed and recreated. Tag updates only save, on the first update and on every
        /// 1000th one after it.
        /// </summary>
        private const int MaxInsertNumber = 1000;

        /// <summary>
        /// Sorted, distinct label list. Position i is both the column binding AllData[i] and the
        /// slot that GetGeneralSample fills, so every row's array must be built from this same
        /// list.
        /// </summary>
        private List<string> DistinctChannelSizes { get; }
        /// <summary>
        /// The full, unfiltered row set. OnFilter always queries from here, so clearing the pickers
        /// and filtering again brings every row back.
        /// </summary>
        private ObservableCollection<GeneralSample> Samples { get; }

        /// <summary>
        /// Stored on every new sample the worker creates. It is null when the caller passes nothing
        /// and always null with the bulk-records constructor.
        /// </summary>
        private decimal? ConfiguredParticleDensity { get; }

        public RecordsImportSelection(IEnumerable<DataBufferPackage> enumerableDataBufferPackages, decimal? configuredParticleDensity = null)
        {
            // Must run first, because the grid, the date pickers and the import button used below
            // are created by it.
            InitializeComponent();
            importMethod = InstrumentDataSource.None;
            ConfiguredParticleDensity = configuredParticleDensity;

            // Materialized so that InsertRecords can enumerate the packages again after the
            // constructor has consumed them once.
            dataBufferPackages = enumerableDataBufferPackages.ToList();
            var simplifiedSamples = new ObservableCollection<SimplifiedSample>(dataBufferPackages.SelectMany(dataBufferPackage => dataBufferPackage.BufferedData.DataRecords));

            // Labels that parse as decimals sort by value, and the rest get int.MaxValue as their
            // key so they come after the numbers; ties then sort by text. Example:
            // {"10","RH","0.5","TEMP","1.0"} gives 0.5, 1.0, 10, RH, TEMP. Distinct compares exact
            // strings, so "1" and "1.0" become two separate columns.
            DistinctChannelSizes = simplifiedSamples.SelectMany(simplifiedSample => simplifiedSample.channelLabels)
                                                    .Concat(simplifiedSamples.SelectMany(simplifiedSample => simplifiedSample.analogLabels))
                                                    .Distinct()
                                                    .OrderBy(channelSize => decimal.TryParse(channelSize, NumberStyles.Any, CultureInfo.InvariantCulture, out var parsedValue) ? parsedValue : int.MaxValue)
                                                    .ThenBy(channelSize => channelSize)
                                                    .ToList();

            // Columns must be added before reordering, because ReArrangeTableColumns expects the
            // label columns at the end of the Columns collection.
            SetDataBinding();
            ReArrangeTableColumns();

            // Rows are built only after DistinctChannelSizes exists, because GetGeneralSample
            // sizes and fills each AllData array from it.
            DataTableGridView.ItemsSource = Samples = new ObservableCollection<GeneralSample>(simplifiedSamples.Select(GetGeneralSample));
        }

        /// <summary>
        /// Same setup as the buffer-package constructor, but from bulk records. The source defaults
        /// to LSD and is stored so that InsertRecords reads bulkDataRecordsList.
        /// </summary>
        public RecordsImportSelection(IEnumerable<BulkDataRecords> bulkDataRecordsList, InstrumentDataSource importMethod = InstrumentDataSource.LSD)
        {
            InitializeComponent();
            this.importMethod = importMethod;

            this.bulkDataRecordsList = bulkDataRecordsList.ToList();
            // Every record of every bulk package becomes one row. The packages themselves are kept
            // for the import.
            var simplifiedSamples = new ObservableCollection<SimplifiedSample>(this.bulkDataRecordsList.SelectMany(bulkDataRecords => bulkDataRecords.DataRecords));

            DistinctChannelSizes = simplifiedSamples.SelectMany(simplifiedSample => simplifiedSample.channelLabels)
                .Concat(simplifiedSamples.SelectMany(simplifiedSample => simplifiedSample.analogLabels))
                .Distinct()
                .OrderBy(channelSize => decimal.TryParse(channelSize, NumberStyles.Any, CultureInfo.InvariantCulture, out var parsedValue) ? parsedValue : int.MaxValue)
                .ThenBy(channelSize => channelSize)
                .ToList();

            SetDataBinding();
            ReArrangeTableColumns();

            DataTableGridView.ItemsSource = Samples = new ObservableCollection<GeneralSample>(simplifiedSamples.Select(GetGeneralSample));
        }

        /// <summary>
        /// The async void handler awaits the whole import and then asks the enclosing
        /// DataImportManager, if there is one, to reload its main panel. It does this even when
        /// InsertRecords returned false for an empty or cancelled import.
        /// </summary>
        private async void OnImportRecords(object sender, RoutedEventArgs e)
        {
            await InsertRecords();

            var dataImportManager = this.ParentOfType<DataImportManager>();
            dataImportManager?.LoadMainPanel();
        }

        /// <summary>
        /// Adds one column per label, bound by position to AllData[index]. RH values pass through a
        /// divide-by-100 converter and use percent format with one decimal, so 45 becomes 0.45 and
        /// shows as 45.0 %. TEMP shows one decimal. The label match here is case-sensitive, while
        /// GetGeneralSample fills temp and rh slots case-insensitively.
        /// </summary>
        private void SetDataBinding()
        {
            // AddRange appends after the columns that already exist in the grid, which is the
            // layout ReArrangeTableColumns relies on.
            DataTableGridView.Columns.AddRange(DistinctChannelSizes.Select((channelSize, index) => new GridViewDataColumn()
            {
                Header = channelSize,
                ColumnGroupName = "Channels",
                DataMemberBinding = new Binding($"AllData[{index}]")
                {
                    Converter = channelSize == "RH" ? new NumericDivideBy100Converter() : null
                },
                DataFormatString = channelSize == "RH" ? "P1" : channelSize == "TEMP" ? "N1" : null
            }));
        }

        /// <summary>
        /// Keeps the first existing column first, shows the label columns next, and moves the other
        /// existing columns after them. Example: 4 existing columns and 3 labels give Count 7 and
        /// colOffset 7-3-1=3. i=0 keeps Columns[0] at 0, i=1..3 put Columns[4..6] at 1..3, and
        /// i=4..6 put Columns[1..3] at 4..6.
        /// </summary>
        private void ReArrangeTableColumns()
        {
            var colOffset = (DataTableGridView.Columns.Count - DistinctChannelSizes.Count) - 1;
            for (var i = 0; i < DataTableGridView.Columns.Count; i++)
            {
                if (i < 1)
                {
                    DataTableGridView.Columns[i].DisplayIndex = i;
                }
                else if (i < 1 + DistinctChannelSizes.Count)
                {
                    DataTableGridView.Columns[i + colOffset].DisplayIndex = i;
                }
                else
                {
                    DataTableGridView.Columns[i - DistinctChannelSizes.Count].DisplayIndex = i;
                }
            }
        }

        /// <summary>
        /// Returns false when there is nothing to import or when the user cancelled, and true after
        /// a full run. Counts from all packages are summed into one result dialog.
        /// </summary>
        public async Task<bool> InsertRecords()
        {
            // normalize all data records so that they can be ingested
            var normalizedObjectsForImport = importMethod == InstrumentDataSource.None
                ? this.dataBufferPackages.Select(dataBufferPackage => 
                    new
                    {
                        DataSource = InstrumentDataSource.None,
                        DataRecords = (IList<SimplifiedSample>)dataBufferPackage.BufferedData.DataRecords,
                        AuditTrails = (IList<AuditTrail>)(dataBufferPackage.ApexAuditTrailData?.AuditLogs ?? dataBufferPackage.BufferedData.BulkPackage.AuditTrails),
                        ComplianceReports = dataBufferPackage.ComplianceReports,
                        AutoDiscoverResponse = dataBufferPackage.BufferedData?.Instrument ?? new AutoDiscoverResponse() { SerialNumber = dataBufferPackage.BufferedData.BulkPackage.SerialNumber },
                        Calibration = dataBufferPackage.BufferedData.BulkPackage.Calibration
                    }).ToList()
                : this.bulkDataRecordsList.Select(bulkDataRecords => new
                {
                    DataSource = bulkDataRecords.DataSource,
                    DataRecords = (IList<SimplifiedSample>)bulkDataRecords.DataRecords,
                    AuditTrails = (IList<AuditTrail>)bulkDataRecords.AuditTrails,
                    ComplianceReports = bulkDataRecords.ComplianceReports,
                    AutoDiscoverResponse = (ILorledorInstrument)new AutoDiscoverResponse()
                    {
                        // A bulk record carries only a serial number and, through its calibration,
                        // a model name, so a fresh discovery response is built from these for the
                        // instrument upsert. Both branches use the same anonymous shape, so the
                        // result can be reassigned by the date filter below.
                        SerialNumber = bulkDataRecords.SerialNumber,
                        ModelName = bulkDataRecords.Calibration?.InstrumentParam?.Model
                    },
                    Calibration = bulkDataRecords.Calibration
                }).ToList();

            // Filtering needs the setting and at least one picker; an unset picker leaves that
            // side open, and both bounds are inclusive. Samples are compared with the picker
            // values converted to UTC, while audit trails are compared with the raw picker values.
            // Compliance reports pass through unfiltered.
            if (SettingsService.Current.IsDataImportFilteringAllowed && (StartDateTimePicker.SelectedValue != null || EndDateTimePicker.SelectedValue != null))
            {
                // The filter projects into the same anonymous shape so the list can replace the
                // unfiltered one. A null audit trail list stays null because of the
                // null-conditional call.
                normalizedObjectsForImport = normalizedObjectsForImport.Select(dataPackageToImport => new
                {
                    DataSource = dataPackageToImport.DataSource,
                    DataRecords = (IList<SimplifiedSample>)dataPackageToImport.DataRecords
                        .Where(sample => (StartDateTimePicker.SelectedValue == null || sample.timestamp >= StartDateTimePicker.SelectedValue.Value.ToUniversalTime()) &&
                                         (EndDateTimePicker.SelectedValue == null || sample.timestamp <= EndDateTimePicker.SelectedValue.Value.ToUniversalTime()))
                        .ToList(),
                    AuditTrails = (IList<AuditTrail>)dataPackageToImport.AuditTrails?
                        .Where(auditTrail => (StartDateTimePicker.SelectedValue == null || auditTrail.Timestamp >= StartDateTimePicker.SelectedValue.Value) &&
                                             (EndDateTimePicker.SelectedValue == null || auditTrail.Timestamp <= EndDateTimePicker.SelectedValue.Value))
                        .ToList(),
                    ComplianceReports = dataPackageToImport.ComplianceReports,
                    AutoDiscoverResponse = dataPackageToImport.AutoDiscoverResponse,
                    Calibration = dataPackageToImport.Calibration
                }).ToList();
            }

            // just a simple continue if we somehow only have header CSV records that can't be ingested
            var recordCount = normalizedObjectsForImport.Sum(dataPackage =>
                dataPackage.DataRecords.Count
                + (SettingsService.Current.IsAuditTrailImportedWithData 
                    ? (dataPackage.AuditTrails?.Count ?? 0) 
                    : 0)
                + (dataPackage.ComplianceReports?.Count ?? 0)
                + (dataPackage.ComplianceReports?.Sum(c => (c["channelData"] as JArray)?.Count ?? 0) ?? 0));

            // The total counts data records, audit trails (only when they are imported with data),
            // one per compliance report, and each report's channelData entries. Example: 500
            // samples, 20 trails and 2 reports with 30 channel entries each give 500+20+2+60=582.
            // This total is also the progress bar maximum. When it is zero, a dialog with four
            // zero counts is shown and nothing else happens.
            if (recordCount == 0)
            {
                var noTransferMessage = new ConfirmationDialog() { MessageText = string.Format((string)TryFindResource("AuditLog_Data_Imported_With_Count"), 0, 0, 0, 0) };
                noTransferMessage.ShowConfirmationDialogOverlay();

                return false;
            }

            // Disabled so the import cannot be started again while one is running. It is
            // re-enabled only after the result dialog has been dismissed.
            ButtonImport.IsEnabled = false;

            // The same source is handed to the progress window, so the overlay can request
            // cancellation. The token is checked between packages here and at several points
            // inside the worker.
            var cancellationTokenSource = new CancellationTokenSource();
            var importWindow = new LorledorProgressBar()
            {
                ProgressLabel = (string)TryFindResource("Window_Title_Importing_Data"),
                ProgressBar =
                {
                    Maximum = recordCount
                },
                CancellationTokenSource = cancellationTokenSource
            };
            importWindow.ShowOverlay();
            // Running totals across all packages. They feed the result dialog in the same order as
            // the worker's tuple.
            var dataRecordsProcessed = 0;
            var newDataRecordsImported = 0;
            var newAuditLogsImported = 0;
            var newComplianceReportsImported = 0;
            try
            {
                foreach (var dataPackageToImport in normalizedObjectsForImport)
                {
                    // A cancel request skips every package that has not started yet. The package
                    // already in progress stops inside the worker.
                    if(cancellationTokenSource.IsCancellationRequested) break;
                    // Packages are imported one after another. Each call gets its own background
                    // task and database context, and shares this progress bar and token.
                    var (dataPackageDataRecordsProcessed, dataPackageNewDataRecordsImported,
                        dataPackageNewAuditLogsImported, dataPackageComplianceRecordsImported) = await InsertRecords(
                        dataPackageToImport.DataSource, dataPackageToImport.DataRecords,
                        dataPackageToImport.AuditTrails, dataPackageToImport.ComplianceReports,
                        dataPackageToImport.AutoDiscoverResponse, dataPackageToImport.Calibration,
                        ConfiguredParticleDensity, importWindow.ProgressBar, cancellationTokenSource.Token);

                    dataRecordsProcessed += dataPackageDataRecordsProcessed;
                    newDataRecordsImported += dataPackageNewDataRecordsImported;
                    newAuditLogsImported += dataPackageNewAuditLogsImported;
                    newComplianceReportsImported += dataPackageComplianceRecordsImported;
                }
            }
            finally
            {
                // The overlay is hidden even if a package throws. The exception then propagates
                // out of InsertRecords.
                importWindow.HideOverlay();
            }

            // The count message is the same resource used for the empty case. After a cancellation
            // it is prefixed by the early-cancel text on its own line.
            var message = (string)TryFindResource("AuditLog_Data_Imported_With_Count");
            if (cancellationTokenSource.Token.IsCancellationRequested)
            {
                message = (string)TryFindResource("AuditLog_Data_Import_Cancelled_Early") + "\r\n" + message;
            }
            var messageDialog = new ConfirmationDialog
            {
                MessageText = string.Format(message, dataRecordsProcessed, newDataRecordsImported, newAuditLogsImported, newComplianceReportsImported)
            };
            // Awaited so the button comes back and the result is returned only after the user
            // closes the dialog.
            await messageDialog.ShowTaskOverlay();

            ButtonImport.IsEnabled = true;
            // True only when no cancellation was requested at any point during the run.
            return !cancellationTokenSource.Token.IsCancellationRequested;
        }

        /// <summary>
        /// All database work for one package runs inside Task.Run on a pool thread. Progress bar
        /// updates are marshalled back with Dispatcher.Invoke. The counters are locals captured by
        /// the lambda and read after the task finishes, so the returned tuple (processed, new
        /// samples, new audit logs, new reports) holds final values. Order matters: instrument
        /// first, then samples, then audit trails, then compliance reports, then the summary audit
        /// entry.
        /// </summary>
        private static async Task<(int, int, int, int)> InsertRecords(InstrumentDataSource dataSource, 
            IEnumerable<SimplifiedSample> samplesToImport, IEnumerable<AuditTrail> auditTrailsToImport,
            JArray complianceReportsToImport, ILorledorInstrument recordInstrument, Calibration calibration,
            decimal? configuredParticleDensity, RangeBase progressBar, CancellationToken cancellationToken = default)
        {
            // Declared outside the lambda so that the finally block disposes whichever context is
            // current. The loops below replace it after each full batch.
            ConfigDbContext db = null;
            var dataRecordsProcessed = 0;
            var newDataRecordsImported = 0;
            var newAuditLogsImported = 0;
            var newComplianceReportsImported = 0;
            var tagsUpdated = 0;
            var duplicateRecords = 0;
            await Task.Run(() =>
            {
                try
                {
                    db = new ConfigDbContext();

                    // Upsert returns the instrument record from this context. When the calibration
                    // has flow parameters, they overwrite the stored flow rate and units.
                    var instrument = recordInstrument.Upsert(db);
                    if (calibration?.FlowParam != null)
                    {
                        instrument.FlowRate = calibration.FlowParam.FlowRate;
                        instrument.FlowRateUnits = calibration.FlowParam.FlowRateUnits;
                    }
                    // An instrument counts as liquid when its model name contains either of the
                    // checked substrings, ignoring case, or when the calibration's flow units
                    // contain "mlpm".
                    instrument.IsLiquidParticleCounter =
                        instrument.ModelName?.ContainsIgnoreCase("Vertex") == true ||
                        instrument.ModelName?.ContainsIgnoreCase("LPC") == true ||
                        calibration?.FlowParam?.FlowRateUnits?.ContainsIgnoreCase("mlpm") == true;

                    if (instrument.IsLiquidParticleCounter)
                    {
                        // Driver settings can be read only from a LegacyInstrument. For other
                        // instrument types the flow rate and view volume stay as set above.
                        var lorledorInstrument = recordInstrument as LegacyInstrument;
                        if (lorledorInstrument != null)
                        {
                            // this seems to be the only way to see if it's the LPC vs Vertex
                            if (lorledorInstrument.Instrument.Driver.Settings.ContainsKey("Product Name"))
                            {
                                var productName = lorledorInstrument.Instrument.Driver.Settings["Product Name"].Data as string;
                                if (productName != null && productName.Equals("LPC", StringComparison.OrdinalIgnoreCase))
                                {
                                    // Applied only when the driver's product-name setting is a
                                    // string equal to the checked name, ignoring case. Any other
                                    // or non-string value leaves the flow rate unchanged.
                                    instrument.FlowRate *= 100.0;
                                }
                            }
                            if (lorledorInstrument.Instrument.Driver.Settings.ContainsKey("View Volume"))
                            {
                                // The setting's boxed value is unboxed as uint and divided by
                                // 100.0, so 250 becomes 2.5. A value boxed as any other type makes
                                // this cast throw.
                                instrument.ViewVolume = (uint)lorledorInstrument.Instrument.Driver.Settings["View Volume"].Data / 100.0;
                            }
                        }
                    }

                    // A case-sensitive prefix test on the model name, false when the name is null.
                    // It later marks the "15.0" and "20.0" channels of such instruments as
                    // invalid.
                    var isGalriNorInstrument = instrument.ModelName?.StartsWith("GalriNor") ?? false;
                    // Stores the upserted instrument and its flow settings before any sample or
                    // audit log is keyed by instrument.InstrumentId.
                    db.SaveChanges();

                    // Collects extra samples taken from the channelData arrays of compliance
                    // reports.
                    var simplifiedSamples = new List<SimplifiedSample>();

                    // channel data of compliance reports is imported as samples too, except for LSR sources
                    if (complianceReportsToImport != null && dataSource != InstrumentDataSource.LSR)
                    {
                        // Reports whose channelData is missing or is not an array are skipped.
                        // Each entry of the array is deserialized into a SimplifiedSample.
                        foreach (var complianceReport in complianceReportsToImport.Where(c => c["channelData"] is JArray))
                        {
                            var channelData = (JArray)complianceReport["channelData"];
                            simplifiedSamples.AddRange(channelData.Select(c => c.ToObject<SimplifiedSample>()));
                        }
                    }

                    // The package's own samples come first, followed by those taken from the
                    // compliance reports.
                    foreach (var sampleFromInstrument in samplesToImport.Concat(simplifiedSamples))
                    {
                        // Cancelling ends only this loop. The audit trail loops check the token
                        // themselves, while the compliance report loop and the final summary still
                        // run.
                        if (cancellationToken.IsCancellationRequested)
                        {
                            break;
                        }
                        // The counter is incremented after the test, so the first sample (0) and
                        // then every 100th add 100 to the bar. Invoke blocks this thread until the
                        // UI thread has applied the change.
                        if ((dataRecordsProcessed++ % 100) == 0)
                        {
                            Application.Current.Dispatcher.Invoke(() => { progressBar.Value += 100; });
                        }

                        // An existing sample is matched by instrument and UTC timestamp, one query
                        // per sample. Its tags are loaded with it so they can be compared below.
                        var sample = db.Samples.Include(sample => sample.SampleDataTags).FirstOrDefault(sample =>
                            sample.InstrumentId == instrument.InstrumentId &&
                            sample.Timestamp == sampleFromInstrument.timestamp.ToUniversalTime());

                        // For a sample already stored, only its tags may change, and only when tag
                        // re-import is enabled. Its values and fault flags stay as they are.
                        if (sample != null)
                        {
                            // we want to contribute a tag to a sample
                            if (SettingsService.Current.IsDataRecordTagReImported)
                            {
                                // it had no tag/batch, but the import does have tags
                                if ((sampleFromInstrument.dataTags == null || !sampleFromInstrument.dataTags.Any()) && sample.Tag != sampleFromInstrument.batch)
                                {
                                    // Done only when the incoming record has no data tags and its
                                    // batch differs from the stored tag. A null batch therefore
                                    // clears an existing tag.
                                    sample.Tag = sampleFromInstrument.batch;
                                    // Post-increment: the first tag update and every 1000th one
                                    // after it save. The context is not recreated here.
                                    if ((tagsUpdated++ % MaxInsertNumber) == 0)
                                    {
                                        db.SaveChanges();
                                    }
                                }

                                // if it has a tag/batch write it to the existing sample if it's different
                                if (sampleFromInstrument.dataTags != null && sampleFromInstrument.dataTags.Any())
                                {
                                    // does it not have tags to stomp
                                    if (!sample.SampleDataTags.Any())
                                    {
                                        // then let's just import them all
                                        foreach (var dataTag in sampleFromInstrument.dataTags)
                                        {
                                            // A stored sample with no tags receives every incoming
                                            // tag, including duplicate names if the incoming list
                                            // has any.
                                            sample.SampleDataTags.Add(new SampleDataTag()
                                            {
                                                Name = dataTag.name,
                                                Value = dataTag.value
                                            });
                                        }
                                    }
                                    else
                                    {
                                        // it has tags
                                        foreach (var databaseDataTag in sample.SampleDataTags)
                                        {
                                            // see if they differ in value and then compute
                                            var localDataTag = sampleFromInstrument.dataTags.FirstOrDefault(dt => dt.name == databaseDataTag.Name);
                                            // Only tag names already stored are updated, using the
                                            // first incoming tag with that name. Incoming names
                                            // that are not stored are never added to a sample that
                                            // already has tags.
                                            if (localDataTag != null && localDataTag.value != databaseDataTag.Value)
                                            {
                                                databaseDataTag.Value = localDataTag.value;
                                                if ((tagsUpdated++ % MaxInsertNumber) == 0)
                                                {
                                                    db.SaveChanges();
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // hold up, let's just check locally for dups, because EF is a freaking joke when it comes to this stuff
                            sample = db.Samples.Local.FirstOrDefault(sample =>
                                sample.InstrumentId == instrument.InstrumentId &&
                                sample.Timestamp == sampleFromInstrument.timestamp.ToUniversalTime());

                            // The Local set holds samples added to this context but not yet saved,
                            // which the database query above cannot see. A second record with the
                            // same timestamp in the same batch is found here. After a save and
                            // context swap, such a repeat is found by the query instead and takes
                            // the existing-sample branch.
                            if (sample != null)
                            {
                                // Counted and skipped. One summary audit entry is written after
                                // the loop.
                                duplicateRecords++;
                                continue;
                            }

                            // New sample. The sample time comes from the preset, then the recipe,
                            // then the certification, and is 0 when none has it. The flag enums
                            // combine bits, so a record that is both bad-flow and no-flow gets
                            // Bad|NoFlow, and each laser flag adds its own bit.
                            sample = new Database.Model.Sample()
                            {
                                InstrumentId = instrument.InstrumentId,
                                DataSource = dataSource,
                                Timestamp = sampleFromInstrument.timestamp.ToUniversalTime(),
                                LocationName = sampleFromInstrument.location?.name,
                                RecipeName = sampleFromInstrument.recipe?.name,
                                PresetName = sampleFromInstrument.preset?.name,
                                CertificationName = sampleFromInstrument.certification?.name,
                                GroupName = sampleFromInstrument.group?.Name,
                                UserName = sampleFromInstrument.user?.username,

                                SampleTimeSeconds = sampleFromInstrument.preset?.sampleParam?.sampleTime ??
                                                    sampleFromInstrument.recipe?.sampleParam?.sampleTime ??
                                                    sampleFromInstrument.certification?.sampleParam?.sampleTime ??
                                                    0,


                                // if it's marked as both bad flow and no flow, both flags are set
                                FlowFaultStatus = ((sampleFromInstrument.flowStatus?.bad ?? false)
                                                      ? FlowFaultStatus.Bad
                                                      : FlowFaultStatus.None)
                                                  | ((sampleFromInstrument.flowStatus?.no ?? false)
                                                      ? FlowFaultStatus.NoFlow
                                                      : FlowFaultStatus.None),

                                LaserFaultStatus = (sampleFromInstrument.laserStatus?.power ?? false ? LaserFaultStatus.Power : LaserFaultStatus.None) |
                                                   (sampleFromInstrument.laserStatus?.current ?? false ? LaserFaultStatus.Current : LaserFaultStatus.None) |
                                                   (sampleFromInstrument.laserStatus?.supply ?? false ? LaserFaultStatus.Supply : LaserFaultStatus.None) |
                                                   (sampleFromInstrument.laserStatus?.life ?? false ? LaserFaultStatus.Life : LaserFaultStatus.None),

                                ServiceFaultStatus = (sampleFromInstrument.serviceStatus?.calDue ?? false
                                    ? ServiceFaultStatus.CalDue
                                    : ServiceFaultStatus.None),

                                IsAlarm = sampleFromInstrument.recordStatus.alarm,
                                IsWarning = sampleFromInstrument.recordStatus.warning,
                                IsAnalogAlarm = sampleFromInstrument.recordStatus.analogAlarm == true,
                                IsAnalogWarning = sampleFromInstrument.recordStatus.analogWarning == true,

                                // when a record is being re-established assume the tag from the instrument is the most up to date and usable.
                                Tag = sampleFromInstrument.dataTags == null || !sampleFromInstrument.dataTags.Any()
                                    ? sampleFromInstrument.batch : null,
                                ConfiguredParticleDensity = configuredParticleDensity
                            };

                            // Incoming data tags are copied whenever the list exists. Tag above
                            // holds the batch only when the list is empty, so a new sample gets
                            // either a batch tag or data tags.
                            if (sampleFromInstrument.dataTags != null)
                            {
                                foreach (var dataTag in sampleFromInstrument.dataTags)
                                {
                                    sample.SampleDataTags.Add(new SampleDataTag()
                                    {
                                        Name = dataTag.name,
                                        Value = dataTag.value
                                    });
                                }
                            }

                            // The general record-status flags are used only when no specific bit
                            // was set. Example: no bad or no-flow status but recordStatus.flow
                            // true gives Flow.
                            if (sample.FlowFaultStatus == FlowFaultStatus.None && sampleFromInstrument.recordStatus.flow)
                            {
                                sample.FlowFaultStatus = FlowFaultStatus.Flow;
                            }

                            if (sample.LaserFaultStatus == LaserFaultStatus.None && sampleFromInstrument.recordStatus.laser)
                            {
                                sample.LaserFaultStatus = LaserFaultStatus.Laser;
                            }

                            if (sample.ServiceFaultStatus == ServiceFaultStatus.None && sampleFromInstrument.recordStatus.service)
                            {
                                sample.ServiceFaultStatus = ServiceFaultStatus.Service;
                            }

                            // These sets drop repeated channels. Numeric labels repeat by value
                            // after every "L" is removed, so "0.5", "0.50" and "L0.5" all count as
                            // 0.5. Other labels repeat by exact text. labelValues is shared with
                            // the analog loop below, so an analog label equal to a non-numeric
                            // channel label is skipped there.
                            var particleSizeValues = new HashSet<double>();
                            var labelValues = new HashSet<string>();
                            // The loop runs over validChannels. Indices beyond channelData are
                            // skipped, and channelLabels must have at least as many entries as
                            // validChannels.
                            for (var i = 0; i < sampleFromInstrument.validChannels.Count; i++)
                            {
                                if (i >= sampleFromInstrument.channelData.Count) continue; // not validChannels.Length

                                double? particleSize = null;
                                // The label is parsed with any number style in the invariant
                                // culture, so "1,000" also parses. A null label fails to parse and
                                // takes the text path.
                                if (double.TryParse(sampleFromInstrument.channelLabels[i]?.Replace("L", string.Empty), NumberStyles.Any, CultureInfo.InvariantCulture, out var validParticleSize))
                                {
                                    if (particleSizeValues.Contains(validParticleSize))
                                    {
                                        continue;
                                    }

                                    particleSizeValues.Add(validParticleSize);
                                    particleSize = validParticleSize;
                                }
                                else
                                {
                                    // only case where label is not a particle size (number) is the LPC?!
                                    if (labelValues.Contains(sampleFromInstrument.channelLabels[i]))
                                    {
                                        continue;
                                    }

                                    labelValues.Add(sampleFromInstrument.channelLabels[i]);
                                }

                                // A channel is valid when its flag is set, except that for the
                                // prefix-matched instruments the exact labels "15.0" and "20.0"
                                // are always invalid. When alarmStatus exists, its four low and
                                // high arrays are indexed by i directly.
                                sample.SampleValues.Add(new SampleValue()
                                {
                                    IsValid = sampleFromInstrument.validChannels[i] && (!isGalriNorInstrument || (sampleFromInstrument.channelLabels[i] != "15.0" && sampleFromInstrument.channelLabels[i] != "20.0")), // GalriNor instruments are flawed!
                                    IsWarning = (sampleFromInstrument.alarmStatus?.warningLow[i] ?? false) ||
                                                (sampleFromInstrument.alarmStatus?.warningHigh[i] ?? false),
                                    IsAlarm = (sampleFromInstrument.alarmStatus?.alarmLow[i] ?? false) ||
                                              (sampleFromInstrument.alarmStatus?.alarmHigh[i] ?? false),
                                    ParticleSize = particleSize,
                                    Label = sampleFromInstrument.channelLabels[i],
                                    Data = sampleFromInstrument.channelData[i]
                                });
                            }

                            // Analog values get no particle size. A label already used by a
                            // channel or an earlier analog entry is skipped. The unit is taken
                            // only when a units array exists.
                            for (var i = 0; i < sampleFromInstrument.analogData.Count; i++)
                            {
                                if (!labelValues.Contains(sampleFromInstrument.analogLabels[i]))
                                {
                                    labelValues.Add(sampleFromInstrument.analogLabels[i]);
                                    sample.SampleValues.Add(new SampleValue()
                                    {
                                        IsValid = sampleFromInstrument.validAnalogs[i],
                                        IsWarning = (sampleFromInstrument.alarmStatus?.analogWarningLow?[i] == true) ||
                                                    (sampleFromInstrument.alarmStatus?.analogWarningHigh?[i] == true),
                                        IsAlarm = (sampleFromInstrument.alarmStatus?.analogAlarmLow?[i] == true) ||
                                                  (sampleFromInstrument.alarmStatus?.analogAlarmHigh?[i] == true),
                                        Label = sampleFromInstrument.analogLabels[i],
                                        Data = sampleFromInstrument.analogData[i],
                                        DataUnit = sampleFromInstrument.analogDataUnits?[i]
                                    });
                                }
                            }

                            db.Samples.Add(sample);
                            // Pre-increment: after each 1000th new sample the batch is saved, and
                            // the context is disposed and replaced. From then on only
                            // instrument.InstrumentId is used, so the instrument object left
                            // behind by the old context does not matter.
                            if ((++newDataRecordsImported % MaxInsertNumber) == 0)
                            {
                                db.SaveChanges();
                                db.Dispose();
                                db = new ConfigDbContext();
                            }
                        }
                    }

                    // All skipped duplicates of this package are reported in one audit entry,
                    // formatted with the instrument serial number and the count, and written
                    // through the current context.
                    if (duplicateRecords > 0)
                    {
                        var duplicateMessage = (string)Application.Current.TryFindResource("AuditLog_Data_Import_Duplicate_Records");
                        DatabaseHelper.Record(new Database.Model.AuditLog()
                        {
                            Identifier = string.Format(duplicateMessage, recordInstrument.SerialNumber, duplicateRecords),
                            Username = AuthenticationService.Current.AuthenticatedUsername,
                            CreatedOn = DateTime.UtcNow
                        }, db);
                    }

                    // Saves the remaining samples, tag changes and duplicate entry before audit
                    // trails are read, so later queries in this context see them.
                    db.SaveChanges();

                    // Audit trails are handled in two passes. The first pass updates comments on
                    // logs already stored for this instrument at the same UTC time and queues the
                    // rest. The second pass adds the queued ones in batches.
                    if (auditTrailsToImport != null && SettingsService.Current.IsAuditTrailImportedWithData)
                    {
                        // audit trails that are not in the database yet are queued to be added afterwards
                        var auditTrailsForReRecord = new List<AuditTrail>();
                        foreach (var auditTrail in auditTrailsToImport)
                        {
                            if (cancellationToken.IsCancellationRequested)
                            {
                                break;
                            }

                            var auditLog = db.AuditLogs.FirstOrDefault(auditLog =>
                                auditLog.InstrumentId == instrument.InstrumentId &&
                                auditLog.CreatedOn == auditTrail.Timestamp.ToUniversalTime());

                            if (auditLog != null)
                            {
                                // only the comment is updated on an existing audit log
                                if (auditTrail.Comment != auditLog.Comment)
                                {
                                    auditLog.Comment = auditTrail.Comment;
                                }

                                // Stored trails count toward progress here and new ones in the
                                // second pass, so each trail is counted once.
                                if ((dataRecordsProcessed++ % 100) == 0)
                                {
                                    Application.Current.Dispatcher.Invoke(() => { progressBar.Value += 100; });
                                }
                            }
                            else
                            {
                                // New trails are added only after the first pass has been saved,
                                // so they do not appear in its lookups.
                                auditTrailsForReRecord.Add(auditTrail);
                            }
                        }

                        // don't update CreatedOn or importing the same csv will create YUGE diffs.
                        db.SaveChanges();

                        foreach (var auditTrail in auditTrailsForReRecord)
                        {
                            if (cancellationToken.IsCancellationRequested)
                            {
                                break;
                            }

                            if ((dataRecordsProcessed++ % 100) == 0)
                            {
                                Application.Current.Dispatcher.Invoke(() => { progressBar.Value += 100; });
                            }

                            // Values of type object become strings, and null values stay null. The
                            // creation time is the trail's own timestamp in UTC, which is also the
                            // key used to find it on the next import.
                            db.AuditLogs.Add(new Database.Model.AuditLog
                            {
                                InstrumentId = instrument.InstrumentId,
                                Identifier = auditTrail.Message,
                                PropertyName = auditTrail.Field,
                                Before = auditTrail.OldValue?.ToString(),
                                After = auditTrail.NewValue?.ToString(),
                                Username = auditTrail.User?.ToString(),
                                CreatedOn = auditTrail.Timestamp.ToUniversalTime(),
                                Comment = auditTrail.Comment
                            });

                            // Same batching as the samples: every 1000th new log saves, disposes
                            // and recreates the context.
                            if ((++newAuditLogsImported % MaxInsertNumber) == 0)
                            {
                                db.SaveChanges();
                                db.Dispose();
                                db = new ConfigDbContext();
                            }
                        }
                    }

                    // Stores the last partial batch of audit logs.
                    db.SaveChanges();

                    // Reports are processed even after a cancel request. Each one counts as
                    // processed whether or not it is added.
                    if (complianceReportsToImport != null)
                    {
                        foreach (var complianceReport in complianceReportsToImport)
                        {
                            dataRecordsProcessed++; // either noted as importable or not, still did some work

                            var reportName = (string)complianceReport["name"];
                            // A report is identified by its name and creation time. The explicit
                            // JToken casts need both fields to be present and convertible.
                            var reportCreatedOn = (DateTime)complianceReport["createdTime"];

                            var existingComplianceReport = db.ComplianceReports.Any(c =>
                                c.Name == reportName &&
                                c.CreatedOn == reportCreatedOn);

                            // Only reports with no stored match are generated. Their channel data
                            // was already imported as samples above, except for LSR sources.
                            if (!existingComplianceReport)
                            {
                                // The report entity and its document are built from the JSON for
                                // this instrument, rendered to a PDF, and then added to the
                                // context.
                                var (report, reportDocument) = QuaveTix.ComplianceReport.GenerateComplianceReportDocument(complianceReport, instrument);
                                QuaveTix.ComplianceReport.GenerateComplianceReportPdf(report, reportDocument);
                                db.ComplianceReports.Add(report);
                                newComplianceReportsImported++;
                            }
                        }
                    }

                    // Stores the added reports before the summary entry is written.
                    db.SaveChanges();

                    // The summary format takes five values: the four counts and the serial number
                    // with its source suffix.
                    var message = (string)Application.Current.TryFindResource("AuditLog_Data_Imported_With_Count_And_Name");
                    if (cancellationToken.IsCancellationRequested)
                    {
                        message = (string)Application.Current.TryFindResource("AuditLog_Data_Import_Cancelled_Early") + "\r\n" + message;
                    }

                    // LSD, LSR, LSF and File get the suffixes below. Any other source, including
                    // None, adds nothing.
                    var dataSourceViaString = "";
                    switch (dataSource)
                    {
                        case InstrumentDataSource.LSD:
                            dataSourceViaString = " (via LSDx)";
                            break;
                        case InstrumentDataSource.LSR:
                            dataSourceViaString = " (via LSRx)";
                            break;
                        case InstrumentDataSource.LSF: 
                            dataSourceViaString = " (via LSD)";
                            break;
                        case InstrumentDataSource.File:
                            dataSourceViaString = " (via CSV)";
                            break;
                    }

                    DatabaseHelper.Record(new Database.Model.AuditLog()
                    {
                        Identifier = string.Format(message, dataRecordsProcessed, newDataRecordsImported, newAuditLogsImported, newComplianceReportsImported, recordInstrument.SerialNumber + dataSourceViaString),
                        Username = AuthenticationService.Current.AuthenticatedUsername,
                        CreatedOn = DateTime.UtcNow
                    }, db);

                    db.SaveChanges();
                }
                finally
                {
                    // Disposes the context current at the end, even when a step throws. Contexts
                    // replaced during batching were already disposed where they were swapped.
                    db?.Dispose();
                }
            }, cancellationToken);

            // Read only after the background task has completed, so all four counts are final.
            return await Task.FromResult((dataRecordsProcessed, newDataRecordsImported, newAuditLogsImported, newComplianceReportsImported));
        }


        /// <summary>
        /// Grid row type. It copies location, recipe, preset, record status, group, timestamp and
        /// alarm status from the source sample, and the grid reads channel values only through
        /// AllData.
        /// </summary>
        private class GeneralSample : SimplifiedSample
        {
            private double?[] allData;
            public double?[] AllData
            {
                get { return allData; }
                set
                {
                    // Arrays compare by reference here. Assigning the same array does nothing,
                    // while a new array with equal contents still raises a notification.
                    if (Equals(allData, value))
                        return;

                    var oldvalue = AllData;
                    allData = value;
                    OnPropertyChanged(nameof(AllData), oldvalue, AllData);
                }
            }

            public GeneralSample(SimplifiedSample simplifiedSample)
            {
                location = simplifiedSample.location;
                recipe = simplifiedSample.recipe;
                preset = simplifiedSample.preset;
                recordStatus = simplifiedSample.recordStatus;
                group = simplifiedSample.group;
                timestamp = simplifiedSample.timestamp;
                alarmStatus = simplifiedSample.alarmStatus;
            }
        }

        /// <summary>
        /// Builds one row whose AllData has a slot for every label in DistinctChannelSizes. Slots
        /// stay null when the sample lacks that label, marks it invalid, or has no data for it.
        /// Example: labels [0.5, 1.0, RH], channel labels [1.0, 0.5] with data [10, 25], and valid
        /// analog RH = 45 give [25, 10, 45].
        /// </summary>
        private GeneralSample GetGeneralSample(SimplifiedSample sample)
        {
            var columnsCount = DistinctChannelSizes.Count;
            var generalSample = new GeneralSample(sample)
            {
                AllData = new double?[columnsCount]
            };

            for (var i = 0; i < columnsCount; i++)
            {
                // temp and rh, in any case, are looked up among analog labels; every other label
                // is looked up among channel labels. An analog label with any other name therefore
                // stays null unless a channel has the same label.
                if (DistinctChannelSizes[i].ToLowerInvariant() == "temp" || DistinctChannelSizes[i].ToLowerInvariant() == "rh")
                {
                    var index = GetIndexOfLabel(sample.analogLabels.ToList(), DistinctChannelSizes[i]);
                    // A null analog reading leaves the slot null, as does an invalid one.
                    if (index >= 0 && sample.validAnalogs[index])
                    {
                        if (sample.analogData[index] != null)
                        {
                            generalSample.AllData[i] = sample.analogData[index];
                        }
                    }
                }
                else
                {
                    var index = GetIndexOfLabel(sample.channelLabels.ToList(), DistinctChannelSizes[i]);
                    // The index is checked against both the validity and data lists, because they
                    // may be shorter than the label list.
                    if (index >= 0 && index < sample.validChannels.Count && index < sample.channelData.Count && sample.validChannels[index])
                    {
                        generalSample.AllData[i] = sample.channelData[index];
                    }
                }
            }

            return generalSample;
        }

        /// <summary>
        /// Exact, case-sensitive match that returns the first position, or -1 when the label is
        /// absent.
        /// </summary>
        private int GetIndexOfLabel(List<string> labels, string specificLabel)
        {
            return labels.IndexOf(specificLabel);
        }

        /// <summary>
        /// Filters only what the grid shows, with inclusive bounds and picker values converted to
        /// UTC. The result is a lazy query over Samples that the grid re-runs when it enumerates.
        /// The import applies its own date filter in InsertRecords, and only when the setting
        /// allows it.
        /// </summary>
        private void OnFilter(object sender, RoutedEventArgs e)
        {
            this.DataTableGridView.ItemsSource = Samples.Where(r => (StartDateTimePicker.SelectedValue == null || r.timestamp >= StartDateTimePicker.SelectedValue.Value.ToUniversalTime()) &&
                                                                    (EndDateTimePicker.SelectedValue == null || r.timestamp <= EndDateTimePicker.SelectedValue.Value.ToUniversalTime()));
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        /// <summary>
        /// Passes a callback that raises PropertyChanged to the interceptor, together with the
        /// property name and its old and new values.
        /// </summary>
        protected void OnPropertyChanged(string propertyName, object before, object after)
        {
            PropertyChangedNotificationInterceptor.Intercept(this, () => OnPropertyChanged(propertyName), propertyName, before, after);
        }
    }
}
