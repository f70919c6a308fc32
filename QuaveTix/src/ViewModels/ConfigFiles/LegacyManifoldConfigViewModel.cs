/*
 * Loads a legacy manifold instrument's sample time, initial delay, location and "Manual Mode"
 * setting into a LegacyViewModel, and writes back only the values that differ from the instrument.
 * Initialize calls LoadData, which builds the settings and calls LoadDataSnapshot, then stores a
 * hash of the result in LastUpdatedHash. Settings is the shared state: snapshots and hashes are
 * taken from its JSON form. SaveConfig runs SaveSettingsToInstrument on a worker thread. Location
 * is written through the driver right away, and the other changes go to ChangeSettings in one
 * batch.
 */
using BrivaTia.v200.Concretes;

using LegacyPortableDriver.Concretes;

using LORLEDOR.Instrument.Class;

using Newtonsoft.Json;

using Serilog;

using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;

namespace QuaveTix.ViewModels.ConfigFiles
{
    public class LegacyManifoldConfigViewModel : LegacyInstrumentConfigViewModel
    {
        #region Variables

        /// <summary>
        /// Backing field for Name, which LoadData fills from the instrument's model name and serial
        /// number.
        /// </summary>
        private string _name;

        #endregion Variables

        #region Properties

        /// <summary>
        /// The avaiable types that should be notified when an audit is saved.
        /// </summary>
        [AuditLogging(DisableChangeLogging = true, DisableChangeLoggingOnChildren = true)]
        public override System.Collections.Generic.IEnumerable<Type> AuditLoggerTypes { get; } = new[] { typeof(LegacyViewModel), typeof(SampleSettingsViewModel) };

        #endregion Properties

        #region Constructor

        public LegacyManifoldConfigViewModel(Database.Model.LegacyLocationList list)
                : base(list)
        {
        }

        /// <summary>
        /// Stores the instrument in the overridden Instrument property, which LoadData and
        /// SaveSettingsToInstrument read.
        /// </summary>
        public LegacyManifoldConfigViewModel(LegacyInstrument instrument)
                : base(instrument)
        {
            Instrument = instrument;
        }

        #endregion Constructor

        #region Properties

        [AuditLogging(DisableChangeLogging = true, DisableChangeLoggingOnChildren = true)]
        public override LegacyInstrument Instrument { get; set; }

        public override Database.Model.ConfigurationType ConfigType { get => Database.Model.ConfigurationType.Legacy; }

        /// <summary>
        /// An ordinal match skips the change notification, so setting the same name twice raises
        /// OnPropertyChanged once.
        /// </summary>
        public override string Name { get { return _name; } set { if (string.Equals(_name, value, StringComparison.Ordinal)) return; var original = Name; _name = value; var current = Name; OnPropertyChanged(nameof(Name), original, current); } }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Once IsInitiated is true this returns at once. If loading throws, the error is logged,
        /// false is returned and IsInitiated keeps its old value.
        /// </summary>
        public override async Task<bool> Initialize()
        {
            if (IsInitiated)
                return true;

            try
            {
                IsInitiated = await LoadData();
            }
            catch (Exception ex)
            {
                Log.Warning(ex, "There was a problem loading the Maninfold config view model data.");
                return await Task.FromResult(false);
            }

            return IsInitiated;
        }

        protected override async Task<bool> LoadData()
        {
            bool dataLoaded = false;

            try
            {
                var settings = new LegacyViewModel();

                // For example, model name "M1" and serial "42" give "M1 42".
                Name = $"{Instrument.ModelName} {Instrument.SerialNumber}";

                var sampleTime = (int)Instrument.Instrument.Structure.Settings.SampleTime.Value;
                var purgeTime = (int)Instrument.Instrument.Structure.Settings.InitialDelay.Value;

                // Sample time goes in as the first argument and purge time as the fifth. The other
                // arguments are fixed literals.
                settings.SampleSettings = new SampleSettingsViewModel(sampleTime, 0, 0, 0, purgeTime, 86399);
                settings.Location = Instrument.Instrument.Structure.Settings.Location;

                // The name is matched case-insensitively and the first match is used. If no
                // setting matches, ManualMode keeps its default.
                var manualMode = Instrument.Instrument.Structure.Settings.ExtendedSettings.FirstOrDefault(st => st.Name.ToUpperInvariant().Equals("MANUAL MODE"));

                // The value is parsed from its string form, so text such as "True" or "false" is
                // accepted. Anything else leaves ManualMode unchanged.
                if (manualMode != null && bool.TryParse(manualMode.Data.ToString(), out var manual))
                {
                    settings.ManualMode = manual;
                }

                Settings = settings;

                // LoadDataSnapshot replaces Settings with a JSON copy, so the local settings
                // object no longer backs the view model.
                dataLoaded = LoadDataSnapshot(Settings);

                // Records the hash of the settings just loaded.
                LastUpdatedHash = GetDataHash();
            }
            catch (Exception ex)
            {
                Log.Warning(ex, "There was a problem loading the Maninfold config view model data.");
                return await Task.FromResult(false);
            }

            return await Task.FromResult(dataLoaded);
        }

        /// <summary>
        /// An exception thrown inside Task.Run comes back at the await, is logged, and the method
        /// returns false.
        /// </summary>
        protected override async Task<bool> SaveConfig()
        {
            try
            {
                return await Task.Run(() =>
                {
                    SaveSettingsToInstrument();

                    return true;
                });
            }
            catch (Exception ex)
            {
                Log.Warning(ex, "There was a problem saving the legacy settings changes.");
            }

            return false;
        }

        private void SaveSettingsToInstrument()
        {
            // Throwing here turns SaveConfig's result into false.
            if (Instrument.Instrument == null)
                throw new Exception();

            var settingsToWrite = new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>>();

            // Location is read, changed and written through the driver on its own, before the
            // batch is built. It is written even when nothing else changed.
            if (Settings.Location != Instrument.Instrument.Structure.Settings.Location)
            {
                var location = Instrument.Instrument.Driver.Read("Location Number", null);
                location.Data = Settings.Location;
                Instrument.Instrument.Driver.Write(location, null);
            }

            var manual = Instrument.Instrument.Structure.Settings.ExtendedSettings.FirstOrDefault(st => st.Name.ToUpperInvariant().Equals("MANUAL MODE"));
            // The instrument's value is unboxed here as bool, while LoadData parsed its string
            // form.
            if (manual != null && Settings.ManualMode != (bool)manual.Data)
            {
                settingsToWrite.Add(new System.Collections.Generic.KeyValuePair<string, string>("Manual Mode", Settings.ManualMode.ToString()));
            }

            // Only changed values are batched. For example, if only the purge time changed, the
            // list holds just "Initial Delay".
            if (Settings.SampleSettings.SampleTime != Instrument.Instrument.Structure.Settings.SampleTime)
            {
                settingsToWrite.Add(new System.Collections.Generic.KeyValuePair<string, string>("Sample Time", Settings.SampleSettings.SampleTime.ToString()));
            }

            if (Settings.SampleSettings.PurgeTime != Instrument.Instrument.Structure.Settings.InitialDelay)
            {
                settingsToWrite.Add(new System.Collections.Generic.KeyValuePair<string, string>("Initial Delay", Settings.SampleSettings.PurgeTime.ToString()));
            }

            // If nothing is batched, ChangeSettings is not called.
            if (settingsToWrite.Count == 0)
            {
                return;
            }

            // Each pair reports whether that key was saved. A false result is only logged, so
            // SaveConfig still returns true.
            foreach (var setting in Instrument.Instrument.ChangeSettings(settingsToWrite))
            {
                if (!setting.Value)
                {
                    Log.Warning($"There was a problem saving the Legacy setting: {setting.Key}");
                }
            }
        }

        /// <summary>
        /// The JSON round-trip makes a deep copy, so later edits to Settings leave the caller's
        /// object alone. The audit logger is created once and is pointed at this instance on every
        /// call.
        /// </summary>
        public bool LoadDataSnapshot(LegacyViewModel manifoldSettings)
        {
            try
            {
                Settings = JsonConvert.DeserializeObject<LegacyViewModel>(JsonConvert.SerializeObject(manifoldSettings));
                if (AuditLogger == null)
                {
                    AuditLogger = new AuditLogger(this, GetDataSnapshot, AuditLoggerTypes);
                }
                AuditLogger?.SetLoggingTarget(this, GetDataSnapshot);
                return true;
            }
            catch (Exception ex)
            {
                Log.Warning(ex, "There was a problem loading the DDTP instrument config view model data snapshot.");
                return false;
            }
        }

        /// <summary>
        /// Returns a new copy on each call, so a snapshot taken earlier does not change when
        /// Settings is edited.
        /// </summary>
        public LegacyViewModel GetDataSnapshot()
        {
            return JsonConvert.DeserializeObject<LegacyViewModel>(JsonConvert.SerializeObject(Settings));
        }

        public override object GetSnapshot()
        {
            return GetDataSnapshot();
        }

        protected override string GetDataHash()
        {
            // Only the properties Json.NET serializes affect the hash. Settings with the same JSON
            // give the same SHA-256 string.
            byte[] hashData = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(Settings));
            using (var sha = new SHA256CryptoServiceProvider())
            {
                return Encoding.UTF8.GetString(sha.ComputeHash(hashData));
            }
        }

        #endregion Methods
    }
}
