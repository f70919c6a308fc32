/*
 * Groups five error objects into one change-notifying status record. Each setter compares the old
 * and new reference with object.Equals, stores the new one, then raises PropertyChanged naming
 * that slot. The record attaches no handlers to its children, so a flag flipping inside an
 * existing child is reported only by that child, not here.
 */
using System;
using System.ComponentModel;

namespace BrivaTia.v101.Concretes
{
    public class InstrumentStatus : INotifyPropertyChanged
    {
        /// <summary>
        /// All five slots start null, so readers must check a slot before reaching into it.
        /// </summary>
        private FlowError _flowError;
        private LaserError _laserError;
        private PhotoampError _photoampError;
        private ServiceError _serviceError;
        private InstrumentError _instrumentError;

        public FlowError flowError
        {
            get { return _flowError; }
            set
            {
                // object.Equals treats two nulls as equal and otherwise defers to the child type's
                // Equals. InstrumentError and ServiceError keep the default, so only the same
                // instance counts as equal, and a new instance with identical flags still raises
                // the event.
                if (Equals(_flowError, value)) return;
                _flowError = value;
                NotifyInstrumentStatusChanged(PropertyChangeArgs.flowError);
            }
        }

        public LaserError laserError
        {
            get { return _laserError; }
            set
            {
                if (Equals(_laserError, value)) return;
                _laserError = value;
                NotifyInstrumentStatusChanged(PropertyChangeArgs.laserError);
            }
        }

        public PhotoampError photoampError
        {
            get { return _photoampError; }
            set
            {
                if (Equals(_photoampError, value)) return;
                _photoampError = value;
                NotifyInstrumentStatusChanged(PropertyChangeArgs.photoampError);
            }
        }

        public ServiceError serviceError
        {
            get { return _serviceError; }
            set
            {
                if (Equals(_serviceError, value)) return;
                _serviceError = value;
                NotifyInstrumentStatusChanged(PropertyChangeArgs.serviceError);
            }
        }

        public InstrumentError instrumentError
        {
            get { return _instrumentError; }
            set
            {
                if (Equals(_instrumentError, value)) return;
                _instrumentError = value;
                NotifyInstrumentStatusChanged(PropertyChangeArgs.instrumentError);
            }
        }

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        protected void NotifyInstrumentStatusChanged(PropertyChangedEventArgs eventArgs)
        {
            PropertyChanged?.Invoke(this, eventArgs);
        }
    }
}
