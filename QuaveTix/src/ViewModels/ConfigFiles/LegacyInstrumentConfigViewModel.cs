using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using BrivaTia.v200.Concretes;
using Database.Model;
using LegacyPortableDriver.Concretes;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;
using QuaveTix.Authentication;
using QuaveTix.Helpers;
using QuaveTix.ViewModels.Locations;
using Serilog;

namespace QuaveTix.ViewModels.ConfigFiles
{
    /// <summary>
    /// A stored legacy location list, edited in the legacy configuration manager. Its locations
    /// are loaded from the database on Initialize and written back by SaveChanges, with the
    /// audit rows of the changes. LegacyManifoldConfigViewModel builds on it for the manifold's
    /// settings.
    /// </summary>
    public class LegacyInstrumentConfigViewModel : ValidationViewModel, IInstrumentConfigViewModel
    {
        #region Variables

        private bool _isInitiated;
        private LegacyLocationListViewModel _locationList;
        private string _name;
        private LegacyViewModel _settings;

        #endregion Variables

        #region Constructor

        /// <summary>
        /// The configuration list hands over stored lists without their locations; the stored
        /// locations are read here, so the list's count and an upload to an instrument have them.
        /// </summary>
        public LegacyInstrumentConfigViewModel(LegacyLocationList list)
        {
            LocationList = list == null ? null : new LegacyLocationListViewModel(LoadList(list.LegacyLocationListId) ?? list);
            _name = list?.Name;
        }

        public LegacyInstrumentConfigViewModel(LegacyInstrument instrument)
            : this(instrument?.LocationList)
        {
            Instrument = instrument;
        }

        #endregion Constructor

        #region Properties

        [AuditLogging(DisableChangeLogging = true, DisableChangeLoggingOnChildren = true)]
        public AuditLogger AuditLogger { get; set; }

        /// <summary>
        /// The types whose changes the audit logger records.
        /// </summary>
        [AuditLogging(DisableChangeLogging = true, DisableChangeLoggingOnChildren = true)]
        public virtual IEnumerable<Type> AuditLoggerTypes { get; } = new[] { typeof(LegacyLocationListViewModel), typeof(LegacyLocationViewModel) };

        [AuditLogging(DisableChangeLogging = true, DisableChangeLoggingOnChildren = true)]
        public virtual LegacyInstrument Instrument { get; set; }

        [AuditLogging(DisableChangeLogging = true, DisableChangeLoggingOnChildren = true)]
        public virtual ConfigurationType ConfigType => LocationList?.Type ?? ConfigurationType.Legacy;

        [AuditLogging(DisableChangeLogging = true, DisableChangeLoggingOnChildren = true)]
        public virtual string Name
        {
            get => _name;
            set
            {
                if (string.Equals(_name, value, StringComparison.Ordinal))
                    return;
                var before = Name;
                _name = value;
                var after = Name;
                OnPropertyChanged(nameof(Name), before, after);
            }
        }

        [AuditLogging(DisableChangeLogging = true)]
        public bool IsInitiated
        {
            get => _isInitiated;
            set
            {
                if (_isInitiated == value)
                    return;
                var before = IsInitiated;
                _isInitiated = value;
                var after = IsInitiated;
                OnPropertyChanged(nameof(IsInitiated), before, after);
            }
        }

        /// <summary>
        /// Replaced as a whole only when a snapshot is loaded, which is no edit; edits of the list
        /// and its locations are logged.
        /// </summary>
        [AuditLogging(DisableChangeLogging = true)]
        public LegacyLocationListViewModel LocationList
        {
            get => _locationList;
            protected set
            {
                if (Equals(_locationList, value))
                    return;
                var before = LocationList;
                _locationList = value;
                var after = LocationList;
                OnPropertyChanged(nameof(LocationList), before, after);
            }
        }

        /// <summary>
        /// The manifold's settings (LegacyManifoldConfigViewModel); a location list has none.
        /// </summary>
        public LegacyViewModel Settings
        {
            get => _settings;
            set
            {
                if (Equals(_settings, value))
                    return;
                var before = Settings;
                _settings = value;
                var after = Settings;
                OnPropertyChanged(nameof(Settings), before, after);
            }
        }

        [AuditLogging(DisableChangeLogging = true)]
        public int? GroupCount => null;

        [AuditLogging(DisableChangeLogging = true)]
        public int? LocationCount => LocationList?.Locations?.Count;

        [AuditLogging(DisableChangeLogging = true)]
        public int? SamplePlanCount => null;

        [AuditLogging(DisableChangeLogging = true)]
        public int? UserCount => null;

        /// <summary>
        /// The data hash when the data was last loaded or saved (a field, so no change notice is
        /// raised or audited for it).
        /// </summary>
        protected string LastUpdatedHash;

        /// <summary>
        /// True while the data differs from what was last loaded or saved.
        /// </summary>
        [AuditLogging(DisableChangeLogging = true)]
        public virtual bool UnsavedChanges => GetDataHash() != LastUpdatedHash;

        #endregion Properties

        #region Methods

        public virtual async Task<bool> Initialize()
        {
            if (IsInitiated)
                return true;

            try
            {
                IsInitiated = await LoadData();
            }
            catch (Exception ex)
            {
                Log.Warning(ex, "There was a problem loading the legacy location list.");
                return false;
            }

            return IsInitiated;
        }

        protected virtual async Task<bool> LoadData()
        {
            return await Task.Run(() =>
            {
                if (!UpdateLocations())
                    return false;
                Name = LocationList.Name;
                LastUpdatedHash = GetDataHash();
                return true;
            });
        }

        /// <summary>
        /// Loads the list's stored locations again (the locations panel calls it when it is made,
        /// and disposes them when it unloads). False when the list is not in the database.
        /// </summary>
        public bool UpdateLocations()
        {
            if (LocationList == null)
                return false;

            var list = LoadList(LocationList.LegacyLocationListId);
            return list != null && LoadDataSnapshot(new LegacyLocationListViewModel(list));
        }

        private static LegacyLocationList LoadList(int legacyLocationListId)
        {
            using (var db = new ConfigDbContext())
            {
                return db.LegacyLocationLists
                    .Include(locationList => locationList.LegacyLocations)
                    .FirstOrDefault(locationList => locationList.LegacyLocationListId == legacyLocationListId);
            }
        }

        public bool LoadDataSnapshot(LegacyLocationListViewModel locationList)
        {
            try
            {
                // A JSON copy, so the snapshot handed in is never changed by later edits.
                LocationList = JsonConvert.DeserializeObject<LegacyLocationListViewModel>(JsonConvert.SerializeObject(locationList));
                if (AuditLogger == null)
                {
                    AuditLogger = new AuditLogger(this, GetDataSnapshot, AuditLoggerTypes);
                }
                AuditLogger.SetLoggingTarget(this, GetDataSnapshot);
                return true;
            }
            catch (Exception ex)
            {
                Log.Warning(ex, "There was a problem loading the legacy location list snapshot.");
                return false;
            }
        }

        /// <summary>
        /// The snapshot the audit logger keeps for undo (a detached copy; see GetSnapshot).
        /// </summary>
        public object GetDataSnapshot() => GetSnapshot();

        public virtual object GetSnapshot()
        {
            return JsonConvert.DeserializeObject<LegacyLocationListViewModel>(JsonConvert.SerializeObject(LocationList));
        }

        protected virtual string GetDataHash()
        {
            var hashData = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(GetSnapshot()));
            using (var sha = new SHA256CryptoServiceProvider())
            {
                // Only compared with LastUpdatedHash, never shown.
                return Encoding.UTF8.GetString(sha.ComputeHash(hashData));
            }
        }

        public async Task<bool> SaveChanges()
        {
            if (UnsavedChanges && !await SaveConfig())
                return false;

            AuditLogger?.TruncateAtCurrentLogIndex();
            if (AuditLogger?.AuditLogEntries != null)
            {
                using (var context = new ConfigDbContext())
                {
                    context.AuditLogs.AddRange(AuditLogger.AuditLogEntries.Select(auditLog => new AuditLog()
                    {
                        ConfigFileName = Name,
                        ConfigurationType = ConfigType,
                        Identifier = auditLog.Identifier,
                        PropertyName = auditLog.PropertyName,
                        Before = AuditLogger.GetIdentifyingPropertyValue(new AuditLogPropertyChange() { Target = auditLog.Before }) ?? (auditLog.Before == null ? null : JsonConvert.SerializeObject(auditLog.Before)),
                        After = AuditLogger.GetIdentifyingPropertyValue(new AuditLogPropertyChange() { Target = auditLog.After }) ?? (auditLog.After == null ? null : JsonConvert.SerializeObject(auditLog.After)),
                        IsCollectionModified = auditLog.IsCollectionModified,
                        Username = AuthenticationService.Current.AuthenticatedUsername,
                        CreatedOn = auditLog.CreatedOn
                    }));
                    context.SaveChanges();
                }
                AuditLogger.ResetLogger(this, GetDataSnapshot);
            }

            LastUpdatedHash = GetDataHash();
            return true;
        }

        /// <summary>
        /// Writes the list and its locations back to the database.
        /// </summary>
        protected virtual async Task<bool> SaveConfig()
        {
            try
            {
                return await Task.Run(() => LocationList.Upsert() != null);
            }
            catch (Exception ex)
            {
                Log.Warning(ex, "There was a problem saving the legacy location list.");
                return false;
            }
        }

        /// <summary>
        /// Releases the loaded locations; the instrument belongs to the device list and stays open.
        /// </summary>
        public void Dispose()
        {
            LocationList?.Locations?.Dispose();
        }

        protected override Dictionary<string, KeyValuePairMutable<bool, Func<string>>> GetValidators()
        {
            return new Dictionary<string, KeyValuePairMutable<bool, Func<string>>>();
        }

        #endregion Methods
    }
}
