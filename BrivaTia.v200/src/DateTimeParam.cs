/*
 * Holds date, time, locale and time-zone settings plus optional NTP options as an object that
 * announces its changes and can be serialized with Newtonsoft.Json. Each setter compares the
 * stored and incoming values, using ordinal comparison for strings, != for the int and
 * Nullable.Equals for the nullable fields. Only when they differ does it store the value and pass
 * the name and the old and new values to OnPropertyChanged. That method routes a delegate that
 * raises the event through PropertyChangedNotificationInterceptor.Intercept rather than raising
 * PropertyChanged directly. The four NTP properties are nullable, and a null one is left out of
 * the JSON output.
 */
using Newtonsoft.Json;
using System;
using System.ComponentModel;

namespace BrivaTia.v200.Concretes
{
    public class DateTimeParam : INotifyPropertyChanged
    {
        private string _dateFormat;
        private string _timeFormat;
        private string _locale;
        /// <summary>
        /// Not nullable, so an unset time zone holds 0 and is written to JSON as 0, unlike the NTP
        /// values below.
        /// </summary>
        private int _timeZone;
        private bool? _ntpEnable;
        private string _ntpServer;
        private int? _ntpDriftAllowed;
        private int? _ntpPollInterval;

        public string dateFormat
        {
            get { return _dateFormat; }
            set
            {
                if (!String.Equals(_dateFormat, value, StringComparison.Ordinal))
                {
                    var hookOldValue = dateFormat;
                    _dateFormat = value;
                    var hookNewValue = dateFormat;
                    OnPropertyChanged("dateFormat", hookOldValue, hookNewValue);
                }
            }
        }

        public string timeFormat
        {
            get { return _timeFormat; }
            set
            {
                if (!String.Equals(_timeFormat, value, StringComparison.Ordinal))
                {
                    var hookOldValue = timeFormat;
                    _timeFormat = value;
                    var hookNewValue = timeFormat;
                    OnPropertyChanged("timeFormat", hookOldValue, hookNewValue);
                }
            }
        }

        public string locale
        {
            get { return _locale; }
            set
            {
                // Ordinal comparison treats "en-US" and "en-us" as different, so a change in case
                // alone raises a notification.
                if (!String.Equals(_locale, value, StringComparison.Ordinal))
                {
                    var hookOldValue = locale;
                    _locale = value;
                    var hookNewValue = locale;
                    OnPropertyChanged("locale", hookOldValue, hookNewValue);
                }
            }
        }

        public int timeZone
        {
            get { return _timeZone; }
            set
            {
                if (_timeZone != value)
                {
                    var hookOldValue = timeZone;
                    _timeZone = value;
                    var hookNewValue = timeZone;
                    OnPropertyChanged("timeZone", hookOldValue, hookNewValue);
                }
            }
        }

        /// <summary>
        /// With NullValueHandling.Ignore, a null value is left out when serializing, and a null in
        /// incoming JSON is skipped, so the current value is kept rather than overwritten.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public bool? ntpEnable
        {
            get { return _ntpEnable; }
            set
            {
                // Nullable.Equals treats two nulls as equal and null as different from false, so
                // clearing false to null still notifies.
                if (!Nullable.Equals(_ntpEnable, value))
                {
                    var hookOldValue = ntpEnable;
                    _ntpEnable = value;
                    var hookNewValue = ntpEnable;
                    OnPropertyChanged("ntpEnable", hookOldValue, hookNewValue);
                }
            }
        }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string ntpServer
        {
            get { return _ntpServer; }
            set
            {
                if (!String.Equals(_ntpServer, value, StringComparison.Ordinal))
                {
                    var hookOldValue = ntpServer;
                    _ntpServer = value;
                    var hookNewValue = ntpServer;
                    OnPropertyChanged("ntpServer", hookOldValue, hookNewValue);
                }
            }
        }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public int? ntpDriftAllowed
        {
            get { return _ntpDriftAllowed; }
            set
            {
                // The same null rule applies to ints: 0 replaced by null, or null by 0, counts as
                // a change.
                if (!Nullable.Equals(_ntpDriftAllowed, value))
                {
                    var hookOldValue = ntpDriftAllowed;
                    _ntpDriftAllowed = value;
                    var hookNewValue = ntpDriftAllowed;
                    OnPropertyChanged("ntpDriftAllowed", hookOldValue, hookNewValue);
                }
            }
        }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public int? ntpPollInterval
        {
            get { return _ntpPollInterval; }
            set
            {
                if (!Nullable.Equals(_ntpPollInterval, value))
                {
                    var hookOldValue = ntpPollInterval;
                    _ntpPollInterval = value;
                    var hookNewValue = ntpPollInterval;
                    OnPropertyChanged("ntpPollInterval", hookOldValue, hookNewValue);
                }
            }
        }

        /// <summary>
        /// Applies NonSerialized to the event's generated delegate field, keeping subscribers out
        /// of field-based serialization.
        /// </summary>
        [field: NonSerializedAttribute()]
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            // The local copy guards against the last handler being removed between the null check
            // and the call.
            var propertyChanged = PropertyChanged;
            if (propertyChanged != null)
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        protected void OnPropertyChanged(string propertyName, object before, object after)
        {
            // Intercept receives the raise delegate together with the before and after values;
            // PropertyChanged itself carries only the name.
            Action onPropChanged = () => RaisePropertyChanged(propertyName);
            PropertyChangedNotificationInterceptor.Intercept(
                  this,
                  onPropChanged,
                  propertyName,
                  before,
                  after);
        }
    }
}
