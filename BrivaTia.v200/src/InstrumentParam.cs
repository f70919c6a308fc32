/*
 * Holds an instrument's model, serial number, sensor number and type as data-contract properties
 * that report each real change. Setters skip a value equal to the current one, then send the
 * property name with the old and new values through PropertyChangedNotificationInterceptor, whose
 * callback raises PropertyChanged.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace BrivaTia.v200.Concretes
{
    [DataContract]
    public class InstrumentParam :
        INotifyPropertyChanged
    {
        private string _Model;
        [DataMember(Name = "model")]
        public string Model
        {
            get => _Model;
            set
            {
                // Ordinal comparison is case-sensitive, so changing ab to AB notifies. Null to
                // null does not, but null to an empty string does.
                if (String.Equals(_Model, value, StringComparison.Ordinal))
                {
                    return;
                }
                var before = Model;
                _Model = value;
                var after = Model;
                OnPropertyChanged(nameof(Model), before, after);
            }
        }

        private long _SerialNumber;
        [DataMember(Name = "serialNumber")]
        public long SerialNumber
        {
            get => _SerialNumber;
            set
            {
                // The long values reach the interceptor boxed as object; a change from 1000 to
                // 1001 sends SerialNumber, 1000 and 1001.
                if (_SerialNumber == value)
                {
                    return;
                }
                var before = SerialNumber;
                _SerialNumber = value;
                var after = SerialNumber;
                OnPropertyChanged(nameof(SerialNumber), before, after);
            }
        }

        private long _SensorNumber;
        [DataMember(Name = "sensorNumber")]
        public long SensorNumber
        {
            get => _SensorNumber;
            set
            {
                if (_SensorNumber == value)
                {
                    return;
                }
                var before = SensorNumber;
                _SensorNumber = value;
                var after = SensorNumber;
                OnPropertyChanged(nameof(SensorNumber), before, after);
            }
        }

        private string _Type;
        [DataMember(Name = "type")]
        public string Type
        {
            get => _Type;
            set
            {
                // Uses the same case-sensitive ordinal rule as Model, so a change of letter case
                // alone is reported.
                if (String.Equals(_Type, value, StringComparison.Ordinal))
                {
                    return;
                }
                var before = Type;
                _Type = value;
                var after = Type;
                OnPropertyChanged(nameof(Type), before, after);
            }
        }

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged([CallerMemberName] string propertyName = "") => this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

        /// <summary>
        /// The callback passes propertyName on explicitly, so CallerMemberName on the other
        /// overload supplies nothing here.
        /// </summary>
        protected void OnPropertyChanged(string propertyName, object before, object after)
        {
            PropertyChangedNotificationInterceptor.Intercept(this, () => OnPropertyChanged(propertyName), propertyName, before, after);
        }
    }
}
