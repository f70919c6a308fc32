/*
 * Holds the top-level permissions of a main screen: start and stop, plus access to the
 * data-record, data-report and setting screens. Each property stores a UserGroupPermission and
 * reports only real changes, as judged by object.Equals. It captures the values before and after
 * the assignment and passes them to OnPropertyChanged, which lets
 * PropertyChangedNotificationInterceptor decide whether PropertyChanged is raised. These entries
 * are single UserGroupPermission values; the detailed screen permissions are held by the separate
 * screen classes.
 */
namespace BrivaTia.v210.Concretes
{
    using System;
    using System.ComponentModel;

    public class MainScreenPermissions : INotifyPropertyChanged
    {
        private UserGroupPermission _startStop;
        private UserGroupPermission _dataRecordScreen;
        private UserGroupPermission _dataReportScreen;
        private UserGroupPermission _settingScreen;

        public UserGroupPermission startStop
        {
            get
            {
                return this._startStop;
            }
            set
            {
                // Equal values and null over null return without any notification, so repeated
                // assignments of the same instance are silent.
                if (!object.Equals(this._startStop, value))
                {
                    // The before value has to be taken before the field changes; otherwise both
                    // values passed on would be the new one.
                    object objA = this.startStop;
                    this._startStop = value;
                    object objB = this.startStop;
                    // The literal has to stay identical to the property name, or bindings
                    // listening for startStop will not update.
                    this.OnPropertyChanged("startStop", objA, objB);
                }
            }
        }

        public UserGroupPermission dataRecordScreen
        {
            get
            {
                return this._dataRecordScreen;
            }
            set
            {
                if (!object.Equals(this._dataRecordScreen, value))
                {
                    object objA = this.dataRecordScreen;
                    this._dataRecordScreen = value;
                    object objB = this.dataRecordScreen;
                    this.OnPropertyChanged("dataRecordScreen", objA, objB);
                }
            }
        }

        public UserGroupPermission dataReportScreen
        {
            get
            {
                return this._dataReportScreen;
            }
            set
            {
                if (!object.Equals(this._dataReportScreen, value))
                {
                    object objA = this.dataReportScreen;
                    this._dataReportScreen = value;
                    object objB = this.dataReportScreen;
                    this.OnPropertyChanged("dataReportScreen", objA, objB);
                }
            }
        }

        public UserGroupPermission settingScreen
        {
            get
            {
                return this._settingScreen;
            }
            set
            {
                if (!object.Equals(this._settingScreen, value))
                {
                    object objA = this.settingScreen;
                    this._settingScreen = value;
                    object objB = this.settingScreen;
                    this.OnPropertyChanged("settingScreen", objA, objB);
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            // The copy into a local makes the null check and the invocation use the same delegate,
            // even with concurrent unsubscription.
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if (propertyChanged != null)
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        protected void OnPropertyChanged(string propertyName, object before, object after)
        {
            // The interceptor receives the raise as a callback together with the name and both
            // values, so it controls whether listeners are told.
            PropertyChangedNotificationInterceptor.Intercept(this, delegate {
                this.RaisePropertyChanged(propertyName);
            }, propertyName, before, after);
        }
    }
}
