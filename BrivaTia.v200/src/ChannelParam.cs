/*
 * Holds a list of per-channel on/off flags and a channel count, and reports changes to them. Each
 * setter returns early when the value is unchanged. Otherwise it passes the property name, the old
 * and new values, and a callback that raises PropertyChanged to
 * PropertyChangedNotificationInterceptor.Intercept. Subscribers are kept in a private delegate
 * field that is updated with a lock-free compare-and-swap loop. CreateDefault builds an instance
 * with eight flags and channelMax set to 6.
 */
using BrivaTia.Helper;
using BrivaTia.v200.Interfaces;
using System.Collections.ObjectModel;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace BrivaTia.v200.Concretes
{
    public class ChannelParam: INotifyPropertyChanged
    {
        /// <summary>
        /// Index i of this list holds the flag for channel i. CreateDefault fills in eight entries,
        /// and Recipe.CreateNewEmptyRecipe overwrites entries by index but never changes the list's
        /// length.
        /// </summary>
        private ObservableCollection<bool> _channelEnable;

        private int _channelMax;

        public ObservableCollection<bool> channelEnable
        {
            get
            {
                return _channelEnable;
            }
            set
            {
                // ObservableCollection does not override Equals, so this is a reference check. A
                // different list with the same flags still counts as a change, and editing items
                // in the current list never reaches this setter.
                if (Equals(_channelEnable, value))
                    return;
                    
                var previousValue = channelEnable;
                _channelEnable = value;
                var loggedValue = channelEnable;
                OnPropertyChanged("channelEnable", previousValue, loggedValue);                   
            }
        }

        public int channelMax
        {
            get
            {
                return _channelMax;
            }
            set
            {
                // An equal count returns here, so the interceptor is not called.
                if (_channelMax == value)
                    return;
        
                var previousValue = channelMax;
                _channelMax = value;
                var loggedValue = channelMax;
                OnPropertyChanged("channelMax", previousValue, loggedValue);                   
            }
        }

        /// <summary>
        /// Marked so that serializers which honour this attribute leave the subscriber list out of
        /// the stored object.
        /// </summary>
        [NonSerializedAttribute()]
        private PropertyChangedEventHandler _propertyChangedHandler;
        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                // Lock-free subscribe: the code reads the current delegate, builds a combined one,
                // and stores it only if the field still holds the delegate it read. If another
                // thread swapped the field in the meantime, CompareExchange returns that newer
                // delegate and the loop runs again on it.
                PropertyChangedEventHandler handler = this._propertyChangedHandler;
                PropertyChangedEventHandler a;
                do
                {
                    a = handler;
                    PropertyChangedEventHandler b = (PropertyChangedEventHandler)System.Delegate.Combine(a, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this._propertyChangedHandler, b, a);
                } while (handler != a);
            }
            remove
            {
                // This is the same retry loop as add, but it uses Delegate.Remove. Removing a
                // handler that was never added leaves the list unchanged.
                PropertyChangedEventHandler handler = this._propertyChangedHandler;
                PropertyChangedEventHandler a;
                do
                {
                    a = handler;
                    PropertyChangedEventHandler b = (PropertyChangedEventHandler)System.Delegate.Remove(a, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this._propertyChangedHandler, b, a);
                } while (handler != a);
            }
        }

        [NotifyPropertyChangedInvocatorAttribute()]
        protected void OnPropertyChanged(string propertyName)
        {
            // The local copy means a concurrent remove that empties the field cannot turn the null
            // check and the call into a call on null.
            PropertyChangedEventHandler handler = this._propertyChangedHandler;
            if ((handler != null))
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void OnPropertyChanged(string propertyName, object before, object after)
        {
            System.Action callbackMethod;
            // The lambda captures propertyName, so the interceptor receives a deferred raise of
            // PropertyChanged instead of the event being raised directly here.
            callbackMethod = () =>
            {
                this.OnPropertyChanged(propertyName);
            };
            PropertyChangedNotificationInterceptor.Intercept(this, callbackMethod, propertyName, before, after);
        }

        /// <summary>
        /// Neither value matches a fresh instance, whose list is null and count is 0, so both
        /// setters call the interceptor inside the initializer. No handler can be attached yet at
        /// that point.
        /// </summary>
        public static ChannelParam CreateDefault()
        {
            return new ChannelParam
            {
                channelEnable = new ObservableCollection<bool>(new[] { true, true, true, true, true, true, false, false }),
                channelMax = 6
            };
        }

    }
}
