/*
 * Groups the report settings for the LSRX and PDF formats and builds a default set of them.
 * Setters notify only when a whole params object is replaced. A change made inside a params object
 * is raised by that object itself, since nothing here subscribes to the nested events.
 */
using System;
using System.ComponentModel;

namespace BrivaTia.v200.Concretes
{
    public class ReportOptions : INotifyPropertyChanged
    {
        private ReportLsrxParams _lsrxParams;
        public ReportLsrxParams lsrxParams
        {
            get { return _lsrxParams; }
            set
            {
                // ReportLsrxParams defines no Equals override, so this compares references:
                // assigning null over null, or the same instance again, is ignored.
                if (object.Equals(_lsrxParams, value)) return;
                var __before = (object)lsrxParams;
                _lsrxParams = value;
                var __after = (object)lsrxParams;
                OnPropertyChanged("lsrxParams", __before, __after);
            }
        }

        private ReportPdfParams _pdfParams;
        public ReportPdfParams pdfParams
        {
            get { return _pdfParams; }
            set
            {
                if (object.Equals(_pdfParams, value)) return;
                var __before = (object)pdfParams;
                _pdfParams = value;
                var __after = (object)pdfParams;
                OnPropertyChanged("pdfParams", __before, __after);
            }
        }

        /// <summary>
        /// Each call builds new objects in which PDF output is enabled and LSRX output is disabled,
        /// with audit off for both. Only enable = true on the PDF object changes a field from its
        /// default, so that assignment is the only one that reaches the interceptor.
        /// </summary>
        public static ReportOptions CreateDefault()
        {
            return new ReportOptions
            {
                lsrxParams = new ReportLsrxParams
                {
                    enable = false,
                    outputAudit = false,
                },
                pdfParams = new ReportPdfParams
                {
                    enable = true,
                    outputAudit = false
                }
            };
        }

        #region Interceptor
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
