/*
 * Groups the CIFS export settings by output format (CSV, LSDX, PDF and an optional XLSX block) and
 * builds a default set of them. Its own setters notify only when a whole params object is
 * replaced. A change made inside a params object is raised by that object alone, because nothing
 * here subscribes to the nested events. CreateDefault creates every nested object fresh on each
 * call, so callers never share instances between option sets.
 */
using Newtonsoft.Json;
using System;
using System.ComponentModel;

namespace BrivaTia.v200.Concretes
{
    public class CIFSOptions : INotifyPropertyChanged
    {
        private CIFSCsvParams _csvParams;
        public CIFSCsvParams csvParams
        {
            get { return _csvParams; }
            set
            {
                // CIFSCsvParams defines no Equals override, so this compares references: assigning
                // a different instance with identical settings still notifies.
                if (object.Equals(_csvParams, value)) return;
                var __before = (object)csvParams;
                _csvParams = value;
                var __after = (object)csvParams;
                OnPropertyChanged("csvParams", __before, __after);
            }
        }

        private CIFSLsdxParams _lsdxParams;
        public CIFSLsdxParams lsdxParams
        {
            get { return _lsdxParams; }
            set
            {
                if (object.Equals(_lsdxParams, value)) return;
                var __before = (object)lsdxParams;
                _lsdxParams = value;
                var __after = (object)lsdxParams;
                OnPropertyChanged("lsdxParams", __before, __after);
            }
        }

        private CIFSPdfParams _pdfParams;
        public CIFSPdfParams pdfParams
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

        private CIFSXlsxParams _xlsxParams;
        /// <summary>
        /// Only xlsxParams drops out of the JSON when null. The other three params properties keep
        /// Newtonsoft's default handling and are written as null.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public CIFSXlsxParams xlsxParams
        {
            get { return _xlsxParams; }
            set
            {
                if (object.Equals(_xlsxParams, value)) return;
                var __before = (object)xlsxParams;
                _xlsxParams = value;
                var __after = (object)xlsxParams;
                OnPropertyChanged("xlsxParams", __before, __after);
            }
        }

        /// <summary>
        /// includeXlsxParams decides whether xlsxParams is built or left null. includeDataFormat
        /// decides whether CSV and PDF each get their own separate DataFormat2 instance. For
        /// example, CreateDefault(false, true) gives CSV enabled with "ft³" and "raw", PDF disabled
        /// with the same values, LSDX disabled and no XLSX block.
        /// </summary>
        public static CIFSOptions CreateDefault(bool includeXlsxParams, bool includeDataFormat)
        {
            // Object initializers run the setters. Assigning false or null on a fresh object hits
            // the early return, so only changed values such as enable = true reach the
            // interceptor, and that happens before any handler can be attached.
            return new CIFSOptions
            {
                csvParams = new CIFSCsvParams()
                {
                    enable = true,
                    dataFormat = (includeDataFormat ? new DataFormat2()
                    {
                        normalizeUnits = "ft³",
                        rawNorm = "raw",
                    } : null),
                    outputAudit = false,
                    clearDataBufferOnExportSuccess = false,
                },
                lsdxParams = new CIFSLsdxParams()
                {
                    enable = false,
                    outputAudit = false,
                    clearDataBufferOnExportSuccess = false
                },
                pdfParams = new CIFSPdfParams()
                {
                    enable = false,
                    dataFormat = (includeDataFormat ? new DataFormat2()
                    {
                        normalizeUnits = "ft³",
                        rawNorm = "raw",
                    } : null),
                    outputAudit = false,
                    clearDataBufferOnExportSuccess = false,
                },
                xlsxParams = (includeXlsxParams ? new CIFSXlsxParams()
                {
                    enable = false,
                    outputAudit = false,
                    clearDataBufferOnExportSuccess = false,
                } : null),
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
                // Every setter in this class routes through here with its property name and its
                // before and after values.
                PropertyChangedNotificationInterceptor.Intercept(this, () => OnPropertyChanged(propertyName), propertyName, before, after);
#pragma warning restore
        }
        #endregion
    }
}
