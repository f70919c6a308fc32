/*
 * Groups the export parameter sets for CSV, LSDX, PDF and XLSX output and builds a default
 * configuration. Setters compare with object.Equals, so a change is reported only when the new
 * parameter object is not equal to the current one, and it goes through the same interceptor call
 * as the other option classes. CreateDefault assigns every set through these setters, and its two
 * flags decide which optional parts exist.
 */
using Newtonsoft.Json;
using System;
using System.ComponentModel;

namespace BrivaTia.v200.Concretes
{
    public class MsdOptions : INotifyPropertyChanged
    {
        private MsdCsvParams csvParams_value;
        private MsdLsdxParams lsdxParams_value;
        private MsdPdfParams pdfParams_value;
        private MsdXlsxParams xlsxParams_value;

        /// <summary>
        /// object.Equals copes with null on either side and otherwise uses the parameter type's own
        /// Equals, which is reference equality unless that type overrides it.
        /// </summary>
        public MsdCsvParams csvParams { get => csvParams_value; set { if (!Equals(csvParams_value, value)) { var before = csvParams; csvParams_value = value; var after = csvParams; OnPropertyChanged("csvParams", before, after); } } }
        public MsdLsdxParams lsdxParams { get => lsdxParams_value; set { if (!Equals(lsdxParams_value, value)) { var before = lsdxParams; lsdxParams_value = value; var after = lsdxParams; OnPropertyChanged("lsdxParams", before, after); } } }
        public MsdPdfParams pdfParams { get => pdfParams_value; set { if (!Equals(pdfParams_value, value)) { var before = pdfParams; pdfParams_value = value; var after = pdfParams; OnPropertyChanged("pdfParams", before, after); } } }
        /// <summary>
        /// Only xlsxParams is dropped from the JSON when null, which is how CreateDefault with
        /// includeXlsxParams false yields output with no XLSX section.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public MsdXlsxParams xlsxParams { get => xlsxParams_value; set { if (!Equals(xlsxParams_value, value)) { var before = xlsxParams; xlsxParams_value = value; var after = xlsxParams; OnPropertyChanged("xlsxParams", before, after); } } }

        /// <summary>
        /// Example: CreateDefault(false, true) gives CSV enabled, LSDX and PDF disabled, CSV and
        /// PDF each with a DataFormat2 of normalizeUnits "ft³", rawNorm "raw" and cellAlign null
        /// (so omitted), and xlsxParams null. With includeDataFormat false, both dataFormat values
        /// are null.
        /// </summary>
        public static MsdOptions CreateDefault(bool includeXlsxParams, bool includeDataFormat)
        {
            var msdOptions = new MsdOptions();
            msdOptions.csvParams = new MsdCsvParams()
            {
                enable = true,
                dataFormat = includeDataFormat ? new DataFormat2()
                {
                    normalizeUnits = "ft³",
                    rawNorm = "raw"
                } : null,
                outputOnSample = false,
                outputOnAlarm = false,
                outputAudit = false,
                clearDataBufferOnExportSuccess = false
            };

            msdOptions.lsdxParams = new MsdLsdxParams()
            {
                enable = false,
                outputAudit = false,
                clearDataBufferOnExportSuccess = false
            };

            // A second DataFormat2 instance is built here rather than sharing the CSV one, so
            // editing one format does not change the other.
            msdOptions.pdfParams = new MsdPdfParams()
            {
                enable = false,
                dataFormat = includeDataFormat ? new DataFormat2()
                {
                    normalizeUnits = "ft³",
                    rawNorm = "raw"
                } : null,
                outputAudit = false,
                clearDataBufferOnExportSuccess = false
            };

            msdOptions.xlsxParams = includeXlsxParams ? new MsdXlsxParams()
            {
                enable = false,
                outputAudit = false,
                clearDataBufferOnExportSuccess = false
            } : null;

            return msdOptions;
        }

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string propertyName)
            => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        protected void OnPropertyChanged(string propertyName, object before, object after) =>
            PropertyChangedNotificationInterceptor.Intercept(
                sender: this,
                action: () => OnPropertyChanged(propertyName),
                propertyName: propertyName,
                before: before,
                after: after
            );
    }
}
