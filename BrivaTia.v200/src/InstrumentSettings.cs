/*
 * Groups an instrument's settings as separate section objects plus a name and a
 * current-configuration string. Each property follows the same pattern: it skips unchanged values,
 * captures the old and new values, and passes them with the property name to OnPropertyChanged.
 * OnPropertyChanged forwards them to the shared interceptor together with a callback that raises
 * PropertyChanged. Three sections are typed by interface and carry a Json.NET converter naming a
 * concrete class; the rest are concrete types. There is no constructor, so every section starts
 * null until it is assigned or deserialized.
 */
using System.ComponentModel;
using Newtonsoft.Json;
using BrivaTia.Helper;

namespace BrivaTia.v200.Concretes
{
    public class InstrumentSettings : IInstrumentSettingsBase, INotifyPropertyChanged
    {
        /// <summary>
        /// This property is typed as an interface, which Json.NET cannot instantiate on its own.
        /// The converter attribute below takes the concrete AuthenticationParam as its type
        /// argument, the usual way to let deserialization build this value.
        /// </summary>
        private IAuthenticationParam _authenticationParam;
        [JsonConverter(typeof(JsonInterfaceConverter<AuthenticationParam>))]
        public IAuthenticationParam authenticationParam
        {
            get { return _authenticationParam; }
            set
            {
                // Static Equals first checks reference identity and null, then calls the section's
                // own Equals override if it has one. Without an override only the same instance
                // counts as unchanged, so assigning an equal-looking copy still notifies.
                if (Equals(_authenticationParam, value))
                    return;

                // Both values are read through the getter rather than the field. before is
                // therefore the previous section object, or null the first time, and after is the
                // one just stored; both go on to the interceptor.
                object before = this.authenticationParam;
                _authenticationParam = value;
                object after = this.authenticationParam;

                this.OnPropertyChanged(nameof(authenticationParam), before, after);
            }
        }

        private ProtocolParam _protocolParam;
        public ProtocolParam protocolParam
        {
            get { return _protocolParam; }
            set
            {
                if (Equals(_protocolParam, value))
                    return;

                object before = this.protocolParam;
                _protocolParam = value;
                object after = this.protocolParam;

                this.OnPropertyChanged(nameof(protocolParam), before, after);
            }
        }

        private IInstrumentSettingsOutputParam _outputParam;
        /// <summary>
        /// Follows the same converter pattern as authenticationParam, with
        /// InstrumentSettingsOutputParam as the concrete type.
        /// </summary>
        [JsonConverter(typeof(JsonInterfaceConverter<InstrumentSettingsOutputParam>))]
        public IInstrumentSettingsOutputParam outputParam
        {
            get { return _outputParam; }
            set
            {
                if (Equals(_outputParam, value))
                    return;

                object before = this.outputParam;
                _outputParam = value;
                object after = this.outputParam;

                this.OnPropertyChanged(nameof(outputParam), before, after);
            }
        }

        private AudioParam _audioParam;
        public AudioParam audioParam
        {
            get { return _audioParam; }
            set
            {
                if (Equals(_audioParam, value))
                    return;

                object before = this.audioParam;
                _audioParam = value;
                object after = this.audioParam;

                this.OnPropertyChanged(nameof(audioParam), before, after);
            }
        }

        private DisplayParam _displayParam;
        public DisplayParam displayParam
        {
            get { return _displayParam; }
            set
            {
                if (Equals(_displayParam, value))
                    return;

                object before = this.displayParam;
                _displayParam = value;
                object after = this.displayParam;

                this.OnPropertyChanged(nameof(displayParam), before, after);
            }
        }

        private DateTimeParam _dateTimeParam;
        public DateTimeParam dateTimeParam
        {
            get { return _dateTimeParam; }
            set
            {
                if (Equals(_dateTimeParam, value))
                    return;

                object before = this.dateTimeParam;
                _dateTimeParam = value;
                object after = this.dateTimeParam;

                this.OnPropertyChanged(nameof(dateTimeParam), before, after);
            }
        }

        private ZeroCountParam _zeroCountParam;
        public ZeroCountParam zeroCountParam
        {
            get { return _zeroCountParam; }
            set
            {
                if (Equals(_zeroCountParam, value))
                    return;

                object before = this.zeroCountParam;
                _zeroCountParam = value;
                object after = this.zeroCountParam;

                this.OnPropertyChanged(nameof(zeroCountParam), before, after);
            }
        }

        private TimeoutParam _timeoutParam;
        public TimeoutParam timeoutParam
        {
            get { return _timeoutParam; }
            set
            {
                if (Equals(_timeoutParam, value))
                    return;

                object before = this.timeoutParam;
                _timeoutParam = value;
                object after = this.timeoutParam;

                this.OnPropertyChanged(nameof(timeoutParam), before, after);
            }
        }

        private ISamplingParam _samplingParam;
        /// <summary>
        /// Interface-typed like authenticationParam; the converter names SamplingParam, the class
        /// in this namespace that implements ISamplingParam.
        /// </summary>
        [JsonConverter(typeof(JsonInterfaceConverter<SamplingParam>))]
        public ISamplingParam samplingParam
        {
            get { return _samplingParam; }
            set
            {
                if (Equals(_samplingParam, value))
                    return;

                object before = this.samplingParam;
                _samplingParam = value;
                object after = this.samplingParam;

                this.OnPropertyChanged(nameof(samplingParam), before, after);
            }
        }

        /// <summary>
        /// Changes inside the ChannelParamGlobal raise that object's own PropertyChanged, not this
        /// class's. This one fires only when the whole section is swapped for a different instance.
        /// </summary>
        private ChannelParamGlobal _channelParam;
        public ChannelParamGlobal channelParam
        {
            get { return _channelParam; }
            set
            {
                if (Equals(_channelParam, value))
                    return;

                object before = this.channelParam;
                _channelParam = value;
                object after = this.channelParam;

                this.OnPropertyChanged(nameof(channelParam), before, after);
            }
        }

        private string _instrumentName;
        public string instrumentName
        {
            get { return _instrumentName; }
            set
            {
                if (string.Equals(_instrumentName, value))
                    return;

                object before = this.instrumentName;
                _instrumentName = value;
                object after = this.instrumentName;

                this.OnPropertyChanged(nameof(instrumentName), before, after);
            }
        }

        private string _currentConfig;
        public string currentConfig
        {
            get { return _currentConfig; }
            set
            {
                // string.Equals(a, b) compares ordinally and case-sensitively, so two names
                // differing only in letter case count as different configurations and notify.
                if (string.Equals(_currentConfig, value))
                    return;

                object before = this.currentConfig;
                _currentConfig = value;
                object after = this.currentConfig;

                this.OnPropertyChanged(nameof(currentConfig), before, after);
            }
        }

        /// <summary>
        /// The attribute targets the event's backing delegate field, which keeps subscribers out of
        /// binary serialization of the settings.
        /// </summary>
        [field: System.NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged;
		protected void NotifyPropertyChanged(string propertyName) {
			// Copying the delegate to a local before the null check stops a listener that
			// unsubscribes on another thread, between the check and the call, from causing a null
			// dereference.
			PropertyChangedEventHandler handler = this.PropertyChanged;
			if (handler != null) {
				handler(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		/// <summary>
		/// This method does not raise the event itself. It hands the interceptor the sender, a
		/// deferred call to NotifyPropertyChanged, the property name and both values, so whether
		/// and when listeners hear of the change rests with the interceptor.
		/// </summary>
		protected void OnPropertyChanged(string propertyName, object before, object after) {
            BrivaTia.Helper.PropertyChangedNotificationInterceptor.Intercept(
                this,
                () => this.NotifyPropertyChanged(propertyName),
                propertyName,
                before,
                after);
		}
	}
}
