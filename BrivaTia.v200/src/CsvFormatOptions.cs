/*
 * Holds the settings for CSV output: a data format, ordered header and column field lists, and an
 * optional file password, and builds a preset instance. Each property setter skips values equal to
 * the current one. Otherwise it stores the new value and passes the property name with the old and
 * new values to PropertyChangedNotificationInterceptor.Intercept, together with an action that
 * raises PropertyChanged. CreateDefault fills every property through those same setters. It then
 * either copies each field's name into its visible name or empties both field lists.
 */
namespace BrivaTia.v200.Concretes
{
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Linq;
    using Newtonsoft.Json;

    public class CsvFormatOptions : INotifyPropertyChanged
    {
        #region dataFormat property

        /// <summary>
        /// Backing field for dataFormat; it stays null until the setter or CreateDefault assigns
        /// it.
        /// </summary>
        private DataFormat2 dataFormat_;
        public DataFormat2 dataFormat
        {
            get
            {
                return this.dataFormat_;
            }
            set
            {
                // object.Equals treats two nulls as equal and otherwise defers to DataFormat2's
                // own Equals, so only a value judged different reaches the notification below.
                if (object.Equals(this.dataFormat_, value))
                    return;
                // Old and new values are read back through the getter so that the interceptor
                // receives exactly what a caller would have seen before and after the change.
                var before = this.dataFormat;
                this.dataFormat_ = value;
                var after = this.dataFormat;
                this.OnPropertyChanged(nameof(this.dataFormat), before, after);
            }
        }
        #endregion

        #region headerFormat property

        /// <summary>
        /// Ordered header fields. Replacing the whole collection raises PropertyChanged here, but
        /// adding or removing items only raises the collection's own CollectionChanged event.
        /// </summary>
        private ObservableCollection<CsvField> headerFormat_;
        public ObservableCollection<CsvField> headerFormat
        {
            get
            {
                return this.headerFormat_;
            }
            set
            {
                // ObservableCollection does not override Equals, so a different collection with
                // the same items still counts as a change and is notified.
                if (object.Equals(this.headerFormat_, value))
                    return;
                var before = this.headerFormat;
                this.headerFormat_ = value;
                var after = this.headerFormat;
                this.OnPropertyChanged(nameof(this.headerFormat), before, after);
            }
        }
        #endregion

        #region columnFormat property

        /// <summary>
        /// Ordered column fields, with the same notification rules as headerFormat.
        /// </summary>
        private ObservableCollection<CsvField> columnFormat_;
        public ObservableCollection<CsvField> columnFormat
        {
            get
            {
                return this.columnFormat_;
            }
            set
            {
                if (object.Equals(this.columnFormat_, value))
                    return;
                var before = this.columnFormat;
                this.columnFormat_ = value;
                var after = this.columnFormat;
                this.OnPropertyChanged(nameof(this.columnFormat), before, after);
            }
        }
        #endregion

        #region filePassword property

        private FilePassword filePassword_;
        /// <summary>
        /// When filePassword is null, Json.NET leaves it out of the serialized output entirely
        /// instead of writing a null.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public FilePassword filePassword
        {
            get
            {
                return this.filePassword_;
            }
            set
            {
                if (object.Equals(this.filePassword_, value))
                    return;
                var before = this.filePassword;
                this.filePassword_ = value;
                var after = this.filePassword;
                this.OnPropertyChanged(nameof(this.filePassword), before, after);
            }
        }
        #endregion

        /// <summary>
        /// Builds a preset with 7 static header fields and a column list. The column list has 24
        /// entries when includeVersion23Properties is true and 22 when it is false. The 24-entry
        /// list adds the environmental alarm and warning columns and spells a few static labels
        /// differently. Both lists place the six "channel" fields, indices 0 to 5, after the four
        /// leading static columns.
        /// </summary>
        public static CsvFormatOptions CreateDefault(bool isGalriNor3, bool includeVersion23Properties, bool includeHeaderAndColumnFormat, string decimalMark)
        {
            // The first two channel labels depend on isGalriNor3. For example, with decimalMark
            // "," true gives "0,3" and "0,5", and false gives "0,5" and "0,7". These go to channel
            // indices 0 and 1 in both column lists.
            var fieldNames = isGalriNor3
                ? new[] { "0" + decimalMark + "3", "0" + decimalMark + "5" }
                : new[] { "0" + decimalMark + "5", "0" + decimalMark + "7" };

            // The object initializer assigns through the property setters, so each assignment goes
            // through OnPropertyChanged and the interceptor before any caller can attach a
            // handler. In the 24-entry list, the labels for channel indices 2 to 5 are built with
            // decimalMark. The 22-entry list uses fixed "." labels there.
            var options = new CsvFormatOptions()
            {
                dataFormat = new DataFormat2()
                {
                    normalizeUnits = "ft³",
                    rawNorm = "raw",
                },
                headerFormat = new ObservableCollection<CsvField>()
                {
                    new CsvField() { type = "static", fieldName = "Created:" },
                    new CsvField() { type = "static", fieldName = "Created By:" },
                    new CsvField() { type = "static", fieldName = "Model Name:" },
                    new CsvField() { type = "static", fieldName = "Serial Number:" },
                    new CsvField() { type = "static", fieldName = "Flow Rate:" },
                    new CsvField() { type = "static", fieldName = "Flow Units:" },
                    new CsvField() { type = "static", fieldName = "Instrument Name:" },
                },
                columnFormat = includeVersion23Properties
                    ? new ObservableCollection<CsvField>()
                    {
                        new CsvField() { type = "static", fieldName = "Timestamp" },
                        new CsvField() { type = "static", fieldName = "Location" },
                        new CsvField() { type = "static", fieldName = "Sample (sec)" },
                        new CsvField() { type = "static", fieldName = "Volume" },
                        new CsvField() { type = "channel", index = 0, fieldName = fieldNames[0] },
                        new CsvField() { type = "channel", index = 1, fieldName = fieldNames[1] },
                        new CsvField() { type = "channel", index = 2, fieldName = "1" + decimalMark + "0" },
                        new CsvField() { type = "channel", index = 3, fieldName = "3" + decimalMark + "0" },
                        new CsvField() { type = "channel", index = 4, fieldName = "5" + decimalMark + "0" },
                        new CsvField() { type = "channel", index = 5, fieldName = "10" + decimalMark + "0" },
                        new CsvField() { type = "static", fieldName = "Group" },
                        new CsvField() { type = "static", fieldName = "Certification" },
                        new CsvField() { type = "static", fieldName = "Sample Plan" },
                        new CsvField() { type = "static", fieldName = "Preset" },
                        new CsvField() { type = "static", fieldName = "User" },
                        new CsvField() { type = "static", fieldName = "Alarm" },
                        new CsvField() { type = "static", fieldName = "Warning" },
                        new CsvField() { type = "static", fieldName = "Environmental Alarm" },
                        new CsvField() { type = "static", fieldName = "Environmental Warning" },
                        new CsvField() { type = "static", fieldName = "Flow" },
                        new CsvField() { type = "static", fieldName = "Laser" },
                        new CsvField() { type = "static", fieldName = "Service" },
                        new CsvField() { type = "static", fieldName = "Temp (°C)" },
                        new CsvField() { type = "static", fieldName = "RH (%)" },
                    }
                    : new ObservableCollection<CsvField>()
                    {
                        new CsvField() { type = "static", fieldName = "Timestamp" },
                        new CsvField() { type = "static", fieldName = "Location" },
                        new CsvField() { type = "static", fieldName = "Sample (sec)" },
                        new CsvField() { type = "static", fieldName = "Volume" },
                        new CsvField() { type = "channel", index = 0, fieldName = fieldNames[0] },
                        new CsvField() { type = "channel", index = 1, fieldName = fieldNames[1] },
                        new CsvField() { type = "channel", index = 2, fieldName = "1.0" },
                        new CsvField() { type = "channel", index = 3, fieldName = "3.0" },
                        new CsvField() { type = "channel", index = 4, fieldName = "5.0" },
                        new CsvField() { type = "channel", index = 5, fieldName = "10.0" },
                        new CsvField() { type = "static", fieldName = "Group" },
                        new CsvField() { type = "static", fieldName = "Cert" },
                        new CsvField() { type = "static", fieldName = "Sample Plan" },
                        new CsvField() { type = "static", fieldName = "Preset" },
                        new CsvField() { type = "static", fieldName = "User" },
                        new CsvField() { type = "static", fieldName = "Alarm" },
                        new CsvField() { type = "static", fieldName = "Warning" },
                        new CsvField() { type = "static", fieldName = "Flow" },
                        new CsvField() { type = "static", fieldName = "Laser" },
                        new CsvField() { type = "static", fieldName = "Service" },
                        new CsvField() { type = "static", fieldName = "Temperature (°C)" },
                        new CsvField() { type = "static", fieldName = "Relative Humidity (%)" },
                    },
            };

            // Without this flag filePassword stays null, so the JsonProperty setting above keeps
            // it out of the serialized output.
            if (includeVersion23Properties)
            {
                options.filePassword = new FilePassword();
            }

            if (includeHeaderAndColumnFormat)
            {
                // Concat goes through the header fields first and then the column fields, visiting
                // every field once.
                foreach (var col in options.headerFormat.Concat(options.columnFormat))
                {
                    // Each visible name starts out equal to its field name, for example "Flow
                    // Rate:" or "Timestamp".
                    col.visibleName = col.fieldName;
                }
            }
            else
            {
                // The lists are emptied but not set to null, so callers can still enumerate
                // headerFormat and columnFormat without a null check.
                options.headerFormat.Clear();
                options.columnFormat.Clear();
            }

            // Every branch returns a new instance with a non-null dataFormat, headerFormat and
            // columnFormat.
            return options;
        }
        #region implement INotifyPropertyChanged

        /// <summary>
        /// The field: target applies NonSerialized to the compiler-generated delegate field, so
        /// subscribers are not included in binary serialization of this object.
        /// </summary>
        [field: System.NonSerializedAttribute()]
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string propertyName)
        {
            // The handler is copied to a local first, so a subscriber removed after the null check
            // cannot cause a null invocation.
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
        protected void OnPropertyChanged(string propertyName, object before, object after)
        {
            // Intercept receives the raising action along with the name and both values. Whether
            // and when PropertyChanged actually fires is decided inside Intercept, not here.
            PropertyChangedNotificationInterceptor.Intercept(this, () => OnPropertyChanged(propertyName), propertyName, before, after);
        }
        #endregion // implement INotifyPropertyChanged
    }
}
