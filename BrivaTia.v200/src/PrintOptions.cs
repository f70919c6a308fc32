/*
 * Holds the settings for printed reports: which header fields and statistics to print, the data
 * format, when output is produced, and text size and order. Every property uses the same setter
 * pattern: it assigns only when the value differs, captures the old and new values, and hands them
 * to PropertyChangedNotificationInterceptor.Intercept with an action that raises PropertyChanged.
 * CreateDefault builds a fully populated instance. Its flag chooses between the batch switch and a
 * list of data tags, and exactly one of the two is written to JSON.
 */
using Newtonsoft.Json;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace BrivaTia.v200.Concretes
{
    public class PrintOptions : INotifyPropertyChanged
    {
        private bool printModel_value;
        private bool printSerial_value;
        private bool printCalDate_value;
        private bool printUsername_value;
        /// <summary>
        /// Nullable so it can be absent: a null printBatch is omitted from JSON, letting a data-tag
        /// list take its place.
        /// </summary>
        private bool? printBatch_value;
        /// <summary>
        /// Replacing the collection is reported as a change, but this class does not report items
        /// being added or removed.
        /// </summary>
        private ObservableCollection<PrintOptionsDataTag> printDataTags_value;
        private bool printSeparator_value;
        private bool printCompany_value;
        private bool printAddress_value;
        private bool printMean_value;
        private bool printMin_value;
        private bool printMax_value;
        private bool printStdDev_value;
        private bool printStdErr_value;
        private bool print95UCL_value;
        private DataFormat dataFormat_value;
        private bool outputOnSample_value;
        private bool outputOnAlarm_value;
        private bool outputAudit_value;
        private bool clearDataBufferOnExportSuccess_value;
        private bool outputAverage_value;
        /// <summary>
        /// Free-form string; CreateDefault sets "regular", and the setter accepts any value,
        /// including null.
        /// </summary>
        private string printTextSize_value;
        private bool printReverse_value;

        /// <summary>
        /// A notification is raised only for a real change, so assigning false to a fresh instance,
        /// whose bools start false, reports nothing.
        /// </summary>
        public bool printModel { get => printModel_value; set { if (printModel_value != value) { var before = printModel; printModel_value = value; var after = printModel; OnPropertyChanged("printModel", before, after); } } }
        public bool printSerial { get => printSerial_value; set { if (printSerial_value != value) { var before = printSerial; printSerial_value = value; var after = printSerial; OnPropertyChanged("printSerial", before, after); } } }
        public bool printCalDate { get => printCalDate_value; set { if (printCalDate_value != value) { var before = printCalDate; printCalDate_value = value; var after = printCalDate; OnPropertyChanged("printCalDate", before, after); } } }
        public bool printUsername { get => printUsername_value; set { if (printUsername_value != value) { var before = printUsername; printUsername_value = value; var after = printUsername; OnPropertyChanged("printUsername", before, after); } } }
        /// <summary>
        /// The comparison is lifted over bool?, so null to true, true to false and back to null
        /// each count as changes.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public bool? printBatch { get => printBatch_value; set { if (printBatch_value != value) { var before = printBatch; printBatch_value = value; var after = printBatch; OnPropertyChanged("printBatch", before, after); } } }
        /// <summary>
        /// The != here compares references, so a new collection holding the same items still counts
        /// as a change and is reported.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public ObservableCollection<PrintOptionsDataTag> printDataTags { get => printDataTags_value; set { if (printDataTags_value != value) { var before = printDataTags; printDataTags_value = value; var after = printDataTags; OnPropertyChanged("printDataTags", before, after); } } }
        public bool printSeparator { get => printSeparator_value; set { if (printSeparator_value != value) { var before = printSeparator; printSeparator_value = value; var after = printSeparator; OnPropertyChanged("printSeparator", before, after); } } }
        public bool printCompany { get => printCompany_value; set { if (printCompany_value != value) { var before = printCompany; printCompany_value = value; var after = printCompany; OnPropertyChanged("printCompany", before, after); } } }
        public bool printAddress { get => printAddress_value; set { if (printAddress_value != value) { var before = printAddress; printAddress_value = value; var after = printAddress; OnPropertyChanged("printAddress", before, after); } } }
        public bool printMean { get => printMean_value; set { if (printMean_value != value) { var before = printMean; printMean_value = value; var after = printMean; OnPropertyChanged("printMean", before, after); } } }
        public bool printMin { get => printMin_value; set { if (printMin_value != value) { var before = printMin; printMin_value = value; var after = printMin; OnPropertyChanged("printMin", before, after); } } }
        public bool printMax { get => printMax_value; set { if (printMax_value != value) { var before = printMax; printMax_value = value; var after = printMax; OnPropertyChanged("printMax", before, after); } } }
        public bool printStdDev { get => printStdDev_value; set { if (printStdDev_value != value) { var before = printStdDev; printStdDev_value = value; var after = printStdDev; OnPropertyChanged("printStdDev", before, after); } } }
        public bool printStdErr { get => printStdErr_value; set { if (printStdErr_value != value) { var before = printStdErr; printStdErr_value = value; var after = printStdErr; OnPropertyChanged("printStdErr", before, after); } } }
        public bool print95UCL { get => print95UCL_value; set { if (print95UCL_value != value) { var before = print95UCL; print95UCL_value = value; var after = print95UCL; OnPropertyChanged("print95UCL", before, after); } } }
        /// <summary>
        /// object.Equals handles null on either side and then uses DataFormat's own Equals, so
        /// equal-valued instances raise nothing if that type overrides Equals; otherwise reference
        /// equality applies.
        /// </summary>
        public DataFormat dataFormat { get => dataFormat_value; set { if (!Equals(dataFormat_value, value)) { var before = dataFormat; dataFormat_value = value; var after = dataFormat; OnPropertyChanged("dataFormat", before, after); } } }
        public bool outputOnSample { get => outputOnSample_value; set { if (outputOnSample_value != value) { var before = outputOnSample; outputOnSample_value = value; var after = outputOnSample; OnPropertyChanged("outputOnSample", before, after); } } }
        public bool outputOnAlarm { get => outputOnAlarm_value; set { if (outputOnAlarm_value != value) { var before = outputOnAlarm; outputOnAlarm_value = value; var after = outputOnAlarm; OnPropertyChanged("outputOnAlarm", before, after); } } }
        public bool outputAudit { get => outputAudit_value; set { if (outputAudit_value != value) { var before = outputAudit; outputAudit_value = value; var after = outputAudit; OnPropertyChanged("outputAudit", before, after); } } }
        public bool clearDataBufferOnExportSuccess { get => clearDataBufferOnExportSuccess_value; set { if (clearDataBufferOnExportSuccess_value != value) { var before = clearDataBufferOnExportSuccess; clearDataBufferOnExportSuccess_value = value; var after = clearDataBufferOnExportSuccess; OnPropertyChanged("clearDataBufferOnExportSuccess", before, after); } } }
        public bool outputAverage { get => outputAverage_value; set { if (outputAverage_value != value) { var before = outputAverage; outputAverage_value = value; var after = outputAverage; OnPropertyChanged("outputAverage", before, after); } } }
        /// <summary>
        /// String != is an ordinal, case-sensitive comparison: changing "regular" to "Regular" is
        /// reported as a change.
        /// </summary>
        public string printTextSize { get => printTextSize_value; set { if (printTextSize_value != value) { var before = printTextSize; printTextSize_value = value; var after = printTextSize; OnPropertyChanged("printTextSize", before, after); } } }

        public bool printReverse { get => printReverse_value; set { if (printReverse_value != value) { var before = printReverse; printReverse_value = value; var after = printReverse; OnPropertyChanged("printReverse", before, after); } } }

        /// <summary>
        /// Example: CreateDefault(true) gives printBatch null, so it is omitted, and printDataTags
        /// an empty collection, written as an empty array. CreateDefault(false) gives printBatch
        /// true and printDataTags null, which is omitted. Every other value is the same either way.
        /// </summary>
        public static PrintOptions CreateDefault(bool includePrintDataTags)
        {
            // Each initializer value goes through its setter. The interceptor is called for every
            // value that differs from the type default: the true flags, dataFormat, printTextSize
            // and, when the flag is false, printBatch. The false assignments and a null printBatch
            // raise nothing. No handler can be attached yet.
            return new PrintOptions()
            {
                printModel = true,
                printSerial = true,
                printCalDate = true,
                printUsername = true,
                printBatch = includePrintDataTags ? null : (bool?)true, // must be null to be omitted if includePrintDataTags is true
                printDataTags = includePrintDataTags ? new ObservableCollection<PrintOptionsDataTag>() : null,
                printSeparator = true,
                printCompany = true,
                printAddress = true,
                printMean = true,
                printMin = true,
                printMax = true,
                printStdDev = true,
                printStdErr = true,
                print95UCL = true,
                dataFormat = new DataFormat()
                {
                    cumuDiff = "cumu",
                    normalizeUnits = "ft³",
                    rawNorm = "raw",
                },
                outputOnSample = false,
                outputOnAlarm = false,
                outputAudit = false,
                clearDataBufferOnExportSuccess = false,
                outputAverage = false,
                printTextSize = "regular",
                printReverse = true
            };
        }

        /// <summary>
        /// Keeps the event's backing field, and so its subscribers, out of serializers that honour
        /// NonSerialized.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises the event directly; setters reach it only through the action passed to the
        /// interceptor.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
            => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        /// <summary>
        /// before and after are typed as object, so bool values arrive boxed and a null printBatch
        /// arrives as null.
        /// </summary>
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
