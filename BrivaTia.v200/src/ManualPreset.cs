/*
 * Describes one manual preset: a location number and a preset number, plus optional sample,
 * channel, alarm and environmental alarm parameter objects. Recipe.CreateNewEmptyRecipe builds it
 * in one of two forms. One is a bare pointer that only names a location and a preset. The other
 * has default parameter objects filled in. Every setter ignores unchanged values; otherwise it
 * hands the property name, the old and new values and a callback that raises PropertyChanged to
 * PropertyChangedNotificationInterceptor.Intercept. Subscription goes through a compare-and-swap
 * loop on a private delegate field.
 */
using Newtonsoft.Json;
using BrivaTia.Helper;
using BrivaTia.v200.Interfaces;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace BrivaTia.v200.Concretes
{
    /// <summary>
    /// When Json.NET serializes this object, properties whose value is null are left out. A pointer
    /// preset, whose parameter objects are all null, is therefore written with only its two
    /// numbers.
    /// </summary>
    [JsonObject(ItemNullValueHandling = NullValueHandling.Ignore)]
    public class ManualPreset: INotifyPropertyChanged
    {   
        private int _locationNumber;

        /// <summary>
        /// CreateNewEmptyRecipe stores 0 here when it builds a preset that carries its own
        /// parameter objects. It also treats a location whose first preset number is 0 as having
        /// nothing to point at.
        /// </summary>
        private int _presetNumber;

        private SampleParam _sampleParam;

        private ChannelParam _channelParam;

        private AlarmParam _alarmParam;

        /// <summary>
        /// This has the same type as alarmParam but is a separate reference. CreateNewEmptyRecipe
        /// never assigns it, so it is null on newly created presets.
        /// </summary>
        private AlarmParam _environmentalAlarmParam;
        
        public int locationNumber
        {
            get
            {
                return _locationNumber;
            }
            set
            {
                // An equal number returns before the interceptor is called. The same holds for
                // presetNumber below.
                if (_locationNumber == value)
                    return;
                    
                var previousValue = locationNumber;
                _locationNumber = value;
                var loggedValue = locationNumber;
                OnPropertyChanged("locationNumber", previousValue, loggedValue);                   
            }
        }

        public int presetNumber
        {
            get
            {
                return _presetNumber;
            }
            set
            {
                if (_presetNumber == value)
                    return;
                    
                var previousValue = presetNumber;
                _presetNumber = value;
                var loggedValue = presetNumber;
                OnPropertyChanged("presetNumber", previousValue, loggedValue);                   
            }
        }

        /// <summary>
        /// All four parameter-object properties carry this attribute with DisableChangeLogging set
        /// to true. The two number properties do not have it.
        /// </summary>
        [AuditLoggingAttribute(DisableChangeLogging=true)]
        public SampleParam sampleParam
        {
            get
            {
                return _sampleParam;
            }
            set
            {
                // Static object.Equals returns early when both values are null or are the same
                // reference. In any other case it defers to the Equals method of the stored
                // object.
                if (Equals(_sampleParam, value))
                    return;
                    
                var previousValue = sampleParam;
                _sampleParam = value;
                var loggedValue = sampleParam;
                OnPropertyChanged("sampleParam", previousValue, loggedValue);                   
            }
        }

        [AuditLoggingAttribute(DisableChangeLogging=true)]
        public ChannelParam channelParam
        {
            get
            {
                return _channelParam;
            }
            set
            {
                // ChannelParam does not override Equals, so this is a reference check. Changing
                // fields inside the current ChannelParam raises that object's own PropertyChanged,
                // not this property's.
                if (Equals(_channelParam, value))
                    return;
                    
                var previousValue = channelParam;
                _channelParam = value;
                var loggedValue = channelParam;
                OnPropertyChanged("channelParam", previousValue, loggedValue);                   
            }
        }

        [AuditLoggingAttribute(DisableChangeLogging=true)]
        public AlarmParam alarmParam
        {
            get
            {
                return _alarmParam;
            }
            set
            {
                // Replacing a non-null value with null, or null with a non-null value, counts as a
                // change and goes through the interceptor.
                if (Equals(_alarmParam, value))
                    return;
                    
                var previousValue = alarmParam;
                _alarmParam = value;
                var loggedValue = alarmParam;
                OnPropertyChanged("alarmParam", previousValue, loggedValue);                   
            }
        }

        [AuditLoggingAttribute(DisableChangeLogging=true)]
        public AlarmParam environmentalAlarmParam
        {
            get
            {
                return _environmentalAlarmParam;
            }
            set
            {
                if (Equals(_environmentalAlarmParam, value))
                    return;
                    
                var previousValue = environmentalAlarmParam;
                _environmentalAlarmParam = value;
                var loggedValue = environmentalAlarmParam;
                OnPropertyChanged("environmentalAlarmParam", previousValue, loggedValue);                   
            }
        }
        
        /// <summary>
        /// Marked so that serializers which honour this attribute do not store the subscribers
        /// along with the preset.
        /// </summary>
        [NonSerializedAttribute()]
        private PropertyChangedEventHandler _propertyChangedHandler;
        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                // Compare-and-swap loop: the combined delegate is stored only if the field still
                // holds the delegate that was read. If another thread changed it first, the loop
                // retries with the value CompareExchange returned.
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
                // This is the same retry loop as add, using Delegate.Remove. Removing an absent
                // handler changes nothing.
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
            // The local copy keeps a concurrent unsubscribe from making the field null between the
            // check and the invoke.
            PropertyChangedEventHandler handler = this._propertyChangedHandler;
            if ((handler != null))
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void OnPropertyChanged(string propertyName, object before, object after)
        {
            System.Action callbackMethod;
            // The captured lambda is the only route from the interceptor back to PropertyChanged
            // for this instance.
            callbackMethod = () =>
            {
                this.OnPropertyChanged(propertyName);
            };
            PropertyChangedNotificationInterceptor.Intercept(this, callbackMethod, propertyName, before, after);
        }
    }
}
