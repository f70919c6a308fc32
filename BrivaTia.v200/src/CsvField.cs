namespace BrivaTia.v200.Concretes
{
    using System.ComponentModel;

    using Newtonsoft.Json;

    /// <summary>
    /// One entry of a header or column layout. Every setter returns early on an equal value, so
    /// PropertyChanged is raised only on a real change. The old value is read through the getter
    /// before the field is overwritten.
    /// </summary>
    public class CsvField : INotifyPropertyChanged
    {
        /// <summary>
        /// Gets or sets the Types associated with this <see cref="CsvField"/>.
        /// </summary>
        ///
        /// <value>
        /// The Types.
        /// </value>
        private string types;

        /// <summary>
        /// Gets or sets the Indices associated with this <see cref="CsvField"/>.
        /// </summary>
        ///
        /// <value>
        /// The Indices.
        /// </value>
        private int? indices;

        /// <summary>
        /// Gets or sets the Field Names associated with this <see cref="CsvField"/>.
        /// </summary>
        ///
        /// <value>
        /// The Field Names.
        /// </value>
        private string fieldNames;

        /// <summary>
        /// Gets or sets the Pds Visible Names associated with this <see cref="CsvField"/>.
        /// </summary>
        ///
        /// <value>
        /// The Pds Visible Names.
        /// </value>
        private string pdsVisibleNames;

        /// <summary>
        /// Gets or sets the Cell Width Sizes associated with this <see cref="CsvField"/>.
        /// </summary>
        ///
        /// <value>
        /// The Cell Width Sizes.
        /// </value>
        private double? cellWidthSizes;

        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        ///
        /// <value>
        /// The type.
        /// </value>
        public string type
        {
            get
            {
                return this.types;
            }

            set
            {
                // Ordinal comparison is case- and whitespace-sensitive, so "Static" replacing
                // "static" notifies. Null replaced by null does not.
                if (string.Equals(this.types, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                object Oldvalue = this.type;
                this.types = value;
                object Newvalue = this.type;
                this.OnPropertyChanged(nameof(this.type), Oldvalue, Newvalue);
            }
        }

        /// <summary>
        /// Gets or sets the index.
        /// </summary>
        ///
        /// <value>
        /// The index.
        /// </value>
        public int? index
        {
            get
            {
                return this.indices;
            }

            set
            {
                // Nullable.Equals counts null and null as equal, but null and 0 as different.
                // Going from index 0 to null therefore still notifies.
                if (System.Nullable.Equals(this.indices, value))
                {
                    return;
                }

                object Oldvalue = this.index;
                this.indices = value;
                object Newvalue = this.index;
                this.OnPropertyChanged(nameof(this.index), Oldvalue, Newvalue);
            }
        }

        /// <summary>
        /// Gets or sets the field name.
        /// </summary>
        ///
        /// <value>
        /// The field name.
        /// </value>
        public string fieldName
        {
            get
            {
                return this.fieldNames;
            }

            set
            {
                if (string.Equals(this.fieldNames, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                object Oldvalue = this.fieldName;
                this.fieldNames = value;
                object Newvalue = this.fieldName;
                this.OnPropertyChanged(nameof(this.fieldName), Oldvalue, Newvalue);
            }
        }

        /// <summary>
        /// Gets or sets the name of the visible.
        /// </summary>
        ///
        /// <value>
        /// The name of the visible.
        /// </value>
        public string visibleName
        {
            get
            {
                return this.pdsVisibleNames;
            }

            set
            {
                if (string.Equals(this.pdsVisibleNames, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                object Oldvalue = this.visibleName;
                this.pdsVisibleNames = value;
                object Newvalue = this.visibleName;
                this.OnPropertyChanged(nameof(this.visibleName), Oldvalue, Newvalue);
            }
        }

        /// <summary>
        /// Gets or sets the width of the cell.
        /// </summary>
        ///
        /// <value>
        /// The width of the cell.
        /// </value>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public double? cellWidthSize
        {
            // Because of NullValueHandling.Ignore, a null width is left out of JSON output, and a
            // null width in JSON input leaves the current value in place. The other properties of
            // this class carry no such attribute, so their nulls follow the serializer settings.
            get
            {
                return this.cellWidthSizes;
            }

            set
            {
                if (System.Nullable.Equals(this.cellWidthSizes, value))
                {
                    return;
                }

                object Oldvalue = this.cellWidthSize;
                this.cellWidthSizes = value;
                object Newvalue = this.cellWidthSize;
                this.OnPropertyChanged(nameof(this.cellWidthSize), Oldvalue, Newvalue);
            }
        }

        /// <summary>
        /// NonSerialized on the event's backing field keeps subscribers out of binary serialization
        /// of this object.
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
            // With no subscribers this does nothing.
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
            // with the old and new values, rather than invoked directly here.
            PropertyChangedNotificationInterceptor.Intercept(this, () => this.OnPropertyChanged(propertyName), propertyName, before, after);
        }
    }
}
