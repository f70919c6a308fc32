/*
 * Holds one sample record as a bindable object. It carries a timestamp and cycle number, lists of
 * channel and analog labels, readings and validity flags, references to a user, recipe, room and
 * location, a batch string, several status values and an id. Instances are built either by setting
 * properties or through Create, which copies any object's public shape into a Sample with a JSON
 * round trip. Every setter stores the value and raises PropertyChanged only when the new value
 * differs from the stored one. Subscribers to that event live in one delegate field that is
 * updated without locks.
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

    /// <summary>
    /// Property names are lower camel case, and Create reads JSON keys against them because no
    /// attributes rename them. Each PropertyChangedEventArgs carries the property name as a literal
    /// string, so renaming a property means changing that string too, or listeners stop matching
    /// it.
    /// </summary>
    public class Sample : INotifyPropertyChanged
    {
        /// <summary>
        /// Held as text, not as a DateTime, and compared ordinally in the setter, so two spellings
        /// of the same instant count as a change.
        /// </summary>
        private string _timestamp;

        private int _cycleNumber;

        /// <summary>
        /// Nothing in the class ties the lengths of channelLabels, channelData and validChannels
        /// together. Each list is replaced on its own, so any pairing by index is left to the code
        /// that reads them.
        /// </summary>
        private List<string> _channelLabels;

        private List<int> _channelData;

        private List<bool> _validChannels;

        private List<string> _analogLabels;

        /// <summary>
        /// Entries are nullable doubles, so a position can hold no reading. Code that sums or plots
        /// analogData has to skip nulls.
        /// </summary>
        private List<double?> _analogData;

        private List<bool> _validAnalogs;

        private User _user;

        private Recipe _recipe;

        private Room _room;

        private Location _location;

        private string _batch;

        private RecordStatus _recordStatus;

        private FlowStatus _flowStatus;

        private LaserStatus _laserStatus;

        private PhotoampError _photoampStatus;

        private ServiceStatus _serviceStatus;

        private string _id;

        /// <summary>
        /// Keeps the subscriber list out of the object's serialized state, so handlers are not
        /// written out with the data.
        /// </summary>
        [NonSerialized]
        private PropertyChangedEventHandler propertyChanged;

        /// <summary>
        /// Serializes data to JSON with Json.NET and deserializes that text as a new Sample. Any
        /// object, anonymous type or JObject whose member names match the properties fills them; by
        /// default, unmatched members are ignored and key matching on read is case-insensitive.
        /// Passing null produces the JSON text null and so a null result. The new instance starts
        /// with no subscribers.
        /// </summary>
        public static Sample Create(Object data) {
            return JsonConvert.DeserializeObject<Sample>(JsonConvert.SerializeObject(data));
        }

        public string timestamp
        {
            get
            {
                return _timestamp;
            }

            set
            {
                // Ordinal comparison means a change of letter case alone raises the event, while
                // assigning null over null does not.
                if (!string.Equals(_timestamp, value, StringComparison.Ordinal))
                {
                    _timestamp = value;
                    RaisePropertyChanged(new PropertyChangedEventArgs("timestamp"));
                }
            }
        }

        public int cycleNumber
        {
            get
            {
                return _cycleNumber;
            }

            set
            {
                if (_cycleNumber != value)
                {
                    _cycleNumber = value;
                    RaisePropertyChanged(new PropertyChangedEventArgs("cycleNumber"));
                }
            }
        }

        public List<string> channelLabels
        {
            get
            {
                return _channelLabels;
            }

            set
            {
                // List does not override Equals, so this is a reference check. Assigning a new
                // list with the same items raises the event. Adding to or editing the current list
                // in place raises nothing, because the setter never runs.
                if (!object.Equals(_channelLabels, value))
                {
                    _channelLabels = value;
                    RaisePropertyChanged(new PropertyChangedEventArgs("channelLabels"));
                }
            }
        }

        public List<int> channelData
        {
            get
            {
                return _channelData;
            }

            set
            {
                if (!object.Equals(_channelData, value))
                {
                    _channelData = value;
                    RaisePropertyChanged(new PropertyChangedEventArgs("channelData"));
                }
            }
        }

        public List<bool> validChannels
        {
            get
            {
                return _validChannels;
            }

            set
            {
                if (!object.Equals(_validChannels, value))
                {
                    _validChannels = value;
                    RaisePropertyChanged(new PropertyChangedEventArgs("validChannels"));
                }
            }
        }

        public List<string> analogLabels
        {
            get
            {
                return _analogLabels;
            }

            set
            {
                if (!object.Equals(_analogLabels, value))
                {
                    _analogLabels = value;
                    RaisePropertyChanged(new PropertyChangedEventArgs("analogLabels"));
                }
            }
        }

        public List<double?> analogData
        {
            get
            {
                return _analogData;
            }

            set
            {
                if (!object.Equals(_analogData, value))
                {
                    _analogData = value;
                    RaisePropertyChanged(new PropertyChangedEventArgs("analogData"));
                }
            }
        }

        public List<bool> validAnalogs
        {
            get
            {
                return _validAnalogs;
            }

            set
            {
                if (!object.Equals(_validAnalogs, value))
                {
                    _validAnalogs = value;
                    RaisePropertyChanged(new PropertyChangedEventArgs("validAnalogs"));
                }
            }
        }

        public User user
        {
            get
            {
                return _user;
            }

            set
            {
                // The check uses whatever Equals User defines. Without an override it is reference
                // equality, so assigning the same instance again stays silent.
                if (!object.Equals(_user, value))
                {
                    _user = value;
                    RaisePropertyChanged(new PropertyChangedEventArgs("user"));
                }
            }
        }

        public Recipe recipe
        {
            get
            {
                return _recipe;
            }

            set
            {
                if (!object.Equals(_recipe, value))
                {
                    _recipe = value;
                    RaisePropertyChanged(new PropertyChangedEventArgs("recipe"));
                }
            }
        }

        public Room room
        {
            get
            {
                return _room;
            }

            set
            {
                if (!object.Equals(_room, value))
                {
                    _room = value;
                    RaisePropertyChanged(new PropertyChangedEventArgs("room"));
                }
            }
        }

        public Location location
        {
            get
            {
                return _location;
            }

            set
            {
                if (!object.Equals(_location, value))
                {
                    _location = value;
                    RaisePropertyChanged(new PropertyChangedEventArgs("location"));
                }
            }
        }

        public string batch
        {
            get
            {
                return _batch;
            }

            set
            {
                if (!string.Equals(_batch, value, StringComparison.Ordinal))
                {
                    _batch = value;
                    RaisePropertyChanged(new PropertyChangedEventArgs("batch"));
                }
            }
        }

        public RecordStatus recordStatus
        {
            get
            {
                return _recordStatus;
            }

            set
            {
                if (!object.Equals(_recordStatus, value))
                {
                    _recordStatus = value;
                    RaisePropertyChanged(new PropertyChangedEventArgs("recordStatus"));
                }
            }
        }

        public FlowStatus flowStatus
        {
            get
            {
                return _flowStatus;
            }

            set
            {
                if (!object.Equals(_flowStatus, value))
                {
                    _flowStatus = value;
                    RaisePropertyChanged(new PropertyChangedEventArgs("flowStatus"));
                }
            }
        }

        public LaserStatus laserStatus
        {
            get
            {
                return _laserStatus;
            }

            set
            {
                if (!object.Equals(_laserStatus, value))
                {
                    _laserStatus = value;
                    RaisePropertyChanged(new PropertyChangedEventArgs("laserStatus"));
                }
            }
        }

        public PhotoampError photoampStatus
        {
            get
            {
                return _photoampStatus;
            }

            set
            {
                if (!object.Equals(_photoampStatus, value))
                {
                    _photoampStatus = value;
                    RaisePropertyChanged(new PropertyChangedEventArgs("photoampStatus"));
                }
            }
        }

        public ServiceStatus serviceStatus
        {
            get
            {
                return _serviceStatus;
            }

            set
            {
                if (!object.Equals(_serviceStatus, value))
                {
                    _serviceStatus = value;
                    RaisePropertyChanged(new PropertyChangedEventArgs("serviceStatus"));
                }
            }
        }

        public string id
        {
            get
            {
                return _id;
            }

            set
            {
                // Ordinal comparison, as for timestamp and batch. An id that differs only in case
                // counts as a new value.
                if (!string.Equals(_id, value, StringComparison.Ordinal))
                {
                    _id = value;
                    RaisePropertyChanged(new PropertyChangedEventArgs("id"));
                }
            }
        }

        /// <summary>
        /// Custom accessors replace the compiler-generated ones and keep subscribers in
        /// propertyChanged through a compare-and-swap loop instead of a lock. Adds and removes made
        /// at the same time from different threads are therefore not lost.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                var subscribers = propertyChanged;
                while (true)
                {
                    // Delegates are immutable, so Combine builds a new invocation list from the
                    // snapshot plus value. A null snapshot simply yields value.
                    var deleg = (PropertyChangedEventHandler)Delegate.Combine(subscribers, value);
                    // Installs the new list only if the field still holds the snapshot, and
                    // returns whatever the field held at that moment.
                    var updated = System.Threading.Interlocked.CompareExchange(ref propertyChanged, deleg, subscribers);
                    // A match means no other thread changed the field in between and the swap took
                    // effect. Example: threads adding A and B together both snapshot null. One
                    // swap wins, the other sees A, recombines to A plus B and succeeds on the next
                    // pass.
                    if (ReferenceEquals(updated, subscribers))
                    {
                        break;
                    }

                    // Retries from the value another thread installed, not from the stale
                    // snapshot.
                    subscribers = updated;
                }
            }

            remove
            {
                var subscribers = propertyChanged;
                while (true)
                {
                    // Remove drops the last occurrence of value from the snapshot's list. Removing
                    // a handler that was never added returns the same list, and the swap still
                    // succeeds and exits.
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

        /// <summary>
        /// Reads the field once into a local, so a concurrent unsubscribe between the null check
        /// and the call cannot turn the call into a null dereference.
        /// </summary>
        protected void RaisePropertyChanged(PropertyChangedEventArgs eventArgs)
        {
            var handler = propertyChanged;
            if (!(handler is null))
            {
                // Handlers run synchronously on the setter's thread after the backing field
                // already holds the new value. A handler that throws propagates out of the setter,
                // and the value stays changed.
                handler(this, eventArgs);
            }
        }
    }
}
