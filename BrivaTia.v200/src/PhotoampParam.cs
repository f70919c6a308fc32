/*
 * Holds a photoamp's health threshold, its supply and background readings with their high and low
 * companions, and a gamma value with its threshold, all as doubles on a data contract that reports
 * changes. Setters return early on an equal value. Otherwise they store the value and send the
 * name, with the old and new values, through PropertyChangedNotificationInterceptor, whose
 * callback raises PropertyChanged.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace BrivaTia.v200.Concretes
{
    [DataContract]
    public class PhotoampParam :
        INotifyPropertyChanged
    {
        private double _PhotoampHealthThreshold;
        [DataMember(Name = "photoampHealthThreshold")]
        public double PhotoampHealthThreshold
        {
            get => _PhotoampHealthThreshold;
            set
            {
                // With == on doubles, a stored NaN never equals a new NaN, so each repeated NaN
                // assignment notifies.
                if (_PhotoampHealthThreshold == value)
                {
                    return;
                }
                // Reading before and after through the getter on either side of the write gives
                // the interceptor the old and new value, e.g. 4.0 and 4.5.
                var before = PhotoampHealthThreshold;
                _PhotoampHealthThreshold = value;
                var after = PhotoampHealthThreshold;
                OnPropertyChanged(nameof(PhotoampHealthThreshold), before, after);
            }
        }

        private double _PhotoampSupply;
        [DataMember(Name = "photoampSupply")]
        public double PhotoampSupply
        {
            get => _PhotoampSupply;
            set
            {
                if (_PhotoampSupply == value)
                {
                    return;
                }
                var before = PhotoampSupply;
                _PhotoampSupply = value;
                var after = PhotoampSupply;
                OnPropertyChanged(nameof(PhotoampSupply), before, after);
            }
        }

        private double _PhotoampSupplyHigh;
        [DataMember(Name = "photoampSupplyHigh")]
        public double PhotoampSupplyHigh
        {
            get => _PhotoampSupplyHigh;
            set 
            {
                // The High and Low setters check neither each other nor PhotoampSupply, so a Low
                // above High is stored and reported like any other value.
                if (_PhotoampSupplyHigh == value)
                {
                    return;
                }
                var before = PhotoampSupplyHigh;
                _PhotoampSupplyHigh = value;
                var after = PhotoampSupplyHigh;
                OnPropertyChanged(nameof(PhotoampSupplyHigh), before, after);
            }
        }

        private double _PhotoampSupplyLow;
        [DataMember(Name = "photoampSupplyLow")]
        public double PhotoampSupplyLow
        {
            get => _PhotoampSupplyLow;
            set 
            {
                if (_PhotoampSupplyLow == value)
                {
                    return;
                }
                var before = PhotoampSupplyLow;
                _PhotoampSupplyLow = value;
                var after = PhotoampSupplyLow;
                OnPropertyChanged(nameof(PhotoampSupplyLow), before, after);
            }
        }

        /// <summary>
        /// All backing fields stay at 0.0 until set, so setting 0.0 first produces no notification.
        /// </summary>
        private double _PhotoampBackground;
        [DataMember(Name = "photoampBackground")]
        public double PhotoampBackground
        {
            get => _PhotoampBackground;
            set 
            {
                if (_PhotoampBackground == value)
                {
                    return;
                }
                var before = PhotoampBackground;
                _PhotoampBackground = value;
                var after = PhotoampBackground;
                OnPropertyChanged(nameof(PhotoampBackground), before, after);
            }
        }

        private double _PhotoampBackgroundHigh;
        [DataMember(Name = "photoampBackgroundHigh")]
        public double PhotoampBackgroundHigh
        {
            get => _PhotoampBackgroundHigh;
            set 
            {
                if (_PhotoampBackgroundHigh == value)
                {
                    return;
                }
                var before = PhotoampBackgroundHigh;
                _PhotoampBackgroundHigh = value;
                var after = PhotoampBackgroundHigh;
                OnPropertyChanged(nameof(PhotoampBackgroundHigh), before, after);
            }
        }

        /// <summary>
        /// Each property reports alone; changing the background, its high and its low bound makes
        /// three interceptor calls.
        /// </summary>
        private double _PhotoampBackgroundLow;
        [DataMember(Name = "photoampBackgroundLow")]
        public double PhotoampBackgroundLow
        {
            get => _PhotoampBackgroundLow;
            set 
            {
                if (_PhotoampBackgroundLow == value)
                {
                    return;
                }
                var before = PhotoampBackgroundLow;
                _PhotoampBackgroundLow = value;
                var after = PhotoampBackgroundLow;
                OnPropertyChanged(nameof(PhotoampBackgroundLow), before, after);
            }
        }

        /// <summary>
        /// Gamma and GammaThreshold are separate properties; changing one neither checks nor
        /// notifies for the other.
        /// </summary>
        private double _Gamma;
        [DataMember(Name = "gamma")]
        public double Gamma
        {
            get => _Gamma;
            set
            {
                if (_Gamma == value)
                {
                    return;
                }
                var before = Gamma;
                _Gamma = value;
                var after = Gamma;
                OnPropertyChanged(nameof(Gamma), before, after);
            }
        }

        private double _GammaThreshold;
        [DataMember(Name = "gammaThreshold")]
        public double GammaThreshold
        {
            get => _GammaThreshold;
            set 
            { 
                // Comparison is exact, so assigning 0.5000000001 over a stored 0.5 counts as a
                // change and notifies.
                if (_GammaThreshold == value)
                {
                    return;
                }
                var before = GammaThreshold;
                _GammaThreshold = value;
                var after = GammaThreshold;
                OnPropertyChanged(nameof(GammaThreshold), before, after);
            }
        }

        /// <summary>
        /// The attribute applies to the event's backing field, so subscribers stay out of
        /// serializers that honour NonSerialized.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// This overload does the actual raise, and it is what the interceptor's callback calls
        /// with the captured name.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = "") => this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

        protected void OnPropertyChanged(string propertyName, object before, object after)
        {
            // The interceptor decides whether and when the callback raises PropertyChanged, so
            // listeners get no event if it never calls the callback.
            PropertyChangedNotificationInterceptor.Intercept(this, () => OnPropertyChanged(propertyName), propertyName, before, after);
        }
    }
}
