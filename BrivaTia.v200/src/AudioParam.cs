namespace BrivaTia.v200.Concretes
{
    using System.ComponentModel;

    /// <summary>
    /// Audio volume setting that raises change notifications.
    /// </summary>
    public class AudioParam : INotifyPropertyChanged
    {
        /// <summary>
        /// Gets or sets the Volumes associated with this <see cref="AudioParam"/>.
        /// </summary>
        ///
        /// <value>
        /// The Volumes.
        /// </value>
        private int volumes;

        /// <summary>
        /// Gets or sets the volume.
        /// </summary>
        ///
        /// <value>
        /// The volume.
        /// </value>
        public int volume
        {
            get
            {
                return this.volumes;
            }

            set
            {
                // Any int is stored as given, negative values included, since no range is enforced
                // here. A new instance holds 0, and setting 0 again is not reported.
                if (this.volumes == value)
                {
                    return;
                }

                object Oldvalue = this.volume;
                this.volumes = value;
                object Newvalue = this.volume;
                this.OnPropertyChanged(nameof(this.volume), Oldvalue, Newvalue);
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
