/*
 * Groups an instrument's error sub-objects (flow, laser, photoamp, service and instrument) with
 * shutdown, low-battery, timeout and remote-mode flags, and reports each change. Every setter
 * first compares the new value with the stored one and returns early if they are equal. Otherwise
 * it reads the old value, stores the new one, and passes the name with the old and new values to
 * the interceptor overload, which is handed a callback that raises PropertyChanged with that name.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace BrivaTia.v200.Concretes
{
    public class InstrumentStatus : INotifyPropertyChanged
    {
        private FlowError _flowError;
        private LaserError _laserError;
        private PhotoampError _photoampError;
        private ServiceError _serviceError;
        private InstrumentError _instrumentError;
        private bool _shutdownStatus;
        private bool _lowBattShutdown;
        private bool _userTimeout;
        /// <summary>
        /// This field is nullable, so null is a third state distinct from false. In the setter,
        /// null.Equals(null) is true and skips notification, while going from null to false counts
        /// as a change.
        /// </summary>
        private bool? _remoteMode;
        /// <summary>
        /// The sub-object setters use the static object.Equals. LaserError, PhotoampError,
        /// ServiceError and InstrumentError define no Equals override, so for them this is a
        /// reference check: assigning a different instance with identical flags still counts as a
        /// change. A flag flipped inside a child is reported only through that child's own
        /// notification path, not here.
        /// </summary>
        public FlowError flowError
        { get { return _flowError; } set { if (!Equals(_flowError, value)) { object before = this.flowError; _flowError = value; object after = this.flowError; OnPropertyChanged("flowError", before, after); } } }        public LaserError laserError
        { get { return _laserError; } set { if (!Equals(_laserError, value)) { object before = this.laserError; _laserError = value; object after = this.laserError; OnPropertyChanged("laserError", before, after); } } }        public PhotoampError photoampError
        { get { return _photoampError; } set { if (!Equals(_photoampError, value)) { object before = this.photoampError; _photoampError = value; object after = this.photoampError; OnPropertyChanged("photoampError", before, after); } } }        public ServiceError serviceError
        { get { return _serviceError; } set { if (!Equals(_serviceError, value)) { object before = this.serviceError; _serviceError = value; object after = this.serviceError; OnPropertyChanged("serviceError", before, after); } } }        public InstrumentError instrumentError
        { get { return _instrumentError; } set { if (!Equals(_instrumentError, value)) { object before = this.instrumentError; _instrumentError = value; object after = this.instrumentError; OnPropertyChanged("instrumentError", before, after); } } }        public bool shutdownStatus
        { get { return _shutdownStatus; } set { if (!_shutdownStatus.Equals(value)) { object before = this.shutdownStatus; _shutdownStatus = value; object after = this.shutdownStatus; OnPropertyChanged("shutdownStatus", before, after); } } }        public bool lowBattShutdown
        { get { return _lowBattShutdown; } set { if (!_lowBattShutdown.Equals(value)) { object before = this.lowBattShutdown; _lowBattShutdown = value; object after = this.lowBattShutdown; OnPropertyChanged("lowBattShutdown", before, after); } } }        public bool userTimeout
        { get { return _userTimeout; } set { if (!_userTimeout.Equals(value)) { object before = this.userTimeout; _userTimeout = value; object after = this.userTimeout; OnPropertyChanged("userTimeout", before, after); } } }        public bool? remoteMode
        { get { return _remoteMode; } set { if (!_remoteMode.Equals(value)) { object before = this.remoteMode; _remoteMode = value; object after = this.remoteMode; OnPropertyChanged("remoteMode", before, after); } } }
        /// <summary>
        /// The attribute targets the compiler-generated backing field of the event, so serializers
        /// that honour NonSerialized skip the subscriber list.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged([CallerMemberName] string propertyName = null) { PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName)); }
        protected void OnPropertyChanged(string propertyName, object before, object after) { PropertyChangedNotificationInterceptor.Intercept(this, () => OnPropertyChanged(propertyName), propertyName, before, after); }
    }
}
