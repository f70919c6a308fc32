/*
 * Holds a single calDue flag. Its setter ignores a repeated value and otherwise passes "calDue"
 * with old and new values to the interceptor, handing it a callback that raises PropertyChanged.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace BrivaTia.v200.Concretes
{
    public class ServiceError : INotifyPropertyChanged
    {
        private bool _calDue;
        public bool calDue
        { get { return _calDue; } set { if (!_calDue.Equals(value)) { object before = this.calDue; _calDue = value; object after = this.calDue; OnPropertyChanged("calDue", before, after); } } }
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged([CallerMemberName] string propertyName = null) { PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName)); }
        /// <summary>
        /// The callback raises the event with the name only; the old and new values reach just the
        /// interceptor.
        /// </summary>
        protected void OnPropertyChanged(string propertyName, object before, object after) { PropertyChangedNotificationInterceptor.Intercept(this, () => OnPropertyChanged(propertyName), propertyName, before, after); }
    }
}
