/*
 * Wraps a single integer sample time in a bindable object that raises PropertyChanged when the
 * value changes. It has no Create helpers, so values arrive by direct assignment or through a
 * serializer setting sampleTime. Subscriptions use lock-free compare-and-swap event accessors like
 * the other records.
 */
namespace BrivaTia.v101.Concretes
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;

    #pragma warning disable CS8618
    #pragma warning disable CS0649
    #pragma warning disable CS8601
    #pragma warning disable CS8073

    public class SimplifiedSampleParam : INotifyPropertyChanged
    {
        private int _sampleTime;

        [NonSerialized]
        private PropertyChangedEventHandler propertyChanged;

        public int sampleTime
        {
            get
            {
                return _sampleTime;
            }

            set
            {
                // Integer comparison, so assigning the current value raises nothing.
                if (_sampleTime != value)
                {
                    _sampleTime = value;
                    RaisePropertyChanged(new PropertyChangedEventArgs("sampleTime"));
                }
            }
        }

        /// <summary>
        /// Each accessor recombines from the latest field value until its swap succeeds, so no
        /// concurrent subscription change is lost.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                var subscribers = propertyChanged;
                while (true)
                {
                    var deleg = (PropertyChangedEventHandler)Delegate.Combine(subscribers, value);
                    var updated = System.Threading.Interlocked.CompareExchange(ref propertyChanged, deleg, subscribers);
                    if (ReferenceEquals(updated, subscribers))
                    {
                        break;
                    }

                    subscribers = updated;
                }
            }

            remove
            {
                var subscribers = propertyChanged;
                while (true)
                {
                    var deleg = (PropertyChangedEventHandler)Delegate.Remove(subscribers, value);
                    var updated = System.Threading.Interlocked.CompareExchange(ref propertyChanged, deleg, subscribers);
                    if (ReferenceEquals(updated, subscribers))
                    {
                        break;
                    }

                    subscribers = updated;
                }
            }
        }

        protected void RaisePropertyChanged(PropertyChangedEventArgs eventArgs)
        {
            // Reading the field once avoids a null call if the last handler is removed
            // concurrently. A throwing handler escapes the setter.
            var handler = propertyChanged;
            if (!(handler is null))
            {
                handler(this, eventArgs);
            }
        }
    }
}
