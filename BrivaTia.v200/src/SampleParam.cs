/*
 * Holds sampling settings: cycle count, delay, hold, time, a mode string and a volume unit string.
 * CreateDefault supplies the values a new preset starts with. Each setter raises a change only
 * when the value differs, comparing integers by value and strings ordinally. It then hands the old
 * and new values to PropertyChangedNotificationInterceptor.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace BrivaTia.v200.Concretes
{
    public class SampleParam : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        #region Fields

        /// <summary>
        /// Backing fields; the integers start at 0 and the strings at null until set.
        /// </summary>
        private int _sampleCycles;
        private int _sampleDelay;
        private int _sampleHold;
        private string _sampleMode;
        private int _sampleTime;
        private string _sampleVolumeUnits;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the sample cycles.
        /// </summary>
        /// <value>
        /// The sample cycles.
        /// </value>
        public int sampleCycles
        {
            get { return this._sampleCycles; }
            set
            {
                // Value check: setting sampleCycles to its current value returns before the
                // interceptor is called.
                if (this._sampleCycles == value)
                    return;
                var oldValue = this.sampleCycles;
                this._sampleCycles = value;
                var newValue = this.sampleCycles;
                this.OnPropertyChanged("sampleCycles", oldValue, newValue);
            }
        }

        /// <summary>
        /// Gets or sets the sample delay.
        /// </summary>
        /// <value>
        /// The sample delay.
        /// </value>
        public int sampleDelay
        {
            get { return this._sampleDelay; }
            set
            {
                if (this._sampleDelay == value)
                    return;
                var oldValue = this.sampleDelay;
                this._sampleDelay = value;
                var newValue = this.sampleDelay;
                this.OnPropertyChanged("sampleDelay", oldValue, newValue);
            }
        }

        /// <summary>
        /// Gets or sets the sample hold.
        /// </summary>
        /// <value>
        /// The sample hold.
        /// </value>
        public int sampleHold
        {
            get { return this._sampleHold; }
            set
            {
                if (this._sampleHold == value)
                    return;
                var oldValue = this.sampleHold;
                this._sampleHold = value;
                var newValue = this.sampleHold;
                this.OnPropertyChanged("sampleHold", oldValue, newValue);
            }
        }

        /// <summary>
        /// Gets or sets the sample mode.
        /// </summary>
        /// <value>
        /// The sample mode.
        /// </value>
        public string sampleMode
        {
            get { return this._sampleMode; }
            set
            {
                // Ordinal comparison, so "Auto" differs from "auto" and triggers a notification.
                if (String.Equals(this._sampleMode, value, StringComparison.Ordinal))
                    return;
                var oldValue = this.sampleMode;
                this._sampleMode = value;
                var newValue = this.sampleMode;
                this.OnPropertyChanged("sampleMode", oldValue, newValue);
            }
        }

        /// <summary>
        /// Gets or sets the sample time.
        /// </summary>
        /// <value>
        /// The sample time.
        /// </value>
        public int sampleTime
        {
            get { return this._sampleTime; }
            set
            {
                if (this._sampleTime == value)
                    return;
                var oldValue = this.sampleTime;
                this._sampleTime = value;
                var newValue = this.sampleTime;
                this.OnPropertyChanged("sampleTime", oldValue, newValue);
            }
        }

        /// <summary>
        /// Gets or sets the sample volume units.
        /// </summary>
        /// <value>
        /// The sample volume units.
        /// </value>
        public string sampleVolumeUnits
        {
            get { return this._sampleVolumeUnits; }
            set
            {
                // Null to null returns early, while changing null to "L" notifies.
                if (String.Equals(this._sampleVolumeUnits, value, StringComparison.Ordinal))
                    return;
                var oldValue = this.sampleVolumeUnits;
                this._sampleVolumeUnits = value;
                var newValue = this.sampleVolumeUnits;
                this.OnPropertyChanged("sampleVolumeUnits", oldValue, newValue);
            }
        }
        #endregion

        /// <summary>
        /// Preset.CreateNewEmptyPreset uses this method. On a fresh instance the fields already
        /// hold 0 and null, so sampleHold = 0 and sampleDelay = 0 return early with no interceptor
        /// call. sampleTime = 60, sampleCycles = 1, sampleVolumeUnits = "L" and sampleMode = "auto"
        /// each pass through the interceptor once, four calls in all.
        /// </summary>
        public static SampleParam CreateDefault()
        {
            return new SampleParam()
            {
                sampleTime = 60,
                sampleHold = 0,
                sampleDelay = 0,
                sampleCycles = 1,
                sampleVolumeUnits = "L",
                sampleMode = "auto",
            };
        }

        /// <summary>
        /// Raises PropertyChanged carrying only the name; nothing happens without subscribers.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Wraps the raise in an Action and passes it to Intercept with the before and after
        /// values; for the integer properties those values arrive boxed as object. The event fires
        /// only if Intercept calls the Action.
        /// </summary>
        protected void OnPropertyChanged(string propertyName, object before, object after)
        {
            Action raisePropertyChanged = () => OnPropertyChanged(propertyName);
            PropertyChangedNotificationInterceptor.Intercept(this, raisePropertyChanged, propertyName, before, after);
        }


    }
}
