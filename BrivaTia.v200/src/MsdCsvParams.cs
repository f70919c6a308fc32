/*
 * Stores the CSV export switches: an enable flag, an optional data format, and flags for sample,
 * alarm and audit output and for clearing the data buffer after a successful export. Each setter
 * returns early on an unchanged value. Otherwise it stores the new value and hands the property
 * name, the old and new values, and a PropertyChanged-raising action to
 * PropertyChangedNotificationInterceptor.
 */
namespace BrivaTia.v200.Concretes
{
    using System.ComponentModel;
    using Newtonsoft.Json;

    public class MsdCsvParams : INotifyPropertyChanged
    {
        /// <summary>
        /// Boolean flags start as false until set.
        /// </summary>
        private bool enable_;
        public bool enable
        {
            get
            {
                return enable_;
            }
            set
            {
                // Returning on an equal bool means that assigning the current value never reaches
                // the interceptor.
                if (enable_ == value)
                    return;
                // The bools are boxed into object locals because the shared OnPropertyChanged
                // overload takes both values as object.
                object before = enable;
                enable_ = value;
                object after = enable;
                OnPropertyChanged(nameof(enable), before, after);
            }
        }

        private DataFormat2 dataFormat_;
        /// <summary>
        /// A null dataFormat is left out of the JSON. Because it defaults to null, it only appears
        /// in the output once it has been assigned.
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
                // object.Equals makes two nulls equal and otherwise uses DataFormat2's Equals to
                // decide whether a change is reported.
                if (object.Equals(dataFormat_, value))
                    return;
                object before = dataFormat;
                dataFormat_ = value;
                object after = dataFormat;
                OnPropertyChanged(nameof(dataFormat), before, after);
            }
        }

        private bool outputOnSample_;
        public bool outputOnSample
        {
            get
            {
                return outputOnSample_;
            }
            set
            {
                if (outputOnSample_ == value)
                    return;
                object before = outputOnSample;
                outputOnSample_ = value;
                object after = outputOnSample;
                OnPropertyChanged(nameof(outputOnSample), before, after);
            }
        }

        private bool outputOnAlarm_;
        public bool outputOnAlarm
        {
            get
            {
                return outputOnAlarm_;
            }
            set
            {
                if (outputOnAlarm_ == value)
                    return;
                object before = outputOnAlarm;
                outputOnAlarm_ = value;
                object after = outputOnAlarm;
                OnPropertyChanged(nameof(outputOnAlarm), before, after);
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
        /// Applied to the generated event field, so handlers are skipped by binary serialization.
        /// </summary>
        [field: System.NonSerializedAttribute()]
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string propertyName)
        {
            // Copying the delegate before the null check keeps a concurrent unsubscribe from
            // leaving a null to invoke.
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
        protected void OnPropertyChanged(string propertyName, object before, object after)
        {
            // The interceptor receives the action that raises PropertyChanged and decides whether
            // to run it.
            PropertyChangedNotificationInterceptor.Intercept(this, () => OnPropertyChanged(propertyName), propertyName, before, after);
        }
        #endregion // implement INotifyPropertyChanged
    }
}
