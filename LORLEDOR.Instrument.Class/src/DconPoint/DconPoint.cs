/*
 * Runs a polled acquisition point for a module reached through an IDconDriver: it loads settings
 * from the setting cache and from the device, then drives sampling with one-shot System.Timers
 * timers. Load wires the timers, and Start probes the module, persists Running and calls
 * ProcessScanState(None), which arms delayTimer. Delay, Scan and Hold each pass a new ScanState
 * back to ProcessScanState, so the cycle runs delay, then one scan per sub-sample, then hold, then
 * scans again. Each successful Scan appends its readings to subSampleList; on the last sub-sample
 * they are aggregated per channel, checked for alarms and sent as one record. The heartbeat timer
 * separately polls the module configuration and restarts sampling when the point should be running
 * but no sampling timer is armed. Driver calls go through TalkToInstrument, which tracks the
 * communication state and failure count, and settings round-trip to the cache through the accessor
 * lambdas in CacheSettingList.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using LORLEDOR.Core;
using System.Text.RegularExpressions;
using LORLEDOR.Instrument.Driver;
using LORLEDOR.Cache.Instrument.Setting;
using LORLEDOR.Communication;
using LORLEDOR.Communication.IcpDas.Dcon;
using LORLEDOR.DataStructures;
using LORLEDOR.Communication.IcpDas.Dcon.Interfaces;
using LORLEDOR.Cache.Instrument.Data;
using System.Linq;

namespace LORLEDOR.Instrument.Class.DconPoint
{
	public abstract partial class DconPoint : GenericPoint
	{
		#region Fields
		/// <summary>
		/// One-shot timer for the initial delay; its handler Delay moves the cycle to
		/// ScanState.Estimate. Load sets its interval from InitialDelay.
		/// </summary>
		protected readonly System.Timers.Timer delayTimer = new System.Timers.Timer();
		/// <summary>
		/// One-shot timer armed after the last sub-sample of a cycle; its handler Hold clears the
		/// collected readings and schedules the next scan. Load sets its interval from HoldTime.
		/// </summary>
		protected readonly System.Timers.Timer holdTimer = new System.Timers.Timer();
		/// <summary>
		/// A driver clock reply equal to this DateTime is not accepted by UpdateClock as a real
		/// instrument time.
		/// </summary>
		protected readonly DateTime defaultUnixTime = new DateTime(1970, 1, 1, 0, 0, 0);
		protected readonly CancellationTokenSource cancellationToken = new CancellationTokenSource();
		/// <summary>
		/// Monitor that Scan waits on while the queued read runs; the queued callback pulses it
		/// when it finishes, whether or not the read succeeded.
		/// </summary>
		protected readonly object sampleLock = new object();
		protected readonly object sampleIndexLock = new object();
		protected readonly object communicationLock = new object();
		protected readonly object dogFeederLock = new object();
		private IList<string> supportedModules = new List<string>();
		protected int subSampleMin = 2;
		
		/// <summary>
		/// Reading lists gathered during the current cycle, one entry per successful Scan.
		/// ProcessSamples flattens them; the None, Normal, ReSample and Stop states clear the list.
		/// </summary>
		protected IList<IList<ISample>> subSampleList = new List<IList<ISample>>();
		protected double instrumentClockOffset;
		/// <summary>
		/// Instrument time from the last UpdateClock call that returned an accepted value.
		/// </summary>
		protected DateTimeOffset? clockLastUpdated;
		/// <summary>
		/// Counts failed or empty reads in Scan; reset to 0 when a read returns samples, and also
		/// when a read is empty while the point is not running.
		/// </summary>
		protected int scanRetry;
		protected IModuleConfiguration moduleConfig;
        public WatchdogConfiguration watchdogConfig;
        public bool WatchdogAutoReset;
		protected string moduleName;
		protected IList<Tuple<int, string, DeviceSetting>> channelExtensions = new List<Tuple<int, string, DeviceSetting>>();
		protected int subSamples;
		/// <summary>
		/// Zero-based position within the current cycle's sub-samples. ProcessScanState(Sample)
		/// increments it and wraps it to 0 once it reaches SubSamples.
		/// </summary>
		protected int subSampleIndex;
		protected IDconDriver driver;

		/// <summary>
		/// Pairs of setting name and (declared type, accessor). Each accessor stores its argument
		/// when that argument is not null and always returns the current value, so calling it with
		/// null is a read.
		/// </summary>
		protected IList<KeyValuePair<string, KeyValuePair<Type, Func<object, object>>>> CacheSettingList;
        protected bool configurationError;
		protected AggregateType aggregateType;
        /// <summary>
        /// Set by UpdateClock when called without a time; the next completed cycle in Scan rebases
        /// LastSampleTime to the current time and clears the flag.
        /// </summary>
        private bool clockUpdateRequested;
		#endregion

		#region Constructors

		/// <summary>
		/// Both setters also write into settings.ExtendedSettings through ProcessExtendedSetting,
		/// so the 'Sub Samples' and 'Aggregate Type' entries exist from construction on.
		/// </summary>
		public DconPoint()
		{
			this.SubSamples = 0;
			this.AggregateType = AggregateType.Average;
		}
		
		#endregion
		
		#region Properties
		/// <summary>
		/// Floor in milliseconds for Normal scan intervals, and the fixed interval used for Retry
		/// scans in GetScanInterval.
		/// </summary>
		protected virtual int scanMinimum
		{
			get
			{
				return 100;
			}
		}

        /// <summary>
        /// Sampling counts as started while any of the three sampling timers is enabled; the
        /// heartbeat timer is not included. LoadStatus relies on this to decide whether to restart
        /// sampling.
        /// </summary>
        protected override bool isStarted
        {
            get
            {
                lock (this.timerLock)
                {
                    return this.scanTimer.Enabled || this.delayTimer.Enabled || this.holdTimer.Enabled;
                }
            }
        }

		/// <summary>
		/// Number of reads aggregated into one record. Values 0 and 1 both give one read per
		/// record, because Scan treats a read as the last one whenever SubSamples &lt;=
		/// subSampleIndex + 1.
		/// </summary>
		protected virtual int SubSamples
		{
			get
			{
				return this.subSamples;
			}
			set
			{
				this.ProcessExtendedSetting("Sub Samples", "Instrument Settings", value);
				this.subSamples = value;
			}
		}

		/// <summary>
		/// Chooses how CalculateSampleValue combines a channel's readings, and which threshold
		/// crossings ProcessAlarms records straight away from a sub-sample.
		/// </summary>
		protected virtual AggregateType AggregateType
		{
			get
			{
				return this.aggregateType;
			}
			set
			{
				this.ProcessExtendedSetting("Aggregate Type", "Instrument Settings", value.ToString());
				this.aggregateType = value;
			}
		}
		
		public override IDriver Driver
		{
			get
			{
				return this.driver;
			}
			set
			{
				// The 'as' cast stores null when the assigned driver is not an IDconDriver, and
				// later driver calls then take the no-driver path in TalkToInstrument.
				this.driver = value as IDconDriver;
			}
		}

		/// <summary>
		/// GetDeviceCompatibility upper-cases only the module name before its substring test, so
		/// entries added here match only when written in upper case.
		/// </summary>
		public virtual IList<string> SupportedModules
		{
			get
			{
				return this.supportedModules;
			}
		}
		#endregion
		
		#region Methods

		#region Public

		/// <summary>
		/// References are dropped first; each timer is then stopped and disposed under the lock its
		/// handler takes, so disposal waits for a handler that currently holds that lock.
		/// </summary>
		public override void Dispose()
		{
			this.SettingList = null;
			this.Structure = null;
			this.Connection = null;
			this.Driver = null;
			this.CachedInstrument = null;

			lock (this.timerLock)
			{
				//Dispose of timers.
				this.scanTimer.Stop();
				this.scanTimer.Dispose();

				this.delayTimer.Stop();
				this.delayTimer.Dispose();

				this.holdTimer.Stop();
				this.holdTimer.Dispose();
			}

			lock (this.heartbeatTimerLock)
			{
				this.heartBeatTimer.Stop();
				this.heartBeatTimer.Dispose();
			}

			this.cancellationToken.Cancel();
		}

		/// <summary>
		/// Keys shaped like '&lt;Type&gt; Channel &lt;Number&gt; &lt;Name&gt;' go to
		/// ChangeChannelSettings and all other keys to the base class; the result lists channel
		/// outcomes first, then generic ones.
		/// </summary>
		public override IEnumerable<KeyValuePair<string, bool>> ChangeSettings(IEnumerable<KeyValuePair<string, string>> settings)
		{
			//Split the settings into instrument specific settings and generic settings.
			List<KeyValuePair<string, string>> genericSettings = new List<KeyValuePair<string, string>>();
			List<KeyValuePair<Match, string>> channelMatches = new List<KeyValuePair<Match, string>>();

			foreach (KeyValuePair<string, string> setting in settings)
			{
				// Example: 'AI Channel 002 Threshold High' gives group 1 'AI', group 3 '002' and
				// group 4 'Threshold High'. Group 1 allows letters and underscores only, so a type
				// containing a space or digit falls through to the generic settings.
				Regex channelRegex = new Regex("^([A-Za-z_]+) (Channel) ([0-9]+) ([A-Za-z ]+)$", RegexOptions.IgnoreCase);
				Match match = channelRegex.Match(setting.Key);

				if (match.Success)
				{
					channelMatches.Add(new KeyValuePair<Match, string>(match, setting.Value));
				}
				else
				{
					genericSettings.Add(setting);
				}
			}

			List<KeyValuePair<string, bool>> changed = this.ChangeChannelSettings(channelMatches);
			changed.AddRange(base.ChangeSettings(genericSettings));
			return changed;
		}
		
		/// <summary>
		/// Returns Same only when the module reports a name that contains one of SupportedModules.
		/// A driver that is not an IDconDriver, a null or empty name, or any exception during the
		/// read all yield Unknown.
		/// </summary>
		public override CompatibilityMatch GetDeviceCompatibility(IDriver driver)
		{
			CompatibilityMatch compatibility = CompatibilityMatch.Unknown;

			IDconDriver dconDriver = driver as IDconDriver;

			if (dconDriver == null)
			{
				return compatibility;
			}

			try
			{
				ISetting setting = driver.Read("Module Name", null);

				if (setting == null)
				{
					return compatibility;
				}

				string moduleName = setting.Data as string;

				if (string.IsNullOrEmpty(moduleName))
				{
					return compatibility;
				}

				// Example: a reply of ' m-12 ' becomes 'M-12' and matches an entry 'M-12' or
				// 'M-1'. Empty entries are skipped because every string contains the empty string.
				if (this.SupportedModules.Any(pm => !string.IsNullOrEmpty(pm) && moduleName.Trim().ToUpperInvariant().Contains(pm)))
				{
					compatibility = CompatibilityMatch.Same;
				}
			}
			catch (Exception)
			{
			}
			
			return compatibility;
		}

		/// <summary>
		/// Initializes the driver, loads device settings, resets the download timestamp, resumes
		/// sampling if the point was running, reads the watchdog auto-reset flag and always starts
		/// the heartbeat. Scan calls this again while status.Initialized stays false.
		/// </summary>
		public override bool Initialize() 
		{
			bool isInitialized = false;

			try
			{
				//If there is a driver, get the module configuration, and the module name.
				if (this.Driver != null)
				{
					// TalkToInstrument also updates the communicating state; on a first successful
					// contact it may itself run LoadSettings and SaveSettings before returning.
					isInitialized = this.TalkToInstrument(() => this.Driver.Initialize());

					// Runs whether or not the driver reported successful initialization.
					this.LoadSettings();

					ISetting moduleConfigurationSetting = this.Driver.GetSetting("Module Configuration");
				}

				//Make sure we are not in the middle of running a complete cache download.
				this.CurrentRecordTimestamp = null;
                // Scan checks this flag and calls Initialize again on its next tick while it is
                // false.
                this.status.Initialized = isInitialized;

				if (this.Driver != null)
				{
					lock (this.timerLock)
					{
						// Status.Running comes from the cached 'Running' setting; Start does
						// nothing beyond its message when a sampling timer is already enabled.
						if (this.Status.Running)
						{
                            Start();
						}
					}
				}

                // Reads from CachedInstrument, which LoadSettingsFromCache sets only when the
                // cache holds this instrument. bool.Parse accepts 'true' or 'false' in any letter
                // case and throws on other text.
                var watchdogAutoReset = CachedInstrument.InstrumentSetting.Settings.FirstOrDefault(st => st.Name.Value == "Watchdog Auto Reset");
                if (watchdogAutoReset != null)
                {
                    WatchdogAutoReset = bool.Parse(watchdogAutoReset.Value.Value);
				}
            }
			catch (Exception)
			{
				throw;
			}
            finally
			{
				// The heartbeat starts even when initialization throws, so LoadStatus keeps
				// polling and can restart sampling later.
				heartBeatTimer.Start();
			}

			return isInitialized;
		}
		
		/// <summary>
		/// Order matters: SettingList must exist before GetCacheSettingList copies it, and cached
		/// values are applied before the timer intervals are derived from HoldTime and
		/// InitialDelay.
		/// </summary>
		public override void Load(Guid instrumentId, IDriver driver, ISettingCacheFactory settingFactory, IDataCacheFactory dataFactory, ILogger logger, IConfigurationProvider configProvider)
		{
			this.ConfigurationProvider = configProvider;
			this.SettingList = this.GetSettingList();
			this.CacheSettingList = this.GetCacheSettingList();

			if (driver != null)
			{
				this.Driver = driver;
				// Without a driver, ConnectionId keeps its previous value.
				this.structure.ConnectionId = driver.ConnectionId;
			}

			this.Id = this.structure.Id = instrumentId;
			this.settingFactory = settingFactory;
			this.dataFactory = dataFactory;
			this.logger = logger;

			// Defaults in seconds; LoadSettingsFromCache overwrites them when the cache holds
			// stored values.
			this.settings.SampleTime = 30;
			this.settings.HoldTime = 0;
			this.settings.InitialDelay = 0;

			//Load the instrument settings from the cache.
			this.LoadSettingsFromCache();

			//Initialize the timers.
			double delay = (this.settings.InitialDelay ?? 0) < 1 ? 1 : (this.settings.InitialDelay ?? 0) * 1000;
			// Intervals are in milliseconds, and a zero setting becomes 1 ms so the one-shot timer
			// fires almost at once. Example: HoldTime 5 gives 5000, HoldTime 0 gives 1;
			// InitialDelay works the same way.
			double holdInterval = (this.settings.HoldTime ?? 0) < 1 ? 1 : (this.settings.HoldTime ?? 0) * 1000;

			lock (this.timerLock)
			{
				// All sampling timers are one-shot; each handler arms the next step through
				// ProcessScanState. Elapsed handlers are attached every time Load runs.
				this.scanTimer.AutoReset = false;
				this.scanTimer.Elapsed += this.Scan;
				this.scanTimer.Stop();

				this.delayTimer.AutoReset = false;
				this.delayTimer.Interval = delay;
				this.delayTimer.Elapsed += this.Delay;
				this.delayTimer.Stop();

				this.holdTimer.AutoReset = false;
				this.holdTimer.Interval = holdInterval;
				this.holdTimer.Elapsed += this.Hold;
				this.holdTimer.Stop();

				// One-shot as well; Heartbeat re-arms it in its finally block after every run.
				this.heartBeatTimer.AutoReset = false;
				this.heartBeatTimer.Elapsed += this.Heartbeat;
				this.heartBeatTimer.Stop();
			}

			lock (this.heartbeatTimerLock)
			{
				// GetHeartbeatInterval supplies the period; Heartbeat re-reads it on every run and
				// applies a changed value.
				this.heartBeatTimer.Interval = this.GetHeartbeatInterval();
				this.heartBeatTimer.Stop();
			}
		}

		/// <summary>
		/// Performs the same setup as the other Load overload, in the same order.
		/// </summary>
		public override void Load(Guid instrumentId, Guid connectionId, IDriver driver, ISettingCacheFactory settingFactory, IDataCacheFactory dataFactory, ILogger logger, IConfigurationProvider configProvider)
		{
			this.ConfigurationProvider = configProvider;
			this.SettingList = this.GetSettingList();
			this.CacheSettingList = this.GetCacheSettingList();

			if (driver != null)
			{
				this.Driver = driver;
				this.structure.ConnectionId = driver.ConnectionId;
			}

			this.Id = this.structure.Id = instrumentId;
			this.settingFactory = settingFactory;
			this.dataFactory = dataFactory;
			this.logger = logger;

			this.settings.SampleTime = 30;
			this.settings.HoldTime = 0;
			this.settings.InitialDelay = 0;

			//Load the instrument settings from the cache.
			this.LoadSettingsFromCache();

			//Initialize the timers.
			double delay = (this.settings.InitialDelay ?? 0) < 1 ? 1 : (this.settings.InitialDelay ?? 0) * 1000;
			double holdInterval = (this.settings.HoldTime ?? 0) < 1 ? 1 : (this.settings.HoldTime ?? 0) * 1000;

			lock (this.timerLock)
			{
				this.scanTimer.AutoReset = false;
				this.scanTimer.Elapsed += this.Scan;
				this.scanTimer.Stop();

				this.delayTimer.AutoReset = false;
				this.delayTimer.Interval = delay;
				this.delayTimer.Elapsed += this.Delay;
				this.delayTimer.Stop();

				this.holdTimer.AutoReset = false;
				this.holdTimer.Interval = holdInterval;
				this.holdTimer.Elapsed += this.Hold;
				this.holdTimer.Stop();

				this.heartBeatTimer.AutoReset = false;
				this.heartBeatTimer.Elapsed += this.Heartbeat;
				this.heartBeatTimer.Stop();
			}

			lock (this.heartbeatTimerLock)
			{
				this.heartBeatTimer.Interval = this.GetHeartbeatInterval();
				this.heartBeatTimer.Stop();
			}
		}
		
		/// <summary>
		/// Writes the cache first, then sends to the device only the module and watchdog
		/// configurations whose text differs from the device's current values. Write is called even
		/// with an empty list, and the result is true unless an exception escapes.
		/// </summary>
		public override bool SaveSettings()
		{
			lock (this.writeLock)
			{
				this.SaveCacheSettings();
				//Now save the settings to the device.
				List<ISetting> driverSettings = new List<ISetting>();

				// Each setting's Data holds the device's last known value and is replaced by the
				// in-memory configuration only when the two differ.
				ISetting moduleConfigurationSetting = this.Driver.GetSetting("Module Configuration");
				ISetting watchdogSetting = this.Driver.GetSetting("Watchdog Configuration");

				//Determine if we need to save the module configuration for the device.
				IModuleConfiguration deviceModuleConfiguration = moduleConfigurationSetting.Data as IModuleConfiguration;

				// Compared by ToString, so two configurations with the same text count as equal;
				// moduleConfig must be loaded before this runs.
				if (deviceModuleConfiguration != null && !deviceModuleConfiguration.ToString().Equals(this.moduleConfig.ToString()))
				{
					moduleConfigurationSetting.Data = this.moduleConfig;
					driverSettings.Add(moduleConfigurationSetting);
				}

				//Determine if we need to save the watchdog configuration for the device.
				IWatchdogConfiguration deviceWatchdogConfiguration = watchdogSetting.Data as IWatchdogConfiguration;

				if (deviceWatchdogConfiguration != null && !deviceWatchdogConfiguration.ToString().Equals(this.watchdogConfig.ToString()))
				{
					watchdogSetting.Data = this.watchdogConfig;
					driverSettings.Add(watchdogSetting);
				}
				
				this.TalkToInstrument(() => this.Driver.Write(driverSettings));
				return true;
			}
		}
		
		/// <summary>
		/// Under timerLock: if sampling is already active it only reports 'Started'; otherwise it
		/// probes the module name, persists Running = true and starts the cycle at ScanState.None.
		/// </summary>
		public override bool Start()
		{
            lock (this.timerLock)
			{
				if (!this.isStarted)
				{
					//Check to see if we can talk to the instrument.
					bool canTalkToInstrument = this.TalkToInstrument(() =>
					{
						ISetting name = this.Driver.Read("Module Name", null);

						if (name == null)
						{
							return false;
						}

						if (string.IsNullOrEmpty(name.Data as string))
						{
							return false;
						}

						return true;
					});

					//If we can't talk to the instrument, we fault/exit.
					if (!canTalkToInstrument)
					{
						this.SendMessage("Location {0}: Start Failed.", this.settings.Location);
						return false;
					}

					// A missing or zero SampleTime means device settings were never loaded;
					// GetScanInterval later reads SampleTime.Value and needs it set.
					if (this.settings.SampleTime == null || this.settings.SampleTime < 1)
					{
						//If we're here we haven't set the settings correctly
						this.LoadSettings();
					}

					//Update the running status to true in memory.
					KeyValuePair<string, KeyValuePair<Type, Func<object, object>>> runningSetting = this.CacheSettingList.FirstOrDefault(s => s.Key.Equals("Running"));
					// The accessor is called with null to read the old value, with true to write,
					// then with null again to read back the stored value for the cache.
					var lastValue = runningSetting.Value.Value(null);
					runningSetting.Value.Value(true);

					//Update the cache to save the running state change.
					this.UpdateCacheSetting(runningSetting.Key, runningSetting.Value.Value(null).ToString());

					// LastSampleTime anchors GetScanInterval, so the first scan falls about one
					// SampleTime after Start with the initial delay counted inside that wait.
					// Example: SampleTime 30 and InitialDelay 5 give (30 - 5) * 1000 = 25000 ms in
					// Estimate; a delay longer than SampleTime yields the 100 ms floor.
					settings.LastSampleTime = DateTimeOffset.Now;
					ProcessScanState(ScanState.None);

					if (lastValue != runningSetting.Value.Value(null))
					{
						this.SendStatusUpdate();
					}
				}
			}

			this.SendMessage("Location {0}: Started", this.settings.Location);
			return true;
		}

		public override bool StartFullCacheDownload()
		{
			return false;
		}
		
		/// <summary>
		/// Stops the sampling timers via ScanState.Stop, then persists Running = false and clears
		/// NextSampleTime, which also stops Heartbeat from waiting on a due sample.
		/// </summary>
		public override bool Stop()
		{
			lock (this.timerLock)
			{
				this.ProcessScanState(ScanState.Stop);

				//Update the status in memory for the running state.
				KeyValuePair<string, KeyValuePair<Type, Func<object, object>>> runningSetting = this.CacheSettingList.FirstOrDefault(s => s.Key.Equals("Running"));
				var lastValue = runningSetting.Value.Value(null);
				runningSetting.Value.Value(false);
				this.UpdateCacheSetting(runningSetting.Key, runningSetting.Value.Value(null).ToString());

				//Clear the next sample time.
				this.settings.NextSampleTime = null;

				if (lastValue != runningSetting.Value.Value(null))
				{
					this.SendStatusUpdate();
				}
			}

			this.SendMessage("Location {0}: Stopped", this.settings.Location);
			return true;
		}

		/// <summary>
		/// Without a time it asks the driver to refresh the instrument clock, otherwise to set the
		/// given time. Returns true only when the driver returns a time other than the Unix epoch.
		/// </summary>
		public override bool UpdateClock(DateTimeOffset? time = null)
		{
            if (time == null)
            {
                // Set before the attempt, so the next completed cycle rebases LastSampleTime even
                // if this update fails.
                this.clockUpdateRequested = true;
            }

            lock (this.writeLock)
			{
				DateTimeOffset? instrumentTime = null;

				//If we aren't setting the time, just update the instrument time.
				if (time == null)
				{
					instrumentTime = this.TalkToInstrument(() => this.Driver.UpdateClock());
				}
				else //We want to set the specified time.
				{
					instrumentTime = this.TalkToInstrument(() => this.Driver.SetClock(time.Value));
				}

				//If we have an insturment time, and it is not the default instrument time set the value and return.
				
				if (instrumentTime.HasValue && !instrumentTime.Value.DateTime.Equals(this.defaultUnixTime))
				{
					// Only the DateTime part was compared with the epoch, so the offset of the
					// reply does not affect acceptance.
					this.clockLastUpdated = instrumentTime.Value;
					return true;
				}
			}

			return false;
		}
		#endregion
		
		#region Non-Public
		/// <summary>
		/// Three steps: aggregate the raw readings, convert through DataUtility with the module's
		/// data configuration, then apply the channel's Scalar and Offset. Example with Average:
		/// readings 4, 6 and 8 give 6 before conversion. An AggregateType outside the three cases
		/// leaves 0.0 before conversion.
		/// </summary>
		protected virtual double CalculateSampleValue(int channelId, string channelType, IEnumerable<ISample> samples)
		{
			double sampleValue = 0.0;
			
			switch (this.AggregateType)
			{
				case AggregateType.Average:
					// Each Data must box a double or the cast throws. Both callers pass at least
					// one sample, so the count is never zero here.
					sampleValue = samples.Sum(s => (double)s.Data) / samples.Count();
					break;
				case AggregateType.Minimum:
					sampleValue = samples.Min(s => (double)s.Data);
					break;
				case AggregateType.Maximum:
					sampleValue = samples.Max(s => (double)s.Data);
					break;
			}
		
			//Calculate the raw value for this instrument.
			DataUtility dataUtility = new DataUtility();
			// Uses moduleConfig.Configuration, so the module configuration must be loaded before
			// any sample is processed.
			sampleValue = dataUtility.CalculateInputValue(sampleValue, this.moduleConfig.Configuration);

			//Now scale the value.
			return this.ScaleValue(channelId, channelType, sampleValue);
		}
		
		/// <summary>
		/// Linear scaling value * Scalar + Offset from the channel's extended settings, with 1 and
		/// 0 when the setting or the channel is missing. Example: Scalar 2, Offset 1 and value 5
		/// give 11.
		/// </summary>
		protected virtual double ScaleValue(int channelId, string channelType, double value)
		{
			double scalar = 1;
			double offset = 0;

			ChannelSettings setting = this.structure.Channels.FirstOrDefault(c => c.Id.Equals(channelId) && c.ChannelType.Equals(channelType));

			if (setting != null)
			{
				DeviceSetting scalarSetting = setting.ExtendedChannelSettings.FirstOrDefault(es => es.Name.Equals("Scalar"));
				DeviceSetting offsetSetting = setting.ExtendedChannelSettings.FirstOrDefault(es => es.Name.Equals("Offset"));

				// Data must box a double; UpdateChannelSetting stores these two names as doubles.
				scalar = scalarSetting == null ? 1.00 : (double)scalarSetting.Data;
				offset = offsetSetting == null ? 0.00 : (double)offsetSetting.Data;
			}
			
			return (value * scalar) + offset;
		}
		
		/// <summary>
		/// Applies channel settings grouped per channel: rejects ids that do not fit an int,
		/// handles removal requests, creates channels named by a 'Line Number' setting, then
		/// applies each setting. A single LoadChannelSettings call follows when any channel was
		/// created.
		/// </summary>
		protected virtual List<KeyValuePair<string, bool>> ChangeChannelSettings(IEnumerable<KeyValuePair<Match, string>> settingMatches)
		{
			// Groups on the type and id text exactly as written in the key, so all settings for
			// one channel are handled together.
			var distinctedSettingMatches = settingMatches.GroupBy(sm => new { ChannelType = sm.Key.Groups[1].Value, ChannelId = sm.Key.Groups[3].Value }, cm => cm);

			List<KeyValuePair<string, bool>> changeResults = new List<KeyValuePair<string, bool>>();

			bool channelAdded = false;

			foreach (var channelGroup in distinctedSettingMatches)
			{
				int channelId;

				//Skip settings with not numeric channel Ids.
				if (!int.TryParse(channelGroup.Key.ChannelId, out channelId))
				{
					foreach (var setting in channelGroup)
					{
						changeResults.Add(new KeyValuePair<string, bool>(setting.Key.Groups[0].Value, false));
					}

					continue;
				}
				
				//Check for a channel removal request.
				KeyValuePair<Match, string> remove = channelGroup.FirstOrDefault(cg => cg.Key.Groups[4].Value.Equals("Remove", StringComparison.InvariantCultureIgnoreCase));
				ChannelSettings channel = this.structure.Channels.FirstOrDefault(c => c.ChannelType.Equals(channelGroup.Key.ChannelType, StringComparison.InvariantCultureIgnoreCase) && c.Id.Equals(channelId));

				// Removal needs an existing channel; otherwise the group continues below, where
				// UpdateChannelSetting reports 'Remove' as false.
				if (!remove.Equals(default(KeyValuePair<Match, string>)) && channel != null)
				{
					this.structure.Channels.Remove(channel);

					//Return true then remove, if they want the channel removed.
					foreach (var setting in channelGroup)
					{
						if (setting.Key.Groups[4].Value.Equals(remove.Key.Groups[4].Value))
						{
							changeResults.Add(new KeyValuePair<string, bool>(setting.Key.Groups[0].Value, true));	
						}

						changeResults.Add(new KeyValuePair<string, bool>(setting.Key.Groups[0].Value, false));
					}
					
					continue;
				}

				//Check to see if the setting exists at all.
				KeyValuePair<Match, string> lineNumber = channelGroup.FirstOrDefault(cg => cg.Key.Groups[4].Value.Equals("Line Number", StringComparison.InvariantCultureIgnoreCase));
				
				if (!lineNumber.Equals(default(KeyValuePair<Match, string>)))
				{
					int lineId;

					//Make sure we have a valid line number.
					if (!int.TryParse(lineNumber.Value, out lineId))
					{
						foreach (var setting in channelGroup)
						{
							changeResults.Add(new KeyValuePair<string, bool>(setting.Key.Groups[0].Value, false));	
						}

						continue;
					}

					//Get the channel if it exists.  If it doesn't exist add it.
					
					if (channel == null)
					{
						// New channels are named like 'AI Channel 002' from the id padded to three
						// digits; channelAdded triggers one LoadChannelSettings after the loop so
						// hardware settings reach them.
						ChannelSettings newChannel = new ChannelSettings()
						{
							Name = string.Format("{0} Channel {1}", channelGroup.Key.ChannelType, channelId.ToString("000")),
							Id = channelId,
							ChannelType = channelGroup.Key.ChannelType,
						};

						this.structure.Channels.Add(newChannel);
						channelAdded = true;
					}
				}
				
				// Each setting is applied on its own; UpdateChannelSetting reports whether its
				// name and value were accepted.
				foreach (KeyValuePair<Match, string> setting in channelGroup)
				{
					changeResults.Add(new KeyValuePair<string, bool>(setting.Key.Groups[0].Value, this.UpdateChannelSetting(setting.Key.Groups[4].Value, setting.Value, channelId, channelGroup.Key.ChannelType)));
				}
			}

			if (channelAdded)
			{
				this.LoadChannelSettings();
			}

			return changeResults;
		}
		
		/// <summary>
		/// Handles five setting names case-insensitively and passes any other name to the base
		/// class. The watchdog settings report false when no watchdog configuration has been
		/// loaded, even if the value parses.
		/// </summary>
		protected override bool ChangeSetting(KeyValuePair<string, string> setting)
		{
			bool changed = false;

			string settingName = setting.Key.ToUpperInvariant();

			if (settingName.Equals("WATCHDOG ENABLED"))
			{
				bool enabled = false;

				if (bool.TryParse(setting.Value, out enabled))
				{
					if (watchdogConfig == null)
					{
						return false;
					}

                    this.watchdogConfig.Enabled = enabled;
                    // The extended entry is looked up by the key exactly as given and created
                    // under 'Watchdog Configuration' when missing; it holds the caller's text, not
                    // the parsed bool.
                    DeviceSetting deviceSetting = this.structure.Settings.ExtendedSettings.FirstOrDefault(es => es.Name == setting.Key);

					if (deviceSetting == null)
					{
						deviceSetting = new DeviceSetting()
						{
							Name = setting.Key,
							DataType = typeof(bool).ToString(),
							Grouping = "Watchdog Configuration"
						};

						this.structure.Settings.ExtendedSettings.Add(deviceSetting);
                    }

					deviceSetting.Data = setting.Value;
					changed = true;
				}
			}
			else if (settingName.Equals("WATCHDOG TIMEOUT"))
			{
				// The value is in milliseconds and is truncated to a whole hundred: 1234 becomes
				// 1200, 99 becomes 0, and -150 becomes -100 because % keeps the sign.
				int timeout = 0;

				if (int.TryParse(setting.Value, out timeout))
				{
					//Round the timeout to reduce confusion for the user.
					timeout -= timeout % 100;

					if (watchdogConfig == null)
					{
						return false;
					}

                    watchdogConfig.Timeout = TimeSpan.FromMilliseconds(timeout);
                    DeviceSetting deviceSetting = structure.Settings.ExtendedSettings.FirstOrDefault(es => es.Name == setting.Key);

					if (deviceSetting == null)
					{
						deviceSetting = new DeviceSetting()
						{
							Name = setting.Key,
							DataType = typeof(double).ToString(),
							Grouping = "Watchdog Configuration"
						};

						this.structure.Settings.ExtendedSettings.Add(deviceSetting);
                    }
				  
					deviceSetting.Data = watchdogConfig.Timeout.Seconds;
					changed = true;
				}
			}
			else if (settingName.Equals("SUB SAMPLES"))
			{
				int subSamples = 0;

				// The SubSamples setter also mirrors the value into the 'Sub Samples' extended
				// setting; any integer is accepted, including 0 and negatives.
				if (int.TryParse(setting.Value, out subSamples))
				{
					this.SubSamples = subSamples;
					changed = true;
				}
			}
			else if (settingName.Equals("AGGREGATE TYPE"))
			{
				AggregateType aggregateType = AggregateType.Average;

				// Enum.TryParse here is case-sensitive and also accepts numeric text such as '2',
				// even when no member has that value.
				if (Enum.TryParse<AggregateType>(setting.Value, out aggregateType))
				{
					this.AggregateType = aggregateType;
					changed = true;
				}
			}
			else if (settingName.Equals("INSTRUMENT TYPE"))
			{
				// Text that parses as InstrumentType is stored as the original string in an
				// 'Instrument Settings' entry; the parsed enum value itself is not kept.
				InstrumentType instrumentType = InstrumentType.Unknown;

				//We only want to allow Unknown if it happens from a port scan.  We don't want them trying to set it to unknown.
				if (!Enum.TryParse<InstrumentType>(setting.Value, out instrumentType))
				{
					changed = false;
				}
				else
				{
					DeviceSetting deviceSetting = structure.Settings.ExtendedSettings.FirstOrDefault(es => es.Name == setting.Key);

					if (deviceSetting == null)
					{
						deviceSetting = new DeviceSetting()
						{
							Name = setting.Key,
							DataType = typeof(string).ToString(),
							Grouping = "Instrument Settings"
						};

						this.structure.Settings.ExtendedSettings.Add(deviceSetting); 
					}

					deviceSetting.Data = setting.Value;
					changed = true;
				}
			}
			else
			{
				// Any other name is handled by the base class, and its result is returned
				// unchanged.
				changed = base.ChangeSetting(setting);
			}

			return changed;
		}
		
		/// <summary>
		/// Turns a cached string into an object of the setting's declared type. The three
		/// configuration types are parsed by the driver's data converter with the driver's own
		/// setting as template, so they need a loaded driver; unparsable AggregateType text yields
		/// Average.
		/// </summary>
		protected override object ConvertSettingToObject(Type type, string value)
		{
			if (typeof(IModuleConfiguration).IsAssignableFrom(type))
			{
				ISetting config = driver.GetSetting("Module Configuration");
				return driver.DataConverter.ConvertAscii(null, config, value) as IModuleConfiguration;
			}
			else if (typeof(IWatchdogConfiguration).IsAssignableFrom(type))
			{
                ISetting status = driver.GetSetting("Watchdog Configuration");
				return driver.DataConverter.ConvertAscii(null, status, value) as IWatchdogConfiguration;
			}
			else if (typeof(IWatchdogStatus).IsAssignableFrom(type))
			{
				ISetting status = driver.GetSetting("Watchdog Status");
				return driver.DataConverter.ConvertAscii(null, status, value) as IWatchdogStatus;
			}
			else if (type.Equals(typeof(AggregateType)))
			{
				AggregateType result = AggregateType.Average;
				Enum.TryParse(value, out result);
				return result;
			}

			return base.ConvertSettingToObject(type, value);
		}

		/// <summary>
		/// Runs once after the initial delay and moves the cycle to Estimate, which arms the first
		/// scan.
		/// </summary>
		protected virtual void Delay(object sender, System.Timers.ElapsedEventArgs args)
		{
			lock (this.timerLock)
			{
				this.ProcessScanState(ScanState.Estimate);
			}
		}
		
		/// <summary>
		/// Passes every cache entry as a name/value pair, so the Bitmap helper can select the
		/// entries belonging to settingName.
		/// </summary>
		protected virtual IBitmap GetBitmapSetting(string settingName, IEnumerable<InstrumentSettingKeyValue> settings)
		{
			return Bitmap.GetBitmapFromSettings(settings.Select(s => new KeyValuePair<string, string>(s.Name.Value, s.Value.Value)).ToArray(), settingName);
		}

		/// <summary>
		/// Starts from the device-read entries of SettingList and adds values held only in the
		/// cache. Since each accessor ignores null, passing null reads a value and no value can be
		/// cleared to null through it.
		/// </summary>
		protected override IList<KeyValuePair<string, KeyValuePair<Type, Func<object, object>>>> GetCacheSettingList()
		{
			List<KeyValuePair<string, KeyValuePair<Type, Func<object, object>>>> cacheSettingList = new List<KeyValuePair<string, KeyValuePair<Type, Func<object, object>>>>();

			foreach (var setting in this.SettingList)
			{
				cacheSettingList.Add(setting);
			}

			cacheSettingList.Add(new KeyValuePair<string, KeyValuePair<Type, Func<object, object>>>("Slave Address", new KeyValuePair<Type, Func<object, object>>(typeof(string), value =>
			{
				if (value != null)
				{
					this.settings.SlaveAddress = value as string;
				}

				return this.settings.SlaveAddress;
			})));

			cacheSettingList.Add(new KeyValuePair<string, KeyValuePair<Type, Func<object, object>>>("Hold Time", new KeyValuePair<Type, Func<object, object>>(typeof(uint?), value =>
			{
				if (value != null)
				{
					// Only a boxed uint survives the 'as' conversion; any other boxed type stores
					// null. The same holds for Initial Delay and Sample Time.
					this.settings.HoldTime = value as uint?;
				}

				return this.settings.HoldTime;
			})));

			cacheSettingList.Add(new KeyValuePair<string, KeyValuePair<Type, Func<object, object>>>("Initial Delay", new KeyValuePair<Type, Func<object, object>>(typeof(uint?), value =>
			{
				if (value != null)
				{
					this.settings.InitialDelay = value as uint?;
				}

				return this.settings.InitialDelay;
			})));

			cacheSettingList.Add(new KeyValuePair<string, KeyValuePair<Type, Func<object, object>>>("Location Number", new KeyValuePair<Type, Func<object, object>>(typeof(int), value =>
			{
				if (value != null)
				{
					// The unboxing cast needs a boxed int and throws InvalidCastException for
					// other types; Sub Samples, Running and Aggregate Type behave the same way.
					this.settings.Location = (int)value;
				}

				return this.settings.Location;
			})));

			cacheSettingList.Add(new KeyValuePair<string, KeyValuePair<Type, Func<object, object>>>("Model Name", new KeyValuePair<Type, Func<object, object>>(typeof(string), value =>
			{
				if (value != null)
				{
					this.settings.ModelName = value as string;
				}

				return this.settings.ModelName;
			})));

			cacheSettingList.Add(new KeyValuePair<string, KeyValuePair<Type, Func<object, object>>>("Product Name", new KeyValuePair<Type, Func<object, object>>(typeof(string), value =>
			{
				if (value != null)
				{
					this.settings.ProductName = value as string;
				}

				return this.settings.ProductName;
			})));

			cacheSettingList.Add(new KeyValuePair<string, KeyValuePair<Type, Func<object, object>>>("Sample Time", new KeyValuePair<Type, Func<object, object>>(typeof(uint?), value =>
			{
				if (value != null)
				{
					this.settings.SampleTime = value as uint?;
				}

				return this.settings.SampleTime;
			})));

			cacheSettingList.Add(new KeyValuePair<string, KeyValuePair<Type, Func<object, object>>>("Serial Number", new KeyValuePair<Type, Func<object, object>>(typeof(string), value =>
			{
				if (value != null)
				{
					this.settings.SerialNumber = value as string;
				}

				return this.settings.SerialNumber;
			})));

			cacheSettingList.Add(new KeyValuePair<string, KeyValuePair<Type, Func<object, object>>>("Sub Samples", new KeyValuePair<Type, Func<object, object>>(typeof(int), value =>
			{
				if (value != null)
				{
					this.SubSamples = (int)value;
				}

				return this.SubSamples;
			})));

			// Maps onto status.Running; Start and Stop write it here and then persist it with
			// UpdateCacheSetting.
			cacheSettingList.Add(new KeyValuePair<string, KeyValuePair<Type, Func<object, object>>>("Running", new KeyValuePair<Type, Func<object, object>>(typeof(bool), value =>
			{
				if (value != null)
				{
					this.status.Running = (bool)value;
				}

				return this.status.Running;
			})));

			cacheSettingList.Add(new KeyValuePair<string, KeyValuePair<Type, Func<object, object>>>("Aggregate Type", new KeyValuePair<Type, Func<object, object>>(typeof(AggregateType), value =>
			{
				if (value != null)
				{
					this.AggregateType = (AggregateType)value;
				}

				return this.AggregateType;
			})));
			
			return cacheSettingList;
		}

		/// <summary>
		/// Appends values that have no fixed accessor: extended settings grouped under 'Instrument
		/// Settings' and, per channel, its standard fields plus every extended channel setting.
		/// Keys follow '&lt;Type&gt; Channel &lt;nnn&gt; &lt;Name&gt;', such as 'AI Channel 007
		/// Threshold High', which LoadChannelsFromCache parses back on load.
		/// </summary>
		protected virtual IList<KeyValuePair<string, object>> GetDynamicCacheSettingList(IList<KeyValuePair<string, object>> settingList = null)
		{
			if (settingList == null)
			{
				settingList = new List<KeyValuePair<string, object>>();
			}

			foreach (DeviceSetting setting in this.structure.Settings.ExtendedSettings.Where(es => es.Grouping == "Instrument Settings"))
			{
				settingList.Add(new KeyValuePair<string, object>(setting.Name, setting.Data));
			}

			foreach (ChannelSettings channel in this.structure.Channels)
			{
				string channelName = string.Format("{0} Channel {1}", channel.ChannelType, channel.Id.ToString("000"));
				string settingFormat = "{0} {1}";

				settingList.Add(new KeyValuePair<string, object>(string.Format(settingFormat, channelName, "Units"), channel.Units));
				settingList.Add(new KeyValuePair<string, object>(string.Format(settingFormat, channelName, "Label"), channel.Label));
				settingList.Add(new KeyValuePair<string, object>(string.Format(settingFormat, channelName, "Alarm Enable"), channel.AlarmEnabled));
				settingList.Add(new KeyValuePair<string, object>(string.Format(settingFormat, channelName, "Threshold High"), channel.ThresholdHigh));
				settingList.Add(new KeyValuePair<string, object>(string.Format(settingFormat, channelName, "Threshold Low"), channel.ThresholdLow));

				foreach (var extendedSetting in channel.ExtendedChannelSettings)
				{
					settingList.Add(new KeyValuePair<string, object>(string.Format(settingFormat, channelName, extendedSetting.Name), extendedSetting.Data));
				}
			}

			return settingList;
		}
		
		/// <summary>
		/// Milliseconds until the next scan, measured from lastSample (default LastSampleTime).
		/// Normal clamps the wait to between scanMinimum and one interval, Retry always uses
		/// scanMinimum, and any other type waits a full interval. SampleTime must have a value.
		/// </summary>
		protected virtual int GetScanInterval(DateTimeOffset? lastSample = null, ScanType scanType = ScanType.Unknown)
		{
			int milliseconds = this.scanMinimum;

			if (lastSample == null)
			{
				lastSample = this.settings.LastSampleTime;
			}

			DateTimeOffset now = DateTimeOffset.Now;

			// With no LastSampleTime the age is 0, so the full interval is computed.
			DateTimeOffset lastInstrumentSample = lastSample ?? now;
			DateTimeOffset sessionStart = now;

			TimeSpan convertTime = sessionStart - lastInstrumentSample;
			double lastSampleAge = convertTime.TotalSeconds;

			int interval;

			// Sub-sample case, used while the cycle has further reads to take. Example: SampleTime
			// 30, SubSamples 3, subSampleIndex 1, last sample 12 s ago: slot 30 / 3 = 10, wait (10
			// - (12 - 10)) * 1000 = 8000 ms.
			if (this.SubSamples > 1 && this.SubSamples > this.subSampleIndex + 1)
			{
				int subSample = (int)this.settings.SampleTime.Value;
				subSample = subSample / this.SubSamples;

				milliseconds = (int)((subSample - (lastSampleAge - (subSample * this.subSampleIndex))) * 1000);
				interval = subSample;
			}
			else
			{
				int sampleTime = (int)this.settings.SampleTime.Value;
				// Whole-sample case. Example: SampleTime 30 and a last sample 5 s ago give (30 -
				// 5) * 1000 = 25000 ms.
				milliseconds = (int)((sampleTime - lastSampleAge) * 1000);
				interval = sampleTime;
			}

			switch (scanType)
			{
				// Example: a computed -2000 ms becomes 100, and 45000 ms with a 30 s interval
				// becomes 30000.
				case ScanType.Normal:
					if (milliseconds < this.scanMinimum)
					{
						milliseconds = this.scanMinimum;
					}
					else if (milliseconds > interval * 1000)
					{
						milliseconds = interval * 1000;
					}

					break;
				case ScanType.Retry:
					milliseconds = this.scanMinimum;
					break;
				// Missing and Unknown land here and wait a full interval, e.g. 30000 ms for
				// SampleTime 30.
				default :
					milliseconds = interval * 1000;
					break;
			}

			return milliseconds;
		}

		/// <summary>
		/// Settings that LoadSettings reads from the device by name; each accessor follows the same
		/// null-means-read rule as the cache list.
		/// </summary>
		protected override IList<KeyValuePair<string, KeyValuePair<Type, Func<object, object>>>> GetSettingList()
		{
			return new List<KeyValuePair<string, KeyValuePair<Type, Func<object, object>>>>()
			{
				{ new KeyValuePair<string, KeyValuePair<Type, Func<object, object>>>("Module Configuration", new KeyValuePair<Type, Func<object, object>>(typeof(ModuleConfiguration), this.AccessModuleConfiguration))
				},
				{ new KeyValuePair<string, KeyValuePair<Type, Func<object, object>>>("Watchdog Configuration", new KeyValuePair<Type, Func<object, object>>(typeof(WatchdogConfiguration), value => 
					{
						if (value != null)
						{
							this.watchdogConfig = value as WatchdogConfiguration;
						}

						return this.watchdogConfig;
					}))
				},
				{ new KeyValuePair<string, KeyValuePair<Type, Func<object, object>>>("Module Name", new KeyValuePair<Type, Func<object, object>>(typeof(string), value => 
					{
						if (value != null)
						{
							this.moduleName = value as string;
						}

						return this.moduleName;
					}))
				},
				{ new KeyValuePair<string, KeyValuePair<Type, Func<object, object>>>("Firmware Version", new KeyValuePair<Type, Func<object, object>>(typeof(string), value =>
				{
					if (value != null)
					{
						this.settings.FirmwareVersion = value as string;
					}

					return this.settings.FirmwareVersion;
				}))
			}
			};
		}

		protected virtual IEnumerable<KeyValuePair<string, string>> GetSettingsFromBitmap(string settingName, IBitmap bitmap)
		{
			return Bitmap.GetSettingsFromBitmap(settingName, bitmap);
		}
		
		/// <summary>
		/// Stops its own timer, optionally waits past an imminent sample, refreshes status through
		/// LoadStatus, then re-arms itself; exceptions from LoadStatus are logged, not rethrown.
		/// </summary>
		protected override void Heartbeat(object sender, System.Timers.ElapsedEventArgs args)
		{
			lock (this.heartbeatTimerLock)
			{
				this.heartBeatTimer.Stop();
			}

			try
			{
				if (this.structure.Settings.NextSampleTime != null)
				{
					TimeSpan span = ((DateTimeOffset)this.structure.Settings.NextSampleTime) - DateTimeOffset.Now;

					// When the next sample is due within one second, waits until 100 ms past it
					// before reading status. Example: 0.4 s left gives a 500 ms sleep; 1.5 s left
					// or a time already past gives none.
					if (span.TotalSeconds <= 1 && span.TotalSeconds >= 0)
					{
						int milliseconds = (int)(span.TotalMilliseconds + 100);
						System.Threading.Thread.Sleep(milliseconds);
					}
				}
			}
			catch (Exception) { }
			
			try
			{
				this.LoadStatus();
			}
			catch (TimeoutException e)
			{
				// Timeouts are only logged here; TalkToInstrument has already updated the
				// communicating state and failure count.
				this.logger.Log(string.Format("Warning: Instrument Heartbeat Exception: A timeout occured trying to talk to the instrument at location {1}.\r\n{0}", e, this.settings.Location.ToString()), LogType.Debug);
			}
			catch (InstrumentDriverException e)
			{
				this.logger.Log(string.Format("Warning: Instrument Heartbeat Exception: A driver error occurred while trying to talk to the instrument at location {1}.\r\n{0}", e, this.settings.Location.ToString()), LogType.Debug);
			}
			catch (Exception e)
			{
				this.logger.Log(string.Format("Warning: Instrument Heartbeat Exception: An error occurred while trying to talk to the instrument at location {1}.\r\n{0}", e, this.settings.Location.ToString()), LogType.Debug);
				// Other errors mark the module as not communicating and count a failure here,
				// since they did not pass through TalkToInstrument's timeout handling.
				this.status.Communicating = false;

				this.commFailureCount++;

				// Only the first failure in a row sends a message; TalkToInstrument resets
				// commFailureCount to 0 on success.
				if (this.commFailureCount < 2)
				{
					this.SendMessage(MessageType.Error, true, this.Structure, string.Format("Status Change: The device at location \"{0}\" had a status change.", this.Structure.Settings.Location.ToString()));
				}
			}
			finally
			{
				lock (this.heartbeatTimerLock)
				{
					// The interval is only reassigned when it changed, and the timer is started in
					// every case; errors from Start are ignored.
					double heartbeatInterval = this.GetHeartbeatInterval();

					if (this.heartBeatTimer.Interval != heartbeatInterval)
					{
						this.heartBeatTimer.Stop();
						this.heartBeatTimer.Interval = heartbeatInterval;
					}

					try
					{
						this.heartBeatTimer.Start();
					}
					catch (Exception) { }
				}
			}
		}
		
		/// <summary>
		/// Runs once after the hold time and moves the cycle to ReSample, which clears the
		/// collected readings and arms the next scan.
		/// </summary>
		protected virtual void Hold(object sender, System.Timers.ElapsedEventArgs args)
		{
			lock (this.timerLock)
			{
				this.ProcessScanState(ScanState.ReSample);
			}
		}
		
		/// <summary>
		/// Syncs hardware channels from the driver into two places: the user channels whose 'Line
		/// Number' matches a hardware identifier, and the 'Module Channels' list that mirrors every
		/// hardware channel by type and identifier.
		/// </summary>
		protected virtual void LoadChannelSettings()
		{
			//First load all the channels we have in memory.
			IChannel[] channels = this.Driver.Channels.ToArray();

			// The mirror list lives in an extended setting and is created empty on first use.
			DeviceSetting moduleChannels = this.settings.ExtendedSettings.FirstOrDefault(es => es.Name.Equals("Module Channels"));

			if (moduleChannels == null)
			{
				moduleChannels = new DeviceSetting()
				{
					Name = "Module Channels",
					DataType = typeof(List<ChannelSettings>).ToString(),
					Data = new List<ChannelSettings>()
				};

				this.settings.ExtendedSettings.Add(moduleChannels);
			}

			List<ChannelSettings> channelSettings = moduleChannels.Data as List<ChannelSettings>;

			foreach (IChannel channel in channels)
			{
				ChannelSettings existingChannel = channelSettings.FirstOrDefault(c => c.ChannelType == channel.ChannelType && c.Id == channel.Identifier);

				//This don't exist synch the existing settings to this one.
				ChannelSettings channelGroup = this.Structure.Channels.FirstOrDefault(c => c.ChannelType == channel.ChannelType && c.ExtendedChannelSettings.Any(es => es.Name == "Line Number" && es.Data.Equals(channel.Identifier)));

				// Equals on the boxed 'Line Number' value matches only when it is stored as an
				// int, which UpdateChannelSetting does.
				if (channelGroup != null)
				{
					this.UpdateChannelSettings(channel, channelGroup);
				}

				// A hardware channel missing from the mirror list is added under its own
				// identifier, type and name before being updated.
				if (existingChannel == null)
				{
					existingChannel = new ChannelSettings()
					{
						Id = channel.Identifier,
						ChannelType = channel.ChannelType,
						Name = channel.ChannelName,
					};

					channelSettings.Add(existingChannel);
				}

				this.UpdateChannelSettings(channel, existingChannel);
			}
		}

		/// <summary>
		/// Rebuilds channels from cache keys not claimed by CacheSettingList. Example: 'AI Channel
		/// 007 Threshold High' gives type 'AI', id 7 and name 'Threshold High', which
		/// UpdateChannelSetting applies, creating the channel if needed.
		/// </summary>
		protected virtual void LoadChannelsFromCache(IEnumerable<InstrumentSettingKeyValue> cacheSettings)
		{
			// Unlike the ChangeSettings pattern, 'Channel' is not captured, so groups are numbered
			// 1 to 3 here.
			Regex channelRegex = new Regex("^([a-zA-Z_]+) Channel ([0-9]+) ([a-zA-Z ]+)$", RegexOptions.IgnoreCase);

			//Load the channels.
			foreach (InstrumentSettingKeyValue setting in (from ins in cacheSettings
				join sl in this.CacheSettingList on ins.Name.Value equals sl.Key into isl
				from listed in isl.DefaultIfEmpty()
				where listed.Equals(default(KeyValuePair<string, KeyValuePair<Type, Func<object, object>>>))
				select ins).ToArray())
			{
				// The left join with DefaultIfEmpty keeps only cache entries whose names are
				// absent from CacheSettingList.
				Match match = channelRegex.Match(setting.Name.Value);

				int channelId;

				// Keys that do not match, or whose id overflows an int, are skipped silently.
				if (match.Success && int.TryParse(match.Groups[2].Value, out channelId))
				{
					this.UpdateChannelSetting(match.Groups[3].Value, setting.Value.Value, channelId, match.Groups[1].Value);
				}
			}
		}

		/// <summary>
		/// Copies cache keys of the form 'Instrument &lt;Name&gt;' that CacheSettingList does not
		/// claim into string extended settings under 'Instrument Settings'; this is how an
		/// 'Instrument Type' value set through ChangeSetting comes back after a restart.
		/// </summary>
		protected virtual void LoadInstrumentSettingsFromCache(IEnumerable<InstrumentSettingKeyValue> cacheSettings)
		{
			Regex channelRegex = new Regex("^Instrument ([a-zA-Z ]+)$", RegexOptions.IgnoreCase);

			//Load the instrument settings.
			var instrumentSettings = (from ins in cacheSettings
				join sl in this.CacheSettingList on ins.Name.Value equals sl.Key into isl
				from listed in isl.DefaultIfEmpty()
				where listed.Equals(default(KeyValuePair<string, KeyValuePair<Type, Func<object, object>>>))
				select new { Match = channelRegex.Match(ins.Name.Value), Setting = ins }).ToArray();

            foreach (var setting in instrumentSettings.Where(s => s.Match.Success))
			{
				// An existing entry with the same name is reused and only its Data is replaced.
				var deviceSetting = this.structure.Settings.ExtendedSettings.FirstOrDefault(es => es.Name == setting.Setting.Name.Value);

				if (deviceSetting == null)
				{
					deviceSetting = new DeviceSetting()
					{
						Name = setting.Setting.Name.Value,
						DataType = typeof(string).ToString(),
						Grouping = "Instrument Settings"
					};

					this.structure.Settings.ExtendedSettings.Add(deviceSetting);
                }

				deviceSetting.Data = setting.Setting.Value.Value;
			}

			// Same flag as in Initialize, read here from the raw cache entries; bool.Parse throws
			// on text other than true or false.
			InstrumentSettingKeyValue watchdogAutoReset = cacheSettings.FirstOrDefault(st => st.Name.Value == "Watchdog Auto Reset");
			if (watchdogAutoReset != null)
			{
				this.WatchdogAutoReset = bool.Parse(watchdogAutoReset.Value.Value);
			}
		}

		/// <summary>
		/// Loads the settings from the driver or a device instead of via cache.
		/// </summary>
		protected virtual void LoadSettings()
		{
			//Load the settings.
			IDictionary<string, ISetting> settings = this.TalkToInstrument(() => this.Driver.Read(this.SettingList.Select(sl => sl.Key)));

			// An empty reply returns before any field is touched, channels included.
			if (settings.Count < 1)
			{
				return;
			}
			
			// A key missing from the reply sets the value to null.
			this.settings.FirmwareVersion = settings.ContainsKey("Firmware Version") ? settings["Firmware Version"].Data.ToString() : null;
			this.moduleName = settings.ContainsKey("Module Name") ? settings["Module Name"].Data.ToString() : null;

			// The 'Module Name' extended entry is created without a grouping when absent.
			var moduleName = this.settings.ExtendedSettings.FirstOrDefault(es => es.Name.Equals("Module Name"));

			if (moduleName == null)
			{
				moduleName = new DeviceSetting()
				{
					Name = "Module Name",
					DataType = typeof(string).ToString()
				};

				this.settings.ExtendedSettings.Add(moduleName);
			}

			//Determine if we are an alarm tower.
			if (this is IAlarmTower)
			{
				// Classes implementing IAlarmTower get the 'Alarm Tower Capable' flag set to true;
				// other classes leave any existing flag as it is.
				var isAlarmTower = this.settings.ExtendedSettings.FirstOrDefault(es => es.Name.Equals("Alarm Tower Capable"));

				if (isAlarmTower == null)
				{
					isAlarmTower = new DeviceSetting()
					{
						Name = "Alarm Tower Capable",
						Grouping = "Alarm Tower Settings",
						DataType = typeof(bool).ToString()
					};

                    this.settings.ExtendedSettings.Add(isAlarmTower);
				}

                isAlarmTower.Data = true;
            }

			// The extended entry holds an empty string instead of null.
			moduleName.Data = this.moduleName == null ? string.Empty : this.moduleName;

			// ModelName falls back to the module name only when it is null or empty, so a name
			// loaded from the cache is kept.
			if (string.IsNullOrEmpty(this.settings.ModelName))
			{
				this.settings.ModelName = this.moduleName;
			}

			// Each loader receives null when the reply lacks its key.
			this.LoadModuleConfigSettings(settings.ContainsKey("Module Configuration") ? settings["Module Configuration"] : null);
			this.LoadWatchDogConfigSettings(settings.ContainsKey("Watchdog Configuration") ? settings["Watchdog Configuration"] : null);

			#region Load Channels
			this.LoadChannelSettings();
			#endregion
		}

		/// <summary>
		/// Applies base cache settings, then this instrument's cached entries: channels first, then
		/// 'Instrument ...' entries, then every CacheSettingList accessor. Nothing beyond the base
		/// step changes when the cache has no instrument with this Id.
		/// </summary>
		protected override void LoadSettingsFromCache()
		{
			//Load the settings from the base class.
			base.LoadSettingsFromCache();

			//Create a cache instance to pull the instrument settings from.
			using (ISettingCache cache = this.settingFactory.CreateSettingCache())
			{
				//Find the instrument whose settings we are loading.
				LORLEDOR.Cache.Instrument.Setting.Instrument instrument = cache.SelectInstruments(this.Id).FirstOrDefault();

				if (instrument != null)
				{
					// The instrument's cache Id becomes the serial number only when none is known
					// yet.
					if (string.IsNullOrEmpty(settings.SerialNumber))
					{
						settings.SerialNumber = instrument.Id.ToString();
					}

					// Kept for Initialize, which reads the watchdog auto-reset flag from it.
					this.CachedInstrument = instrument;

					#region Load Channels
					//All the instrument settings for this device.
					InstrumentSettingKeyValue[] cacheSettings = instrument.InstrumentSetting.Settings.ToArray();
					this.LoadChannelsFromCache(cacheSettings);
					#endregion
					this.LoadInstrumentSettingsFromCache(cacheSettings);
					#region Load Instrument Settings
					
					//Load the settings from the cache.
					foreach (var setting in this.CacheSettingList)
					{
						//Check for bitmapped settings first.
						if (setting.Value.Value(null) is IBitmap)
						{
							// Whether a setting is a bitmap is decided by its current value, so a
							// bitmap setting must already hold an IBitmap; it is rebuilt from all
							// cache entries through the Bitmap helper.
							setting.Value.Value(this.GetBitmapSetting(setting.Key, cacheSettings));
							continue;
						}

						//Find the setting based on the name.
						InstrumentSettingKeyValue cacheSetting = cacheSettings.FirstOrDefault(s => s.Name.Value == setting.Key);

						if (cacheSetting != null)
						{
							// A null conversion result leaves the current value unchanged, because
							// the accessor treats null as a read.
							object value = this.ConvertSettingToObject(setting.Value.Key, cacheSetting.Value.Value);

							setting.Value.Value(value);
						}
					}
					#endregion
				}
			}
		}

		/// <summary>
		/// Reads the module configuration, derives the configuration and channel-setup error flags,
		/// restarts or stops sampling to match the channel count, reconciles status entries and
		/// sends one change message when needed.
		/// </summary>
		protected virtual void LoadStatus()
		{
			//Check the modules capabilities first.
			var response = TalkToInstrument(() => this.Driver.Read(new string[] {"Module Configuration"}));

			IDictionary<string, ISetting> settingValues = response;
			// The indexer requires the reply to contain 'Module Configuration'; a null entry is
			// turned into a null configuration below.
			var moduleConfigurationSetting = settingValues["Module Configuration"];

			IModuleConfiguration deviceModuleConfig = moduleConfigurationSetting == null ? null : moduleConfigurationSetting.Data as IModuleConfiguration;

            // A configuration error is raised only when both sides are known and their TypeCode
            // values differ; other configuration differences only trigger the message below.
            bool configError = (this.moduleConfig != null && deviceModuleConfig != null && !this.moduleConfig.Configuration.TypeCode.Equals(deviceModuleConfig.Configuration.TypeCode));

			bool noChannelsError = false;
			bool statusChanged = false;

			IList<KeyValuePair<string, bool>> statusList = new List<KeyValuePair<string, bool>>()
			{
				new KeyValuePair<string, bool>("Configuration Error", configError),
			};
			lock (timerLock)
            {
                bool hasChannels = this.structure.Channels.Count > 0;

                // Restarts sampling when the point should be running but no sampling timer is
                // armed, for example after Scan's gateway or timeout handlers log without
                // re-arming scanTimer.
                if (!isStarted && this.status.Running && this.settings.SampleTime.HasValue && this.settings.HoldTime.HasValue && hasChannels)
                {
                    this.Start();
                }

                // A point without channels is stopped and flagged, since no reading could be
                // mapped to a channel.
                if (!hasChannels)
                {
                    noChannelsError = true;
                    if (this.status.Running)
                    {
                        this.Stop();
                    }
                }

                statusList.Add(new KeyValuePair<string, bool>("Channel Setup Error", noChannelsError));
            }

            // Status entries are keyed by name: a true flag adds a missing entry, a false flag
            // removes a present one, and either change counts as a status change.
            foreach (var item in statusList)
			{
				KeyValuePair<string, bool> current = this.status.StatusList.FirstOrDefault(i => i.Key == item.Key);
				bool isCurrent = !current.Equals(default(KeyValuePair<string, bool>));

				if (item.Value && !isCurrent)
				{
					this.status.StatusList.Add(item);
					statusChanged = true;
				}
				else if (!item.Value && isCurrent)
				{
					this.status.StatusList.Remove(current);
					statusChanged = true;
				}
			}

			try
			{
				//if moduleConfig in memory != device module config.
				if (((deviceModuleConfig != null && this.moduleConfig != null) && !this.moduleConfig.ToString().Equals(deviceModuleConfig.ToString())) || statusChanged)
				{
					// Sent when the device's module configuration text differs from the one in
					// memory, or when a status entry was added or removed.
					this.SendMessage(MessageType.Error, true, this.Structure, string.Format("Status Change: The device at location \"{0}\" had a status change.", this.Structure.Settings.Location.ToString()));
				}
			}
			catch (Exception e)
			{
				this.SendMessage("Error: Could not process status change for the device at location \"{0}\".\r\n {1}", DateTimeOffset.Now.ToString(), this.Structure.Settings.Location.ToString(), e.ToString());
			}
		}

		/// <summary>
		/// Loads the device watchdog configuration into memory and mirrors Enabled and Timeout into
		/// 'Watchdog Configuration' extended settings. A null setting or null data leaves
		/// everything unchanged.
		/// </summary>
		protected virtual void LoadWatchDogConfigSettings(ISetting watchdogSetting)
		{
			if (watchdogSetting == null || watchdogSetting.Data == null)
			{
				return;
			}

			this.watchdogConfig = watchdogSetting.Data as WatchdogConfiguration;

			// Data of another type is replaced by a disabled configuration with a 10 second
			// timeout.
			if (this.watchdogConfig == null)
			{
				this.watchdogConfig = new WatchdogConfiguration();
				this.watchdogConfig.Enabled = false;
                this.watchdogConfig.Timeout = new TimeSpan(0, 0, 10);
            }

			if (!this.watchdogConfig.Enabled.HasValue)
			{
				this.watchdogConfig.Enabled = false;
			}

			string grouping = "Watchdog Configuration";

			
			this.ProcessExtendedSetting("Watchdog Enabled", grouping, this.watchdogConfig.Enabled);
			// The timeout is mirrored in seconds, e.g. a 10 s TimeSpan is stored as 10.0.
			this.ProcessExtendedSetting("Watchdog Timeout", grouping, this.watchdogConfig.Timeout.TotalSeconds);
		}

		/// <summary>
		/// Checks one channel value against device input limits and user thresholds and returns the
		/// fault names; it also updates status entries and channel flags. Sub-sample calls may add
		/// some faults but never clear one, leaving clearing to the final aggregated value.
		/// </summary>
		protected virtual List<string> ProcessAlarms(int channelId, string channelType, double value, bool isSubSample = false)
		{
			List<string> faults = new List<string>();
			string nameFormat = "{0} Channel {1} {2}";

            // Disabled or unknown channels produce no faults and no status changes.
            ChannelSettings channel = this.Structure.Channels.FirstOrDefault(c => c.ChannelType == channelType && c.Id == channelId && c.Enabled); //The channel settings for the processing channel.

			if (channel == null)
			{
				return faults;
			}

            DeviceSetting inputMin = channel.ExtendedChannelSettings.FirstOrDefault(es => es.Name.Equals("InputMinimum"));
			DeviceSetting inputMax = channel.ExtendedChannelSettings.FirstOrDefault(es => es.Name.Equals("InputMaximum"));
			DeviceSetting inputUnits = channel.ExtendedChannelSettings.FirstOrDefault(es => es.Name.Equals("InputUnits"));

			bool changed = false;

			// Device-limit checks run only for channels whose input is reported in 'mA' and whose
			// minimum and maximum are both known.
			if (inputUnits != null && inputUnits.Data.Equals("mA") && inputMin != null && inputMax != null)
			{
				DeviceSetting lowLimitStatus = channel.ExtendedChannelSettings.FirstOrDefault(es => es.Name.Equals("LowLimitExceeded"));
				DeviceSetting highLimitStatus = channel.ExtendedChannelSettings.FirstOrDefault(es => es.Name.Equals("HighLimitExceeded"));

				var min = (double)inputMin.Data;
				var max = (double)inputMax.Data;

				// Only the 0 to 20 range is checked: the raw value 3 and the maximum are scaled
				// like a reading. Example: Scalar 2 and Offset 1 give limits 7 and 41, so a value
				// of 7 or below, or 41 or above, exceeds a limit.
				if (min.Equals(0) && max.Equals(20))
				{
					min = this.ScaleValue(channelId, channelType, 3);
					max = this.ScaleValue(channelId, channelType, max);

					// Both comparisons include the limit itself, unlike the user thresholds
					// further down.
					bool lowLimitExceeded = value <= min;
					string limitLowStr = string.Format(nameFormat, channelType, channelId.ToString("000"), "Low Device Limit Exceeded");
					var limitLowCurrent = this.structure.Status.StatusList.FirstOrDefault(s => s.Key.Equals(limitLowStr));
					bool isCurrent = !limitLowCurrent.Equals(default(KeyValuePair<string, bool>));

					if (lowLimitExceeded)
					{
						faults.Add(limitLowStr);

						if (!isCurrent)
						{
							changed = true;
							this.status.StatusList.Add(new KeyValuePair<string, bool>(limitLowStr, lowLimitExceeded));
						}

						if (lowLimitStatus == null)
						{
							channel.ExtendedChannelSettings.Add(new DeviceSetting()
							{
								Data = true,
								DataType = typeof(bool).ToString(),
								Name = "LowLimitExceeded"
							});
						}
					}
					else if (!lowLimitExceeded && lowLimitStatus != null && !isSubSample)
					{
						// A final value inside the limits removes the stored flag, or if there is
						// none, the status entry; sub-samples never clear either.
						channel.ExtendedChannelSettings.Remove(lowLimitStatus);
					}
					else if (!lowLimitExceeded && isCurrent && !isSubSample)
					{
						changed = true;
						this.status.StatusList.Remove(limitLowCurrent);
					}

					// Mirrors the low-limit handling with the scaled maximum and a 'High Device
					// Limit Exceeded' key.
					bool highLimitExceeded = value >= max;
					string limitHighStr = string.Format(nameFormat, channelType, channelId.ToString("000"), "High Device Limit Exceeded");
					var limitHighCurrent = this.structure.Status.StatusList.FirstOrDefault(s => s.Key.Equals(limitHighStr));
					isCurrent = !limitHighCurrent.Equals(default(KeyValuePair<string, bool>));

					if (highLimitExceeded)
					{
						faults.Add(limitHighStr);

						if (!isCurrent)
						{
							changed = true;
							this.status.StatusList.Add(new KeyValuePair<string, bool>(limitHighStr, highLimitExceeded));
						}

						if (highLimitStatus == null)
						{
							channel.ExtendedChannelSettings.Add(new DeviceSetting()
							{
								Data = true,
								DataType = typeof(bool).ToString(),
								Name = "HighLimitExceeded"
							});
						}
					}
					else if (!highLimitExceeded && highLimitStatus != null && !isSubSample)
					{
						channel.ExtendedChannelSettings.Remove(highLimitStatus);
					}
					else if (!highLimitExceeded && isCurrent && !isSubSample)
					{
						changed = true;
						this.status.StatusList.Remove(limitHighCurrent);
					}
				}
			}

			//Only run alarm threshold high/low checks if alarms are enabled.
			if (!channel.AlarmEnabled)
			{
				// With alarms disabled only device-limit changes are reported; user thresholds are
				// not evaluated.
				if (changed)
				{
					this.SendStatusUpdate();
				}

				return faults;
			}

			string threshHighStr = string.Format(nameFormat, channelType, channelId.ToString("000"), "High");
			var threshCurrentHigh = this.structure.Status.StatusList.FirstOrDefault(s => s.Key.Equals(threshHighStr));
			// Strict comparison: with ThresholdHigh 50, a value of 50 raises nothing and 50.1
			// raises 'AI Channel 007 High'.
			bool thresholdHigh = channel.ThresholdHigh < value;
			bool isCurrentHigh = !threshCurrentHigh.Equals(default(KeyValuePair<string, bool>));

			if (thresholdHigh)
			{
				faults.Add(threshHighStr);

				//Prevent a fault being added multiple times if the channel was already at fault and sub sampling is turned on.
				//Inverse: If you're going out of bounds, check the rest of the subsamples before committing to an alarm.
				if (!isCurrentHigh)
				{
					// A sub-sample records the alarm at once only when the aggregate is Maximum;
					// otherwise the cycle waits for the aggregated value before recording it. The
					// fault name is still returned.
					if (!isSubSample || (isSubSample && this.AggregateType.Equals(AggregateType.Maximum)))
					{
						changed = true;
						this.status.StatusList.Add(new KeyValuePair<string, bool>(threshHighStr, thresholdHigh));
					}
				}
			}
			else if (!thresholdHigh && isCurrentHigh && !isSubSample)
			{
				// Only a final, non-sub-sample value clears an existing high alarm.
				changed = true;
				this.status.StatusList.Remove(threshCurrentHigh);
			}

			string threshLowStr = string.Format(nameFormat, channelType, channelId.ToString("000"), "Low");
			var threshCurrentLow = this.structure.Status.StatusList.FirstOrDefault(s => s.Key.Equals(threshLowStr));
			// Strict comparison as well; a sub-sample records the low alarm at once only when the
			// aggregate is Minimum.
			bool thresholdLow = channel.ThresholdLow > value;
			bool isCurrentLow = !threshCurrentLow.Equals(default(KeyValuePair<string, bool>));

			if (thresholdLow)
			{
				faults.Add(threshLowStr);

				//Prevent a fault being added multiple times if the channel was already at fault and sub sampling is turned on.
				//Inverse: If you're going out of bounds, check the rest of the subsamples before committing to an alarm.
				if (!isCurrentLow)
				{
					if (!isSubSample || (isSubSample && this.AggregateType.Equals(AggregateType.Minimum)))
					{
						changed = true;
						this.status.StatusList.Add(new KeyValuePair<string, bool>(threshLowStr, thresholdLow));
					}
				}
			}
			else if (!thresholdLow && isCurrentLow && !isSubSample)
			{
				changed = true;
				this.status.StatusList.Remove(threshCurrentLow);
			}

            // At most one status message per call, whatever changed.
            if (changed)
            {
                this.SendStatusUpdate();
            }
            
			return faults;
		}
		
		protected virtual IDeviceRecord ProcessSamples()
		{
			// No collected readings means no record; Scan then sends nothing.
			if (this.subSampleList.Count < 1)
			{
				return null;
			}

			/* Synopsis: Have subsample list of IList<ISample>.
             * * Flatten to a single list of all samples grouped by channelId
             * * Loop through the grouped samples and calculate the aggregate value based on grouping and on aggregate
             * * Compare value to the thresholds and associated min and max.
             * * Sample.
             */
			DeviceRecord deviceRecord = null;

            foreach (var sampleGroup in this.subSampleList.SelectMany(sl => sl).GroupBy(sl => new { ChannelNumber = sl.ChannelNumber, ChannelType = sl.ChannelType }).Select(s => new { ChannelNumber = s.Key.ChannelNumber, ChannelType = s.Key.ChannelType, Samples = s.ToArray() }).ToArray())
            {
                Func<DeviceSetting, bool> lineNumberResult = es => es.Name.Equals("Line Number") && es.Data.Equals(sampleGroup.ChannelNumber);

                // A group is used only when an enabled channel of that type has a 'Line Number'
                // equal to the group's line; other groups are dropped.
                ChannelSettings channelSettings = this.Structure.Channels.FirstOrDefault(c => c.ChannelType == sampleGroup.ChannelType && c.ExtendedChannelSettings.Any(lineNumberResult) && c.Enabled);

                if (channelSettings != null)
                {
                    if (deviceRecord == null)
                    {
                        deviceRecord = new DeviceRecord()
                        {
                            InstrumentSettings = this.settings,
                            InstrumentStatus = this.status,
                        };
                    }

                    //Process the value since it exists(null/-1 check).
                    double sampleValue = this.CalculateSampleValue(channelSettings.Id, sampleGroup.ChannelType, sampleGroup.Samples);

                    //Check for faults
                    List<string> faults = this.ProcessAlarms(channelSettings.Id, sampleGroup.ChannelType, sampleValue, false);

                    //Send Sample
                    if (deviceRecord.TimeStamp == null)
                    {
                        // The record is stamped with LastSampleTime, which Scan sets just before
                        // calling this.
                        deviceRecord.TimeStamp = this.settings.LastSampleTime;
                        deviceRecord.Location = this.settings.Location;
                    }

                    ChannelRecord channelRecord = new ChannelRecord()
                    {
                        Id = channelSettings.Id,
                        ChannelType = sampleGroup.ChannelType,
                        AlarmStatus = faults.Any().ToString(),
                        Value = sampleValue.ToString(),
                        Settings = channelSettings,
                        Label = channelSettings.Label,
                        FaultList = faults
                    };

                    // The record is created on the first matching group, so null is returned when
                    // no group matches an enabled channel.
                    deviceRecord.Channels.Add(channelRecord);
                }
            }
            
			return deviceRecord;
		}
		
		/// <summary>
		/// Finds or creates the extended setting by name and, when group is not null, also by
		/// grouping, then stores the data. A new entry's DataType is the runtime type of the first
		/// data stored; later calls keep it.
		/// </summary>
		protected virtual DeviceSetting ProcessExtendedSetting(string name, string group, object data)
		{
			// A null or empty name or null data returns null and changes nothing.
			if (string.IsNullOrEmpty(name) || data == null)
			{
				return null;
			}

			IEnumerable<DeviceSetting> deviceSettings = this.settings.ExtendedSettings.Where(es => es.Name.Equals(name));

			if (group != null)
			{
				deviceSettings = deviceSettings.Where(es => es.Grouping.Equals(group));
			}

			DeviceSetting setting = deviceSettings.FirstOrDefault();

			if (setting == null)
			{
				setting = new DeviceSetting()
				{
					Name = name,
					Grouping = group,
					DataType = data.GetType().ToString()
				};

				this.settings.ExtendedSettings.Add(setting);
			}

            setting.Data = data;
			return setting;
		}
		
		/// <summary>
		/// Sets the initial settings to allow for some states to run properly.
		/// </summary>
		protected virtual void ProcessScanState(ScanState state = ScanState.None)
		{
			// Central step of the sampling cycle: it stops all three sampling timers and arms at
			// most one. A configuration error blocks every state except Stop and sends a fault
			// message instead.
			lock (this.timerLock)
			{
				this.delayTimer.Stop();
				this.scanTimer.Stop();
				this.holdTimer.Stop();

                // configurationError is not assigned in this class, so only other code can block
                // sampling this way.
                if (state != ScanState.Stop && this.configurationError)
                {
                    string errorMessage = "Error: Device at location {0} could not sample due to a configuration error.";
                    this.SendMessage(MessageType.FaultState, false, Structure, string.Format(errorMessage, Structure.Settings.Location));
                }
                else
				{
					switch (state)
					{
						default :
							break;
						//Estimated State scans.
						case ScanState.None:
							// Starting a cycle drops readings left from earlier runs.
							this.subSampleList.Clear();

							// With no initial delay the point reports Sampling at once; otherwise
							// Estimate sets it when the delay ends.
							if (this.settings.InitialDelay == 0)
							{
								this.status.Sampling = true;
							}

							this.delayTimer.Start();
							break;
						case ScanState.Estimate:
							// Arms the first scan from the age of LastSampleTime, clamped to
							// between 100 ms and one interval.
							this.scanTimer.Interval = this.GetScanInterval(null, ScanType.Normal);
							this.status.Sampling = true;
							this.scanTimer.Start();
							break;
                        //Sample has failed and needs to be reset.
						case ScanState.Retry:
							// Failed or empty read: try again after scanMinimum.
							this.scanTimer.Interval = this.GetScanInterval(null, ScanType.Retry);
							this.scanTimer.Start();
							break;
						//No new sample yet: look again soon.
						case ScanState.Missing:
							// Missing waits one full interval.
							this.scanTimer.Interval = this.GetScanInterval(null, ScanType.Missing);
							this.scanTimer.Start();
							break;
						//A record was sent: the next one starts a new aggregation.
						case ScanState.Normal:
							// Clears collected readings and schedules from LastSampleTime with the
							// Normal clamp.
							this.subSampleList.Clear();
							this.scanTimer.Interval = this.GetScanInterval(this.settings.LastSampleTime, ScanType.Normal);
							this.scanTimer.Start();
							break;
						//Actual sampling spool up.
						case ScanState.Sample:
                            // Example with SubSamples 3: after reads 1 and 2 the index becomes 1
                            // and 2 and another scan is armed; after read 3 it becomes 3, is reset
                            // to 0 and the hold timer starts. With SubSamples 0 or 1 every read
                            // starts the hold.
                            if (this.SubSamples <= ++this.subSampleIndex)
                            {
								// Sampling is reported false only when a real hold follows; a null
								// HoldTime compares false here.
								if (this.settings.HoldTime > 0)
								{
									this.status.Sampling = false;
								}

								this.subSampleIndex = 0;
                                this.holdTimer.Start();
                            }
                            else
                            {
                                this.scanTimer.Interval = this.GetScanInterval(null, ScanType.Normal);
                                this.scanTimer.Start();
                            }
                            
							break;
						//Hold time for scan state.
						case ScanState.ReSample:
							// After the hold: a fresh aggregation starts and the next scan is
							// timed from LastSampleTime.
							this.subSampleList.Clear();
							this.scanTimer.Interval = this.GetScanInterval(null, ScanType.Normal);
							this.status.Sampling = true;
							this.scanTimer.Start();
							break;
						//Stop all instrument sampling.
						case ScanState.Stop:
							// Stop leaves all timers stopped and resets the sub-sample position so
							// the next Start begins a fresh cycle.
							this.subSampleList.Clear();
							this.status.Sampling = false;
							this.subSampleIndex = 0;
							break;
					}
				}
			}
		}

		/// <summary>
		/// Converts name/value pairs into cache strings: bitmaps expand into several entries
		/// through the Bitmap helper, other values use ToString, and null values are left out.
		/// </summary>
		protected virtual IList<KeyValuePair<string, string>> ProcessSettingListForCache(IEnumerable<KeyValuePair<string, object>> settings)
		{
			List<KeyValuePair<string, string>> processedList = new List<KeyValuePair<string, string>>();

			foreach (var setting in settings)
			{
				IBitmap bitmap = setting.Value as IBitmap;

				// For the model name '7067d', in any case, bitmaps are switched to one-based
				// indexing before expansion; ModelName must be set when a bitmap is present.
				if (bitmap != null && this.settings.ModelName.ToLowerInvariant().Equals("7067d"))
				{
					bitmap.SetOneIndex(true);
				}

				if (bitmap != null)
				{
					processedList.AddRange(Bitmap.GetSettingsFromBitmap(setting.Key, bitmap));
				}
				else if (setting.Value != null)
				{
					processedList.Add(new KeyValuePair<string, string>(setting.Key, setting.Value.ToString()));
				}
			}

			return processedList;
		}

		protected virtual IList<ISample> ReadData()
		{
			// Returns null for no readings, otherwise the driver's list with unmatched readings
			// removed and values raised to each channel's InputMinimum.
			IList<ISample> samples = this.TalkToInstrument(() => this.Driver.GetSamples());

			if (samples == null || samples.Count < 1)
			{
				return null;
			}

            // Iterates over a copy so readings can be removed from the driver's list inside the
            // loop.
            ISample[] iSamples = samples.ToArray();
			// Pairs each channel with its 'Line Number' entry; the cast below needs that entry to
			// box an int.
			var channelGroups = this.structure.Channels.Select(c => new { Channel = c, LineNumber = c.ExtendedChannelSettings.FirstOrDefault(ec => ec.Name.Equals("Line Number")) });

            foreach (ISample sample in iSamples)
			{
                var channelGroup = channelGroups.FirstOrDefault(c => c.Channel.ChannelType.Equals(sample.ChannelType) && c.LineNumber != null && ((int)c.LineNumber.Data).Equals(sample.ChannelNumber));

				// Unmatched readings are removed only while more than one remains. Example: three
				// unmatched readings leave the last one in the list, so filtering never empties
				// it; ProcessSamples later ignores it.
				if (channelGroup == null && samples.Count > 1)
				{
					//Ignore samples that don't match a channel
					samples.Remove(sample);
				}
				else if (channelGroup != null)
				{
					/* 
					 * We need to compare the values returned to ensure
					 * that only the largest value is returned for ones
					 * whose device settings are disabled.  Some devices
					 * return the lowest bound in those cases, with no
					 * high overflow values.
					 */
					DeviceSetting inputLimitSetting = channelGroup.Channel.ExtendedChannelSettings.FirstOrDefault(es => es.Name.Equals("InputMinimum"));

					if (inputLimitSetting != null)
					{
						// Readings below the channel's input minimum are raised to it, e.g.
						// InputMinimum 4 turns 3.2 into 4; the reading must be the concrete Sample
						// type.
						double min = (double)inputLimitSetting.Data;

						if ((double)sample.Data < min)
						{
							((Sample)sample).Data = min;
						}
					}

					//All sample id should be set to the configured id.
					((Sample)sample).ChannelNumber = (int)channelGroup.LineNumber.Data;
				}
			}

            return samples;
		}
		
		/// <summary>
		/// Writes all accessor values and dynamic channel and instrument settings to the cache in
		/// one UpdateInstrument call and commits.
		/// </summary>
		protected override void SaveCacheSettings()
		{
			//Intialize an instance of the cache.
			using (ISettingCache cache = this.settingFactory.CreateSettingCache())
			{
				//Grab the instrument from the cache to check the status.
				LORLEDOR.Cache.Instrument.Setting.Instrument saveInstrument = cache.SelectInstruments(this.Id).FirstOrDefault();
				
				//Create a list of settings to save.
				IList<KeyValuePair<string, object>> settingSaveList = this.CacheSettingList.Select(s => new KeyValuePair<string, object>(s.Key, s.Value.Value(null))).ToList();
				// Dynamic entries are appended after the accessor values in the same list.
				settingSaveList = this.GetDynamicCacheSettingList(settingSaveList);
				
				//Check the connection to determine if it needs to be saved.
				Connection connection = this.Connection != null ? cache.SelectConnections(this.Connection.Id).FirstOrDefault() : saveInstrument.Connection;
				// The connection comes from the cache by the current connection's Id, or from the
				// stored instrument when none is set; the stored instrument must exist in that
				// second case.
				this.Connection = connection;

				IList<KeyValuePair<string, string>> processedSettings = null;

				//Convert the settings to settings usable by the cache.
				try
				{
					// If conversion fails the error is logged and UpdateInstrument receives null
					// instead of a settings list.
					processedSettings = this.ProcessSettingListForCache(settingSaveList);
				}
				catch (Exception e)
				{
					this.logger.Log(string.Format("Error: There was a problem saving instrument settings for the device at location \"{0}\".\r\n{1}", this.settings.Location, e), LogType.Error);
				}
				
				//Save the settings to the cache.
				saveInstrument = cache.UpdateInstrument(this.Id, this.settings.Location.ToString(), connection, processedSettings);
				cache.Commit();
			}
		}
		
		/// <summary>
		/// Timer handler for each read: holds timerLock for the whole read, queues the read on the
		/// driver, waits for it, then either retries, collects a sub-sample or builds and sends a
		/// record, and finally advances the cycle.
		/// </summary>
		protected virtual void Scan(object sender, System.Timers.ElapsedEventArgs args)
		{
			IList<ISample> samples;
			Exception tempException;

			lock (this.timerLock)
			{
				try
				{
					// Reinitializes on each tick until initialization succeeds.
					if (!this.status.Initialized)
					{
						this.status.Initialized = this.Initialize();
					}

					samples = null;
					tempException = null;

					lock (this.sampleLock)
					{
						int sampleTimeOut = 15000; //15 second timeout
						
						// The read runs inside a queue item handed to the driver; exceptions are
						// caught there and carried back in tempException.
						IQueueItem item = new QueueItem(() =>
						{
							try
							{
								samples = this.ReadData();
							}
							catch (Exception ex)
							{
                                //It seems like the COM layer is masking it's errors.
                                tempException = ex;
								samples = null;
							}
							finally
							{
								lock (this.sampleLock)
								{
									// The callback takes sampleLock to pulse, which it can do
									// because Monitor.Wait below releases the lock while waiting.
									Monitor.PulseAll(this.sampleLock);
								}
							}
						}, sampleTimeOut);

						this.Driver.ConnectionHighPriorityEnQueue(item);
						// Waits up to 15 seconds; if the read has not finished by then, samples is
						// still null and the tick counts as an empty read.
						Monitor.Wait(this.sampleLock, sampleTimeOut);
					}

					//If we had an exception in the above lock, process it as if it was being thrown outside the lock.
					//This way we don't lose exception handling or create a miles long exception handler.
					if (tempException != null)
					{
						// Rethrown here so the catch blocks below handle read errors like any
						// other exception in this method.
						throw tempException;
					}
				
					if (samples == null || samples.Count < 1)
					{
						// The first three empty reads retry after scanMinimum. From the fourth on,
						// a running point moves on as if the read were done, so a cycle whose
						// remaining reads fail ends in a hold without a record; a stopped point
						// resets the counter and arms nothing.
						if (this.scanRetry < 3)
						{
							this.scanRetry++;
							this.ProcessScanState(ScanState.Retry);
						}
						else if (this.status.Running)
						{
							this.scanRetry++;
							this.ProcessScanState(ScanState.Sample);
						}
						else
						{
							this.scanRetry = 0;
						}
					}
					else
					{
						IDeviceRecord deviceRecord;
						// Any read with data ends a run of failures.
						this.scanRetry = 0;

						DateTimeOffset dateTimeNow = DateTimeOffset.Now;

						//We didn't receive an exception while trying to pull the data from the driver.
						this.subSampleList.Add(samples);

						// True on the last sub-sample of a cycle. Example with SubSamples 3: index
						// 0 and 1 give 3 <= 1 and 3 <= 2, both false; index 2 gives 3 <= 3, true.
						if (this.SubSamples <= this.subSampleIndex + 1)
						{
                            //Recalculate the time stamp if we are over 1.5 seconds behind the last sample time.
                            if ((this.settings.LastSampleTime != null && Math.Abs((dateTimeNow - (DateTimeOffset)this.settings.LastSampleTime).TotalSeconds) > (this.settings.SampleTime + 1.5)) || this.settings.LastSampleTime == null)
                            {
                                // Rebases to the current time when LastSampleTime is null or the
                                // gap exceeds SampleTime + 1.5 s. Example with SampleTime 30 and
                                // HoldTime 0: a gap of 30.4 s keeps the grid, while 45 s rebases
                                // to now.
                                this.settings.LastSampleTime = dateTimeNow;
                            }
                            else
                            {
                                // On-grid case: advance by exactly one hold plus sample period, so
                                // timestamps do not drift with scan jitter. Example: last t, new t
                                // + 30.
                                this.settings.LastSampleTime = ((DateTimeOffset)this.settings.LastSampleTime).AddSeconds(((int)this.settings.HoldTime + (int)this.settings.SampleTime));

                                // A pending clock update from UpdateClock overrides the grid once.
                                if (this.clockUpdateRequested == true)
                                {
                                    this.settings.LastSampleTime = dateTimeNow;
                                    this.clockUpdateRequested = false;
                                }
                            }

                            // NextSampleTime is read by Heartbeat to avoid polling status just
                            // before a sample. Example: last t + 30 gives next t + 60.
                            this.settings.NextSampleTime = ((DateTimeOffset)this.settings.LastSampleTime).AddSeconds((int)this.settings.HoldTime + (int)this.settings.SampleTime);

							//If we aren't subsampling, or if we are on the last subsample, sample the channel.
							deviceRecord = this.ProcessSamples();

							// CurrentRecordTimestamp tracks the last record sent.
							if (deviceRecord != null)
							{
								this.CurrentRecordTimestamp = deviceRecord.TimeStamp;
								this.SendSample(deviceRecord);
							}
						}
						else
						{
                            //Process subsamples
                            foreach (ISample sample in samples)
                            {
                                // Earlier sub-samples are checked one reading at a time for early
                                // alarms; their values are kept in subSampleList for the final
                                // aggregate.
                                ChannelSettings channelSettings = this.Structure.Channels.FirstOrDefault(c => c.ChannelType == sample.ChannelType && c.ExtendedChannelSettings.Any(es => es.Name == "Line Number" && es.Data.Equals(sample.ChannelNumber)));

                                if (channelSettings != null)
                                {
                                    //Process the value since it exists(null/-1 check).
                                    double sampleValue = this.CalculateSampleValue(channelSettings.Id, sample.ChannelType, new ISample[] {sample});

                                    //Check for faults
                                    this.ProcessAlarms(channelSettings.Id, sample.ChannelType, sampleValue, true);
                                }
                            }
                        }

						// Reached only after a read with data, whether or not a record was sent.
						this.ProcessScanState(ScanState.Sample);
					}
				}
				catch (ModbusGatewayTargetException e)
				{
					// Gateway and socket timeouts are logged without re-arming the scan timer; the
					// heartbeat's LoadStatus restarts sampling later.
					this.logger.Log(string.Format("Warning: Instrument Scan Exception: The modbus gateway could not communicate with the instrument.\r\n{0}", e), LogType.Debug);
				}
				catch (TimeoutException e)
				{
					this.logger.Log(string.Format("Warning: Instrument Scan Exception: Could not open the socket.\r\n{0}", e), LogType.Debug);
				}
				catch (Exception e)
				{
					// Compare then increment: up to five further attempts are armed, each after a
					// full interval, since GetScanInterval is called with its default scan type.
					// The counter is shared with the empty-read handling.
					if (this.scanRetry++ < 5)
					{
						this.scanTimer.Interval = this.GetScanInterval(this.settings.LastSampleTime);
						this.scanTimer.Start();
					}

					this.logger.Log(string.Format("Warning: Instrument Scan Exception:\r\n{0}", e), LogType.Debug);
				}
			}
		}

		/// <summary>
		/// Formats the text with args and sends it as a plain message about this point.
		/// </summary>
		protected void SendMessage(string message, params object[] args)
		{
			SendMessage(MessageType.Message, true, this.Structure, string.Format(message, args));
		}
		
		/// <summary>
		/// Sends the standard status-change message so listeners refresh this point's status.
		/// </summary>
		protected virtual void SendStatusUpdate()
		{
			this.SendMessage(MessageType.Error, true, this.Structure, string.Format("Status Change: The device at location \"{0}\" had a status change.", this.Structure.Settings.Location.ToString()));
		}
		
		/// <summary>
		/// Every driver call passes through here. Success marks the point as communicating and
		/// resets commFailureCount; a return to communication re-checks compatibility before
		/// reloading and saving settings. Timeouts count failures, and reaching
		/// commFailureThreshold drops the driver.
		/// </summary>
		protected virtual T TalkToInstrument<T>(Func<T> func)
		{
			try
			{
				//Track the old communications state to determine if we should notify of change.
				bool oldCommunicationsState = this.status.Communicating;
				// The previous state is read before the call so the transition can be detected
				// afterwards.
				T result = func();

				this.status.Communicating = true;
				this.status.LastContact = DateTimeOffset.Now;

				if (oldCommunicationsState != this.status.Communicating)
				{
					// Only a change from not communicating to communicating re-checks
					// compatibility; a change the other way only sends the message below.
					if (!oldCommunicationsState)
					{
						// Both the driver and the reported module must reach the required
						// compatibility level before settings are reloaded from the device and
						// saved.
						if (this.Driver.GetDriverCompatibility() >= this.CompatibilityLevel && this.GetDeviceCompatibility(this.Driver) >= this.CompatibilityLevel)
						{
							LoadSettings();
							SaveSettings();
						}
						else
						{
							// An incompatible driver is dropped and the call repeated; with no
							// driver, a call through this.Driver raises NullReferenceException and
							// ends as InstrumentDriverNotFoundException below.
							this.Driver = null;
							return this.TalkToInstrument(func);
						}
					}

					// Sent on every change of the communicating state.
					SendMessage(MessageType.Error, true, this.Structure, string.Format("Status Change: The device at location \"{0}\" had a status change.", this.Structure.Settings.Location.ToString()));
				}
				
				this.commFailureCount = 0;
				return result;
			}
			catch (TimeoutException)
			{
				// A timeout stops the scan timer, so sampling pauses until Start runs again, for
				// example from LoadStatus.
				this.scanTimer.Stop();
				this.status.Communicating = false;
				this.commFailureCount++;
				
				// Example with a threshold of 5: failure 1 sends a message, failures 2 to 4 only
				// rethrow, and failure 5 drops the driver and retries.
				if (this.commFailureCount < 2)
				{
					SendMessage(MessageType.Error, true, this.Structure, string.Format("Error: Status Change: The device at location \"{0}\" had a status change.", this.Structure.Settings.Location.ToString()));
				}
				else if (this.commFailureCount >= this.commFailureThreshold)
				{
					/*
					 * Rearm the driver selection for the instrument.
					 * We will keep trying to connect each heartbeat
					 * and once we successfully talk to it again we
					 * will only load if the driver and device match
					 * so that we can add/remove types with ease
					 */
					this.Driver = null;
					// The retry runs without a driver, so the lambdas shown here fail at once and
					// are reported as a missing driver.
					return this.TalkToInstrument(func);
				}

				// Timeouts that do not reach the threshold propagate to the caller.
				throw;
			}
			catch (NullReferenceException e)
			{
				//Make sure we have a null driver reference.
				if (this.Driver != null)
				{
					// Only a NullReferenceException with no driver becomes
					// InstrumentDriverNotFoundException; with a driver it is rethrown unchanged.
					throw;
				}

				this.scanTimer.Stop();
				this.status.Communicating = false;
				this.commFailureCount++;
				
				this.SendMessage(MessageType.FaultState, true, this.Structure, string.Format("Warning: Instrument Exception: The device at location \"{0}\" has no driver loaded.", this.Structure.Settings.Location.ToString()));
				// A fault message is sent before throwing so listeners see the missing driver even
				// if the caller only logs.
				throw new InstrumentDriverNotFoundException("Error: No driver was found for the device at location {0}.", e, this.settings.Location.ToString());
			}
			catch(Exception)
			{
				throw;
			}
		}
		
		/// <summary>
		/// Writes one setting to the cache and commits at once, without the full save of
		/// SaveCacheSettings.
		/// </summary>
		protected virtual void UpdateCacheSetting(string name, string value)
		{
			//Create a settings cache to write the setting to.
			using (ISettingCache cache = this.settingFactory.CreateSettingCache())
			{
				cache.UpdateInstrumentSetting(this.Id, name, value);
				cache.Commit();
			}
		}

		/// <summary>
		/// Applies one named channel setting, creating the channel first if needed. Returns false
		/// for unknown names or unparsable values; five names set channel properties, the rest are
		/// stored as typed extended settings under the name as given.
		/// </summary>
		protected virtual bool UpdateChannelSetting(string name, string value, int channelId, string channelType)
		{
			ChannelSettings channel = this.structure.Channels.FirstOrDefault(c => c.Id.Equals(channelId) && c.ChannelType.Equals(channelType));

			if (channel == null)
			{
				channel = new ChannelSettings()
				{
					Name = string.Format("{0} Channel {1}", channelType, channelId.ToString("000")),
					Id = channelId,
					ChannelType = channelType
				};

				this.structure.Channels.Add(channel);
			}
			
			string type = null;
			object newValue = null;
			// Names are matched case-insensitively, while the stored extended entry below keeps
			// the caller's spelling.
			switch (name.ToUpperInvariant())
			{
				case "ALARM ENABLE":
					bool enabled;

					if (!bool.TryParse(value, out enabled))
					{
						return false;
					}

					channel.AlarmEnabled = enabled;
					return true;
				case "ENABLE":
					bool channelEnabled;

					if (!bool.TryParse(value, out channelEnabled))
					{
						return false;
					}

					channel.Enabled = channelEnabled;
					return true;
				case "UNITS":
					channel.Units = value;
					return true;
				case "LABEL":
					channel.Label = value;
					return true;
				case "THRESHOLD HIGH":
					double thresholdHigh;

					if (!double.TryParse(value, out thresholdHigh))
					{
						return false;
					}

					channel.ThresholdHigh = thresholdHigh;
					return true;
				case "THRESHOLD LOW":
					double thresholdLow;

					if (!double.TryParse(value, out thresholdLow))
					{
						return false;
					}

					channel.ThresholdLow = thresholdLow;
					return true;
				// 'Line Number' is stored as an int; LoadChannelSettings, ReadData and
				// ProcessSamples depend on that type. Example: '4' gives 4, '4.5' returns false.
				case "LINE NUMBER":
					int lineNumber;

					if (!int.TryParse(value, out lineNumber))
					{
						return false;
					}
					
					type = typeof(int).ToString();
					newValue = lineNumber;
					break;
                // These names are stored as doubles, which ScaleValue, ReadData and ProcessAlarms
                // cast back with (double).
                case "MIN":
				case "MAX":
				case "INPUTMINIMUM":
				case "INPUTMAXIMUM":
				case "SCALAR":
				case "OFFSET":
					double minMax;

					if (!double.TryParse(value, out minMax))
					{
						return false;
					}

					type = typeof(double).ToString();
					newValue = minMax;
					break;
				case "DATAUNIT":
					type = typeof(string).ToString();
					newValue = value;
					break;
				// Unknown names add nothing, so the stored settings stay unchanged.
				default :
					return false;
			}

			// An existing entry is matched by exact name and has both its DataType and Data
			// replaced.
			DeviceSetting channelSetting = channel.ExtendedChannelSettings.FirstOrDefault(ce => ce.Name.Equals(name));

			if (channelSetting == null)
			{
				channelSetting = new DeviceSetting()
				{
					Name = name,
					Grouping = string.Format("{0} Channel {1}", channelType, channelId.ToString("000"))
				};

				channel.ExtendedChannelSettings.Add(channelSetting);
			}

			channelSetting.DataType = type;
			channelSetting.Data = newValue;

			return true;
		}

		/// <summary>
		/// Copies one hardware channel's settings onto a ChannelSettings entry; a null entry is
		/// ignored.
		/// </summary>
		protected virtual void UpdateChannelSettings(IChannel channel, ChannelSettings channelSetting)
		{
			if (channelSetting == null)
			{
				return;
			}

			//Now update the channels with settings.
			foreach (var setting in channel.Settings)
			{
				switch (setting.Key)
				{
					// Any other key is copied as an extended setting with the driver's data type,
					// created on first use.
					default :
						DeviceSetting channelExtendedSetting = channelSetting.ExtendedChannelSettings.FirstOrDefault(cs => cs.Name == setting.Key);

						if (channelExtendedSetting == null)
						{
							channelExtendedSetting = new DeviceSetting()
							{
								Name = setting.Key,
								DataType = setting.Value.DataType.ToString(),
							};

							channelSetting.ExtendedChannelSettings.Add(channelExtendedSetting);
						}

						channelExtendedSetting.Data = setting.Value.Data;
						break;
					// Copied onto the channel's Enabled property; the data must box a bool.
					case "Enabled":
						channelSetting.Enabled = (bool)channel.Settings["Enabled"].Data;
						break;
					// The data configuration is spread into three extended settings, InputUnits,
					// InputMinimum and InputMaximum, which ReadData and ProcessAlarms read.
					case "Data Configuration":
						IDataConfiguration dataConfiguration = channel.Settings["Data Configuration"].Data as IDataConfiguration;

						DeviceSetting inputUnitsSetting = channelSetting.ExtendedChannelSettings.FirstOrDefault(es => es.Name == "InputUnits");
						DeviceSetting inputMinSetting = channelSetting.ExtendedChannelSettings.FirstOrDefault(es => es.Name == "InputMinimum");
						DeviceSetting inputMaxSetting = channelSetting.ExtendedChannelSettings.FirstOrDefault(es => es.Name == "InputMaximum");

						if (inputUnitsSetting == null)
						{
							inputUnitsSetting = new DeviceSetting()
							{
								Name = "InputUnits",
								DataType = typeof(string).ToString(),
								Data = dataConfiguration.InputType
							};

							channelSetting.ExtendedChannelSettings.Add(inputUnitsSetting);
						}
						else
						{
							inputUnitsSetting.Data = dataConfiguration.InputType;
						}

						if (inputMinSetting == null)
						{
							inputMinSetting = new DeviceSetting()
							{
								Name = "InputMinimum",
								DataType = typeof(double).ToString(),
								Data = dataConfiguration.InputMinimum
							};

							channelSetting.ExtendedChannelSettings.Add(inputMinSetting);
						}
						else
						{
							inputMinSetting.Data = dataConfiguration.InputMinimum;
						}

						if (inputMaxSetting == null)
						{
							inputMaxSetting = new DeviceSetting()
							{
								Name = "InputMaximum",
								DataType = typeof(double).ToString(),
								Data = dataConfiguration.InputMaximum
							};

							channelSetting.ExtendedChannelSettings.Add(inputMaxSetting);
						}
						else
						{
							inputMaxSetting.Data = dataConfiguration.InputMaximum;
						}

						break;
				}
			}
		}

        #endregion

        #endregion
	}
}
