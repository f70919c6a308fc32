/*
 * Lists instrument configurations from the database in a grid, covering Lscx configuration files
 * and legacy location lists, and creates, imports, uploads and deletes them. ReloadConfigs fills
 * the shared ConfigList collection, which the constructor binds to ConfigGridView, so later
 * additions and removals in the collection show in the grid. Creation and save methods write rows
 * through a fresh ConfigDbContext and then push view models into ConfigList through LoadConfigFile
 * or LoadLegacyConfigs. Several of them record an audit log entry with the authenticated username.
 * Grid selection is read through SelectedConfigProp and reported through ConfigFileSelected, while
 * legacy import and upload show a cancellable progress overlay followed by a result dialog.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Input;
using BrivaTia.Communication.Concretes;
using BrivaTia.Communication.Interfaces;
using BrivaTia.Instrument;
using QuaveTix.Authentication;
using QuaveTix.Controls;
using QuaveTix.Helpers;
using QuaveTix.ValueConverters;
using QuaveTix.ViewModels.ConfigFiles;
using QuaveTix.ViewModels.DataDownload;
using QuaveTix.ViewModels.Locations;
using Database.Model;
using LegacyPortableDriver;
using LegacyPortableDriver.Concretes;
using LegacyPortableDriver.Interfaces;
using LORLEDOR.DataStructures;
using Microsoft.EntityFrameworkCore;
using Serilog;
using Telerik.Windows.Controls;
using ConfirmationDialog = QuaveTix.Controls.ConfirmationDialog;

namespace QuaveTix.Views.ApexConfigManager
{
    public partial class GalriNorConfigList : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Raised from OnSelectedConfig and OnEditConfig, and after a newly created config is
        /// selected; subscribers receive the view model to open.
        /// </summary>
        public event Action<IInstrumentConfigViewModel> ConfigFileSelected;
        /// <summary>
        /// Raised by DeviceViewSelectionChanged with the grid's own sender and event args,
        /// unchanged.
        /// </summary>
        public event EventHandler<SelectionChangeEventArgs> SelectedConfigChanged;
        /// <summary>
        /// ItemsSource is assigned from this property only in the constructor, so replacing the
        /// collection later through the public setter would leave the grid showing the old
        /// instance.
        /// </summary>
        public ObservableCollection<IInstrumentConfigViewModel> ConfigList { get; set; }

        public IInstrumentConfigViewModel SelectedConfigProp
        {
            // Returns null when no row is selected; callers check for this before using the
            // result.
            get { return (IInstrumentConfigViewModel)ConfigGridView.SelectedItem; }
        }

        public GalriNorConfigList()
        {
            InitializeComponent();

            // ReloadConfigs creates ConfigList on its first call, so it has to run before
            // ItemsSource is assigned; otherwise the grid would be bound to null.
            ReloadConfigs();

            ConfigGridView.ItemsSource = ConfigList;
        }

        /// <summary>
        /// Builds configuration bytes from an embedded resource for the requested file version,
        /// stores them as a new Lscx ConfigurationFile, appends the parsed view model and records
        /// an audit entry, then selects the new entry and raises ConfigFileSelected.
        /// </summary>
        public void CreateNewConfig(string embeddedResourceFilename, string displayName, string lscxFileVersion)
        {
            var config = InstrumentConfigExt.GenerateNewConfig(embeddedResourceFilename, lscxFileVersion);

            using (var db = new ConfigDbContext())
            {
                var configurationFile = new ConfigurationFile
                {
                    Name = displayName,
                    Type = ConfigurationFileType.LscxConfig,
                    CreatedByUsername = AuthenticationService.Current.AuthenticatedUsername,
                    CreatedOn = DateTime.UtcNow,
                    GeneratedFrom = ConfigurationFileGeneratedFrom.Default,
                    FileContent = config
                };

                db.ConfigurationFiles.Add(configurationFile);
                // The row is committed before LoadConfigFile parses it, so a parse failure shows
                // an error dialog but leaves the stored file in place.
                db.SaveChanges();

                LoadConfigFile(configurationFile);
            }

            DatabaseHelper.Record(new Database.Model.AuditLog
            {
                Identifier = string.Format((string)TryFindResource("AuditLog_Create_Config_File_With_Version"), displayName,
                    lscxFileVersion),
                Username = AuthenticationService.Current.AuthenticatedUsername,
                CreatedOn = DateTime.UtcNow
            });

            // LoadConfigFile appends at the end, so when parsing succeeded Last() is the file just
            // created.
            if (ConfigList.Any())
            {
                ConfigGridView.SelectedItem = ConfigList.Last();
                ConfigFileSelected?.Invoke(SelectedConfigProp);
            }
        }

        private void ReloadConfigs()
        {
            // On later calls the collection is cleared in place, so the instance bound to the grid
            // stays the same.
            if (ConfigList == null) { ConfigList = new ObservableCollection<IInstrumentConfigViewModel>(); }
            else { ConfigList.Clear(); }
            // Config files are loaded first. Because LoadLegacyConfigs only joins against
            // non-Lscx, non-Unknown entries, after the Clear it finds no matches and appends every
            // stored legacy list.
            LoadConfigFiles();
            LoadLegacyConfigs();
        }

        /// <summary>
        /// Serialises an auto-discovered instrument's configuration into a new Lscx file row.
        /// Returns true once the row is saved, and false after logging a warning on any exception.
        /// The name falls back to ModelName only when Name is null, not when it is empty.
        /// </summary>
        public async Task<bool> SaveInstrumentConfig(AutoDiscoverResponse apex)
        {
            try
            {
                using (var db = new ConfigDbContext())
                {
                    var configurationFile = new ConfigurationFile
                    {
                        Name = apex.Name ?? apex.ModelName,
                        Type = ConfigurationFileType.LscxConfig,
                        CreatedByUsername = AuthenticationService.Current.AuthenticatedUsername,
                        CreatedOn = DateTime.UtcNow,
                        GeneratedFrom = ConfigurationFileGeneratedFrom.Default
                    };

                    using (var stream = new MemoryStream())
                    {
                        // ToArray copies the whole written buffer regardless of the stream
                        // position left by the save.
                        await ConfigurationHelper.SaveConfigToStream(apex, stream);
                        configurationFile.FileContent = stream.ToArray();
                    }

                    db.ConfigurationFiles.Add(configurationFile);
                    await db.SaveChangesAsync();

                    // A parse failure here only shows a dialog, so the method still returns true
                    // because the row was already saved.
                    LoadConfigFile(configurationFile);
                }

                return true;
            }
            catch (Exception ex)
            {
                Log.Warning(ex, "Error saving instrument configuration to a new config file: {@autoDiscoverResponse}",
                    apex);
                return false;
            }
        }

        /// <summary>
        /// Reads location names from a legacy instrument and stores them as a new legacy location
        /// list linked to that instrument, then reports the result in a dialog and an audit entry.
        /// Returns true only when the whole import completes; cancellation or an error gives false.
        /// </summary>
        public async Task<bool> SaveLegacyConfig(LegacyInstrument legacyInstrument)
        {
            // Instruments that report fewer than one location name cannot be imported, so the
            // method returns false before any overlay is shown.
            if (legacyInstrument?.Instrument.NumberOfLocationNames < 1)
            {
                TelerikRadWindowExt.ShowConfirmationDialogOverlay(new ConfirmationDialog()
                {
                    MessageText = (string)TryFindResource("Message_Legacy_Instrument_Location_Names_Not_Supported")
                });
                return false;
            }

            var result = false;
            try
            {
                var lorledorProgressBar = new LorledorProgressBar()
                {
                    ProgressLabel = (string)TryFindResource("Message_Importing_Locations")
                };
                var numberOfLocations = legacyInstrument.Instrument.NumberOfLocationNames;
                var serialNo = legacyInstrument.Instrument.SerialNumber;
                // This source is handed to the progress bar, and its token is checked after the
                // download and for each location, so a cancel request ends the import through
                // OperationCanceledException.
                var cancellationTokenSource = new CancellationTokenSource();

                lorledorProgressBar.ProgressBar.Value = 0d;
                // The initial maximum is the instrument's reported count; the progress callback
                // later replaces both the value and the maximum with the reported figures.
                lorledorProgressBar.ProgressBar.Maximum = numberOfLocations;
                lorledorProgressBar.ProgressBar.IsIndeterminate = false;
                lorledorProgressBar.CancellationTokenSource = cancellationTokenSource;

                TelerikRadWindowExt.ShowOverlay(lorledorProgressBar);

                try
                {
                    try
                    {
                        using (var db = new ConfigDbContext())
                        {
                            var legacyLocationViewModel = new LegacyBufferedDataViewModel(legacyInstrument.Instrument, legacyInstrument);
                            // Progress<T> posts callbacks to the synchronization context captured
                            // at construction, which is why the bar can be updated directly from
                            // here.
                            var progress = new Progress<BasicProgress>(progress =>
                            {
                                lorledorProgressBar.ProgressBar.Value = progress.CurrentProgress;
                                lorledorProgressBar.ProgressBar.Maximum = progress.Total;
                            });
                            await legacyLocationViewModel.LoadLegacyLocations(progress, cancellationTokenSource.Token);
                            cancellationTokenSource.Token.ThrowIfCancellationRequested();

                            var legacyLocations = legacyLocationViewModel.LegacyLocations;

                            var dlist = new LegacyLocationList
                            {
                                Type = (ConfigurationType)ConfigurationTypeToName.Current.ConvertBack(legacyInstrument.ModelName, null, null, null)
                            };

                            db.LegacyLocationLists.Add(dlist);
                            // The first save obtains the generated LegacyLocationListId, which is
                            // then used in the name before a second save. For example, model name
                            // "X" and id 7 give "X 7".
                            db.SaveChanges();
                            dlist.Name = $"{legacyInstrument.ModelName} {dlist.LegacyLocationListId}";
                            db.SaveChanges();

                            legacyInstrument.LocationList = dlist;
                            // The instrument is linked to the new list through this context before
                            // the locations are written.
                            DatabaseHelper.Upsert(legacyInstrument, db);

                            // Left outer join of the instrument's locations with the list's stored
                            // locations on LocationNumber. When the list has no loaded
                            // LegacyLocations collection, every instrument location is paired with
                            // null and added as a new row. A stored match instead gets its names
                            // updated.
                            var pairs = dlist?.LegacyLocations == null
                                ? legacyLocations.Select(location => new { Il = location, Dl = (LegacyLocation)null })
                                : legacyLocations.GroupJoin(dlist.LegacyLocations, il => il.LocationNumber,
                                    dl => dl.LocationNumber, (il, jl) => new { Il = il, Jl = jl }).SelectMany(
                                    a => a.Jl.DefaultIfEmpty(), (a, dl) => new { a.Il, Dl = dl });

                            foreach (var pair in pairs)
                            {
                                cancellationTokenSource.Token.ThrowIfCancellationRequested();

                                if (pair.Dl == null)
                                {
                                    // Both Name and ShortName take the upper-cased instrument
                                    // ShortName. GroupName is set only on newly added rows.
                                    db.LegacyLocations.Add(new LegacyLocation
                                    {
                                        LegacyLocationListId = dlist.LegacyLocationListId,
                                        LocationNumber = pair.Il.LocationNumber,
                                        Name = pair.Il.ShortName.ToUpperInvariant(),
                                        ShortName = pair.Il.ShortName.ToUpperInvariant(),
                                        GroupName = pair.Il.GroupName
                                    });
                                }
                                else
                                {
                                    pair.Dl.Name = pair.Il.ShortName.ToUpperInvariant();
                                    pair.Dl.ShortName = pair.Il.ShortName.ToUpperInvariant();
                                }
                            }

                            // One SaveChanges writes all added and updated locations. A
                            // cancellation inside the loop throws before this line, so no
                            // locations are stored, but the list row and the instrument link saved
                            // earlier remain.
                            db.SaveChanges();
                            legacyLocationViewModel = null;
                        }
                    }
                    finally
                    {
                        // Hides the overlay whether the import finished, was cancelled or failed,
                        // and does so before any dialog is shown.
                        TelerikRadWindowExt.HideOverlay(lorledorProgressBar);
                    }

                    // The same resource string is used for the dialog and the audit entry. The
                    // count is the instrument's reported NumberOfLocationNames, not the number of
                    // rows written.
                    TelerikRadWindowExt.ShowConfirmationDialogOverlay(new ConfirmationDialog
                    {
                        MessageText = string.Format(
                            (string)TryFindResource("AuditLog_Locations_Imported_From_Legacy_Device"), numberOfLocations,
                            serialNo)
                    });

                    DatabaseHelper.Record(new Database.Model.AuditLog
                    {
                        Identifier = string.Format((string)TryFindResource("AuditLog_Locations_Imported_From_Legacy_Device"),
                            numberOfLocations, serialNo),
                        Username = AuthenticationService.Current.AuthenticatedUsername,
                        CreatedOn = DateTime.UtcNow
                    });
                    result = true;
                }
                catch (OperationCanceledException)
                {
                    //Task was cancelled
                }
                catch (Exception ex)
                {
                    // Any non-cancellation failure during the import only shows a generic download
                    // error dialog.
                    TelerikRadWindowExt.ShowConfirmationDialogOverlay(new ConfirmationDialog
                    {
                        MessageText = TryFindResource("Message_Error_Download_Legacy_Locations") as string
                    });
                }
            }
            catch (Exception ex)
            {
                // Logs exceptions raised outside the inner handlers, for example while building or
                // showing the progress overlay.
                Log.Warning(ex, "Error saving instrument configuration to a new config file: {@legacyInstrument}",
                    legacyInstrument);
            }

            // Runs after both success and failure, so a list row committed before a cancellation
            // or error still appears in the grid.
            LoadLegacyConfigs();

            return result;
        }

        /// <summary>
        /// Creates a new legacy location list of the given type, filled with default locations.
        /// Returns false after logging if any step throws.
        /// </summary>
        public bool CreateLegacyConfig(ConfigurationType configurationType)
        {
            try
            {
                // ImmLp lists get 999 locations; every other type gets 200.
                var locationsCount = configurationType == ConfigurationType.ImmLp ? 999 : 200;
                using (var db = new ConfigDbContext())
                {
                    var configurationList = new LegacyLocationList { Type = configurationType };
                    db.LegacyLocationLists.Add(configurationList);
                    db.SaveChanges();

                    // The name is the converter's display name for the type followed by the
                    // generated id, e.g. "<type name> 12".
                    configurationList.Name = ConfigurationTypeToName.Current.Convert(configurationType, null, null, null) + " " + configurationList.LegacyLocationListId;
                    db.SaveChanges();

                    for (var i = 1; i <= locationsCount; i++)
                    {
                        // For i = 7 this gives Name "Location 007" and ShortName "LOC007"; the 000
                        // format pads to three digits, so the last ImmLp entry is "LOC999".
                        db.LegacyLocations.Add(new LegacyLocation
                        {
                            LegacyLocationListId = configurationList.LegacyLocationListId,
                            LocationNumber = i,
                            Name = $"Location {i:000}",
                            ShortName = $"LOC{i:000}"
                        });
                    }

                    // The audit entry is given this context, and the locations are written only by
                    // the SaveChanges that follows.
                    DatabaseHelper.Record(new Database.Model.AuditLog
                    {
                        Identifier = string.Format((string)TryFindResource("AuditLog_Create_Config_File"), configurationList.Name),
                        Username = AuthenticationService.Current.AuthenticatedUsername,
                        CreatedOn = DateTime.UtcNow
                    }, db);

                    db.SaveChanges();
                }

                // Refreshes ConfigList, then selects and reports the last entry as CreateNewConfig
                // does.
                LoadLegacyConfigs();

                if (ConfigList.Any())
                {
                    ConfigGridView.SelectedItem = ConfigList.Last();
                    ConfigFileSelected?.Invoke(SelectedConfigProp);
                }
            }
            catch (Exception ex)
            {
                // On failure, ConfigList is not refreshed and no row is selected.
                Log.Warning(ex, $"There was a problem creating a new {configurationType} location list.");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Links the instrument to the location list of the selected legacy config, then asks for
        /// confirmation before overwriting the instrument's location names. The upload itself runs
        /// in the dialog callback. Returns false at once when the selection is not a legacy config.
        /// </summary>
        public bool UploadLegacyConfig(LegacyInstrument legacyInstrument)
        {
            var result = false;
            var config = SelectedConfigProp;
            if (config is not LegacyInstrumentConfigViewModel legacyConfig) { return result; }

            using (var dbContext = new ConfigDbContext())
            {
                // The list is looked up again by id in this context, so the instrument is linked
                // to the stored entity rather than the view model's copy.
                var getList = dbContext.LegacyLocationLists.FirstOrDefault(list =>
                    list.LegacyLocationListId == legacyConfig.LocationList.LegacyLocationListId);

                legacyInstrument.LocationList = getList;
                DatabaseHelper.Upsert(legacyInstrument, null);
            }

            // The link was stored above, so an instrument without location name support stays
            // linked even though nothing is uploaded.
            if (legacyInstrument?.Instrument.NumberOfLocationNames < 1)
            {
                TelerikRadWindowExt.ShowConfirmationDialogOverlay(new ConfirmationDialog
                {
                    MessageText = (string)TryFindResource("Message_Legacy_Instrument_Location_Names_Not_Supported")
                });
                return result;
            }

            var confirmationDialog = new ConfirmationDialog(buttons: MessageBoxButtons.YesNo,
                messageBoxIcon: MessageBoxIcon.Asterisk)
            {
                MessageText = TryFindResource("Message_Confirm_Overwrite_Legacy_Instrument_Locations").ToString()
            };
            // The callback passes the dialog's Result to UploadLegacyLocations and writes the
            // outcome into result. The value returned next is whatever result holds when
            // ShowConfirmationDialogOverlay returns.
            TelerikRadWindowExt.ShowConfirmationDialogOverlay(confirmationDialog,
                async () =>
                {
                    result = await UploadLegacyLocations(confirmationDialog.Result, legacyInstrument.Instrument, legacyConfig);
                });
            return result;
        }

        /// <summary>
        /// On any answer other than Yes, disposes the instrument and returns false. Otherwise it
        /// reads the instrument's current names, compares them with the stored list, and sends only
        /// the names that differ.
        /// </summary>
        private async Task<bool> UploadLegacyLocations(DialogResult result, ILegacyInstrumentPoint instrument, LegacyInstrumentConfigViewModel legacyConfig)
        {
            var uploaded = false;
            if (result != DialogResult.Yes)
            {
                instrument.Dispose();
                return uploaded;
            }

            var serialNo = instrument?.SerialNumber;
            var cancellationTokenSource = new CancellationTokenSource();
            var lorledorProgressBar = new LorledorProgressBar
            {
                ProgressLabel = (string)TryFindResource("Message_Verifying_Locations")
            };
            lorledorProgressBar.ProgressBar.Value = 0d;
            lorledorProgressBar.ProgressBar.Maximum = instrument.NumberOfLocationNames;
            lorledorProgressBar.ProgressBar.IsIndeterminate = false;
            lorledorProgressBar.CancellationTokenSource = cancellationTokenSource;
            TelerikRadWindowExt.ShowOverlay(lorledorProgressBar);

            var numberOfLocationsUpdated = 0;
            try
            {
                try
                {
                    var progress = new Progress<BasicProgress>(progress =>
                    {
                        lorledorProgressBar.ProgressBar.Value = progress.CurrentProgress;
                        lorledorProgressBar.ProgressBar.Maximum = progress.Total;
                    });
                    var settings = await instrument.GetLocationNames(progress, cancellationTokenSource.Token);
                    cancellationTokenSource.Token.ThrowIfCancellationRequested();

                    var pairs = settings.Select(ls =>
                    {
                        var il = new LegacyLocation();
                        // The location number is the third space-separated word of the setting
                        // name, e.g. "A B 12" gives 12. The Select is lazy, so this parsing runs
                        // during the foreach below, and a malformed name ends in the generic
                        // upload error dialog.
                        il.LocationNumber =
                                int.Parse(ls.Name.Split(' ')[2]);
                        il.ShortName = ls.Data.ToString();
                        il.Name = ls.Data.ToString();
                        return new { LegacyLocation = il, LocationSetting = ls };
                    });
                    // Copies the stored locations into an array that serves as the join's inner
                    // side.
                    var dl = legacyConfig.LocationList?.Locations.ToArray();

                    var newLocations = new List<IDeviceSetting>();

                    lorledorProgressBar.ProgressLabel = (string)TryFindResource("Message_Uploading_Locations");
                    // The bar is shown as indeterminate while the names are compared, since no
                    // count is known yet.
                    lorledorProgressBar.ProgressBar.IsIndeterminate = true;
                    lorledorProgressBar.ProgressBar.Value = 0d;

                    foreach (var pair in pairs.GroupJoin(dl, il => il.LegacyLocation.LocationNumber,
                                 dl => dl.LocationNumber, (il, jl) => new { il, jl }).SelectMany(
                                 a => a.jl.DefaultIfEmpty(), (a, dl) => new { InstrumentLocation = a.il, dl }))
                    {
                        // Skips instrument locations with no stored counterpart, or whose current
                        // Data already equals the stored ShortName. For example, "LOC001" on both
                        // sides is skipped, while a stored "PUMP" replaces it.
                        if (pair.dl == null || ((object)pair.InstrumentLocation.LocationSetting.Data).Equals(pair.dl.ShortName))
                        {
                            continue;
                        }

                        // The setting object itself is changed and then queued, so only changed
                        // settings are sent.
                        pair.InstrumentLocation.LocationSetting.Data = pair.dl.ShortName;
                        newLocations.Add(pair.InstrumentLocation.LocationSetting);
                    }

                    // The maximum is set to the number of changed settings before the upload
                    // reports progress.
                    lorledorProgressBar.ProgressBar.Maximum = newLocations.Count;
                    lorledorProgressBar.ProgressBar.IsIndeterminate = false;
                    // uploaded takes the instrument's result before the cancellation check. A
                    // cancel after a successful upload therefore still returns true but skips the
                    // dialog and the audit entry.
                    var result1 = await instrument.UpdateLocationNames(newLocations, progress, cancellationTokenSource.Token);
                    uploaded = result1;
                    cancellationTokenSource.Token.ThrowIfCancellationRequested();

                    // Only changed settings are counted; for example, 3 differing names out of 200
                    // report 3.
                    numberOfLocationsUpdated = newLocations.Count;
                }
                finally { TelerikRadWindowExt.HideOverlay(lorledorProgressBar); }

                TelerikRadWindowExt.ShowConfirmationDialogOverlay(new ConfirmationDialog
                {
                    MessageText = string.Format((string)TryFindResource("AuditLog_Locations_Uploaded_To_Legacy_Device"), numberOfLocationsUpdated, serialNo)
                });

                DatabaseHelper.Record(new Database.Model.AuditLog
                {
                    Identifier = string.Format((string)TryFindResource("AuditLog_Locations_Uploaded_To_Legacy_Device"), numberOfLocationsUpdated, serialNo),
                    Username = AuthenticationService.Current.AuthenticatedUsername,
                    CreatedOn = DateTime.UtcNow
                });
            }
            catch (OperationCanceledException)
            {
                //Task was cancelled
            }
            catch (Exception ex)
            {
                // Any failure other than cancellation, including a location-number parse failure,
                // only shows the upload error dialog.
                TelerikRadWindowExt.ShowConfirmationDialogOverlay(new ConfirmationDialog
                {
                    MessageText = (string)TryFindResource("Message_Error_Upload_Legacy_Locations")
                });
            }

            return uploaded;
        }

        /// <summary>
        /// Forwards the grid's selection change to SelectedConfigChanged subscribers.
        /// </summary>
        private void DeviceViewSelectionChanged(object sender, SelectionChangeEventArgs e)
        {
            SelectedConfigChanged?.Invoke(sender, e);
        }

        /// <summary>
        /// Appends the parsed file to ConfigList, or shows an error dialog naming the file when
        /// ParseConfigFile returns null.
        /// </summary>
        public void LoadConfigFile(ConfigurationFile configurationFile)
        {
            var parsedConfigFile = ParseConfigFile(configurationFile);
            if (parsedConfigFile != null)
            {
                ConfigList.Add(parsedConfigFile);
            }
            else
            {
                TelerikRadWindowExt.ShowConfirmationDialogOverlay(new ConfirmationDialog()
                {
                    MessageText = string.Format((string)TryFindResource("Message_Error_Parsing_File"),
                        configurationFile.Name)
                });
            }
        }

        public void LoadLegacyConfigs()
        {
            using (var db = new ConfigDbContext())
            {
                // The join works by display name. A legacy entry already in ConfigList with the
                // same name as a stored list is replaced by a fresh view model, which avoids
                // duplicates on reload. Lscx and Unknown entries are never replaced. The stored
                // lists are read first, as a join with an in-memory list runs on the client.
                var joined = db.LegacyLocationLists.AsEnumerable()
                    .GroupJoin(ConfigList.Where(config => config.ConfigType != ConfigurationType.Unknown &&
                                                          config.ConfigType != ConfigurationType.LscxConfig),
                        ll => ll.Name, cl => cl.Name, (ll, jl) => new { ll, jl })
                    .SelectMany(a => a.jl.DefaultIfEmpty(), (a, cl) => new { LocationList = a.ll, Config = cl });

                foreach (var pair in joined)
                {
                    var legacyConfig = new LegacyInstrumentConfigViewModel(pair.LocationList);
                    if (pair.Config == null)
                    {
                        ConfigList.Add(legacyConfig);
                    }
                    else
                    {
                        ConfigList.Remove(pair.Config);
                        ConfigList.Add(legacyConfig);
                    }
                }
            }
        }

        /// <summary>
        /// Returns null when the view model constructor throws or reports IsInitiated false. It
        /// touches no instance state, which lets LoadConfigFiles run it in parallel.
        /// </summary>
        private static GalriNorConfigFileViewModel ParseConfigFile(ConfigurationFile configurationFile)
        {
            try
            {
                var parsedConfigFile = new GalriNorConfigFileViewModel(configurationFile);

                return !parsedConfigFile.IsInitiated ? null : parsedConfigFile;
            }
            catch
            {
                return null;
            }
        }

        private void LoadConfigFiles()
        {
            // Any exception is swallowed, leaving ConfigList without further Lscx entries and
            // showing no message.
            try
            {
                using (var db = new ConfigDbContext())
                {
                    // All rows are read first, then parsed in parallel with PLINQ. Without
                    // AsOrdered, the parsed files may not keep the database row order. The null
                    // filter and the Add calls run afterwards on the calling thread.
                    var configurationFiles = db.ConfigurationFiles.ToList().AsParallel().Select(ParseConfigFile).ToList()
                        .Where(parsedConfigFile => parsedConfigFile != null);

                    foreach (var configFile in configurationFiles) { ConfigList.Add(configFile); }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Raises ConfigFileSelected for the current selection; does nothing when no row is
        /// selected.
        /// </summary>
        public void OnEditConfig(object sender, RoutedEventArgs e)
        {
            var config = SelectedConfigProp;
            if (config != null) { ConfigFileSelected?.Invoke(config); }
        }

        /// <summary>
        /// Asks for confirmation, then removes the selected entry from the grid and from the
        /// database, records an audit entry and disposes the view model. Returns false when nothing
        /// is selected or the user declines.
        /// </summary>
        public async Task<bool> RemoveSelectedConfig()
        {
            var configProp = SelectedConfigProp;
            if (configProp == null) { return false; }

            var result = await TelerikRadWindowExt.ShowTaskOverlay(new ConfirmationDialog(buttons: MessageBoxButtons.YesNo, messageBoxIcon: MessageBoxIcon.Asterisk) { MessageText = string.Format((string)TryFindResource("Message_Delete_Config_File"), configProp.Name) });
            if (!result)
            {
                return false;
            }

            // The entry leaves the grid before the database work, so it disappears even when a
            // default legacy list is kept in storage.
            ConfigList.Remove(configProp);
            using (var db = new ConfigDbContext())
            {
                if (configProp is GalriNorConfigFileViewModel)
                {
                    // The file entity held by the view model is removed through this new context.
                    db.ConfigurationFiles.Remove(((GalriNorConfigFileViewModel)configProp).ConfigurationFile);
                }
                else
                {
                    // Legacy lists are matched by name, taking the first match. Lists flagged
                    // IsDefault are not deleted, but the audit entry is still recorded.
                    var list = db.LegacyLocationLists.FirstOrDefault(list => list.Name.Equals(configProp.Name));
                    if (list != null && !list.IsDefault) { db.Remove(list); }
                }

                DatabaseHelper.Record(new Database.Model.AuditLog
                {
                    Identifier = string.Format((string)TryFindResource("AuditLog_Delete_Config_File"), configProp.Name),
                    Username = AuthenticationService.Current.AuthenticatedUsername,
                    CreatedOn = DateTime.UtcNow
                }, db);
                db.SaveChanges();
            }

            // The view model is disposed only after the database changes are saved.
            configProp.Dispose();
            return true;
        }

        private void OnSelectedConfig(object sender, MouseButtonEventArgs mouseButtonEventArgs)
        {
            // Clicks are ignored while a row is being edited, so editing a cell does not open the
            // config.
            if (ConfigGridView.RowInEditMode != null) { return; }

            var gridView = sender as RadGridView;
            // Uses the sender grid's selection and raises ConfigFileSelected only for a config
            // view model.
            if (gridView?.SelectedItem is IInstrumentConfigViewModel config) { ConfigFileSelected?.Invoke(config); }
        }
    }
}
