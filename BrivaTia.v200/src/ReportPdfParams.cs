/*
 * Holds the PDF report settings as bindable state: an on/off switch and audit output, with no data
 * format or buffer options. Setters ignore equal values and report real changes with their old and
 * new values.
 */
using System;
using System.ComponentModel;

namespace BrivaTia.v200.Concretes
{
    public class ReportPdfParams : INotifyPropertyChanged
    {
        private bool _enable;
        public bool enable
        {
            get { return _enable; }
            set
            {
                // An early return on equal values keeps no-op assignments from reaching the
                // interceptor.
                if (_enable == value) return;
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

        #region Interceptor
        /// <summary>
        /// The attribute applies to the event's backing delegate field, so handlers are not carried
        /// along by field-based serialization.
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
                PropertyChangedNotificationInterceptor.Intercept(this, () => OnPropertyChanged(propertyName), propertyName, before, after);
#pragma warning restore
        }
        #endregion
    }
}
