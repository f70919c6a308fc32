namespace BrivaTia.v200.Concretes
{
    using System.ComponentModel;

    using BrivaTia.CifsClient;
    using BrivaTia.Communication;
    using BrivaTia.Msd;
    using BrivaTia.v200.Enums;

    /// <summary>
    /// Groups the five output option objects. Each setter compares with object.Equals, so whether
    /// assigning an equal but distinct options object notifies depends on that type's Equals.
    /// Assigning the same reference never notifies.
    /// </summary>
    public class InstrumentSettingsOutputParam : IInstrumentSettingsOutputParam, INotifyPropertyChanged
    {
        /// <summary>
        /// Gets or sets the Print Options associated with this <see cref="InstrumentSettingsOutputParam"/>.
        /// </summary>
        ///
        /// <value>
        /// The Print Options.
        /// </value>
        private PrintOptions printOptions2;

        /// <summary>
        /// Gets or sets the Msd Options associated with this <see cref="InstrumentSettingsOutputParam"/>.
        /// </summary>
        ///
        /// <value>
        /// The Msd Options.
        /// </value>
        private MsdOptions msdOptions2;

        /// <summary>
        /// Gets or sets the Cifs Options associated with this <see cref="InstrumentSettingsOutputParam"/>.
        /// </summary>
        ///
        /// <value>
        /// The Cifs Options.
        /// </value>
        private CIFSOptions cifsOptions2;

        /// <summary>
        /// Gets or sets the Csv Format Options associated with this <see cref="InstrumentSettingsOutputParam"/>.
        /// </summary>
        ///
        /// <value>
        /// The Csv Format Options.
        /// </value>
        private CsvFormatOptions csvFormatOptions2;

        /// <summary>
        /// Gets or sets the Pdf Format Options associated with this <see cref="InstrumentSettingsOutputParam"/>.
        /// </summary>
        ///
        /// <value>
        /// The Pdf Format Options.
        /// </value>
        private PdfFormatOptions pdfFormatOptions2;

        public PrintOptions printOptions
        {
            get
            {
                return printOptions2;
            }

            set
            {
                if (Equals(printOptions2, value))
                {
                    return;
                }

                object Oldvalue = printOptions;
                printOptions2 = value;
                object Newvalue = printOptions;
                OnPropertyChanged(nameof(printOptions), Oldvalue, Newvalue);
            }
        }

        public MsdOptions msdOptions
        {
            get
            {
                return msdOptions2;
            }

            set
            {
                if (Equals(msdOptions2, value))
                {
                    return;
                }

                object Oldvalue = msdOptions;
                msdOptions2 = value;
                object Newvalue = msdOptions;
                OnPropertyChanged(nameof(msdOptions), Oldvalue, Newvalue);
            }
        }

        public CIFSOptions cifsOptions
        {
            get
            {
                return cifsOptions2;
            }

            set
            {
                if (Equals(cifsOptions2, value))
                {
                    return;
                }

                object Oldvalue = cifsOptions;
                cifsOptions2 = value;
                object Newvalue = cifsOptions;
                OnPropertyChanged(nameof(cifsOptions), Oldvalue, Newvalue);
            }
        }

        public CsvFormatOptions csvFormatOptions
        {
            get
            {
                return csvFormatOptions2;
            }

            set
            {
                if (Equals(csvFormatOptions2, value))
                {
                    return;
                }

                object Oldvalue = csvFormatOptions;
                csvFormatOptions2 = value;
                object Newvalue = csvFormatOptions;
                OnPropertyChanged(nameof(csvFormatOptions), Oldvalue, Newvalue);
            }
        }

        public PdfFormatOptions pdfFormatOptions
        {
            get
            {
                return pdfFormatOptions2;
            }

            set
            {
                if (Equals(pdfFormatOptions2, value))
                {
                    return;
                }

                object Oldvalue = pdfFormatOptions;
                pdfFormatOptions2 = value;
                object Newvalue = pdfFormatOptions;
                OnPropertyChanged(nameof(pdfFormatOptions), Oldvalue, Newvalue);
            }
        }

        /// <summary>
        /// Builds default output settings. When includeCsvAndPdfFormatOptions is false,
        /// csvFormatOptions and pdfFormatOptions stay null.
        /// </summary>
        public static InstrumentSettingsOutputParam CreateDefault(
            bool includeCsvAndPdfFormatOptions,
            bool isGalriNor3,
            bool includePrintDataTags,
            bool includeHeaderAndColumnFormat)
        {
            // Print, msd and cifs options are set on every call. Among the parameters, only
            // includePrintDataTags affects them.
            var result = new InstrumentSettingsOutputParam
            {
                printOptions = PrintOptions.CreateDefault(includePrintDataTags),
                msdOptions = MsdOptions.CreateDefault(false, true),
                cifsOptions = CIFSOptions.CreateDefault(false, true)
            };
            if (includeCsvAndPdfFormatOptions == true)
            {
                // Both calls pass false for the version 2.3 argument and "." as the decimal mark,
                // so channel names always use a dot. The PDF options therefore receive only
                // dataFormat, and includeHeaderAndColumnFormat does not change them.
                result.csvFormatOptions = CsvFormatOptions.CreateDefault(isGalriNor3, false, includeHeaderAndColumnFormat, ".");
                result.pdfFormatOptions = PdfFormatOptions.CreateDefault(isGalriNor3, false, includeHeaderAndColumnFormat, ".");
            }

            return result;
        }

        /// <summary>
        /// NonSerialized keeps subscribers out of binary serialization.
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
            // Raising is handed to PropertyChangedNotificationInterceptor as a callback together
            // with the old and new values, instead of invoking the event directly.
            PropertyChangedNotificationInterceptor.Intercept(
                this,
                () => this.OnPropertyChanged(propertyName),
                propertyName,
                before,
                after);
        }
    }
}
