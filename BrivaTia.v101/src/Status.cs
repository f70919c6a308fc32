/*
 * Models a full status snapshot: time and runningState text plus seven nested status objects. Each
 * value sits behind a setter that stores it and raises PropertyChanged only when it changes.
 * Create builds a snapshot from any object by serializing it to JSON with Newtonsoft.Json and
 * deserializing the text into Status, which fills the properties through these setters. Nested
 * objects are compared and replaced as whole references, and changes inside them are not forwarded
 * here.
 */
using System;
using System.ComponentModel;

namespace BrivaTia.v101.Concretes
{
    public class Status : INotifyPropertyChanged
    {
        private string _time;
        private string _runningState;
        private FlowStatus _flowStatus;
        private LaserStatus _laserStatus;
        private PhotoampStatus _photoampStatus;
        private PowerStatus _powerStatus;
        private CommStatus _commStatus;
        private LinuxStatus _linuxStatus;
        private InstrumentStatus _instrumentStatus;

        /// <summary>
        /// The JSON round trip accepts anonymous objects, dictionaries or parsed JSON alike. By
        /// default, keys that match no property are ignored and properties absent from the data
        /// keep their defaults. A null argument serializes to "null" and yields null. Events raised
        /// during deserialization reach no handler, because none can be attached yet.
        /// </summary>
        public static Status Create(object data)
        { return Newtonsoft.Json.JsonConvert.DeserializeObject<Status>(Newtonsoft.Json.JsonConvert.SerializeObject(data)); }

        public string time
        {
            get { return _time; }
            set
            {
                // time is held as text and compared ordinally, so two strings for the same moment
                // written differently still count as a change.
                if (string.Equals(_time, value, StringComparison.Ordinal)) return;
                _time = value;
                NotifyStatusChanged(PropertyChangeArgs.time);
            }
        }

        public string runningState
        {
            get { return _runningState; }
            set
            {
                if (string.Equals(_runningState, value, StringComparison.Ordinal)) return;
                _runningState = value;
                NotifyStatusChanged(PropertyChangeArgs.runningState);
            }
        }

        public FlowStatus flowStatus
        {
            get { return _flowStatus; }
            set
            {
                // object.Equals returns true for two nulls, so clearing a slot that is already
                // empty raises nothing.
                if (Equals(_flowStatus, value)) return;
                _flowStatus = value;
                NotifyStatusChanged(PropertyChangeArgs.flowStatus);
            }
        }

        public LaserStatus laserStatus
        {
            get { return _laserStatus; }
            set
            {
                if (Equals(_laserStatus, value)) return;
                _laserStatus = value;
                NotifyStatusChanged(PropertyChangeArgs.laserStatus);
            }
        }

        public PhotoampStatus photoampStatus
        {
            get { return _photoampStatus; }
            set
            {
                if (Equals(_photoampStatus, value)) return;
                _photoampStatus = value;
                NotifyStatusChanged(PropertyChangeArgs.photoampStatus);
            }
        }

        public PowerStatus powerStatus
        {
            get { return _powerStatus; }
            set
            {
                if (Equals(_powerStatus, value)) return;
                _powerStatus = value;
                NotifyStatusChanged(PropertyChangeArgs.powerStatus);
            }
        }

        public CommStatus commStatus
        {
            get { return _commStatus; }
            set
            {
                if (Equals(_commStatus, value)) return;
                _commStatus = value;
                NotifyStatusChanged(PropertyChangeArgs.commStatus);
            }
        }

        public LinuxStatus linuxStatus
        {
            get { return _linuxStatus; }
            set
            {
                if (Equals(_linuxStatus, value)) return;
                _linuxStatus = value;
                NotifyStatusChanged(PropertyChangeArgs.linuxStatus);
            }
        }

        public InstrumentStatus instrumentStatus
        {
            get { return _instrumentStatus; }
            set
            {
                if (Equals(_instrumentStatus, value)) return;
                _instrumentStatus = value;
                NotifyStatusChanged(PropertyChangeArgs.instrumentStatus);
            }
        }

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        protected void NotifyStatusChanged(PropertyChangedEventArgs eventArgs)
        {
            // Handlers run synchronously in subscription order before the setter returns.
            PropertyChanged?.Invoke(this, eventArgs);
        }
    }
}
