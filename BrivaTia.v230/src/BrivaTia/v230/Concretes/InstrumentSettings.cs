/*
 * Holds the instrument's configurable settings, from authentication and protocol through audit
 * trail and network printer, plus its name and current configuration, as one object that
 * Newtonsoft.Json reads and writes and that reports changes through PropertyChanged. Three
 * properties are typed by v200 interfaces, so each carries a JsonConverter attribute whose type
 * argument names one concrete class. The others use concrete types directly. Each setter skips
 * unchanged values, stores the new value and routes old and new values to
 * v230.PropertyChangedNotificationInterceptor together with a callback that raises
 * PropertyChanged.
 */
namespace BrivaTia.v230.Concretes
{
    using System;
    using System.ComponentModel;
    using Helper;
    using Newtonsoft.Json;
    using v200;
    using v200.Concretes;

    /// <summary>
    /// This Class contains all the configurable settings on the instrument, for direct use with the API.
    /// </summary>
    public class InstrumentSettings : IInstrumentSettingsBase, INotifyPropertyChanged
    {
        #region Properties

        /// <summary>
        /// Fields for authentication, output and sampling hold interface types, so code may assign
        /// any implementation. The converter attributes on their properties each name a single
        /// concrete class for JSON.
        /// </summary>
        private v200.Concretes.IAuthenticationParam _authenticationParam;
        private ProtocolParam _protocolParam;
        private v200.Concretes.IInstrumentSettingsOutputParam _outputParam;
        private AudioParam _audioParam;
        private DisplayParam _displayParam;
        private DateTimeParam _dateTimeParam;
        private ZeroCountParam _zeroCountParam;
        private TimeoutParam _timeoutParam;
        private v200.Concretes.ISamplingParam _samplingParam;
        private ChannelParamGlobal _channelParam;
        private AuditTrailParam _auditTrailParam;
        private NetworkPrinterParam _networkPrinterParam;
        private string _instrumentName;
        private string _currentConfig;

        /// <inheritdoc cref="IInstrumentSettingsBase.authenticationParam" />
        [JsonConverter(typeof(JsonInterfaceConverter<v210.Concretes.AuthenticationParam>))]
        public v200.Concretes.IAuthenticationParam authenticationParam
        {
            // The converter above names v210's AuthenticationParam, a class from a different
            // namespace than the v200 interface this property is declared with. Newtonsoft.Json
            // cannot create an interface instance on its own, so reading this property relies on
            // that converter.
            get => _authenticationParam;
            set
            {
                // Equals on an interface-typed value calls the runtime object's own Equals.
                // Whether a distinct but equal instance is skipped depends on the class actually
                // assigned.
                if (Equals(_authenticationParam, value))
                {
                    return;
                }

                var before = authenticationParam;
                _authenticationParam = value;
                var after = authenticationParam;
                OnPropertyChanged(nameof(authenticationParam), before, after);
            }
        }

        /// <inheritdoc cref="IInstrumentSettingsBase.protocolParam" />
        public ProtocolParam protocolParam
        {
            get => _protocolParam;
            set
            {
                if (Equals(_protocolParam, value))
                {
                    return;
                }

                var before = protocolParam;
                _protocolParam = value;
                var after = protocolParam;
                OnPropertyChanged(nameof(protocolParam), before, after);
            }
        }

        /// <inheritdoc cref="IInstrumentSettingsBase.outputParam" />
        [JsonConverter(typeof(JsonInterfaceConverter<InstrumentSettingsOutputParam>))]
        public v200.Concretes.IInstrumentSettingsOutputParam outputParam
        {
            // The converter here names InstrumentSettingsOutputParam, the same concrete type
            // Certification uses for its own outputParam.
            get => _outputParam;
            set
            {
                if (Equals(_outputParam, value))
                {
                    return;
                }

                var before = outputParam;
                _outputParam = value;
                var after = outputParam;
                OnPropertyChanged(nameof(outputParam), before, after);
            }
        }

        /// <inheritdoc cref="IInstrumentSettingsBase.audioParam" />
        public AudioParam audioParam
        {
            get => _audioParam;
            set
            {
                if (Equals(_audioParam, value))
                {
                    return;
                }

                var before = audioParam;
                _audioParam = value;
                var after = audioParam;
                OnPropertyChanged(nameof(audioParam), before, after);
            }
        }

        /// <inheritdoc cref="IInstrumentSettingsBase.displayParam" />
        public DisplayParam displayParam
        {
            get => _displayParam;
            set
            {
                if (Equals(_displayParam, value))
                {
                    return;
                }

                var before = displayParam;
                _displayParam = value;
                var after = displayParam;
                OnPropertyChanged(nameof(displayParam), before, after);
            }
        }

        /// <inheritdoc cref="IInstrumentSettingsBase.dateTimeParam" />
        public DateTimeParam dateTimeParam
        {
            get => _dateTimeParam;
            set
            {
                if (Equals(_dateTimeParam, value))
                {
                    return;
                }

                var before = dateTimeParam;
                _dateTimeParam = value;
                var after = dateTimeParam;
                OnPropertyChanged(nameof(dateTimeParam), before, after);
            }
        }

        /// <inheritdoc cref="IInstrumentSettingsBase.zeroCountParam" />
        public ZeroCountParam zeroCountParam
        {
            get => _zeroCountParam;
            set
            {
                // Static object.Equals skips null to null. A change from null to an object, or
                // back to null, always notifies.
                if (Equals(_zeroCountParam, value))
                {
                    return;
                }

                var before = zeroCountParam;
                _zeroCountParam = value;
                var after = zeroCountParam;
                OnPropertyChanged(nameof(zeroCountParam), before, after);
            }
        }

        /// <inheritdoc cref="IInstrumentSettingsBase.timeoutParam" />
        public TimeoutParam timeoutParam
        {
            get => _timeoutParam;
            set
            {
                if (Equals(_timeoutParam, value))
                {
                    return;
                }

                var before = timeoutParam;
                _timeoutParam = value;
                var after = timeoutParam;
                OnPropertyChanged(nameof(timeoutParam), before, after);
            }
        }

        /// <inheritdoc cref="IInstrumentSettingsBase.samplingParam" />
        [JsonConverter(typeof(JsonInterfaceConverter<v200.Concretes.SamplingParam>))]
        public v200.Concretes.ISamplingParam samplingParam
        {
            // Unlike authentication, this converter explicitly names the v200.Concretes
            // SamplingParam class.
            get => _samplingParam;
            set
            {
                if (Equals(_samplingParam, value))
                {
                    return;
                }

                var before = samplingParam;
                _samplingParam = value;
                var after = samplingParam;
                OnPropertyChanged(nameof(samplingParam), before, after);
            }
        }

        /// <inheritdoc cref="IInstrumentSettingsBase.channelParam" />
        public ChannelParamGlobal channelParam
        {
            // This property is a ChannelParamGlobal, a different type from the ChannelParam a
            // Certification holds.
            get => _channelParam;
            set
            {
                if (Equals(_channelParam, value))
                {
                    return;
                }

                var before = channelParam;
                _channelParam = value;
                var after = channelParam;
                OnPropertyChanged(nameof(channelParam), before, after);
            }
        }

        /// <inheritdoc cref="IInstrumentSettingsBase.auditTrailParam" />
        public AuditTrailParam auditTrailParam
        {
            get => _auditTrailParam;
            set
            {
                if (Equals(_auditTrailParam, value))
                {
                    return;
                }

                var before = auditTrailParam;
                _auditTrailParam = value;
                var after = auditTrailParam;
                OnPropertyChanged(nameof(auditTrailParam), before, after);
            }
        }

        /// <inheritdoc cref="IInstrumentSettingsBase.networkPrinterParam" />
        public NetworkPrinterParam networkPrinterParam
        {
            get => _networkPrinterParam;
            set
            {
                if (Equals(_networkPrinterParam, value))
                {
                    return;
                }

                var before = networkPrinterParam;
                _networkPrinterParam = value;
                var after = networkPrinterParam;
                OnPropertyChanged(nameof(networkPrinterParam), before, after);
            }
        }

        /// <inheritdoc cref="IInstrumentSettingsBase.instrumentName" />
        public string instrumentName
        {
            get => _instrumentName;
            set
            {
                // Null and empty are distinct to string.Equals, so changing instrumentName from
                // null to "" stores the value and notifies.
                if (string.Equals(_instrumentName, value))
                {
                    return;
                }

                var before = instrumentName;
                _instrumentName = value;
                var after = instrumentName;
                OnPropertyChanged(nameof(instrumentName), before, after);
            }
        }

        /// <inheritdoc cref="IInstrumentSettingsBase.currentConfig" />
        public string currentConfig
        {
            get => _currentConfig;
            set
            {
                // Comparison is ordinal, so a change only in letter case or trailing spaces still
                // counts as a new currentConfig and is reported.
                if (string.Equals(_currentConfig, value))
                {
                    return;
                }

                var before = currentConfig;
                _currentConfig = value;
                var after = currentConfig;
                OnPropertyChanged(nameof(currentConfig), before, after);
            }
        }

        #endregion Properties

        #region Events

        /// <inheritdoc />
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        #region OnPropertyChanged

        /// <summary>
        /// Raises the PropertyChanged event.
        /// </summary>
        /// <param name="propertyName"></param>
        protected void onPropertyChangedHandler(string propertyName)
        {
            // The event's backing delegate field is marked NonSerialized, so serializers that
            // honor that attribute do not write out subscribers. The null-conditional reads the
            // delegate once, so a handler removed between the check and the call cannot cause a
            // null dereference.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Passes a property change through the notification interceptor, which raises PropertyChanged.
        /// </summary>
        protected void OnPropertyChanged(string propertyName, object before, object after)
        {
            // The interceptor is named with its v230 prefix, matching the call Certification
            // makes. Subscribers again get only the name, while Intercept sees the before and
            // after values.
            v230.PropertyChangedNotificationInterceptor.Intercept(this, () => onPropertyChangedHandler(propertyName),
                propertyName, before, after);
        }

        #endregion OnPropertyChanged

        #endregion Events
    }
}
