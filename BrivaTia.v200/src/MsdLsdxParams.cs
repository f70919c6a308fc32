/*
 * Holds the enable, audit-output and clear-buffer-on-export-success flags for this output type.
 * Each setter skips unchanged values and otherwise sends the property name, the boxed old and new
 * values, and a PropertyChanged-raising action to PropertyChangedNotificationInterceptor.
 */
namespace BrivaTia.v200.Concretes
{
    using System.ComponentModel;
    using Newtonsoft.Json;

    public class MsdLsdxParams : INotifyPropertyChanged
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
                // Reassigning the current value returns here, so no notification reaches the
                // interceptor.
                if (enable_ == value)
                    return;
                // Boxing to object matches the before/after parameters of the OnPropertyChanged
                // overload below.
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
        /// The field: target keeps event subscribers out of binary serialization.
        /// </summary>
        [field: System.NonSerializedAttribute()]
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string propertyName)
        {
            // The handler is read once into a local so that unsubscribing between the check and
            // the call cannot cause a null invocation.
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
        protected void OnPropertyChanged(string propertyName, object before, object after)
        {
            // Raising the event is handed to the interceptor as an action, so the interceptor
            // controls whether it happens.
            PropertyChangedNotificationInterceptor.Intercept(this, () => OnPropertyChanged(propertyName), propertyName, before, after);
        }
        #endregion // implement INotifyPropertyChanged
    }
}
