/*
 * Holds observable output settings: print options with three CSV field lists, one object that
 * groups print, MSD, CIFS, report, CSV and PDF options, audit trail comments, and a network
 * printer endpoint. Each property setter follows the same steps. It returns early when the new
 * value equals the old one. Otherwise it stores the new value and passes the old and new values to
 * PropertyChangedNotificationInterceptor.Intercept, with a callback that raises PropertyChanged.
 * Static CreateDefault factories build populated instances. The grouping factory composes the
 * other factories and may then empty the print field lists in place.
 */
using BrivaTia.v200.Concretes;
using Newtonsoft.Json;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.ComponentModel;
using Newtonsoft.Json.Linq;
using System.Diagnostics.CodeAnalysis;

namespace BrivaTia.v230.Concretes
{
    /// <summary>
    /// Print settings for company details, field lists, data format and output switches; every
    /// setter reports changes through the interceptor-based OnPropertyChanged overload.
    /// </summary>
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public class PrintOptions : INotifyPropertyChanged
    {
        /// <summary>
        /// Backing fields for the properties below; the getters return them unchanged, so the
        /// before and after values passed on are exactly these stored values.
        /// </summary>
        private string _company;
        private string _address;
        private ObservableCollection<CsvField> _headerFormat;
        private ObservableCollection<CsvField> _columnFormat;
        private ObservableCollection<CsvField> _summaryFormat;
        private DataFormat _dataFormat;
        private bool _outputOnSample;
        private bool _outputOnAlarm;
        private bool _outputAudit;
        private bool _clearDataBufferOnExportSuccess;
        private bool _outputAverage;
        private string _printTextSize;
        private bool _printReverse;
        private string _networkPrinterRecordFormat;

        public string company
        {
            get => _company;
            set
            {
                // Ordinal comparison treats values that differ only in letter case as a change, so
                // they still raise a notification; assigning null over null returns early because
                // string.Equals is true for two nulls.
                if (string.Equals(_company, value, StringComparison.Ordinal))
                    return;
                // The old value is read only after the equality check, so no-op assignments never
                // reach the interceptor.
                var before = company;
                _company = value;
                var after = company;
                OnPropertyChanged(nameof(company), before, after);
            }
        }

        public string address
        {
            get => _address;
            set
            {
                if (string.Equals(_address, value, StringComparison.Ordinal))
                    return;
                var before = address;
                _address = value;
                var after = address;
                OnPropertyChanged(nameof(address), before, after);
            }
        }

        public ObservableCollection<CsvField> headerFormat
        {
            get => _headerFormat;
            set
            {
                // ObservableCollection does not override Equals, so this check compares
                // references. Assigning a different collection with the same items still notifies.
                // Adding or removing items on the current collection never passes through this
                // setter and raises no PropertyChanged here.
                if (object.Equals(_headerFormat, value))
                    return;
                var before = headerFormat;
                _headerFormat = value;
                var after = headerFormat;
                OnPropertyChanged(nameof(headerFormat), before, after);
            }
        }

        public ObservableCollection<CsvField> columnFormat
        {
            get => _columnFormat;
            set
            {
                if (object.Equals(_columnFormat, value))
                    return;
                var before = columnFormat;
                _columnFormat = value;
                var after = columnFormat;
                OnPropertyChanged(nameof(columnFormat), before, after);
            }
        }

        public ObservableCollection<CsvField> summaryFormat
        {
            get => _summaryFormat;
            set
            {
                if (object.Equals(_summaryFormat, value))
                    return;
                var before = summaryFormat;
                _summaryFormat = value;
                var after = summaryFormat;
                OnPropertyChanged(nameof(summaryFormat), before, after);
            }
        }

        public DataFormat dataFormat
        {
            get => _dataFormat;
            set
            {
                // object.Equals returns true for the same reference, false when exactly one side
                // is null, and otherwise defers to DataFormat's own Equals.
                if (object.Equals(_dataFormat, value))
                    return;
                var before = dataFormat;
                _dataFormat = value;
                var after = dataFormat;
                OnPropertyChanged(nameof(dataFormat), before, after);
            }
        }

        public bool outputOnSample
        {
            get => _outputOnSample;
            set
            {
                // Booleans compare by value, so assigning the current value is a silent no-op.
                if (_outputOnSample == value)
                    return;
                var before = outputOnSample;
                _outputOnSample = value;
                var after = outputOnSample;
                OnPropertyChanged(nameof(outputOnSample), before, after);
            }
        }

        public bool outputOnAlarm
        {
            get => _outputOnAlarm;
            set
            {
                if (_outputOnAlarm == value)
                    return;
                var before = outputOnAlarm;
                _outputOnAlarm = value;
                var after = outputOnAlarm;
                OnPropertyChanged(nameof(outputOnAlarm), before, after);
            }
        }

        public bool outputAudit
        {
            get => _outputAudit;
            set
            {
                if (_outputAudit == value)
                    return;
                var before = outputAudit;
                _outputAudit = value;
                var after = outputAudit;
                OnPropertyChanged(nameof(outputAudit), before, after);
            }
        }

        public bool clearDataBufferOnExportSuccess
        {
            get => _clearDataBufferOnExportSuccess;
            set
            {
                if (_clearDataBufferOnExportSuccess == value)
                    return;
                var before = clearDataBufferOnExportSuccess;
                _clearDataBufferOnExportSuccess = value;
                var after = clearDataBufferOnExportSuccess;
                OnPropertyChanged(nameof(clearDataBufferOnExportSuccess), before, after);
            }
        }

        public bool outputAverage
        {
            get => _outputAverage;
            set
            {
                if (_outputAverage == value)
                    return;
                var before = outputAverage;
                _outputAverage = value;
                var after = outputAverage;
                OnPropertyChanged(nameof(outputAverage), before, after);
            }
        }

        public string printTextSize
        {
            get => _printTextSize;
            set
            {
                // The text size is a free string and the setter does not validate it, so any
                // value, including null, is stored.
                if (string.Equals(_printTextSize, value, StringComparison.Ordinal))
                    return;
                var before = printTextSize;
                _printTextSize = value;
                var after = printTextSize;
                OnPropertyChanged(nameof(printTextSize), before, after);
            }
        }

        public bool printReverse
        {
            get => _printReverse;
            set
            {
                // Setting this to its current value returns early here, like the other boolean
                // setters.
                if (_printReverse == value)
                    return;
                var before = printReverse;
                _printReverse = value;
                var after = printReverse;
                OnPropertyChanged(nameof(printReverse), before, after);
            }
        }

        public string networkPrinterRecordFormat
        {
            get => _networkPrinterRecordFormat;
            set
            {
                // Ordinal comparison, as with the other string settings, so only an exact
                // character match skips the notification.
                if (string.Equals(_networkPrinterRecordFormat, value, StringComparison.Ordinal))
                    return;
                var before = networkPrinterRecordFormat;
                _networkPrinterRecordFormat = value;
                var after = networkPrinterRecordFormat;
                OnPropertyChanged(nameof(networkPrinterRecordFormat), before, after);
            }
        }

        /// <summary>
        /// Builds the default print settings: 8 header fields, 15 column fields and 6 summary
        /// fields, 29 in all, each typed "static", plus a default data format and output switches.
        /// </summary>
        public static PrintOptions CreateDefault()
        {
            // The object initializer runs each property setter, so every assignment that changes a
            // value goes through OnPropertyChanged and the interceptor. The five false booleans
            // equal the default field values and return early without notifying, while
            // printReverse = true does notify.
            var options = new PrintOptions
            {
                company = string.Empty,
                address = string.Empty,
                headerFormat = new ObservableCollection<CsvField>
                {
                    new CsvField {type = "static", fieldName = "Company"},
                    new CsvField {type = "static", fieldName = "Address"},
                    new CsvField {type = "static", fieldName = "Model"},
                    new CsvField {type = "static", fieldName = "Flow"},
                    new CsvField {type = "static", fieldName = "Serial #"},
                    new CsvField {type = "static", fieldName = "Cal Date"},
                    new CsvField {type = "static", fieldName = "Instrument Name"},
                    new CsvField {type = "static", fieldName = "Separator"}
                },
                columnFormat = new ObservableCollection<CsvField>
                {
                    new CsvField {type = "static", fieldName = "Timestamp"},
                    new CsvField {type = "static", fieldName = "User"},
                    new CsvField {type = "static", fieldName = "Group"},
                    new CsvField {type = "static", fieldName = "Location"},
                    new CsvField {type = "static", fieldName = "Certification"},
                    new CsvField {type = "static", fieldName = "Sample Plan"},
                    new CsvField {type = "static", fieldName = "Preset"},
                    new CsvField {type = "static", fieldName = "Sample Time"},
                    new CsvField {type = "static", fieldName = "Volume"},
                    new CsvField {type = "static", fieldName = "Temp (°C)"},
                    new CsvField {type = "static", fieldName = "RH (%)"},
                    new CsvField {type = "static", fieldName = "Alert"},
                    new CsvField {type = "static", fieldName = "Environmental Alert"},
                    new CsvField {type = "static", fieldName = "Fault"},
                    new CsvField {type = "static", fieldName = "Channel Data"},
                },
                summaryFormat = new ObservableCollection<CsvField>
                {
                    new CsvField {type = "static", fieldName = "Maximum"},
                    new CsvField {type = "static", fieldName = "Minimum"},
                    new CsvField {type = "static", fieldName = "Mean"},
                    new CsvField {type = "static", fieldName = "Std.Dev."},
                    new CsvField {type = "static", fieldName = "Std.Error"},
                    new CsvField {type = "static", fieldName = "95%UCL"}
                },
                dataFormat = new DataFormat {cumuDiff = "cumu", normalizeUnits = "ft³", rawNorm = "raw"},
                outputOnSample = false,
                outputOnAlarm = false,
                outputAudit = false,
                clearDataBufferOnExportSuccess = false,
                outputAverage = false,
                printTextSize = "regular",
                printReverse = true,
                networkPrinterRecordFormat = "Printer Emulation"
            };
            // visibleName is copied from fieldName only after all three lists exist. Concat walks
            // header, then column, then summary, so all 29 fields start with a visible name equal
            // to their field name.
            foreach (var csvField in options.headerFormat
                .Concat(options.columnFormat)
                .Concat(options.summaryFormat))
                csvField.visibleName = csvField.fieldName;
            return options;
        }

        /// <summary>
        /// The field-targeted attribute marks the compiler-generated delegate field, so serializers
        /// that honour NonSerialized skip the subscribers.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged directly; the two-argument-plus-values overload reaches this only
        /// through the interceptor callback.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            // Copying the delegate to a local means an unsubscribe between the null check and the
            // call cannot cause a null dereference.
            var handler = PropertyChanged;
            handler?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Whether and when PropertyChanged fires depends on whether Intercept invokes the supplied
        /// callback. The before and after values are passed alongside for its use.
        /// </summary>
        protected void OnPropertyChanged(string propertyName, object before, object after)
        {
            PropertyChangedNotificationInterceptor.Intercept(this, () => OnPropertyChanged(propertyName), propertyName,
                before, after);
        }
    }

    /// <summary>
    /// Groups every output-related options object; its setters use the same early-return and
    /// interceptor notification steps as PrintOptions.
    /// </summary>
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public class InstrumentSettingsOutputParam : IInstrumentSettingsOutputParam, INotifyPropertyChanged
    {
        private PrintOptions _printOptions;
        private MsdOptions _msdOptions;
        private ReportOptions _msdReportOptions;
        private CIFSOptions _cifsOptions;
        private ReportOptions _cifsReportOptions;
        private CsvFormatOptions _csvFormatOptions;
        private PdfFormatOptions _pdfFormatOptions;

        public PrintOptions printOptions
        {
            get => _printOptions;
            set
            {
                // object.Equals falls back to each options type's own Equals when both sides are
                // non-null, and a null-to-null assignment returns early.
                if (object.Equals(_printOptions, value))
                    return;
                var before = printOptions;
                _printOptions = value;
                var after = printOptions;
                OnPropertyChanged(nameof(printOptions), before, after);
            }
        }

        public MsdOptions msdOptions
        {
            get => _msdOptions;
            set
            {
                if (object.Equals(_msdOptions, value))
                    return;
                var before = msdOptions;
                _msdOptions = value;
                var after = msdOptions;
                OnPropertyChanged(nameof(msdOptions), before, after);
            }
        }

        public ReportOptions msdReportOptions
        {
            get => _msdReportOptions;
            set
            {
                if (object.Equals(_msdReportOptions, value))
                    return;
                var before = msdReportOptions;
                _msdReportOptions = value;
                var after = msdReportOptions;
                OnPropertyChanged(nameof(msdReportOptions), before, after);
            }
        }

        public CIFSOptions cifsOptions
        {
            get => _cifsOptions;
            set
            {
                if (object.Equals(_cifsOptions, value))
                    return;
                var before = cifsOptions;
                _cifsOptions = value;
                var after = cifsOptions;
                OnPropertyChanged(nameof(cifsOptions), before, after);
            }
        }

        public ReportOptions cifsReportOptions
        {
            get => _cifsReportOptions;
            set
            {
                if (object.Equals(_cifsReportOptions, value))
                    return;
                var before = cifsReportOptions;
                _cifsReportOptions = value;
                var after = cifsReportOptions;
                OnPropertyChanged(nameof(cifsReportOptions), before, after);
            }
        }

        public CsvFormatOptions csvFormatOptions
        {
            get => _csvFormatOptions;
            set
            {
                if (object.Equals(_csvFormatOptions, value))
                    return;
                var before = csvFormatOptions;
                _csvFormatOptions = value;
                var after = csvFormatOptions;
                OnPropertyChanged(nameof(csvFormatOptions), before, after);
            }
        }

        public PdfFormatOptions pdfFormatOptions
        {
            get => _pdfFormatOptions;
            set
            {
                if (object.Equals(_pdfFormatOptions, value))
                    return;
                var before = pdfFormatOptions;
                _pdfFormatOptions = value;
                var after = pdfFormatOptions;
                OnPropertyChanged(nameof(pdfFormatOptions), before, after);
            }
        }

        /// <summary>
        /// isGalriNor3 and decimalMark matter only when includeCsvAndPdfFormatOptions is true, because
        /// they are passed solely to the CSV and PDF defaults. includeHeaderAndColumnFormat also
        /// reaches those defaults, and it controls whether the print field lists stay filled.
        /// </summary>
        public static InstrumentSettingsOutputParam CreateDefault(
            bool includeCsvAndPdfFormatOptions,
            bool isGalriNor3,
            bool includeHeaderAndColumnFormat,
            string decimalMark)
        {
            // Print, MSD, CIFS and both report options are always created, and the two report
            // options come from separate CreateDefault calls. The CSV and PDF options are left
            // null here.
            var param = new InstrumentSettingsOutputParam
            {
                printOptions = PrintOptions.CreateDefault(),
                msdOptions = MsdOptions.CreateDefault(true, false),
                cifsOptions = CIFSOptions.CreateDefault(true, false),
                msdReportOptions = ReportOptions.CreateDefault(),
                cifsReportOptions = ReportOptions.CreateDefault()
            };
            // When includeCsvAndPdfFormatOptions is false, csvFormatOptions and pdfFormatOptions
            // stay null, so readers of those properties must handle null.
            if (includeCsvAndPdfFormatOptions)
            {
                // Both format factories receive the same arguments, with true fixed as the second
                // one, so CSV and PDF defaults stay consistent for a given call.
                param.csvFormatOptions = CsvFormatOptions.CreateDefault(isGalriNor3, true, includeHeaderAndColumnFormat,
                    decimalMark);
                param.pdfFormatOptions = PdfFormatOptions.CreateDefault(isGalriNor3, true,
                    includeHeaderAndColumnFormat, decimalMark);
            }

            // Example: with includeHeaderAndColumnFormat false, the 8, 15 and 6 default fields are
            // removed, but the three collections stay non-null and empty. Clearing them in place
            // raises CollectionChanged on each collection and no PropertyChanged on printOptions,
            // because the property references do not change.
            if (!includeHeaderAndColumnFormat)
            {
                param.printOptions.headerFormat.Clear();
                param.printOptions.columnFormat.Clear();
                param.printOptions.summaryFormat.Clear();
            }

            return param;
        }

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            handler?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void OnPropertyChanged(string propertyName, object before, object after)
        {
            PropertyChangedNotificationInterceptor.Intercept(this, () => OnPropertyChanged(propertyName), propertyName,
                before, after);
        }
    }

    /// <summary>
    /// Holds the list of custom audit comments, with the same change-notification steps as the
    /// other settings classes.
    /// </summary>
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public class AuditTrailParam : INotifyPropertyChanged
    {
        private ObservableCollection<string> _customComments;

        public ObservableCollection<string> customComments
        {
            get => _customComments;
            set
            {
                // This is a reference comparison on the collection, so editing the existing list
                // in place bypasses this setter and its notification.
                if (object.Equals(_customComments, value))
                    return;
                var before = customComments;
                _customComments = value;
                var after = customComments;
                OnPropertyChanged(nameof(customComments), before, after);
            }
        }

        public static AuditTrailParam CreateDefault()
        {
            // Starts with an empty, non-null collection so callers can add comments without
            // creating the list first.
            return new AuditTrailParam
            {
                customComments = new ObservableCollection<string>()
            };
        }

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            handler?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void OnPropertyChanged(string propertyName, object before, object after)
        {
            PropertyChangedNotificationInterceptor.Intercept(this, () => OnPropertyChanged(propertyName), propertyName,
                before, after);
        }
    }

    /// <summary>
    /// Network printer endpoint with an address string and a port number; no validation of either
    /// is done in the setters.
    /// </summary>
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public class NetworkPrinterParam : INotifyPropertyChanged
    {
        private string _ip;
        private int _port;

        public string ip
        {
            get => _ip;
            set
            {
                // The address is compared ordinally as a plain string and no format check is made,
                // so an empty or malformed value is stored as given.
                if (string.Equals(_ip, value, StringComparison.Ordinal))
                    return;
                var before = ip;
                _ip = value;
                var after = ip;
                OnPropertyChanged(nameof(ip), before, after);
            }
        }

        public int port
        {
            get => _port;
            set
            {
                // The port is stored as any int. Values outside the usual 0 to 65535 range are
                // accepted here.
                if (_port == value)
                    return;
                var before = port;
                _port = value;
                var after = port;
                OnPropertyChanged(nameof(port), before, after);
            }
        }

        public static NetworkPrinterParam CreateDefault()
        {
            // The default has an empty address and a fixed port. Because ip starts as null,
            // assigning string.Empty is a real change and notifies.
            return new NetworkPrinterParam
            {
                ip = string.Empty,
                port = 631
            };
        }

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Same direct raise as in the other classes; the local copy guards against the handler
        /// becoming null after the check.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            handler?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// The notification goes through the interceptor, which receives the property name, the old
        /// and new values and a callback to raise PropertyChanged.
        /// </summary>
        protected void OnPropertyChanged(string propertyName, object before, object after)
        {
            PropertyChangedNotificationInterceptor.Intercept(this, () => OnPropertyChanged(propertyName), propertyName,
                before, after);
        }
    }
}
