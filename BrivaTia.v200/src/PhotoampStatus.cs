/*
 * Holds a photoamp health-error flag and background and supply readings, raising PropertyChanged
 * when one changes. Setters compare against the stored value, skip equal ones, and route the old
 * and new values to PropertyChangedNotificationInterceptor with a callback that fires the event.
 */
using System;
using System.ComponentModel;

namespace BrivaTia.v200.Concretes
{
    // contains the photoamp status
    public class PhotoampStatus : INotifyPropertyChanged
    {
        // photoamp health error
        private bool photoampHealthInternal = false;
        public bool photoampHealth
        {
            get => photoampHealthInternal;
            set
            {
                if (photoampHealthInternal == value) return;
                var before = photoampHealth;
                photoampHealthInternal = value;
                var after = photoampHealth;
                OnPropertyChanged(nameof(photoampHealth), before, after);
            }
        }

        // Photoamp Background
        private double photoampBackgroundInternal;
        public double photoampBackground
        {
            get { return photoampBackgroundInternal; }
            set
            {
                // Exact equality: a reading that differs only in the last bit, such as 0.1+0.2
                // against 0.3, still counts as a change.
                if (photoampBackgroundInternal == value) { return; }
                var before = photoampBackground;
                photoampBackgroundInternal = value;
                var after = photoampBackground;
                OnPropertyChanged(nameof(photoampBackground), before, after);
            }
        }

        // Photoamp Supply
        private double photoampSupplyInternal;
        public double photoampSupply
        {
            get { return photoampSupplyInternal; }
            set
            {
                if (photoampSupplyInternal == value) { return; }
                var before = photoampSupply;
                photoampSupplyInternal = value;
                var after = photoampSupply;
                OnPropertyChanged(nameof(photoampSupply), before, after);
            }
        }


        [field: NonSerialized()]
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Every setter calls this three-argument overload; the one-argument overload is reached
        /// only through the callback passed here.
        /// </summary>
        protected void OnPropertyChanged(string propertyName, object before, object after)
        {
            PropertyChangedNotificationInterceptor.Intercept(this,
                () => OnPropertyChanged(propertyName), propertyName,
                before, after);
        }
    }
}
