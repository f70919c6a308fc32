/*
 * Holds a room name as a bindable object with one property. The data contract limits serialization
 * to Name and gives it the lower-case key name. Setting a different string raises PropertyChanged,
 * and the event's subscribers are updated through lock-free compare-and-swap loops.
 */
namespace BrivaTia.v101.Concretes
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Runtime.Serialization;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;

    #pragma warning disable CS8618
    #pragma warning disable CS0649
    #pragma warning disable CS8601
    #pragma warning disable CS8073

    [DataContract()]
    public class SimplifiedRoom : INotifyPropertyChanged
    {
        private string _name;

        [NonSerialized]
        private PropertyChangedEventHandler propertyChanged;

        /// <summary>
        /// The JSON key is name while the C# property is Name. PropertyChanged reports Name, the C#
        /// form, so listeners must filter on that and not on the JSON key.
        /// </summary>
        [DataMember(Name = "name")]
        public string Name
        {
            get
            {
                return _name;
            }

            set
            {
                // Ordinal comparison, so a change of letter case alone still raises the event,
                // while null over null does not.
                if (!string.Equals(_name, value, StringComparison.Ordinal))
                {
                    _name = value;
                    RaisePropertyChanged(new PropertyChangedEventArgs("Name"));
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                // The loop repeats only when another thread changed the field between the snapshot
                // and the swap.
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
            // The local copy keeps a concurrent unsubscribe from causing a null call. Handlers run
            // synchronously after _name is updated.
            var handler = propertyChanged;
            if (!(handler is null))
            {
                handler(this, eventArgs);
            }
        }
    }
}
