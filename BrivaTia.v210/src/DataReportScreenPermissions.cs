/*
 * Holds the permissions for a data-report screen, covering report filtering and deletion,
 * audit-trail filtering and comments, and the export of both reports and audit trails. Each
 * property follows the same pattern. When object.Equals finds a new value different from the
 * stored one, the setter captures the old and new values through the getter and passes them with
 * the property name to OnPropertyChanged. That method routes the raise through
 * PropertyChangedNotificationInterceptor. Two properties are marked to be left out of JSON while
 * null, so serialized output can omit them.
 */
namespace BrivaTia.v210.Concretes
{
    using Newtonsoft.Json;
    using System;
    using System.ComponentModel;

    public class DataReportScreenPermissions : INotifyPropertyChanged
    {
        private UserGroupPermission _filterDataReports;
        private UserGroupPermission _filterAuditTrails;
        private UserGroupPermission _setAuditTrailComments;
        private UserGroupPermission _deleteAllDataReports;
        private UserGroupPermission _deleteDataReport;
        /// <summary>
        /// Report export reuses the data-record export type, so it carries the same usb, print,
        /// cifs and networkPrint entries.
        /// </summary>
        private ExportDataRecordsPermissions _exportDataReports;
        /// <summary>
        /// Audit-trail export uses its own type, which has only permission, usb and cifs.
        /// </summary>
        private ExportAuditTrailsPermissions _exportAuditTrails;

        public UserGroupPermission filterDataReports
        {
            get
            {
                return this._filterDataReports;
            }
            set
            {
                // A first assignment to a null field compares null with an instance, counts as a
                // change and is reported.
                if (!object.Equals(this._filterDataReports, value))
                {
                    // The old value must be read before the field is overwritten; read afterwards,
                    // the interceptor would receive the new value as both before and after.
                    object objA = this.filterDataReports;
                    this._filterDataReports = value;
                    object objB = this.filterDataReports;
                    this.OnPropertyChanged("filterDataReports", objA, objB);
                }
            }
        }

        /// <summary>
        /// With NullValueHandling.Ignore, Newtonsoft.Json omits this property while it is null. The
        /// unmarked UserGroupPermission properties in this class are written as null instead, so
        /// code reading serialized data must allow for this key being absent.
        /// </summary>
        [JsonProperty(NullValueHandling=NullValueHandling.Ignore)]
        public UserGroupPermission filterAuditTrails
        {
            get
            {
                return this._filterAuditTrails;
            }
            set
            {
                if (!object.Equals(this._filterAuditTrails, value))
                {
                    object objA = this.filterAuditTrails;
                    this._filterAuditTrails = value;
                    object objB = this.filterAuditTrails;
                    this.OnPropertyChanged("filterAuditTrails", objA, objB);
                }
            }
        }

        /// <summary>
        /// Serialized under the same null-omitting rule as filterAuditTrails; input without it
        /// leaves the field null.
        /// </summary>
        [JsonProperty(NullValueHandling=NullValueHandling.Ignore)]
        public UserGroupPermission setAuditTrailComments
        {
            get
            {
                return this._setAuditTrailComments;
            }
            set
            {
                if (!object.Equals(this._setAuditTrailComments, value))
                {
                    object objA = this.setAuditTrailComments;
                    this._setAuditTrailComments = value;
                    object objB = this.setAuditTrailComments;
                    this.OnPropertyChanged("setAuditTrailComments", objA, objB);
                }
            }
        }

        public UserGroupPermission deleteAllDataReports
        {
            get
            {
                return this._deleteAllDataReports;
            }
            set
            {
                if (!object.Equals(this._deleteAllDataReports, value))
                {
                    object objA = this.deleteAllDataReports;
                    this._deleteAllDataReports = value;
                    object objB = this.deleteAllDataReports;
                    this.OnPropertyChanged("deleteAllDataReports", objA, objB);
                }
            }
        }

        public UserGroupPermission deleteDataReport
        {
            get
            {
                return this._deleteDataReport;
            }
            set
            {
                if (!object.Equals(this._deleteDataReport, value))
                {
                    object objA = this.deleteDataReport;
                    this._deleteDataReport = value;
                    object objB = this.deleteDataReport;
                    this.OnPropertyChanged("deleteDataReport", objA, objB);
                }
            }
        }

        public ExportDataRecordsPermissions exportDataReports
        {
            get
            {
                return this._exportDataReports;
            }
            set
            {
                if (!object.Equals(this._exportDataReports, value))
                {
                    object objA = this.exportDataReports;
                    this._exportDataReports = value;
                    object objB = this.exportDataReports;
                    this.OnPropertyChanged("exportDataReports", objA, objB);
                }
            }
        }

        public ExportAuditTrailsPermissions exportAuditTrails
        {
            get
            {
                return this._exportAuditTrails;
            }
            set
            {
                if (!object.Equals(this._exportAuditTrails, value))
                {
                    object objA = this.exportAuditTrails;
                    this._exportAuditTrails = value;
                    object objB = this.exportAuditTrails;
                    this.OnPropertyChanged("exportAuditTrails", objA, objB);
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            // Copying the delegate first keeps the null check and the call on the same instance,
            // even if a handler is removed in between.
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if (propertyChanged != null)
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        protected void OnPropertyChanged(string propertyName, object before, object after)
        {
            // The callback captures this and propertyName, so whenever the interceptor invokes it,
            // the correct name is raised; before and after reach only the interceptor, not
            // PropertyChangedEventArgs.
            PropertyChangedNotificationInterceptor.Intercept(this, delegate {
                this.RaisePropertyChanged(propertyName);
            }, propertyName, before, after);
        }
    }
}
