/*
 * Holds the three switches for exporting audit trails, named permission, usb and cifs. Each setter
 * reports a real change, judged by object.Equals, through OnPropertyChanged to
 * PropertyChangedNotificationInterceptor, and that interceptor decides whether PropertyChanged is
 * raised.
 */
namespace BrivaTia.v210.Concretes
{
    using System;
    using System.ComponentModel;

    public class ExportAuditTrailsPermissions : INotifyPropertyChanged
    {
        private UserGroupPermission _permission;
        private UserGroupPermission _usb;
        private UserGroupPermission _cifs;

        public UserGroupPermission permission
        {
            get
            {
                return this._permission;
            }
            set
            {
                // Assigning the value already stored, or null over null, returns here with no
                // notification.
                if (!object.Equals(this._permission, value))
                {
                    object objA = this.permission;
                    this._permission = value;
                    object objB = this.permission;
                    // The old and new values are read through the getter so that the interceptor
                    // sees exactly what a caller would read.
                    this.OnPropertyChanged("permission", objA, objB);
                }
            }
        }

        public UserGroupPermission usb
        {
            get
            {
                return this._usb;
            }
            set
            {
                if (!object.Equals(this._usb, value))
                {
                    object objA = this.usb;
                    this._usb = value;
                    object objB = this.usb;
                    this.OnPropertyChanged("usb", objA, objB);
                }
            }
        }

        public UserGroupPermission cifs
        {
            get
            {
                return this._cifs;
            }
            set
            {
                if (!object.Equals(this._cifs, value))
                {
                    object objA = this.cifs;
                    this._cifs = value;
                    object objB = this.cifs;
                    this.OnPropertyChanged("cifs", objA, objB);
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            // The local copy protects the invocation against a concurrent unsubscription that
            // would otherwise leave a null delegate.
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if (propertyChanged != null)
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        protected void OnPropertyChanged(string propertyName, object before, object after)
        {
            // Only the property name reaches listeners; the before and after values stop at the
            // interceptor.
            PropertyChangedNotificationInterceptor.Intercept(this, delegate {
                this.RaisePropertyChanged(propertyName);
            }, propertyName, before, after);
        }
    }
}
