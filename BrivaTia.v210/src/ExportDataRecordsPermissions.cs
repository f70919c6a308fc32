/*
 * Holds the switches for exporting data records, including usb, print, cifs and networkPrint
 * alongside the overall permission entry. Setters report changes only when object.Equals finds the
 * value different, and they pass old and new values through OnPropertyChanged to
 * PropertyChangedNotificationInterceptor. CreateDefault builds an instance with every entry set to
 * execute false and creates networkPrint only when asked. networkPrint is left out of JSON while
 * null, so the same class can serialize with or without that entry.
 */
namespace BrivaTia.v210.Concretes
{
    using Newtonsoft.Json;
    using System;
    using System.ComponentModel;

    public class ExportDataRecordsPermissions : INotifyPropertyChanged
    {
        private UserGroupPermission _permission;
        private UserGroupPermission _usb;
        private UserGroupPermission _print;
        private UserGroupPermission _cifs;
        private UserGroupPermission _networkPrint;

        public UserGroupPermission permission
        {
            get
            {
                return this._permission;
            }
            set
            {
                if (!object.Equals(this._permission, value))
                {
                    object objA = this.permission;
                    this._permission = value;
                    object objB = this.permission;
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

        public UserGroupPermission print
        {
            get
            {
                return this._print;
            }
            set
            {
                if (!object.Equals(this._print, value))
                {
                    object objA = this.print;
                    this._print = value;
                    object objB = this.print;
                    this.OnPropertyChanged("print", objA, objB);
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

        /// <summary>
        /// NullValueHandling.Ignore drops this key from Newtonsoft.Json output while it is null,
        /// which is the state CreateDefault leaves it in when includeVersion23Properties is false.
        /// </summary>
        [JsonProperty(NullValueHandling=NullValueHandling.Ignore)]
        public UserGroupPermission networkPrint
        {
            get
            {
                return this._networkPrint;
            }
            set
            {
                if (!object.Equals(this._networkPrint, value))
                {
                    object objA = this.networkPrint;
                    this._networkPrint = value;
                    object objB = this.networkPrint;
                    this.OnPropertyChanged("networkPrint", objA, objB);
                }
            }
        }

        /// <summary>
        /// Each entry gets its own UserGroupPermission instance, so editing one default does not
        /// alter another. With includeVersion23Properties false, networkPrint stays null and is
        /// omitted from JSON.
        /// </summary>
        public static ExportDataRecordsPermissions CreateDefault(bool includeVersion23Properties)
        {
            // The object initializer runs each setter. Every field starts null and receives a new
            // instance, so object.Equals(null, instance) is false and each assignment goes through
            // the interceptor even though nobody has subscribed yet. A null networkPrint compares
            // equal to the null field, so nothing is passed on for it.
            return new ExportDataRecordsPermissions { 
                permission = new UserGroupPermission { execute = false },
                usb = new UserGroupPermission { execute = false },
                print = new UserGroupPermission { execute = false },
                cifs = new UserGroupPermission { execute = false },
                networkPrint = includeVersion23Properties ? new UserGroupPermission { execute = false } : null
            };
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            // Reading the event once into a local avoids invoking a delegate that became null
            // after the check.
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if (propertyChanged != null)
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        protected void OnPropertyChanged(string propertyName, object before, object after)
        {
            // The callback defers the actual raise to the interceptor and carries the captured
            // property name.
            PropertyChangedNotificationInterceptor.Intercept(this, delegate {
                this.RaisePropertyChanged(propertyName);
            }, propertyName, before, after);
        }
    }
}
