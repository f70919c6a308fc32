/*
 * Holds the permissions for a data-record screen: four UserGroupPermission entries and a nested
 * ExportDataRecordsPermissions, each behind a property that notifies listeners. A setter does
 * nothing when object.Equals finds the new value equal to the stored one. Otherwise it reads the
 * old value, stores the new one, reads it back and passes the name and both values to
 * OnPropertyChanged. That method hands a raising callback to
 * PropertyChangedNotificationInterceptor.Intercept, so whether and when PropertyChanged fires is
 * decided there.
 */
namespace BrivaTia.v210.Concretes
{
    using System;
    using System.ComponentModel;

    public class DataRecordScreenPermissions : INotifyPropertyChanged
    {
        private UserGroupPermission _filterDataRecords;
        private UserGroupPermission _deleteAllDataRecords;
        private UserGroupPermission _addTag;
        private UserGroupPermission _addReport;
        private ExportDataRecordsPermissions _exportDataRecords;

        public UserGroupPermission filterDataRecords
        {
            get
            {
                return this._filterDataRecords;
            }
            set
            {
                // object.Equals copes with null on either side: null to null counts as equal and
                // reports nothing, while null to an instance, or back, counts as a change with
                // before or after null.
                if (!object.Equals(this._filterDataRecords, value))
                {
                    object objA = this.filterDataRecords;
                    this._filterDataRecords = value;
                    object objB = this.filterDataRecords;
                    // The literal must match the property name exactly, because bindings compare
                    // PropertyChangedEventArgs.PropertyName against it.
                    this.OnPropertyChanged("filterDataRecords", objA, objB);
                }
            }
        }

        public UserGroupPermission deleteAllDataRecords
        {
            get
            {
                return this._deleteAllDataRecords;
            }
            set
            {
                if (!object.Equals(this._deleteAllDataRecords, value))
                {
                    object objA = this.deleteAllDataRecords;
                    this._deleteAllDataRecords = value;
                    object objB = this.deleteAllDataRecords;
                    this.OnPropertyChanged("deleteAllDataRecords", objA, objB);
                }
            }
        }

        public UserGroupPermission addTag
        {
            get
            {
                return this._addTag;
            }
            set
            {
                if (!object.Equals(this._addTag, value))
                {
                    object objA = this.addTag;
                    this._addTag = value;
                    object objB = this.addTag;
                    this.OnPropertyChanged("addTag", objA, objB);
                }
            }
        }

        public UserGroupPermission addReport
        {
            get
            {
                return this._addReport;
            }
            set
            {
                if (!object.Equals(this._addReport, value))
                {
                    object objA = this.addReport;
                    this._addReport = value;
                    object objB = this.addReport;
                    this.OnPropertyChanged("addReport", objA, objB);
                }
            }
        }

        /// <summary>
        /// Replacing the whole nested object is reported here, but changes to its inner permissions
        /// raise only that object's own PropertyChanged.
        /// </summary>
        public ExportDataRecordsPermissions exportDataRecords
        {
            get
            {
                return this._exportDataRecords;
            }
            set
            {
                if (!object.Equals(this._exportDataRecords, value))
                {
                    object objA = this.exportDataRecords;
                    this._exportDataRecords = value;
                    object objB = this.exportDataRecords;
                    this.OnPropertyChanged("exportDataRecords", objA, objB);
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            // The handler is copied to a local before the null check, so a subscriber removed
            // between check and call cannot leave a null delegate to invoke.
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if (propertyChanged != null)
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        protected void OnPropertyChanged(string propertyName, object before, object after)
        {
            PropertyChangedNotificationInterceptor.Intercept(this, delegate {
                this.RaisePropertyChanged(propertyName);
            }, propertyName, before, after);
        }
    }
}
