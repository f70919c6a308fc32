/*
 * Holds laser fault flags: a combined all flag plus current, power, supply and life. Each setter
 * follows the same pattern. Equal values are ignored; otherwise the old value is captured, the
 * field is updated, and the name with old and new values goes to the interceptor together with a
 * callback that raises PropertyChanged.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace BrivaTia.v200.Concretes
{
    public class LaserError : INotifyPropertyChanged
    {
        private bool _all;
        private bool _laserCurrent;
        private bool _laserPower;
        private bool _laserSupply;
        private bool _laserLife;
        /// <summary>
        /// all is stored independently. Nothing here derives it from the other four flags or pushes
        /// it to them, so setting laserPower to true leaves all false unless all is assigned too.
        /// </summary>
        public bool all
        { get { return _all; } set { if (!_all.Equals(value)) { object before = this.all; _all = value; object after = this.all; OnPropertyChanged("all", before, after); } } }        public bool laserCurrent
        { get { return _laserCurrent; } set { if (!_laserCurrent.Equals(value)) { object before = this.laserCurrent; _laserCurrent = value; object after = this.laserCurrent; OnPropertyChanged("laserCurrent", before, after); } } }        public bool laserPower
        { get { return _laserPower; } set { if (!_laserPower.Equals(value)) { object before = this.laserPower; _laserPower = value; object after = this.laserPower; OnPropertyChanged("laserPower", before, after); } } }        public bool laserSupply
        { get { return _laserSupply; } set { if (!_laserSupply.Equals(value)) { object before = this.laserSupply; _laserSupply = value; object after = this.laserSupply; OnPropertyChanged("laserSupply", before, after); } } }        public bool laserLife
        { get { return _laserLife; } set { if (!_laserLife.Equals(value)) { object before = this.laserLife; _laserLife = value; object after = this.laserLife; OnPropertyChanged("laserLife", before, after); } } }
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged([CallerMemberName] string propertyName = null) { PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName)); }
        /// <summary>
        /// Before and after arrive as boxed bools. For example, setting laserLife from false to
        /// true passes "laserLife", false, true; setting it to true again sends nothing.
        /// </summary>
        protected void OnPropertyChanged(string propertyName, object before, object after) { PropertyChangedNotificationInterceptor.Intercept(this, () => OnPropertyChanged(propertyName), propertyName, before, after); }
    }
}
