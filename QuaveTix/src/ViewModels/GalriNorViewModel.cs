/*
 * Turns one instrument connection into an editable view model: it reads the calibration, firmware
 * strings and configuration from the instrument, then builds child view models for the
 * configuration's locations, groups, recipes, certifications, presets, users and settings.
 * LoadData is the entry point: it subscribes to status events, loads the calibration, gathers the
 * firmware strings, fetches the configuration and passes it to LoadDataSnapshot. LoadDataSnapshot
 * picks a branch by the configuration's concrete type and exact version string, then runs the Load
 * methods in a fixed order. Locations must come first because the group and preset loops walk
 * Locations.Items, and the calibration must come before certifications because it supplies their
 * model. Saving sends the base class's GetConfig result back to the instrument and renames the
 * instrument only when the edited name differs.
 */
using BrivaTia.Communication;
using BrivaTia.Communication.Concretes;
using BrivaTia.Helper;
using BrivaTia.v200;
using BrivaTia.v200.Concretes;
using QuaveTix.Helpers;
using QuaveTix.ViewModels.ConfigFiles;
using QuaveTix.ViewModels.DataTags;
using QuaveTix.ViewModels.Groups;
using QuaveTix.ViewModels.Locations;
using QuaveTix.ViewModels.Users;
using Serilog;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace QuaveTix.ViewModels
{
    /// <summary>
    /// View model for a single instrument, with separate load branches for configuration versions
    /// 2.00 through 2.6.
    /// </summary>
    public class GalriNorViewModel : GalriNorViewModelBase
    {
        /// <summary>
        /// Firmware version strings keyed "main", "sib", "power" and "mean"; filled by
        /// GetExtraSettings.
        /// </summary>
        private Dictionary<string, string> _extraSettings;
        private Preset _defaultPreset;
        private Certification _quickCertification;
        /// <summary>
        /// Exposed through ZoneLocations; nothing in this class assigns it.
        /// </summary>
        private IList<Location> _zoneLocations;

        /// <summary>
        /// Users starts empty so bindings have a collection before LoadUsers replaces it;
        /// InstrumentName is a copy that SaveConfig compares with InstrumentInfo.Name to decide
        /// whether to send a rename.
        /// </summary>
        public GalriNorViewModel(IGalriNorInstrumentWithStandardConcretes instrument)
        {
            Instrument = instrument;
            Users = new ObservableCollection<IUserViewModel>();
            InstrumentName = instrument.InstrumentInfo.Name;
        }

        public Dictionary<string, string> ExtraSettings
        {
            get => _extraSettings;
            set
            {
                // Dictionary does not override Equals, so this is a reference check; assigning the
                // same instance raises no notification, and later Add calls on it raise none
                // either.
                if (Equals(_extraSettings, value)) return;
                var oldValue = ExtraSettings;
                _extraSettings = value;
                var newValue = ExtraSettings;
                OnPropertyChanged(nameof(ExtraSettings), oldValue, newValue);
            }
        }

        public Preset DefaultPreset
        {
            get => _defaultPreset;
            set
            {
                // Same notify-on-change pattern as ExtraSettings: old and new values are read
                // through the getter around the field write and passed to OnPropertyChanged.
                if (Equals(_defaultPreset, value)) return;
                var oldValue = DefaultPreset;
                _defaultPreset = value;
                var newValue = DefaultPreset;
                OnPropertyChanged(nameof(DefaultPreset), oldValue, newValue);
            }
        }

        public Certification QuickCertification
        {
            get => _quickCertification;
            set
            {
                if (Equals(_quickCertification, value)) return;
                var oldValue = QuickCertification;
                _quickCertification = value;
                var newValue = QuickCertification;
                OnPropertyChanged(nameof(QuickCertification), oldValue, newValue);
            }
        }

        public IList<Location> ZoneLocations
        {
            get => _zoneLocations;
            set
            {
                if (Equals(_zoneLocations, value)) return;
                var oldValue = ZoneLocations;
                _zoneLocations = value;
                var newValue = ZoneLocations;
                OnPropertyChanged(nameof(ZoneLocations), oldValue, newValue);
            }
        }

        /// <summary>
        /// Overwritten by the OnNewStatus handler that LoadData subscribes; setting it raises no
        /// change notification.
        /// </summary>
        public global::BrivaTia.v200.Concretes.Status Status { get; set; }

        /// <summary>
        /// Stays null unless the instrument implements the v250 Wi-Fi certificate interface (see
        /// LoadData).
        /// </summary>
        public WifiCertsViewModel WifiCertsViewModel { get; private set; }

        public override async Task<bool> Close()
        {
            return await Instrument.Close();
        }

        /// <summary>
        /// Sends the local DateTime.Now to the unit; any failure is logged as a warning and
        /// reported as false instead of being thrown.
        /// </summary>
        public async Task<bool> SetUnitToSystemTime()
        {
            try
            {
                await UpdateClock(DateTime.Now);
            }
            catch (Exception e)
            {
                Log.Warning(e, "Error updating unit system time");
                return false;
            }

            return true;
        }

        #region Load

        /// <summary>
        /// Builds a new collection and assigns Recipes only after every item is wrapped, so a throw
        /// (including a null sequence) leaves the previous Recipes in place and returns false.
        /// </summary>
        public bool LoadRecipes(IEnumerable<IRecipe> recipes)
        {
            var loaded = false;
            try
            {
                var recipeViewModels = new ObservableCollection<RecipeViewModel>();
                foreach (var certification in recipes)
                {
                    recipeViewModels.Add(new RecipeViewModel(this, certification));
                }

                Recipes = recipeViewModels;
                loaded = true;
            }
            catch (Exception e)
            {
                Log.Error(e, "Error loading recipes");
            }

            return loaded;
        }

        public bool LoadCertifications(IList<ICertification> certifications)
        {
            var loaded = false;
            try
            {
                var certificationViewModels = new ObservableCollection<CertificationViewModel>();
                // Model source in priority order: Type, then the calibration's model, then the
                // instrument's ModelName; the calibration is already loaded because LoadData calls
                // LoadCalibration first.
                var instrumentType = Type ?? (Calibration != null ? Calibration.InstrumentParam?.Model : Instrument.InstrumentInfo?.ModelName);
                // A null list is not an error: Certifications becomes an empty collection and the
                // method returns true.
                if (certifications != null)
                    foreach (var certification in certifications)
                    {
                        certificationViewModels.Add(new CertificationViewModel(this, certification, instrumentType));
                    }

                Certifications = certificationViewModels;
                loaded = true;
            }
            catch (Exception e)
            {
                Log.Error(e, "Error loading certifications");
            }

            return loaded;
        }

        public bool LoadPresets(IList<Preset> presets)
        {
            var loaded = false;
            try
            {
                var presetViewModels = new ObservableCollection<PresetViewModel>();
                foreach (var preset in presets)
                {
                    presetViewModels.Add(new PresetViewModel(this, preset));
                }

                Presets = presetViewModels;

                // Depends on Locations having been set by LoadLocations earlier in the same
                // snapshot load.
                foreach (var location in Locations.Items)
                {
                    // A null preset list becomes a list holding just 0; a non-empty list links the
                    // preset view model matching its first entry, for example [3, 7] links
                    // presetNumber 3, or null if none matches; an empty list leaves Preset
                    // untouched.
                    if (location.Location.presets == null) location.Location.presets = new ObservableCollection<int>(new[] { 0 });
                    else if (location.Location.presets.Any()) location.Preset = Presets.FirstOrDefault(p => p.Preset.presetNumber == location.Location.presets.FirstOrDefault());
                }

                loaded = true;
            }
            catch (Exception e)
            {
                Log.Error(e, "Error loading presets");
            }

            return loaded;
        }

        public bool LoadGroups(IList<Group> groups)
        {
            var loaded = false;
            try
            {
                var groupViewModels = new ObservableCollection<GroupViewModel>();
                var locations = new ObservableCollection<int>();
                // Fills NoGroup with location numbers 1 through 999, which is 999 entries.
                for (var i = 1; i < 1000; i++) locations.Add(i);

                // Group number 0 with an empty name is the fallback group, always placed first in
                // Groups.
                NoGroup = new GroupViewModel(new Group()
                {
                    GroupNumber = 0,
                    Name = string.Empty,
                    Locations = locations
                });
                groupViewModels.Add(NoGroup);

                foreach (var group in groups)
                {
                    groupViewModels.Add(new GroupViewModel(group));
                }

                Groups = groupViewModels;

                foreach (var location in Locations.Items)
                {
                    // The last entry of a location's group list decides its group, for example [2,
                    // 5] selects group 5; a null list or an unmatched number falls back to
                    // NoGroup.
                    location.MoveToGroup(Groups.FirstOrDefault(g => g.GroupNumber == location.Location.groups?.LastOrDefault()) ?? NoGroup, false);
                    // Every location is also added to NoGroup.SelectedLocations, whatever group it
                    // was moved to above.
                    NoGroup.SelectedLocations.Add(location);
                }

                loaded = true;
            }
            catch (Exception e)
            {
                Log.Error(e, "Error loading groups");
            }

            return loaded;
        }

        public bool LoadSettings(IInstrumentSettingsBase instrumentSettings)
        {
            var loaded = false;
            try
            {
                // assign settings object
                Settings = instrumentSettings;
                loaded = true;
            }
            catch (Exception e)
            {
                Log.Error(e, "Error loading instrument settings");
            }

            return loaded;
        }

        /// <summary>
        /// Users is replaced only after all users are wrapped; a user of any other concrete type
        /// throws NotSupportedException, which is caught here, leaves the old Users in place and
        /// returns false.
        /// </summary>
        public bool LoadUsers(IEnumerable<IUser> users)
        {
            var loaded = false;
            try
            {
                var ownerViewModels = new ObservableCollection<IUserViewModel>();
                foreach (var user in users)
                {
                    switch (user)
                    {
                        // Version 2.00 users and version 2.10 users each get their own view model
                        // type; both receive this view model as their parent.
                        case BrivaTia.v200.Concretes.User oldUser:
                            ownerViewModels.Add(new UserViewModelV200(oldUser, this));
                            break;

                        case BrivaTia.v210.Concretes.User user210:
                            ownerViewModels.Add(new UserViewModelV210(user210, this));
                            break;

                        default:
                            throw new NotSupportedException();
                    }
                }

                Users = ownerViewModels;

                // set the logged in owner (if known)
                if (!string.IsNullOrEmpty(LoggedInUser))
                {
                    // Compares names case-insensitively and marks every matching user, so
                    // duplicates differing only by case are all flagged; a null or empty
                    // LoggedInUser flags nobody.
                    foreach (var loggedInUser in Users.Where(u => string.Equals(u.Username, LoggedInUser, StringComparison.OrdinalIgnoreCase)))
                    {
                        loggedInUser.IsLoggedInUser = true;
                    }
                }

                loaded = true;
            }
            catch (Exception e)
            {
                Log.Error(e, "Error loading users");
            }

            return loaded;
        }

        #endregion

        #region Instrument Commands

        private async Task UpdateClock(DateTime newTime)
        {
            await Instrument.UpdateClock(newTime);
        }

        /// <summary>
        /// Assigns a fresh dictionary first, which raises the only change notification; the Add
        /// calls that follow do not notify. It has no try/catch, so an exception from the
        /// instrument calls propagates out of LoadData, and it always returns true otherwise.
        /// </summary>
        private async Task<bool> GetExtraSettings()
        {
            ExtraSettings = new Dictionary<string, string>();

            var status = await Instrument.GetStatus();
            // A null status skips the three firmware entries, leaving only "mean" when the
            // instrument info is available.
            if (status != null)
            {
                var main = status.linuxStatus.firmware.main;
                var sib = status.linuxStatus.firmware.sib;
                var power = status.linuxStatus.firmware.power;

                ExtraSettings.Add("main", main);
                ExtraSettings.Add("sib", sib);
                ExtraSettings.Add("power", power);
            }

            var instrumentInfo = await Instrument.GetInstrumentInfo();
            if (instrumentInfo != null)
            {
                var mean = instrumentInfo.Firmware.Mean;

                ExtraSettings.Add("mean", mean);
            }

            return true;
        }

        #endregion

         #region IGalriNorInstrumentViewModelBase Implements

        protected override async Task<Calibration> GetCalibration()
        {
            return await Instrument.GetCalibration();
        }

        /// <summary>
        /// Returns a new empty validator map on every call, so this view model adds no validation
        /// rules.
        /// </summary>
        protected override Dictionary<string, KeyValuePairMutable<bool, Func<string>>> GetValidators()
        {
            return new Dictionary<string, KeyValuePairMutable<bool, Func<string>>>();
        }

        /// <summary>
        /// On failure the exception is logged, Calibration keeps its previous value and false is
        /// returned.
        /// </summary>
        protected async Task<bool> LoadCalibration()
        {
            var loaded = false;
            try
            {
                Calibration = await GetCalibration();
                loaded = true;
            }
            catch (Exception e)
            {
                Log.Error(e, "Error loading calibration");
            }

            return loaded;
        }

        protected override async Task<bool> LoadData()
        {
            // Every status event from the instrument replaces Status with the latest value.
            Instrument.OnNewStatus += status => { Status = status; };

            // do some data gathering of info not readily already available
            var loaded = await LoadCalibration();
            // Compound &= still evaluates the right side, so later steps run even after an earlier
            // step returned false; the result is true only if all steps succeed.
            loaded &= await GetExtraSettings();
            // The fetched configuration is wrapped in a snapshot so the same loading path serves
            // both instrument data and restored snapshots.
            loaded &= LoadDataSnapshot(new GalriNorDataSnapshot
            {
                InstrumentConfig = await Instrument.GetConfig()
            });

            // The Wi-Fi certificate view model is built and initialised only for instruments
            // exposing the v250 certificate interface.
            if (Instrument is BrivaTia.v250.IGalriNorInstrumentWithWifiCerts certsInstrument)
            {
                WifiCertsViewModel = new WifiCertsViewModel(certsInstrument);
                await WifiCertsViewModel.Init();
            }

            // Recorded after all loading so that the hash reflects the freshly loaded state.
            LastUpdatedHash = GetDataHash();
            return loaded;
        }

        /// <summary>
        /// Holds the Clone() result of the current configuration rather than the live object
        /// GetConfig returns.
        /// </summary>
        public override GalriNorDataSnapshot GetDataSnapshot()
        {
            var snapshot = new GalriNorDataSnapshot()
            {
                InstrumentConfig = GetConfig().Clone()
            };
            return snapshot;
        }

        public override bool LoadDataSnapshot(GalriNorDataSnapshot galriNorDataSnapshot)
        {
            // Rebinds the parameter to a copy with a cloned configuration, so the view models are
            // built from the clone and not from the caller's object.
            galriNorDataSnapshot = new GalriNorDataSnapshot
            {
                InstrumentConfig = galriNorDataSnapshot.InstrumentConfig.Clone()
            };

            bool loaded;

            // Both the concrete type and the exact version string must match; the strings are
            // compared literally, so a v240 configuration reporting "2.04" instead of "2.4" falls
            // through to the exception.
            if (galriNorDataSnapshot.InstrumentConfig is global::BrivaTia.v200.Concretes.InstrumentConfig instrumentConfigV200 && instrumentConfigV200.Validation?.Version == "2.00")
            {
                // Locations load first because LoadGroups and LoadPresets iterate Locations.Items.
                loaded = LoadLocations(instrumentConfigV200.Locations);
                loaded &= LoadGroups(instrumentConfigV200.Groups);
                loaded &= LoadRecipes(instrumentConfigV200.Recipes);
                loaded &= LoadCertifications(instrumentConfigV200.Certifications.Cast<ICertification>().ToList());
                loaded &= LoadPresets(instrumentConfigV200.Presets);
                loaded &= LoadUsers(instrumentConfigV200.Users);
                // Validation is assigned directly and does not affect the returned result.
                Validation = instrumentConfigV200.Validation;
                loaded &= LoadSettings(instrumentConfigV200.Settings);
            }
            else if (galriNorDataSnapshot.InstrumentConfig is BrivaTia.v210.Concretes.InstrumentConfig instrumentConfigV210 && instrumentConfigV210.Validation?.Version == "2.01")
            {
                loaded = LoadLocations(instrumentConfigV210.Locations);
                loaded &= LoadGroups(instrumentConfigV210.Groups);
                loaded &= LoadRecipes(instrumentConfigV210.Recipes);
                loaded &= LoadCertifications(instrumentConfigV210.Certifications.Cast<ICertification>().ToList());
                loaded &= LoadPresets(instrumentConfigV210.Presets);
                loaded &= LoadUsers(instrumentConfigV210.Users);
                // From v210 on, user groups are also loaded; the v200 branch leaves UserGroups and
                // DataTags with whatever values they already had.
                UserGroups = new ObservableCollection<PermissionLevelViewModel>(instrumentConfigV210.UserGroups.Select(ug => new PermissionLevelViewModel(ug)));
                Validation = instrumentConfigV210.Validation;
                loaded &= LoadSettings(instrumentConfigV210.Settings);
            }
            else if (galriNorDataSnapshot.InstrumentConfig is BrivaTia.v220.Concretes.InstrumentConfig instrumentConfigV220 && instrumentConfigV220.Validation?.Version == "2.02")
            {
                loaded = LoadLocations(instrumentConfigV220.Locations);
                loaded &= LoadGroups(instrumentConfigV220.Groups);
                loaded &= LoadRecipes(instrumentConfigV220.Recipes);
                loaded &= LoadCertifications(instrumentConfigV220.Certifications.Cast<ICertification>().ToList());
                loaded &= LoadPresets(instrumentConfigV220.Presets);
                loaded &= LoadUsers(instrumentConfigV220.Users);
                UserGroups = new ObservableCollection<PermissionLevelViewModel>(instrumentConfigV220.UserGroups.Select(ug => new PermissionLevelViewModel(ug)));
                // From v220 on, data tags are loaded too; a null tag list yields an empty
                // collection.
                DataTags = new ObservableCollection<DataTagViewModel>(instrumentConfigV220.DataTags?.Select(dataTag => new DataTagViewModel(this, dataTag)) ?? Array.Empty<DataTagViewModel>());
                Validation = instrumentConfigV220.Validation;
                loaded &= LoadSettings(instrumentConfigV220.Settings);
            }
            else if (galriNorDataSnapshot.InstrumentConfig is BrivaTia.v230.Concretes.InstrumentConfig instrumentConfigV230 && instrumentConfigV230.Validation?.Version == "2.03")
            {
                loaded = LoadLocations(instrumentConfigV230.Locations);
                loaded &= LoadGroups(instrumentConfigV230.Groups);
                loaded &= LoadRecipes(instrumentConfigV230.Recipes);
                loaded &= LoadCertifications(instrumentConfigV230.Certifications.Cast<ICertification>().ToList());
                loaded &= LoadPresets(instrumentConfigV230.Presets);
                loaded &= LoadUsers(instrumentConfigV230.Users);
                UserGroups = new ObservableCollection<PermissionLevelViewModel>(instrumentConfigV230.UserGroups.Select(ug => new PermissionLevelViewModel(ug)));
                DataTags = new ObservableCollection<DataTagViewModel>(instrumentConfigV230.DataTags?.Select(dataTag => new DataTagViewModel(this, dataTag)) ?? Array.Empty<DataTagViewModel>());
                Validation = instrumentConfigV230.Validation;
                loaded &= LoadSettings(instrumentConfigV230.Settings);
            }
            else if (galriNorDataSnapshot.InstrumentConfig is BrivaTia.v240.Concretes.InstrumentConfig instrumentConfigV240 && instrumentConfigV240.Validation?.Version == "2.4")
            {
                loaded = LoadLocations(instrumentConfigV240.Locations);
                loaded &= LoadGroups(instrumentConfigV240.Groups);
                loaded &= LoadRecipes(instrumentConfigV240.Recipes);
                loaded &= LoadCertifications(instrumentConfigV240.Certifications.Cast<ICertification>().ToList());
                loaded &= LoadPresets(instrumentConfigV240.Presets);
                loaded &= LoadUsers(instrumentConfigV240.Users);
                UserGroups = new ObservableCollection<PermissionLevelViewModel>(instrumentConfigV240.UserGroups.Select(ug => new PermissionLevelViewModel(ug)));
                DataTags = new ObservableCollection<DataTagViewModel>(instrumentConfigV240.DataTags?.Select(dataTag => new DataTagViewModel(this, dataTag)) ?? Array.Empty<DataTagViewModel>());
                Validation = instrumentConfigV240.Validation;
                loaded &= LoadSettings(instrumentConfigV240.Settings);
            }
            else if (galriNorDataSnapshot.InstrumentConfig is BrivaTia.v250.Concretes.InstrumentConfig instrumentConfigV250 && instrumentConfigV250.Validation?.Version == "2.5")
            {
                loaded = LoadLocations(instrumentConfigV250.Locations);
                loaded &= LoadGroups(instrumentConfigV250.Groups);
                loaded &= LoadRecipes(instrumentConfigV250.Recipes);
                loaded &= LoadCertifications(instrumentConfigV250.Certifications.Cast<ICertification>().ToList());
                loaded &= LoadPresets(instrumentConfigV250.Presets);
                loaded &= LoadUsers(instrumentConfigV250.Users);
                UserGroups = new ObservableCollection<PermissionLevelViewModel>(instrumentConfigV250.UserGroups.Select(ug => new PermissionLevelViewModel(ug)));
                DataTags = new ObservableCollection<DataTagViewModel>(instrumentConfigV250.DataTags?.Select(dataTag => new DataTagViewModel(this, dataTag)) ?? Array.Empty<DataTagViewModel>());
                Validation = instrumentConfigV250.Validation;
                loaded &= LoadSettings(instrumentConfigV250.Settings);
            }
            else if (galriNorDataSnapshot.InstrumentConfig is BrivaTia.v260.Concretes.InstrumentConfig instrumentConfigV260 && instrumentConfigV260.Validation?.Version == "2.6")
            {
                loaded = LoadLocations(instrumentConfigV260.Locations);
                loaded &= LoadGroups(instrumentConfigV260.Groups);
                loaded &= LoadRecipes(instrumentConfigV260.Recipes);
                loaded &= LoadCertifications(instrumentConfigV260.Certifications.Cast<ICertification>().ToList());
                loaded &= LoadPresets(instrumentConfigV260.Presets);
                loaded &= LoadUsers(instrumentConfigV260.Users);
                UserGroups = new ObservableCollection<PermissionLevelViewModel>(instrumentConfigV260.UserGroups.Select(ug => new PermissionLevelViewModel(ug)));
                DataTags = new ObservableCollection<DataTagViewModel>(instrumentConfigV260.DataTags?.Select(dataTag => new DataTagViewModel(this, dataTag)) ?? Array.Empty<DataTagViewModel>());
                Validation = instrumentConfigV260.Validation;
                loaded &= LoadSettings(instrumentConfigV260.Settings);
            }
            else
            {
                // Reached for any other configuration type or version string, including a null
                // configuration.
                throw new ArgumentException($"Unsupported version of instrument config {galriNorDataSnapshot.InstrumentConfig?.GetType().Name} provided to GalriNorViewModel");
            }

            // set up the audit logger
            if (AuditLogger == null)
            {
                AuditLogger = new AuditLogger(this, GetDataSnapshot);
            }
            else
            {
                AuditLogger.SetLoggingTarget(this, GetDataSnapshot);
            }
            return loaded;
        }

        /// <summary>
        /// Replaces Locations with a new view model; on failure the old one stays and false is
        /// returned.
        /// </summary>
        protected bool LoadLocations(IEnumerable<Location> locations)
        {
            var loaded = false;
            try
            {
                Locations = new LocationsViewModel(locations);
                loaded = true;
            }
            catch (Exception e)
            {
                Log.Error(e, "Error loading locations");
            }

            return loaded;
        }

        protected override async Task<InstrumentConfigResults> SaveConfig()
        {
            var config = GetConfig();
            // The update uses a five-minute timeout, i.e. 300000 ms.
            var configResults = await Instrument.UpdateConfig(config, (int)TimeSpan.FromMinutes(5).TotalMilliseconds);
            // The rename is sent only when the edited name differs, after the config update;
            // InstrumentInfo.Name is then updated so the next save does not send it again.
            if (InstrumentName != InstrumentInfo.Name)
            {
                await Instrument.UpdateInstrumentName(InstrumentName);
                InstrumentInfo.Name = InstrumentName;
            }
            return configResults;
        }

        protected override async Task<bool> SaveData()
        {
            // With no unsaved changes nothing is sent and the save counts as successful.
            if (!UnsavedChanges) return true;

            var saved = true;
            try
            {
                // The configuration results are not inspected here, so success means only that no
                // exception was thrown.
                await SaveConfig();
            }
            catch (Exception e)
            {
                Log.Error(e, "Error saving data");
                saved = false;
            }

            return saved;
        }

        #endregion
    }
}
