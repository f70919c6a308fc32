/*
 * Holds an enable flag, a list of per-channel booleans and an alert-units string, and reports
 * changes to them to PropertyChanged listeners. Each setter returns early when the new value
 * equals the old one. Otherwise it records the before and after values and routes them through
 * OnPropertyChanged to the shared interceptor, which is handed a callback that raises the event.
 */
using System.ComponentModel;
using System.Collections.ObjectModel;

namespace BrivaTia.v200.Concretes
{
    public class ChannelParamGlobal : INotifyPropertyChanged
    {

        private bool _enable;
        public bool enable
        {
            get { return _enable; }
            set
            {
                if (_enable == value)
                    return;

                object before = this.enable;
                _enable = value;
                object after = this.enable;

                this.OnPropertyChanged(nameof(enable), before, after);
            }
        }
        /// <summary>
        /// Replacing the list with another instance notifies even when the contents match, because
        /// Equals here compares collection references. Adding or changing entries in the list
        /// raises no PropertyChanged from this class. The list stays null until assigned.
        /// </summary>
        private ObservableCollection<bool> _globalChannels;
        public ObservableCollection<bool> globalChannels
        {
            get { return _globalChannels; }
            set
            {
                if (Equals(_globalChannels, value))
                    return;

                object before = this.globalChannels;
                _globalChannels = value;
                object after = this.globalChannels;

                this.OnPropertyChanged(nameof(globalChannels), before, after);
            }
        }

        private string _alertUnits;
        public string alertUnits
        {
            get { return _alertUnits; }
            set
            {
                // The comparison is ordinal and case-sensitive. Two nulls count as equal, so
                // clearing an already-null value does nothing.
                if (string.Equals(_alertUnits, value))
                    return;

                object before = this.alertUnits;
                _alertUnits = value;
                object after = this.alertUnits;

                this.OnPropertyChanged(nameof(alertUnits), before, after);
            }
        }

        [field: System.NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged;
		protected void NotifyPropertyChanged(string propertyName) {
			PropertyChangedEventHandler handler = this.PropertyChanged;
			if (handler != null) {
				handler(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		protected void OnPropertyChanged(string propertyName, object before, object after) {
            BrivaTia.Helper.PropertyChangedNotificationInterceptor.Intercept(
                this,
                () => this.NotifyPropertyChanged(propertyName),
                propertyName,
                before,
                after);
		}
	}
}
