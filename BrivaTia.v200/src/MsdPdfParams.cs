/*
 * Holds the PDF export settings: an enable flag, an optional data format, and the audit-output and
 * clear-buffer-on-export-success flags. Each setter ignores unchanged values. Otherwise it stores
 * the value and gives the property name, the old and new values, and a PropertyChanged-raising
 * action to PropertyChangedNotificationInterceptor.
 */
namespace BrivaTia.v200.Concretes
{
    using System.ComponentModel;
    using Newtonsoft.Json;

    public class MsdPdfParams : INotifyPropertyChanged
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
                // An unchanged bool returns before anything is stored or notified.
                if (enable_ == value)
                    return;
                // The values are boxed because the notification overload takes them as object.
                object before = enable;
                enable_ = value;
                object after = enable;
                OnPropertyChanged(nameof(enable), before, after);
            }
        }

        private DataFormat2 dataFormat_;
        /// <summary>
        /// Json.NET omits dataFormat while it is null, which is its state until it is assigned.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public DataFormat2 dataFormat
        {
            get
            {
                return dataFormat_;
            }
            set
            {
                // object.Equals counts two nulls as equal and otherwise uses DataFormat2's Equals,
                // which decides whether the interceptor is called.
                if (object.Equals(dataFormat_, value))
                    return;
                object before = dataFormat;
                dataFormat_ = value;
                object after = dataFormat;
                OnPropertyChanged(nameof(dataFormat), before, after);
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
        /// Keeps the subscriber list out of binary serialization.
        /// </summary>
        [field: System.NonSerializedAttribute()]
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string propertyName)
        {
            // Copying the handler first guards against a subscriber being removed between the
            // check and the call.
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
        protected void OnPropertyChanged(string propertyName, object before, object after)
        {
            // The interceptor is given the raising action together with the name and values, and
            // decides whether PropertyChanged fires.
            PropertyChangedNotificationInterceptor.Intercept(this, () => OnPropertyChanged(propertyName), propertyName, before, after);
        }
        #endregion // implement INotifyPropertyChanged
    }
}
