/*
 * Holds an integer timer plus auto-lock and sampling-timeout flags. It passes each real change,
 * with its old and new values, to the shared interceptor along with a callback that raises
 * PropertyChanged.
 */
using System.ComponentModel;

namespace BrivaTia.v200.Concretes
{
    public class TimeoutParam : INotifyPropertyChanged
    {
        private int _timer;
        public int timer
        {
            get { return _timer; }
            set
            {
                // There is no range check, so zero, negative numbers and any other int are stored.
                // Only a value different from the current one notifies: setting 30 twice notifies
                // once.
                if (_timer == value)
                    return;

                object before = this.timer;
                _timer = value;
                object after = this.timer;

                this.OnPropertyChanged(nameof(timer), before, after);
            }
        }

        private bool _autoLock;
        public bool autoLock
        {
            get { return _autoLock; }
            set
            {
                if (_autoLock == value)
                    return;

                object before = this.autoLock;
                _autoLock = value;
                object after = this.autoLock;

                this.OnPropertyChanged(nameof(autoLock), before, after);
            }
        }

        private bool _samplingTimeout;
        public bool samplingTimeout
        {
            get { return _samplingTimeout; }
            set
            {
                if (_samplingTimeout == value)
                    return;

                object before = this.samplingTimeout;
                _samplingTimeout = value;
                object after = this.samplingTimeout;

                this.OnPropertyChanged(nameof(samplingTimeout), before, after);
            }
        }

        /// <summary>
        /// Marks the event's delegate field non-serialized, so listeners are not carried along when
        /// the object is binary-serialized.
        /// </summary>
        [field: System.NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged;
		protected void NotifyPropertyChanged(string propertyName) {
			PropertyChangedEventHandler handler = this.PropertyChanged;
			if (handler != null) {
				handler(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		protected void OnPropertyChanged(string propertyName, object before, object after) {
            // Listeners receive only the property name, through NotifyPropertyChanged; the old and
            // new values reach the interceptor alone.
            BrivaTia.Helper.PropertyChangedNotificationInterceptor.Intercept(
                this,
                () => this.NotifyPropertyChanged(propertyName),
                propertyName,
                before,
                after);
		}
	}
}
