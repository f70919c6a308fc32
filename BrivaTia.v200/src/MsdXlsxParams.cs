/*
 * Holds the enable, audit-output and clear-buffer-on-export-success flags for XLSX export. Each
 * setter skips unchanged values and otherwise reports the property name and the boxed old and new
 * values through PropertyChangedNotificationInterceptor, which receives the action that raises
 * PropertyChanged.
 */
namespace BrivaTia.v200.Concretes
{
    using System.ComponentModel;
    using Newtonsoft.Json;

    public class MsdXlsxParams : INotifyPropertyChanged
    {
        private bool enable_;
        public bool enable
        {
            get
            {
                return enable_;
            }
            set
            {
                // Assigning the current value returns here without notification.
                if (enable_ == value)
                    return;
                // The values are boxed to object to fit the before/after parameters of
                // OnPropertyChanged.
                object before = enable;
                enable_ = value;
                object after = enable;
                OnPropertyChanged(nameof(enable), before, after);
            }
        }

        private bool outputAudit_;
        public bool outputAudit
        {
            get
            {
                return outputAudit_;
            }
            set
            {
                if (outputAudit_ == value)
                    return;
                object before = outputAudit;
                outputAudit_ = value;
                object after = outputAudit;
                OnPropertyChanged(nameof(outputAudit), before, after);
            }
        }

        private bool clearDataBufferOnExportSuccess_;
        public bool clearDataBufferOnExportSuccess
        {
            get
            {
                return clearDataBufferOnExportSuccess_;
            }
            set
            {
                if (clearDataBufferOnExportSuccess_ == value)
                    return;
                object before = clearDataBufferOnExportSuccess;
                clearDataBufferOnExportSuccess_ = value;
                object after = clearDataBufferOnExportSuccess;
                OnPropertyChanged(nameof(clearDataBufferOnExportSuccess), before, after);
            }
        }
        #region implement INotifyPropertyChanged

        /// <summary>
        /// The field: target applies NonSerialized to the generated delegate field, so handlers are
        /// not binary-serialized.
        /// </summary>
        [field: System.NonSerializedAttribute()]
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string propertyName)
        {
            // The local copy keeps a concurrent unsubscribe from turning the invocation into a
            // null call.
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
        protected void OnPropertyChanged(string propertyName, object before, object after)
        {
            // PropertyChanged is raised only if the interceptor runs the action it is given.
            PropertyChangedNotificationInterceptor.Intercept(this, () => OnPropertyChanged(propertyName), propertyName, before, after);
        }
        #endregion // implement INotifyPropertyChanged
    }
}
