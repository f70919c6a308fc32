/*
 * Holds a username as a bindable object with one property. The data contract serializes only
 * Username, under the lower-case key username. The setter raises PropertyChanged on an ordinal
 * change of the string, and subscribers are kept in a delegate field updated by lock-free
 * compare-and-swap loops.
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
    public class SimplifiedUser : INotifyPropertyChanged
    {
        private string _username;

        [NonSerialized]
        private PropertyChangedEventHandler propertyChanged;

        /// <summary>
        /// The JSON key is username, but the event reports Username, the C# property name.
        /// Listeners filter on the latter.
        /// </summary>
        [DataMember(Name = "username")]
        public string Username
        {
            get
            {
                return _username;
            }

            set
            {
                // Ordinal comparison: a different letter case counts as a new username and raises
                // the event.
                if (!string.Equals(_username, value, StringComparison.Ordinal))
                {
                    _username = value;
                    RaisePropertyChanged(new PropertyChangedEventArgs("Username"));
                }
            }
        }

        /// <summary>
        /// Add and remove each retry Combine or Remove against the latest field value until
        /// CompareExchange confirms nothing changed in between.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                var subscribers = propertyChanged;
                while ((true))
                {
                    var deleg = (PropertyChangedEventHandler)System.Delegate.Combine(subscribers, value);
                    var updated = System.Threading.Interlocked.CompareExchange(ref propertyChanged, deleg, subscribers);
                    if (object.ReferenceEquals(updated, subscribers))
                    {
                        break;
                    }

                    subscribers = updated;
                }
            }

            remove
            {
                var subscribers = propertyChanged;
                while ((true))
                {
                    var deleg = (PropertyChangedEventHandler)System.Delegate.Remove(subscribers, value);
                    var updated = System.Threading.Interlocked.CompareExchange(ref propertyChanged, deleg, subscribers);
                    if (object.ReferenceEquals(updated, subscribers))
                    {
                        break;
                    }

                    subscribers = updated;
                }
            }
        }

        protected void RaisePropertyChanged(PropertyChangedEventArgs eventArgs)
        {
            // The local copy guards against a concurrent unsubscribe between the check and the
            // call. Handlers see the updated _username.
            var handler = propertyChanged;
            if ((!(handler is null)))
            {
                handler(this, eventArgs);
            }
        }
    }
}
