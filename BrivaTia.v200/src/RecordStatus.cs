/*
 * Records seven status flags, five plain booleans and two nullable analog flags, each raising
 * PropertyChanged through the same interceptor hand-off. A setter returns early on an unchanged
 * value, so a repeated assignment sends nothing. Otherwise it captures the before and after values
 * and calls the three-argument OnPropertyChanged. Nothing here links the flags to each other, so
 * setting alarm leaves warning and the analog pair untouched.
 */
using Newtonsoft.Json;
using System;
using System.ComponentModel;

namespace BrivaTia.v200.Concretes
{
    public class RecordStatus : INotifyPropertyChanged
    {
        private bool _flow;
        private bool _laser;
        private bool _service;
        private bool _alarm;
        private bool _warning;
        private bool? _analogAlarm;
        private bool? _analogWarning;
        public bool flow
        {
            get { return _flow; }
            set
            {
                if (_flow == value) return;

                var oldValue = flow;
                _flow = value;
                var newValue = flow;

                OnPropertyChanged("flow", oldValue, newValue);
            }
        }
        public bool laser
        {
            get { return _laser; }
            set
            {
                if (_laser == value) return;

                var oldValue = laser;
                _laser = value;
                var newValue = laser;

                OnPropertyChanged("laser", oldValue, newValue);
            }
        }
        public bool service
        {
            get { return _service; }
            set
            {
                if (_service == value) return;

                var oldValue = service;
                _service = value;
                var newValue = service;

                OnPropertyChanged("service", oldValue, newValue);
            }
        }
        public bool alarm
        {
            get { return _alarm; }
            set
            {
                if (_alarm == value) return;

                var oldValue = alarm;
                _alarm = value;
                var newValue = alarm;

                OnPropertyChanged("alarm", oldValue, newValue);
            }
        }
        public bool warning
        {
            get { return _warning; }
            set
            {
                if (_warning == value) return;

                var oldValue = warning;
                _warning = value;
                var newValue = warning;

                OnPropertyChanged("warning", oldValue, newValue);
            }
        }
        /// <summary>
        /// Json.NET leaves this property out of the output while it is null, and it ignores a null
        /// in input JSON so the current value is kept; false is still written.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public bool? analogAlarm
        {
            get { return _analogAlarm; }
            set
            {
                // The static Equals boxes both sides, so null equals null, but a move between null
                // and false counts as a change and notifies.
                if (Equals(_analogAlarm, value)) return;

                var oldValue = analogAlarm;
                _analogAlarm = value;
                var newValue = analogAlarm;

                OnPropertyChanged("analogAlarm", oldValue, newValue);
            }
        }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public bool? analogWarning
        {
            get { return _analogWarning; }
            set
            {
                if (Equals(_analogWarning, value)) return;

                var oldValue = analogWarning;
                _analogWarning = value;
                var newValue = analogWarning;

                OnPropertyChanged("analogWarning", oldValue, newValue);
            }
        }
        #region INotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// This raises PropertyChanged with only the property name, and the null check covers the
        /// case of no subscribers, so the old and new values are not passed on.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        /// <summary>
        /// The lambda captures propertyName, so the interceptor can run it later and still raise
        /// the right name.
        /// </summary>
        protected void OnPropertyChanged(string propertyName, object before, object after)
        {
            Action action = () => this.OnPropertyChanged(propertyName);
            PropertyChangedNotificationInterceptor.Intercept(this, action, propertyName, before, after);
        }
        #endregion
    }
}
