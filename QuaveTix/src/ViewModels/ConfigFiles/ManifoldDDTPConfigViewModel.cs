using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using QuaveTix.Helpers;
using DDTP = DDTPInterface.Model.DDTPDevice.DeviceInterface.Properties;
using DDTPControls;
using Newtonsoft.Json;
using Serilog;

namespace QuaveTix.ViewModels.ConfigFiles
{
    public class ManifoldDDTPConfigViewModel : DDTPConfigViewModel
    {
        // Delegate declaration
        public delegate void EventHandlerSequenceProcessed<T>(object sender, int value);

        public DDTPViewModel NonModifiedViewModel;

        private const string SetCommand = "1";
        private const string UnSetCommand = "0";

        private const string StartSamplingCommand = "1";
        private const string StopSamplingCommand = "0";

        private const string ClearSequenceIndex = "0";

        private object samplingLock = new object();

        // Event declaration
        public event EventHandler SequencesLoaded;
        public event EventHandlerSequenceProcessed<int> SequencesProcessed;

        /// <summary>
        /// Instantiate a new instance of the manifold DDTP instrument configuration view model.
        /// </summary>
        /// <param name="instrument">The DDTP instrument configuration will be accessed from.</param>
        public ManifoldDDTPConfigViewModel(DDTPInstrument instrument) : base(instrument) { }

        /// <summary>
        /// Load the required settings from the DDTP instrument.
        /// </summary>
        /// <returns>True/false to indicate whether the load was successful.</returns>
        protected override async Task<bool> LoadData(bool manifold = false)
        {
            // The base load has to finish, and succeed, before the manifold-specific reads below
            // fill in the rest of Settings.
            var result = base.LoadData(true).Result;
            if (!result)
            {
                return false; // failed to load base data.
            }

            Settings.DeviceModelType = DDTPViewModel.DeviceModel.Manifold;

            // Load the protocol settings
            bool snapshotLoadResult = false;

            try
            {
                // GetAlignmentSettings must run before GetSequenceSettings, because the sequence
                // read loop is bounded by MaxManifoldSequences, which is set there.
                GetCommunicationSettings();
                GetAlignmentSettings();
                GetVacuumSettings();
                GetSequenceSettings();
                GetManualInterfaceSettings();                

                // The snapshot, hash and clone are taken only after every Get* call, so the
                // comparison baseline matches exactly what was read from the instrument.
                snapshotLoadResult = LoadDataSnapshot(Settings); //Load snapshot for comparison
                LastUpdatedHash = GetDataHash();
                // NonModifiedViewModel is the baseline for both UnsavedChanges and the per-field
                // diffs in SaveSettingsToInstrument.
                NonModifiedViewModel = Settings.DeepClone();
            }
            catch (Exception ex)
            {
                // Any read or parse failure lands here, so snapshotLoadResult stays false and the
                // method returns false.
                Log.Warning(ex , $"There was a problem loading the DDTP instrument config view model data.");
            }

            return await Task.FromResult(snapshotLoadResult);
        }

        /// <summary>
        /// Reload the current vacuum source value from the DDTP instrument.
        /// </summary>
        public void ReloadVaccunValue()
        {
            // Load the last recorded source pressure
            var vacuumSource = double.Parse(Instrument.Instrument[$"{DDTP.VACCUM_SOURCE}"],
                                    CultureInfo.InvariantCulture);
            // Math.Round uses banker's rounding, so a reading of 12.5 becomes 12 and 13.5 becomes
            // 14. double.Parse throws if the property is empty or not numeric.
            Settings.VacuumSettings.CurrentValue = Convert.ToInt32(Math.Round(vacuumSource));
        }

        /// <summary>
        /// Get the sampling status of the DDTP.
        /// </summary>
        /// <returns>Returns the sampling status of the DDTP.</returns>
        public SamplingStatus GetSamplingStatus()
        {
            // Status reads are serialised through samplingLock. StartSampling and StopSampling
            // both read the status through this method.
            lock (samplingLock)
            {
                var startStopState = Instrument.Instrument[$"{DDTP.SAMPLINGSTATUS}"];
                return ClassHelper.GetSamplingStatus(startStopState);
            }
        }

        /// <summary>
        /// Set calibration mode for DDTP to reload source vaccuum during sampling.
        /// </summary>
        public void SetCalibrationMode(bool value)
        {
            if (Instrument.Instrument != null)
            {
                // The command goes out only when an instrument connection object exists; otherwise
                // the call does nothing.
                Instrument.Instrument[$"{DDTP.CALISTARTSTOP}"] = value ? SetCommand : UnSetCommand;
            }
        }

        #region Base View Model Overrides

        /// <summary>
        /// Check for unsaved updates.
        /// </summary>
        public override bool UnsavedChanges => ChangesMade();

        /// <summary>
        /// Save any userr/settings changes to the linked DDTP instrument.
        /// </summary>
        public override void SaveSettingsToInstrument()
        {
            var combinedProperties = new Dictionary<string, string>();
            
            // Sequences are written straight to the instrument, one property at a time, before the
            // batched properties below. They are compared against the pre-save baseline, so this
            // must run before NonModifiedViewModel is replaced.
            UpdateSequences(NonModifiedViewModel);

            // Each source writes through the indexer, so a key that appears twice takes the value
            // of the later source. GetSavingCommands runs last and therefore wins any clash.
            GetUpdatedDateSettings(NonModifiedViewModel).ToList().ForEach(x => combinedProperties[x.Key] = x.Value);
            GetUpdatedEthernetSettings(NonModifiedViewModel).ToList().ForEach(x => combinedProperties[x.Key] = x.Value);
            GetUpdatedProtocolSettings(NonModifiedViewModel).ToList().ForEach(x => combinedProperties[x.Key] = x.Value);
            GetUpdatedCommunicationSettings(NonModifiedViewModel).ToList().ForEach(x => combinedProperties[x.Key] = x.Value);
            GetUpdatedVacuumSettings(NonModifiedViewModel).ToList().ForEach(x => combinedProperties[x.Key] = x.Value);
            GetUpdatedManualInterfaceSettings(NonModifiedViewModel).ToList().ForEach(x => combinedProperties[x.Key] = x.Value);
            GetSavingCommands().ToList().ForEach(x => combinedProperties[x.Key] = x.Value);

            // Only properties that differ from the baseline, plus the saving commands, are sent in
            // this single call.
            SetProperties(combinedProperties);

            // Create a new copy to restore.
            NonModifiedViewModel = Settings.DeepClone();
        }
        #endregion

        // Event handling
        private void OnSequencesLoaded()
        {
            // Listeners receive null event args.
            SequencesLoaded?.Invoke(this, null);
        }

        private void OnSequencesProcessed(int value)
        {
            SequencesProcessed?.Invoke(this, value);
        }

        #region Private Methods

        /// <summary>
        /// Update changes to the DDTP sequence settings.
        /// </summary>
        /// <param name="nonModifiedViewModel">The non-modified view model to compare for changes.</param>
        private void UpdateSequences(DDTPViewModel nonModifiedViewModel)
        {
            // Check if a sequence initialization was requested.
            if (Settings.SequenceInitialization.SequenceInitialize)
            {
                // Clear existing sequences
                Instrument.Instrument[$"{DDTP.CURRENTSEQ_V14X}"] = ClearSequenceIndex;
                // The instrument needs time to clear the list before it accepts the new
                // first-sequence values.
                Thread.Sleep(200); // wait for processing

                // Set the first sequence settings w/ build-in time ensuring required data is made available while waiting.
                Instrument.Instrument[$"{DDTP.SAMPLETIME_V150USER}"] = Settings.SequenceInitialization.SampleSettings.SampleTime.ToString();
                // The pauses between writes give the instrument time to take each value before the
                // next one arrives.
                Thread.Sleep(50); // wait for processing - required data is made available
                Instrument.Instrument[$"{DDTP.HOLDTIME_V150USER}"] = Settings.SequenceInitialization.SampleSettings.HoldTime.ToString();
                Thread.Sleep(50); // wait for processing - required data is made available
                Instrument.Instrument[$"{DDTP.PURGETIME_V150USER}"] = Settings.SequenceInitialization.SampleSettings.PurgeTime.ToString();
                // Writing "1" to the append property commits the sample, hold and purge values
                // just written as a new sequence.
                Instrument.Instrument[$"{DDTP.APPENDSEQ_V150USER}"] = "1";
            }
            else
            {
                // apply new start mode if modified ver the non modified
                if (Settings.AutoStartMode != nonModifiedViewModel.AutoStartMode)
                    Instrument.Instrument[$"{DDTP.AUTOSTART}"] = Settings.AutoStartMode.BoolToBoolNumberString();

                // Check for changes in the existing sequences.
                List<DDTPSequenceViewModel> sequencesToProcess = new List<DDTPSequenceViewModel>();
                foreach (var seq in Settings.Sequences)
                {
                    // Sequences are matched by Index rather than by list position. An entry with
                    // no counterpart in the baseline is skipped here and is picked up by the
                    // append loop below.
                    var originalSequence = nonModifiedViewModel.Sequences.FirstOrDefault(x => x.Index == seq.Index);
                    if (seq != null && originalSequence != null && !seq.IsEqual(originalSequence))
                    {
                        sequencesToProcess.Add(seq);
                    }
                }

                // Check for sequences that are being appended to the end of the existing collection.
                int offset = NonModifiedViewModel.Sequences.Count;
                // Entries past the baseline count are treated as new. For example, with 4
                // sequences in the baseline and 6 in Settings, the entries at positions 4 and 5
                // are appended.
                if (Settings.Sequences.Count > offset)
                {
                    for (var i = offset; i < Settings.Sequences.Count; i++)
                    {
                        sequencesToProcess.Add(Settings.Sequences[i]);

                        // Verify this is not the last position.
                        if (Settings.Sequences[i].Location == 0) // Sequence reset to home
                        {
                            // A Location of 0 ends the append run. That entry is still added,
                            // because the Add comes before this check.
                            break;
                        }
                    }
                }

                // Each sequence is made current on the instrument before its values are written,
                // so the writes apply to that sequence.
                foreach (var seqToProcess in sequencesToProcess)
                {
                    var curSeq = Instrument.Instrument[$"{DDTP.CURRENTSEQ_V14X}"];
                    Instrument.Instrument[$"{DDTP.CURRENTSEQ_V14X}"] = seqToProcess.Index.ToString();  // select the sequence before loading its settings
                    Thread.Sleep(200);

                    // The idle state is re-polled at most 3 times, 500 ms apart, which gives about
                    // 1.5 s. After that an exception aborts the save before SetProperties runs,
                    // and sequences already pushed stay written.
                    var workflowIdle = 3;
                    var opIdle = Instrument.Instrument[$"{DDTP.ISIDLE_V150USER}"];
                    while (!opIdle.NumericStringToBool())
                    {
                        if (workflowIdle < 1)
                            throw new Exception("Failed to push sequence settings");

                        Thread.Sleep(500);
                        opIdle = Instrument.Instrument[$"{DDTP.ISIDLE_V150USER}"];
                        workflowIdle--;
                    }

                    // The location is written first, then the times, with short pauses between
                    // them.
                    Instrument.Instrument[$"{DDTP.SEQPOS_V14X}"] = seqToProcess.Location.ToString();
                    Thread.Sleep(50);
                    Instrument.Instrument[$"{DDTP.SAMPLETIME_V150USER}"] = seqToProcess.SampleTime.ToString();
                    Thread.Sleep(50);
                    Instrument.Instrument[$"{DDTP.HOLDTIME_V150USER}"] = seqToProcess.HoldTime.ToString();
                    Thread.Sleep(50);
                    Instrument.Instrument[$"{DDTP.PURGETIME_V150USER}"] = seqToProcess.PurgeTime.ToString();
                    Thread.Sleep(300); // let the controller catch up
                }
            }
        }


        /// <summary>
        /// Begin sampling.
        /// </summary>
        public void StartSampling()
        {
            // If the instrument already reports Sampling, no command is sent.
            if (GetSamplingStatus() == SamplingStatus.Sampling)
                return;

            // Send the command to start sampling.
            Instrument.Instrument[$"{DDTP.STARTSTOP}"] = StartSamplingCommand;
        }
        
        /// <summary>
        /// Stop sampling.
        /// </summary>
        public void StopSampling()
        {
            // If the instrument already reports Idle, no command is sent.
            if (GetSamplingStatus() == SamplingStatus.Idle)
                return;

            // Send the command to stop sampling.
            Instrument.Instrument[$"{DDTP.STARTSTOP}"] = StopSamplingCommand;
        }

        public void GoHome()
        {
            // The command is pulsed as 1 followed by 0. SpinWait(250) spins for an iteration
            // count, not for 250 milliseconds.
            Instrument.Instrument[$"{DDTP.GOHOME}"] = SetCommand;
            System.Threading.Thread.SpinWait(250);
            Instrument.Instrument[$"{DDTP.GOHOME}"] = UnSetCommand;
        }

        public void SetHome()
        {
            Instrument.Instrument[$"{DDTP.SETHOME}"] = SetCommand;
            System.Threading.Thread.SpinWait(250);
            Instrument.Instrument[$"{DDTP.SETHOME}"] = UnSetCommand;
            System.Threading.Thread.SpinWait(250);
            // After the home pulse, the EEPROM save command makes the instrument persist it.
            Instrument.Instrument[$"{DDTP.EEPROMSAVE_V150USER}"] = SetCommand;
        }

        public void MoveSteps(int steps)
        {
            // The step count is sent as-is. Its sign and range are whatever the instrument
            // accepts.
            Instrument.Instrument[$"{DDTP.MOVESTEPS}"] = steps.ToString();
        }

        public void MoveToLocation(int location)
        {
            Instrument.Instrument[$"{DDTP.MOVETOLOC}"] = location.ToString();
        }

        /// <summary>
        /// Check if there are changes to be applied to the DDTP instrument.
        /// </summary>
        /// <returns>Returns true if there is unsaved changes, false if not.</returns>
        private bool ChangesMade()
        {
            // Any difference in the serialised view models counts as a change, including
            // properties the save never writes. If both hashes come back null, no change is
            // reported.
            return GetDataHash(Settings) != GetDataHash(NonModifiedViewModel);
        }

        /// <summary>
        /// Get the view model data SHA256 hash.
        /// </summary>
        /// <param name="viewModel">The view model to get the hash for.</param>
        /// <returns>Returns the SHA256 hash of the view model data.</returns>
        private string GetDataHash(DDTPViewModel viewModel)
        {
            try
            {
                // The whole view model is serialised with the default Json.NET settings, so the
                // hash depends on every public serialised member.
                var bytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(viewModel));
                using (var md5 = new SHA256CryptoServiceProvider())
                {
                    // The hash bytes are turned into a string only so two hashes can be compared
                    // for equality. The string is not meant to be readable.
                    return Encoding.UTF8.GetString(md5.ComputeHash(bytes));
                }
            }
            catch
            { }

            // A serialisation or hashing failure is swallowed and reported as a null hash.
            return null;
        }

        /// <summary>
        /// Load the required settings from the DDTP instrument.
        /// </summary>
        private void GetCommunicationSettings()
        {
            // Load current communication settings
            var address = Convert.ToInt32(Instrument.Instrument[$"{DDTP.DDTPADDRESS}"]);
            var baudRate = Instrument.Instrument[$"{DDTP.BAUDRATE}"];
            var dataBits = Instrument.Instrument[$"{DDTP.DATABITS}"];
            var stopBits = Instrument.Instrument[$"{DDTP.STOPBITS}"];
            var parity = Instrument.Instrument[$"{DDTP.PARITY}"];

            // Apply Settings.
            Settings.CommunicationSerialSettings = new CommunicationSerialSettings()
            {
                Address = address,
                BaudRate = Convert.ToInt32(baudRate),
                DataBits = Convert.ToInt32(dataBits),
                StopBits = ClassHelper.GetStopBits(stopBits),
                Parity = ClassHelper.GetParity(parity)
            };
        }

        /// <summary>
        /// Load data related to the alignment settings.
        /// </summary>
        private void GetAlignmentSettings()
        {
            // The maximum number of manifold locations comes from the DDTPMODEL property.
            Settings.MaxManifoldLocations = Convert.ToInt32(Instrument.Instrument[$"{DDTP.DDTPMODEL}"]);
            
            // Load the maximum number of sequences.
            Settings.MaxManifoldSequences = Convert.ToInt32(Instrument.Instrument[$"{DDTP.MAX_SEQUENCES}"]);
        }

        /// <summary>
        /// Load data related to the vacuum sensor settings.
        /// </summary>
        private void GetVacuumSettings()
        {
            // Load the last recorded source pressure
            var vacuumSource = double.Parse(Instrument.Instrument[$"{DDTP.VACCUM_SOURCE}"], 
                                                    CultureInfo.InvariantCulture);

            // Load the alarm limits.
            var alarmHigh = double.Parse(Instrument.Instrument[$"{DDTP.ALT_HIGH_VAC}"], CultureInfo.InvariantCulture);
            var alarmLow = double.Parse(Instrument.Instrument[$"{DDTP.ALT_LOW_VAC}"], CultureInfo.InvariantCulture);

            // Determine if the alarm is enabled.
            var alarmEnabled = Instrument.Instrument[$"{DDTP.VAC_ALT_ENABLED}"].NumericStringToBool();

            // Apply Settings.
            Settings.VacuumSettings = new VacuumSettings(Convert.ToInt32(Math.Round(vacuumSource)),
                                                                Convert.ToInt32(Math.Round(alarmHigh)),
                                                                Convert.ToInt32(Math.Round(alarmLow)), 
                                                                alarmEnabled);
        }

        /// <summary>
        /// Load data related to the sequence entries on the DDTP.
        /// </summary>
        public void GetSequenceSettings()
        {
            //Drop the settings for all sequences
            Settings.SequenceInitialization = new SequenceInitialization()
            {
                SampleSettings = new SampleSettingsViewModel()
                {
                    SampleTime = 1,
                    MinSampleTime = 6,
                    MaxSampleSetting = 86399,
                }
            };

            Settings.AutoStartMode = Instrument.Instrument[$"{DDTP.AUTOSTART}"].NumericStringToBool();
            Settings.Sequences = new ObservableCollection<DDTPSequenceViewModel>();

            // The loop reads at most MaxManifoldSequences indices and raises a progress event with
            // i + 1 after each index it completes.
            for (int i = 0; i < Settings.MaxManifoldSequences; i++)
            {
                //Write the current index we are reading the sequence from
                System.Console.WriteLine($"Processing index {i}");
                var oldSeqIndex = Instrument.Instrument[$"{DDTP.CURRENTSEQ_V14X}"];
                Instrument.Instrument[$"{DDTP.CURRENTSEQ_V14X}"] = i.ToString();

                // Perform DDTP tolerance delay
                Thread.SpinWait(200);

                // If the instrument is still busy after 3 re-polls 500 ms apart, the method
                // returns early. Sequences read so far are kept, and ManifoldSequencesCompleted is
                // not set.
                var operationRunning = 3;
                var idleResult = Instrument.Instrument[$"{DDTP.ISIDLE_V150USER}"];
                while (!idleResult.NumericStringToBool())
                {
                    if (operationRunning < 1)
                        return;

                    Thread.Sleep(500);
                    
                    idleResult = Instrument.Instrument[$"{DDTP.ISIDLE_V150USER}"];
                    operationRunning--;
                }

                // Query the controller for this specific index
                var positionResult = Instrument.Instrument[$"{DDTP.SEQPOS_V14X}"];
                // A position below 1 marks the end of the configured sequences. An empty position
                // does not stop the loop, and a non-numeric one throws.
                if (!string.IsNullOrEmpty(positionResult) && int.Parse(positionResult) < 1)
                    break;

                var sampleResult = Instrument.Instrument[$"{DDTP.SAMPLETIME_V150USER}"];
                var holdResult = Instrument.Instrument[$"{DDTP.HOLDTIME_V150USER}"];
                var purgeResult = Instrument.Instrument[$"{DDTP.PURGETIME_V150USER}"];

                // An index with any empty field is left out but still consumed, so Index values in
                // Sequences can have gaps.
                if (!string.IsNullOrEmpty(positionResult) &&
                    !string.IsNullOrEmpty(sampleResult) &&
                    !string.IsNullOrEmpty(holdResult) &&
                    !string.IsNullOrEmpty(purgeResult) )
                {
                    Settings.Sequences.Add(new DDTPSequenceViewModel(index: i,
                                              location:         Convert.ToInt32(positionResult),
                                              sampleTime:       Convert.ToInt32(sampleResult),
                                              holdTime:         Convert.ToInt32(holdResult),
                                              purgeTime:        Convert.ToInt32(purgeResult)));
                }

                // Give the controller time to catch up.
                Thread.Sleep(350);

                // Update progress bar
                OnSequencesProcessed(i+1);
            }

            // This is reached only when the loop runs to its bound or stops at an end marker, not
            // after an idle timeout.
            Settings.ManifoldSequencesCompleted = true;
        }

        /// <summary>
        /// Load data related to the manual interface settings on the DDTP.
        /// </summary>
        public void GetManualInterfaceSettings()
        {
            // Manual mode enabled.
            var manualEnabled = Instrument.Instrument[$"{DDTP.INCONTROL}"];

            // Sample and Purge Time
            var sampleTime = Instrument.Instrument[$"{DDTP.SAMPLETIME}"];
            var purgeTime = Instrument.Instrument[$"{DDTP.PURGETIME}"];

            // Manual Location.
            var manualLocation = Instrument.Instrument[$"{DDTP.MANUALLOCATION}"];

            // Apply Settings.
            Settings.ManualInterfaceSettings = new ManualInterfaceSettings()
            {
                SampleSettings = new SampleSettingsViewModel(
                        sampleTime: Convert.ToInt32(sampleTime),
                        holdTime: 0,
                        delay: 0,
                        cycles: 0,
                        purgeTime: Convert.ToInt32(purgeTime),
                        maxSampleTime: 86399)
                { MinSampleTime = 6},
                ManualLocation = Convert.ToInt32(manualLocation),
                EnableManualMode = manualEnabled.NumericStringToManualInterfaceEnabled()
            };
        }

        /// <summary>
        /// Update changes to the DDTP communication settings.
        /// </summary>
        /// <param name="nonModifiedViewModel">The non-modified view model to compare for changes.</param>
        private Dictionary<string, string> GetUpdatedCommunicationSettings(DDTPViewModel nonModifiedViewModel)
        {
            // Only changed fields are added. Each key is distinct, so Add cannot collide within
            // this dictionary.
            var updatedSettings = new Dictionary<string, string>();

            // Check for changes to address
            if (Settings.CommunicationSerialSettings.Address != nonModifiedViewModel.CommunicationSerialSettings.Address)
            {
                updatedSettings.Add($"{DDTP.DDTPADDRESS}", Settings.CommunicationSerialSettings.Address.ToString());
            }

            // Check for changes to baud rate
            if (Settings.CommunicationSerialSettings.BaudRate != nonModifiedViewModel.CommunicationSerialSettings.BaudRate)
            {
                updatedSettings.Add($"{DDTP.BAUDRATE}", Settings.CommunicationSerialSettings.BaudRate.ToString());
            }

            // Check for changes to the data bits
            if (Settings.CommunicationSerialSettings.DataBits != nonModifiedViewModel.CommunicationSerialSettings.DataBits)
            {
                updatedSettings.Add($"{DDTP.DATABITS}", Settings.CommunicationSerialSettings.DataBits.ToString());
            }

            // Check for changes to the stop bits
            if (Settings.CommunicationSerialSettings.StopBits != nonModifiedViewModel.CommunicationSerialSettings.StopBits)
            {
                updatedSettings.Add($"{DDTP.STOPBITS}", Settings.CommunicationSerialSettings.StopBits.GetRawStopBits());
            }

            // Check for changes to the parity bits
            if (Settings.CommunicationSerialSettings.Parity != nonModifiedViewModel.CommunicationSerialSettings.Parity)
            {
                updatedSettings.Add($"{DDTP.PARITY}", Settings.CommunicationSerialSettings.Parity.GetRawParity());
            }
            
            return updatedSettings;
        }

        /// <summary>
        /// Update changes to the DDTP vacuum failure settings.
        /// </summary>
        /// <param name="nonDdtpViewModel">The non-modified view model to compare for changes.</param>
        private Dictionary<string,string> GetUpdatedVacuumSettings(DDTPViewModel nonDdtpViewModel)
        {
            var updatedSettings = new Dictionary<string, string>();
            // Check if the alarm enabled changed.
            if (Settings.VacuumSettings.AlarmEnabled != nonDdtpViewModel.VacuumSettings.AlarmEnabled)
            {
                updatedSettings.Add($"{DDTP.VAC_ALT_ENABLED}", Settings.VacuumSettings.AlarmEnabled.BoolToBoolNumberString());
            }
            
            // Check for changes to the alarm limits
            if (Math.Abs(Settings.VacuumSettings.AlarmHigh - NonModifiedViewModel.VacuumSettings.AlarmHigh) > .01)
            {
                updatedSettings.Add($"{DDTP.ALT_HIGH_VAC}", Settings.VacuumSettings.AlarmHigh.ToString(CultureInfo.InvariantCulture));
            }

            // The limits are whole numbers after rounding at load time, so the 0.01 tolerance
            // flags any difference of 1 or more.
            if (Math.Abs(Settings.VacuumSettings.AlarmLow - NonModifiedViewModel.VacuumSettings.AlarmLow) > .01)
            {
                updatedSettings.Add($"{DDTP.ALT_LOW_VAC}", Settings.VacuumSettings.AlarmLow.ToString(CultureInfo.InvariantCulture));
            }

            return updatedSettings;
        }

        /// <summary>
        /// Update changes to the DDTP manual interface settings.
        /// </summary>
        /// <param name="nonDdtpViewModel">The non-modified view model to compare for changes.</param>
        private Dictionary<string,string> GetUpdatedManualInterfaceSettings(DDTPViewModel nonDdtpViewModel)
        {
            var updatedSettings = new Dictionary<string,string>();

            // Manual mode enabled/disabled.
            if (Settings.ManualInterfaceSettings.EnableManualMode != nonDdtpViewModel.ManualInterfaceSettings.EnableManualMode)
            {
                updatedSettings.Add($"{DDTP.INCONTROL}", Settings.ManualInterfaceSettings.EnableManualMode.ManualInterfaceEnabledToNumericString());
            }
            
            // Manual sample time
            if (Settings.ManualInterfaceSettings.SampleSettings.SampleTime != nonDdtpViewModel.ManualInterfaceSettings.SampleSettings.SampleTime)
            {
                // The invariant culture keeps the number format the same whatever the UI locale
                // is.
                updatedSettings.Add($"{DDTP.SAMPLETIME}", Settings.ManualInterfaceSettings.SampleSettings.SampleTime.ToString(CultureInfo.InvariantCulture));
            }

            // Manual purge time
            if (Settings.ManualInterfaceSettings.SampleSettings.PurgeTime != nonDdtpViewModel.ManualInterfaceSettings.SampleSettings.PurgeTime)
            {
                updatedSettings.Add($"{DDTP.PURGETIME}", Settings.ManualInterfaceSettings.SampleSettings.PurgeTime.ToString(CultureInfo.InvariantCulture));
            }

            // Manual location
            if (Settings.ManualInterfaceSettings.ManualLocation != nonDdtpViewModel.ManualInterfaceSettings.ManualLocation)
            {
                updatedSettings.Add($"{DDTP.MANUALLOCATION}", Settings.ManualInterfaceSettings.ManualLocation.ToString(CultureInfo.InvariantCulture));
            }
            
            return updatedSettings;
        }
        #endregion
    }
}
