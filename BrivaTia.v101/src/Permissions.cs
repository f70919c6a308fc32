/*
 * Collects the access rights for fourteen areas into one change-notifying object. Ten areas use
 * Permission, with read, write, modify and remove flags. Four areas, authentication, command,
 * realTimeData and status, use PermissionEx, which has only an execute flag. Each setter replaces
 * a whole child and raises PropertyChanged naming that area. Flag changes inside an existing child
 * are raised by the child alone, since this class attaches no handlers to its children.
 */
using System;
using System.ComponentModel;

namespace BrivaTia.v101.Concretes
{
    public class Permissions : INotifyPropertyChanged
    {
        /// <summary>
        /// Every area starts null, so code such as calibration.read throws NullReferenceException
        /// until that area has been assigned.
        /// </summary>
        private PermissionEx _authentication;
        private Permission _calibration;
        private PermissionEx _command;
        private Permission _dataRecord;
        private Permission _dataReport;
        private Permission _importExport;
        private Permission _instrument;
        private Permission _location;
        private PermissionEx _realTimeData;
        private Permission _recipe;
        private Permission _screen;
        private Permission _setting;
        private PermissionEx _status;
        private Permission _user;

        public PermissionEx authentication
        {
            get { return _authentication; }
            set
            {
                // Neither Permission nor PermissionEx overrides Equals, so object.Equals here
                // compares references. Assigning the same instance again is ignored, while a fresh
                // instance with identical flags still counts as a change and raises the event.
                if (Equals(_authentication, value)) return;
                // The new child is stored before notifying, so handlers that read authentication
                // see it.
                _authentication = value;
                NotifyPermissionsChanged(PropertyChangeArgs.authentication);
            }
        }

        public Permission calibration
        {
            get { return _calibration; }
            set
            {
                // Assigning null over an existing child is a change and raises the event;
                // assigning null when the area is already null is ignored.
                if (Equals(_calibration, value)) return;
                _calibration = value;
                NotifyPermissionsChanged(PropertyChangeArgs.calibration);
            }
        }

        public PermissionEx command
        {
            get { return _command; }
            set
            {
                // Each setter passes its own PropertyChangeArgs member, so the event names exactly
                // the area that was replaced.
                if (Equals(_command, value)) return;
                _command = value;
                NotifyPermissionsChanged(PropertyChangeArgs.command);
            }
        }

        public Permission dataRecord
        {
            get { return _dataRecord; }
            set
            {
                if (Equals(_dataRecord, value)) return;
                _dataRecord = value;
                NotifyPermissionsChanged(PropertyChangeArgs.dataRecord);
            }
        }

        public Permission dataReport
        {
            get { return _dataReport; }
            set
            {
                if (Equals(_dataReport, value)) return;
                _dataReport = value;
                NotifyPermissionsChanged(PropertyChangeArgs.dataReport);
            }
        }

        public Permission importExport
        {
            get { return _importExport; }
            set
            {
                if (Equals(_importExport, value)) return;
                _importExport = value;
                NotifyPermissionsChanged(PropertyChangeArgs.importExport);
            }
        }

        public Permission instrument
        {
            get { return _instrument; }
            set
            {
                if (Equals(_instrument, value)) return;
                _instrument = value;
                NotifyPermissionsChanged(PropertyChangeArgs.instrument);
            }
        }

        public Permission location
        {
            get { return _location; }
            set
            {
                if (Equals(_location, value)) return;
                _location = value;
                NotifyPermissionsChanged(PropertyChangeArgs.location);
            }
        }

        public PermissionEx realTimeData
        {
            get { return _realTimeData; }
            set
            {
                // The PermissionEx areas carry only an execute flag, so callers cannot ask them
                // for read, write, modify or remove.
                if (Equals(_realTimeData, value)) return;
                _realTimeData = value;
                NotifyPermissionsChanged(PropertyChangeArgs.realTimeData);
            }
        }

        public Permission recipe
        {
            get { return _recipe; }
            set
            {
                if (Equals(_recipe, value)) return;
                _recipe = value;
                NotifyPermissionsChanged(PropertyChangeArgs.recipe);
            }
        }

        public Permission screen
        {
            get { return _screen; }
            set
            {
                if (Equals(_screen, value)) return;
                _screen = value;
                NotifyPermissionsChanged(PropertyChangeArgs.screen);
            }
        }

        public Permission setting
        {
            get { return _setting; }
            set
            {
                if (Equals(_setting, value)) return;
                _setting = value;
                NotifyPermissionsChanged(PropertyChangeArgs.setting);
            }
        }

        public PermissionEx status
        {
            get { return _status; }
            set
            {
                if (Equals(_status, value)) return;
                _status = value;
                NotifyPermissionsChanged(PropertyChangeArgs.status);
            }
        }

        public Permission user
        {
            get { return _user; }
            set
            {
                if (Equals(_user, value)) return;
                _user = value;
                NotifyPermissionsChanged(PropertyChangeArgs.user);
            }
        }

        /// <summary>
        /// The attribute targets the event's backing delegate field. Serializers that honour
        /// NonSerialized therefore skip the subscriber list and write only the area data.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        protected void NotifyPermissionsChanged(PropertyChangedEventArgs eventArgs)
        {
            // Handlers are invoked synchronously on the setter's thread, so every handler has run
            // before the setter returns.
            PropertyChanged?.Invoke(this, eventArgs);
        }
    }
}
