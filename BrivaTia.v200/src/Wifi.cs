/*
 * Defines three change-notifying link records: Wifi with a connection flag, network name, signal
 * strength and four address strings; Usb with a connection flag and a type string; and Bluetooth
 * with only a connection flag. Each class repeats the same plumbing: a lock-free compare-and-swap
 * loop keeps the subscriber list, and setters pass name, old value and new value to
 * OnPropertyChanged. OnPropertyChanged wraps the raise in an action for
 * PropertyChangedNotificationInterceptor.Intercept. Setters skip values equal to the current one,
 * so repeated identical updates cause no notification requests.
 */
using System;
using System.ComponentModel;
using BrivaTia.Helper;

namespace BrivaTia.v200.Concretes
{
    #region "Poco Class"

    /// <summary>
    /// PROPERTIES AND METHODS OF Wifi
    /// </summary>
    public class Wifi : INotifyPropertyChanged
    {
        /// <summary>
        /// Defaults are false for connected, 0 for signalStrength and null for every string, until
        /// a setter assigns them.
        /// </summary>
        private bool _connected;

        private string _ssid;

        /// <summary>
        /// No range is enforced: any int, such as -70 or 0, is stored as given, and only a
        /// different number counts as a change.
        /// </summary>
        private int _signalStrength;

        private string _ip;

        private string _subnet;

        private string _gateway;
        private string _macAddress;

        #region "Property Changed Event Implementation"

        /// <summary>
        /// Excluded from serializers that honour NonSerialized, so live subscribers are not carried
        /// along with the link data.
        /// </summary>
        [NonSerialized]
        private PropertyChangedEventHandler _propertyChanged;

        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                // Snapshot for the compare-and-swap: the combined list is published only if the
                // field still holds this exact delegate.
                var currentHandlers = _propertyChanged;
                while (true)
                {
                    var newHandlers = (PropertyChangedEventHandler)Delegate.Combine(currentHandlers, value);
                    var handlers = System.Threading.Interlocked.CompareExchange(ref _propertyChanged, newHandlers,
                        currentHandlers);
                    // CompareExchange hands back what it found. A match means the swap succeeded;
                    // otherwise the loop retries on the newer list, so two threads subscribing at
                    // once both end up in it.
                    if ((object)handlers == (object)currentHandlers) break;
                    currentHandlers = handlers;
                }
            }
            remove
            {
                var currentHandlers = _propertyChanged;
                while (true)
                {
                    // Removal uses the same retry. A handler subscribed twice loses one copy per
                    // removal, and a handler never added leaves the list as it was.
                    var newHandlers = (PropertyChangedEventHandler)Delegate.Remove(currentHandlers, value);
                    var handlers = System.Threading.Interlocked.CompareExchange(ref _propertyChanged, newHandlers,
                        currentHandlers);
                    if ((object)handlers == (object)currentHandlers) break;
                    currentHandlers = handlers;
                }
            }
        }

        protected void RaisePropertyChanged(string propertyName)
        {
            // The local copy keeps a concurrent final unsubscribe from nulling the field between
            // the check and the invocation.
            var handler = _propertyChanged;
            if (null != handler) handler(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void OnPropertyChanged(string propertyName, object before, object after)
        {
            // The raise is only packaged here; subscribers see it when Intercept runs the action.
            Action a = () => RaisePropertyChanged(propertyName);
            PropertyChangedNotificationInterceptor.Intercept(this, a, propertyName, before, after);
        }

        #endregion "Property Changed Event Implementation"

        /// <value> The new value of connected</value>
        public bool connected
        {
            get { return _connected; }
            set
            {
                // Bool comparison: setting connected to its current value does nothing, and only a
                // true/false flip notifies.
                if (_connected == value)
                    return;
                var oldValue = connected;
                _connected = value;
                OnPropertyChanged("connected", oldValue, connected);
            }
        }

        public string ssid
        {
            get { return _ssid; }
            set
            {
                // Ordinal, case-sensitive comparison with nulls equal, so "Home" and "home" differ
                // and null to "" counts as a change.
                if (string.Equals(_ssid, value))
                    return;
                var oldValue = ssid;
                _ssid = value;
                OnPropertyChanged("ssid", oldValue, ssid);
            }
        }

        public int signalStrength
        {
            get { return _signalStrength; }
            set
            {
                // Integer equality is exact, so a reading that moves from -70 to -71 notifies, and
                // a repeated -70 does not.
                if (_signalStrength == value)
                    return;
                var oldValue = signalStrength;
                _signalStrength = value;
                OnPropertyChanged("signalStrength", oldValue, signalStrength);
            }
        }

        public string ip
        {
            get { return _ip; }
            set
            {
                if (string.Equals(_ip, value))
                    return;
                // Old value is captured through the getter before assignment, so subscribers and
                // Intercept receive the pair in before-then-after order.
                var oldValue = ip;
                _ip = value;
                OnPropertyChanged("ip", oldValue, ip);
            }
        }

        public string subnet
        {
            get { return _subnet; }
            set
            {
                if (string.Equals(_subnet, value))
                    return;
                var oldValue = subnet;
                _subnet = value;
                OnPropertyChanged("subnet", oldValue, subnet);
            }
        }

        public string gateway
        {
            get { return _gateway; }
            set
            {
                if (string.Equals(_gateway, value))
                    return;
                var oldValue = gateway;
                _gateway = value;
                OnPropertyChanged("gateway", oldValue, gateway);
            }
        }

        public string macAddress
        {
            get { return _macAddress; }
            set
            {
                if (string.Equals(_macAddress, value))
                    return;
                var oldValue = macAddress;
                _macAddress = value;
                OnPropertyChanged("macAddress", oldValue, macAddress);
            }
        }
    }
    #endregion "Poco Class"
    #region "Poco Class"

    /// <summary>
    /// PROPERTIES AND METHODS OF Usb
    /// </summary>
    public class Usb : INotifyPropertyChanged
    {
        /// <summary>
        /// Usb keeps two values, a connection flag starting false and a type string starting null.
        /// </summary>
        private bool _connected;

        private string _type;

        #region "Property Changed Event Implementation"

        [NonSerialized]
        private PropertyChangedEventHandler _propertyChanged;

        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                // Same lock-free subscription as in Wifi: combine onto a snapshot and retry if
                // another thread changed the list meanwhile.
                var currentHandlers = _propertyChanged;
                while (true)
                {
                    var newHandlers = (PropertyChangedEventHandler)Delegate.Combine(currentHandlers, value);
                    var handlers = System.Threading.Interlocked.CompareExchange(ref _propertyChanged, newHandlers,
                        currentHandlers);
                    if ((object)handlers == (object)currentHandlers) break;
                    currentHandlers = handlers;
                }
            }
            remove
            {
                var currentHandlers = _propertyChanged;
                while (true)
                {
                    var newHandlers = (PropertyChangedEventHandler)Delegate.Remove(currentHandlers, value);
                    var handlers = System.Threading.Interlocked.CompareExchange(ref _propertyChanged, newHandlers,
                        currentHandlers);
                    if ((object)handlers == (object)currentHandlers) break;
                    currentHandlers = handlers;
                }
            }
        }

        protected void RaisePropertyChanged(string propertyName)
        {
            var handler = _propertyChanged;
            // Null check on the local snapshot: with no subscribers nothing is invoked and no
            // event args are allocated.
            if (null != handler) handler(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void OnPropertyChanged(string propertyName, object before, object after)
        {
            Action a = () => RaisePropertyChanged(propertyName);
            // Intercept gets the instance, the raise action, the property name and both values;
            // the event depends on it running the action.
            PropertyChangedNotificationInterceptor.Intercept(this, a, propertyName, before, after);
        }

        #endregion "Property Changed Event Implementation"

        /// <value> The new value of connected</value>
        public bool connected
        {
            get { return _connected; }
            set
            {
                if (_connected == value)
                    return;
                var oldValue = connected;
                _connected = value;
                OnPropertyChanged("connected", oldValue, connected);
            }
        }

        public string type
        {
            get { return _type; }
            set
            {
                // type is compared ordinally with nulls equal, and any string, including an empty
                // one, is accepted.
                if (string.Equals(_type, value))
                    return;
                var oldValue = type;
                _type = value;
                OnPropertyChanged("type", oldValue, type);
            }
        }
    }
    #endregion "Poco Class"
    #region "Poco Class"

    /// <summary>
    /// PROPERTIES AND METHODS OF Bluetooth
    /// </summary>
    public class Bluetooth : INotifyPropertyChanged
    {
        /// <summary>
        /// Bluetooth tracks only a connection flag, false until set.
        /// </summary>
        private bool _connected;

        #region "Property Changed Event Implementation"

        [NonSerialized]
        private PropertyChangedEventHandler _propertyChanged;

        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                var currentHandlers = _propertyChanged;
                while (true)
                {
                    var newHandlers = (PropertyChangedEventHandler)Delegate.Combine(currentHandlers, value);
                    var handlers = System.Threading.Interlocked.CompareExchange(ref _propertyChanged, newHandlers,
                        currentHandlers);
                    // A failed swap means a concurrent change; the loop rebuilds from the list
                    // CompareExchange returned instead of discarding it.
                    if ((object)handlers == (object)currentHandlers) break;
                    currentHandlers = handlers;
                }
            }
            remove
            {
                var currentHandlers = _propertyChanged;
                while (true)
                {
                    var newHandlers = (PropertyChangedEventHandler)Delegate.Remove(currentHandlers, value);
                    var handlers = System.Threading.Interlocked.CompareExchange(ref _propertyChanged, newHandlers,
                        currentHandlers);
                    if ((object)handlers == (object)currentHandlers) break;
                    currentHandlers = handlers;
                }
            }
        }

        protected void RaisePropertyChanged(string propertyName)
        {
            var handler = _propertyChanged;
            // Snapshot-then-invoke avoids a NullReferenceException if the last handler
            // unsubscribes on another thread mid-call.
            if (null != handler) handler(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void OnPropertyChanged(string propertyName, object before, object after)
        {
            Action a = () => RaisePropertyChanged(propertyName);
            PropertyChangedNotificationInterceptor.Intercept(this, a, propertyName, before, after);
        }

        #endregion "Property Changed Event Implementation"

        /// <value> The new value of connected</value>
        public bool connected
        {
            get { return _connected; }
            set
            {
                // Only a genuine flip of the flag passes this check and reaches OnPropertyChanged
                // with the old and new values.
                if (_connected == value)
                    return;
                var oldValue = connected;
                _connected = value;
                OnPropertyChanged("connected", oldValue, connected);
            }
        }
    }
    #endregion "Poco Class"
}
