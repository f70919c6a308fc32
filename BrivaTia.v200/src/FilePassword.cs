namespace BrivaTia.v200.Concretes
{
    using System.ComponentModel;

    /// <summary>
    /// Password and initialization vector for an export file, both held as strings. A new instance,
    /// such as the one PdfFormatOptions.CreateDefault creates, has both null. Neither property has
    /// a NullValueHandling attribute, so those nulls follow the serializer settings.
    /// </summary>
    public class FilePassword : INotifyPropertyChanged
    {
        /// <summary>
        /// Gets or sets the Passwords associated with this <see cref="FilePassword"/>.
        /// </summary>
        ///
        /// <value>
        /// The Passwords.
        /// </value>
        private string passwords;

        /// <summary>
        /// Gets or sets the Ivs associated with this <see cref="FilePassword"/>.
        /// </summary>
        ///
        /// <value>
        /// The Ivs.
        /// </value>
        private string ivs;

        /// <summary>
        /// Gets or sets the password.
        /// </summary>
        ///
        /// <value>
        /// The password.
        /// </value>
        public string password
        {
            get
            {
                return this.passwords;
            }

            set
            {
                // Ordinal comparison: any difference in case or whitespace counts as a change and
                // notifies.
                if (string.Equals(this.passwords, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                object Oldvalue = this.password;
                this.passwords = value;
                object Newvalue = this.password;
                this.OnPropertyChanged(nameof(this.password), Oldvalue, Newvalue);
            }
        }

        /// <summary>
        /// Initialization vector.
        /// </summary>
        ///
        /// <value>
        /// The iv.
        /// </value>
        public string iv
        {
            get
            {
                return this.ivs;
            }

            set
            {
                // Same ordinal rule as for the password. Replacing null with null does not notify.
                if (string.Equals(this.ivs, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                object Oldvalue = this.iv;
                this.ivs = value;
                object Newvalue = this.iv;
                this.OnPropertyChanged(nameof(this.iv), Oldvalue, Newvalue);
            }
        }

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
            // Raising is handed to the interceptor as a callback with the old and new values.
            PropertyChangedNotificationInterceptor.Intercept(this, () => this.OnPropertyChanged(propertyName), propertyName, before, after);
        }
    }
}
