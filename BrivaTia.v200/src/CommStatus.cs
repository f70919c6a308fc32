/*
 * Holds a device's communication state as five replaceable sub-objects, each a change-notifying
 * class of its own, and reports when one of them is swapped. A setter ignores a value equal to the
 * current one; otherwise it stores the value and passes the name, old value and new value to
 * OnPropertyChanged. Edits made inside a held sub-object are not forwarded here and appear only on
 * that sub-object's own PropertyChanged.
 */
using System;
using System.ComponentModel;
using BrivaTia.Helper;

namespace BrivaTia.v200.Concretes
{
    #region "Poco Class"

    /// <summary>
    /// PROPERTIES AND METHODS OF CommStatus
    /// </summary>
    public class CommStatus : INotifyPropertyChanged
    {
        /// <summary>
        /// Each sub-object field stays null until its setter assigns it, so readers must handle
        /// null.
        /// </summary>
        private Serial _serial;

        private Ethernet _ethernet;

        private Wifi _wifi;

        private Usb _usb;
        private Bluetooth _bluetooth;

        #region "Property Changed Event Implementation"

        /// <summary>
        /// Keeps the handler list out of serializers that honour NonSerialized, so subscribers are
        /// not written out with the data.
        /// </summary>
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
                    // CompareExchange returns the value it found. If that equals the snapshot, the
                    // swap took effect; otherwise another thread changed the list, and the loop
                    // retries on that newer list so no concurrent subscription is lost.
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
            // Reading the field once into a local stops a concurrent last unsubscribe, which sets
            // the field to null, from causing a NullReferenceException between the check and the
            // call.
            var handler = _propertyChanged;
            if (null != handler) handler(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void OnPropertyChanged(string propertyName, object before, object after)
        {
            // The raise is wrapped in an action, so PropertyChanged fires only if Intercept runs
            // it.
            Action a = () => RaisePropertyChanged(propertyName);
            PropertyChangedNotificationInterceptor.Intercept(this, a, propertyName, before, after);
        }

        #endregion "Property Changed Event Implementation"

        public Serial serial
        {
            get { return _serial; }
            set
            {
                // Static Equals counts two nulls as equal and otherwise calls the stored object's
                // Equals, so assigning the same instance again notifies nothing.
                if (Equals(_serial, value))
                    return;
                var oldValue = serial;
                _serial = value;
                OnPropertyChanged("serial", oldValue, serial);
            }
        }

        public Ethernet ethernet
        {
            get { return _ethernet; }
            set
            {
                if (Equals(_ethernet, value))
                    return;
                var oldValue = ethernet;
                _ethernet = value;
                OnPropertyChanged("ethernet", oldValue, ethernet);
            }
        }

        public Wifi wifi
        {
            get { return _wifi; }
            set
            {
                if (Equals(_wifi, value))
                    return;
                var oldValue = wifi;
                _wifi = value;
                OnPropertyChanged("wifi", oldValue, wifi);
            }
        }

        public Usb usb
        {
            get { return _usb; }
            set
            {
                if (Equals(_usb, value))
                    return;
                var oldValue = usb;
                _usb = value;
                OnPropertyChanged("usb", oldValue, usb);
            }
        }

        public Bluetooth bluetooth
        {
            get { return _bluetooth; }
            set
            {
                if (Equals(_bluetooth, value))
                    return;
                var oldValue = bluetooth;
                _bluetooth = value;
                OnPropertyChanged("bluetooth", oldValue, bluetooth);
            }
        }
    }
    #endregion "Poco Class"
}
