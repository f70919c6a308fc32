/*
 * Holds six UserGroupPermission values with change notification. A setter compares the incoming
 * value with the stored one and stores it only when they differ. It then forwards the property
 * name and the before and after values to PropertyChangedNotificationInterceptor.Intercept, along
 * with a callback that raises PropertyChanged. The six properties work independently: none reads
 * or updates another, so assigning one never notifies about the rest.
 */
namespace BrivaTia.v210.Concretes
{
    using System;
    using System.ComponentModel;

    public class InstrumentPermissions : INotifyPropertyChanged
    {
        private UserGroupPermission _permission;

        public UserGroupPermission permission
        {
            get { return this._permission; }
            set
            {
                if (Equals(this._permission, value))
                {
                    return;
                }
                // The getter returns the field directly, so reading through it gives the field's
                // value; oldValue is captured before the write so the interceptor can see both
                // states.
                var oldValue = this.permission;
            
                this._permission = value;
            
                var newValue = this.permission;
            
                // For example, changing time from one value to another produces one call with name
                // "time", the previous value as before and the new one as after.
                this.OnPropertyChanged("permission", oldValue, newValue);
            }
        }

        private UserGroupPermission _time;

        public UserGroupPermission time
        {
            get { return this._time; }
            set
            {
                if (Equals(this._time, value))
                {
                    return;
                }
                var oldValue = this.time;
            
                this._time = value;
            
                var newValue = this.time;
            
                this.OnPropertyChanged("time", oldValue, newValue);
            }
        }

        private UserGroupPermission _audioVisual;

        public UserGroupPermission audioVisual
        {
            get { return this._audioVisual; }
            set
            {
                if (Equals(this._audioVisual, value))
                {
                    return;
                }
                var oldValue = this.audioVisual;
            
                this._audioVisual = value;
            
                var newValue = this.audioVisual;
            
                this.OnPropertyChanged("audioVisual", oldValue, newValue);
            }
        }

        private UserGroupPermission _options;

        public UserGroupPermission options
        {
            get { return this._options; }
            set
            {
                if (Equals(this._options, value))
                {
                    return;
                }
                var oldValue = this.options;
            
                this._options = value;
            
                var newValue = this.options;
            
                this.OnPropertyChanged("options", oldValue, newValue);
            }
        }

        private UserGroupPermission _output;

        public UserGroupPermission output
        {
            get { return this._output; }
            set
            {
                if (Equals(this._output, value))
                {
                    return;
                }
                var oldValue = this.output;
            
                this._output = value;
            
                var newValue = this.output;
            
                this.OnPropertyChanged("output", oldValue, newValue);
            }
        }

        private UserGroupPermission _configuration;

        public UserGroupPermission configuration
        {
            get { return this._configuration; }
            set
            {
                if (Equals(this._configuration, value))
                {
                    return;
                }
                var oldValue = this.configuration;
            
                this._configuration = value;
            
                var newValue = this.configuration;
            
                this.OnPropertyChanged("configuration", oldValue, newValue);
            }
        }


        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            // Copying the delegate to a local before the null check keeps a subscriber removed on
            // another thread, between check and call, from causing a NullReferenceException.
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                // The args carry only the name, not the values; listeners must read the property
                // again to learn the new value.
                handler.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        protected void OnPropertyChanged(string propertyName, object before, object after)
        {
            // The lambda captures propertyName, so a deferred call by the interceptor still raises
            // the event for the right property.
            PropertyChangedNotificationInterceptor.Intercept(this, () => OnPropertyChanged(propertyName), propertyName, before, after);
        }
    }
}
