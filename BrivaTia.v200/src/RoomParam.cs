/*
 * Describes a room: airflow, area, area units, class or grade, status and room type. Area is a
 * double and the rest are strings. Each setter returns early when the value is unchanged.
 * Otherwise it passes the old and new values and a callback that raises PropertyChanged to
 * PropertyChangedNotificationInterceptor.Intercept. CreateNewDefaultRoomParam fills every property
 * with a fixed starting value.
 */
using Newtonsoft.Json;
using BrivaTia.v200.Interfaces;

using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace BrivaTia.v200.Concretes
{
    public class RoomParam: INotifyPropertyChanged
    {   
        private string _airflow;

        /// <summary>
        /// This number has no unit of its own; its unit is the separate areaUnits string. Changing
        /// areaUnits does not convert this value.
        /// </summary>
        private double _area;

        private string _areaUnits;

        private string _classOrGrade;

        private string _roomStatus;

        private string _roomType;

        public event PropertyChangedEventHandler PropertyChanged;
        
        public string airflow
        {
            get
            {
                return _airflow;
            }
            set
            {
                // The comparison is ordinal, so a change in letter case alone counts as a change
                // and notifies. Two nulls compare equal.
                if (string.Equals(_airflow, value, System.StringComparison.Ordinal))
                    return;
                    
                var previousValue = airflow;
                _airflow = value;
                var loggedValue = airflow;
                OnPropertyChanged("airflow", previousValue, loggedValue);                   
            }
        }

        public double area
        {
            get
            {
                return _area;
            }
            set
            {
                // This uses plain double equality. NaN never equals itself, so assigning NaN over
                // a stored NaN still notifies, while 0.0 and -0.0 compare equal and return early.
                if (_area == value)
                    return;
                    
                var previousValue = area;
                _area = value;
                var loggedValue = area;
                OnPropertyChanged("area", previousValue, loggedValue);                   
            }
        }

        public string areaUnits
        {
            get
            {
                return _areaUnits;
            }
            set
            {
                if (string.Equals(_areaUnits, value, System.StringComparison.Ordinal))
                    return;
                    
                var previousValue = areaUnits;
                _areaUnits = value;
                var loggedValue = areaUnits;
                OnPropertyChanged("areaUnits", previousValue, loggedValue);                   
            }
        }

        public string classOrGrade
        {
            get
            {
                return _classOrGrade;
            }
            set
            {
                if (string.Equals(_classOrGrade, value, System.StringComparison.Ordinal))
                    return;
                    
                var previousValue = classOrGrade;
                _classOrGrade = value;
                var loggedValue = classOrGrade;
                OnPropertyChanged("classOrGrade", previousValue, loggedValue);                   
            }
        }

        /// <summary>
        /// Json.NET omits this property from output when it is null and ignores a null for it when
        /// reading. The other string properties have no such setting here.
        /// </summary>
        [JsonProperty("roomStatus", NullValueHandling=NullValueHandling.Ignore)]
        public string roomStatus
        {
            get
            {
                return _roomStatus;
            }
            set
            {
                if (string.Equals(_roomStatus, value, System.StringComparison.Ordinal))
                    return;
                    
                var previousValue = roomStatus;
                _roomStatus = value;
                var loggedValue = roomStatus;
                OnPropertyChanged("roomStatus", previousValue, loggedValue);                   
            }
        }

        public string roomType
        {
            get
            {
                return _roomType;
            }
            set
            {
                if (string.Equals(_roomType, value, System.StringComparison.Ordinal))
                    return;
                    
                var previousValue = roomType;
                _roomType = value;
                var loggedValue = roomType;
                OnPropertyChanged("roomType", previousValue, loggedValue);                   
            }
        }

        [NotifyPropertyChangedInvocatorAttribute()]
        protected void OnPropertyChanged(string propertyName)
        {
            // Copying the event field to a local first means an unsubscribe on another thread
            // cannot leave the call targeting null.
            PropertyChangedEventHandler handler = PropertyChanged;
            if ((handler != null))
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void OnPropertyChanged(string propertyName, object before, object after)
        {
            System.Action callbackMethod;
            // The lambda captures propertyName so the interceptor can raise PropertyChanged for
            // the correct property.
            callbackMethod = () =>
            {
                this.OnPropertyChanged(propertyName);
            };
            PropertyChangedNotificationInterceptor.Intercept(this, callbackMethod, propertyName, before, after);
        }
        
        /// <summary>
        /// Every value differs from a fresh instance, which has null strings and area 0. Each of
        /// the six setters therefore calls the interceptor during initialization, before any
        /// handler can be attached.
        /// </summary>
        public static RoomParam CreateNewDefaultRoomParam()
        {
            return new RoomParam
            {
                area = 10,
                areaUnits = "ft²",
                classOrGrade = "5",
                airflow = "non-unidirectional",
                roomStatus = "in-operation",
                roomType = "ISO 14644-1: 2015"
            };
        }
    }
}
