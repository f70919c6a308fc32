/*
 * Holds five UserGroupPermission values and reports when any of them changes. Each setter returns
 * early on an equal value. Otherwise it writes the backing field, then sends the name with old and
 * new values to PropertyChangedNotificationInterceptor.Intercept, which receives a callback that
 * raises PropertyChanged. SettingScreenPermissions holds an instance of this type in its
 * sampleParam property, so it sits one level below that class.
 */
namespace BrivaTia.v210.Concretes
{
    using System;
    using System.ComponentModel;

    public class SampleParamPermissions : INotifyPropertyChanged
    {
        private UserGroupPermission _permission;

        public UserGroupPermission permission
        {
            get { return this._permission; }
            set
            {
                // A null value is accepted: if the field is already null nothing happens;
                // otherwise the field becomes null, with before as the prior value and after as
                // null.
                if (Equals(this._permission, value))
                {
                    return;
                }
                var oldValue = this.permission;
            
                this._permission = value;
            
                var newValue = this.permission;
            
                this.OnPropertyChanged("permission", oldValue, newValue);
            }
        }

        private UserGroupPermission _locations;

        public UserGroupPermission locations
        {
            get { return this._locations; }
            set
            {
                if (Equals(this._locations, value))
                {
                    return;
                }
                var oldValue = this.locations;
            
                this._locations = value;
            
                var newValue = this.locations;
            
                this.OnPropertyChanged("locations", oldValue, newValue);
            }
        }

        private UserGroupPermission _presets;

        public UserGroupPermission presets
        {
            get { return this._presets; }
            set
            {
                if (Equals(this._presets, value))
                {
                    return;
                }
                var oldValue = this.presets;
            
                this._presets = value;
            
                var newValue = this.presets;
            
                this.OnPropertyChanged("presets", oldValue, newValue);
            }
        }

        private UserGroupPermission _samplePlans;

        public UserGroupPermission samplePlans
        {
            get { return this._samplePlans; }
            set
            {
                if (Equals(this._samplePlans, value))
                {
                    return;
                }
                var oldValue = this.samplePlans;
            
                this._samplePlans = value;
            
                var newValue = this.samplePlans;
            
                // The field is written before the interceptor is called, so a handler that reads
                // samplePlans sees the new value.
                this.OnPropertyChanged("samplePlans", oldValue, newValue);
            }
        }

        private UserGroupPermission _certifications;

        public UserGroupPermission certifications
        {
            get { return this._certifications; }
            set
            {
                if (Equals(this._certifications, value))
                {
                    return;
                }
                var oldValue = this.certifications;
            
                this._certifications = value;
            
                var newValue = this.certifications;
            
                this.OnPropertyChanged("certifications", oldValue, newValue);
            }
        }


        /// <summary>
        /// Subscribers to this event are not notified when SettingScreenPermissions replaces this
        /// instance; that change is reported by the parent's own event.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = this.PropertyChanged;
            // A null handler means no subscribers, in which case the change is silently dropped.
            if (handler != null)
            {
                handler.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        protected void OnPropertyChanged(string propertyName, object before, object after)
        {
            // The callback is the only route from these setters to PropertyChanged.
            PropertyChangedNotificationInterceptor.Intercept(this, () => OnPropertyChanged(propertyName), propertyName, before, after);
        }
    }
}
