/*
 * A top-level status snapshot made of a time string, a running-state string, and flow, laser,
 * photoamp, power, comm, Linux and instrument sub-objects. Create builds one from any object by
 * serializing it to JSON with Newtonsoft and deserializing that text as Status, so values are
 * matched by JSON property name. Deserialization assigns through the setters, which, like every
 * setter here, skip equal values and otherwise send the name with old and new values to the
 * interceptor.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;

namespace BrivaTia.v200.Concretes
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
        /// Any input whose JSON shape has matching names works. For example, new { time = "t",
        /// runningState = "r" } yields a Status with those two strings and null sub-objects. By
        /// default, names match case-insensitively, JSON members without a matching property are
        /// ignored, and null data serializes to null, so null is returned.
        /// </summary>
        public static Status Create(object data)
        {
            string serialized = JsonConvert.SerializeObject(data);
            return JsonConvert.DeserializeObject<Status>(serialized);
        }
        /// <summary>
        /// time and runningState use ordinal comparison, so a change only in letter case, such as
        /// "Idle" to "idle", still counts as a change. The sub-object setters use the static
        /// object.Equals instead.
        /// </summary>
        public string time
        { get { return _time; } set { if (!string.Equals(_time, value, StringComparison.Ordinal)) { object before = this.time; _time = value; object after = this.time; OnPropertyChanged("time", before, after); } } }        public string runningState
        { get { return _runningState; } set { if (!string.Equals(_runningState, value, StringComparison.Ordinal)) { object before = this.runningState; _runningState = value; object after = this.runningState; OnPropertyChanged("runningState", before, after); } } }        public FlowStatus flowStatus
        { get { return _flowStatus; } set { if (!Equals(_flowStatus, value)) { object before = this.flowStatus; _flowStatus = value; object after = this.flowStatus; OnPropertyChanged("flowStatus", before, after); } } }        public LaserStatus laserStatus
        { get { return _laserStatus; } set { if (!Equals(_laserStatus, value)) { object before = this.laserStatus; _laserStatus = value; object after = this.laserStatus; OnPropertyChanged("laserStatus", before, after); } } }        public PhotoampStatus photoampStatus
        { get { return _photoampStatus; } set { if (!Equals(_photoampStatus, value)) { object before = this.photoampStatus; _photoampStatus = value; object after = this.photoampStatus; OnPropertyChanged("photoampStatus", before, after); } } }        public PowerStatus powerStatus
        { get { return _powerStatus; } set { if (!Equals(_powerStatus, value)) { object before = this.powerStatus; _powerStatus = value; object after = this.powerStatus; OnPropertyChanged("powerStatus", before, after); } } }        public CommStatus commStatus
        { get { return _commStatus; } set { if (!Equals(_commStatus, value)) { object before = this.commStatus; _commStatus = value; object after = this.commStatus; OnPropertyChanged("commStatus", before, after); } } }        public LinuxStatus linuxStatus
        { get { return _linuxStatus; } set { if (!Equals(_linuxStatus, value)) { object before = this.linuxStatus; _linuxStatus = value; object after = this.linuxStatus; OnPropertyChanged("linuxStatus", before, after); } } }        public InstrumentStatus instrumentStatus
        { get { return _instrumentStatus; } set { if (!Equals(_instrumentStatus, value)) { object before = this.instrumentStatus; _instrumentStatus = value; object after = this.instrumentStatus; OnPropertyChanged("instrumentStatus", before, after); } } }
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged([CallerMemberName] string propertyName = null) { PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName)); }
        protected void OnPropertyChanged(string propertyName, object before, object after) { PropertyChangedNotificationInterceptor.Intercept(this, () => OnPropertyChanged(propertyName), propertyName, before, after); }
    }
}
