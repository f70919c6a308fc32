/*
 * Holds a single connected flag for a serial link and reports its changes through PropertyChanged,
 * following the same pattern as the other status classes. An equal value is ignored; otherwise the
 * old and new values go to PropertyChangedNotificationInterceptor with a callback that raises the
 * event.
 */
using System;
using System.ComponentModel;
using System.Windows;

namespace BrivaTia.v200.Concretes
{
    // contains the serial information
    public class Serial : INotifyPropertyChanged
    {
        // connected boolean
        private bool connectedInternal = false;
        public bool connected
        {
            get => connectedInternal;
            set
            {
                // Writing the current value, such as false at start, produces no call to the
                // interceptor.
                if (connectedInternal == value) return;
                var before = connected;
                connectedInternal = value;
                var after = connected;
                OnPropertyChanged(nameof(connected), before, after);
            }
        }

        [field: NonSerialized()]
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void OnPropertyChanged(string propertyName, object before, object after)
        {
            PropertyChangedNotificationInterceptor.Intercept(this,
                () => OnPropertyChanged(propertyName), propertyName,
                before, after);
        }
    }
}
