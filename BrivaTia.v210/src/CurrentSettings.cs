/*
 * Tracks the current selections and state (firmware version, batch, location, recipe,
 * certification, preset, group, user and an id) and notifies listeners when one of them changes.
 * It is also a JSON shape for Newtonsoft.Json. Each setter follows the same routine: skip the
 * assignment when the value is unchanged, otherwise store it and pass the name, old value and new
 * value to PropertyChangedNotificationInterceptor, which receives a closure that raises
 * PropertyChanged. Newtonsoft fills the properties through these same setters, so deserializing a
 * payload also goes through the interceptor.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using BrivaTia.v200.Concretes;

namespace BrivaTia.v210.Concretes
{
    /// <summary>
    /// With DataContract on the class, Newtonsoft.Json serializes only members marked with
    /// JsonProperty or DataMember. Every property here carries one of them, so all are included.
    /// </summary>
    [DataContract]
    public class CurrentSettings:INotifyPropertyChanged
    {
        private string _currentFirmwareVersion;
        /// <summary>
        /// NullValueHandling.Ignore leaves the key out of the JSON when the value is null, instead
        /// of writing "currentFirmwareVersion": null.
        /// </summary>
        [JsonProperty("currentFirmwareVersion", NullValueHandling= NullValueHandling.Ignore)]
        public string CurrentFirmwareVersion
        {
            get { return _currentFirmwareVersion; }
            set
            {
                // The ordinal comparison is case-sensitive, so a value that differs only in case
                // still counts as a change and notifies.
                if (string.Equals(_currentFirmwareVersion, value, StringComparison.Ordinal))
                    return;

                var before = this.CurrentFirmwareVersion;
                _currentFirmwareVersion = value;
                var after = this.CurrentFirmwareVersion;
                OnPropertyChanged("CurrentFirmwareVersion", before, after);
            }
        }

        private string _currentBatch;
        [JsonProperty("currentBatch", NullValueHandling = NullValueHandling.Ignore)]
        public string CurrentBatch
        {
            get { return _currentBatch; }
            set
            {
                if (string.Equals(_currentBatch, value, StringComparison.Ordinal))
                    return;

                var before = this.CurrentBatch;
                _currentBatch = value;
                var after = this.CurrentBatch;
                OnPropertyChanged("CurrentBatch", before, after);
            }
        }

        private Location _currentLocation;
        [JsonProperty("currentLocation", NullValueHandling = NullValueHandling.Ignore)]
        public Location CurrentLocation
        {
            get { return _currentLocation; }
            set
            {
                // The static Equals returns true for the same reference or for two nulls.
                // Otherwise it defers to Location's own Equals, so what counts as unchanged
                // depends on that type.
                if (Equals(_currentLocation, value))
                    return;

                var before = this.CurrentLocation;
                _currentLocation = value;
                var after = this.CurrentLocation;
                OnPropertyChanged("CurrentLocation", before, after);
            }
        }

        private Recipe _currentRecipe;
        /// <summary>
        /// Unlike most properties here, a null recipe is written out explicitly as "currentRecipe":
        /// null rather than left out. currentCertification below is handled the same way.
        /// </summary>
        [JsonProperty("currentRecipe", NullValueHandling = NullValueHandling.Include)]
        public Recipe CurrentRecipe
        {
            get { return _currentRecipe; }
            set
            {
                if (Equals(_currentRecipe, value))
                    return;

                var before = this.CurrentRecipe;
                _currentRecipe = value;
                var after = this.CurrentRecipe;
                OnPropertyChanged("CurrentRecipe", before, after);
            }
        }

        /// <summary>
        /// The field holds the Certification type from BrivaTia.v200.Concretes, which is a
        /// different type from the Certification declared in this namespace.
        /// </summary>
        private v200.Concretes.Certification _currentCertification;
        [JsonProperty("currentCertification", NullValueHandling = NullValueHandling.Include)]
        public v200.Concretes.Certification CurrentCertification
        {
            get { return _currentCertification; }
            set
            {
                if (Equals(_currentCertification, value))
                    return;

                var before = this.CurrentCertification;
                _currentCertification = value;
                var after = this.CurrentCertification;
                OnPropertyChanged("CurrentCertification", before, after);
            }
        }

        private Preset _currentPreset;
        [JsonProperty("currentPreset", NullValueHandling = NullValueHandling.Ignore)]
        public Preset CurrentPreset
        {
            get { return _currentPreset; }
            set
            {
                if (Equals(_currentPreset, value))
                    return;

                var before = this.CurrentPreset;
                _currentPreset = value;
                var after = this.CurrentPreset;
                OnPropertyChanged("CurrentPreset", before, after);
            }
        }

        private Group _currentGroup;

        [JsonProperty("currentGroup", NullValueHandling = NullValueHandling.Ignore)]
        public Group CurrentGroup
        {
            get { return _currentGroup; }
            set
            {
                if (Equals(_currentGroup, value))
                    return;

                var before = this.CurrentGroup;
                _currentGroup = value;
                var after = this.CurrentGroup;
                OnPropertyChanged("CurrentGroup", before, after);
            }
        }

        private User _currentUser;

        [JsonProperty("currentUser", NullValueHandling = NullValueHandling.Ignore)]
        public User CurrentUser
        {
            get { return _currentUser; }
            set
            {
                if (Equals(_currentUser, value))
                    return;

                var before = this.CurrentUser;
                _currentUser = value;
                var after = this.CurrentUser;
                OnPropertyChanged("CurrentUser", before, after);
            }
        }

        private string _ID;

        /// <summary>
        /// DataMember with Name "id" maps this property to the lowercase key "id" in JSON. It has
        /// no NullValueHandling setting, so whether a null id is written follows the serializer's
        /// settings.
        /// </summary>
        [DataMember(Name="id")]
        public string ID
        {
            get { return _ID; }
            set
            {
                if (string.Equals(_ID, value, StringComparison.Ordinal))
                    return;

                var before = this.ID;
                _ID = value;
                var after = this.ID;
                OnPropertyChanged("ID", before, after);
            }
        }

        /// <summary>
        /// The field: target applies NonSerialized to the compiler-generated delegate field behind
        /// the event, so serializers that honour that attribute do not try to persist the
        /// subscribers.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            // Copying the delegate to a local first keeps a subscriber that unsubscribes after the
            // null check from causing a null invocation.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void OnPropertyChanged(string propertyName, object before, object after)
        {
            // The setters never raise the event directly. Whether PropertyChanged fires is decided
            // by the interceptor, which receives this closure along with the old and new values.
            Action onPropertyChanged = () => RaisePropertyChanged(propertyName);
            PropertyChangedNotificationInterceptor.Intercept(this, onPropertyChanged, propertyName, before, after);
        }
    }

}
