/*
 * Holds options for a spreadsheet export: an enable flag, a data format, an audit-output flag and
 * a flag for clearing the data buffer after a successful export. Each setter notifies only on a
 * real change, sending the property name and old and new values through OnPropertyChanged to
 * PropertyChangedNotificationInterceptor.Intercept. The interceptor receives a delegate that
 * raises PropertyChanged, so the event fires only when it runs that delegate. Event subscriptions
 * are added and removed with an atomic compare-and-swap loop on one delegate field.
 */
namespace BrivaTia.v200.Concretes
{
    using System;
    using System.ComponentModel;
    using System.Threading;

    public class CIFSXlsxParams : INotifyPropertyChanged
    {
        /// <summary>
        /// NonSerialized keeps the subscriber list out of serializers that honour the attribute.
        /// </summary>
        [NonSerialized]
        private PropertyChangedEventHandler propertyChangedHandler;
        private bool enableValue;
        private DataFormat2 dataFormatValue;
        private bool outputAuditValue;
        private bool clearDataBufferOnExportSuccessValue;

        public bool enable
        {
            get
            {
                return this.enableValue;
            }
            set
            {
                if (this.enableValue != value)
                {
                    object before = this.enable;
                    this.enableValue = value;
                    object after = this.enable;
                    this.OnPropertyChanged("enable", before, after);
                }
            }
        }

        /// <summary>
        /// NullValueHandling.Ignore leaves a null dataFormat out of JSON output and skips a null in
        /// input, leaving the current value in place.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public DataFormat2 dataFormat
        {
            get
            {
                return this.dataFormatValue;
            }
            set
            {
                // object.Equals is null-safe on both sides and otherwise defers to DataFormat2's
                // own Equals, so its equality rules decide whether a notification is sent.
                if (!object.Equals(this.dataFormatValue, value))
                {
                    object before = this.dataFormat;
                    this.dataFormatValue = value;
                    object after = this.dataFormat;
                    this.OnPropertyChanged("dataFormat", before, after);
                }
            }
        }

        public bool outputAudit
        {
            get
            {
                return this.outputAuditValue;
            }
            set
            {
                if (this.outputAuditValue != value)
                {
                    object before = this.outputAudit;
                    this.outputAuditValue = value;
                    object after = this.outputAudit;
                    this.OnPropertyChanged("outputAudit", before, after);
                }
            }
        }

        public bool clearDataBufferOnExportSuccess
        {
            get
            {
                return this.clearDataBufferOnExportSuccessValue;
            }
            set
            {
                // A plain != on booleans: setting false when already false, or true when already
                // true, does nothing.
                if (this.clearDataBufferOnExportSuccessValue != value)
                {
                    object before = this.clearDataBufferOnExportSuccess;
                    this.clearDataBufferOnExportSuccessValue = value;
                    object after = this.clearDataBufferOnExportSuccess;
                    this.OnPropertyChanged("clearDataBufferOnExportSuccess", before, after);
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                PropertyChangedEventHandler propertyChanged = this.propertyChangedHandler;
                while (true)
                {
                    PropertyChangedEventHandler comparand = propertyChanged;
                    // The new list is built from the snapshot and installed only if the field
                    // still holds that snapshot, so concurrent adds do not overwrite each other.
                    PropertyChangedEventHandler handler3 = (PropertyChangedEventHandler) Delegate.Combine(comparand, value);
                    propertyChanged = Interlocked.CompareExchange<PropertyChangedEventHandler>(ref this.propertyChangedHandler, handler3, comparand);
                    // On a mismatch, propertyChanged now holds the newer list and the loop retries
                    // with it.
                    if (ReferenceEquals(propertyChanged, comparand))
                    {
                        return;
                    }
                }
            }
            remove
            {
                PropertyChangedEventHandler propertyChanged = this.propertyChangedHandler;
                while (true)
                {
                    PropertyChangedEventHandler comparand = propertyChanged;
                    // Remove runs the same retry loop; a handler that was never added leaves the
                    // list unchanged.
                    PropertyChangedEventHandler handler3 = (PropertyChangedEventHandler) Delegate.Remove(comparand, value);
                    propertyChanged = Interlocked.CompareExchange<PropertyChangedEventHandler>(ref this.propertyChangedHandler, handler3, comparand);
                    if (ReferenceEquals(propertyChanged, comparand))
                    {
                        return;
                    }
                }
            }
        }

        protected void OnPropertyChanged(string propertyName, object before, object after)
        {
            // The interceptor decides whether and when the captured delegate runs; subscribers get
            // only the property name.
            Action invoker = new Action(() => this.RaisePropertyChanged(propertyName));
            PropertyChangedNotificationInterceptor.Intercept(this, invoker, propertyName, before, after);
        }

        protected void RaisePropertyChanged(string propertyName)
        {
            // Reading the field once into a local protects the call from a concurrent remove that
            // sets it to null.
            PropertyChangedEventHandler propertyChanged = this.propertyChangedHandler;
            if (propertyChanged != null)
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
