/*
 * Holds one instrument fault flag and raises PropertyChanged, with the arguments taken from
 * PropertyChangeArgs, only when an assignment actually flips the flag.
 */
using System;
using System.ComponentModel;

namespace BrivaTia.v101.Concretes
{
    public class InstrumentError : INotifyPropertyChanged
    {
        private bool _flowTempSensor;

        public bool flowTempSensor
        {
            get { return _flowTempSensor; }
            set
            {
                // Assigning the current value returns early. A fresh instance already holds false,
                // so setting false on it raises nothing.
                if (_flowTempSensor == value) return;
                _flowTempSensor = value;
                NotifyInstrumentErrorChanged(PropertyChangeArgs.flowTempSensor);
            }
        }

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        protected void NotifyInstrumentErrorChanged(PropertyChangedEventArgs eventArgs)
        {
            PropertyChanged?.Invoke(this, eventArgs);
        }
    }
}
