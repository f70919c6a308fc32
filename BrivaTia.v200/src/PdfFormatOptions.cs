/*
 * Holds the PDF export settings: a data format, an optional file password, header and column field
 * lists, and a record format string, each exposed as a property that raises change notification
 * only when the stored value actually changes. Every setter reads the old value, stores the new
 * one, reads it back and hands all three to the three-argument OnPropertyChanged. That overload
 * passes them to PropertyChangedNotificationInterceptor together with a callback that raises
 * PropertyChanged. CreateDefault builds a new instance whose shape depends on its flags, and
 * properties marked to ignore nulls are left out of Newtonsoft JSON output when unset.
 */
namespace BrivaTia.v200.Concretes
{
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Linq;

    using Newtonsoft.Json;

    using BrivaTia.v200.Enums;

    public class PdfFormatOptions : INotifyPropertyChanged
    {
        /// <summary>
        /// Gets or sets the Data Formats associated with this <see cref="PdfFormatOptions"/>.
        /// </summary>
        ///
        /// <value>
        /// The Data Formats.
        /// </value>
        private DataFormat2 dataFormats;

        /// <summary>
        /// Gets or sets the File Passwords associated with this <see cref="PdfFormatOptions"/>.
        /// </summary>
        ///
        /// <value>
        /// The File Passwords.
        /// </value>
        private FilePassword filePasswords;

        /// <summary>
        /// Gets or sets the Header Formats associated with this <see cref="PdfFormatOptions"/>.
        /// </summary>
        ///
        /// <value>
        /// The Header Formats.
        /// </value>
        private ObservableCollection<CsvField> headerFormats;

        /// <summary>
        /// Gets or sets the Column Formats associated with this <see cref="PdfFormatOptions"/>.
        /// </summary>
        ///
        /// <value>
        /// The Column Formats.
        /// </value>
        private ObservableCollection<CsvField> columnFormats;

        /// <summary>
        /// Gets or sets the Record Formats associated with this <see cref="PdfFormatOptions"/>.
        /// </summary>
        ///
        /// <value>
        /// The Record Formats.
        /// </value>
        private string recordFormats;

        /// <summary>
        /// These two constants are the named record format values; CreateDefault only ever assigns
        /// RecordFormatDataTable, and the recordFormat setter does no validation, so it stores any
        /// string, including ones matching neither constant.
        /// </summary>
        public const string RecordFormatDataTable = "Data Table";

        public const string RecordFormatPrinterEmulation = "Printer Emulation";

        /// <summary>
        /// Gets or sets the data format.
        /// </summary>
        ///
        /// <value>
        /// The data format.
        /// </value>
        public DataFormat2 dataFormat
        {
            get
            {
                return this.dataFormats;
            }

            set
            {
                // This is the static object.Equals, so two nulls count as equal and otherwise
                // DataFormat2's own Equals decides; if that type does not override Equals, only
                // assigning the very same instance is a no-op.
                if (Equals(this.dataFormats, value))
                {
                    return;
                }

                // The old value is read through the getter before the field is overwritten, so the
                // interceptor receives both the previous and the new object; reordering these
                // three lines would report the new value twice.
                object Oldvalue = this.dataFormat;
                this.dataFormats = value;
                object Newvalue = this.dataFormat;
                // Notification goes through the interceptor overload rather than raising
                // PropertyChanged directly, so whatever Intercept does with the before and after
                // values applies to every property of this class.
                this.OnPropertyChanged(nameof(this.dataFormat), Oldvalue, Newvalue);
            }
        }

        /// <summary>
        /// Gets or sets the file password.
        /// </summary>
        ///
        /// <value>
        /// The file password.
        /// </value>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public FilePassword filePassword
        {
            get
            {
                return this.filePasswords;
            }

            set
            {
                // Setting filePassword to null when it is already null raises nothing, and because
                // of NullValueHandling.Ignore a null password object is omitted from JSON entirely
                // rather than written as null.
                if (Equals(this.filePasswords, value))
                {
                    return;
                }

                object Oldvalue = this.filePassword;
                this.filePasswords = value;
                object Newvalue = this.filePassword;
                this.OnPropertyChanged(nameof(this.filePassword), Oldvalue, Newvalue);
            }
        }

        /// <summary>
        /// Gets or sets the header format.
        /// </summary>
        ///
        /// <value>
        /// The header format.
        /// </value>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public ObservableCollection<CsvField> headerFormat
        {
            get
            {
                return this.headerFormats;
            }

            set
            {
                // ObservableCollection does not override Equals, so this compares references:
                // assigning a new collection with identical items still raises a change, while
                // adding or removing items in the existing collection never passes through this
                // setter and raises only the collection's own CollectionChanged.
                if (Equals(this.headerFormats, value))
                {
                    return;
                }

                object Oldvalue = this.headerFormat;
                this.headerFormats = value;
                object Newvalue = this.headerFormat;
                this.OnPropertyChanged(nameof(this.headerFormat), Oldvalue, Newvalue);
            }
        }

        /// <summary>
        /// Gets or sets the column format.
        /// </summary>
        ///
        /// <value>
        /// The column format.
        /// </value>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public ObservableCollection<CsvField> columnFormat
        {
            get
            {
                return this.columnFormats;
            }

            set
            {
                if (Equals(this.columnFormats, value))
                {
                    return;
                }

                object Oldvalue = this.columnFormat;
                this.columnFormats = value;
                object Newvalue = this.columnFormat;
                this.OnPropertyChanged(nameof(this.columnFormat), Oldvalue, Newvalue);
            }
        }

        /// <summary>
        /// Gets or sets the record format.
        /// </summary>
        ///
        /// <value>
        /// The record format.
        /// </value>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string recordFormat
        {
            get
            {
                return this.recordFormats;
            }

            set
            {
                // Ordinal comparison makes "data table" and "Data Table" different values, so a
                // change in letter case alone is stored and notified.
                if (string.Equals(this.recordFormats, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                object Oldvalue = this.recordFormat;
                this.recordFormats = value;
                object Newvalue = this.recordFormat;
                this.OnPropertyChanged(nameof(this.recordFormat), Oldvalue, Newvalue);
            }
        }

        /// <summary>
        /// Builds default PDF options, inserting decimalMark into the channel names. For example,
        /// "," gives "0,3", "0,5", "1,0", "3,0", "5,0" and "10,0" when isGalriNor3. Without
        /// includeVersion23Properties only dataFormat is set, and includeHeaderAndColumnFormat has
        /// no effect.
        /// </summary>
        public static PdfFormatOptions CreateDefault(bool isGalriNor3, bool includeVersion23Properties, bool includeHeaderAndColumnFormat, string decimalMark)
        {
            // Only the first two channel names depend on the model: "0.3" and "0.5" when isGalriNor3,
            // otherwise "0.5" and "0.7" (with "." as mark). Channels 2 to 5 are the same for both
            // models.
            var channelNames = isGalriNor3 ? new[] { $"0{decimalMark}3", $"0{decimalMark}5" } : new[] { $"0{decimalMark}5", $"0{decimalMark}7" };
            PdfFormatOptions result;
            // In this branch filePassword, headerFormat, columnFormat and recordFormat stay null
            // and, being marked to ignore nulls, are not written when the result is serialized.
            if (!includeVersion23Properties)
            {
                result = new PdfFormatOptions
                {
                    dataFormat = new DataFormat2
                    {
                        normalizeUnits = "ft³", rawNorm = "raw"
                    }
                };
            }
            else
            {
                // The full form adds cellAlign "left", a new FilePassword whose password and iv
                // are both null, and header and column collections that are never null but are
                // empty when includeHeaderAndColumnFormat is false.
                result = new PdfFormatOptions
                {
                    dataFormat = new DataFormat2
                    {
                        cellAlign = "left", normalizeUnits = "ft³", rawNorm = "raw"
                    },

                    filePassword = new FilePassword(),
                    headerFormat = includeHeaderAndColumnFormat
                        ? new ObservableCollection<CsvField>
                        {
                            new CsvField
                            {
                                // Header entries are "static" with no index and no cellWidthSize;
                                // the null width is left out of JSON by CsvField's own attribute
                                // on that property, while the null index has no such attribute.
                                type = "static", fieldName = "Created:"
                            },

                            new CsvField
                            {
                                type = "static", fieldName = "Created By:"
                            },

                            new CsvField
                            {
                                type = "static", fieldName = "Model Name:"
                            },

                            new CsvField
                            {
                                type = "static", fieldName = "Serial Number:"
                            },

                            new CsvField
                            {
                                type = "static", fieldName = "Flow Rate:"
                            },

                            new CsvField
                            {
                                type = "static", fieldName = "Instrument Name:"
                            }
                        }
                        : new ObservableCollection<CsvField>(),
                    columnFormat = includeHeaderAndColumnFormat
                        ? new ObservableCollection<CsvField>
                        {
                            new CsvField
                            {
                                // Widths come in two sizes, 127.0 and half of it, 63.5; six
                                // columns take 127.0 and twelve take 63.5, so the eighteen columns
                                // add up to 762 + 762 = 1524. Channel entries carry index 0 to 5
                                // in order, index 0 and 1 named from channelNames; for example
                                // with "." and isGalriNor3 false, index 1 is named "0.7".
                                type = "static", fieldName = "Timestamp", cellWidthSize = 127.0
                            },

                            new CsvField
                            {
                                type = "static", fieldName = "Sample (sec)", cellWidthSize = 63.5
                            },

                            new CsvField
                            {
                                type = "static", fieldName = "Volume", cellWidthSize = 63.5
                            },

                            new CsvField
                            {
                                type = "channel", index = 0, fieldName = channelNames[0], cellWidthSize = 63.5
                            },

                            new CsvField
                            {
                                type = "channel", index = 1, fieldName = channelNames[1], cellWidthSize = 63.5
                            },

                            new CsvField
                            {
                                type = "channel", index = 2, fieldName = $"1{decimalMark}0", cellWidthSize = 63.5
                            },

                            new CsvField
                            {
                                type = "channel", index = 3, fieldName = $"3{decimalMark}0", cellWidthSize = 63.5
                            },

                            new CsvField
                            {
                                type = "channel", index = 4, fieldName = $"5{decimalMark}0", cellWidthSize = 63.5
                            },

                            new CsvField
                            {
                                type = "channel", index = 5, fieldName = $"10{decimalMark}0", cellWidthSize = 63.5
                            },

                            new CsvField
                            {
                                type = "static", fieldName = "Temp (°C)", cellWidthSize = 63.5
                            },

                            new CsvField
                            {
                                type = "static", fieldName = "RH (%)", cellWidthSize = 63.5
                            },

                            new CsvField
                            {
                                type = "static", fieldName = "Group", cellWidthSize = 127.0
                            },

                            new CsvField
                            {
                                type = "static", fieldName = "Location", cellWidthSize = 127.0
                            },

                            new CsvField
                            {
                                type = "static", fieldName = "Certification", cellWidthSize = 127.0
                            },

                            new CsvField
                            {
                                type = "static", fieldName = "Sample Plan", cellWidthSize = 127.0
                            },

                            new CsvField
                            {
                                type = "static", fieldName = "Preset", cellWidthSize = 127.0
                            },

                            new CsvField
                            {
                                type = "static", fieldName = "User", cellWidthSize = 63.5
                            },

                            new CsvField
                            {
                                type = "static", fieldName = "Status", cellWidthSize = 63.5
                            }
                        }
                        : new ObservableCollection<CsvField>(),
                    recordFormat = RecordFormatDataTable
                };
            }

            // Both flags are checked because headerFormat and columnFormat are null without
            // version 2.3 properties, and Enumerable.Concat throws on a null source; when only
            // includeHeaderAndColumnFormat is false the collections are empty and the loop would
            // do nothing.
            if ((includeVersion23Properties == true) && (includeHeaderAndColumnFormat == true))
            {
                // Header entries are visited first, then columns; each visibleName starts as a
                // copy of fieldName, so channel columns show their decimal-mark names such as
                // "1,0" when "," is the mark.
                foreach (var csvField in result.headerFormat.Concat(result.columnFormat))
                {
                    // Assigning through the property runs CsvField's equality check and
                    // notification path once per field, since visibleName starts null and differs
                    // from every non-null fieldName.
                    csvField.visibleName = csvField.fieldName;
                }
            }

            // Every call builds new objects and collections, so a caller may edit the returned
            // instance without affecting the result of any other call.
            return result;
        }

        /// <summary>
        /// The attribute targets the event's backing field, so serializers that honor NonSerialized
        /// skip the subscriber list instead of trying to serialize the handlers.
        /// </summary>
        [field: System.NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        ///     Raises the <see cref="PropertyChanged" /> event.
        /// </summary>
        ///
        /// <param name="propertyName"> Name of the property. </param>
        protected void OnPropertyChanged(string propertyName)
        {
            // With no subscribers the null-conditional call does nothing, so changes made inside
            // CreateDefault, before anyone can subscribe, notify no one.
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        ///     Method to notify about changes to <see cref="PropertyChanged" /> event.
        /// </summary>
        ///
        /// <param name="propertyName"> Name of the property. </param>
        /// <param name="before">       The before. </param>
        /// <param name="after">        The after. </param>
        protected void OnPropertyChanged(string propertyName, object before, object after)
        {
            // The lambda captures this and propertyName and hands the actual PropertyChanged raise
            // to Intercept; whether and when it runs is decided by that call, not by this class.
            PropertyChangedNotificationInterceptor.Intercept(this, () => this.OnPropertyChanged(propertyName), propertyName, before, after);
        }
    }
}
