/*
 * Imports instrument data packages into the local database: samples, audit trail entries and
 * compliance reports, with a progress overlay and a result dialog. The two adapter overloads map
 * their input types onto DataImportPackage lists and hand them to the list overload. That overload
 * counts the work, shows a cancellable progress bar, then runs the private per-package overload
 * for each package in turn and adds up its counters. The per-package overload works on a
 * background thread with its own ConfigDbContext, which it saves in batches and recreates to clear
 * tracking. It also writes an audit log summary for each package. The cancellation token and the
 * progress bar are shared by every package in one run.
 */
using BrivaTia.Communication.AutoDiscovery;
using BrivaTia.v200;
using BrivaTia.v200.Concretes;
using BrivaTia.v200.Concretes.DataDownload;
using QuaveTix.Views.Data.DataImport;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace QuaveTix.Helpers
{
    /// <summary>
    /// Stateless import entry points; all state lives in locals and in the DbContext created per
    /// package.
    /// </summary>
    public static class DataImportHelper
    {
        /// <summary>
        /// Batch size for database saves. New samples and new audit logs are saved, and the context
        /// recreated, after every 1000th insert; tag updates are saved on the first update and then
        /// on every 1000th.
        /// </summary>
        public const int MaxInsertNumber = 1000;

        /// <summary>
        /// Adapter for buffered downloads: each DataBufferPackage becomes one DataImportPackage,
        /// and the particle density is passed through unchanged to every sample created.
        /// </summary>
        public static async Task<(bool, int, int, int, int)> InsertRecords(IEnumerable<DataBufferPackage> enumerableDataBufferPackages, decimal? configuredParticleDensity = null)
        {
            // DataSource is left at the enum's default value, so the audit log suffix and the
            // compliance-report sample generation follow whatever that default member is.
            return await InsertRecords(enumerableDataBufferPackages.Select(dataBufferPackage => new DataImportPackage
            {
                DataSource = default(InstrumentDataSource),
                DataRecords = dataBufferPackage.BufferedData.DataRecords,
                AuditTrails = dataBufferPackage.ApexAuditTrailData?.AuditLogs ?? dataBufferPackage.BufferedData.BulkPackage.AuditTrails,
                ComplianceReports = dataBufferPackage.ComplianceReports,
                AutoDiscoverResponse = dataBufferPackage.BufferedData?.Instrument ?? new BrivaTia.Communication.Concretes.AutoDiscoverResponse { SerialNumber = dataBufferPackage.BufferedData.BulkPackage.SerialNumber },
                Calibration = dataBufferPackage.BufferedData.BulkPackage.Calibration
            }).ToList(), configuredParticleDensity);
        }

        /// <summary>
        /// Adapter for bulk record sets. The instrument is described by serial number plus the
        /// model taken from the calibration's instrument parameters, and no particle density is
        /// passed, so imported samples get a null ConfiguredParticleDensity.
        /// </summary>
        public static async Task<(bool, int, int, int, int)> InsertRecords(IEnumerable<BulkDataRecords> bulkDataRecordsList, InstrumentDataSource importMethod = InstrumentDataSource.Analyzer)
        {
            return await InsertRecords(bulkDataRecordsList.Select(bulkDataRecords => new DataImportPackage
            {
                DataSource = bulkDataRecords.DataSource,
                DataRecords = bulkDataRecords.DataRecords,
                AuditTrails = bulkDataRecords.AuditTrails,
                ComplianceReports = bulkDataRecords.ComplianceReports,
                AutoDiscoverResponse = new BrivaTia.Communication.Concretes.AutoDiscoverResponse { SerialNumber = bulkDataRecords.SerialNumber, ModelName = bulkDataRecords.Calibration?.InstrumentParam?.Model },
                Calibration = bulkDataRecords.Calibration
            }).ToList());
        }

        /// <summary>
        /// Runs the import for all packages and returns (completed without cancel, processed, new
        /// samples, new audit logs, new compliance reports). The first value is false only when the
        /// list is empty or the user cancelled; per-package errors do not make it false.
        /// </summary>
        public static async Task<(bool, int, int, int, int)> InsertRecords(IList<DataImportPackage> dataPackagesToImport, decimal? configuredParticleDensity = null)
        {
            // Total work units drive the progress bar: data records, audit trails (only when the
            // settings import them), compliance reports, and the channelData entries inside those
            // reports. Example: 50 records, 10 audit trails counted, one report with 3 channelData
            // entries gives 50 + 10 + 1 + 3 = 64.
            var totalNumberOfRecordDataLoaded = dataPackagesToImport.Sum(dataPackage =>
            {
                return dataPackage.DataRecords.Count +
                    (Settings.SettingsService.Current.IsAuditTrailImportedWithData ? dataPackage.AuditTrails?.Count ?? 0 : 0) +
                    (dataPackage.ComplianceReports?.Count ?? 0) +
                    (dataPackage.ComplianceReports?.Sum(c => (c["channelData"] as Newtonsoft.Json.Linq.JArray)?.Count ?? 0) ?? 0);
            });

            // Nothing to import: the result dialog is shown with all counts zero and no progress
            // overlay or database context is created.
            if (totalNumberOfRecordDataLoaded == 0)
            {
                var resultDialog = new Controls.ConfirmationDialog
                {
                    MessageText = string.Format(System.Windows.Application.Current.TryFindResource("AuditLog_Data_Imported_With_Count") as string, 0, 0, 0, 0)
                };
                resultDialog.ShowConfirmationDialogOverlay();
                // Returning false here tells callers nothing was imported, the same as a cancelled
                // run.
                return (false, 0, 0, 0, 0);
            }

            var cancellationTokenSource = new CancellationTokenSource();
            // The bar starts half full, with Value at the total and Maximum at twice the total,
            // and the workers add 100 per 100 items processed. With a total of 64 it starts at 64
            // of 128, and the first record adds 100.
            var instrumentDataImportingProgressBar = new Controls.LorledorProgressBar
            {
                ProgressLabel = System.Windows.Application.Current.TryFindResource("Window_Title_Importing_Data") as string,
                ProgressBar =
                {
                    Value = totalNumberOfRecordDataLoaded,
                    Maximum = totalNumberOfRecordDataLoaded * 2
                },
                CancellationTokenSource = cancellationTokenSource
            };
            // The overlay carries the cancellation source, so cancelling from it sets the token
            // that is checked between packages and inside each package's loops.
            instrumentDataImportingProgressBar.ShowOverlay();

            var dataRecordsProcessed = 0;
            var newDataRecordsImported = 0;
            var newAuditLogsImported = 0;
            var newComplianceReportsImported = 0;
            var isAnyPackageErrorInImporting = false;

            try
            {
                foreach (var dataPackageToImport in dataPackagesToImport)
                {
                    // Cancellation is honoured between packages; a package already running stops
                    // at its own next check.
                    if (cancellationTokenSource.IsCancellationRequested) break;

                    var (recordsProcessed, recordsImported, auditLogsImported, complianceReportsImported, isErrorInImporting) = await InsertRecords(
                        dataPackageToImport.DataSource,
                        dataPackageToImport.DataRecords,
                        dataPackageToImport.AuditTrails,
                        dataPackageToImport.ComplianceReports,
                        dataPackageToImport.AutoDiscoverResponse,
                        dataPackageToImport.Calibration,
                        configuredParticleDensity,
                        instrumentDataImportingProgressBar.ProgressBar, cancellationTokenSource.Token);
                    dataRecordsProcessed += recordsProcessed;
                    newDataRecordsImported += recordsImported;
                    newAuditLogsImported += auditLogsImported;
                    newComplianceReportsImported += complianceReportsImported;
                    // One failing package marks the whole run as having errors, but the remaining
                    // packages are still imported.
                    isAnyPackageErrorInImporting |= isErrorInImporting;
                }
            }
            finally
            {
                // Hiding in finally removes the overlay even when a package throws, before the
                // exception leaves this method.
                instrumentDataImportingProgressBar.HideOverlay();
            }

            // The summary text is a format string with four placeholders; a cancelled run or a run
            // with errors gets its notice prepended on a separate line. Cancellation wins over
            // errors when both happened.
            var msg = System.Windows.Application.Current.TryFindResource("AuditLog_Data_Imported_With_Count") as string;
            if (cancellationTokenSource.Token.IsCancellationRequested)
            {
                msg = (System.Windows.Application.Current.TryFindResource("AuditLog_Data_Import_Cancelled_Early") as string) + "\r\n" + msg;
            }
            else if (isAnyPackageErrorInImporting)
            {
                msg = (System.Windows.Application.Current.TryFindResource("AuditLog_Data_Import_Cancelled_Early_Error") as string) + "\r\n" + msg;
            }

            var finalMessageDialog = new Controls.ConfirmationDialog
            {
                MessageText = string.Format(msg, dataRecordsProcessed, newDataRecordsImported, newAuditLogsImported, newComplianceReportsImported)
            };
            // The summary dialog is awaited, so the method returns only after the user has
            // dismissed it.
            await finalMessageDialog.ShowTaskOverlay();

            return (!cancellationTokenSource.Token.IsCancellationRequested, dataRecordsProcessed, newDataRecordsImported, newAuditLogsImported, newComplianceReportsImported);
        }

        /// <summary>
        /// Imports one package inside Task.Run. It upserts the instrument and turns compliance
        /// report channel data into extra samples. It then inserts new samples or updates tags on
        /// existing ones, inserts or updates audit logs, stores new compliance reports and writes a
        /// summary audit log. Counters are captured locals set inside the lambda and returned as a
        /// tuple once the task finishes. Progress updates are marshalled to the UI thread because
        /// the work runs on a pool thread.
        /// </summary>
        static async Task<(int dataRecordsProcessed, int newDataRecordsImported, int newAuditLogsImported, int newComplianceReportsImported, bool isErrorInImporting)> InsertRecords(
            InstrumentDataSource dataSource, IEnumerable<SimplifiedSample> samplesToImport, IEnumerable<AuditTrail> auditTrailsToImport, Newtonsoft.Json.Linq.JArray complianceReportsToImport,
            ILorledorInstrument recordInstrument, Calibration calibration,
            decimal? configuredParticleDensity,
            System.Windows.Controls.Primitives.RangeBase progressBar, CancellationToken cancellationToken = default)
        {
            // Declared outside the lambda so the batching code can swap in a fresh context and the
            // finally block disposes whichever context is current at the end.
            Database.Model.ConfigDbContext db = null;
            var dataRecordsProcessed = 0;
            var newDataRecordsImported = 0;
            var newAuditLogsImported = 0;
            var newComplianceReportsImported = 0;
            var tagsUpdated = 0;
            var duplicateRecords = 0;
            var isErrorInImporting = false;
            await Task.Run(() =>
            {
                try
                {
                    db = new Database.Model.ConfigDbContext();

                    var instrument = DatabaseHelper.Upsert(recordInstrument, db);
                    // Flow rate and units from the calibration overwrite the instrument's stored
                    // values only when the calibration carries flow parameters.
                    if (calibration?.FlowParam != null)
                    {
                        instrument.FlowRate = calibration.FlowParam.FlowRate;
                        instrument.FlowRateUnits = calibration.FlowParam.FlowRateUnits;
                    }
                    // The liquid counter flag is recomputed on every import from the model name
                    // ("Vertex" or "LPC", any case) or from flow units containing "mlpm"; it is
                    // false when neither the model name nor the units are present.
                    instrument.IsLiquidParticleCounter = instrument.ModelName?.ContainsIgnoreCase("Vertex") == true || instrument.ModelName?.ContainsIgnoreCase("LPC") == true || calibration?.FlowParam?.FlowRateUnits?.ContainsIgnoreCase("mlpm") == true;
                    if (instrument.IsLiquidParticleCounter)
                    {
                        // Only legacy instruments expose driver settings, so the flow rate scaling
                        // and view volume below apply to them alone.
                        if (recordInstrument is LegacyPortableDriver.Concretes.LegacyInstrument legacy)
                        {
                            if (legacy.Instrument.Driver.Settings.ContainsKey("Product Name"))
                            {
                                if (legacy.Instrument.Driver.Settings["Product Name"].Data is string productName && productName.Equals(@"LPC", StringComparison.OrdinalIgnoreCase))
                                {
                                    instrument.FlowRate *= 100; // UI work's in sum volume in ml, yet Obsidian returns flow rate has mlpm
                                }
                            }
                            if (legacy.Instrument.Driver.Settings.ContainsKey("View Volume"))
                            {
                                // The stored setting is unboxed as uint, so the setting must hold
                                // a boxed uint or the cast throws; the value is divided by 100, so
                                // 250 becomes 2.5.
                                instrument.ViewVolume = (uint)legacy.Instrument.Driver.Settings["View Volume"].Data / 100.0;
                            }
                        }
                    }
                    // A model name starting with this text enables the channel rule below that
                    // marks the "15.0" and "20.0" channels as not valid.
                    var isApexInstrument = instrument.ModelName?.StartsWith("GalriNor") ?? false;
                    // Saves the instrument before the sample loop so its InstrumentId is available
                    // for matching and for new samples.
                    db.SaveChanges();

                    var generatedSamplesFromComplianceReports = new List<SimplifiedSample>();
                    // Compliance reports become extra samples from their channelData arrays,
                    // except for the EventdB source. Reports without a channelData array are
                    // skipped here but are still stored as reports further down.
                    if (complianceReportsToImport != null && dataSource != InstrumentDataSource.EventdB)
                    {
                        foreach (var compReport in complianceReportsToImport.Where(c => c["channelData"] is Newtonsoft.Json.Linq.JArray))
                        {
                            var arrays = (Newtonsoft.Json.Linq.JArray)compReport["channelData"];
                            generatedSamplesFromComplianceReports.AddRange(arrays.Select(c => c.ToObject<SimplifiedSample>()));
                        }
                    }

                    // Instrument samples come first, then the samples from the reports, and both
                    // go through the same duplicate and tag handling.
                    foreach (var sampleFromInstrument in samplesToImport.Concat(generatedSamplesFromComplianceReports))
                    {
                        if (cancellationToken.IsCancellationRequested) break;

                        // Post-increment means the bar moves on records 0, 100, 200 and so on, by
                        // 100 each time. For example 250 records give three steps and add 300.
                        // Every sample counts as processed, including duplicates and those that
                        // only update tags.
                        if (dataRecordsProcessed++ % 100 == 0)
                        {
                            System.Windows.Application.Current.Dispatcher.Invoke(() => progressBar.Value += 100);
                        }

                        // An existing sample is identified by instrument and UTC timestamp; tags
                        // are loaded with it so they can be compared and updated in place.
                        var sampleInDb = db.Samples
                            .Include(sample => sample.SampleDataTags)
                            .FirstOrDefault(sample => sample.InstrumentId == instrument.InstrumentId && sample.Timestamp == sampleFromInstrument.timestamp.ToUniversalTime());
                        if (sampleInDb != null)
                        {
                            // Existing samples are otherwise left untouched; only the batch tag
                            // and data tag values can change, and only when the setting allows it.
                            if (Settings.SettingsService.Current.IsDataRecordTagReImported)
                            {
                                // Import data tags if record was originally imported without any data tags but not if the original record was imported with named data tags
                                if (sampleFromInstrument.dataTags?.Any() != true && sampleInDb.Tag != sampleFromInstrument.batch)
                                {
                                    sampleInDb.Tag = sampleFromInstrument.batch;
                                    // Post-increment with "== 0" saves on the first tag update and
                                    // then on every 1000th, unlike the insert batches that save
                                    // after each 1000th.
                                    if (tagsUpdated++ % MaxInsertNumber == 0) // Save to the database in batches
                                    {
                                        db.SaveChanges();
                                    }
                                }

                                if (sampleFromInstrument.dataTags?.Any() == true)
                                {
                                    // When the stored sample already has data tags, only tags
                                    // whose names match are updated; names present only in the
                                    // record are not added.
                                    if (sampleInDb.SampleDataTags.Any())
                                    {
                                        foreach (var databaseDataTag in sampleInDb.SampleDataTags)
                                        {
                                            var recordsDataTag = sampleFromInstrument.dataTags.FirstOrDefault(dt => dt.name == databaseDataTag.Name);
                                            if (recordsDataTag != null && recordsDataTag.value != databaseDataTag.Value)
                                            {
                                                databaseDataTag.Value = recordsDataTag.value;
                                                if (tagsUpdated++ % MaxInsertNumber == 0) // Save to the database in batches
                                                {
                                                    db.SaveChanges();
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // A stored sample with no data tags takes all of the
                                        // record's tags; these are saved by a later SaveChanges,
                                        // as they do not count toward the tag batch.
                                        foreach (var dataTag in sampleFromInstrument.dataTags)
                                        {
                                            sampleInDb.SampleDataTags.Add(new Database.Model.SampleDataTag { Name = dataTag.name, Value = dataTag.value });
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // The database query sees only saved rows, so a second record with the
                            // same instrument and timestamp in the current unsaved batch is caught
                            // here in the context's local tracked set. It is counted as a
                            // duplicate and skipped.
                            if (db.Samples.Local.FirstOrDefault<Database.Model.Sample>(stmp => stmp.InstrumentId == instrument.InstrumentId && stmp.Timestamp == sampleFromInstrument.timestamp.ToUniversalTime()) != null)
                            {
                                duplicateRecords++;
                                continue;
                            }

                            // Sample time and intended sample time come from ApexHelper; the
                            // intended time is stored only when it differs, otherwise null.
                            var sampleTime = ApexHelper.GetSampleTime(sampleFromInstrument);
                            var intendedSampleTime = ApexHelper.GetIntendedSampleTime(sampleFromInstrument);
                            // Each fault enum is built by OR-ing one flag per status bit. For
                            // example, bad and no flow both set give BadFlow | NoFlow, and no
                            // laser bits set gives None. The batch tag is kept only when the
                            // record has no data tags.
                            var sampleValue = new Database.Model.Sample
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
                                SampleTimeSeconds = sampleTime,
                                IntendedSampleTimeSeconds = sampleTime == intendedSampleTime ? null : intendedSampleTime,
                                FlowFaultStatus = (sampleFromInstrument.flowStatus?.bad == true ? FlowFaultStatus.BadFlow : FlowFaultStatus.None) | (sampleFromInstrument.flowStatus?.no == true ? FlowFaultStatus.NoFlow : FlowFaultStatus.None),
                                LaserFaultStatus = (sampleFromInstrument.laserStatus?.power == true ? LaserFaultStatus.PowerNotStabilized : LaserFaultStatus.None) | (sampleFromInstrument.laserStatus?.current == true ? LaserFaultStatus.LowCurrent : LaserFaultStatus.None) | (sampleFromInstrument.laserStatus?.supply == true ? LaserFaultStatus.SupplyVoltageNotStabilized : LaserFaultStatus.None) | (sampleFromInstrument.laserStatus?.life == true ? LaserFaultStatus.ShortLaserLifetime : LaserFaultStatus.None),
                                ServiceFaultStatus = sampleFromInstrument.serviceStatus?.calDue == true ? ServiceFaultStatus.CalibrationDue : ServiceFaultStatus.None,
                                IsAlarm = sampleFromInstrument.recordStatus.alarm,
                                IsWarning = sampleFromInstrument.recordStatus.warning,
                                IsAnalogAlarm = sampleFromInstrument.recordStatus.analogAlarm ?? false,
                                IsAnalogWarning = sampleFromInstrument.recordStatus.analogWarning ?? false,
                                Tag = sampleFromInstrument.dataTags?.Any() != true ? sampleFromInstrument.batch : null,
                                ConfiguredParticleDensity = configuredParticleDensity,
                            };

                            if (sampleFromInstrument.dataTags != null)
                            {
                                foreach (var dataTag in sampleFromInstrument.dataTags)
                                {
                                    sampleValue.SampleDataTags.Add(new Database.Model.SampleDataTag { Name = dataTag.name, Value = dataTag.value });
                                }
                            }
                            // When the record status reports a fault but no specific flag was set
                            // above, the fault is stored as Other so it is not lost as None.
                            if (sampleValue.FlowFaultStatus == FlowFaultStatus.None && sampleFromInstrument.recordStatus.flow)
                            {
                                sampleValue.FlowFaultStatus = FlowFaultStatus.Other;
                            }
                            if (sampleValue.LaserFaultStatus == LaserFaultStatus.None && sampleFromInstrument.recordStatus.laser)
                            {
                                sampleValue.LaserFaultStatus = LaserFaultStatus.Other;
                            }
                            if (sampleValue.ServiceFaultStatus == ServiceFaultStatus.None && sampleFromInstrument.recordStatus.service)
                            {
                                sampleValue.ServiceFaultStatus = ServiceFaultStatus.Other;
                            }

                            // Both sets are per sample; the label set is shared with the analog
                            // channels, so an analog label equal to an earlier particle channel
                            // label is skipped.
                            var addedParticleSizes = new HashSet<double>();
                            var addedLabels = new HashSet<string>();
                            // The number of valid-channel flags sets the loop length; indexes
                            // beyond the channel data are skipped, so extra flags add nothing.
                            for (int channelConfigIndex = 0; channelConfigIndex < sampleFromInstrument.validChannels.Count; channelConfigIndex++)
                            {
                                if (channelConfigIndex < sampleFromInstrument.channelData.Count)
                                {
                                    double? particleSize = null;
                                    // An "L" is removed before the label is parsed with the
                                    // invariant culture, so "0.5" parses to 0.5. A label that does
                                    // not parse, such as "Ch1", keeps a null particle size and is
                                    // de-duplicated by its text instead.
                                    if (double.TryParse(sampleFromInstrument.channelLabels[channelConfigIndex]?.Replace("L", string.Empty), NumberStyles.Any, CultureInfo.InvariantCulture, out var parsedParticleSize))
                                    {
                                        // Record contains duplicate particle size entries, likely a record from an older instrument so just don't add the value hence a constraint exception
                                        if (addedParticleSizes.Contains(parsedParticleSize)) continue;
                                        addedParticleSizes.Add(parsedParticleSize);
                                        particleSize = parsedParticleSize;
                                    }
                                    else
                                    {
                                        // for custom channel reporting named "Ch#" in e.g. Air mode
                                        // Record contains duplicate label entries, likely a record from an older instrument so just don't add the value hence a constraint exception
                                        if (addedLabels.Contains(sampleFromInstrument.channelLabels[channelConfigIndex])) continue;
                                        addedLabels.Add(sampleFromInstrument.channelLabels[channelConfigIndex]);
                                    }

                                    // A channel is valid when flagged valid, except that for the
                                    // model prefix checked earlier the "15.0" and "20.0" labels
                                    // are always invalid. A missing alarm status yields false for
                                    // both warning and alarm.
                                    sampleValue.SampleValues.Add(new Database.Model.SampleValue
                                    {
                                        IsValid = sampleFromInstrument.validChannels[channelConfigIndex] && (!isApexInstrument || (sampleFromInstrument.channelLabels[channelConfigIndex] != "15.0" && sampleFromInstrument.channelLabels[channelConfigIndex] != "20.0")),
                                        IsWarning = sampleFromInstrument.alarmStatus?.warningLow[channelConfigIndex] == true ||  sampleFromInstrument.alarmStatus?.warningHigh[channelConfigIndex] == true,
                                        IsAlarm = sampleFromInstrument.alarmStatus?.alarmLow[channelConfigIndex] == true ||  sampleFromInstrument.alarmStatus?.alarmHigh[channelConfigIndex] == true,
                                        ParticleSize = particleSize,
                                        Label = sampleFromInstrument.channelLabels[channelConfigIndex],
                                        Data = sampleFromInstrument.channelData[channelConfigIndex]
                                    });
                                }
                            }

                            // Parse analog channel data
                            for (int analogChannelConfigIndex = 0; analogChannelConfigIndex < sampleFromInstrument.analogData.Count; analogChannelConfigIndex++)
                            {
                                // Analog channels are added only when their label has not been
                                // used by a particle or earlier analog channel in this sample.
                                if (!addedLabels.Contains(sampleFromInstrument.analogLabels[analogChannelConfigIndex]))
                                {
                                    addedLabels.Add(sampleFromInstrument.analogLabels[analogChannelConfigIndex]);
                                    sampleValue.SampleValues.Add(new Database.Model.SampleValue
                                    {
                                        IsValid = sampleFromInstrument.validAnalogs[analogChannelConfigIndex],
                                        IsWarning = sampleFromInstrument.alarmStatus?.analogWarningLow?[analogChannelConfigIndex] == true ||  sampleFromInstrument.alarmStatus?.analogWarningHigh?[analogChannelConfigIndex] == true,
                                        IsAlarm = sampleFromInstrument.alarmStatus?.analogAlarmLow?[analogChannelConfigIndex] == true || sampleFromInstrument.alarmStatus?.analogAlarmHigh?[analogChannelConfigIndex] == true,
                                        Label = sampleFromInstrument.analogLabels[analogChannelConfigIndex],
                                        Data = sampleFromInstrument.analogData[analogChannelConfigIndex],
                                        DataUnit = sampleFromInstrument.analogDataUnits?[analogChannelConfigIndex]
                                    });
                                }
                            }
                            // The sample and its values and tags are added as one graph and
                            // inserted by the next SaveChanges.
                            db.Samples.Add(sampleValue);

                            // Post-increment with "== 999" saves after the 1000th, 2000th and
                            // later new samples. The fresh context drops all tracked entities, so
                            // later duplicate checks find earlier batches through the database
                            // query instead of the local set.
                            if (newDataRecordsImported++ % MaxInsertNumber == MaxInsertNumber - 1) // Save to the database in batches
                            {
                                db.SaveChanges();
                                db.Dispose();
                                db = new Database.Model.ConfigDbContext(); // To reset entity tracking
                            }
                        }
                    }

                    // Duplicates skipped within the run are reported in one audit log entry per
                    // package, giving the serial number and the count.
                    if (duplicateRecords > 0)
                    {
                        var msgFormat = System.Windows.Application.Current.TryFindResource("AuditLog_Data_Import_Duplicate_Records") as string;
                        var duplicateLogs = new Database.Model.AuditLog
                        {
                            Identifier = string.Format(msgFormat, recordInstrument.SerialNumber, duplicateRecords),
                            Username = Authentication.AuthenticationService.Current.AuthenticatedUsername,
                            CreatedOn = DateTime.UtcNow
                        };
                        duplicateLogs.Record(db);
                    }
                    db.SaveChanges();

                    // Audit trails are imported only when the setting is on. Entries that already
                    // exist, matched by instrument and UTC time, only get their comment updated;
                    // the rest are collected for insertion.
                    if (auditTrailsToImport != null && Settings.SettingsService.Current.IsAuditTrailImportedWithData)
                    {
                        var remainingAuditTrails = new List<AuditTrail>();
                        foreach (var auditTrail in auditTrailsToImport)
                        {
                            if (cancellationToken.IsCancellationRequested) break;

                            var auditLogAlreadyInDb = db.AuditLogs.FirstOrDefault(auditLog => auditLog.InstrumentId == instrument.InstrumentId && auditLog.CreatedOn == auditTrail.Timestamp.ToUniversalTime());
                            if (auditLogAlreadyInDb != null)
                            {
                                if (auditTrail.Comment != auditLogAlreadyInDb.Comment)
                                {
                                    auditLogAlreadyInDb.Comment = auditTrail.Comment;
                                }

                                // Progress advances here only for entries already in the database;
                                // new entries advance it in the insert loop below, so each entry
                                // is counted once.
                                if (dataRecordsProcessed++ % 100 == 0)
                                {
                                    System.Windows.Application.Current.Dispatcher.Invoke(() => progressBar.Value += 100);
                                }
                            }
                            else
                            {
                                remainingAuditTrails.Add(auditTrail);
                            }
                        }
                        // Comment updates are saved before the inserts so the context swap during
                        // insert batching cannot discard them.
                        db.SaveChanges();

                        foreach (var auditTrail in remainingAuditTrails)
                        {
                            if (cancellationToken.IsCancellationRequested) break;

                            if (dataRecordsProcessed++ % 100 == 0)
                            {
                                System.Windows.Application.Current.Dispatcher.Invoke(() => progressBar.Value += 100);
                            }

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

                            // Same batching as for samples: save after each 1000th new audit log,
                            // then replace the context to clear tracking.
                            if (newAuditLogsImported++ % MaxInsertNumber == MaxInsertNumber - 1) // Save to the database in batches
                            {
                                db.SaveChanges();
                                db.Dispose();
                                db = new Database.Model.ConfigDbContext(); // To reset entity tracking
                            }
                        }
                    }
                    db.SaveChanges();

                    // Compliance reports are stored for every data source and regardless of the
                    // audit trail setting; each one counts as processed even when it is skipped or
                    // fails.
                    if (complianceReportsToImport != null)
                    {
                        foreach (var complianceReportJson in complianceReportsToImport)
                        {
                            if (cancellationToken.IsCancellationRequested) break;

                            dataRecordsProcessed++;

                            // The step number tells where a report failed: 1 reading the name and
                            // time, 2 the duplicate check, 3 generating the document, 4 generating
                            // the PDF, 5 adding it to the context.
                            var importStep = 1;
                            try
                            {
                                var reportName = (string)complianceReportJson["name"];
                                var reportCreatedOn = (DateTime)complianceReportJson["createdTime"];
                                importStep++;
                                // A report with the same name and creation time is already stored
                                // and is skipped without being counted as imported.
                                if (db.ComplianceReports.Any(c => c.Name == reportName && c.CreatedOn == reportCreatedOn)) continue;
                                importStep++;

                                var (reportLog, complianceReportDocument) = ComplianceReport.GenerateComplianceReportDocument(complianceReportJson, instrument);
                                importStep++;
                                // The PDF is generated before the report is added, so a PDF
                                // failure leaves the report out of the database.
                                ComplianceReport.GenerateComplianceReportPdf(reportLog, complianceReportDocument);
                                importStep++;

                                db.ComplianceReports.Add(reportLog);
                                newComplianceReportsImported++;
                            }
                            catch (Exception ex)
                            {
                                // A failing report marks this package as having errors and is
                                // logged with its step; the loop goes on with the next report.
                                isErrorInImporting = true;
                                Serilog.Log.Error(ex, "Error importing compliance report JSON, on import step: " + importStep);
                            }
                        }
                    }
                    db.SaveChanges();

                    // The package summary format takes five values, the last being the serial
                    // number with a source suffix; the cancel or error notice is prepended the
                    // same way as in the overall dialog.
                    var msg = System.Windows.Application.Current.TryFindResource("AuditLog_Data_Imported_With_Count_And_Name") as string;
                    if (cancellationToken.IsCancellationRequested)
                    {
                        msg = (System.Windows.Application.Current.TryFindResource("AuditLog_Data_Import_Cancelled_Early") as string) + "\r\n" + msg;
                    }
                    else if (isErrorInImporting)
                    {
                        msg = (System.Windows.Application.Current.TryFindResource("AuditLog_Data_Import_Cancelled_Early_Error") as string) + "\r\n" + msg;
                    }

                    // Sources not listed in the switch get no suffix, so only the serial number is
                    // shown.
                    var methodTypeIdentifier = "";
                    switch (dataSource)
                    {
                        case InstrumentDataSource.Analyzer: // LSDx
                            methodTypeIdentifier = " (via LSDx)";
                            break;
                        case InstrumentDataSource.EventdB:
                            methodTypeIdentifier = " (via LSRx)";
                            break;
                        case InstrumentDataSource.LSD:
                            methodTypeIdentifier = " (via LSD)";
                            break;
                        case InstrumentDataSource.Csv:
                            methodTypeIdentifier = " (via CSV)";
                            break;
                    }
                    var importSummaryLog = new Database.Model.AuditLog
                    {
                        Identifier = string.Format(msg, dataRecordsProcessed, newDataRecordsImported, newAuditLogsImported, newComplianceReportsImported, recordInstrument.SerialNumber + methodTypeIdentifier),
                        Username = Authentication.AuthenticationService.Current.AuthenticatedUsername,
                        CreatedOn = DateTime.UtcNow
                    };
                    // The summary is recorded and saved on the current context, which may be a
                    // fresh one after batching.
                    importSummaryLog.Record(db);
                    db.SaveChanges();
                }
                finally
                {
                    // Disposes the context in use at the end, also when an exception stops the
                    // import; earlier batch contexts were already disposed when they were
                    // replaced.
                    db?.Dispose();
                }
            }, cancellationToken);

            // The counters were set inside the completed task, so their final values are returned
            // here.
            return await Task.FromResult((dataRecordsProcessed, newDataRecordsImported, newAuditLogsImported, newComplianceReportsImported, isErrorInImporting));
        }
    }
}
