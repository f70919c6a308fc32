/*
 * Downloads buffered measurement data from instruments and stores it in the local database. A
 * batch of discovered devices is split into two paths. GalriNor devices are opened over a new JSON
 * connection and checked for identity, idle state and user permissions; a worker task then reads
 * their audit trail, buffered records and, if enabled, compliance reports while a progress overlay
 * polls it. Other devices are opened as Modbus legacy instruments, stopped if sampling, read
 * location by location and reconciled for missing locations; afterwards the user may clear the
 * buffer and restart sampling. Both paths end in DataImportHelper.InsertRecords, devices are
 * handled one at a time, and DownloadButtonEnabled is cleared for a batch and restored by
 * LoadMainPanel.
 */
using BrivaTia.Communication;
using BrivaTia.Communication.AutoDiscovery;
using BrivaTia.Communication.Concretes;
using BrivaTia.Instrument;
using BrivaTia.Instrument.Exceptions;
using BrivaTia.v101;
using BrivaTia.v200;
using BrivaTia.v200.Concretes;
using BrivaTia.v210;
using BrivaTia.v210.Concretes;
using QuaveTix.Controls;
using QuaveTix.Helpers;
using QuaveTix.Settings;
using QuaveTix.ViewModels.DataDownload;
using QuaveTix.ViewModels.Locations;
using QuaveTix.Views.ApexDataDownload;
using QuaveTix.Views.AutoDiscovery;
using QuaveTix.Views.InstrumentAuthentication;
using QuaveTix.Views.Legacy;
using LegacyPortableDriver;
using LegacyPortableDriver.Concretes;
using LORLEDOR.Instrument.Class;
using Newtonsoft.Json.Linq;
using Serilog;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace QuaveTix.Views.Data.DataImport;

public partial class DataImportManager
{
    /// <summary>
    /// Defaults to true. OnDownloadData sets it to false for a batch, and LoadMainPanel sets it
    /// back to true.
    /// </summary>
    public static readonly DependencyProperty DownloadButtonEnabledProperty = DependencyProperty.Register("DownloadButtonEnabled", typeof(bool), typeof(DataImportManager), new PropertyMetadata(true));
    public bool DownloadButtonEnabled
    {
        get => (bool)GetValue(DownloadButtonEnabledProperty);
        set => SetValue(DownloadButtonEnabledProperty, value);
    }

    public DataImportManager()
    {
        InitializeComponent();
        LoadMainPanel();
    }

    private void FindConfig_OnClick(object sender, RoutedEventArgs e)
    {
        SelectInstrumentPanel.OnSelectFile(sender, e);
    }

    private void FindInstrument_OnClick(object sender, RoutedEventArgs e)
    {
        SelectInstrumentPanel.FindInstrument(sender, e);
    }

    /// <summary>
    /// The returned task is not awaited, so this handler returns while the download of the single
    /// instrument continues.
    /// </summary>
    private void SelectInstrumentPanel_OnOnDownloadSelected(ILorledorInstrument instrument)
    {
        OnDownloadData(new[] { instrument }); // start the search for data
    }

    /// <summary>
    /// Each download path calls this on its normal and handled exits. The legacy path also calls it
    /// after every instrument, so the button becomes enabled again partway through a batch.
    /// </summary>
    public void LoadMainPanel()
    {
        DownloadButtonEnabled = true;
    }

    /// <summary>
    /// Checks that the device is still the expected one, stops it if needed, reads locations and
    /// records into one package, resolves missing locations, and inserts the data. It then offers
    /// to clear the instrument buffer and to restart sampling. Apart from the identity check,
    /// failures are handled here with a log entry and a dialog.
    /// </summary>
    private async Task InstrumentPanel_OnLegacyDownload(LegacyInstrument legacyInstrument)
    {
        // The serial number is read from the stored record before the refresh, so the refreshed
        // value can be compared against it.
        var instrumentId = legacyInstrument.SerialNumber;
        var instrument = legacyInstrument?.Instrument;
        if (instrument is null)
        {
            LoadMainPanel();
            return;
        }

        // The mismatch exception is thrown before any overlay is shown and leaves this method.
        // OnDownloadData catches it and removes the original device from the discovery list.
        if (await instrument.UpdateStatus() == false || instrument.SerialNumber.Equals(instrumentId) == false)
        {
            throw new InstrumentMismatchException("Found the wrong instrument, instruments may have been swapped.", legacyInstrument, new LegacyInstrument(instrument), null);
        }

        ConcurrentBag<DataBufferPackage> dataPackageList = new();
        var cancellationTokenSource = new CancellationTokenSource();
        // The bar stays indeterminate until the instrument is known to be stopped. The overlay
        // owns the cancellation source, so a cancel by the user reaches every
        // ThrowIfCancellationRequested check below.
        var progressBar = new LorledorProgressBar
        {
            ProgressLabel = TryFindResource("Message_Verifying_Locations").ToString(),

            ProgressBar = { Value = 0, Maximum = instrument.NumberOfLocationNames, IsIndeterminate = true },
            CancellationTokenSource = cancellationTokenSource
        };
        TelerikRadWindowExt.ShowOverlay(progressBar);

        // These flags decide the prompts shown after the import. A restart is offered only if this
        // method stopped the instrument. The buffer deletion is offered only if every step below
        // succeeds.
        var offerToRestartInstrument = false;
        var offerToDeleteBuffer = true;
        LegacyBufferedDataViewModel bufferedData;
        try
        {
            // If the user answers No, the OperationCanceledException thrown here is caught below.
            // The method then returns quietly without stopping the instrument.
            if (instrument.Structure.Status.Running || instrument.Structure.Status.Sampling)
            {
                if (!await TelerikRadWindowExt.ShowTaskOverlay(new ConfirmationDialog(System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Information)
                    {
                        MessageText = string.Format((string)TryFindResource("Message_Prompt_Stop_Instrument_Sampling")),
                    }))
                {
                    throw new OperationCanceledException();
                }

                instrument.Stop();
                offerToRestartInstrument = true;
                // Waits 3 seconds after Stop before reading from the instrument.
                await Task.Delay(3000);
            }

            // Catches a cancel pressed while the stop prompt or the delay was showing, before any
            // data is read.
            cancellationTokenSource.Token.ThrowIfCancellationRequested();
            progressBar.ProgressBar.IsIndeterminate = false;

            bufferedData = new LegacyBufferedDataViewModel(instrument, legacyInstrument);

            // The Progress is created on the UI thread, so its callback runs there and can set the
            // bar directly. Each report also resets Maximum from progress.Total.
            Progress<BasicProgress> progressHandler = new(progress =>
            {
                progressBar.ProgressBar.Maximum = progress.Total;
                progressBar.ProgressBar.Value = progress.CurrentProgress;
            });

            try
            {
                // Every failure here is turned into a GalriNorConnectionException. The generic
                // handler below then logs it and shows the error dialog.
                await bufferedData.LoadLocations(progressHandler, cancellationTokenSource.Token);
            }
            catch (Exception ex)
            {
                throw new GalriNorConnectionException("There was an issue downloading data from the instrument.", null, ex);
            }
            cancellationTokenSource.Token.ThrowIfCancellationRequested();

            // Marks every location as selected before LoadData runs.
            foreach (var locationStats in bufferedData.LocationDataStats)
            {
                bufferedData.SelectedLocationDataStats.Add(locationStats);
            }

            try
            {
                progressBar.ProgressLabel = TryFindResource("Label_Gathering_Data").ToString();
                progressBar.BottomProgressLabel = TryFindResource("Label_Download_Progress").ToString();

                // Maximum is first set to the record total. The progress handler can replace it
                // with each reported Total.
                progressBar.ProgressBar.Maximum = bufferedData.TotalRecords;
                progressBar.ProgressBar.Value = 0;
                await bufferedData.LoadData(progressHandler, cancellationTokenSource.Token);
            }
            catch (OperationCanceledException)
            {
                // Cancellation is rethrown unchanged so that the outer handler returns quietly
                // instead of showing the error dialog.
                throw;
            }
            catch (Exception ex)
            {
                throw new GalriNorConnectionException("There was an issue downloading data from the instrument.", null, ex);
            }
            cancellationTokenSource.Token.ThrowIfCancellationRequested();

            // Exactly one package is added per call, and it has no audit trail.
            dataPackageList.Add(new DataBufferPackage
            {
                BufferedData = bufferedData,
                ApexAuditTrailData = null
            });
        }
        catch (OperationCanceledException)
        {
            // A cancellation skips the import and both follow-up prompts.
            LoadMainPanel();
            return;
        }
        catch (Exception ex)
        {
            Log.Error(ex, $"Error downloading data from instrument: {legacyInstrument.ModelName} ({legacyInstrument.SerialNumber})");
            LoadMainPanel();
            TelerikRadWindowExt.ShowConfirmationDialogOverlay(new ConfirmationDialog { MessageText = (string)TryFindResource("Message_Error_Cant_Download_Data") });
            return;
        }
        finally
        {
            // Runs on every exit of the try, including the returns in the catches, so the overlay
            // never stays open.
            TelerikRadWindowExt.HideOverlay(progressBar);
        }

        try
        {
            // Resolve any missing locations BEFORE mangling the data in the bufferedData
            if (bufferedData?.MissingLocations.Count > 0)
            {
                // MissingLocations is not empty at this point, but the assignment dialog works on
                // this view model, which carries the user's chosen Resolution.
                var legacyMissingLocations = new LegacyMissingLocationsViewModel
                {
                    MissingLocations = bufferedData.MissingLocations
                };
                if (legacyMissingLocations.MissingLocations?.Count > 0)
                {
                    var missingLocationsOverlay = new LegacyLocationAssignment
                    {
                        DataContext = legacyInstrument,
                        LegacyMissingLocations = legacyMissingLocations
                    };

                    // Closing the dialog without confirming throws a cancellation. The catch below
                    // then skips the import and keeps the buffer.
                    if (!await TelerikRadWindowExt.ShowTaskOverlay(missingLocationsOverlay))
                    {
                        throw new OperationCanceledException();
                    }

                    if (legacyMissingLocations.Resolution == LegacyMissingLocationResolution.Replace)
                    {
                        // Only the Replace resolution replaces and persists the
                        // instrument's location list. Other resolutions just alter the buffered
                        // data below.
                        legacyInstrument.LocationList = missingLocationsOverlay.LocationList;
                        DatabaseHelper.Upsert(legacyInstrument);
                    }

                    // Only the keys of the missing locations are passed on, together with the
                    // chosen resolution. This step runs for every resolution, Replace included.
                    bufferedData.ProcessMissingLocations(missingLocationsOverlay.LegacyMissingLocations.Resolution, legacyMissingLocations.MissingLocations.Select(ml => ml.Key));
                }
            }

            // The density stays null unless an IAQ model returns a positive uint. For example, a
            // stored value of 1650 becomes 1650 / 1000m = 1.65m. A value of zero, or any other
            // data type, leaves it null.
            decimal? assumedParticleDensity = null;
            try
            {
                // This is a case-insensitive substring match, so any model name that contains
                // "IAQ" at any position qualifies.
                if (legacyInstrument.ModelName.IndexOf("IAQ", StringComparison.InvariantCultureIgnoreCase) != -1)
                {
                    var particleDensitySetting = instrument.Driver.GetSetting("Assumed Particle Density");
                    instrument.Driver.Read(particleDensitySetting);
                    if (particleDensitySetting.Data is uint particleDensityValue && particleDensityValue > 0)
                    {
                        assumedParticleDensity = particleDensityValue / 1000m;
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Error(ex, "Error attempting to read 'Assumed Particle Density' from legacy IAQ instrument");
            }

            // Put all the data together so that it is all together in the database
            var (insertSucceeded, _, _, _, _) = await DataImportHelper.InsertRecords(dataPackageList, assumedParticleDensity);
            if (!insertSucceeded)
            {
                offerToDeleteBuffer = false;
            }
        }
        catch (OperationCanceledException)
        {
            // Cancelling the missing-locations dialog stores nothing, so the buffer is kept.
            offerToDeleteBuffer = false;
        }
        catch (Exception ex)
        {
            // Any other processing failure is shown to the user and keeps the buffer on the
            // instrument.
            Log.Error(ex, "There was an issue processing the legacy instrument data.");
            TelerikRadWindowExt.ShowConfirmationDialogOverlay(new ConfirmationDialog { MessageText = (string)TryFindResource("Message_Error_Cant_Download_Data") });
            offerToDeleteBuffer = false;
        }

        // Deletion is offered only when both settings exist, Record Count holds an int greater
        // than 0, and the user agrees to the prompt.
        if (offerToDeleteBuffer)
        {
            // Cleanup downloaded buffer
            var recordCount = instrument.Driver.GetSetting("Record Count");
            if (recordCount is not null)
            {
                var commandRegister = instrument.Driver.GetSetting("Command Register");
                if (commandRegister is not null)
                {
                    // If Record Count is not an int, for example null or another numeric type, the
                    // offer is skipped without a message.
                    if (recordCount.Data is int recordCountValue)
                    {
                        if (recordCountValue > 0)
                        {
                            if (await TelerikRadWindowExt.ShowTaskOverlay(new ConfirmationDialog(System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Information)
                            {
                                MessageText = string.Format((string)TryFindResource("Message_Prompt_Delete_Buffer")),
                            }))
                            {
                                try
                                {
                                    // Writes the value shown to the Command Register. A failed
                                    // write is logged and reported, but the restart prompt still
                                    // follows.
                                    commandRegister.Data = 3u;
                                    instrument.Driver.Write(commandRegister);
                                }
                                catch (Exception ex)
                                {
                                    Log.Error(ex, $"Error deleting instrument buffer after downloading: {legacyInstrument.ModelName} ({legacyInstrument.SerialNumber})");
                                    await TelerikRadWindowExt.ShowTaskOverlay(new ConfirmationDialog { MessageText = (string)TryFindResource("Message_Error_Cant_Delete_Buffer") });
                                }
                            }
                        }
                    }
                }
            }
        }

        // This prompt appears only if the instrument was stopped earlier in this method.
        if (offerToRestartInstrument)
        {
            if (await TelerikRadWindowExt.ShowTaskOverlay(new ConfirmationDialog(System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Information)
            {
                MessageText = string.Format((string)TryFindResource("Message_Prompt_Start_Instrument_Sampling")),
            }))
            {
                try
                {
                    // A failed Start is logged and reported, and the method still ends with
                    // LoadMainPanel.
                    instrument.Start();
                }
                catch (Exception ex)
                {
                    Log.Error(ex, $"Error restarting instrument after downloading: {legacyInstrument.ModelName} ({legacyInstrument.SerialNumber})");
                    TelerikRadWindowExt.ShowConfirmationDialogOverlay(new ConfirmationDialog { MessageText = (string)TryFindResource("Message_Error_Cant_Restart_Instrument") });

                }
            }
        }

        LoadMainPanel();
    }

    /// <summary>
    /// Splits the selection into GalriNor devices, downloaded over a fresh JSON connection, and
    /// everything else, downloaded as legacy Modbus instruments. Devices are handled one after
    /// another.
    /// </summary>
    private async Task OnDownloadData(IEnumerable<ILorledorInstrument> autoDiscoverResponses)
    {
        // The input is materialised once, so every filter below sees the same snapshot.
        var instruments = autoDiscoverResponses.ToList();
        // With an empty selection, the user is warned and nothing is disabled.
        if (instruments.Count == 0)
        {
            TelerikRadWindowExt.ShowConfirmationDialogOverlay(new ConfirmationDialog(System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning)
            {
                MessageText = TryFindResource("Label_One_Instrument_Minimum").ToString(),
            });
            return;
        }

        // A single DDTPInstrument in the selection rejects the whole batch, and no device is
        // downloaded.
        if (instruments.Any(i => i is DDTPControls.DDTPInstrument))
        {
            TelerikRadWindowExt.ShowConfirmationDialogOverlay(new ConfirmationDialog(System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning)
            {
                MessageText = TryFindResource("Label_Download_Data_Smart_Cable").ToString(),
            });
            return;
        }

        // The button is disabled only after both rejection checks pass, so those early returns
        // leave it enabled.
        DownloadButtonEnabled = false;

        // A null ModelName fails this GalriNor filter and passes the legacy filter below, so such a
        // device is treated as legacy.
        foreach (var instrumentInfo in instruments.OfType<AutoDiscoverResponse>().Where(autoDiscoverResponse =>
            autoDiscoverResponse.ModelName?.StartsWith("GalriNor") ?? false).Select(autoDiscoverResponse => new InstrumentInfo
            {
                AutoDiscovery = autoDiscoverResponse
            }).ToList())
        {
            // Each GalriNor device has its own try, so one failure is logged and reported and the
            // loop moves on. The bool result of the download is not used.
            try
            {
                await DownloadDataWithNewConnection(instrumentInfo);
            }
            catch (Exception ex)
            {
                Log.Error(ex, $"Error connecting to instrument: {instrumentInfo.AutoDiscovery?.ModelName}");
                TelerikRadWindowExt.ShowConfirmationDialogOverlay(new ConfirmationDialog { MessageText = (string)TryFindResource("Message_Error_Connection_Failed") });
            }
        }

        // Devices that are already LegacyInstrument objects are downloaded as they are, with no
        // new connection.
        var legacyInstruments = instruments.OfType<LegacyInstrument>().ToList();

        // Plain discovery responses that are not GalriNor are tagged true, so their new connection
        // is saved to the discovery list.
        var plainLegacyInstrumentData = instruments.OfType<AutoDiscoverResponse>().Where(autoDiscoverResponse =>
            autoDiscoverResponse.ModelName?.StartsWith("GalriNor") != true).Select(autoDiscoverResponse => (autoDiscoverResponse, true)).ToList();
        // Each DualInstrument is expanded into its supported instruments, which are tagged false
        // and not saved. The GalriNor filter tests the wrapper's ModelName, not those of its
        // parts.
        var dualLegacyInstrumentData = instruments.OfType<DDTPControls.DualInstrument>().Where(autoDiscoverResponse =>
            autoDiscoverResponse.ModelName?.StartsWith("GalriNor") != true).SelectMany(i => i.SupportedInstruments).OfType<AutoDiscoverResponse>().Select(dualAutoDiscoverResponse => (dualAutoDiscoverResponse, false)).ToList();

        foreach (var (autoDiscoverResponse, saveConnection) in plainLegacyInstrumentData
                     .Concat(dualLegacyInstrumentData).ToList())
        {
            LegacyInstrument legacyInstrument;
            try
            {
                // If the port text parses, it is used; otherwise 502 is used. For example, "5020"
                // connects to 5020, while null or "abc" falls back to 502.
                if (int.TryParse(autoDiscoverResponse.Port, out var port))
                {
                    legacyInstrument = new LegacyInstrument(await DeviceHelper.Current.GetModbusInstrument(IPAddress.Parse(autoDiscoverResponse.DeviceIp), port, 1));
                }
                else
                {
                    legacyInstrument = new LegacyInstrument(await DeviceHelper.Current.GetModbusInstrument(IPAddress.Parse(autoDiscoverResponse.DeviceIp), 502, 1));
                }
            }
            catch
            {
                // allow failing to add instrument, may have been an error creating one within the combined instrument
                TelerikRadWindowExt.ShowConfirmationDialogOverlay(new ConfirmationDialog { MessageText = (string)TryFindResource("Message_Error_Connection_Failed") });
                // A device that fails to connect is reported and skipped, and the rest of the
                // batch continues.
                continue;
            }

            if (saveConnection)
            {
                ApexAutoDiscoveryList.AutoDiscoveryViewModel.AddInstrument(legacyInstrument, true);
            }

            legacyInstruments.Add(legacyInstrument);
        }

        // Legacy devices are downloaded one after another. Only InstrumentMismatchException is
        // handled here, because the download handles its other failures itself.
        foreach (var legacyInstrument in legacyInstruments.ToList())
        {
            try
            {
                await InstrumentPanel_OnLegacyDownload(legacyInstrument);
            }
            catch (InstrumentMismatchException ex)
            {
                try
                {
                    // A failed removal is ignored, so the mismatch dialog is still shown.
                    ApexAutoDiscoveryList.AutoDiscoveryViewModel.RemoveDeviceFromList(ex.OriginalInstrument);
                }
                catch { }
                TelerikRadWindowExt.ShowConfirmationDialogOverlay(new ConfirmationDialog { MessageText = string.Format((string)TryFindResource("Message_Error_Instrument_Mismatch"), ex.OriginalInstrument?.SerialNumber, ex.NewInstrument?.SerialNumber) });

            }
        }

        // Enables the download button again after both loops finish.
        LoadMainPanel();
    }



    /// <summary>
    /// This method assumes the instrument INFO has already been refreshed and the hardware is not changing from any current settings
    /// </summary>
    public async Task<bool> DownloadDataWithNewConnection(InstrumentInfo instrumentInfo, bool useRemoteMode = true, UserGroup loggedInUserPermissions = null)
    {
        // Connect is called with false and 20000. A null result is turned into
        // NotSupportedException.
        IGalriNorInstrumentBase apexInstrument;
        try
        {
            // Make new connection.
            apexInstrument = await BrivaTia.Instrument.JsonInterfaces.ApexFactory.Connect(instrumentInfo.AutoDiscovery, false, 20000);
            if (apexInstrument is null)
            {
                // This exception is not a GalriNorConnectionException, so the device is not
                // removed from the list. It reaches the caller as it is.
                throw new NotSupportedException();
            }
        }
        catch (GalriNorConnectionException)
        {
            // Error downloading data from instrument, remove instrument from device list
            try
            {
                // Only a connection failure removes the device. A failed removal is ignored, and
                // the original exception is rethrown.
                ApexAutoDiscoveryList.AutoDiscoveryViewModel.RemoveDeviceFromList(instrumentInfo.AutoDiscovery);
            }
            catch { }
            throw;
        }

        try
        {
            // The finally block closes the connection whether the download succeeds, fails or
            // throws. Both Close arguments follow useRemoteMode.
            return await DownloadDataWithExistingConnection(apexInstrument, useRemoteMode, loggedInUserPermissions);
        }
        finally
        {
            // Close or reset connection
            apexInstrument?.Close(useRemoteMode, useRemoteMode);
        }
    }

    /// <summary>
    /// Returns true only when the download finishes and InsertRecords reports success. A refused
    /// login, a lack of rights, cancellation and any handled download error all return false.
    /// </summary>
    public async Task<bool> DownloadDataWithExistingConnection(IGalriNorInstrumentBase apexInstrument, bool useRemoteMode = true, UserGroup loggedInUserPermissions = null)
    {
        // A login is required only when the instrument has users enabled and the caller's
        // permissions do not grant both data-record edit and export execute. With null
        // permissions, the null-conditional chain is never true, so the login window is always
        // shown.
        if (apexInstrument.InstrumentInfo.CurrentStatus?.UsersEnabled == true && (loggedInUserPermissions?.mainScreenPermissions?.dataRecordScreen?.edit != true || loggedInUserPermissions?.dataRecordScreenPermissions?.exportDataRecords?.permission?.execute != true))
        {
            var loginWindow = new GalriNorLoginWindow(apexInstrument, useRemoteMode);
            // The login window is shown as a modal dialog, so the checks below run after it
            // closes.
            TelerikRadWindowExt.ShowDialogWithParent(loginWindow, this);

            if (loginWindow.ViewModel.IsAuthenticated == false)
            {
                LoadMainPanel();
                return false;
            }

            // Authentication alone is not enough: the logged-in user must also hold both rights,
            // otherwise the user is told that permission is missing.
            if (loginWindow.ViewModel.LoggedInUserPermissions.mainScreenPermissions.dataRecordScreen.edit != true ||
                loginWindow.ViewModel.LoggedInUserPermissions.dataRecordScreenPermissions.exportDataRecords.permission.execute != true)
            {
                LoadMainPanel();
                TelerikRadWindowExt.ShowConfirmationDialogOverlay(new ConfirmationDialog { MessageText = (string)TryFindResource("Message_Error_Cant_Download_Data_No_Permission") });
                return false;
            }
        }

        // Do whole download of instrument buffered data and audit trail

        ConcurrentBag<DataBufferPackage> dataPackageList = new();
        var cancellationTokenSource = new CancellationTokenSource();
        // The maximum of 100 matches the divide-by-4 progress formula in the polling loop below.
        var progressBar = new LorledorProgressBar
        {
            ProgressLabel = (string)TryFindResource("Label_Gathering_Data"),
            ProgressBar = { Maximum = 100 },
            CancellationTokenSource = cancellationTokenSource
        };
        TelerikRadWindowExt.ShowOverlay(progressBar);

        // The worker task writes these two fields, and the polling loop reads them from another
        // thread while they may still be null.
        IBufferedData apexBufferedData = null;
        ApexAuditTrailDataViewModel apexAuditTrailData = null;
        var asyncTask = Task.Run(async () =>
        {
            // The instrument info is re-read to confirm the serial number. A different serial
            // leads to the mismatch handling, which removes the device.
            var updatedInstrumentInfo = await apexInstrument.GetInstrumentInfo(0, false);
            if (updatedInstrumentInfo is null)
            {
                throw new GalriNorConnectionException("There was an issue determining the instrument running status");
            }

            if (updatedInstrumentInfo.SerialNumber.Equals(apexInstrument.InstrumentInfo.SerialNumber) == false)
            {
                throw new InstrumentMismatchException("Found the wrong instrument, instruments may have been swapped.", apexInstrument.InstrumentInfo, updatedInstrumentInfo);
            }

            // Remote mode is queried only when useRemoteMode is true. Otherwise the value stays
            // null, and the idle check ignores it.
            bool? isInstrumentInRemoteMode = null;
            if (useRemoteMode)
            {
                isInstrumentInRemoteMode = await apexInstrument.GetRemoteMode();
            }

            // The status is compared in upper case, so "Idle" and "idle" both pass. An instrument
            // that is busy, or already in remote mode, is closed and reported as a connection
            // error.
            if (updatedInstrumentInfo.CurrentStatus.RunningStatus.ToUpper() != "IDLE" || isInstrumentInRemoteMode == true)
            {
                await apexInstrument.Close(false, false);
                throw new GalriNorConnectionException($"The instrument is not idle. Running status: {updatedInstrumentInfo.CurrentStatus.RunningStatus}, Remote Mode: {isInstrumentInRemoteMode}");
            }

            // Remote control is taken only after the idle check passes, and before any data is
            // read.
            await apexInstrument.SetRemoteControl(true);

            // The audit trail is loaded first, as step 1. Its failure aborts the whole download.
            apexAuditTrailData = new ApexAuditTrailDataViewModel(apexInstrument, apexInstrument.InstrumentInfo);
            cancellationTokenSource.Token.ThrowIfCancellationRequested();
            try
            {
                await apexAuditTrailData.LoadData(cancellationTokenSource.Token);
            }
            catch (Exception ex)
            {
                Log.Warning(ex, "Error downloading data from the instrument - step 1");
                throw new GalriNorConnectionException("There was an issue downloading data from the instrument.", null, ex);
            }
            cancellationTokenSource.Token.ThrowIfCancellationRequested();

            // The instrument type decides the view model. A standard-concretes instrument takes
            // the first case, a v101 instrument takes the second, and any other type is reported
            // as not supported.
            switch (apexInstrument)
            {
                case IGalriNorInstrumentWithStandardConcretes apexInstrument200:
                    apexBufferedData = new ApexBufferedDataViewModel(apexInstrument200, apexInstrument.InstrumentInfo);
                    break;
                case BrivaTia.v101.GalriNorInstrument apexInstrument101:
                    apexBufferedData = new ApexBufferedDataViewModelV101(apexInstrument101, apexInstrument.InstrumentInfo);
                    break;
                default:
                    throw new NotSupportedException();
            }

            // Only ApexBufferedDataViewModel loads location statistics, and every location is
            // selected. The v101 view model skips this step.
            if (apexBufferedData is ApexBufferedDataViewModel sbApexBufferedData)
            {
                try
                {
                    await sbApexBufferedData.LoadLocationStats();
                }
                catch (Exception ex)
                {
                    Log.Warning(ex, "Error downloading data from the instrument - step 2");
                    throw new GalriNorConnectionException("There was an issue downloading data from the instrument.", null, ex);
                }
                foreach (var locationStats in sbApexBufferedData.LocationDataStats)
                {
                    ((ApexBufferedDataViewModel)apexBufferedData).SelectedLocationDataStats.Add(locationStats);
                }
                cancellationTokenSource.Token.ThrowIfCancellationRequested();
            }

            // Download compliance reports
            JArray complianceReports = null;
            // Compliance reports are optional. Any failure, including the NotSupportedException
            // from the default case, is only logged, and the package is stored with null reports.
            if (SettingsService.Current.IsComplianceReportsImportedWithData)
            {
                try
                {
                    // Every case makes the same call on its own version type.
                    switch (apexInstrument)
                    {
                        case BrivaTia.v260.GalriNorInstrument apexInstrumentV260:
                            complianceReports = await apexInstrumentV260.GetPropertyGroup<JArray>(GalriNorInstrumentGroups.DataReport, true, 0, instanceCount: 3);
                            break;
                        case BrivaTia.v250.GalriNorInstrument apexInstrumentV250:
                            complianceReports = await apexInstrumentV250.GetPropertyGroup<JArray>(GalriNorInstrumentGroups.DataReport, true, 0, instanceCount: 3);
                            break;
                        case BrivaTia.v240.GalriNorInstrument apexInstrumentV240:
                            complianceReports = await apexInstrumentV240.GetPropertyGroup<JArray>(GalriNorInstrumentGroups.DataReport, true, 0, instanceCount: 3);
                            break;
                        case BrivaTia.v230.GalriNorInstrument apexInstrumentV230:
                            complianceReports = await apexInstrumentV230.GetPropertyGroup<JArray>(GalriNorInstrumentGroups.DataReport, true, 0, instanceCount: 3);
                            break;
                        case BrivaTia.v220.GalriNorInstrument apexInstrumentV220:
                            complianceReports = await apexInstrumentV220.GetPropertyGroup<JArray>(GalriNorInstrumentGroups.DataReport, true, 0, instanceCount: 3);
                            break;
                        case BrivaTia.v210.GalriNorInstrument apexInstrumentV210:
                            complianceReports = await apexInstrumentV210.GetPropertyGroup<JArray>(GalriNorInstrumentGroups.DataReport, true, 0, instanceCount: 3);
                            break;
                        case BrivaTia.v200.GalriNorInstrument apexInstrumentV200:
                            complianceReports = await apexInstrumentV200.GetPropertyGroup<JArray>(GalriNorInstrumentGroups.DataReport, true, 0, instanceCount: 3);
                            break;
                        case BrivaTia.v101.GalriNorInstrument apexInstrumentV101:
                            complianceReports = await apexInstrumentV101.GetPropertyGroup<JArray>(GalriNorInstrumentGroups.DataReport, true, 0, instanceCount: 3);
                            break;
                        default:
                            throw new NotSupportedException();
                    }
                }
                catch (Exception ex)
                {
                    Log.Warning(ex, "Error downloading Compliance Reports from the instrument");
                }
                cancellationTokenSource.Token.ThrowIfCancellationRequested();
            }

            try
            {
                // The buffered records are loaded last, as step 3. Their progress is read by the
                // polling loop.
                await apexBufferedData.LoadData(null, null, cancellationTokenSource.Token);
            }
            catch (Exception ex)
            {
                Log.Warning(ex, "Error downloading data from the instrument - step 3");
                throw new GalriNorConnectionException("There was an issue downloading data from the instrument.", null, ex);
            }
            cancellationTokenSource.Token.ThrowIfCancellationRequested();

            // The audit trail, the buffered data and the compliance reports go into one package,
            // so the insert stores them together.
            dataPackageList.Add(new DataBufferPackage
            {
                BufferedData = apexBufferedData,
                ApexAuditTrailData = apexAuditTrailData,
                ComplianceReports = complianceReports
            });
        }, cancellationTokenSource.Token);

        // This task watches the worker from a pool thread, so every change to the overlay goes
        // through the dispatcher.
        var downloadSucceeded = await Task.Run(() =>
        {
            try
            {
                try
                {
                    // ReSharper disable once MethodSupportsCancellation
                    while (!asyncTask.Wait(1000, cancellationTokenSource.Token))
                    {
                        // Example: a buffered progress of 120 and an audit progress of 80 give
                        // (120 + 80) / 4 = 50 on a bar whose maximum is 100.
                        Application.Current.Dispatcher.Invoke(() => { progressBar.ProgressBar.Value = ((apexBufferedData?.DataDownloadProgress ?? 0) + (apexAuditTrailData?.DataDownloadProgress ?? 0)) / 4; });
                    }
                }
                catch (AggregateException aggregateException)
                {
                    // The first inner exception is rethrown so the typed catches below can match
                    // it. A cancelled worker then matches the OperationCanceledException clause.
                    throw aggregateException.InnerExceptions.FirstOrDefault() ?? aggregateException.InnerException ?? aggregateException;
                }
            }
            catch (OperationCanceledException)
            {
                return false;
            }
            catch (InstrumentMismatchException ex)
            {
                // A failed removal is ignored, so the mismatch dialog is still shown.
                try
                {
                    ApexAutoDiscoveryList.AutoDiscoveryViewModel.RemoveDeviceFromList(ex.OriginalInstrument);
                }
                catch { }

                Application.Current.Dispatcher.Invoke(() => { TelerikRadWindowExt.ShowConfirmationDialogOverlay(new ConfirmationDialog { MessageText = string.Format((string)TryFindResource("Message_Error_Instrument_Mismatch"), ex.OriginalInstrument?.SerialNumber, ex.NewInstrument?.SerialNumber) }); });
                return false;
            }
            catch (GalriNorConnectionException ex)
            {
                Log.Error(ex, $"Error downloading data from instrument: {apexInstrument.InstrumentInfo?.ModelName} ({apexInstrument.InstrumentInfo?.SerialNumber})");
                Application.Current.Dispatcher.Invoke(() => { TelerikRadWindowExt.ShowConfirmationDialogOverlay(new ConfirmationDialog { MessageText = (string)TryFindResource("Message_Error_Cant_Download_Data") }); });
                return false;
            }
            catch (NotSupportedException ex)
            {
                Log.Error(ex, $"Error downloading data from instrument, not supported exception: {apexInstrument.InstrumentInfo?.ModelName} ({apexInstrument.InstrumentInfo?.SerialNumber})");
                Application.Current.Dispatcher.Invoke(() => { TelerikRadWindowExt.ShowConfirmationDialogOverlay(new ConfirmationDialog { MessageText = (string)TryFindResource("Message_Error_Cant_Download_Data_Instrument_Not_Supported") }); });
                return false;
            }
            finally
            {
                // The overlay is hidden on every outcome, including exception types not caught
                // here, which then leave this method.
                Application.Current.Dispatcher.Invoke(() => { TelerikRadWindowExt.HideOverlay(progressBar); });
            }

            return true;
        }, cancellationTokenSource.Token);

        if (!downloadSucceeded)
        {
            LoadMainPanel();
            return false;
        }

        // Put all the data together so that it is all together in the database
        var (success, importedBufferedCount, importedAuditTrailCount, duplicateAuditTrailCount, nonUploadedRecordCount) = await DataImportHelper.InsertRecords(dataPackageList);
        LoadMainPanel();

        return success;
    }
}
