/*
 * Holds eight lists of boolean flags for alarm and warning states, low and high, each in a plain
 * and an analog form, as a data contract for serialization. Every setter compares the incoming
 * list with the current one and, if they differ, stores it and passes the property name with the
 * old and new lists to OnPropertyChanged. OnPropertyChanged does not raise PropertyChanged itself:
 * it wraps RaisePropertyChanged in an action and hands that to
 * PropertyChangedNotificationInterceptor.Intercept.
 */
using BrivaTia.Helper;
using Newtonsoft.Json;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace BrivaTia.v200.Concretes
{
    /// <summary>
    /// Under DataContract, both DataContractSerializer and Json.NET serialize only members marked
    /// DataMember. The private backing fields and the event therefore stay out of the output, and
    /// the names given in DataMember become the keys.
    /// </summary>
    [DataContract]
    public class SimplifiedAlarmStatus : INotifyPropertyChanged
    {
        /// <summary>
        /// Each backing field starts as null and nothing here creates the lists, so readers must
        /// handle null until a setter or a deserializer supplies one.
        /// </summary>
        private ObservableCollection<Boolean> _alarmLow;
        private ObservableCollection<Boolean> _alarmHigh;
        private ObservableCollection<Boolean> _warningLow;
        private ObservableCollection<Boolean> _warningHigh;
        /// <summary>
        /// The four analog lists may be missing from JSON input and are left out of JSON output
        /// when null, unlike the first four.
        /// </summary>
        private ObservableCollection<Boolean> _analogAlarmLow;
        private ObservableCollection<Boolean> _analogAlarmHigh;
        private ObservableCollection<Boolean> _analogWarningLow;
        private ObservableCollection<Boolean> _analogWarningHigh;

        /// <summary>
        /// The attribute still applies to the event below despite the blank line. It keeps the
        /// event's delegate field out of formatters that honor NonSerialized.
        /// </summary>
        [field: NonSerialized]

        public event PropertyChangedEventHandler PropertyChanged;

        [DataMember(Name = "alarmLow")]
        public ObservableCollection<Boolean> alarmLow
        {
            get => _alarmLow;
            set
            {
                // ObservableCollection does not override Equals, so this is a reference
                // comparison. Assigning a different list with the same items still notifies.
                // Changing items inside the current list never passes through this setter and only
                // raises the collection's own CollectionChanged.
                if (!Object.Equals(_alarmLow, value))
                {
                    // before and after are both read through the getter, so before holds the
                    // replaced list and after holds the new one. Going from null to a list, or
                    // from a list to null, counts as a change.
                    var before = alarmLow;
                    _alarmLow = value;
                    var after = alarmLow;
                    OnPropertyChanged(nameof(alarmLow), before, after);
                }
            }
        }

        [DataMember(Name = "alarmHigh")]
        public ObservableCollection<Boolean> alarmHigh
        {
            get => _alarmHigh;
            set
            {
                if (!Object.Equals(_alarmHigh, value))
                {
                    var before = alarmHigh;
                    _alarmHigh = value;
                    var after = alarmHigh;
                    OnPropertyChanged(nameof(alarmHigh), before, after);
                }
            }
        }

        [DataMember(Name = "warningLow")]
        public ObservableCollection<Boolean> warningLow
        {
            get => _warningLow;
            set
            {
                if (!Object.Equals(_warningLow, value))
                {
                    var before = warningLow;
                    _warningLow = value;
                    var after = warningLow;
                    OnPropertyChanged(nameof(warningLow), before, after);
                }
            }
        }

        [DataMember(Name = "warningHigh")]
        public ObservableCollection<Boolean> warningHigh
        {
            get => _warningHigh;
            set
            {
                if (!Object.Equals(_warningHigh, value))
                {
                    var before = warningHigh;
                    _warningHigh = value;
                    var after = warningHigh;
                    OnPropertyChanged(nameof(warningHigh), before, after);
                }
            }
        }

        [DataMember(Name = "analogAlarmLow")]
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public ObservableCollection<Boolean> analogAlarmLow
        {
            get => _analogAlarmLow;
            set
            {
                if (!Object.Equals(_analogAlarmLow, value))
                {
                    var before = analogAlarmLow;
                    _analogAlarmLow = value;
                    var after = analogAlarmLow;
                    OnPropertyChanged(nameof(analogAlarmLow), before, after);
                }
            }
        }

        [DataMember(Name = "analogAlarmHigh")]
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public ObservableCollection<Boolean> analogAlarmHigh
        {
            get => _analogAlarmHigh;
            set
            {
                if (!Object.Equals(_analogAlarmHigh, value))
                {
                    var before = analogAlarmHigh;
                    _analogAlarmHigh = value;
                    var after = analogAlarmHigh;
                    OnPropertyChanged(nameof(analogAlarmHigh), before, after);
                }
            }
        }

        [DataMember(Name = "analogWarningLow")]
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public ObservableCollection<Boolean> analogWarningLow
        {
            get => _analogWarningLow;
            set
            {
                if (!Object.Equals(_analogWarningLow, value))
                {
                    var before = analogWarningLow;
                    _analogWarningLow = value;
                    var after = analogWarningLow;
                    OnPropertyChanged(nameof(analogWarningLow), before, after);
                }
            }
        }

        [DataMember(Name = "analogWarningHigh")]
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public ObservableCollection<Boolean> analogWarningHigh
        {
            get => _analogWarningHigh;
            set
            {
                if (!Object.Equals(_analogWarningHigh, value))
                {
                    var before = analogWarningHigh;
                    _analogWarningHigh = value;
                    var after = analogWarningHigh;
                    OnPropertyChanged(nameof(analogWarningHigh), before, after);
                }
            }
        }

        protected void RaisePropertyChanged(string propertyName)
        {
            // Copying the delegate to a local before the null check means a handler that
            // unsubscribes between the check and the call cannot cause a null dereference.
            var p = PropertyChanged;
            if (p != null)
            {
                p(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        protected void OnPropertyChanged(string propertyName, object before, object after)
        {
            // The action captures propertyName and is passed to the interceptor together with the
            // old and new values, so whether and when handlers run depends on Intercept.
            Action raisePropertyChangedAction = () => RaisePropertyChanged(propertyName);
            PropertyChangedNotificationInterceptor.Intercept(this, raisePropertyChangedAction, propertyName, before, after);
        }
    }
}
