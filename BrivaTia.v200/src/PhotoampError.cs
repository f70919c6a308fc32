/*
 * Holds photoamp fault flags: a combined all flag plus background and supply. Each setter skips
 * unchanged values and otherwise hands the property name with old and new values to the
 * interceptor, whose callback raises PropertyChanged.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace BrivaTia.v200.Concretes
{
    public class PhotoampError : INotifyPropertyChanged
    {
        private bool _all;
        private bool _photoampBackground;
        private bool _photoampSupply;
        /// <summary>
        /// As in the laser flags, all is a separate field. Its setter neither reads nor writes
        /// photoampBackground or photoampSupply, so keeping them consistent is the caller's job.
        /// </summary>
        public bool all
        { get { return _all; } set { if (!_all.Equals(value)) { object before = this.all; _all = value; object after = this.all; OnPropertyChanged("all", before, after); } } }        public bool photoampBackground
        { get { return _photoampBackground; } set { if (!_photoampBackground.Equals(value)) { object before = this.photoampBackground; _photoampBackground = value; object after = this.photoampBackground; OnPropertyChanged("photoampBackground", before, after); } } }        public bool photoampSupply
        { get { return _photoampSupply; } set { if (!_photoampSupply.Equals(value)) { object before = this.photoampSupply; _photoampSupply = value; object after = this.photoampSupply; OnPropertyChanged("photoampSupply", before, after); } } }
        /// <summary>
        /// NonSerialized applies to the event's backing field, keeping handlers out of serializers
        /// that honour it.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged([CallerMemberName] string propertyName = null) { PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName)); }
        protected void OnPropertyChanged(string propertyName, object before, object after) { PropertyChangedNotificationInterceptor.Intercept(this, () => OnPropertyChanged(propertyName), propertyName, before, after); }
    }
}
