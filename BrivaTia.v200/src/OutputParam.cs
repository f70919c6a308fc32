/*
 * Holds an output setting: one flag for output on sample, one for output on alarm, and a type
 * string. Each setter drops unchanged values. Changed values go through
 * PropertyChangedNotificationInterceptor.Intercept with a callback that raises PropertyChanged.
 * Subscribers are stored in a private delegate field that is updated by a compare-and-swap loop.
 * CreateDefault returns the all-off instance that Recipe.CreateNewEmptyRecipe attaches to every
 * new recipe.
 */
using BrivaTia.Helper;
using BrivaTia.v200.Interfaces;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace BrivaTia.v200.Concretes
{
    public class OutputParam : INotifyPropertyChanged
    {   
        private bool _onSample;
        private bool _onAlarm;
        /// <summary>
        /// This is null on a new instance, and CreateDefault leaves it null.
        /// </summary>
        private string _type;
        
        public bool onSample
        {
            get
            {
                return _onSample;
            }
            set
            {
                if (_onSample == value)
                    return;
                    
                var previousValue = onSample;
                _onSample = value;
                var loggedValue = onSample;
                OnPropertyChanged("onSample", previousValue, loggedValue);                   
            }
        }

        public bool onAlarm
        {
            get
            {
                return _onAlarm;
            }
            set
            {
                // An equal flag returns before any notification, as it does for onSample above.
                if (_onAlarm == value)
                    return;
                    
                var previousValue = onAlarm;
                _onAlarm = value;
                var loggedValue = onAlarm;
                OnPropertyChanged("onAlarm", previousValue, loggedValue);                   
            }
        }

        public string type
        {
            get
            {
                return _type;
            }
            set
            {
                // The comparison is ordinal, so values that differ only in letter case count as
                // changes. Two nulls compare equal and return early.
                if (string.Equals(_type, value, System.StringComparison.Ordinal))
                    return;
                    
                var previousValue = type;
                _type = value;
                var loggedValue = type;
                OnPropertyChanged("type", previousValue, loggedValue);                   
            }
        }
        
        /// <summary>
        /// Marked so that serializers which honour this attribute leave the subscriber list out.
        /// </summary>
        [NonSerializedAttribute()]
        private PropertyChangedEventHandler _propertyChangedHandler;
        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                // The combined delegate is written only if the field is unchanged since it was
                // read. Otherwise CompareExchange returns the newer delegate and the loop combines
                // onto that one.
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
                // This is the same loop with Delegate.Remove. A handler that is not subscribed
                // leaves the field as it was.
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
            // Reading the field once into a local means a concurrent remove cannot cause a call on
            // null after the check.
            PropertyChangedEventHandler handler = this._propertyChangedHandler;
            if ((handler != null))
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void OnPropertyChanged(string propertyName, object before, object after)
        {
            System.Action callbackMethod;
            // The interceptor gets this closure over propertyName rather than having the event
            // raised directly here.
            callbackMethod = () =>
            {
                this.OnPropertyChanged(propertyName);
            };
            PropertyChangedNotificationInterceptor.Intercept(this, callbackMethod, propertyName, before, after);
        }

        /// <summary>
        /// Every value listed matches what a new instance already holds: null, false and false.
        /// Each setter therefore returns early, the interceptor is never called, and the result
        /// equals new OutputParam().
        /// </summary>
        public static OutputParam CreateDefault()
        {
            return new OutputParam
            {
                type = null,
                onAlarm = false,
                onSample = false
            };
        }

    }
}
