/*
 * Holds a location as a bindable pair of a number and a name. Factory methods build one instance
 * or an array from any object through a JSON round trip. Setters store a value and raise
 * PropertyChanged only when it changes. The event's subscriber list is updated with the same
 * lock-free compare-and-swap pattern the other records here use.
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

    public class SimplifiedLocation : INotifyPropertyChanged
    {
        private int _locationNumber;

        private string _name;

        [NonSerialized]
        private PropertyChangedEventHandler propertyChanged;

        /// <summary>
        /// Serializes data with Json.NET and reads it back as a SimplifiedLocation, matching
        /// locationNumber and name case-insensitively and ignoring other members. A null input
        /// yields null.
        /// </summary>
        public static SimplifiedLocation Create(Object data) {
            return JsonConvert.DeserializeObject<SimplifiedLocation>(JsonConvert.SerializeObject(data));
        }

        /// <summary>
        /// The input must serialize to a JSON array, for example a List of objects with
        /// locationNumber and name members. A single object serializes to a JSON object, and
        /// Json.NET throws when asked to read that as an array.
        /// </summary>
        public static SimplifiedLocation[] CreateArray(Object data) {
            return JsonConvert.DeserializeObject<SimplifiedLocation[]>(JsonConvert.SerializeObject(data));
        }

        public int locationNumber
        {
            get
            {
                return _locationNumber;
            }

            set
            {
                // Plain integer comparison, so setting the same number again raises no event.
                if (_locationNumber != value)
                {
                    _locationNumber = value;
                    RaisePropertyChanged(new PropertyChangedEventArgs("locationNumber"));
                }
            }
        }

        public string name
        {
            get
            {
                return _name;
            }

            set
            {
                if (!string.Equals(_name, value, StringComparison.Ordinal))
                {
                    _name = value;
                    RaisePropertyChanged(new PropertyChangedEventArgs("name"));
                }
            }
        }

        /// <summary>
        /// Each loop retries until the field still holds the snapshot it combined from, so
        /// concurrent subscribes and unsubscribes are both kept.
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
            // The local copy guards against a concurrent unsubscribe between the null check and
            // the call.
            var handler = propertyChanged;
            if (!(handler is null))
            {
                handler(this, eventArgs);
            }
        }
    }
}
