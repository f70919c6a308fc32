/*
 * Describes a numbered, named preset holding sample, channel and alarm parameters and an optional
 * environmental alarm set, with the same shape as the certification type. Each property setter
 * ignores equal assignments, stores a changed value and reports the name with old and new values
 * to OnPropertyChanged. OnPropertyChanged defers raising PropertyChanged by handing an action to
 * PropertyChangedNotificationInterceptor.Intercept.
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
    /// Without DataContract, Json.NET picks up all public properties by their C# names, while the
    /// private fields are not serialized.
    /// </summary>
    public class SimplifiedPreset : INotifyPropertyChanged
    {
        private int _presetNumber;
        private string _name;
        private SampleParam _sampleParam;
        private ChannelParam _channelParam;
        private AlarmParam _alarmParam;
        private AlarmParam _environmentalAlarmParam;

        /// <summary>
        /// NonSerialized on the event's field keeps subscribers out of any formatter that honors
        /// the attribute.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            // Reading the delegate once into a local avoids a null dereference if the last handler
            // unsubscribes after the check.
            var p = PropertyChanged;
            if (p != null)
            {
                p(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        protected void OnPropertyChanged(string propertyName, object before, object after)
        {
            // The closure captures propertyName so the interceptor can invoke the raise later,
            // alongside the boxed before and after values.
            Action raisePropertyChangedAction = () => RaisePropertyChanged(propertyName);
            PropertyChangedNotificationInterceptor.Intercept(this, raisePropertyChangedAction, propertyName, before, after);
        }

        public int presetNumber
        {
            get => _presetNumber;
            set
            {
                // A new preset starts at 0. Assigning 3 calls OnPropertyChanged with before 0 and
                // after 3, and assigning 3 again is skipped.
                if (_presetNumber != value)
                {
                    var before = presetNumber;
                    _presetNumber = value;
                    var after = presetNumber;
                    OnPropertyChanged(nameof(presetNumber), before, after);
                }
            }
        }

        public string name
        {
            get => _name;
            set
            {
                // Case-sensitive ordinal comparison with null equal to null: "Day" to "day"
                // notifies, and null to "" also notifies.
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
                // Change detection relies on Object.Equals, so it is reference equality unless the
                // parameter type overrides Equals. Replacing a parameter with an equal object
                // raises nothing.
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
        /// Json.NET omits this key when the value is null and skips an incoming null, so presets
        /// without environmental alarms serialize without it.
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
