using LORLEDOR.Cache.Instrument.Data;
using LORLEDOR.Cache.Instrument.Setting;
using LORLEDOR.Communication;
using LORLEDOR.Communication.IcpDas.Dcon;
using LORLEDOR.Core;
using LORLEDOR.DataStructures;
using LORLEDOR.Instrument.Driver;
using Newtonsoft.Json;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;

namespace LORLEDOR.Instrument.Class.Concretes
{
	/// <summary>
	/// The class is not partial, so scanTimer, timerLock, sampleLock, sampleIndexLock, status,
	/// settings, structure and the other members used here but not declared here come from
	/// IcpDas7017Point or its bases.
	/// </summary>
	public class IcpDas7017mCPoint : IcpDas_7017.IcpDas7017Point
	{
		#region Enums

		/// <summary>
		/// Values are obtained by casting the ushort held in the "Buffer Command" setting; unknown
		/// is used when that setting is absent.
		/// </summary>
		public enum BufferCommand
		{
			stop = 0,
			run = 1,
			runInPeriod = 2,
			unknown = 3
		}

		/// <summary>
		/// Cast from the ushort in the "Buffer Overwriting Mode" setting, with unknown when the
		/// setting is absent.
		/// </summary>
		public enum BufferOverwriteMode
		{
			stop = 0,
			overwrite = 1,
			unknown = 2
		}

		/// <summary>
		/// DecodeBufferStatus produces stopped, running or error from the raw value; unknown is
		/// only assigned when no "Buffer Status" setting is present.
		/// </summary>
		public enum BufferStatus
		{
			stopped = 0x00000000,
			running = 0x00000001,
			error = 0x00000002,
			unknown = 0x00000003
		}

		#endregion Enums

		#region Fields

		/// <summary>
		/// Local time of the last successful clock read in LoadRealTimeClock, or null when that
		/// read gave no clock. CheckInstrumentClock rereads the clock when it is null or 30 minutes
		/// old, and compares its Offset with the current one to notice a local UTC offset change.
		/// </summary>
		protected DateTimeOffset? clockLastChecked;
		/// <summary>
		/// This field and the two below hold the buffer values from the latest instrument read in
		/// LoadStatus or LoadSettings; LoadStatus compares the driver's prior setting values
		/// against them to raise a configuration error.
		/// </summary>
		private IcpDas7017mCPoint.BufferCommand bufferCommand;
		private IcpDas7017mCPoint.BufferOverwriteMode bufferOverwriteMode;
		private IcpDas7017mCPoint.BufferStatus bufferStatus;
		/// <summary>
		/// The one background download task; null means none has been created.
		/// StartFullCacheDownload and GetHistoricData replace it once it has completed or faulted.
		/// </summary>
		protected Task bufferWorker;
		/// <summary>
		/// Set from the "Remote Buffer Download" setting. When true, Initialize does not start the
		/// download task, ReadData does not queue gap ranges, and the download walk sends
		/// BufferRecord when it reaches the start of a range.
		/// </summary>
		private bool expressInstrument;
		protected uint bufferIndexToBeRead;
		/// <summary>
		/// Keyed by channel index, which is the channel id minus one. Replaced whenever "Channel
		/// Data Configuration" is read, and used by CalculateSampleValue to turn raw readings into
		/// input values.
		/// </summary>
		protected Dictionary<int, IDataConfiguration> channelDataConfigurations;
		/// <summary>
		/// Buffer index that ReadData last pointed the reading index at; it starts at 0. A live
		/// read that finds the same newest index again returns null instead of reading the same
		/// record twice.
		/// </summary>
		private uint lastProcessedIndex;

		/// <summary>
		/// Sixteen per-channel setting names, channels 000 to 015. They are read together to
		/// refresh the driver before reading the combined configuration, and ChangeChannelDataCodes
		/// writes the new code through each of them.
		/// </summary>
		private string[] channelDataCofigurations = new string[] 
		{ 
			"Channel 000 Data Configuration", "Channel 001 Data Configuration", "Channel 002 Data Configuration", 
			"Channel 003 Data Configuration", "Channel 004 Data Configuration", "Channel 005 Data Configuration", 
			"Channel 006 Data Configuration", "Channel 007 Data Configuration", "Channel 008 Data Configuration", 
			"Channel 009 Data Configuration", "Channel 010 Data Configuration", "Channel 011 Data Configuration", 
			"Channel 012 Data Configuration", "Channel 013 Data Configuration", "Channel 014 Data Configuration", 
			"Channel 015 Data Configuration"
		};
		/// <summary>
		/// Keys that ChangeSettings routes to ChangeChannelDataCode. "Channel Data Code" does not
		/// match the per-channel key pattern, so the same pair also goes to the base ChangeSettings
		/// with the regular settings.
		/// </summary>
		protected string[] channelDataSettings = new string[] { "Channel Data Code" };
		/// <summary>
		/// The 29 codes ChangeChannelDataCode accepts. Array Contains compares exactly, so a
		/// lower-case "1a" is rejected while "1A" is accepted.
		/// </summary>
		protected string[] validTypeCodes = new string[] { "00", "01", "02", "03", "04", "05", "06", "07", "08", "09", "0A", "0B", "0C", "0D", 
														    "0E", "0F", "10", "11", "12", "13", "14", "15", "16", "17", "18", "19", "1A", "1B", "1C" };
        /// <summary>
        /// Clock drift limit in seconds. A drift at or above it schedules a deferred clock update;
        /// a drift at or above this times instrumentClockInstantUpdateMultiplier, 10 × 6 = 60 s,
        /// updates the clock at once.
        /// </summary>
        protected double instrumentClockOffsetMax = 10.0;
		protected int instrumentClockInstantUpdateMultiplier = 6;
		/// <summary>
		/// One-shot timer whose Elapsed runs UpdateClockEvent. That handler clears Enabled, and
		/// CheckInstrumentClock only schedules a deferred update while Enabled is false.
		/// </summary>
		protected readonly System.Timers.Timer clockUpdateTimer = new System.Timers.Timer();
		/// <summary>
		/// Guards bufferQueue, bufferWorker and the cancellation source. The download task waits on
		/// this lock, and every producer that queues a range calls PulseAll on it to wake the task.
		/// </summary>
		protected readonly object bufferLock = new object();
		/// <summary>
		/// The download task waits on this lock while its buffer read runs on the driver's
		/// low-priority queue; the queued item pulses it when done.
		/// </summary>
		protected readonly object bufferSampleLock = new object();
		/// <summary>
		/// Code written to every channel by ChangeChannelDataCode. It keeps "1A" until the cache,
		/// Initialize or a setting change supplies another, and is mirrored into the "Channel Data
		/// Code" extended setting.
		/// </summary>
		private string channelDataCode = "1A";
		/// <summary>
		/// Cancelled by the "Stop Data Buffer Download" command. The task's loops read this field
		/// on each pass, so cancelling ends the task; StartFullCacheDownload and GetHistoricData
		/// put a fresh source in place before queuing more work.
		/// </summary>
		protected CancellationTokenSource dataBufferCancellationToken = new CancellationTokenSource();
		/// <summary>
		/// Each entry is a (start, end) timestamp range. The download walk sends records strictly
		/// after start and strictly before end; a null start puts no lower bound on the walk.
		/// </summary>
		protected ConcurrentQueue<KeyValuePair<DateTimeOffset?, DateTimeOffset?>> bufferQueue = new ConcurrentQueue<KeyValuePair<DateTimeOffset?, DateTimeOffset?>>();
        /// <summary>
        /// GetDeviceCompatibility compares these names with the module name, ignoring case.
        /// </summary>
        private IList<string> supportedModules = new List<string>() { "7017mC16" };
        private DateTimeOffset defaultInitialDateTimeOffset = new DateTimeOffset(DateTime.MinValue, TimeSpan.Zero);

        #endregion Fields

        #region Properties

        /// <summary>
        /// Latest record handled by the download walk, including null when a step gives none.
        /// Buffer reads in ReadData use its timestamp as the previous timestamp, and in express
        /// mode it is sent when the walk reaches the start of a range.
        /// </summary>
        public IDeviceRecord BufferRecord
        {
            get;
            set;
        }

		public override IList<string> SupportedModules
		{ 
			get 
			{
				return this.supportedModules;
			} 
		}

		/// <summary>
		/// In milliseconds. It is the lower bound GetScanInterval applies to Normal scans and the
		/// fixed interval for Missing and Retry scans.
		/// </summary>
		protected override int scanMinimum
		{
			get
			{
				return 1000;
			}
		}
		#endregion Properties

		#region Methods
		/// <summary>
		/// The base heartbeat runs first, then the clock check, so clock drift is examined on every
		/// heartbeat tick.
		/// </summary>
		protected override void Heartbeat(object sender, ElapsedEventArgs args)
		{
			base.Heartbeat(sender, args);
			this.CheckInstrumentClock();
		}

		/// <summary>
		/// Returns None for any driver that is not an IDconDriver, when the name read is null or
		/// empty, or when reading throws before a match is set. The trimmed name is compared in
		/// upper case. An exact match, e.g. " 7017mc16 ", gives Complete and ends the loop; a name
		/// that only contains a supported entry, e.g. "X-7017mC16", gives Partial, and the loop
		/// keeps looking for an exact match.
		/// </summary>
		public override CompatibilityMatch GetDeviceCompatibility(IDriver driver)
		{
			CompatibilityMatch response = CompatibilityMatch.None;
			if (!(driver is IDconDriver))
			{
				return response;
			}
			try
			{
				ISetting readResult = driver.Read("Module Name", null);
				if (readResult == null)
				{
					return response;
				}
				string name = readResult.Data as string;
				if (string.IsNullOrEmpty(name))
				{
					return response;
				}
				foreach (string supportedModule in SupportedModules)
				{
					if (name.Trim().ToUpper().Equals(supportedModule.ToUpper()))
					{
						response = CompatibilityMatch.Complete;
						break;
					}
					else if (name.Trim().ToUpper().Contains(supportedModule.ToUpper()))
					{
						response = CompatibilityMatch.Partial;
					}
				}
			}
			catch (Exception)
			{
			}
			
			return response;
		}

		/// <summary>
		/// Wires the driver, caches, logger and configuration, and sets up the timers without
		/// starting any of them. SampleTime 30, HoldTime 0 and InitialDelay 0 are set before
		/// LoadSettingsFromCache so that cached values replace these defaults.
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

			settings.SampleTime = 30u;
			settings.HoldTime = 0u;
			settings.InitialDelay = 0u;

			LoadSettingsFromCache();

			// Seconds become milliseconds, and a null or zero value becomes 1 ms. For example,
			// InitialDelay 5 gives 5000 ms, while InitialDelay 0 gives 1 ms.
			double delay = settings.InitialDelay == null || settings.InitialDelay < 1 ? 1u : settings.InitialDelay.Value * 1000;
			double hold = settings.HoldTime == null || settings.HoldTime < 1 ? 1u : settings.HoldTime.Value * 1000;
			
			lock(timerLock)
			{
				// All these timers have AutoReset off, so each fires once and must be restarted by
				// the code that handles it, as Scan does for scanTimer.
				scanTimer.AutoReset = false;
				scanTimer.Elapsed += new ElapsedEventHandler(Scan);
				scanTimer.Stop();
				delayTimer.AutoReset = false;
				delayTimer.Interval = delay;
				delayTimer.Elapsed += new ElapsedEventHandler(Delay);
				delayTimer.Stop();
				holdTimer.AutoReset = false;
				holdTimer.Interval = hold;
				holdTimer.Elapsed += new ElapsedEventHandler(Hold);
				holdTimer.Stop();
			
				heartBeatTimer.AutoReset = false;
				heartBeatTimer.Elapsed += new ElapsedEventHandler(Heartbeat);
				heartBeatTimer.Stop();

				clockUpdateTimer.AutoReset = false;
				clockUpdateTimer.Elapsed += new ElapsedEventHandler(UpdateClockEvent);
				// CheckInstrumentClock sets this timer's Interval before each start.
				clockUpdateTimer.Interval = 1;
				clockUpdateTimer.Stop();
			}

			lock (heartbeatTimerLock)
			{
				// The heartbeat is left stopped here; Initialize starts it in its finally block.
				heartBeatTimer.Interval = this.GetHeartbeatInterval();
				heartBeatTimer.Stop();
			}
		}

		/// <summary>
		/// Initializes the driver, reads all settings, announces the status, records the latest
		/// cached record time, applies the cached Remote Buffer Download and Channel Data Code
		/// values, starts the download task unless in express mode, and starts scanning if the
		/// module already logs. The heartbeat starts even when this throws.
		/// </summary>
		public override bool Initialize()
		{
			bool response = false;
			IcpDas7017mCPoint.BufferStatus? bufferStatus = null;

			try
			{
				if (this.Driver != null)
				{
					response = this.TalkToInstrument<bool>(() => this.Driver.Initialize());
					LoadSettings();
					ISetting moduleConfigResult = Driver.GetSetting("Module Configuration");
					var modConfig = moduleConfigResult != null ? moduleConfigResult.Data: null;
					// Uses the driver's own "Buffer Status" setting, and unknown when the driver
					// has none, so bufferStatus is never null whenever a driver is present.
					bufferStatus = this.Driver.GetSetting("Buffer Status") == null ? IcpDas7017mCPoint.BufferStatus.unknown : DecodeBufferStatus(Driver.GetSetting("Buffer Status").Data);
				}
				// Only when Driver is null does bufferStatus stay null, and then no status change
				// event is sent.
				if (bufferStatus != null)
				{
					try
					{
						this.SendMessage(MessageType.Event, true, Structure, string.Format("Status Change: The device at location \"{0}\" had a status change.", Structure.Settings.Location.ToString()));
					}
					catch (Exception ex)
					{
						this.SendMessage("Time: {0} Error: Could not process status change for the device at location \"{1}\".\r\n {2}", DateTimeOffset.Now.ToString(), this.Structure.Settings.Location.ToString(), ex.ToString());
					}
				}

				try
				{
					// A failure here only logs a warning, so initialization goes on without a
					// current record timestamp.
					CurrentRecordTimestamp = GetLatestCachedRecordTimestamp();
				}
				catch(Exception ex)
				{
					logger.Log(string.Format("Warning: There was a problem getting the current record for instrument: {0} at Location: {1}.\r\n{2}", settings.SerialNumber, settings.Location, ex), LogType.File);
				}


				status.Initialized = response;

				// bool.Parse throws on text other than true or false, in either case; the
				// exception is rethrown below and the heartbeat still starts.
				foreach (InstrumentSettingKeyValue is2 in CachedInstrument.InstrumentSetting.Settings)
				{
					if ((is2.Name.Value == "Remote Buffer Download") && bool.Parse(is2.Value.Value))
					{
						expressInstrument = true;
					}
					if (is2.Name.Value == "Channel Data Code")
					{
						this.channelDataCode = is2.Value.Value;
					}
				}
				// In express mode no task is started here; StartFullCacheDownload or
				// GetHistoricData can still create one.
				if (!this.expressInstrument)
				{
					this.StartDataBufferDownloadWorker();
				}
				if (Driver != null)
				{
					lock(timerLock)
					{
						// status.Running was set by SetStatus inside LoadSettings from the
						// module's buffer status, so Start begins scanning a module that is
						// already logging.
						if (status.Running)
						{
							this.Start();
						}
					}
				}
			}
			catch (Exception)
			{
				throw;
			}
			finally
			{
				// Runs whether initialization succeeded, failed or threw.
				heartBeatTimer.Start();
			}
			return response;
		}

		/// <summary>
		/// Splits the incoming pairs into per-channel settings, matched by the pattern below, and
		/// regular settings; data code keys are also handled on their own. The response lists
		/// channel results first, then one data code result per such key, then the base results for
		/// the regular settings.
		/// </summary>
		public override IEnumerable<KeyValuePair<string, bool>> ChangeSettings(IEnumerable<KeyValuePair<string, string>> settings)
		{
			//Get the regular settings and channel settings.
			List<KeyValuePair<string, string>> regularSettings = new List<KeyValuePair<string, string>>();
			List<KeyValuePair<Match, string>> channelSettings = new List<KeyValuePair<Match, string>>();
			List<KeyValuePair<string, string>> channelDataSettings = new List<KeyValuePair<string, string>>();
			//Try to match the key to the Settings pattern.
			foreach (KeyValuePair<string, string> settingPair in settings)
			{
				// Matches keys such as "Input Channel 002 High Alarm": one word of letters or
				// underscores, "Channel" in any case, a number, then letters and spaces.
				Regex channelSettingsRegex = new Regex("^([A-Za-z_]+) (Channel) ([0-9]+) ([A-Za-z ]+)$", RegexOptions.IgnoreCase);
				Match channelSettingMatch = channelSettingsRegex.Match(settingPair.Key);
				//If it's a match then add it to the list of channel settings; otherwise add it to the regular settings list.
				if (channelSettingMatch.Success)
				{
					channelSettings.Add(new KeyValuePair<Match, string>(channelSettingMatch, settingPair.Value));
				}
				else
				{
					regularSettings.Add(settingPair);
				}
				// Exact, case-sensitive key comparison against channelDataSettings.
				if (this.channelDataSettings.Contains(settingPair.Key))
				{
					channelDataSettings.Add(settingPair);
				}
			}
			
			//Save the Channel Settings
			List<KeyValuePair<string, bool>> response = this.ChangeChannelSettings(channelSettings);

			if (channelDataSettings.Any())
			{
				foreach (KeyValuePair<string, string> dataSetting in channelDataSettings)
				{
					// Each key is reported with false when its value is empty or not a valid type
					// code.
					bool parsedSuccessfully = ChangeChannelDataCode(dataSetting);
					response.Add(new KeyValuePair<string, bool>(dataSetting.Key, parsedSuccessfully));
				}
			}

			//Save the regular Settings
			response.AddRange(base.ChangeSettings(regularSettings));

			return response;
		}

		/// <summary>
		/// Acts only for the "Channel Data Code" key with a value listed in validTypeCodes. The new
		/// code is stored, written to every channel, and mirrored into the extended setting, which
		/// is created on first use. Returns whether every channel write succeeded, and false
		/// without touching anything when the key or value is rejected.
		/// </summary>
		private bool ChangeChannelDataCode(KeyValuePair<string, string> setting)
		{
			bool response = false;
			if (setting.Key == "Channel Data Code" && !string.IsNullOrEmpty(setting.Value) && validTypeCodes.Contains(setting.Value))
			{
				channelDataCode = setting.Value;
				response = ChangeChannelDataCodes(setting.Value);

				DeviceSetting channelDataCodeSetting = settings.ExtendedSettings.FirstOrDefault(es => es.Name.Equals("Channel Data Code"));
				if (channelDataCodeSetting == null)
				{
					channelDataCodeSetting = new DeviceSetting()
					{
						Name = "Channel Data Code",
						Grouping = "Channel Type Code",
						DataType = typeof(string).ToString()
					};
					settings.ExtendedSettings.Add(channelDataCodeSetting);
				}
				// The value was validated above and so is never empty here; the extended setting
				// always receives channelDataCode.
				channelDataCodeSetting.Data = !string.IsNullOrEmpty(channelDataCode) ? channelDataCode : string.Empty;
			}
			return response;
		}

		/// <summary>
		/// Writes per-channel settings named by the full matched key text, with scanning paused
		/// while the module is reached. Reports one write result per written setting, keyed by
		/// setting name.
		/// </summary>
		private List<KeyValuePair<string, bool>> ChangeChannelDataCodes(List<KeyValuePair<Match, string>> dataCodeMatches)
		{
			var scanTimerState = this.status.Running;

            if (scanTimerState)
            {
                Stop();
            }

            IList<ISetting> settingsToBeChanged = new List<ISetting>();

            foreach (var match in dataCodeMatches)
            {
                var setting = this.Driver.GetSetting(match.Key.Value);
                if (!setting.Equals(default(KeyValuePair<string, string>)))
                {
                    setting.Data = match.Value;
                    settingsToBeChanged.Add(setting);
                }
			}

			// After the write, the sixteen per-channel settings are read first and the combined
			// "Channel Data Configuration" second; only the second read's result replaces
			// channelDataConfigurations, which becomes null when the key is missing or the data
			// has another type.
			var writeResults = this.TalkToInstrument<IDictionary<ISetting, bool>>(() => this.Driver.Write(settingsToBeChanged));
            var readResults = this.TalkToInstrument<IDictionary<string, ISetting>>(() =>
            {
                //Do a single read to reset the cache.
                this.Driver.Read(this.channelDataCofigurations);
                //Do a read to show the results of the change.
                return this.Driver.Read(new string[] { "Channel Data Configuration" });
            });

            //Update the internal cache from the configuration.
            var dataConfigurationsResult = readResults.ContainsKey("Channel Data Configuration") ? readResults["Channel Data Configuration"].Data as Dictionary<int, IDataConfiguration> : null;
            this.channelDataConfigurations = dataConfigurationsResult;

            // Scanning is restarted only if it was running before, so a stopped instrument stays
            // stopped.
            if (scanTimerState)
            {
                Start();
            }

            // Every written setting is reported with its write result.
            return writeResults.Select(st => new KeyValuePair<string, bool>(st.Key.Name, st.Value)).ToList();
		}

		/// <summary>
		/// Sets every channel the driver knows to dataCode, with scanning paused. Only channels
		/// whose current value text differs are written. For example, when all channels already
		/// hold "1A" and dataCode is "1A", nothing is written, writeResults is empty and All
		/// returns true.
		/// </summary>
		private bool ChangeChannelDataCodes(string dataCode)
		{
			var scanTimerState = this.status.Running;

			if (scanTimerState)
			{
				Stop();
			}

			IList<ISetting> settingsToBeChanged = new List<ISetting>();

			// The driver's setting for each of the sixteen names; a name the driver lacks gives
			// null and is skipped below.
			foreach (var channelSetting in this.channelDataCofigurations.Select(cs => this.Driver.GetSetting(cs)).ToList())
			{
				if (channelSetting != null && channelSetting.Data.ToString() != dataCode)
				{
					channelSetting.Data = dataCode;
					settingsToBeChanged.Add(channelSetting);
				}
			}

			var writeResults = this.TalkToInstrument<IDictionary<ISetting, bool>>(() => this.Driver.Write(settingsToBeChanged));
            var readResults = this.TalkToInstrument<IDictionary<string, ISetting>>(() =>
            {
                //Do a single read to reset the cache.
                this.Driver.Read(this.channelDataCofigurations);
                //Do a read to show the results of the change.
                return this.Driver.Read(new string[] { "Channel Data Configuration" });
            });

            //Update the internal cache from the configuration.
            var dataConfigurationsResult = readResults.ContainsKey("Channel Data Configuration") ? readResults["Channel Data Configuration"].Data as Dictionary<int, IDataConfiguration> : null;
            this.channelDataConfigurations = dataConfigurationsResult;

            if (scanTimerState)
            {
                Start();
            }

            // True only when every write reported success; an empty write set also counts as
            // success.
            return writeResults.All(wr => wr.Value);
		}

		/// <summary>
		/// Adds two cached settings to the base list. Each delegate stores a non-null argument in
		/// its field and returns the field, so calling it with null only reads the current value.
		/// </summary>
		protected override IList<KeyValuePair<string, KeyValuePair<Type, Func<object, object>>>> GetCacheSettingList()
		{
			var response = base.GetCacheSettingList();
			response.Add(new KeyValuePair<string, KeyValuePair<Type, Func<object, object>>>("Remote Buffer Download", new KeyValuePair<Type, Func<object, object>>(typeof(bool), s =>
			{
				if (s != null)
				{
					expressInstrument = (bool)s;
				}
				return expressInstrument;
			})));
			response.Add(new KeyValuePair<string, KeyValuePair<Type, Func<object, object>>>("Channel Data Code", new KeyValuePair<Type, Func<object, object>>(typeof(string), s =>
			{
				if (s != null)
				{
					channelDataCode = s.ToString();
				}
				return channelDataCode;
			})));
			return response;
		}

		/// <summary>
		/// Reads one historic record at bufferIndex. Under sampleIndexLock it writes the module's
		/// reading index and reads it back, up to five times with 100 ms between tries, then reads
		/// the samples as a buffer read. For example, if "Reading Index" reads back 119 while 120
		/// is wanted, 120 is written and checked again on the next try. The samples are read after
		/// the loop whether or not the index was confirmed.
		/// </summary>
		protected virtual IList<ISample> GetDataBufferSamples(uint bufferIndex)
		{
            IList<ISample> samples = null;
			// Called from the download task, which can run before the scan path has initialized
			// the instrument.
			if (!this.status.Initialized)
			{
				this.status.Initialized = this.Initialize();
			}

			lock (this.sampleIndexLock)
			{
				var setting = this.GetBufferIndexSetting();
                TalkToInstrument(() =>
                {
                    uint readResult = bufferIndex;
                    int attemptCount = 5;
                    while (attemptCount > 0)
                    {
                        if ((uint)Driver.Read("Reading Index").Data == readResult)
                        {
                            return true;
                        }

                        setting.Data = readResult;
						this.Driver.Write(setting);
                        Thread.Sleep(100);
                        attemptCount--;
                    }
                    return false;
                });

				Thread.Sleep(50);
                samples = ReadData(true);
			}

            return samples;
		}

		/// <summary>
		/// Queues a range covering the whole buffer and wakes the download task, creating or
		/// replacing the task when there is none or it has finished. Calling
		/// StartDataBufferDownloadWorker while already holding bufferLock is allowed because
		/// Monitor locks are reentrant on the same thread. Always returns true.
		/// </summary>
		public override bool StartFullCacheDownload()
		{
			lock(bufferLock)
			{
				// A cancelled source would end a new task at once, so it is disposed and replaced
				// first.
				if(dataBufferCancellationToken.IsCancellationRequested)
				{
					dataBufferCancellationToken.Dispose();
					dataBufferCancellationToken = new CancellationTokenSource();
				}

				if (bufferWorker == null)
				{
					StartDataBufferDownloadWorker();
				}
				else if(bufferWorker.IsFaulted || bufferWorker.IsCompleted)
				{
					if(bufferWorker.Status != TaskStatus.Running)
					{
						bufferWorker = null;
						StartDataBufferDownloadWorker();
					}
				}

                // A null start with MaxValue as end means no record ends the walk by timestamp; it
                // runs until the first buffer index, seven straight failures, the communication
                // failure threshold or cancellation.
                bufferQueue.Enqueue(new KeyValuePair<DateTimeOffset?, DateTimeOffset?>(null, DateTimeOffset.MaxValue));
				Monitor.PulseAll(bufferLock);

				return true;
			}
		}

		/// <summary>
		/// Decides whether the time between two records is long enough to mean records were missed.
		/// A null new timestamp gives false and a null old one gives true. Otherwise the gap must
		/// reach 1.25 × (HoldTime + SampleTime) seconds. For example, with SampleTime 30 and
		/// HoldTime 0 the threshold is 37.5 s, so a 60 s gap is true, a 30 s gap false, and a new
		/// timestamp older than the old one also false.
		/// </summary>
		protected virtual bool PossibleDataGap(DateTimeOffset? oldTimestamp, DateTimeOffset? newTimestamp)
		{
            if(newTimestamp == null)
            {
                return false;
            }
            else
            {
                if(oldTimestamp == null && newTimestamp != null)
                {
                    return true;
                }
                else if(oldTimestamp != null)
                {
                    // The cast to long drops the fraction, so any difference under one second
                    // counts as the same record.
                    if((long)(newTimestamp.Value - oldTimestamp.Value).TotalSeconds == 0)
                    {
                        return false;
                    }
                }
            }

			uint sampleTime = settings.SampleTime.GetValueOrDefault();
			uint holdTime = settings.HoldTime.GetValueOrDefault();

            var timeDiff = (newTimestamp.Value - oldTimestamp.Value).TotalSeconds;

            if (timeDiff >= (double)(1.25 * (holdTime + sampleTime + 0)))
            {
                return true;
            }
            return false;
		}

        /// <summary>
        /// Live reads, the default, first point the reading index at the newest record and return
        /// null when that index was already processed. Buffer reads expect the caller to have set
        /// the index. Both then fetch the samples, drop samples without a matching channel, clamp
        /// them to InputMinimum, and set each sample's channel number to the channel's Line Number.
        /// A null return makes Scan treat the scan as missing.
        /// </summary>
        protected IList<ISample> ReadData(bool isBufferRead = false)
        {
            DateTimeOffset? oldTimestamp = null;
            IList<ISample> samples = null;
            DateTimeOffset? timestamp = null;

            lock(sampleLock)
            {
                if (isBufferRead)
                {
                    // For buffer reads the previous record is the one last handled by the download
                    // walk, not the last live record.
                    oldTimestamp = BufferRecord?.TimeStamp;
                }
                else
                {
                    oldTimestamp = CurrentRecordTimestamp;

                    //Read Current receipt
                    var bufferIndex = GetBufferIndexSetting();

                    var indexSet = TalkToInstrument(() =>
                    {
						// Last Buffer Index minus one is the newest stored record, the same start
						// the download walk uses. With the default unchecked arithmetic, a value
						// of 0 wraps to uint.MaxValue.
						uint newIndex = (uint)Driver.Read("Last Buffer Index").Data - 1;
                        // A false result here makes ReadData return null, which Scan then counts
                        // as a missing sample.
                        if(newIndex == lastProcessedIndex)
						{
                            return false;
						}
                        bufferIndex.Data = newIndex;
                        lastProcessedIndex = newIndex;

						// A failed index write also gives false, so no samples are read from an
						// unknown index.
						return Driver.Write(bufferIndex);
                    });

                    if (!indexSet)
                    {
                        return null;
                    }
                }

                //Read Current Samples
                samples = TalkToInstrument(() => (IList<ISample>)Driver.GetSamples());
            }

            if (samples == null || samples.Count < 1)
            {
                return null;
            }
            timestamp = samples.First().Timestamp;
            // A sample carrying the default DateTimeOffset is treated as having no timestamp.
            if (!timestamp.Equals(default(DateTimeOffset)))
            {
                timestamp = samples.First().Timestamp;
            }
            else
            {
                timestamp = null;
            }

            DateTimeOffset? newTimestamp = timestamp;
            // Buffer reads go on even without a timestamp, so the download walk still receives the
            // samples.
            if ((newTimestamp == null) && (!isBufferRead))
            {
                return null;
            }

            if (oldTimestamp != null)
            {
                // A live record less than one second away from the previous one is treated as
                // already seen.
                if (!isBufferRead && (long)(oldTimestamp.Value - newTimestamp.Value).TotalSeconds == 0)
                {
                    return null;
                }
            }

            //Find missing data and cache it.
            if (!expressInstrument && !isBufferRead && PossibleDataGap(oldTimestamp, newTimestamp))
            {
                lock (bufferLock)
                {
                    bufferQueue.Enqueue(new KeyValuePair<DateTimeOffset?, DateTimeOffset?>(oldTimestamp, newTimestamp));
                    Monitor.PulseAll(bufferLock);
                }
            }

            var sampleArray = samples.ToArray();
            // Pairs each configured channel with its "Line Number" extended setting; channels
            // without one never match a sample.
            var channels = structure.Channels.Select(c => new { Channel = c, LineNumber = c.ExtendedChannelSettings.FirstOrDefault(ec => ec.Name.Equals("Line Number")) });
            // The loop runs over an array copy, so removing from samples inside it does not
            // disturb the iteration.
            foreach (ISample sample in sampleArray)
            {
                var channel = channels.FirstOrDefault(c => c.Channel.ChannelType.Equals(sample.ChannelType) && c.LineNumber != null && ((int)c.LineNumber.Data).Equals(sample.ChannelNumber));
                // Unmatched samples are removed while more than one sample remains. For example,
                // with three unmatched samples the first two are removed and the last one stays,
                // so a non-empty read never becomes empty.
                if (channel == null && samples.Count > 1)
                {
                    samples.Remove(sample);
                }
                else if (channel != null)
                {
                    var inputMinimum = channel.Channel.ExtendedChannelSettings.FirstOrDefault(es => es.Name.Equals("InputMinimum"));
                    if (inputMinimum != null)
                    {
                        // Values below the channel's InputMinimum are raised to it, e.g. a reading
                        // of 3.2 with InputMinimum 4.0 becomes 4.0.
                        var inputMinimumValue = (double)inputMinimum.Data;
                        if ((double)sample.Data < inputMinimumValue)
                        {
                            ((Sample)sample).Data = inputMinimumValue;
                        }
                    }

                    ((Sample)sample).ChannelNumber = (int)channel.LineNumber.Data;
                }
            }
            return samples;
        }

		/// <summary>
		/// Asks the driver for the "Reading Index" setting a second time if the first call throws;
		/// an exception from the second call reaches the caller.
		/// </summary>
		protected virtual ISetting GetBufferIndexSetting()
		{
			try
			{
				return Driver.GetSetting("Reading Index");
			}
			catch (Exception)
			{
				return Driver.GetSetting("Reading Index");
			}
		}

		/// <summary>
		/// Returns Last Buffer Index minus First Buffer Index, e.g. 250 − 10 = 240, and 0 when
		/// either setting or its data is null. int.TryParse leaves 0, not −1, when parsing fails,
		/// so a value that does not parse is counted as 0 in the difference.
		/// </summary>
		public int GetBufferSize()
		{
			int firstIndex = -1;
			int lastIndex = -1;
			var firstBufferIndexValue = Driver.Read("First Buffer Index");
            var lastBufferIndexValue = Driver.Read("Last Buffer Index");

            if (firstBufferIndexValue != null && firstBufferIndexValue.Data != null)
            {
                int.TryParse(firstBufferIndexValue.Data.ToString(), out firstIndex);
            }

            if (lastBufferIndexValue != null && lastBufferIndexValue.Data != null)
            {
                int.TryParse(lastBufferIndexValue.Data.ToString(), out lastIndex);
            }

            if (firstIndex != -1 && lastIndex != -1)
            {
                return lastIndex - firstIndex;
            }
            else
            {
                return 0;
            }
		}
		
		/// <summary>
		/// Queues a download of the records strictly between startDate and endDate and wakes the
		/// download task, creating or replacing it as StartFullCacheDownload does. The DateTime
		/// arguments convert implicitly to DateTimeOffset, so UTC values get offset zero and other
		/// kinds the local offset. Always returns true.
		/// </summary>
		public bool GetHistoricData(DateTime startDate, DateTime endDate)
		{
			lock (bufferLock)
			{
				if (dataBufferCancellationToken.IsCancellationRequested)
				{
					dataBufferCancellationToken.Dispose();
					dataBufferCancellationToken = new CancellationTokenSource();
				}

                if (bufferWorker == null)
                {
                    StartDataBufferDownloadWorker();
                }
                else if (bufferWorker.IsFaulted || bufferWorker.IsCompleted)
				{
					if (bufferWorker.Status != TaskStatus.Running)
					{
						bufferWorker = null;
                        StartDataBufferDownloadWorker();
					}
				}

				bufferQueue.Enqueue(new KeyValuePair<DateTimeOffset?, DateTimeOffset?>(startDate, endDate));
				Monitor.PulseAll(bufferLock);

				return true;
			}
		}

		/// <summary>
		/// Creates the download task unless one exists. The task loops until cancelled. It takes a
		/// range from bufferQueue under bufferLock, or waits up to 30 s for a pulse when the queue
		/// is empty, and raises a status change event whenever status.Buffering turns on or off.
		/// For each range it reads the buffer bounds and walks backward one index at a time until
		/// the range, the buffer or the failure limits end the walk.
		/// </summary>
		protected virtual void StartDataBufferDownloadWorker()
		{
			lock(bufferLock)
			{
                if (bufferWorker != null)
                {
                    return;
                }

                bufferWorker = Task.Factory.StartNew(() =>
                    {
                        while (!dataBufferCancellationToken.IsCancellationRequested)
                        {
                            KeyValuePair<DateTimeOffset?, DateTimeOffset?> pair;
                            lock (bufferLock)
                            {
                                if (!bufferQueue.TryDequeue(out pair))
                                {
                                    if (status.Buffering)
                                    {
                                        status.Buffering = false;
										this.SendMessage(MessageType.Event, true, Structure, string.Format("Status Change: The device at location \"{0}\" had a status change.", Structure.Settings.Location.ToString()));
                                    }
                                    // Wait releases bufferLock while idle, so producers can
                                    // enqueue and pulse; a Cancel is not pulsed, so an idle task
                                    // may take up to 30 s to notice it.
                                    Monitor.Wait(bufferLock, 30000);
                                }
                                else if (!status.Buffering)
                                {
                                    status.Buffering = true;
									this.SendMessage(MessageType.Event, true, Structure, string.Format("Status Change: The device at location \"{0}\" had a status change.", Structure.Settings.Location.ToString()));
                                }
                            }

                            while (!pair.Equals(default(KeyValuePair<DateTimeOffset?, DateTimeOffset?>)) && !dataBufferCancellationToken.IsCancellationRequested)
                            {
                                // With no channels configured, no buffered sample can form a
                                // record, so the range is dropped.
                                if (Structure.Channels.Count == 0)
                                {
                                    break;
                                }

                                bool allTries = true;

                                var lastBufferIndex = Driver?.GetSetting("Last Buffer Index");
								var firstBufferIndex = Driver?.GetSetting("First Buffer Index");
                                uint index = 0;
                                uint firstIndex = 0;
                                uint lastIndex = 0;

                                int failureCount = 0;
                                IDeviceRecord record = null;
                                if (lastBufferIndex != null && firstBufferIndex != null)
                                {
                                    // The driver's setting objects are refreshed from the module
                                    // here, so the walk starts from the current buffer bounds.
                                    lastBufferIndex = this.TalkToInstrument<ISetting>(() => this.Driver.Read(lastBufferIndex));
                                    firstBufferIndex = this.TalkToInstrument<ISetting>(() => this.Driver.Read(firstBufferIndex));
                                    if (lastBufferIndex.Data != null && firstBufferIndex.Data != null)
                                    {
                                        lastIndex = (uint)lastBufferIndex.Data;
                                        firstIndex = (uint)firstBufferIndex.Data;
                                        // The walk starts at the newest stored record, Last Buffer
                                        // Index minus one.
                                        index = lastIndex - 1;
                                        do
                                        {
                                            // This stops once the walk passes the oldest stored
                                            // record, also when the index wraps below zero as a
                                            // uint (firstIndex 0) and so lies above lastIndex.
                                            if (index < firstIndex || index > lastIndex)
                                            {
                                                break;
                                            }

                                            IList<ISample> tempSamples = null;
                                            Exception tempException = null;
                                            try
                                            {
                                                // The item is queued while this thread holds
                                                // bufferSampleLock, and the item's finally needs the
                                                // same lock to pulse. When the item runs on another
                                                // thread, its pulse therefore cannot come before
                                                // Monitor.Wait releases the lock; the wait gives up
                                                // after 15 s.
                                                lock (bufferSampleLock)
                                                {
                                                    int timeout = 15000;
                                                    Driver.ConnectionLowPriorityEnQueue(new QueueItem(() =>
                                                    {
                                                        try
                                                        {
                                                            // The post-decrement takes effect before
                                                            // GetDataBufferSamples runs, so index already points
                                                            // one lower even when the read throws.
                                                            tempSamples = this.GetDataBufferSamples(index--);
                                                        }
                                                        catch (Exception ex)
                                                        {
                                                            tempException = ex;
                                                            tempSamples = null;
                                                        }
                                                        finally
                                                        {
                                                            lock (bufferSampleLock)
                                                            {
                                                                Monitor.PulseAll(bufferSampleLock);
                                                            }
                                                        }
                                                    }, timeout));

                                                    Monitor.Wait(bufferSampleLock, timeout);
                                                }

                                                if (tempException != null)
                                                {
                                                    // Rethrowing on this thread sends a failure from the
                                                    // queued read into the catch blocks below.
                                                    throw tempException;
                                                }

                                                if (tempSamples == null || tempSamples.Count < 1)
                                                {
                                                    record = null;
                                                }
                                                else
                                                {
                                                    record = ProcessBufferedSamples(new List<IList<ISample>> { tempSamples });
                                                    if (record != null)
                                                    {
                                                        record.Type = SampleType.Historic.ToString();
                                                    }
                                                }
                                            }
                                            catch (ModbusGatewayTargetException e)
                                            {
                                                logger.Log(string.Format("Warning: Data Buffer Download Exception: The modbus gateway could not communicate with the instrument.\r\n{0}", e), LogType.File);
                                                var tempIndex = index;
                                                // The decrement from the queued read is undone, so
                                                // the same index is tried again on the next pass.
                                                index = tempIndex + 1;
                                            }
                                            catch (TimeoutException e)
                                            {
                                                logger.Log(string.Format("Warning: Data Buffer Download Exception: Could not open the socket.\r\n{0}", e), LogType.File);
                                                var tempIndex = index;
                                                index = tempIndex + 1;
                                            }
                                            catch (Exception e)
                                            {
                                                this.logger.Log(string.Format("Warning: Data Buffer Download Exception:\r\n{0}", e), LogType.File);
                                                var tempIndex = index;
                                                index = tempIndex + 1;
                                                // The check runs before failureCount is incremented
                                                // below, so the walk stops at the seventh general
                                                // failure in a row. Gateway and timeout failures
                                                // never stop the walk here; commFailureCount and
                                                // commFailureThreshold bound them in the loop
                                                // condition.
                                                if (failureCount > 5)
                                                {
                                                    allTries = false;
                                                    break;
                                                }
                                            }

                                            // A failed or empty step counts toward the failure
                                            // limit, and any record resets it to zero.
                                            if (record == null)
                                            {
                                                failureCount++;
                                            }
                                            else
                                            {
                                                failureCount = 0;
                                                // The walk has moved past the start of the range. In
                                                // express mode BufferRecord, the record from the
                                                // previous step, is sent before the range is left.
                                                if (pair.Key != null && record.TimeStamp < pair.Key)
                                                {
                                                    if (expressInstrument)
                                                    {
                                                        this.SendSample(this.BufferRecord);
                                                    }
                                                    break;
                                                }
                                                else if ((pair.Key == null || record.TimeStamp > pair.Key) && record.TimeStamp < pair.Value)
                                                {
                                                    this.BufferRecord = record;
                                                    SendSample(record);
                                                }
                                                else if (pair.Key != null && record.TimeStamp == pair.Key)
                                                {
                                                    if (expressInstrument)
                                                    {
                                                        this.SendSample(this.BufferRecord);
                                                    }
                                                    break;
                                                }
                                            }

                                            this.BufferRecord = record;
                                            record = null;
                                        } while (commFailureCount < commFailureThreshold && allTries && !dataBufferCancellationToken.IsCancellationRequested);
                                    }
                                }

                                // The range is left here, finished or with its buffer indexes not
                                // to be had. The pair taken at the top was obtained with
                                // TryDequeue, so this removes the next queued entry.
                                bufferQueue.TryDequeue(out pair);
                            }

                            // Status.Buffering is turned off with a status change event once the
                            // task notices cancellation.
                            if (dataBufferCancellationToken.IsCancellationRequested && status.Buffering)
                            {
                                status.Buffering = false;
								this.SendMessage(MessageType.Event, true, Structure, string.Format("Status Change: The device at location \"{0}\" had a status change.", Structure.Settings.Location.ToString()));
                            }
                        }
                    });
			}
		}

		/// <summary>
		/// Refreshes the buffer command, overwrite mode and status from the module, starts the scan
		/// timer if the module is logging and scanning has not started, and updates the
		/// Configuration Error and Channel Setup Error entries in the status list. A status change
		/// event is sent when the module configuration text, the status list or the buffer status
		/// changed.
		/// </summary>
		protected override void LoadStatus()
		{
			// These locals come from the driver's setting values before the read below, so
			// comparing them with the fields refreshed afterwards shows whether the module
			// changed.
			IcpDas7017mCPoint.BufferCommand bufferCommand = (IcpDas7017mCPoint.BufferCommand)(Driver.GetSetting("Buffer Command") != null ? Convert.ToUInt16(Driver.GetSetting("Buffer Command").Data) : (ushort)BufferCommand.unknown);
			IcpDas7017mCPoint.BufferOverwriteMode bufferOverwriteMode = (IcpDas7017mCPoint.BufferOverwriteMode)(Driver.GetSetting("Buffer Overwriting Mode") != null ? Convert.ToUInt16(Driver.GetSetting("Buffer Overwriting Mode").Data) : (ushort)BufferOverwriteMode.unknown);
			var bufferStatus = Driver.GetSetting("Buffer Status") == null ? IcpDas7017mCPoint.BufferStatus.unknown : DecodeBufferStatus(Driver.GetSetting("Buffer Status").Data);

			IDictionary<string, ISetting> loadSettings = this.TalkToInstrument< IDictionary<string, ISetting>>(() => this.Driver.Read(new string[] { "Module Configuration",
																																"Buffer Command",
																																"Buffer Overwriting Mode",
																																"Buffer Status" }));
			ISetting moduleConfigResult = loadSettings["Module Configuration"];
			var modConfig = moduleConfigResult != null ? moduleConfigResult.Data as IModuleConfiguration : null;
			this.bufferCommand = (IcpDas7017mCPoint.BufferCommand)(loadSettings.ContainsKey("Buffer Command") ? (ushort)loadSettings["Buffer Command"].Data : (ushort)IcpDas7017mCPoint.BufferCommand.unknown);
			this.bufferOverwriteMode = (IcpDas7017mCPoint.BufferOverwriteMode)(loadSettings.ContainsKey("Buffer Overwriting Mode") ? (ushort)loadSettings["Buffer Overwriting Mode"].Data : (ushort)IcpDas7017mCPoint.BufferOverwriteMode.unknown);

			this.bufferStatus = (IcpDas7017mCPoint.BufferStatus)(loadSettings.ContainsKey("Buffer Status") ? (int)DecodeBufferStatus(loadSettings["Buffer Status"].Data) : (int)IcpDas7017mCPoint.BufferStatus.unknown);

			lock(timerLock)
			{
				if (!isStarted && this.bufferStatus == IcpDas7017mCPoint.BufferStatus.running)
				{
					if (settings.SampleTime != null)
					{
						if (settings.HoldTime != null)
						{
							// GetScanInterval returns scanMinimum for a Missing scan, so the first
							// scan comes after 1000 ms.
							scanTimer.Interval = (int)this.GetScanInterval(settings.LastSampleTime, ScanType.Missing);
							scanTimer.Start();
						}
					}
				}
			}

			// A configuration error is raised when the module's type code differs from
			// moduleConfig, or when the buffer command or overwrite mode changed across the read.
			bool isConfigError = (moduleConfig != null && modConfig != null && moduleConfig.Configuration.TypeCode != modConfig.Configuration.TypeCode) || bufferOverwriteMode != this.bufferOverwriteMode || bufferCommand != this.bufferCommand;
			bool isErrorFlag = false;
			bool statusChanged = false;

            List<KeyValuePair<string, bool>> updateStatus = new List<KeyValuePair<string, bool>>();
            updateStatus.Add(new KeyValuePair<string, bool>("Configuration Error", isConfigError));

			if (!(structure.Channels.Count > 0))
			{
				isErrorFlag = true;
			}
			updateStatus.Add(new KeyValuePair<string, bool>("Channel Setup Error", isErrorFlag));

			// Running and Sampling follow the buffer status read above.
			SetStatus(this.bufferStatus);

			foreach (var item in updateStatus)
			{
				// An entry is added when its error appears and removed when it clears, so each
				// error name appears in the list at most once.
				KeyValuePair<string, bool> kp = status.StatusList.FirstOrDefault(i => i.Key == item.Key);
				bool isInList = !kp.Equals(default(KeyValuePair<string, bool>));
				if (item.Value && !isInList)
				{
					status.StatusList.Add(item);
					statusChanged = true;
				}
				else if (!item.Value && isInList)
				{
					status.StatusList.Remove(kp);
					statusChanged = true;
				}
			}

            try
            {
                if ((modConfig != null && moduleConfig != null && !moduleConfig.ToString().Equals(modConfig.ToString())) || statusChanged || (bufferStatus != this.bufferStatus))
                {
                    this.SendMessage(MessageType.Event, true, Structure, string.Format("Status Change: The device at location \"{0}\" had a status change.", Structure.Settings.Location.ToString()));
                }
            }
            catch (Exception e)
            {
                this.SendMessage("Time: {0} Error: Could not process status change for the device at location \"{1}\".\r\n {2}", DateTimeOffset.Now.ToString(), this.Structure.Settings.Location.ToString(), e.ToString());
            }
		}

		/// <summary>
		/// Under timerLock, refreshes the status and clock. A module that is already logging gets a
		/// scan timer at the Missing interval if scanning has not started. Otherwise a start
		/// command is sent through a Repeater, with the status checked after 1 s, and scanning
		/// begins at the Normal interval. Returns false after a Start Failed message when starting
		/// failed.
		/// </summary>
		public override bool Start()
		{
			lock (timerLock)
			{
                this.TalkToInstrument<object>(() =>
                {
                    this.LoadStatus();
                    return null;
                });

				LoadRealTimeClock();

				if (status.Running || status.Sampling)
				{

					if (!isStarted)
					{
						scanTimer.Interval = GetScanInterval(null, ScanType.Missing);
						scanTimer.Start();
					}
				}
				else
				{
					if (isStarted)
					{
						scanTimer.Stop();
					}
					Repeater repeater = new Repeater(repeatDelay, repeatIterations);
                    bool stateResult = this.TalkToInstrument<bool>(() =>
                        {
                            // The delegate throws unless the module reports running or sampling
                            // after the command, so an ignored start command counts as a failed
                            // attempt.
                            return repeater.Try(() =>
                                {
                                    bool response2 = this.Driver.Start();
                                    Thread.Sleep(1000);
                                    this.LoadStatus();
                                    if (!status.Running && !status.Sampling)
                                    {
                                        throw new Exception(string.Format("Error: There was a problem starting the device at location \"{0}\".", Structure.Settings.Location));
                                    }

                                    return response2;
                                });
                        });
					if (!stateResult)
					{
						this.SendMessage("Time: {0} Location {1}: Start Failed.", DateTimeOffset.Now, settings.Location);
						return false;
					}

					// Without a usable sample time, all settings are reloaded, and a status change
					// event is sent when the buffer status changed across that reload.
					if ((this.settings.SampleTime == null || this.settings.SampleTime < 1U))
					{
						IcpDas7017mCPoint.BufferStatus originalBufferStatus = this.Driver.GetSetting("Buffer Status") == null ? IcpDas7017mCPoint.BufferStatus.unknown : DecodeBufferStatus(Driver.GetSetting("Buffer Status").Data);

						this.LoadSettings();

						if (originalBufferStatus != this.bufferStatus)
						{
							this.SendMessage(MessageType.Event, true, Structure, string.Format("Status Change: The device at location \"{0}\" had a status change.", Structure.Settings.Location.ToString()));
						}
					}
					scanTimer.Interval = this.GetScanInterval(null, ScanType.Normal);
					scanTimer.Start();
				}
			}
			
			this.SendMessage("Location {0}: Started", settings.Location);

			return true;
		}

		/// <summary>
		/// Stops scanning, clears NextSampleTime and sends the stop command through a Repeater;
		/// each attempt waits 1 s, reloads the status and throws while the module still reports
		/// running or sampling. The result message is sent after timerLock is released.
		/// </summary>
		public override bool Stop()
		{
			bool response;
			lock (timerLock)
			{
				scanTimer.Stop();
				settings.NextSampleTime = null;

				Repeater repeater = new Repeater(repeatDelay, repeatIterations);
				response = this.TalkToInstrument<bool>(() =>
					{
						return repeater.Try(() =>
						{
							bool response2 = this.Driver.Stop();
							Thread.Sleep(1000);
							this.LoadStatus();
							if (status.Running || status.Sampling)
							{
								throw new Exception(string.Format("Error: There was a problem stopping the device at location \"{0}\".", Structure.Settings.Location));
							}

							return response2;
						});
					});
			}
			if (!response)
			{
				this.SendMessage("Time: {0} Location {1}: Stop Failed.", DateTimeOffset.Now, settings.Location);
				return false;
			}
			this.SendMessage("Time: {0} Location {1}: Stopped", DateTimeOffset.Now, settings.Location);
			return true;
		}

		/// <summary>
		/// Reads every setting named in SettingList in one instrument call; when nothing comes
		/// back, all fields keep their values. Otherwise it updates firmware, module name, channel
		/// data configurations, module and watchdog configuration, the buffer fields and status,
		/// then reloads the clock and channel settings. Module Name, Channel Data Code and, for an
		/// IAlarmTower, Alarm Tower Capable are mirrored into extended settings, each created on
		/// first use.
		/// </summary>
		protected override void LoadSettings()
		{
			IDictionary<string, ISetting> attemptGetSettings = this.TalkToInstrument<IDictionary<string, ISetting>>(() => 
				this.Driver.Read(SettingList.Select(sl => sl.Key).ToArray()));
			if (attemptGetSettings.Count < 1)
			{
				return;
			}
			settings.FirmwareVersion = attemptGetSettings.ContainsKey("Firmware Version") ? attemptGetSettings["Firmware Version"].Data.ToString() : null;
			moduleName = attemptGetSettings.ContainsKey("Module Name") ? attemptGetSettings["Module Name"].Data.ToString() : null;
			channelDataConfigurations = attemptGetSettings.ContainsKey("Channel Data Configuration") ? attemptGetSettings["Channel Data Configuration"].Data as Dictionary<int, IDataConfiguration> : null;

			var moduleNameExtended = this.settings.ExtendedSettings.FirstOrDefault(es => es.Name.Equals("Module Name"));
			if (moduleNameExtended == null)
			{
				moduleNameExtended = new DeviceSetting()
				{
					Name = "Module Name",
					DataType = typeof(string).ToString()
				};
				this.settings.ExtendedSettings.Add(moduleNameExtended);
			}
			moduleNameExtended.Data = moduleName == null ? string.Empty : moduleName;


			var channelDataCodeExtended = this.settings.ExtendedSettings.FirstOrDefault(es => es.Name.Equals("Channel Data Code"));
			if (channelDataCodeExtended == null)
			{
				channelDataCodeExtended = new DeviceSetting()
				{
					Name = "Channel Data Code",
					Grouping = "Channel Type Code",
					DataType = typeof(string).ToString()
				};
				this.settings.ExtendedSettings.Add(channelDataCodeExtended);
			}
			channelDataCodeExtended.Data = !string.IsNullOrEmpty(channelDataCode) ? channelDataCode : string.Empty;

			if (this is IAlarmTower)
			{
				var alarmTowerCapable = this.settings.ExtendedSettings.FirstOrDefault(es => es.Name.Equals("Alarm Tower Capable"));
				if (alarmTowerCapable == null)
				{
					alarmTowerCapable = new DeviceSetting()
					{
						Name = "Alarm Tower Capable",
						Grouping = "Alarm Tower Settings",
                        DataType = typeof(bool).ToString()
					};
					this.settings.ExtendedSettings.Add(alarmTowerCapable);
				}
				alarmTowerCapable.Data = true;
			}


			// An empty model name is filled from the module name, while one already set is kept.
			if (string.IsNullOrEmpty(settings.ModelName))
			{
				settings.ModelName = moduleName;
			}
			this.LoadModuleConfigSettings(attemptGetSettings.ContainsKey("Module Configuration") ? attemptGetSettings["Module Configuration"] : null);
			this.LoadWatchDogConfigSettings(attemptGetSettings.ContainsKey("Watchdog Configuration") ? attemptGetSettings["Watchdog Configuration"] : null);

			moduleName = attemptGetSettings.ContainsKey("Module Name") ? attemptGetSettings["Module Name"].Data.ToString() : null;

			bufferCommand = (IcpDas7017mCPoint.BufferCommand)(attemptGetSettings.ContainsKey("Buffer Command") ? (ushort)attemptGetSettings["Buffer Command"].Data : (ushort)IcpDas7017mCPoint.BufferCommand.unknown);
			bufferOverwriteMode = (IcpDas7017mCPoint.BufferOverwriteMode)(attemptGetSettings.ContainsKey("Buffer Overwriting Mode") ? (ushort)attemptGetSettings["Buffer Overwriting Mode"].Data : (ushort)IcpDas7017mCPoint.BufferOverwriteMode.unknown);

			bufferStatus = (IcpDas7017mCPoint.BufferStatus)(attemptGetSettings.ContainsKey("Buffer Status")?(int)DecodeBufferStatus(attemptGetSettings["Buffer Status"].Data) : (int)IcpDas7017mCPoint.BufferStatus.unknown);

			this.SetStatus(bufferStatus);
			this.LoadRealTimeClock();
			this.LoadChannelSettings();
		}

		/// <summary>
		/// Returns null when no configuration map is loaded or it is empty; otherwise looks the
		/// configuration up by channel index key.
		/// </summary>
		private IDataConfiguration GetChannelDataConfiguration(int index)
		{
			if (channelDataConfigurations != null && channelDataConfigurations.Count > 0)
			{
				return channelDataConfigurations[index];
			}
			return null;
		}

		/// <summary>
		/// A raw 0 decodes as stopped, 1 as running, and any other number as error.
		/// Convert.ToUInt32 turns null into 0, so missing data reads as stopped, while negative
		/// numbers and text that is not a number make the conversion throw and decode as error.
		/// </summary>
		private IcpDas7017mCPoint.BufferStatus DecodeBufferStatus(object data)
		{
			try
			{
				switch (Convert.ToUInt32(data))
				{
					case 0:
						return IcpDas7017mCPoint.BufferStatus.stopped;
					case 1:
						return IcpDas7017mCPoint.BufferStatus.running;
					default:
						return IcpDas7017mCPoint.BufferStatus.error;
				}
			}
			catch (Exception)
			{
				return IcpDas7017mCPoint.BufferStatus.error;
			}
		}

		/// <summary>
		/// Running and Sampling are set true together for running and false together for every
		/// other status.
		/// </summary>
		private void SetStatus(BufferStatus bufferStatus)
		{
			switch (bufferStatus)
			{
				case BufferStatus.running:
					this.status.Running = true;
					this.status.Sampling = true;
					break;
				case BufferStatus.stopped:
					this.status.Running = false;
					this.status.Sampling = false;
					break;
				case BufferStatus.error:
				case BufferStatus.unknown:
					this.status.Running = false;
					this.status.Sampling = false;
					break;
			}
		}

		/// <summary>
		/// Under writeLock, saves the cache settings, then writes Sample Time, plus Channels
		/// Enabled, Module Configuration and Watchdog Configuration only when they differ from the
		/// driver's current values, all in one write call. Returns false without a driver or when
		/// any step throws, and true once the write call completes.
		/// </summary>
		public override bool SaveSettings()
		{
			lock (writeLock)
			{
				try
				{
					if (Driver == null)
					{
						return false;
					}

					SaveCacheSettings();
					var driverSettings = new List<ISetting>();
					var modConfigSetting = Driver.GetSetting("Module Configuration");
					var channelsEnabledSetting = Driver.GetSetting("Channels Enabled");
					var wdConfigSetting = Driver.GetSetting("Watchdog Configuration");

					var sampleTimeSetting = Driver.GetSetting("Sample Time");
					// Whole seconds as a TimeSpan, e.g. SampleTime 30 becomes 00:00:30; a null or
					// zero sample time leaves the driver's value as it is.
					sampleTimeSetting.Data = settings.SampleTime != null && settings.SampleTime >= 1 ? new TimeSpan(0, 0, (int)settings.SampleTime) : sampleTimeSetting.Data;

					driverSettings.Add(sampleTimeSetting);

					var channelsEnabled = channelsEnabledSetting.Data as IBitmap;
					var didSomethingChange = false;
					const string lineNameSchema = "{0} Line {1}";
					foreach (ChannelSettings cs in structure.Channels)
					{
						var lineNumberSetting = cs.ExtendedChannelSettings.FirstOrDefault(es => es.Name == "Line Number");
						if (lineNumberSetting != null)
						{
							var lineName = string.Format(lineNameSchema, cs.ChannelType, ((int)lineNumberSetting.Data).ToString("000"));
							var option = channelsEnabled.Options.FirstOrDefault(o => o.Key.Equals(lineName));
							if (!option.Equals(default(KeyValuePair<string, int>)) && channelsEnabled.OptionEnabled(option.Key) != cs.Enabled)
							{
								channelsEnabled.SetOption(option.Key, cs.Enabled);
								didSomethingChange = true;
							}
						}
					}
					if (didSomethingChange)
					{
						driverSettings.Add(channelsEnabledSetting);
					}
					var currentModuleConfig = modConfigSetting.Data as IModuleConfiguration;
					// Configurations are compared by their ToString text, so only a changed text
					// causes a write.
					if (currentModuleConfig != null && !currentModuleConfig.ToString().Equals(moduleConfig.ToString()))
					{
						modConfigSetting.Data = moduleConfig;
						driverSettings.Add(modConfigSetting);
					}


					var currentWdConfig = wdConfigSetting.Data as IWatchdogConfiguration;
					if (wdConfigSetting != null && !currentWdConfig.ToString().Equals(watchdogConfig.ToString()))
					{
						wdConfigSetting.Data = watchdogConfig;
						driverSettings.Add(wdConfigSetting);
					}

					this.TalkToInstrument(() => this.Driver.Write(driverSettings));

					return true;
				}
				catch (Exception)
				{
					return false;
				}
			}
		}

		/// <summary>
		/// Skipped while the module is not communicating. The clock is reread when it was never
		/// read or the last read is 30 minutes old, and read errors are ignored. A drift of 60 s or
		/// more, or a change in the local UTC offset, updates the clock at once; a drift of 10 s or
		/// more schedules a deferred update when none is pending.
		/// </summary>
		protected virtual void CheckInstrumentClock()
		{
			if (!status.Communicating)
			{
				return;
			}

			try
			{
				if (!this.clockLastChecked.HasValue || Math.Abs((DateTimeOffset.Now - this.clockLastChecked.Value).TotalMinutes) >= 30)
				{
					this.LoadRealTimeClock();
				}
			}
			catch (Exception)
			{
				 
			}


			lock (timerLock)
			{
				if (Math.Abs(this.instrumentClockOffset) >= instrumentClockOffsetMax * instrumentClockInstantUpdateMultiplier || 
					(this.clockLastChecked.HasValue && DateTimeOffset.Now.Offset != this.clockLastChecked.Value.Offset))
				{
					// Called directly on this thread while timerLock is held; the handler takes
					// timerLock again in its finally, which the reentrant lock allows.
					this.UpdateClockEvent(null, null);
				}
				//If the timer is not enabled and the clock offset is past the tolerance, start the update timer.
				else if (!clockUpdateTimer.Enabled && Math.Abs(this.instrumentClockOffset) >= instrumentClockOffsetMax)
				{
					// Smaller drifts above 10 s are deferred until ClockUpdateTime today. If that
					// time has already passed today, the same time on the next day is used.
					double interval = (DateTimeOffset.Now.Date + this.ClockUpdateTime - DateTimeOffset.Now.DateTime).TotalMilliseconds;
					// For example, with ClockUpdateTime 02:00 and the check at 14:00, the
					// difference is −12 h, so 24 h is added and the timer fires after 12 h.
					if (interval <= 0)
					{
						interval += TimeSpan.FromDays(1).TotalMilliseconds;
					}
					clockUpdateTimer.Interval = interval;
					clockUpdateTimer.Start();
				}
			}
		}

		/// <summary>
		/// Reads the module clock and stores the drift in seconds as local time minus module time,
		/// so a module at 12:00:00 read at 12:00:15 local gives +15. When no clock comes back,
		/// clockLastChecked becomes null, which makes the next check read again, and the previous
		/// drift is kept.
		/// </summary>
		protected virtual void LoadRealTimeClock()
		{
			ISetting clockSetting = this.TalkToInstrument<ISetting>(() => this.Driver.Read("Clock"));

			DateTimeOffset? instrumentClock = clockSetting == null || clockSetting.Data == null ? null : (DateTimeOffset?) clockSetting.Data;
			DateTimeOffset currentTime = DateTimeOffset.Now;

			if (instrumentClock == null)
			{
				this.clockLastChecked = (DateTimeOffset?)null;
				return;
			}
			this.clockLastChecked = currentTime;
			this.instrumentClockOffset = (currentTime - instrumentClock)?.TotalSeconds ?? 0;
		}

        /// <summary>
        /// Under writeLock, lets the driver set the clock when no time is given, and sets the given
        /// time otherwise. Success needs a returned time whose DateTime is not defaultUnixTime;
        /// that time is stored in clockLastUpdated.
        /// </summary>
        public override bool UpdateClock(DateTimeOffset? time = null)
        {
            lock (writeLock)
            {
                DateTimeOffset? result = null;
                if (time == null)
                {
                    result = this.TalkToInstrument(() => this.Driver.UpdateClock());
                }
                else
                {
                    result = this.TalkToInstrument(() => this.Driver.SetClock(time.Value));
                }

                if (result != null && result.Value.DateTime != defaultUnixTime)
                {

                    this.clockLastUpdated = result;
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

		/// <summary>
		/// Update clock event.
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="args">Arguments.</param>
		protected void UpdateClockEvent(object sender, ElapsedEventArgs args)
		{
			// The clock is reread only after a successful update, so instrumentClockOffset
			// reflects the correction. Failures are logged, and the finally clears Enabled so
			// CheckInstrumentClock can schedule the next update.
			try
			{
				if (UpdateClock())
				{
					this.LoadRealTimeClock();
				}
			}
			catch (Exception exception)
			{
				string response = string.Format("Warning: Update Clock Event Exception: An error happened while trying to automatically update the clock for the device at location \"{1}\".\r\n{0}", exception, this.settings.Location);
				this.logger.Log(response, LogType.File);
			}
			finally
			{
				lock (timerLock)
				{
					this.clockUpdateTimer.Enabled = false;
				}
			}
		}

		/// <summary>
		/// Returns milliseconds. Normal scans aim at the next record: the period is HoldTime +
		/// SampleTime seconds, and the elapsed time since lastSample is corrected by the clock
		/// drift. For example, with period 30 s, a record 10 s ago and a drift of 2 s, the result
		/// is (30 − 8) × 1000 = 22000. A result below 1000 ms or above the period falls back to a
		/// quarter period with a floor of 1000 ms, e.g. 7500 for a 30 s period.
		/// </summary>
		protected override int GetScanInterval(DateTimeOffset? lastSample = null, ScanType scanType = ScanType.Unknown)
		{	
			int retry = scanMinimum;
			switch (scanType)
			{
				case ScanType.Normal:
					DateTimeOffset now = DateTimeOffset.Now;
					// A null lastSample counts as now, so the elapsed time is zero.
					DateTimeOffset dateTimeOffset = lastSample != null ? lastSample ?? now : now;
					double interval = (now - dateTimeOffset).TotalSeconds;
					double scanInterval = (double)(settings.HoldTime.Value + settings.SampleTime.Value);

                    retry = (int)(((scanInterval - (interval - this.instrumentClockOffset)) * 1000));
                    scanInterval = scanInterval * 1000;

                    if (retry < this.scanMinimum || retry > scanInterval)
					{
						int newInterval = (int)(scanInterval / 4);
						retry = newInterval < this.scanMinimum ? this.scanMinimum : newInterval;
					}
					break;
				case ScanType.Missing:
				case ScanType.Retry:
					retry = this.scanMinimum;
					break;
				case ScanType.Unknown:
					// A quarter of the period with no floor, so SampleTime 2 and HoldTime 0 give
					// 500 ms.
					retry = (int)((this.settings.HoldTime.Value + this.settings.SampleTime.Value) * 1000 / 4);
					break;
			}
			return retry;
		}

		public override bool ProcessCommand(string command, IEnumerable<KeyValuePair<string, string>> settings)
		{
			if (this.Driver == null)
			{
				return false;
			}

			// The task checks the token between steps and ranges and then exits; later downloads
			// create a new source and task.
			if (command.Equals("Stop Data Buffer Download", StringComparison.InvariantCultureIgnoreCase))
            {
                dataBufferCancellationToken.Cancel();
                return true;
            }

			return base.ProcessCommand(command, settings);
		}

        /// <summary>
        /// Turns one buffered read into a device record. All samples are grouped by channel number
        /// and type. Each group that matches an enabled channel by type and Line Number gets an
        /// aggregated value, an alarm check and a ChannelRecord. The record takes its timestamp and
        /// sample time from the first sample of the first list, and the result is null when no
        /// group matches an enabled channel.
        /// </summary>
        protected IDeviceRecord ProcessBufferedSamples(List<IList<ISample>> bufferSubSamplesList)
        {
            if (bufferSubSamplesList.Count < 1)
            {
                return null;
            }
            var sampleGroups = bufferSubSamplesList.SelectMany(sl => sl).GroupBy(sl => new {sl.ChannelNumber, sl.ChannelType}).Select(s => new { sampleGroup = new { s.Key.ChannelNumber, s.Key.ChannelType }, Samples = s.ToArray() }).ToArray();
            DeviceRecord response = null;

            for (int index = 0; index < sampleGroups.Count(); index++)
            {
                var sampleGroup = sampleGroups[index];
				ChannelSettings channelSettings = this.Structure.Channels.FirstOrDefault(c => c.ChannelType == sampleGroup.sampleGroup.ChannelType &&
																		   					   c.ExtendedChannelSettings.Any(es => es.Name.Equals("Line Number") && es.Data.Equals(sampleGroup.sampleGroup.ChannelNumber)) &&
																		                       c.Enabled);
                if (channelSettings != null)
                {
                    if (response == null)
                    {
                        response = new DeviceRecord() { InstrumentSettings = this.settings, InstrumentStatus = this.status };
                    }

                    double value = this.CalculateSampleValue(channelSettings.Id, sampleGroup.sampleGroup.ChannelType, sampleGroup.Samples);
                    List<string> alarms = this.ProcessAlarms(channelSettings.Id, sampleGroup.sampleGroup.ChannelType, value);

                    if (response.TimeStamp == null)
                    {
                        response.TimeStamp = bufferSubSamplesList.FirstOrDefault()[0].Timestamp;
                        response.Location = settings.Location;
                        response.SampleTime = bufferSubSamplesList.FirstOrDefault()[0].SampleTime;
                    }
					ChannelRecord channelRecord = new ChannelRecord() 
					{
						Id = channelSettings.Id,
						ChannelType = sampleGroup.sampleGroup.ChannelType,
						AlarmStatus = alarms.Any().ToString(),
						Value = value.ToString(),
						Settings = channelSettings,
                        Label = channelSettings.Label,
						FaultList = alarms
					};

                    response.Channels.Add(channelRecord);
                }
            }

            return response;
        }

		/// <summary>
		/// Under timerLock, stops the timer, initializes when needed, and runs ReadData on the
		/// driver's high-priority queue, waiting up to 15 s. A complete set of sub-samples becomes
		/// a sent record and sets the next scan time; partial sets only run communication alarms
		/// per sample. Empty reads are retried as missing up to three times. Gateway and timeout
		/// exceptions are logged and leave scanTimer stopped in this method.
		/// </summary>
		protected override void Scan(object sender, ElapsedEventArgs args)
		{
			lock (timerLock)
			{
				scanTimer.Stop();

				try
				{
					if (!status.Initialized)
					{
						status.Initialized = Initialize();
					}

					IList<ISample> samples = null;
					Exception tempException = null;

					lock (sampleLock)
					{
						int timeout = 15000;
						Driver.ConnectionHighPriorityEnQueue(new QueueItem(() =>
						{
							try
							{
								samples = ReadData();
							}
							catch (Exception ex)
							{
								tempException = ex;
								samples = null;
							}
							finally
							{
								lock (sampleLock)
								{
									Monitor.PulseAll(sampleLock);
								}
							}
						}, timeout));

						Monitor.Wait(sampleLock, timeout);
					}

					if (tempException != null)
					{
						throw tempException;
					}

					if (samples == null || samples.Count < 1)
					{
                        // The first three empty reads in a row are handled as missing; after that
                        // a running module goes back to the normal schedule, and a stopped one
                        // resets the count.
                        if (scanRetry < 3)
                        {
                            scanRetry++;
                            this.ProcessScanState(ScanState.Missing);
                        }
                        else
                        {
                            if (status.Running)
                            {
                                //Increase scan retry count.
                                scanRetry++;
                                this.ProcessScanState(ScanState.Normal);
                            }
                            else
                            {
                                scanRetry = 0;
                            }
                        }
					}
					else
					{
						scanRetry = 0;
						subSampleList.Add(samples);
						// Once the last expected sub-sample has arrived, the record is built from
						// everything in subSampleList.
						if (SubSamples <= (this.subSampleIndex + 1))
						{
							this.settings.LastSampleTime = samples[0].Timestamp;
							scanTimer.Interval = (int)this.GetScanInterval(settings.LastSampleTime, ScanType.Normal);
							
							// For example, a last sample at 12:00:00 with SampleTime 30 and
							// HoldTime 0 gives a NextSampleTime of 12:00:30.
							settings.NextSampleTime = settings.LastSampleTime.Value.AddSeconds((double)((uint)settings.SampleTime + (uint)settings.HoldTime));
							IDeviceRecord response = ProcessSamples();
							if (response != null)
							{
								CurrentRecordTimestamp = response.TimeStamp;
								this.SendSample(response);
							}
						}
						else
						{
							foreach (ISample sample in samples)
							{
								var channel = this.structure.Channels.FirstOrDefault(c => c.ChannelType == sample.ChannelType &&
															c.ExtendedChannelSettings.Any(es => es.Name == "Line Number" && es.Data.Equals(sample.ChannelNumber)));
								if (channel != null)
								{
									// Each sample is checked alone, with the last argument true,
									// so alarms can be raised before the full set of sub-samples
									// is collected.
									var commSample = this.CalculateSampleValue(channel.Id, channel.ChannelType, new ISample[] { sample });
									this.ProcessAlarms(channel.Id, channel.ChannelType, commSample, true);
								}
							}
						}
						ProcessScanState(ScanState.Normal);
					}
				}
				catch (ModbusGatewayTargetException e)
				{
					logger.Log(string.Format("Warning: Instrument Scan Exception: The modbus gateway could not communicate with the instrument.\r\n{0}", e), LogType.File);
				}
				catch (TimeoutException e)
				{
					logger.Log(string.Format("Warning: Instrument Scan Exception: Could not open the socket.\r\n{0}", e), LogType.File);
				}
				catch (Exception ex)
				{
					// Only the first five general failures restart the timer, at the Unknown
					// interval of a quarter period; after that scanning stays stopped here.
					if (scanRetry++ < 5)
					{
						scanTimer.Interval = (int)this.GetScanInterval(settings.LastSampleTime);
						scanTimer.Start();
					}
					logger.Log(string.Format("Warning: Instrument Scan Exception:\r\n{0}", ex), LogType.File);
				}
			}
		}

		/// <summary>
		/// Builds a device record from the sub-samples collected by Scan, grouped and matched to
		/// enabled channels as in ProcessBufferedSamples. Its timestamp and sample time come from
		/// the first sample of the first collected scan, and the result is null when nothing was
		/// collected or nothing matched.
		/// </summary>
		protected override IDeviceRecord ProcessSamples()
		{
			if (subSampleList.Count < 1)
			{
				return null;
			}

			var sampleGroups = subSampleList.SelectMany(sl => sl).GroupBy(sl => new { sl.ChannelNumber, sl.ChannelType }).Select(s => new { sampleGroup = new { s.Key.ChannelNumber, s.Key.ChannelType }, Samples = s.ToArray() }).ToArray();
			DeviceRecord response = null;

			for (int index = 0; index < sampleGroups.Count(); index++)
			{
				var sampleGroup = sampleGroups[index];
				ChannelSettings channelSettings = this.Structure.Channels.FirstOrDefault(c => c.ChannelType == sampleGroup.sampleGroup.ChannelType &&
																		   					   c.ExtendedChannelSettings.Any(es => es.Name.Equals("Line Number") && es.Data.Equals(sampleGroup.sampleGroup.ChannelNumber)) &&
																		                       c.Enabled);
				if (channelSettings != null)
				{
					if (response == null)
					{
						response = new DeviceRecord() { InstrumentSettings = this.settings, InstrumentStatus = this.status };
					}

					double value = this.CalculateSampleValue(channelSettings.Id, sampleGroup.sampleGroup.ChannelType, sampleGroup.Samples);
					List<string> alarms = this.ProcessAlarms(channelSettings.Id, sampleGroup.sampleGroup.ChannelType, value);

					if (response.TimeStamp == null)
					{
						response.TimeStamp = subSampleList.FirstOrDefault()[0].Timestamp;
						response.Location = settings.Location;
						response.SampleTime = subSampleList.FirstOrDefault()[0].SampleTime;
					}
					ChannelRecord channelRecord = new ChannelRecord()
					{
						Id = channelSettings.Id,
						ChannelType = sampleGroup.sampleGroup.ChannelType,
						AlarmStatus = alarms.Any().ToString(),
						Value = value.ToString(),
						Settings = channelSettings,
                        Label = channelSettings.Label,
						FaultList = alarms
					};

					response.Channels.Add(channelRecord);
				}
			}

			return response;
		}

		/// <summary>
		/// Aggregates the samples by AggregateType, average, minimum or maximum, with 0 for any
		/// other type; for example, readings 2.0 and 4.0 average to 3.0. The value then goes
		/// through DataUtility with the channel's data configuration and is scaled for the channel.
		/// </summary>
		protected override double CalculateSampleValue(int channelId, string channelType, IEnumerable<ISample> samples)
		{
			double rawValue = 0;
            switch (AggregateType)
			{
				case AggregateType.Average:
					rawValue = samples.Sum(s => (double)s.Data) / samples.Count();
					break;
				case AggregateType.Minimum:
					rawValue = samples.Min(s => (double)s.Data);
					break;
				case AggregateType.Maximum:
					rawValue = samples.Max(s => (double)s.Data);
					break;
			}

			var dataUtility = new DataUtility();
			int channelIndex = this.GetChannelIndex(channelId);
			rawValue = dataUtility.CalculateInputValue(rawValue, (this.GetChannelDataConfiguration(channelIndex)));

			return this.ScaleValue(channelId, channelType, rawValue);
		}
		
		/// <summary>
		/// Channel ids start at 1, so id 3 maps to index 2; an id below 1 throws.
		/// </summary>
		private int GetChannelIndex(int channelId)
		{
			if (channelId < 1)
			{
				throw new Exception("Invalid Channel ID");
			}
			return channelId - 1;
		}

		/// <summary>
		/// Names and expected types of the settings LoadSettings reads in one call. Pass-through
		/// delegates return their argument; the others store a non-null argument in their field and
		/// return the field.
		/// </summary>
		protected override IList<KeyValuePair<string, KeyValuePair<Type, Func<object, object>>>> GetSettingList()
		{
			return new List<KeyValuePair<string, KeyValuePair<Type, Func<object, object>>>>()
			{
				new KeyValuePair<string, KeyValuePair<Type, Func<object, object>>>("Module Configuration", new KeyValuePair<Type, Func<object, object>>(typeof(ModuleConfiguration), s => s)),
				new KeyValuePair<string, KeyValuePair<Type, Func<object, object>>>("Watchdog Configuration", new KeyValuePair<Type, Func<object, object>>(typeof(WatchdogConfiguration), s =>
				{
					if (s != null)
					{
						watchdogConfig = s as WatchdogConfiguration;
					}
					return watchdogConfig;
				})),
				new KeyValuePair<string, KeyValuePair<Type, Func<object, object>>>("Module Name", new KeyValuePair<Type, Func<object, object>>(typeof(string), s =>
				{
					if (s != null)
					{
						moduleName = s as string;
					}
					return moduleName;
				})),
				new KeyValuePair<string, KeyValuePair<Type, Func<object, object>>>("Firmware Version", new KeyValuePair<Type, Func<object, object>>(typeof(string), s =>
				{
					if (s != null)
					{
						settings.FirmwareVersion = s as string;
					}
					return settings.FirmwareVersion;
				})),
				new KeyValuePair<string, KeyValuePair<Type, Func<object, object>>>("Buffer Command", new KeyValuePair<Type, Func<object, object>>(typeof(ushort), s => s)),
				new KeyValuePair<string, KeyValuePair<Type, Func<object, object>>>("Buffer Status", new KeyValuePair<Type, Func<object, object>>(typeof(uint), s => s)),
				new KeyValuePair<string, KeyValuePair<Type, Func<object, object>>>("Buffer Overwriting Mode", new KeyValuePair<Type, Func<object, object>>(typeof(ushort), s => s)),
				new KeyValuePair<string, KeyValuePair<Type, Func<object, object>>>("Channel Data Configuration", new KeyValuePair<Type, Func<object, object>>(typeof(Dictionary<int, DataConfiguration>), s =>
				{
					if (s != null)
					{
						channelDataConfigurations = s as Dictionary<int, IDataConfiguration>;
					}
					return channelDataConfigurations;
				})),
			};
		}
		#endregion Methods
	}
}
