/*
 * Holds the sampling settings: cycles, delay, hold and time as integers, with mode and volume
 * units as strings. Integer setters skip equal values, string setters compare ordinally, and each
 * real change raises PropertyChanged with a shared args object. Nothing checks ranges, so zero or
 * negative times and cycles are stored as given.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace BrivaTia.v101.Concretes
{
    /// <summary> Sample Parameters Values </summary>
    public class SampleParam : INotifyPropertyChanged
    {
        /// <summary>
        /// Integers default to 0. CreateNewEmptyRecipe sets sampleTime to 60 seconds and
        /// sampleCycles to 1, and leaves delay and hold at 0.
        /// </summary>
        private int _sampleCycles = default;
        private int _sampleDelay = default;
        private int _sampleHold = default;
        private string _sampleMode = default;
        private int _sampleTime = default;
        private string _sampleVolumeUnits = default;

        /// <summary> Cycles </summary>
        public int sampleCycles
        {
            get => _sampleCycles;
            set
            {
                if (_sampleCycles == value) return;
                _sampleCycles = value;
                OnPropertyChanged(PropertyChangeArgs.sampleCycles);
            }
        }
        /// <summary> Delay </summary>
        public int sampleDelay
        {
            get => _sampleDelay;
            set
            {
                if (_sampleDelay == value) return;
                _sampleDelay = value;
                OnPropertyChanged(PropertyChangeArgs.sampleDelay);
            }
        }
        /// <summary> Hold </summary>
        public int sampleHold
        {
            get => _sampleHold;
            set
            {
                if (_sampleHold == value) return;
                _sampleHold = value;
                OnPropertyChanged(PropertyChangeArgs.sampleHold);
            }
        }
        /// <summary> Mode (Auto or Continuous) </summary>
        public string sampleMode
        {
            get => _sampleMode;
            set
            {
                // Ordinal comparison is case-sensitive, so changing "auto" to "Auto" counts as a
                // change and notifies.
                if (string.Equals(_sampleMode, value, StringComparison.Ordinal)) return;
                _sampleMode = value;
                OnPropertyChanged(PropertyChangeArgs.sampleMode);
            }
        }
        /// <summary> Time (seconds) </summary>
        public int sampleTime
        {
            get => _sampleTime;
            set
            {
                if (_sampleTime == value) return;
                _sampleTime = value;
                OnPropertyChanged(PropertyChangeArgs.sampleTime);
            }
        }
        /// <summary> Volume units </summary>
        public string sampleVolumeUnits
        {
            get => _sampleVolumeUnits;
            set
            {
                if (string.Equals(_sampleVolumeUnits, value, StringComparison.Ordinal)) return;
                _sampleVolumeUnits = value;
                OnPropertyChanged(PropertyChangeArgs.sampleVolumeUnits);
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Handlers run synchronously inside the setter after the field is updated, so reading the
        /// property from a handler returns the new value.
        /// </summary>
        protected void OnPropertyChanged(PropertyChangedEventArgs eventArgs)
        {
            PropertyChanged?.Invoke(this, eventArgs);
        }
    }
}
