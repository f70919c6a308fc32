/*
 * Edits one instrument configuration stored as a database record. It parses the record's bytes
 * into a versioned instrument config, fills the base view model's collections from a cloned
 * snapshot, and writes the serialized config back to the same row on save. Renames are delayed by
 * a one-second timer. When the timer fires, it writes an audit entry, moves older audit rows to
 * the new file name and then stores the name. The timer object is also the lock that guards _name
 * between the Name setter and the timer callback. The constructor assigns ConfigurationFile before
 * blocking on Initialize, so members that read the record, such as LoadData and Name, find it set.
 */
using BrivaTia.v200;
using BrivaTia.v200.Concretes;
using Database.Model;
using LORLEDOR.DataStructures;
using Microsoft.EntityFrameworkCore;
using Serilog;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using BrivaTia.Communication;
using BrivaTia.Instrument;
using QuaveTix.Authentication;
using QuaveTix.ValueConverters;
using QuaveTix.Helpers;
using System.Timers;
using QuaveTix.ViewModels.Users;
using AD = BrivaTia.v210.Concretes;
using Iv200 = BrivaTia.v200.Concretes;
using Iv210 = BrivaTia.v210.Concretes;
using Iv220 = BrivaTia.v220.Concretes;
using Iv230 = BrivaTia.v230.Concretes;
using Iv240 = BrivaTia.v240.Concretes;
using Iv250 = BrivaTia.v250.Concretes;
using Iv260 = BrivaTia.v260.Concretes;
using InstrumentConfigResults = BrivaTia.v200.Concretes.InstrumentConfigResults;


namespace QuaveTix.ViewModels.ConfigFiles
{
    public class GalriNorConfigFileViewModel : GalriNorViewModelBase, IInstrumentConfigViewModel, IDisposable
    {
        private ConfigurationFile _configurationFile;
        /// <summary>
        /// Fires once per Start because AutoReset is false. Restarting it on each edit means a
        /// rename is committed only after a full second with no further edits.
        /// </summary>
        private readonly System.Timers.Timer NameChangeTimer = new System.Timers.Timer(1000) { AutoReset = false };

        [AuditLogging(DisableChangeLogging = true, DisableChangeLoggingOnChildren = true)]
        public ConfigurationFile ConfigurationFile
        {
            get => _configurationFile;
            // The Name getter caches its value in _name on its first read. Once cached, the before
            // and after Name values here are the same string, so only the first assignment, when
            // the cache is still empty, reports a real Name change.
            private set
            {
                // object.Equals returns true for the same instance, and then no change events are
                // raised.
                if (Equals(_configurationFile, value))
                {
                    return;
                }

                ConfigurationFile before = ConfigurationFile;

                string beforeValue = Name;

                _configurationFile = value;

                string afterValue = Name;

                OnPropertyChanged(nameof(Name), beforeValue, afterValue);

                ConfigurationFile after = ConfigurationFile;

                OnPropertyChanged(nameof(ConfigurationFile), before, after);
            }
        }

        /// <summary>
        /// The configuration as read from the file; the view models work on a clone of it.
        /// </summary>
        [AuditLogging(DisableChangeLogging = true, DisableChangeLoggingOnChildren = true)]
        public GalriNorDataSnapshot DataSnapshot { get; set; }

        /// <summary>
        /// The Elapsed handler is attached before anything can start the timer. Wait() blocks the
        /// calling thread until initialization finishes.
        /// </summary>
        public GalriNorConfigFileViewModel(ConfigurationFile configurationFile)
        {
            NameChangeTimer.Elapsed += NameChangeTimer_Elapsed;
            ConfigurationFile = configurationFile;
            Initialize().Wait();
        }

        /// <summary>
        /// No SynchronizingObject is set, so this runs on a thread-pool thread, separate from the
        /// Name setter. Both take the same lock.
        /// </summary>
        private void NameChangeTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            lock (NameChangeTimer)
            {
                // Nothing is committed when the pending name equals the stored one, for example
                // after typing and then reverting within the second, or when it is blank.
                if (_name == ConfigurationFile.Name || string.IsNullOrWhiteSpace(_name))
                {
                    return;
                }

                using (ConfigDbContext db = new ConfigDbContext())
                {
                    // Moves the existing history of this file to the new name. Rows with a null
                    // ConfigurationType are matched too.
                    const string sqlUpdateAuditLog = @"update AuditLogs 
                        set ConfigFileName = @NewConfigFileName 
                        where ConfigFileName = @OldConfigFileName
                        and (ConfigurationType = @ConfigType or ConfigurationType IS NULL)";

                    // Name returns _name here because _name was checked as non-blank. For a rename
                    // from "A" to "B", the new row is filed under "B" with Before "A" and After
                    // "B".
                    db.AuditLogs.Add(new AuditLog()
                    {
                        ConfigFileName = Name,
                        ConfigurationType = ConfigType,
                        Identifier = Name,
                        PropertyName = nameof(Name),
                        Before = ConfigurationFile.Name,
                        After = _name,
                        IsCollectionModified = false,
                        Username = AuthenticationService.Current.AuthenticatedUsername,
                        CreatedOn = DateTime.UtcNow
                    });

                    // The new row is inserted first and already carries "B", so the update below,
                    // which matches only "A", leaves it alone.
                    db.SaveChanges();

                    // ConfigType is passed as its string form, which must match how
                    // ConfigurationType is stored in the AuditLogs table.
                    db.Database.ExecuteSqlCommand(
                        sql: sqlUpdateAuditLog,
                        parameters: new[] { new SQLiteParameter("@OldConfigFileName", ConfigurationFile.Name), new SQLiteParameter("@NewConfigFileName", _name), new SQLiteParameter("@ConfigType", ConfigType.ToString()), }   // parameters
                    );
                }

                // Only update the name if it's successfully logged to the audit log table.
                using (ConfigDbContext db = new ConfigDbContext())
                {
                    // The record is re-read in a fresh context, so only the name changes on the
                    // current database row. If the row is gone, _name keeps the pending value and
                    // the record is left untouched.
                    ConfigurationFile updatedConfigurationFile = db.ConfigurationFiles.SingleOrDefault(c => c.ConfigurationFileId == ConfigurationFile.ConfigurationFileId);
                    if (updatedConfigurationFile == null)
                    {
                        return;
                    }

                    updatedConfigurationFile.Name = _name;

                    db.SaveChanges();

                    // Reassigning the record raises the change notifications for
                    // ConfigurationFile, and for Name as described in its setter.
                    ConfigurationFile = updatedConfigurationFile;
                }
            }
        }

        /// <summary>
        /// Holds the displayed name, which can run ahead of ConfigurationFile.Name until the timer
        /// commits it.
        /// </summary>
        private string _name;

        public string Name
        {
            // Grab it from the config if it's not already loaded.
            get => _name ?? (_name = ConfigurationFile?.Name);
            // Update when the name changes.
            set
            {
                // The comparison is ordinal, so a case-only edit such as "lab" to "Lab" still
                // counts as a change.
                if (string.Equals(_name, value, StringComparison.Ordinal))
                {
                    return;
                }

                // This read may fill _name from the record before the blank check.
                string oldValue = Name;

                // Blank values are dropped without changing _name or restarting the timer.
                if (string.IsNullOrWhiteSpace(value))
                {
                    return;
                }

                // The lock keeps the timer callback from reading _name halfway through an update.
                lock (NameChangeTimer)
                {
                    _name = value;

                    string newValue = Name;

                    OnPropertyChanged(nameof(Name), oldValue, newValue);

                    // Stopping and restarting resets the one-second interval. If "Lab" and then
                    // "Lab2" are typed 0.4 s apart, only "Lab2" is committed, about one second
                    // after the last edit.
                    if (NameChangeTimer.Enabled)
                    {
                        NameChangeTimer.Stop();
                    }

                    NameChangeTimer.Start();
                }
            }
        }

        /// <summary>
        /// Groups includes the group-0 entry added by LoadGroups. A file with 3 groups therefore
        /// gives a GroupCount of 4.
        /// </summary>
        public int? GroupCount => Groups?.Count;

        public int? LocationCount => Locations?.Items?.Count;

        public int? SamplePlanCount => Recipes?.Count;

        public int? UserCount => Users?.Count;

        /// <summary>
        /// Converts the display string in Type back to the enum. If the converter does not return a
        /// ConfigurationType, the enum's default value is used.
        /// </summary>
        public ConfigurationType ConfigType => ConfigurationTypeToName.Current.ConvertBack(Type, null, null, null) as ConfigurationType? ?? default(ConfigurationType);

        /// <summary>
        /// Clears the logged-in user state and refreshes the four count bindings. Nothing is saved,
        /// and the result is always true.
        /// </summary>
        public override Task<bool> Close()
        {
            LoggedInUser = null;
            LoggedInUserPermissions = null;

            OnPropertyChanged(nameof(GroupCount));
            OnPropertyChanged(nameof(LocationCount));
            OnPropertyChanged(nameof(SamplePlanCount));
            OnPropertyChanged(nameof(UserCount));

            return Task.FromResult(true);
        }

        /// <summary>
        /// Reads channel labels, channel maximum and flow rate from Validation, so Validation must
        /// be assigned first. The flow units are fixed as "LPM".
        /// </summary>
        protected override Task<Iv200.Calibration> GetCalibration()
        {
            return Task.FromResult(new Iv200.Calibration
            {
                ChannelParam = new CalibrationChannelParam
                {
                    ChannelLabels = Validation.ChannelLabels,
                    ChannelMax = Validation.ChannelMax
                },
                FlowParam = new FlowParam
                {
                    FlowRate = Validation.FlowRate,
                    FlowRateUnits = "LPM"
                }
            });
        }

        /// <summary>
        /// Any failure ends as false with a log entry. This covers a null parse result, a parsed
        /// object that is not IInstrumentConfigWithName (the cast throws), and an unsupported
        /// version rejected by LoadDataSnapshot.
        /// </summary>
        protected override Task<bool> LoadData()
        {
            try
            {
                IInstrumentConfigWithName config;
                using (MemoryStream memoryStream = new MemoryStream(ConfigurationFile.FileContent))
                {
                    config = (IInstrumentConfigWithName)ConfigurationHelper.GetInstrumentConfig(memoryStream);
                    if (config == null)
                    {
                        throw new NotSupportedException();
                    }

                    // The name from the database record replaces whatever name the file itself
                    // carries.
                    config.ConfigName = ConfigurationFile.Name;
                }

                DataSnapshot = new GalriNorDataSnapshot { InstrumentConfig = config };

                // config is already known to be non-null here. LoadDataSnapshot either returns
                // true or throws, so success is true whenever this line completes.
                bool success = DataSnapshot.InstrumentConfig != null && LoadDataSnapshot(DataSnapshot);

                // The hash is taken after the view models are populated.
                LastUpdatedHash = GetDataHash();

                return Task.FromResult(success);
            }
            catch (Exception ex)
            {
                Log.Error(ex, "Error loading data from config file");
                return Task.FromResult(false);
            }
        }

        /// <summary>
        /// Clones the config built from the current view model state, so the caller cannot change
        /// this view model through the returned snapshot.
        /// </summary>
        public override GalriNorDataSnapshot GetDataSnapshot()
        {
            return new GalriNorDataSnapshot
            {
                InstrumentConfig = GetConfig().Clone()
            };
        }

        /// <summary>
        /// Returns the same snapshot as GetDataSnapshot, typed as object.
        /// </summary>
        public object GetSnapshot()
        {
            return GetDataSnapshot();
        }

        /// <summary>
        /// The incoming snapshot is cloned first, so the view models never share objects with the
        /// caller's snapshot, including DataSnapshot. Each branch needs both the concrete type and
        /// an exact version string. An Iv240 config whose version reads "2.40" instead of "2.4"
        /// falls through to the exception.
        /// </summary>
        public override bool LoadDataSnapshot(GalriNorDataSnapshot galriNorDataSnapshot)
        {
            galriNorDataSnapshot = new GalriNorDataSnapshot
            {
                InstrumentConfig = galriNorDataSnapshot.InstrumentConfig.Clone()
            };

            if (galriNorDataSnapshot.InstrumentConfig is Iv200.InstrumentConfig instrumentConfigV200 && instrumentConfigV200.Validation?.Version == "2.00")
            {
                // Validation must be assigned before GetCalibration, which reads it. Type must be
                // set before the certification view models are built, since each one receives it.
                Validation = galriNorDataSnapshot.InstrumentConfig.Validation;
                Calibration = GetCalibration().Result;
                Type = galriNorDataSnapshot.InstrumentConfig.GetConfigType().GetPrettyString();

                // Locations must exist before LoadGroups, which walks Locations.Items to place
                // each location in a group.
                Locations = new Locations.LocationsViewModel(instrumentConfigV200.Locations);
                LoadGroups(instrumentConfigV200.Groups);

                // The view models are built in parallel. OrderBy then sorts the merged results by
                // recipe number before they go into the collection.
                Recipes = new ObservableCollection<RecipeViewModel>(instrumentConfigV200.Recipes.AsParallel().Select(configRecipe => new RecipeViewModel(this, configRecipe)).OrderBy(recipe => recipe.Recipe.recipeNumber));

                Certifications = new ObservableCollection<CertificationViewModel>(instrumentConfigV200.Certifications.AsParallel().Select(configCertification => new CertificationViewModel(this, configCertification, Type)).OrderBy(certification => certification.Certification.certificationNumber));
                Presets = new ObservableCollection<PresetViewModel>(instrumentConfigV200.Presets.AsParallel().Select(configPreset => new PresetViewModel(this, configPreset)).OrderBy(preset => preset.Preset.presetNumber));

                // The v200 branch uses UserViewModelV200 and has no user groups. Neither this
                // branch nor the v210 branch assigns DataTags, so DataTags keeps its previous
                // value.
                Users = new ObservableCollection<IUserViewModel>(instrumentConfigV200.Users.Select(u => (IUserViewModel)new UserViewModelV200(u, this)).ToList());
                UserGroups = null;

                Settings = instrumentConfigV200.Settings;
            }
            else if (galriNorDataSnapshot.InstrumentConfig is Iv210.InstrumentConfig instrumentConfigV210 && instrumentConfigV210.Validation?.Version == "2.01")
            {
                Validation = galriNorDataSnapshot.InstrumentConfig.Validation;
                Calibration = GetCalibration().Result;
                Type = galriNorDataSnapshot.InstrumentConfig.GetConfigType().GetPrettyString();

                Locations = new Locations.LocationsViewModel(instrumentConfigV210.Locations);
                LoadGroups(instrumentConfigV210.Groups);

                Recipes = new ObservableCollection<RecipeViewModel>(instrumentConfigV210.Recipes.AsParallel().Select(configRecipe => new RecipeViewModel(this, configRecipe)).OrderBy(recipe => recipe.Recipe.recipeNumber));

                Certifications = new ObservableCollection<CertificationViewModel>(instrumentConfigV210.Certifications.AsParallel().Select(configCertification => new CertificationViewModel(this, configCertification, Type)).OrderBy(certification => certification.Certification.certificationNumber));
                Presets = new ObservableCollection<PresetViewModel>(instrumentConfigV210.Presets.AsParallel().Select(configPreset => new PresetViewModel(this, configPreset)).OrderBy(preset => preset.Preset.presetNumber));

                Users = new ObservableCollection<IUserViewModel>(instrumentConfigV210.Users.Select(u => (IUserViewModel)new UserViewModelV210(u, this)).ToList());
                // A missing UserGroups list becomes an empty collection instead of null.
                UserGroups = new ObservableCollection<PermissionLevelViewModel>(instrumentConfigV210.UserGroups?.Select(ug => new PermissionLevelViewModel(ug)) ?? Array.Empty<PermissionLevelViewModel>());

                Settings = instrumentConfigV210.Settings;
            }
            else if (galriNorDataSnapshot.InstrumentConfig is Iv220.InstrumentConfig instrumentConfigV220 && instrumentConfigV220.Validation?.Version == "2.02")
            {
                Validation = galriNorDataSnapshot.InstrumentConfig.Validation;
                Calibration = GetCalibration().Result;
                Type = galriNorDataSnapshot.InstrumentConfig.GetConfigType().GetPrettyString();

                Locations = new Locations.LocationsViewModel(instrumentConfigV220.Locations);
                LoadGroups(instrumentConfigV220.Groups);

                Recipes = new ObservableCollection<RecipeViewModel>(instrumentConfigV220.Recipes.AsParallel().Select(configRecipe => new RecipeViewModel(this, configRecipe)).OrderBy(recipe => recipe.Recipe.recipeNumber));

                Certifications = new ObservableCollection<CertificationViewModel>(instrumentConfigV220.Certifications.AsParallel().Select(configCertification => new CertificationViewModel(this, configCertification, Type)).OrderBy(certification => certification.Certification.certificationNumber));
                Presets = new ObservableCollection<PresetViewModel>(instrumentConfigV220.Presets.AsParallel().Select(configPreset => new PresetViewModel(this, configPreset)).OrderBy(preset => preset.Preset.presetNumber));

                // From 2.02 onward the users still use UserViewModelV210, and DataTags is filled,
                // or emptied when absent.
                Users = new ObservableCollection<IUserViewModel>(instrumentConfigV220.Users.Select(u => (IUserViewModel)new UserViewModelV210(u, this)).ToList());
                UserGroups = new ObservableCollection<PermissionLevelViewModel>(instrumentConfigV220.UserGroups?.Select(ug => new PermissionLevelViewModel(ug)) ?? Array.Empty<PermissionLevelViewModel>());

                DataTags = new ObservableCollection<DataTags.DataTagViewModel>(instrumentConfigV220.DataTags?.Select(dataTag => new DataTags.DataTagViewModel(this, dataTag)) ?? Array.Empty<DataTags.DataTagViewModel>());

                Settings = instrumentConfigV220.Settings;
            }
            else if (galriNorDataSnapshot.InstrumentConfig is Iv230.InstrumentConfig instrumentConfigV230 && instrumentConfigV230.Validation?.Version == "2.03")
            {
                Validation = galriNorDataSnapshot.InstrumentConfig.Validation;
                Calibration = GetCalibration().Result;
                Type = galriNorDataSnapshot.InstrumentConfig.GetConfigType().GetPrettyString();

                Locations = new Locations.LocationsViewModel(instrumentConfigV230.Locations);
                LoadGroups(instrumentConfigV230.Groups);

                Recipes = new ObservableCollection<RecipeViewModel>(instrumentConfigV230.Recipes.AsParallel().Select(configRecipe => new RecipeViewModel(this, configRecipe)).OrderBy(recipe => recipe.Recipe.recipeNumber));

                Certifications = new ObservableCollection<CertificationViewModel>(instrumentConfigV230.Certifications.AsParallel().Select(configCertification => new CertificationViewModel(this, configCertification, Type)).OrderBy(certification => certification.Certification.certificationNumber));
                Presets = new ObservableCollection<PresetViewModel>(instrumentConfigV230.Presets.AsParallel().Select(configPreset => new PresetViewModel(this, configPreset)).OrderBy(preset => preset.Preset.presetNumber));

                Users = new ObservableCollection<IUserViewModel>(instrumentConfigV230.Users.Select(u => (IUserViewModel)new UserViewModelV210(u, this)).ToList());
                UserGroups = new ObservableCollection<PermissionLevelViewModel>(instrumentConfigV230.UserGroups?.Select(ug => new PermissionLevelViewModel(ug)) ?? Array.Empty<PermissionLevelViewModel>());

                DataTags = new ObservableCollection<DataTags.DataTagViewModel>(instrumentConfigV230.DataTags?.Select(dataTag => new DataTags.DataTagViewModel(this, dataTag)) ?? Array.Empty<DataTags.DataTagViewModel>());

                Settings = instrumentConfigV230.Settings;
            }
            else if (galriNorDataSnapshot.InstrumentConfig is Iv240.InstrumentConfig instrumentConfigV240 && instrumentConfigV240.Validation?.Version == "2.4")
            {
                Validation = galriNorDataSnapshot.InstrumentConfig.Validation;
                Calibration = GetCalibration().Result;
                Type = galriNorDataSnapshot.InstrumentConfig.GetConfigType().GetPrettyString();

                Locations = new Locations.LocationsViewModel(instrumentConfigV240.Locations);
                LoadGroups(instrumentConfigV240.Groups);

                Recipes = new ObservableCollection<RecipeViewModel>(instrumentConfigV240.Recipes.AsParallel().Select(configRecipe => new RecipeViewModel(this, configRecipe)).OrderBy(recipe => recipe.Recipe.recipeNumber));

                Certifications = new ObservableCollection<CertificationViewModel>(instrumentConfigV240.Certifications.AsParallel().Select(configCertification => new CertificationViewModel(this, configCertification, Type)).OrderBy(certification => certification.Certification.certificationNumber));
                Presets = new ObservableCollection<PresetViewModel>(instrumentConfigV240.Presets.AsParallel().Select(configPreset => new PresetViewModel(this, configPreset)).OrderBy(preset => preset.Preset.presetNumber));

                Users = new ObservableCollection<IUserViewModel>(instrumentConfigV240.Users.Select(u => (IUserViewModel)new UserViewModelV210(u, this)).ToList());
                UserGroups = new ObservableCollection<PermissionLevelViewModel>(instrumentConfigV240.UserGroups?.Select(ug => new PermissionLevelViewModel(ug)) ?? Array.Empty<PermissionLevelViewModel>());

                DataTags = new ObservableCollection<DataTags.DataTagViewModel>(instrumentConfigV240.DataTags?.Select(dataTag => new DataTags.DataTagViewModel(this, dataTag)) ?? Array.Empty<DataTags.DataTagViewModel>());

                Settings = instrumentConfigV240.Settings;
            }
            else if (galriNorDataSnapshot.InstrumentConfig is Iv250.InstrumentConfig instrumentConfigV250 && instrumentConfigV250.Validation?.Version == "2.5")
            {
                Validation = galriNorDataSnapshot.InstrumentConfig.Validation;
                Calibration = GetCalibration().Result;
                Type = galriNorDataSnapshot.InstrumentConfig.GetConfigType().GetPrettyString();

                Locations = new Locations.LocationsViewModel(instrumentConfigV250.Locations);
                LoadGroups(instrumentConfigV250.Groups);

                Recipes = new ObservableCollection<RecipeViewModel>(instrumentConfigV250.Recipes.AsParallel().Select(configRecipe => new RecipeViewModel(this, configRecipe)).OrderBy(recipe => recipe.Recipe.recipeNumber));

                Certifications = new ObservableCollection<CertificationViewModel>(instrumentConfigV250.Certifications.AsParallel().Select(configCertification => new CertificationViewModel(this, configCertification, Type)).OrderBy(certification => certification.Certification.certificationNumber));
                Presets = new ObservableCollection<PresetViewModel>(instrumentConfigV250.Presets.AsParallel().Select(configPreset => new PresetViewModel(this, configPreset)).OrderBy(preset => preset.Preset.presetNumber));

                Users = new ObservableCollection<IUserViewModel>(instrumentConfigV250.Users.Select(u => (IUserViewModel)new UserViewModelV210(u, this)).ToList());
                UserGroups = new ObservableCollection<PermissionLevelViewModel>(instrumentConfigV250.UserGroups?.Select(ug => new PermissionLevelViewModel(ug)) ?? Array.Empty<PermissionLevelViewModel>());

                DataTags = new ObservableCollection<DataTags.DataTagViewModel>(instrumentConfigV250.DataTags?.Select(dataTag => new DataTags.DataTagViewModel(this, dataTag)) ?? Array.Empty<DataTags.DataTagViewModel>());

                Settings = instrumentConfigV250.Settings;
            }
            else if (galriNorDataSnapshot.InstrumentConfig is Iv260.InstrumentConfig instrumentConfigV260 && instrumentConfigV260.Validation?.Version == "2.6")
            {
                Validation = galriNorDataSnapshot.InstrumentConfig.Validation;
                Calibration = GetCalibration().Result;
                Type = galriNorDataSnapshot.InstrumentConfig.GetConfigType().GetPrettyString();

                Locations = new Locations.LocationsViewModel(instrumentConfigV260.Locations);
                LoadGroups(instrumentConfigV260.Groups);

                Recipes = new ObservableCollection<RecipeViewModel>(instrumentConfigV260.Recipes.AsParallel().Select(configRecipe => new RecipeViewModel(this, configRecipe)).OrderBy(recipe => recipe.Recipe.recipeNumber));

                Certifications = new ObservableCollection<CertificationViewModel>(instrumentConfigV260.Certifications.AsParallel().Select(configCertification => new CertificationViewModel(this, configCertification, Type)).OrderBy(certification => certification.Certification.certificationNumber));
                Presets = new ObservableCollection<PresetViewModel>(instrumentConfigV260.Presets.AsParallel().Select(configPreset => new PresetViewModel(this, configPreset)).OrderBy(preset => preset.Preset.presetNumber));

                Users = new ObservableCollection<IUserViewModel>(instrumentConfigV260.Users.Select(u => (IUserViewModel)new UserViewModelV210(u, this)).ToList());
                UserGroups = new ObservableCollection<PermissionLevelViewModel>(instrumentConfigV260.UserGroups?.Select(ug => new PermissionLevelViewModel(ug)) ?? Array.Empty<PermissionLevelViewModel>());

                DataTags = new ObservableCollection<DataTags.DataTagViewModel>(instrumentConfigV260.DataTags?.Select(dataTag => new DataTags.DataTagViewModel(this, dataTag)) ?? Array.Empty<DataTags.DataTagViewModel>());

                Settings = instrumentConfigV260.Settings;
            }
            else
            {
                // The exception is thrown before any property is assigned, so the current state
                // stays unchanged when the version is rejected.
                throw new ArgumentException($"Unsupported version of instrument config {galriNorDataSnapshot.InstrumentConfig.Validation?.Version} provided to {nameof(GalriNorConfigFileViewModel)}");
            }

            // Username matching ignores case, and every matching user is flagged.
            if (!string.IsNullOrEmpty(LoggedInUser))
            {
                foreach (IUserViewModel user in Users.Where(u => string.Equals(u.Username, LoggedInUser, StringComparison.OrdinalIgnoreCase)))
                {
                    user.IsLoggedInUser = true;
                }
            }

            // Each location is linked to the preset named by the first number in its presets list.
            // For a list [4, 7], the preset with presetNumber 4 is chosen, or null if no preset
            // has that number.
            foreach (QuaveTix.ViewModels.Locations.LocationViewModel location in Locations.Items)
            {
                if (location.Location.presets.Any())
                {
                    location.Preset = Presets.FirstOrDefault(p => p.Preset.presetNumber == location.Location.presets.FirstOrDefault());
                }
            }

            // Passing GetDataSnapshot lets the audit logger take fresh cloned snapshots later.
            // AuditLogger may be null, in which case nothing is registered.
            AuditLogger?.SetLoggingTarget(this, GetDataSnapshot);

            return true;
        }

        /// <summary>
        /// Builds a group list headed by a synthetic group 0, followed by the file's groups in file
        /// order, then places every location. Any exception is logged and gives false. In that case
        /// Groups may keep its old value even though NoGroup was already replaced.
        /// </summary>
        public bool LoadGroups(IList<Group> groups)
        {
            bool returnResult = false;
            try
            {
                ObservableCollection<QuaveTix.ViewModels.Groups.GroupViewModel> viewModelGroups = new ObservableCollection<QuaveTix.ViewModels.Groups.GroupViewModel>();

                ObservableCollection<int> locations = new ObservableCollection<int>();
                // Covers location numbers 1 to 999, which is 999 entries.
                for (int locationNumber = 1; locationNumber < 1000; locationNumber++)
                {
                    locations.Add(locationNumber);
                }
                NoGroup = new QuaveTix.ViewModels.Groups.GroupViewModel(new Group
                {
                    GroupNumber = 0,
                    Name = string.Empty,
                    Locations = locations
                });
                viewModelGroups.Add(NoGroup);

                foreach (Group configGroup in groups)
                {
                    viewModelGroups.Add(new QuaveTix.ViewModels.Groups.GroupViewModel(configGroup));
                }
                Groups = viewModelGroups;

                foreach (var locationViewModel in Locations.Items)
                {
                    // A location joins the group matching its last listed group number, or group 0
                    // if none matches.
                    locationViewModel.MoveToGroup(Groups.FirstOrDefault(g => g.GroupNumber == locationViewModel.Location.groups.LastOrDefault()) ?? NoGroup, false);
                    // Every location is added to NoGroup's selection as well, whichever group it
                    // joined above.
                    NoGroup.SelectedLocations.Add(locationViewModel);
                }

                returnResult = true;
            }
            catch (Exception ex)
            {
                Log.Error(ex, "Error loading groups");
            }

            return returnResult;
        }

        /// <summary>
        /// pass mirrors SaveData's result, and errorCodes is always empty. Exceptions from SaveData
        /// are not caught here.
        /// </summary>
        protected override async Task<InstrumentConfigResults> SaveConfig()
        {
            var result = new InstrumentConfigResults
            {
                pass = false,
                errorCodes = new ObservableCollection<int>()
            };

            if (await SaveData())
            {
                result.pass = true;
            }

            return result;
        }

        /// <summary>
        /// Only the serialized content and the modification fields are written. The name is stored
        /// by the rename timer instead. Returns false without writing if the row no longer exists.
        /// </summary>
        protected override async Task<bool> SaveData()
        {
            using (ConfigDbContext db = new ConfigDbContext())
            {
                ConfigurationFile updatedConfigurationFile = db.ConfigurationFiles.SingleOrDefault(c => c.ConfigurationFileId == ConfigurationFile.ConfigurationFileId);
                if (updatedConfigurationFile == null)
                {
                    return false;
                }

                using (MemoryStream memoryStream = new MemoryStream())
                {
                    ConfigurationHelper.SaveConfigToStream(GetConfig(), memoryStream);

                    // The config built from the current view models becomes the record's new file
                    // content.
                    updatedConfigurationFile.FileContent = memoryStream.ToArray();
                }

                updatedConfigurationFile.GeneratedFrom = ConfigurationFileGeneratedFrom.EameUpdate;
                updatedConfigurationFile.ModifiedByUsername = AuthenticationService.Current.AuthenticatedUsername;
                // The modification time is stored in UTC, as are the audit entries.
                updatedConfigurationFile.ModifiedOn = DateTime.UtcNow;

                await db.SaveChangesAsync();

                // Assigning the row that was just saved keeps ConfigurationFile in step with the
                // database.
                ConfigurationFile = updatedConfigurationFile;
            }

            return true;
        }

        /// <summary>
        /// Returns a new, empty dictionary on every call, so this class adds no validators.
        /// </summary>
        protected override Dictionary<string, KeyValuePairMutable<bool, Func<string>>> GetValidators()
        {
            Dictionary<string, KeyValuePairMutable<bool, Func<string>>> validators = new Dictionary<string, KeyValuePairMutable<bool, Func<string>>>();

            return validators;
        }

        public void UpsertLoggedInActiveDirectoryUser()
        {
            // If the settings do not carry the v210 AuthenticationParam type, the cast gives null,
            // enableUserGroups stays false and the method returns below.
            AD.AuthenticationParam authenticationParam = Settings.authenticationParam as AD.AuthenticationParam;
            bool enableUserGroups = authenticationParam != null && authenticationParam.enableUserADGroups;

            if (string.IsNullOrWhiteSpace(LoggedInUser) || LoggedInUserPermissions == null || !enableUserGroups)
            {
                // This gets hit when we aren't authentication with ad.
                return;
            }

            try
            {
                // The domain context is disposed when the lookup finishes. Its base DN and secure
                // flag come from the config's own protocol settings.
                using (var domainContext = ActiveDirectoryHelper.GetDomainContext(Settings.protocolParam.adConfig.baseDN, Settings.protocolParam.adConfig.secure))
                {
                    var user = ActiveDirectoryHelper.QueryUser(domainContext, LoggedInUser);
                    // A login that cannot be found in the directory leaves the user list
                    // unchanged.
                    if (user == null)
                    {
                        return;
                    }

                    // Try to find the user.

                    // If we find it, update their user group to the one they just logged in as.
                    UserViewModelV210 userViewModelActive = Users.FirstOrDefault(u => string.Equals(u.Username, LoggedInUser, StringComparison.OrdinalIgnoreCase)) as UserViewModelV210;
                    // An existing user gets its directory names and the group from the current
                    // login. No new user is added.
                    if (userViewModelActive != null)
                    {
                        userViewModelActive.FirstName = user.GivenName;
                        userViewModelActive.LastName = user.Surname;
                        userViewModelActive.UserGroup = LoggedInUserPermissions.userGroupNumber;
                        return;
                    }

                    // See if we need to delete users first to add the new user.
                    if (Users.Count >= 1000)
                    {
                        // Picks one AD-type user to delete. Users in the same group as the current
                        // login come first, since true sorts before false under OrderByDescending.
                        // Next come users not in group 0, since false sorts first under ThenBy.
                        // Among those, the oldest lastLogin goes first.
                        var toDeleteUser = Users
                            .Cast<UserViewModelV210>()
                            .Where(u => u.AccountType == "AD")
                            .OrderByDescending(u => u.UserGroup == LoggedInUserPermissions.userGroupNumber)
                            .ThenBy(u => u.UserGroup == 0)
                            .ThenBy(u => u.User.lastLogin)
                            .FirstOrDefault();

                        // When no AD user can be removed, the login is refused with a localized
                        // message formatted with the limit of 1000.
                        if (toDeleteUser == null)
                        {
                            throw new ArgumentException(string.Format((string)Application.Current.TryFindResource("Message_Error_Max_Users_For_New_Login"), 1000));
                        }

                        DeleteUser(toDeleteUser);
                    }

                    // If we didn't find it, add a user with the group they just logged in as.
                    int userNumber = (Users.Max(u => u.UserNumber) ?? 0) + 1;
                    // The new number is the highest existing UserNumber plus one, and gaps are not
                    // reused. Numbers 1, 2 and 5 give 6. An empty list gives a null Max, so the
                    // number is 1.
                    Iv210.User primitiveUser = new Iv210.User()
                    {
                        userNumber = userNumber,
                        username = LoggedInUser,
                        name = new Iv200.Name
                        {
                            first = user.GivenName,
                            last = user.Surname
                        },
                        accountType = "AD",
                        userGroup = new ObservableCollection<int> { LoggedInUserPermissions.userGroupNumber },
                        type = "userGenerated"
                    };

                    // The new user is wrapped in the same view model type used for v210 and later
                    // users before CreateUser adds it.
                    userViewModelActive = new UserViewModelV210(primitiveUser, this);

                    CreateUser(userViewModelActive);
                }
            }
            catch (ArgumentException)
            {
                // ArgumentException, which carries the user-limit message, reaches the caller. Any
                // other exception is swallowed in the next handler.
                throw;
            }
            catch (Exception)
            {
                // Ignored exception, user can still manually modify their user group from within the session.
            }
        }

        /// <summary>
        /// The body is empty, so disposing changes nothing in this view model.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
