/*
 * Describes a numbered, named certification built from sample, channel and alarm parameters plus
 * an optional environmental alarm set, with change notification on every property. Each setter
 * skips equal values, stores the new one and routes the property name with old and new values
 * through OnPropertyChanged. OnPropertyChanged passes
 * PropertyChangedNotificationInterceptor.Intercept an action that would raise PropertyChanged,
 * rather than raising the event directly.
 */
using BrivaTia.Communication.Protocol;
using BrivaTia.Helper;
using Newtonsoft.Json;
using System;
using System.ComponentModel;
using System.Xml.Schema;

namespace BrivaTia.v200.Concretes
{
    /// <summary>
    /// Without DataContract, Json.NET serializes every public property under its own name, so
    /// renaming a property changes its JSON key.
    /// </summary>
    public class SimplifiedCertification : INotifyPropertyChanged
    {
        private int _certificationNumber;
        private string _name;
        private SampleParam _sampleParam;
        private ChannelParam _channelParam;
        private AlarmParam _alarmParam;
        private AlarmParam _environmentalAlarmParam;

        /// <summary>
        /// Keeps the handler delegates behind the event out of serialization by formatters that
        /// honor NonSerialized.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            // The local copy guards against the handler list becoming null between the check and
            // the invocation.
            var p = PropertyChanged;
            if (p != null)
            {
                p(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        protected void OnPropertyChanged(string propertyName, object before, object after)
        {
            // Intercept receives the deferred raise together with the boxed before and after
            // values instead of the event firing here.
            Action raisePropertyChangedAction = () => RaisePropertyChanged(propertyName);
            PropertyChangedNotificationInterceptor.Intercept(this, raisePropertyChangedAction, propertyName, before, after);
        }

        public int certificationNumber
        {
            get => _certificationNumber;
            set
            {
                // This compares int values. Setting 5 when the value is already 5 does nothing,
                // while going from 5 to 7 calls OnPropertyChanged with before 5 and after 7, each
                // boxed to object.
                if (_certificationNumber != value)
                {
                    var before = certificationNumber;
                    _certificationNumber = value;
                    var after = certificationNumber;
                    OnPropertyChanged(nameof(certificationNumber), before, after);
                }
            }
        }

        public string name
        {
            get => _name;
            set
            {
                // Ordinal comparison is case-sensitive and treats null as equal to null, so "A" to
                // "a" notifies but null to null does not.
                if (!String.Equals(_name, value, StringComparison.Ordinal))
                {
                    var before = name;
                    _name = value;
                    var after = name;
                    OnPropertyChanged(nameof(name), before, after);
                }
            }
        }

        public SampleParam sampleParam
        {
            get => _sampleParam;
            set
            {
                // Object.Equals treats two nulls as equal and otherwise calls the stored object's
                // Equals. That is a reference comparison unless SampleParam overrides it, and the
                // same holds for the channel and alarm parameters below.
                if (!Object.Equals(_sampleParam, value))
                {
                    var before = sampleParam;
                    _sampleParam = value;
                    var after = sampleParam;
                    OnPropertyChanged(nameof(sampleParam), before, after);
                }
            }
        }

        public ChannelParam channelParam
        {
            get => _channelParam;
            set
            {
                if (!Object.Equals(_channelParam, value))
                {
                    var before = channelParam;
                    _channelParam = value;
                    var after = channelParam;
                    OnPropertyChanged(nameof(channelParam), before, after);
                }
            }
        }

        public AlarmParam alarmParam
        {
            get => _alarmParam;
            set
            {
                if (!Object.Equals(_alarmParam, value))
                {
                    var before = alarmParam;
                    _alarmParam = value;
                    var after = alarmParam;
                    OnPropertyChanged(nameof(alarmParam), before, after);
                }
            }
        }

        /// <summary>
        /// Only this parameter is omitted from JSON when null and left unchanged when the incoming
        /// value is null; the other three are written as null.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public AlarmParam environmentalAlarmParam
        {
            get => _environmentalAlarmParam;
            set
            {
                if (!Object.Equals(_environmentalAlarmParam, value))
                {
                    var before = environmentalAlarmParam;
                    _environmentalAlarmParam = value;
                    var after = environmentalAlarmParam;
                    OnPropertyChanged(nameof(environmentalAlarmParam), before, after);
                }
            }
        }
    }
}
