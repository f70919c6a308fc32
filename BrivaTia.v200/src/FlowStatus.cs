/*
 * Holds a flow rate and two boolean flags, bad and no, and reports each change through
 * PropertyChanged. Every setter skips an equal value, reads the old and new values through the
 * getter, and hands them with the property name to
 * PropertyChangedNotificationInterceptor.Intercept along with an action that raises the event.
 */
using Newtonsoft.Json;
using System;
using System.ComponentModel;
namespace BrivaTia.v200.Concretes
{
    public class FlowStatus : INotifyPropertyChanged
    {
        private double _flowRate = 0;
        private bool _bad = false;
        private bool _no = false;
        public double flowRate
        {
            get { return _flowRate; }
            set
            {
                // This uses ==, so NaN never equals the stored value and assigning NaN passes this
                // check on every call, while 0.0 and -0.0 count as equal.
                if (_flowRate == value) return;

                var oldValue = flowRate;
                _flowRate = value;
                var newValue = flowRate;

                OnPropertyChanged("flowRate", oldValue, newValue);
            }
        }
        public bool bad
        {
            get { return _bad; }
            set
            {
                if (_bad == value) return;

                var oldValue = bad;
                _bad = value;
                var newValue = bad;

                OnPropertyChanged("bad", oldValue, newValue);
            }
        }
        public bool no
        {
            get { return _no; }
            set
            {
                if (_no == value) return;

                var oldValue = no;
                _no = value;
                var newValue = no;

                OnPropertyChanged("no", oldValue, newValue);
            }
        }
        #region INotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        /// <summary>
        /// The event fires only if the interceptor runs the wrapped action, and the before and
        /// after values reach the interceptor but not the event args.
        /// </summary>
        protected void OnPropertyChanged(string propertyName, object before, object after)
        {
            Action action = () => this.OnPropertyChanged(propertyName);
            PropertyChangedNotificationInterceptor.Intercept(this, action, propertyName, before, after);
        }
        #endregion
    }
}
