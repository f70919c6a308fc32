/*
 * Holds an instrument's configuration as a tree of sub-objects plus two strings. Each property's
 * setter stores the new value and raises PropertyChanged only when it differs from the one held.
 * Listeners subscribe through custom add/remove accessors, which swap one shared handler field
 * with a compare-and-swap loop, and every setter funnels into OnPropertyChanged. Replacing a whole
 * sub-object is reported here. Edits made inside a sub-object, such as samplingParam.pumpStartup,
 * are raised only by that sub-object, because nothing in this class subscribes to its children.
 */
namespace BrivaTia.v101.Concretes
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel;
    using System.Threading;

    public class InstrumentSettings: INotifyPropertyChanged
    {
        /// <summary>
        /// Like every sub-object field here, this starts null because the class has no constructor,
        /// and the setter also accepts null, so readers must handle a missing sub-object.
        /// </summary>
        private AuthenticationParam _authenticationParam;

        public AuthenticationParam authenticationParam
        {
            get {
                return this._authenticationParam;
            }
            set {
                // object.Equals is true when both sides are null or the same reference, and
                // otherwise defers to the type's own Equals. For the sub-object types in this
                // program that do not override Equals, a fresh instance with identical contents
                // still counts as a change and raises the event.
                if (object.Equals(this._authenticationParam, value)) {
                    return;
                }
                // The field is written before notifying, so a handler that reads
                // authenticationParam back sees the new value.
                this._authenticationParam = value;
                this.OnPropertyChanged(PropertyChangeArgs.authenticationParam);
            }
        }

        private ProtocolParam _protocolParam;

        public ProtocolParam protocolParam
        {
            get {
                return this._protocolParam;
            }
            set {
                if (object.Equals(this._protocolParam, value)) {
                    return;
                }
                this._protocolParam = value;
                this.OnPropertyChanged(PropertyChangeArgs.protocolParam);
            }
        }

        private SerialParam _serialParam;

        public SerialParam serialParam
        {
            get {
                return this._serialParam;
            }
            set {
                if (object.Equals(this._serialParam, value)) {
                    return;
                }
                this._serialParam = value;
                this.OnPropertyChanged(PropertyChangeArgs.serialParam);
            }
        }

        private EthernetParam _ethernetParam;

        public EthernetParam ethernetParam
        {
            get {
                return this._ethernetParam;
            }
            set {
                if (object.Equals(this._ethernetParam, value)) {
                    return;
                }
                this._ethernetParam = value;
                this.OnPropertyChanged(PropertyChangeArgs.ethernetParam);
            }
        }

        private WifiParam _wifiParam;

        public WifiParam wifiParam
        {
            get {
                return this._wifiParam;
            }
            set {
                if (object.Equals(this._wifiParam, value)) {
                    return;
                }
                this._wifiParam = value;
                this.OnPropertyChanged(PropertyChangeArgs.wifiParam);
            }
        }

        private BluetoothParam _bluetoothParam;

        public BluetoothParam bluetoothParam
        {
            get {
                return this._bluetoothParam;
            }
            set {
                if (object.Equals(this._bluetoothParam, value)) {
                    return;
                }
                this._bluetoothParam = value;
                this.OnPropertyChanged(PropertyChangeArgs.bluetoothParam);
            }
        }

        private UsbParam _usbParam;

        public UsbParam usbParam
        {
            get {
                return this._usbParam;
            }
            set {
                if (object.Equals(this._usbParam, value)) {
                    return;
                }
                this._usbParam = value;
                this.OnPropertyChanged(PropertyChangeArgs.usbParam);
            }
        }

        private AudioParam _audioParam;

        public AudioParam audioParam
        {
            get {
                return this._audioParam;
            }
            set {
                if (object.Equals(this._audioParam, value)) {
                    return;
                }
                this._audioParam = value;
                this.OnPropertyChanged(PropertyChangeArgs.audioParam);
            }
        }

        private DisplayParam _displayParam;

        public DisplayParam displayParam
        {
            get {
                return this._displayParam;
            }
            set {
                if (object.Equals(this._displayParam, value)) {
                    return;
                }
                this._displayParam = value;
                this.OnPropertyChanged(PropertyChangeArgs.displayParam);
            }
        }

        private DateTimeParam _dateTimeParam;

        public DateTimeParam dateTimeParam
        {
            get {
                return this._dateTimeParam;
            }
            set {
                if (object.Equals(this._dateTimeParam, value)) {
                    return;
                }
                this._dateTimeParam = value;
                this.OnPropertyChanged(PropertyChangeArgs.dateTimeParam);
            }
        }

        /// <summary>
        /// Replacing viewParam is reported here, but changes to the mainView or settingView inside
        /// it are raised only through ViewParam's own event.
        /// </summary>
        private ViewParam _viewParam;

        public ViewParam viewParam
        {
            get {
                return this._viewParam;
            }
            set {
                if (object.Equals(this._viewParam, value)) {
                    return;
                }
                this._viewParam = value;
                this.OnPropertyChanged(PropertyChangeArgs.viewParam);
            }
        }

        private ZeroCountParam _zeroCountParam;

        public ZeroCountParam zeroCountParam
        {
            get {
                return this._zeroCountParam;
            }
            set {
                if (object.Equals(this._zeroCountParam, value)) {
                    return;
                }
                this._zeroCountParam = value;
                this.OnPropertyChanged(PropertyChangeArgs.zeroCountParam);
            }
        }

        private TimeoutParam _timeoutParam;

        public TimeoutParam timeoutParam
        {
            get {
                return this._timeoutParam;
            }
            set {
                if (object.Equals(this._timeoutParam, value)) {
                    return;
                }
                this._timeoutParam = value;
                this.OnPropertyChanged(PropertyChangeArgs.timeoutParam);
            }
        }

        private SamplingParam _samplingParam;

        /// <summary>
        /// A listener that wants pumpStartup and the other flags must subscribe to this
        /// SamplingParam instance itself. It must also move that subscription whenever this
        /// property is replaced, because the swap is the only thing reported here.
        /// </summary>
        public SamplingParam samplingParam
        {
            get {
                return this._samplingParam;
            }
            set {
                if (object.Equals(this._samplingParam, value)) {
                    return;
                }
                this._samplingParam = value;
                this.OnPropertyChanged(PropertyChangeArgs.samplingParam);
            }
        }

        private string _instrumentName;

        public string instrumentName
        {
            get {
                return this._instrumentName;
            }
            set {
                // The ordinal comparison treats case differences as changes, so "Abc" to "ABC"
                // notifies. Null equals null, but null and an empty string differ, so assigning ""
                // over null raises the event.
                if (string.Equals(this._instrumentName, value, StringComparison.Ordinal)) {
                    return;
                }
                this._instrumentName = value;
                this.OnPropertyChanged(PropertyChangeArgs.instrumentName);
            }
        }

        private string _id;

        public string id
        {
            get {
                return this._id;
            }
            set {
                // This uses the same ordinal check as instrumentName. The args come from
                // PropertyChangeArgs.id, which Location also raises, so a handler shared between
                // both types must look at the sender to tell them apart.
                if (string.Equals(this._id, value, StringComparison.Ordinal)) {
                    return;
                }
                this._id = value;
                this.OnPropertyChanged(PropertyChangeArgs.id);
            }
        }


        /// <summary>
        /// This one field holds the handler list shared by add, remove and OnPropertyChanged.
        /// NonSerialized keeps field-based serializers that honor the attribute from writing
        /// subscribers out with the settings.
        /// </summary>
        [field: NonSerialized]
        private PropertyChangedEventHandler _propertyChanged;

        public event PropertyChangedEventHandler PropertyChanged
        {
            // The accessor reads the current list, builds a combined delegate, and installs it
            // only if the field still holds what was read. If another thread changed the field in
            // between, CompareExchange returns that newer list and the loop retries from it, so no
            // concurrent subscription is lost.
            add {
                PropertyChangedEventHandler handler = this._propertyChanged;
                PropertyChangedEventHandler handler2;
                do {
                    handler2 = handler;
                    // Delegates are immutable, so Combine yields a new list. A null value leaves
                    // the list as it was, and adding the same handler twice makes it run twice per
                    // change.
                    PropertyChangedEventHandler value2 = (PropertyChangedEventHandler)Delegate.Combine(handler2, value);
                    handler = Interlocked.CompareExchange<PropertyChangedEventHandler>(ref this._propertyChanged, value2, handler2);
                }
                while (handler != handler2);
            }
            // This runs the same retry loop as add. Delegate.Remove drops the last occurrence of
            // value, returns the list unchanged if value was never added, and yields null once the
            // final handler goes.
            remove {
                PropertyChangedEventHandler handler = this._propertyChanged;
                PropertyChangedEventHandler handler2;
                do {
                    handler2 = handler;
                    PropertyChangedEventHandler value2 = (PropertyChangedEventHandler)Delegate.Remove(handler2, value);
                    handler = Interlocked.CompareExchange<PropertyChangedEventHandler>(ref this._propertyChanged, value2, handler2);
                }
                while (handler != handler2);
            }
        }

        /// <summary>
        /// The field is copied into a local first, so an unsubscribe on another thread that nulls
        /// it between the check and the call cannot cause a NullReferenceException. Handlers run
        /// synchronously on the setter's thread in subscription order. If one throws, the exception
        /// reaches the setter's caller after the value is already stored, and later handlers are
        /// skipped.
        /// </summary>
        protected void OnPropertyChanged(PropertyChangedEventArgs eventArgs)
        {
            PropertyChangedEventHandler handler = this._propertyChanged;
            if (handler != null) {
                handler(this, eventArgs);
            }
        }
    }
}
