/*
 * Holds an instrument's configuration as a group of parameter objects plus a name and a
 * current-configuration string, and reports each change through INotifyPropertyChanged. Every
 * setter follows one pattern: it returns early when the new value equals the stored one, reads the
 * old and new values, stores the new value and calls OnPropertyChanged. OnPropertyChanged does not
 * raise the event itself. It wraps RaisePropertyChanged in a delegate and hands it, with the
 * before and after values, to PropertyChangedNotificationInterceptor.Intercept, so the event fires
 * only when that delegate is invoked. Subscribers are added and removed with lock-free
 * compare-and-swap loops over one shared delegate field.
 */
namespace BrivaTia.v250.Concretes
{
    using Newtonsoft.Json;
    using System;
    using System.ComponentModel;
    using System.Threading;
    using BrivaTia.v200;
    using BrivaTia.v200.Concretes;
    using BrivaTia.v230.Concretes;
    using BrivaTia.v210.Concretes;
    using BrivaTia.Helper;
    using v240.Concretes;
    
    /// <summary>
    /// Marked [Serializable] so the object graph can be serialized, while the Json.NET attributes
    /// on some properties steer JSON reading; the handler field below is excluded from
    /// serialization.
    /// </summary>
    [Serializable()]
    public class InstrumentSettings : IInstrumentSettingsBase, INotifyPropertyChanged
    {
        /// <summary>
        /// Interface-typed backing fields (this one, outputParamField and samplingParamField)
        /// belong to the properties that carry a JsonConverter, because Json.NET cannot create an
        /// interface instance by itself when deserializing.
        /// </summary>
        private IAuthenticationParam authenticationParamField;
        
        private ProtocolParam protocolParamField;
        
        private IInstrumentSettingsOutputParam outputParamField;
        
        private AudioParam audioParamField;
        
        private DisplayParam displayParamField;
        
        private DateTimeParam dateTimeParamField;
        
        private ZeroCountParam zeroCountParamField;
        
        private TimeoutParam timeoutParamField;
        
        private ISamplingParam samplingParamField;
        
        private ChannelParamGlobal channelParamField;
        
        private AuditTrailParam auditTrailParamField;

        private NetworkPrinterParam networkPrinterParamField;
        
        private string instrumentNameField;
        
        private string currentConfigField;
        
        /// <summary>
        /// Excluded from serialization so handler delegates, and the objects they point at, are not
        /// written out; after deserialization this is null and the object has no subscribers until
        /// someone attaches again.
        /// </summary>
        [field: NonSerialized()]
        private  PropertyChangedEventHandler PropertyChangedEvent;

        /// <summary>
        /// The converter is parameterised with the concrete AuthenticationParam from the v210
        /// namespace, which names the class to use when JSON fills this interface-typed property.
        /// </summary>
        [JsonConverter(typeof(JsonInterfaceConverter<BrivaTia.v210.Concretes.AuthenticationParam>))]
        public IAuthenticationParam authenticationParam
        {
            get
            {
                return this.authenticationParamField;
            }
            set
            {
                // object.Equals returns true for the same instance or two nulls and otherwise uses
                // the stored value's Equals, so assigning the same object, or one that compares
                // equal, raises no notification.
                if (object.Equals(this.authenticationParamField, value))
                {
                    return;
                }

                // Before and after are read back through the getter and boxed as object, so the
                // interceptor receives them without knowing the property type; for example,
                // replacing null with a new instance passes before = null and after = that
                // instance.
                object before = this.authenticationParam;
                this.authenticationParamField = value;
                object after = this.authenticationParam;
                // nameof yields the plain property name, here "authenticationParam", which is the
                // string listeners receive in PropertyChangedEventArgs.
                this.OnPropertyChanged(nameof(this.authenticationParam), before, after);
            }
        }
        
        public ProtocolParam protocolParam
        {
            get
            {
                return this.protocolParamField;
            }
            set
            {
                if (object.Equals(this.protocolParamField, value))
                {
                    return;
                }
                
                object before = this.protocolParam;
                this.protocolParamField = value;
                object after = this.protocolParam;
                this.OnPropertyChanged(nameof(this.protocolParam), before, after);
            }
        }
        
        /// <summary>
        /// Same approach as authenticationParam, here mapping the interface to the v230
        /// InstrumentSettingsOutputParam class.
        /// </summary>
        [JsonConverter(typeof(JsonInterfaceConverter<BrivaTia.v230.Concretes.InstrumentSettingsOutputParam>))]
        public IInstrumentSettingsOutputParam outputParam
        {
            get
            {
                return this.outputParamField;
            }
            set
            {
                if (object.Equals(this.outputParamField, value))
                {
                    return;
                }
                
                object before = this.outputParam;
                this.outputParamField = value;
                object after = this.outputParam;
                this.OnPropertyChanged(nameof(this.outputParam), before, after);
            }
        }
        
        public AudioParam audioParam
        {
            get
            {
                return this.audioParamField;
            }
            set
            {
                if (object.Equals(this.audioParamField, value))
                {
                    return;
                }
                
                object before = this.audioParam;
                this.audioParamField = value;
                object after = this.audioParam;
                this.OnPropertyChanged(nameof(this.audioParam), before, after);
            }
        }
        
        public DisplayParam displayParam
        {
            get
            {
                return this.displayParamField;
            }
            set
            {
                if (object.Equals(this.displayParamField, value))
                {
                    return;
                }
                
                object before = this.displayParam;
                this.displayParamField = value;
                object after = this.displayParam;
                this.OnPropertyChanged(nameof(this.displayParam), before, after);
            }
        }
        
        public DateTimeParam dateTimeParam
        {
            get
            {
                return this.dateTimeParamField;
            }
            set
            {
                if (object.Equals(this.dateTimeParamField, value))
                {
                    return;
                }
                
                object before = this.dateTimeParam;
                this.dateTimeParamField = value;
                object after = this.dateTimeParam;
                this.OnPropertyChanged(nameof(this.dateTimeParam), before, after);
            }
        }
        
        public ZeroCountParam zeroCountParam
        {
            get
            {
                return this.zeroCountParamField;
            }
            set
            {
                if (object.Equals(this.zeroCountParamField, value))
                {
                    return;
                }
                
                object before = this.zeroCountParam;
                this.zeroCountParamField = value;
                object after = this.zeroCountParam;
                this.OnPropertyChanged(nameof(this.zeroCountParam), before, after);
            }
        }
        
        public TimeoutParam timeoutParam
        {
            get
            {
                return this.timeoutParamField;
            }
            set
            {
                if (object.Equals(this.timeoutParamField, value))
                {
                    return;
                }
                
                object before = this.timeoutParam;
                this.timeoutParamField = value;
                object after = this.timeoutParam;
                this.OnPropertyChanged(nameof(this.timeoutParam), before, after);
            }
        }

        /// <summary>
        /// Maps the sampling interface to SamplingParam as resolved through the using directives
        /// above, so JSON for this property is read into that class.
        /// </summary>
        [JsonConverter(typeof(JsonInterfaceConverter<SamplingParam>))]
        public ISamplingParam samplingParam
        {
            get
            {
                return this.samplingParamField;
            }
            set
            {
                if (object.Equals(this.samplingParamField, value))
                {
                    return;
                }
                
                object before = this.samplingParam;
                this.samplingParamField = value;
                object after = this.samplingParam;
                this.OnPropertyChanged(nameof(this.samplingParam), before, after);
            }
        }
        
        public ChannelParamGlobal channelParam
        {
            get
            {
                return this.channelParamField;
            }
            set
            {
                if (object.Equals(this.channelParamField, value))
                {
                    return;
                }
                
                object before = this.channelParam;
                this.channelParamField = value;
                object after = this.channelParam;
                this.OnPropertyChanged(nameof(this.channelParam), before, after);
            }
        }
        
        public AuditTrailParam auditTrailParam
        {
            get
            {
                return this.auditTrailParamField;
            }
            set
            {
                if (object.Equals(this.auditTrailParamField, value))
                {
                    return;
                }
                
                object before = this.auditTrailParam;
                this.auditTrailParamField = value;
                object after = this.auditTrailParam;
                this.OnPropertyChanged(nameof(this.auditTrailParam), before, after);
            }
        }

        public NetworkPrinterParam networkPrinterParam
        {
            get
            {
                return this.networkPrinterParamField;
            }
            set
            {
                if (object.Equals(this.networkPrinterParamField, value))
                {
                    return;
                }

                object before = this.networkPrinterParam;
                this.networkPrinterParamField = value;
                object after = this.networkPrinterParam;
                this.OnPropertyChanged(nameof(this.networkPrinterParam), before, after);
            }
        }

        public string instrumentName
        {
            get
            {
                return this.instrumentNameField;
            }
            set
            {
                // Ordinal comparison checks character codes exactly, with no culture or case
                // folding: changing "Lab1" to "lab1" counts as a change and notifies, while null
                // to null does not.
                if (string.Equals(this.instrumentNameField, value, StringComparison.Ordinal))
                {
                    return;
                }
                
                object before = this.instrumentName;
                this.instrumentNameField = value;
                object after = this.instrumentName;
                this.OnPropertyChanged(nameof(this.instrumentName), before, after);
            }
        }
        
        public string currentConfig
        {
            get
            {
                return this.currentConfigField;
            }
            set
            {
                // Same ordinal rule for currentConfig; null and an empty string are different
                // values here, so going from null to "" raises a notification.
                if (string.Equals(this.currentConfigField, value, StringComparison.Ordinal))
                {
                    return;
                }
                
                object before = this.currentConfig;
                this.currentConfigField = value;
                object after = this.currentConfig;
                this.OnPropertyChanged(nameof(this.currentConfig), before, after);
            }
        }
        
        /// <summary>
        /// Explicit accessors keep every subscriber in the PropertyChangedEvent field, which
        /// RaisePropertyChanged reads directly.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                PropertyChangedEventHandler propertyChangedEventHandler;
                // Snapshot of the current handler list; delegates are immutable, so Combine builds
                // a new list rather than altering this one.
                PropertyChangedEventHandler propertyChangedEvent = this.PropertyChangedEvent;
                do
                {
                    propertyChangedEventHandler = propertyChangedEvent;
                    PropertyChangedEventHandler propertyChangedEventHandler1 = (PropertyChangedEventHandler)Delegate.Combine(propertyChangedEventHandler, value);
                    // CompareExchange stores the combined list only if the field still holds the
                    // snapshot, and returns whatever it actually found; if another thread
                    // subscribed or unsubscribed in between, the returned value differs, the loop
                    // repeats and the combine is redone from that fresher value, so no concurrent
                    // change is lost.
                    propertyChangedEvent = Interlocked.CompareExchange<PropertyChangedEventHandler>(ref this.PropertyChangedEvent, propertyChangedEventHandler1, propertyChangedEventHandler);
                }
                while ((object)propertyChangedEvent != (object)propertyChangedEventHandler);
            }
            // Mirrors add using Delegate.Remove; removing a handler that was never added leaves
            // the list unchanged, and removing the last one leaves the field null.
            remove
            {
                PropertyChangedEventHandler propertyChangedEventHandler;
                PropertyChangedEventHandler propertyChangedEvent = this.PropertyChangedEvent;
                do
                {
                    propertyChangedEventHandler = propertyChangedEvent;
                    PropertyChangedEventHandler propertyChangedEventHandler1 = (PropertyChangedEventHandler)Delegate.Remove(propertyChangedEventHandler, value);
                    propertyChangedEvent = Interlocked.CompareExchange<PropertyChangedEventHandler>(ref this.PropertyChangedEvent, propertyChangedEventHandler1, propertyChangedEventHandler);
                }
                while ((object)propertyChangedEvent != (object)propertyChangedEventHandler);
            }
        }

        protected void RaisePropertyChanged(String propertyName)
        {
            // Copying the field to a local first means a concurrent unsubscribe that sets the
            // field to null after the null check cannot cause a NullReferenceException at the
            // call.
            PropertyChangedEventHandler handler = this.PropertyChangedEvent;
            if (handler != null)
            {
                // Handlers run synchronously on the calling thread, in subscription order, with
                // this object as sender.
                handler(this, new PropertyChangedEventArgs(propertyName)); 
            }
        }

        protected void OnPropertyChanged(string propertyName, object before, object after)
        {
            // The lambda captures propertyName; nothing is raised here, only when Intercept
            // invokes the action.
            Action action = () => RaisePropertyChanged(propertyName);
            // Intercept receives the sender, the raise action, the name and both boxed values; the
            // fully qualified v250 type name fixes which interceptor is called regardless of the
            // using directives.
            BrivaTia.v250.PropertyChangedNotificationInterceptor.Intercept(this, action, propertyName, before, after);
        }

    }
}
