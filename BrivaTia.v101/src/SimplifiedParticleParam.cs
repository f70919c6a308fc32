/*
 * Wraps a single integer channel maximum in a bindable object that raises PropertyChanged when the
 * value changes. Unlike the location and recipe records, it has no Create helpers, so instances
 * come from direct construction or from a serializer setting channelMax. Subscriptions use the
 * same lock-free compare-and-swap event accessors.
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

    public class SimplifiedParticleParam : INotifyPropertyChanged
    {
        private int _channelMax;

        [NonSerialized]
        private PropertyChangedEventHandler propertyChanged;

        public int channelMax
        {
            get
            {
                return _channelMax;
            }

            set
            {
                // Integer comparison, so only a different number raises the event.
                if (_channelMax != value)
                {
                    _channelMax = value;
                    RaisePropertyChanged(new PropertyChangedEventArgs("channelMax"));
                }
            }
        }

        /// <summary>
        /// Each accessor retries its Combine or Remove until the field still equals the snapshot it
        /// started from.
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
            // Copying to a local keeps a concurrent unsubscribe from nulling the handler after the
            // check. Handlers run on the setter's thread.
            var handler = propertyChanged;
            if (!(handler is null))
            {
                handler(this, eventArgs);
            }
        }
    }
}
