/*
 * Carries a partial flag and an integer sample time as a data contract. Change notification goes
 * through PropertyChangedNotificationInterceptor whenever either value actually changes.
 */
using BrivaTia.Communication.Protocol;
using BrivaTia.Helper;
using Newtonsoft.Json;
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace BrivaTia.v200.Concretes
{
    /// <summary>
    /// Only the two DataMember properties are serialized, under the keys "isPartial" and
    /// "sampleTime"; the event and backing fields are not.
    /// </summary>
    [DataContract]
    public class SimplifiedPartialOptions : INotifyPropertyChanged
    {
        private bool _isPartial;
        private int _sampleTime;

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            var p = PropertyChanged;
            if (p != null)
            {
                p(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        protected void OnPropertyChanged(string propertyName, object before, object after)
        {
            Action raisePropertyChangedAction = () => RaisePropertyChanged(propertyName);
            PropertyChangedNotificationInterceptor.Intercept(this, raisePropertyChangedAction, propertyName, before, after);
        }

        [DataMember(Name = "isPartial")]
        public bool isPartial
        {
            get => _isPartial;
            set
            {
                // Setting the flag to its current value does nothing. Toggling from false to true
                // passes before false and after true to OnPropertyChanged.
                if (_isPartial != value)
                {
                    var before = isPartial;
                    _isPartial = value;
                    var after = isPartial;
                    OnPropertyChanged(nameof(isPartial), before, after);
                }
            }
        }

        [DataMember(Name = "sampleTime")]
        public int sampleTime
        {
            get => _sampleTime;
            set
            {
                // No range is enforced, so zero and negative values are stored and notified like
                // any other; only an equal value is skipped.
                if (_sampleTime != value)
                {
                    var before = sampleTime;
                    _sampleTime = value;
                    var after = sampleTime;
                    OnPropertyChanged(nameof(sampleTime), before, after);
                }
            }
        }
    }
}
