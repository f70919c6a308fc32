/*
 * Parses one instrument data file from a caller-supplied stream and exposes its header, samples,
 * audit trails and live import counts for binding. Init picks a parser from DataSource, hands it
 * the stream, and passes a progress sink whose reports flow through NewRecord into the count
 * properties. Each count setter passes its old and new values to
 * PropertyChangedNotificationInterceptor. The header, sample, audit-trail and report properties
 * read the parsed file object, so they can be used only after Init has assigned it.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Threading.Tasks;
using BrivaTia.v200.Concretes;
using BrivaTia.v200.CsvFileFormat;
using BrivaTia.v200.LSDxFileFormat;
using Serilog;
using InstrumentDataSource = BrivaTia.v200.Concretes.InstrumentDataSource;

namespace QuaveTix.ViewModels
{
    public class DataFileImporterViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Kept as given and read only when Init builds the parser.
        /// </summary>
        private readonly StreamReader dataStream;
        /// <summary>
        /// Assigned by Init to the parser for DataSource and null until then, so Calibration,
        /// Firmware, DataRecords and AuditTrails throw NullReferenceException if read before Init.
        /// </summary>
        private IDataFile file;
        private int badRecords;
        private int expectedRecords;
        private int goodRecords;
        private string modelName;
        private string serialNumber;

        public DataFileImporterViewModel(StreamReader dataStream, InstrumentDataSource dataSource = InstrumentDataSource.BinaryFile)
        {
            this.dataStream = dataStream;
            DataSource = dataSource;
        }

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        public InstrumentDataSource DataSource { get; }

        public int BadRecords
        {
            get => badRecords;
            set
            {
                if (badRecords == value) return;
                // TotalRecords is read before the field changes so that its notification carries
                // both the old and the new sum. For example, with 5 good and 2 bad records,
                // setting 3 bad reports a total of 7, then 8.
                var beforeTotalRecords = TotalRecords;
                var beforeFailureRecords = BadRecords;
                badRecords = value;
                OnPropertyChanged(nameof(TotalRecords), beforeTotalRecords, TotalRecords);
                OnPropertyChanged(nameof(BadRecords), beforeFailureRecords, BadRecords);
            }
        }

        public Calibration Calibration => file.FileHeader.Calibration;

        public System.Collections.Generic.IList<SimplifiedSample> DataRecords => file.Samples;

        public System.Collections.Generic.IList<AuditTrail> AuditTrails => file.AuditTrails;

        public int ExpectedRecords
        {
            get => expectedRecords;
            set
            {
                if (expectedRecords == value) return;
                var beforeExpectedRecords = ExpectedRecords;
                expectedRecords = value;
                OnPropertyChanged(nameof(ExpectedRecords), beforeExpectedRecords, ExpectedRecords);
            }
        }

        public string Firmware => file.FileHeader.Firmware;

        public int GoodRecords
        {
            get => goodRecords;
            set
            {
                if (goodRecords == value) return;
                // Same ordering as BadRecords: the total is captured before the change and read
                // again after it.
                var beforeTotalRecords = TotalRecords;
                var beforeFailureRecords = GoodRecords;
                goodRecords = value;
                OnPropertyChanged(nameof(TotalRecords), beforeTotalRecords, TotalRecords);
                OnPropertyChanged(nameof(GoodRecords), beforeFailureRecords, GoodRecords);
            }
        }

        public string ModelName
        {
            get => modelName;
            set
            {
                if (string.Equals(modelName, value, StringComparison.Ordinal)) return;
                var before = ModelName;
                modelName = value;
                OnPropertyChanged(nameof(ModelName), before, ModelName);
            }
        }

        public string SerialNumber
        {
            get => serialNumber;
            set
            {
                if (string.Equals(serialNumber, value, StringComparison.Ordinal)) return;
                var before = SerialNumber;
                serialNumber = value;
                OnPropertyChanged(nameof(SerialNumber), before, SerialNumber);
            }
        }

        public int TotalRecords => GoodRecords + BadRecords;

        public Newtonsoft.Json.Linq.JArray ComplianceReports
        {
            get
            {
                // Only compliance files carry a report. Every other source yields null, and a
                // compliance file yields a one-element JSON array holding its single report.
                if (!(file is LSRxFile lsrx)) return null;
                return new Newtonsoft.Json.Linq.JArray { lsrx.Report };
            }
        }

        /// <summary>
        /// Builds the parser for DataSource, parses the stream and returns the parser's result. Any
        /// exception, including the unsupported-source one thrown below, is logged as a warning and
        /// becomes false.
        /// </summary>
        public async Task<bool> Init()
        {
            try
            {
                switch (DataSource)
                {
                    case InstrumentDataSource.BinaryFile:
                        file = new LSDxFile(dataStream);
                        break;
                    case InstrumentDataSource.ComplianceFile:
                        file = new LSRxFile(dataStream);
                        break;
                    case InstrumentDataSource.CsvFile:
                        file = new CsvFile(dataStream);
                        break;
                    case InstrumentDataSource.LsdFile:
                        // This format is built from the reader's underlying stream rather than
                        // from the reader itself.
                        file = new BrivaTia.v200.LSDxFileFormat.LSDFile(dataStream.BaseStream);
                        break;
                    default:
                        throw new InvalidDataException($"Importing from a \"{DataSource}\" source is not supported.");
                }
                // Progress<T> posts each report to the synchronization context current when it is
                // created here. So when Init is called on a thread with a context, such as a UI
                // thread, NewRecord runs on that thread.
                return await file.ParseFile((IProgress<ProgressReport>)new Progress<ProgressReport>(NewRecord));
            }
            catch (Exception ex)
            {
                Log.Warning(ex, "Error initializing data import: {dataSource}", DataSource);
                return false;
            }
        }

        /// <summary>
        /// Copies one progress report into the bindable properties. Because BadRecords is set
        /// before GoodRecords, a report that changes both raises TotalRecords twice.
        /// </summary>
        private void NewRecord(ProgressReport update)
        {
            ModelName = update.ModelName;
            SerialNumber = update.SerialNumber;
            ExpectedRecords = update.ExpectedRecords;
            BadRecords = update.FailedRecords;
            GoodRecords = update.GoodRecords;
        }

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void OnPropertyChanged(string propertyName, object before, object after)
        {
            // The interceptor receives the property name, the old and new values, and a delegate
            // that raises PropertyChanged.
            PropertyChangedNotificationInterceptor.Intercept(this, () => RaisePropertyChanged(propertyName), propertyName, before, after);
        }
    }
}
