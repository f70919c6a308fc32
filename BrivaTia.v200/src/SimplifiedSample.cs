/*
 * Bundles one sample's analog and channel readings, labels, units and validity flags with its
 * location, recipe, preset, certification, status objects, group, batch, tags, user, timestamp,
 * alarm status and partial options into one data-contract object. Every setter skips an equal
 * value, otherwise stores it and passes the name with old and new values to
 * PropertyChangedNotificationInterceptor.Intercept. The sample does not subscribe to nested
 * objects, so a flag flipping inside RecordStatus or FlowStatus raises only that object's event.
 * Collections edited in place likewise bypass these setters.
 */
using Newtonsoft.Json;
using System;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace BrivaTia.v200.Concretes
{
    /// <summary>
    /// DataContractSerializer writes only the members marked DataMember, and the Name values set
    /// the wire keys, which differ in case from several property names.
    /// </summary>
    [DataContract]
    public class SimplifiedSample : INotifyPropertyChanged
    {
        #region Fields
        /// <summary>
        /// The fields have no initializers, so every collection and nested object is null until it
        /// is assigned or deserialized, and callers must null-check before indexing.
        /// </summary>
        private ObservableCollection<double?> _analogData;
        private ObservableCollection<string> _analogDataUnits;
        private ObservableCollection<string> _analogLabels;
        private ObservableCollection<int> _channelData;
        private ObservableCollection<string> _channelLabels;
        private SimplifiedLocation _location;
        private SimplifiedRecipe _recipe;
        private SimplifiedPreset _preset;
        private SimplifiedCertification _certification;
        private RecordStatus _recordStatus;
        private FlowStatus _flowStatus;
        private LaserStatus _laserStatus;
        private ServiceStatus _serviceStatus;
        private SimplifiedGroup _group;
        private string _batch;
        private ObservableCollection<DataTag> _dataTags;
        private User _user;
        private DateTime _timestamp;
        private ObservableCollection<bool> _validAnalogs;
        private ObservableCollection<bool> _validChannels;
        private SimplifiedAlarmStatus _alarmStatus;
        private SimplifiedPartialOptions _partial;
        #endregion
        #region Properties
        /// <summary>
        /// analogData holds nullable doubles, so a single reading can be null while its slot in the
        /// collection remains.
        /// </summary>
        [DataMember(Name = "analogData")]
        public ObservableCollection<double?> analogData
        {
            get { return _analogData; }
            set
            {
                // ObservableCollection does not override Equals, so this compares references.
                // Assigning a new collection with identical items still notifies, while Add or
                // Remove on the current one never reaches this setter.
                if (Equals(_analogData, value)) return;

                var oldValue = analogData;
                _analogData = value;
                var newValue = analogData;

                OnPropertyChanged("analogData", oldValue, newValue);
            }
        }
        /// <summary>
        /// Serialized alongside the other analog lists, so it survives a round trip with them.
        /// </summary>
        [DataMember(Name = "analogDataUnits")]
        public ObservableCollection<string> analogDataUnits
        {
            get { return _analogDataUnits; }
            set
            {
                if (Equals(_analogDataUnits, value)) return;

                var oldValue = analogDataUnits;
                _analogDataUnits = value;
                var newValue = analogDataUnits;

                OnPropertyChanged("analogDataUnits", oldValue, newValue);
            }
        }
        [DataMember(Name = "analogLabels")]
        public ObservableCollection<string> analogLabels
        {
            get { return _analogLabels; }
            set
            {
                if (Equals(_analogLabels, value)) return;

                var oldValue = analogLabels;
                _analogLabels = value;
                var newValue = analogLabels;

                OnPropertyChanged("analogLabels", oldValue, newValue);
            }
        }
        [DataMember(Name = "channelData")]
        public ObservableCollection<int> channelData
        {
            get { return _channelData; }
            set
            {
                if (Equals(_channelData, value)) return;

                var oldValue = channelData;
                _channelData = value;
                var newValue = channelData;

                OnPropertyChanged("channelData", oldValue, newValue);
            }
        }
        [DataMember(Name = "channelLabels")]
        public ObservableCollection<string> channelLabels
        {
            get { return _channelLabels; }
            set
            {
                if (Equals(_channelLabels, value)) return;

                var oldValue = channelLabels;
                _channelLabels = value;
                var newValue = channelLabels;

                OnPropertyChanged("channelLabels", oldValue, newValue);
            }
        }
        /// <summary>
        /// The wire name is Location but the change notification uses location. Code matching
        /// serialized keys and code listening to PropertyChanged must therefore use different
        /// casing, and the same split applies to the other capitalised names such as Recipe, Batch
        /// and User.
        /// </summary>
        [DataMember(Name = "Location")]
        public SimplifiedLocation location
        {
            get { return _location; }
            set
            {
                // For these nested types the result depends on their own Equals. Without an
                // override it is a reference check, so a separate but modified instance notifies,
                // while changes made to the held instance do not.
                if (Equals(_location, value)) return;

                var oldValue = location;
                _location = value;
                var newValue = location;

                OnPropertyChanged("location", oldValue, newValue);
            }
        }
        [DataMember(Name = "Recipe")]
        public SimplifiedRecipe recipe
        {
            get { return _recipe; }
            set
            {
                if (Equals(_recipe, value)) return;

                var oldValue = recipe;
                _recipe = value;
                var newValue = recipe;

                OnPropertyChanged("recipe", oldValue, newValue);
            }
        }
        [DataMember(Name = "Preset")]
        public SimplifiedPreset preset
        {
            get { return _preset; }
            set
            {
                if (Equals(_preset, value)) return;

                var oldValue = preset;
                _preset = value;
                var newValue = preset;

                OnPropertyChanged("preset", oldValue, newValue);
            }
        }
        [DataMember(Name = "Certification")]
        public SimplifiedCertification certification
        {
            get { return _certification; }
            set
            {
                if (Equals(_certification, value)) return;

                var oldValue = certification;
                _certification = value;
                var newValue = certification;

                OnPropertyChanged("certification", oldValue, newValue);
            }
        }
        /// <summary>
        /// Replacing recordStatus notifies here, but toggling alarm or laser on the existing
        /// instance raises only RecordStatus's own PropertyChanged, which this class does not
        /// forward.
        /// </summary>
        [DataMember(Name = "RecordStatus")]
        public RecordStatus recordStatus
        {
            get { return _recordStatus; }
            set
            {
                if (Equals(_recordStatus, value)) return;

                var oldValue = recordStatus;
                _recordStatus = value;
                var newValue = recordStatus;

                OnPropertyChanged("recordStatus", oldValue, newValue);
            }
        }
        /// <summary>
        /// As with recordStatus, changes to flowRate, bad or no on the held FlowStatus are reported
        /// by that object alone.
        /// </summary>
        [DataMember(Name = "FlowStatus")]
        public FlowStatus flowStatus
        {
            get { return _flowStatus; }
            set
            {
                if (Equals(_flowStatus, value)) return;

                var oldValue = flowStatus;
                _flowStatus = value;
                var newValue = flowStatus;

                OnPropertyChanged("flowStatus", oldValue, newValue);
            }
        }
        [DataMember(Name = "LaserStatus")]
        public LaserStatus laserStatus
        {
            get { return _laserStatus; }
            set
            {
                if (Equals(_laserStatus, value)) return;

                var oldValue = laserStatus;
                _laserStatus = value;
                var newValue = laserStatus;

                OnPropertyChanged("laserStatus", oldValue, newValue);
            }
        }
        [DataMember(Name = "ServiceStatus")]
        public ServiceStatus serviceStatus
        {
            get { return _serviceStatus; }
            set
            {
                if (Equals(_serviceStatus, value)) return;

                var oldValue = serviceStatus;
                _serviceStatus = value;
                var newValue = serviceStatus;

                OnPropertyChanged("serviceStatus", oldValue, newValue);
            }
        }
        [DataMember(Name = "Group")]
        public SimplifiedGroup group
        {
            get { return _group; }
            set
            {
                if (Equals(_group, value)) return;

                var oldValue = group;
                _group = value;
                var newValue = group;

                OnPropertyChanged("group", oldValue, newValue);
            }
        }
        [DataMember(Name = "Batch")]
        public string batch
        {
            get { return _batch; }
            set
            {
                // The ordinal comparison is case-sensitive, so batch values that differ only in
                // case notify; two nulls are equal, but null and an empty string are not.
                if (string.Equals(_batch, value, StringComparison.Ordinal)) return;

                var oldValue = batch;
                _batch = value;
                var newValue = batch;

                OnPropertyChanged("batch", oldValue, newValue);
            }
        }
        /// <summary>
        /// dataTags follows the same reference check, so tags added to the existing collection do
        /// not raise dataTags.
        /// </summary>
        [DataMember(Name = "dataTags")]
        public ObservableCollection<DataTag> dataTags
        {
            get { return _dataTags; }
            set
            {
                if (Equals(_dataTags, value)) return;

                var oldValue = dataTags;
                _dataTags = value;
                var newValue = dataTags;

                OnPropertyChanged("dataTags", oldValue, newValue);
            }
        }
        [DataMember(Name = "User")]
        public User user
        {
            get { return _user; }
            set
            {
                if (Equals(_user, value)) return;

                var oldValue = user;
                _user = value;
                var newValue = user;

                OnPropertyChanged("user", oldValue, newValue);
            }
        }
        [DataMember(Name = "timestamp")]
        public DateTime timestamp
        {
            get { return _timestamp; }
            set
            {
                // DateTime.Equals compares only ticks and ignores Kind. Swapping a Utc value for a
                // Local one with the same ticks is therefore treated as no change and sends
                // nothing.
                if (DateTime.Equals(_timestamp, value)) return;
                var oldValue = timestamp;
                _timestamp = value;
                var newValue = timestamp;

                OnPropertyChanged("timestamp", oldValue, newValue);
            }
        }
        /// <summary>
        /// validAnalogs and validChannels are separate collections of bools, and nothing here keeps
        /// their counts matched to analogData or channelData, so check lengths before indexing
        /// across them.
        /// </summary>
        [DataMember(Name = "validAnalogs")]
        public ObservableCollection<bool> validAnalogs
        {
            get { return _validAnalogs; }
            set
            {
                if (Equals(_validAnalogs, value)) return;

                var oldValue = validAnalogs;
                _validAnalogs = value;
                var newValue = validAnalogs;

                OnPropertyChanged("validAnalogs", oldValue, newValue);
            }
        }
        [DataMember(Name = "validChannels")]
        public ObservableCollection<bool> validChannels
        {
            get { return _validChannels; }
            set
            {
                if (Equals(_validChannels, value)) return;

                var oldValue = validChannels;
                _validChannels = value;
                var newValue = validChannels;

                OnPropertyChanged("validChannels", oldValue, newValue);
            }
        }
        [DataMember(Name = "alarmStatus")]
        public SimplifiedAlarmStatus alarmStatus
        {
            get { return _alarmStatus; }
            set
            {
                if (Equals(_alarmStatus, value)) return;

                var oldValue = alarmStatus;
                _alarmStatus = value;
                var newValue = alarmStatus;

                OnPropertyChanged("alarmStatus", oldValue, newValue);
            }
        }
        /// <summary>
        /// partial is serialized under the same lower-case name as the property, so here the wire
        /// name and the notification name agree.
        /// </summary>
        [DataMember(Name = "partial")]
        public SimplifiedPartialOptions partial
        {
            get { return _partial; }
            set
            {
                if (Equals(_partial, value)) return;

                var oldValue = partial;
                _partial = value;
                var newValue = partial;

                OnPropertyChanged("partial", oldValue, newValue);
            }
        }
        #endregion
        #region INotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// This raises the event on the thread that calls it, and only when at least one handler is
        /// attached. The args carry only the name, so handlers read the new value back from the
        /// sample.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        /// <summary>
        /// Every setter above funnels through here. Whether and when the event is raised is up to
        /// the interceptor, which receives the sample, the raising action, the name and both
        /// values.
        /// </summary>
        protected void OnPropertyChanged(string propertyName, object before, object after)
        {
            Action action = () => this.OnPropertyChanged(propertyName);
            PropertyChangedNotificationInterceptor.Intercept(this, action, propertyName, before, after);
        }
        #endregion
    }
}
