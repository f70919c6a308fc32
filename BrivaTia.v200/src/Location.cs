/*
 * Describes a location entry with a name, number, id, type and lists of group and preset numbers.
 * It raises change notifications through the same interceptor path as the parameter classes.
 * Create and CreateArray convert any object to this shape by serializing it to JSON and reading it
 * back. The numbered constructor builds a user-generated entry with starting lists.
 */
using Newtonsoft.Json;
using System;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;

namespace BrivaTia.v200.Concretes
{
    public class Location : System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Round-trips through JSON, so any object whose members match these property names becomes
        /// a Location. Members with no matching property are dropped under Json.NET's default
        /// settings. Passing null serializes to "null" and comes back as null.
        /// </summary>
        public static Location Create(object data)
        {
            return JsonConvert.DeserializeObject<Location>(JsonConvert.SerializeObject(data));
        }

        /// <summary>
        /// Same round trip for arrays; data that serializes to a JSON object rather than an array
        /// makes Json.NET throw.
        /// </summary>
        public static Location[] CreateArray(object data)
        {
            return JsonConvert.DeserializeObject<Location[]>(JsonConvert.SerializeObject(data));
        }

        #region Constructors

        /// <summary>
        /// Defines a new Location
        /// </summary>
        public Location()
        {

        }

        /// <summary>
        /// Defines a new Location
        /// </summary>
        /// <param name="locNumber">The location number for the new Location</param>
        public Location(int locNumber)
        {
            // Each assignment goes through its setter, so the interceptor is called during
            // construction, before any handler can have subscribed. For example, new Location(0)
            // skips the locationNumber notification because the field is already 0. groups and
            // presets each start with the single number 0, and type gets "userGenerated", the same
            // value Preset.CreateNewEmptyPreset uses.
            this.locationNumber = locNumber;
            this.type = "userGenerated";
            this.groups = new ObservableCollection<int>() { 0 };
            this.presets = new ObservableCollection<int>() { 0 };
        }

        #endregion

        #region Fields

        /// <summary>
        /// Backing fields; they stay null or 0 after the parameterless constructor until
        /// deserialization or a setter fills them.
        /// </summary>
        private string _name;
        private int _locationNumber;
        private ObservableCollection<int> _groups;
        private ObservableCollection<int> _presets;
        private string _type;
        private string _id;


        #endregion

        #region Properties

        public string name
        {
            get { return this._name; }
            set
            {
                // Ordinal comparison is case-sensitive, so changing "Lab" to "lab" notifies, while
                // null to null returns early.
                if (String.Equals(this._name, value, StringComparison.Ordinal))
                    return;
                var oldValue = this.name;
                this._name = value;
                var newValue = this.name;
                this.OnPropertyChanged("name", oldValue, newValue);
            }
        }

        public int locationNumber
        {
            get { return this._locationNumber; }
            set
            {
                // Plain value comparison: setting the current number again raises nothing.
                if (this._locationNumber == value)
                    return;
                var oldValue = this.locationNumber;
                this._locationNumber = value;
                var newValue = this.locationNumber;
                this.OnPropertyChanged("locationNumber", oldValue, newValue);
            }
        }

        public ObservableCollection<int> groups
        {
            get { return this._groups; }
            set
            {
                // Reference comparison: only assigning a different collection instance notifies,
                // and editing groups in place does not.
                if (Object.Equals(this._groups, value))
                    return;
                var oldValue = this.groups;
                this._groups = value;
                var newValue = this.groups;
                this.OnPropertyChanged("groups", oldValue, newValue);
            }
        }

        public ObservableCollection<int> presets
        {
            get { return this._presets; }
            set
            {
                if (Object.Equals(this._presets, value))
                    return;
                var oldValue = this.presets;
                this._presets = value;
                var newValue = this.presets;
                this.OnPropertyChanged("presets", oldValue, newValue);
            }
        }

        public string type
        {
            get { return this._type; }
            set
            {
                if (String.Equals(this._type, value, StringComparison.Ordinal))
                    return;
                var oldValue = this.type;
                this._type = value;
                var newValue = this.type;
                this.OnPropertyChanged("type", oldValue, newValue);
            }
        }

        public string id
        {
            get { return this._id; }
            set
            {
                if (String.Equals(this._id, value, StringComparison.Ordinal))
                    return;
                var oldValue = this.id;
                this._id = value;
                var newValue = this.id;
                this.OnPropertyChanged("id", oldValue, newValue);
            }
        }
        #endregion

        #region "Notify Property Changed stuff"
        /// <summary>
        /// Implements the INotifyPropertyChanged Interface
        /// </summary>
        [field: NonSerializedAttribute()]
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }


        protected void OnPropertyChanged(string propertyName, object before, object after)
        {
            Action raisePropertyChanged = () => OnPropertyChanged(propertyName);
            // PropertyChanged fires only if Intercept invokes the supplied callback.
            PropertyChangedNotificationInterceptor.Intercept(this, raisePropertyChanged, propertyName, before, after);
        }

        #endregion


    }
}
