/*
 * Holds the LSDX export settings as bindable state: an on/off switch, audit output, and clearing
 * the data buffer after a successful export. It has no data format, unlike the CSV and PDF
 * settings. Setters skip equal values and report the property name with its old and new values.
 */
using System;
using System.ComponentModel;

namespace BrivaTia.v200.Concretes
{
    public class CIFSLsdxParams : INotifyPropertyChanged
    {
        private bool _enable;
        public bool enable
        {
            get { return _enable; }
            set
            {
                if (_enable == value) return;
                // The getter is read before and after the store, so the interceptor receives the
                // old and new values boxed as object.
                var __before = (object)enable;
                _enable = value;
                var __after = (object)enable;
                OnPropertyChanged("enable", __before, __after);
            }
        }

        private bool _outputAudit;
        public bool outputAudit
        {
            get { return _outputAudit; }
            set
            {
                if (_outputAudit == value) return;
                var __before = (object)outputAudit;
                _outputAudit = value;
                var __after = (object)outputAudit;
                OnPropertyChanged("outputAudit", __before, __after);
            }
        }

        private bool _clearDataBufferOnExportSuccess;
        public bool clearDataBufferOnExportSuccess
        {
            get { return _clearDataBufferOnExportSuccess; }
            set
            {
                if (_clearDataBufferOnExportSuccess == value) return;
                var __before = (object)clearDataBufferOnExportSuccess;
                _clearDataBufferOnExportSuccess = value;
                var __after = (object)clearDataBufferOnExportSuccess;
                OnPropertyChanged("clearDataBufferOnExportSuccess", __before, __after);
            }
        }

        #region Interceptor
        /// <summary>
        /// The attribute targets the event's backing delegate field, so field-based serialization
        /// skips the subscribers.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }
        protected void OnPropertyChanged(string propertyName, object before, object after)
        {
#pragma warning disable
                // Passes the instance, the property name, both values and a callback to
                // PropertyChangedNotificationInterceptor.Intercept; that callback would raise
                // PropertyChanged through the one-argument overload.
                PropertyChangedNotificationInterceptor.Intercept(this, () => OnPropertyChanged(propertyName), propertyName, before, after);
#pragma warning restore
        }
        #endregion
    }
}
