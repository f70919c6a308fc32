/*
 * Holds the CSV export settings as bindable state: an on/off switch, an optional data format,
 * audit output, and whether the data buffer is cleared after a successful export. Each setter
 * returns early when the new value equals the stored one. Otherwise it stores the value and passes
 * the property name with the old and new values to the three-argument OnPropertyChanged, so a
 * no-op assignment raises nothing.
 */
using System;
using System.ComponentModel;
using Newtonsoft.Json;

namespace BrivaTia.v200.Concretes
{
    public class CIFSCsvParams : INotifyPropertyChanged
    {
        private bool _enable;
        public bool enable
        {
            get { return _enable; }
            set
            {
                // Assigning the value already held, such as true over true, stops here, so neither
                // the interceptor nor any subscriber hears about it.
                if (_enable == value) return;
                var __before = (object)enable;
                _enable = value;
                var __after = (object)enable;
                OnPropertyChanged("enable", __before, __after);
            }
        }

        private DataFormat2 _dataFormat;
        /// <summary>
        /// With Newtonsoft.Json, a null data format is left out of the serialized JSON instead of
        /// being written as null.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public DataFormat2 dataFormat
        {
            get { return _dataFormat; }
            set
            {
                // object.Equals is true when both are null or the same reference, false when only
                // one is null, and otherwise defers to DataFormat2's own Equals.
                if (object.Equals(_dataFormat, value)) return;
                var __before = (object)dataFormat;
                _dataFormat = value;
                var __after = (object)dataFormat;
                OnPropertyChanged("dataFormat", __before, __after);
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
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string propertyName)
        {
            // The event is copied to a local first, so a handler removed between the null check
            // and the call cannot cause a null reference.
            var handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }
        protected void OnPropertyChanged(string propertyName, object before, object after)
        {
#pragma warning disable
                PropertyChangedNotificationInterceptor.Intercept(this, () => OnPropertyChanged(propertyName), propertyName, before, after);
#pragma warning restore
        }
        #endregion
    }
}
