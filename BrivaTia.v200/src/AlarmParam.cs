/*
 * Holds alarm and warning settings as four flag collections and four threshold collections, plus
 * an optional list of unit strings. The two factories build them with matching lengths: eight
 * slots with every flag false and every threshold 0, or two slots that also carry the units °C and
 * %. Each property setter ignores a reassignment of the same reference. Otherwise it stores the
 * new collection and passes the old and new values, with a callback that raises PropertyChanged,
 * to PropertyChangedNotificationInterceptor.Intercept. Editing an element inside a collection uses
 * that collection's own change events and never reaches these setters.
 */
using Newtonsoft.Json;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace BrivaTia.v200.Concretes
{
    public class AlarmParam : INotifyPropertyChanged
    {
        /// <summary>
        /// Eight-slot form that Preset.CreateNewEmptyPreset uses for alarmParam. Every collection
        /// gets eight entries, with flags false and thresholds 0. alertUnits is left null, so
        /// Json.NET's NullValueHandling.Ignore on that property drops it from the serialized
        /// default entirely.
        /// </summary>
        public static AlarmParam CreateDefault()
        {
            return new AlarmParam()
            {
                warningLowEnable = new ObservableCollection<bool>() { false, false, false, false, false, false, false, false },
                warningHighEnable = new ObservableCollection<bool>() { false, false, false, false, false, false, false, false },
                alarmLowEnable = new ObservableCollection<bool>() { false, false, false, false, false, false, false, false },
                alarmHighEnable = new ObservableCollection<bool>() { false, false, false, false, false, false, false, false },
                alarmHighThreshold = new ObservableCollection<double>() { 0, 0, 0, 0, 0, 0, 0, 0 },
                warningHighThreshold = new ObservableCollection<double>() { 0, 0, 0, 0, 0, 0, 0, 0 },
                warningLowThreshold = new ObservableCollection<double>() { 0, 0, 0, 0, 0, 0, 0, 0 },
                alarmLowThreshold = new ObservableCollection<double>() { 0, 0, 0, 0, 0, 0, 0, 0 }
            };
        }

        /// <summary>
        /// Two-slot form that CreateNewEmptyPreset uses for environmentalAlarmParam when asked to
        /// include it. Unlike CreateDefault, it fills alertUnits with one string per slot in order:
        /// slot 0 gets "°C" and slot 1 gets "%". A change to the slot count has to be made in all
        /// nine collections together, because the setters accept collections of any length.
        /// </summary>
        public static AlarmParam CreateDefaultEnvironmentalAlarmParam()
        {
            return new AlarmParam()
            {
                warningLowEnable = new ObservableCollection<bool>() { false, false },
                warningHighEnable = new ObservableCollection<bool>() { false, false },
                alarmLowEnable = new ObservableCollection<bool>() { false, false },
                alarmHighEnable = new ObservableCollection<bool>() { false, false },
                alarmHighThreshold = new ObservableCollection<double>() { 0, 0 },
                warningHighThreshold = new ObservableCollection<double>() { 0, 0 },
                warningLowThreshold = new ObservableCollection<double>() { 0, 0 },
                alarmLowThreshold = new ObservableCollection<double>() { 0, 0 },
                alertUnits = new ObservableCollection<string>() { "°C", "%" }
            };
        }

        #region Properties

        public ObservableCollection<bool> alarmHighEnable
        {
            get { return this._alarmHighEnable; }
            // Setter pattern shared by every property here. Object.Equals on an
            // ObservableCollection compares references, so assigning the same instance returns
            // with no notification. Assigning a fresh collection with identical contents, such as
            // another eight false values, still counts as a change. The old value is read before
            // the field is overwritten and the new value after, so the interceptor sees both.
            set
            {
                if (Object.Equals(this._alarmHighEnable, value))
                    return;
                var oldValue = this.alarmHighEnable;
                this._alarmHighEnable = value;
                var newValue = this.alarmHighEnable;
                this.OnPropertyChanged("alarmHighEnable", oldValue, newValue);
            }
        }

        public ObservableCollection<double> alarmHighThreshold
        {
            get { return this._alarmHighThreshold; }
            // Same replace-only rule: a write such as alarmHighThreshold[3] = 50 does not pass
            // through this setter.
            set
            {
                if (Object.Equals(this._alarmHighThreshold, value))
                    return;
                var oldValue = this.alarmHighThreshold;
                this._alarmHighThreshold = value;
                var newValue = this.alarmHighThreshold;
                this.OnPropertyChanged("alarmHighThreshold", oldValue, newValue);
            }
        }

        public ObservableCollection<bool> alarmLowEnable
        {
            get { return this._alarmLowEnable; }
            set
            {
                if (Object.Equals(this._alarmLowEnable, value))
                    return;
                var oldValue = this.alarmLowEnable;
                this._alarmLowEnable = value;
                var newValue = this.alarmLowEnable;
                this.OnPropertyChanged("alarmLowEnable", oldValue, newValue);
            }
        }

        public ObservableCollection<double> alarmLowThreshold
        {
            get { return this._alarmLowThreshold; }
            set
            {
                if (Object.Equals(this._alarmLowThreshold, value))
                    return;
                var oldValue = this.alarmLowThreshold;
                this._alarmLowThreshold = value;
                var newValue = this.alarmLowThreshold;
                this.OnPropertyChanged("alarmLowThreshold", oldValue, newValue);
            }
        }

        public ObservableCollection<bool> warningHighEnable
        {
            get { return this._warningHighEnable; }
            set
            {
                if (Object.Equals(this._warningHighEnable, value))
                    return;
                var oldValue = this.warningHighEnable;
                this._warningHighEnable = value;
                var newValue = this.warningHighEnable;
                this.OnPropertyChanged("warningHighEnable", oldValue, newValue);
            }
        }

        public ObservableCollection<double> warningHighThreshold
        {
            get { return this._warningHighThreshold; }
            set
            {
                if (Object.Equals(this._warningHighThreshold, value))
                    return;
                var oldValue = this.warningHighThreshold;
                this._warningHighThreshold = value;
                var newValue = this.warningHighThreshold;
                this.OnPropertyChanged("warningHighThreshold", oldValue, newValue);
            }
        }

        public ObservableCollection<bool> warningLowEnable
        {
            get { return this._warningLowEnable; }
            set
            {
                if (Object.Equals(this._warningLowEnable, value))
                    return;
                var oldValue = this.warningLowEnable;
                this._warningLowEnable = value;
                var newValue = this.warningLowEnable;
                this.OnPropertyChanged("warningLowEnable", oldValue, newValue);
            }
        }

        public ObservableCollection<double> warningLowThreshold
        {
            get { return this._warningLowThreshold; }
            set
            {
                if (Object.Equals(this._warningLowThreshold, value))
                    return;
                var oldValue = this.warningLowThreshold;
                this._warningLowThreshold = value;
                var newValue = this.warningLowThreshold;
                this.OnPropertyChanged("warningLowThreshold", oldValue, newValue);
            }
        }

        /// <summary>
        /// Gets or sets the alert units.
        /// </summary>
        /// <value>
        /// The alert units.
        /// </value>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public ObservableCollection<string> alertUnits
        {
            get { return this._alertUnits; }
            // Null is a normal state here, because CreateDefault never sets this property.
            // Assigning null over null returns early, since Object.Equals(null, null) is true. On
            // deserialization, a JSON null is skipped by NullValueHandling.Ignore, so this setter
            // is not called and the current value stays.
            set
            {
                if (Object.Equals(this._alertUnits, value))
                    return;
                var oldValue = this.alertUnits;
                this._alertUnits = value;
                var newValue = this.alertUnits;
                this.OnPropertyChanged("alertUnits", oldValue, newValue);
            }
        }
        #endregion

        #region Fields


        /// <summary>
        /// Backing fields. No constructor sets them, so new AlarmParam() leaves all nine null until
        /// a factory, a setter or deserialization fills them.
        /// </summary>
        private ObservableCollection<bool> _alarmHighEnable;
        private ObservableCollection<double> _alarmHighThreshold;
        private ObservableCollection<bool> _alarmLowEnable;
        private ObservableCollection<double> _alarmLowThreshold;
        private ObservableCollection<bool> _warningHighEnable;
        private ObservableCollection<double> _warningHighThreshold;
        private ObservableCollection<bool> _warningLowEnable;
        private ObservableCollection<double> _warningLowThreshold;
        private ObservableCollection<string> _alertUnits;


        #endregion

        #region IAlarmParam Members

        /// <summary>
        /// Implements the INotifyPropertyChanged Interface
        /// </summary>
        [field: NonSerializedAttribute()]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged with only the property name; the before and after values do not
        /// reach subscribers. With no subscribers it does nothing.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Every setter calls this overload. The raise is wrapped in an Action and handed to
        /// Intercept along with the name and the before and after values, so PropertyChanged fires
        /// only if Intercept invokes that Action.
        /// </summary>
        protected void OnPropertyChanged(string propertyName, object before, object after)
        {
            Action raisePropertyChanged = () => OnPropertyChanged(propertyName);
            PropertyChangedNotificationInterceptor.Intercept(this, raisePropertyChanged, propertyName, before, after);
        }


        #endregion


    }
}
