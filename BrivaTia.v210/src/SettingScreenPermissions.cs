/*
 * Groups settings-screen permissions into three nested objects (SampleParamPermissions,
 * ConnectivityPermissions, InstrumentPermissions) and two UserGroupPermission values, each behind
 * a notifying property. Setters follow the same compare, store, then intercept sequence as the
 * nested classes. They pass the old and new values to
 * PropertyChangedNotificationInterceptor.Intercept with a callback that raises PropertyChanged.
 * This class does not subscribe to its children's events, so changes made inside a nested object
 * are reported only by that object, not here.
 */
namespace BrivaTia.v210.Concretes
{
    using System;
    using System.ComponentModel;

    public class SettingScreenPermissions : INotifyPropertyChanged
    {
        private SampleParamPermissions _sampleParam;

        public SampleParamPermissions sampleParam
        {
            get { return this._sampleParam; }
            set
            {
                // The nested classes don't override Equals, so this compares references: assigning
                // a different instance with identical permissions still counts as a change and
                // notifies, while reassigning the same instance does not.
                if (Equals(this._sampleParam, value))
                {
                    return;
                }
                var oldValue = this.sampleParam;
            
                this._sampleParam = value;
            
                var newValue = this.sampleParam;
            
                // Before and after are object references, so the interceptor sees the whole old
                // and new child objects rather than their individual permissions.
                this.OnPropertyChanged("sampleParam", oldValue, newValue);
            }
        }

        private UserGroupPermission _users;

        public UserGroupPermission users
        {
            get { return this._users; }
            set
            {
                if (Equals(this._users, value))
                {
                    return;
                }
                var oldValue = this.users;
            
                this._users = value;
            
                var newValue = this.users;
            
                this.OnPropertyChanged("users", oldValue, newValue);
            }
        }

        private ConnectivityPermissions _connectivity;

        public ConnectivityPermissions connectivity
        {
            get { return this._connectivity; }
            set
            {
                if (Equals(this._connectivity, value))
                {
                    return;
                }
                var oldValue = this.connectivity;
            
                // Nothing detaches handlers from the old child, so anyone subscribed to it keeps
                // listening to an object no longer held here.
                this._connectivity = value;
            
                var newValue = this.connectivity;
            
                this.OnPropertyChanged("connectivity", oldValue, newValue);
            }
        }

        private InstrumentPermissions _instrument;

        public InstrumentPermissions instrument
        {
            get { return this._instrument; }
            set
            {
                if (Equals(this._instrument, value))
                {
                    return;
                }
                var oldValue = this.instrument;
            
                this._instrument = value;
            
                var newValue = this.instrument;
            
                this.OnPropertyChanged("instrument", oldValue, newValue);
            }
        }

        private UserGroupPermission _service;

        public UserGroupPermission service
        {
            get { return this._service; }
            set
            {
                if (Equals(this._service, value))
                {
                    return;
                }
                var oldValue = this.service;
            
                this._service = value;
            
                var newValue = this.service;
            
                this.OnPropertyChanged("service", oldValue, newValue);
            }
        }


        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        protected void OnPropertyChanged(string propertyName, object before, object after)
        {
            // The routing matches the nested classes: setters reach the event only through the
            // interceptor's callback.
            PropertyChangedNotificationInterceptor.Intercept(this, () => OnPropertyChanged(propertyName), propertyName, before, after);
        }
    }
}
