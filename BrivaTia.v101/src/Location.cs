/*
 * Represents a location as a change-notifying object holding name, type and id strings and two
 * integer numbers. It can also build instances, singly or as an array, from any object by passing
 * that object through JSON. Setters skip equal values and otherwise store the value and raise
 * PropertyChanged with args from PropertyChangeArgs. Handlers are kept by the same
 * compare-and-swap event accessors used by the settings classes.
 */
namespace BrivaTia.v101.Concretes
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel;
    using System.Threading;
    using Newtonsoft.Json;

    public class Location: INotifyPropertyChanged
    {
        /// <summary>
        /// The method serializes data to JSON text and deserializes that text as a Location, so any
        /// input whose property names match fills the fields; Json.NET matches names
        /// case-insensitively by default. Missing names keep their defaults of null or 0, unknown
        /// ones are ignored, and null data yields null. The result is a new object unrelated to
        /// data and has no subscribers yet, so the setters run silently during deserialization.
        /// </summary>
        public static Location Create(object data)
        {
            return JsonConvert.DeserializeObject<Location>(JsonConvert.SerializeObject(data));
        }
        /// <summary>
        /// This performs the same round trip for a collection. Data must serialize to a JSON array,
        /// for example a list of dictionaries, otherwise deserialization throws; an empty array
        /// gives an empty Location[].
        /// </summary>
        public static Location[] CreateArray(object data)
        {
            return JsonConvert.DeserializeObject<Location[]>(JsonConvert.SerializeObject(data));
        }

        private string _name;

        public string name
        {
            get {
                return this._name;
            }
            set {
                if (string.Equals(this._name, value, StringComparison.Ordinal)) {
                    return;
                }
                this._name = value;
                this.OnPropertyChanged(PropertyChangeArgs.name);
            }
        }

        private int _locationNumber;

        public int locationNumber
        {
            get {
                return this._locationNumber;
            }
            set {
                // For example, setting 5 over 5 returns early with no event, while changing 5 to 6
                // stores 6 and raises one locationNumber notification.
                if (this._locationNumber == value) {
                    return;
                }
                this._locationNumber = value;
                this.OnPropertyChanged(PropertyChangeArgs.locationNumber);
            }
        }

        private int _roomNumber;

        public int roomNumber
        {
            get {
                return this._roomNumber;
            }
            set {
                if (this._roomNumber == value) {
                    return;
                }
                this._roomNumber = value;
                this.OnPropertyChanged(PropertyChangeArgs.roomNumber);
            }
        }

        private string _type;

        public string type
        {
            get {
                return this._type;
            }
            set {
                // This is an ordinal, case-sensitive comparison as for name, and id follows the
                // same rule.
                if (string.Equals(this._type, value, StringComparison.Ordinal)) {
                    return;
                }
                this._type = value;
                this.OnPropertyChanged(PropertyChangeArgs.type);
            }
        }

        private string _id;

        public string id
        {
            get {
                return this._id;
            }
            set {
                if (string.Equals(this._id, value, StringComparison.Ordinal)) {
                    return;
                }
                this._id = value;
                this.OnPropertyChanged(PropertyChangeArgs.id);
            }
        }


        [field: NonSerialized]
        private PropertyChangedEventHandler _propertyChanged;

        public event PropertyChangedEventHandler PropertyChanged
        {
            add {
                PropertyChangedEventHandler handler = this._propertyChanged;
                PropertyChangedEventHandler handler2;
                do {
                    handler2 = handler;
                    PropertyChangedEventHandler value2 = (PropertyChangedEventHandler)Delegate.Combine(handler2, value);
                    handler = Interlocked.CompareExchange<PropertyChangedEventHandler>(ref this._propertyChanged, value2, handler2);
                }
                while (handler != handler2);
            }
            remove {
                PropertyChangedEventHandler handler = this._propertyChanged;
                PropertyChangedEventHandler handler2;
                do {
                    handler2 = handler;
                    PropertyChangedEventHandler value2 = (PropertyChangedEventHandler)Delegate.Remove(handler2, value);
                    handler = Interlocked.CompareExchange<PropertyChangedEventHandler>(ref this._propertyChanged, value2, handler2);
                }
                while (handler != handler2);
            }
        }

        protected void OnPropertyChanged(PropertyChangedEventArgs eventArgs)
        {
            PropertyChangedEventHandler handler = this._propertyChanged;
            if (handler != null) {
                handler(this, eventArgs);
            }
        }
    }
}
