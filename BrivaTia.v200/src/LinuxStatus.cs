/*
 * Defines three change-notifying data holders: Firmware with three strings, LinuxStatus with three
 * double readings plus a nested Firmware, and FlowError with three boolean flags. Each class
 * carries its own copy of the same event plumbing: a compare-and-swap subscription loop, a
 * null-safe raise, and OnPropertyChanged, which passes a raise action with old and new values to
 * PropertyChangedNotificationInterceptor.Intercept. A setter drops a value equal to the current
 * one, so notification is requested only on a real change. Equality is ordinal string comparison,
 * numeric == or object Equals, depending on the property type.
 */
using System;
using System.ComponentModel;
using BrivaTia.Helper;

namespace BrivaTia.v200.Concretes
{
    #region "Firmware"

    /// <summary>
    /// PROPERTIES AND METHODS OF Firmware
    /// </summary>
    public class Firmware : INotifyPropertyChanged
    {
        /// <summary>
        /// All three strings start null and are stored exactly as given, with no trimming or
        /// validation.
        /// </summary>
        private string _main;

        private string _sib;
        private string _power;

        #region "Property Changed Event Implementation"

        /// <summary>
        /// The subscriber list is marked so that serializers honouring NonSerialized skip it, and
        /// only the data fields travel.
        /// </summary>
        [NonSerialized]
        private PropertyChangedEventHandler _propertyChanged;

        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                // Subscribing never locks: it combines the new handler onto a snapshot and
                // publishes the result only if the field still holds that snapshot. Delegates are
                // immutable, so the snapshot cannot change while the combined list is built.
                var currentHandlers = _propertyChanged;
                while (true)
                {
                    var newHandlers = (PropertyChangedEventHandler)Delegate.Combine(currentHandlers, value);
                    var handlers = System.Threading.Interlocked.CompareExchange(ref _propertyChanged, newHandlers,
                        currentHandlers);
                    // A mismatch means another thread published first; the loop rebuilds on the
                    // list it found rather than overwriting that thread's change.
                    if ((object)handlers == (object)currentHandlers) break;
                    currentHandlers = handlers;
                }
            }
            remove
            {
                var currentHandlers = _propertyChanged;
                while (true)
                {
                    // Delegate.Remove returns the list unchanged when the handler is not in it, so
                    // removing an unknown handler just republishes the same list.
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
            // Snapshot into a local so the null test and the call see the same list even if the
            // last handler is removed concurrently.
            var handler = _propertyChanged;
            if (null != handler) handler(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void OnPropertyChanged(string propertyName, object before, object after)
        {
            // Notification is deferred into an action; whether and when subscribers hear of the
            // change depends on Intercept running it.
            Action a = () => RaisePropertyChanged(propertyName);
            PropertyChangedNotificationInterceptor.Intercept(this, a, propertyName, before, after);
        }

        #endregion "Property Changed Event Implementation"

        /// <value> The new value of main string</value>
        public string main
        {
            get { return _main; }
            set
            {
                // string.Equals is ordinal and case-sensitive and counts two nulls as equal. Going
                // from null to an empty string, or from "a" to "A", counts as a change.
                if (string.Equals(_main, value))
                    return;
                // The old value is read before the field is overwritten, and the new one is read
                // back afterwards, so both reach OnPropertyChanged.
                var oldValue = main;
                _main = value;
                OnPropertyChanged("main", oldValue, main);
            }
        }

        public string sib
        {
            get { return _sib; }
            set
            {
                if (string.Equals(_sib, value))
                    return;
                var oldValue = sib;
                _sib = value;
                OnPropertyChanged("sib", oldValue, sib);
            }
        }

        public string power
        {
            get { return _power; }
            set
            {
                if (string.Equals(_power, value))
                    return;
                var oldValue = power;
                _power = value;
                OnPropertyChanged("power", oldValue, power);
            }
        }
    }
    #endregion "Poco Class"
    #region "Poco Class"
    /// <summary>
    /// PROPERTIES AND METHODS OF LinuxStatus
    /// </summary>
    public class LinuxStatus : INotifyPropertyChanged
    {
        /// <summary>
        /// The three readings start at 0.0. No unit or range is enforced, so any double, including
        /// a negative one, is stored.
        /// </summary>
        private double _cpuLoad;

        private double _mem;

        private double _diskRemaining;

        /// <summary>
        /// LinuxStatus does not subscribe to its Firmware, so a change to a firmware string
        /// notifies only Firmware's own subscribers.
        /// </summary>
        private Firmware _firmware;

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
            if (null != handler) handler(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void OnPropertyChanged(string propertyName, object before, object after)
        {
            Action a = () => RaisePropertyChanged(propertyName);
            PropertyChangedNotificationInterceptor.Intercept(this, a, propertyName, before, after);
        }

        #endregion "Property Changed Event Implementation"

        /// <value> The new value of cpuLoad</value>
        public double cpuLoad
        {
            get { return _cpuLoad; }
            set
            {
                // Exact == comparison: NaN never equals itself, so assigning NaN while already NaN
                // passes this check and notifies again each time. 0.0 and -0.0 compare equal, so
                // flipping the sign of zero is silently ignored.
                if (_cpuLoad == value)
                    return;
                var oldValue = cpuLoad;
                _cpuLoad = value;
                OnPropertyChanged("cpuLoad", oldValue, cpuLoad);
            }
        }

        public double mem
        {
            get { return _mem; }
            set
            {
                if (_mem == value)
                    return;
                var oldValue = mem;
                _mem = value;
                OnPropertyChanged("mem", oldValue, mem);
            }
        }

        public double diskRemaining
        {
            get { return _diskRemaining; }
            set
            {
                if (_diskRemaining == value)
                    return;
                var oldValue = diskRemaining;
                _diskRemaining = value;
                OnPropertyChanged("diskRemaining", oldValue, diskRemaining);
            }
        }

        public Firmware firmware
        {
            get { return _firmware; }
            set
            {
                // Firmware overrides no Equals, so this is reference equality: a new Firmware with
                // identical strings still counts as a change and notifies.
                if (Equals(_firmware, value))
                    return;
                var oldValue = firmware;
                _firmware = value;
                OnPropertyChanged("firmware", oldValue, firmware);
            }
        }
    }
    #endregion "Poco Class"
    #region "Poco Class"
    /// <summary>
    /// PROPERTIES AND METHODS OF FlowError
    /// </summary>
    public class FlowError : INotifyPropertyChanged
    {
        /// <summary>
        /// The flags start false, and no setter touches another, so all is not derived from badFlow
        /// or noFlow; each must be set on its own.
        /// </summary>
        private bool _all;

        private bool _badFlow;
        private bool _noFlow;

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
            if (null != handler) handler(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void OnPropertyChanged(string propertyName, object before, object after)
        {
            Action a = () => RaisePropertyChanged(propertyName);
            PropertyChangedNotificationInterceptor.Intercept(this, a, propertyName, before, after);
        }

        #endregion "Property Changed Event Implementation"

        /// <value> The new value of all</value>
        public bool all
        {
            get { return _all; }
            set
            {
                // Only a real flip passes: false to true to false produces two notifications, and
                // a repeated true produces none.
                if (_all == value)
                    return;
                var oldValue = all;
                _all = value;
                OnPropertyChanged("all", oldValue, all);
            }
        }

        public bool badFlow
        {
            get { return _badFlow; }
            set
            {
                if (_badFlow == value)
                    return;
                var oldValue = badFlow;
                _badFlow = value;
                OnPropertyChanged("badFlow", oldValue, badFlow);
            }
        }

        public bool noFlow
        {
            get { return _noFlow; }
            set
            {
                if (_noFlow == value)
                    return;
                var oldValue = noFlow;
                _noFlow = value;
                OnPropertyChanged("noFlow", oldValue, noFlow);
            }
        }
    }
    #endregion "Poco Class"
}
