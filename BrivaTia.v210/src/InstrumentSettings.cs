/*
 * Gathers an instrument's configuration groups, a name and the name of its current configuration
 * into one bindable, JSON-serializable object. The groups cover authentication, protocol, output,
 * audio, display, date and time, zero count, timeout, sampling and channels. Three properties are
 * typed as interfaces and carry a Newtonsoft.Json converter attribute naming the concrete class to
 * build when reading JSON. Every setter skips unchanged values, then stores the new one and
 * reports the property name with its before and after values through OnPropertyChanged, which
 * routes the PropertyChanged raise through PropertyChangedNotificationInterceptor. Groups are held
 * by reference, so edits made inside a group object do not pass through these setters.
 */
#region using

using BrivaTia.Helper;
using BrivaTia.v200;
using BrivaTia.v200.Concretes;
using Newtonsoft.Json;
using System;
using System.ComponentModel;

#endregion

namespace BrivaTia.v210.Concretes
{
    public class InstrumentSettings : IInstrumentSettingsBase, INotifyPropertyChanged
    {
        #region Member Variables

        /// <summary>
        /// Interface-typed groups rely on the JsonConverter attributes on their properties when
        /// they are read from JSON.
        /// </summary>
        private IAuthenticationParam _authenticationParam;
        private ProtocolParam _protocolParam;
        private IInstrumentSettingsOutputParam _outputParams;
        private AudioParam _audioParam;
        private DisplayParam _displayParam;
        private DateTimeParam _dateTimeParam;
        private ZeroCountParam _zeroCountParam;
        private TimeoutParam _timeoutParam;
        private ISamplingParam _samplingParam;
        private ChannelParamGlobal _channelParam;
        private string _instrumentName;
        private string _currentConfig;

        #endregion

        #region IInstrumentSettingsBase

        /// <summary>
        /// Newtonsoft.Json cannot create an instance of an interface on its own. The attribute
        /// hands this property to JsonInterfaceConverter with the v210 AuthenticationParam as its
        /// type argument, while the other two converters name v200 classes.
        /// </summary>
        [JsonConverter(typeof(JsonInterfaceConverter<Concretes.AuthenticationParam>))]
        public IAuthenticationParam authenticationParam
        {
            get => _authenticationParam;
            set
            {
                // object.Equals handles null on either side and, unless the group type overrides
                // Equals, compares references, so assigning a different instance with identical
                // contents still notifies.
                if (Equals(_authenticationParam, value)) return;
                var before = authenticationParam;
                _authenticationParam = value;
                var after = authenticationParam;
                OnPropertyChanged(nameof(authenticationParam), before, after);
            }
        }
        public ProtocolParam protocolParam
        {
            get => _protocolParam;
            set
            {
                if (Equals(_protocolParam, value)) return;
                var before = protocolParam;
                _protocolParam = value;
                var after = protocolParam;
                OnPropertyChanged(nameof(protocolParam), before, after);
            }
        }

        /// <summary>
        /// The property is named outputParam while its field is _outputParams; the converter is
        /// given the v200 InstrumentSettingsOutputParam as the concrete type.
        /// </summary>
        [JsonConverter(typeof(JsonInterfaceConverter<BrivaTia.v200.Concretes.InstrumentSettingsOutputParam>))]
        public IInstrumentSettingsOutputParam outputParam
        {
            get => _outputParams;
            set
            {
                if (Equals(_outputParams, value)) return;
                var before = outputParam;
                _outputParams = value;
                var after = outputParam;
                OnPropertyChanged(nameof(outputParam), before, after);
            }
        }
        public AudioParam audioParam
        {
            get => _audioParam;
            set
            {
                if (Equals(_audioParam, value)) return;
                var before = audioParam;
                _audioParam = value;
                var after = audioParam;
                OnPropertyChanged(nameof(audioParam), before, after);
            }
        }
        public DisplayParam displayParam
        {
            get => _displayParam;
            set
            {
                if (Equals(_displayParam, value)) return;
                var before = displayParam;
                _displayParam = value;
                var after = displayParam;
                OnPropertyChanged(nameof(displayParam), before, after);
            }
        }
        public DateTimeParam dateTimeParam
        {
            get => _dateTimeParam;
            set
            {
                if (Equals(_dateTimeParam, value)) return;
                var before = dateTimeParam;
                _dateTimeParam = value;
                var after = dateTimeParam;
                OnPropertyChanged(nameof(dateTimeParam), before, after);
            }
        }
        public ZeroCountParam zeroCountParam
        {
            get => _zeroCountParam;
            set
            {
                if (Equals(_zeroCountParam, value)) return;
                var before = zeroCountParam;
                _zeroCountParam = value;
                var after = zeroCountParam;
                OnPropertyChanged(nameof(zeroCountParam), before, after);
            }
        }
        public TimeoutParam timeoutParam
        {
            get => _timeoutParam;
            set
            {
                if (Equals(_timeoutParam, value)) return;
                var before = timeoutParam;
                _timeoutParam = value;
                var after = timeoutParam;
                OnPropertyChanged(nameof(timeoutParam), before, after);
            }
        }

        /// <summary>
        /// Sampling settings are likewise read into the v200 SamplingParam through the interface
        /// converter.
        /// </summary>
        [JsonConverter(typeof(JsonInterfaceConverter<BrivaTia.v200.Concretes.SamplingParam>))]
        public ISamplingParam samplingParam
        {
            get => _samplingParam;
            set
            {
                if (Equals(_samplingParam, value)) return;
                var before = samplingParam;
                _samplingParam = value;
                var after = samplingParam;
                OnPropertyChanged(nameof(samplingParam), before, after);
            }
        }

        public ChannelParamGlobal channelParam
        {
            get => _channelParam;
            set
            {
                if (Equals(_channelParam, value)) return;
                var before = channelParam;
                _channelParam = value;
                var after = channelParam;
                OnPropertyChanged(nameof(channelParam), before, after);
            }
        }

        /// <summary>
        /// The instrument's system name
        /// </summary>
        public string instrumentName
        {
            get => _instrumentName;
            set
            {
                // Ordinal comparison is case-sensitive, so changing "Abc" to "ABC" notifies, while
                // null to null does not.
                if (string.Equals(_instrumentName, value, StringComparison.Ordinal)) return;
                var before = instrumentName;
                _instrumentName = value;
                var after = instrumentName;
                OnPropertyChanged(nameof(instrumentName), before, after);
            }
        }

        /// <summary>
        /// The instrument's current configuration
        /// </summary>
        public string currentConfig
        {
            get => _currentConfig;
            set
            {
                // Under the same ordinal rule, null and an empty string count as different values,
                // so switching between them notifies.
                if (string.Equals(_currentConfig, value, StringComparison.Ordinal)) return;
                var before = currentConfig;
                _currentConfig = value;
                var after = currentConfig;
                OnPropertyChanged(nameof(currentConfig), before, after);
            }
        }

        #endregion

        /// <summary>
        /// Listeners are reached only through the callback that OnPropertyChanged passes to the
        /// interceptor.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        protected void NotifyPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// before and after arrive as objects; for the group properties they are references to the
        /// old and new instances, not copies.
        /// </summary>
        protected void OnPropertyChanged(string propertyName, object before, object after)
        {
            PropertyChangedNotificationInterceptor.Intercept(this, () => NotifyPropertyChanged(propertyName), propertyName, before, after);
        }
    }
}
