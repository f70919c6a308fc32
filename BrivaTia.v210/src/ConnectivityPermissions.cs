/*
 * Holds three UserGroupPermission values and reports changes to them. Each setter skips the write
 * when the new value equals the stored one. Otherwise it stores the value and passes the property
 * name, with the before and after values, to PropertyChangedNotificationInterceptor.Intercept. It
 * also passes a callback that raises PropertyChanged, so setters reach the event only through the
 * interceptor. The only state is the three backing fields and the event.
 */
namespace BrivaTia.v210.Concretes
{
    using System;
    using System.ComponentModel;

    public class ConnectivityPermissions : INotifyPropertyChanged
    {
        private UserGroupPermission _permission;

        public UserGroupPermission permission
        {
            get { return this._permission; }
            set
            {
                // object.Equals treats two nulls as equal and otherwise defers to the stored
                // value's Equals, so setting the same value again, including null over null,
                // raises nothing.
                if (Equals(this._permission, value))
                {
                    return;
                }
                var oldValue = this.permission;
            
                this._permission = value;
            
                var newValue = this.permission;
            
                // The name string must match the property name exactly, since listeners receive it
                // unchanged in PropertyChangedEventArgs.
                this.OnPropertyChanged("permission", oldValue, newValue);
            }
        }

        private UserGroupPermission _ethernetWifi;

        public UserGroupPermission ethernetWifi
        {
            get { return this._ethernetWifi; }
            set
            {
                if (Equals(this._ethernetWifi, value))
                {
                    return;
                }
                var oldValue = this.ethernetWifi;
            
                this._ethernetWifi = value;
            
                var newValue = this.ethernetWifi;
            
                this.OnPropertyChanged("ethernetWifi", oldValue, newValue);
            }
        }

        private UserGroupPermission _adCifsThirdParty;

        public UserGroupPermission adCifsThirdParty
        {
            get { return this._adCifsThirdParty; }
            set
            {
                if (Equals(this._adCifsThirdParty, value))
                {
                    return;
                }
                var oldValue = this.adCifsThirdParty;
            
                this._adCifsThirdParty = value;
            
                var newValue = this.adCifsThirdParty;
            
                this.OnPropertyChanged("adCifsThirdParty", oldValue, newValue);
            }
        }


        /// <summary>
        /// The attribute targets the compiler-generated delegate field, so serializers that honor
        /// NonSerialized leave subscribers out.
        /// </summary>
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
            PropertyChangedNotificationInterceptor.Intercept(this, () => OnPropertyChanged(propertyName), propertyName, before, after);
        }
    }
}
