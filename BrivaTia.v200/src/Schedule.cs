/*
 * Models a schedule as a start and an end DailySchedule, each pairing a collection of ScheduleDay
 * entries with an integer time. Both classes use the same change pattern: setters skip unchanged
 * values and send the name and the old and new values to the shared interceptor, with a callback
 * that raises PropertyChanged. The constructors assign through the setters, so a freshly built
 * Schedule has two separate DailySchedule objects, each with its own empty days collection.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace BrivaTia.v200.Concretes
{
    public class DailySchedule : INotifyPropertyChanged
    {

        private ObservableCollection<ScheduleDay> _days;
        public ObservableCollection<ScheduleDay> days
        {
            get { return _days; }
            set
            {
                // The collection is compared by reference, so editing entries in place does not go
                // through this setter and does not notify from here.
                if (Equals(_days, value))
                    return;

                object before = this.days;
                _days = value;
                object after = this.days;

                this.OnPropertyChanged(nameof(days), before, after);
            }
        }

        private int _time;
        public int time
        {
            get { return _time; }
            set
            {
                if (_time == value)
                    return;

                object before = this.time;
                _time = value;
                object after = this.time;

                this.OnPropertyChanged(nameof(time), before, after);
            }
        }

        public DailySchedule() {
            // This goes through the setter. _days is still null at this point, so the new
            // collection differs and OnPropertyChanged runs during construction with before set to
            // null, while no handler can be attached yet.
            this.days = new ObservableCollection<ScheduleDay>();
            // _time is already 0, so the setter returns early and no notification is made; the
            // line only states the starting value.
            this.time = 0;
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

    public class Schedule : INotifyPropertyChanged
    {
        private DailySchedule _start;
        public DailySchedule start
        {
            get { return _start; }
            set
            {
                // DailySchedule does not override Equals, so this compares references: assigning a
                // different instance with identical contents still notifies.
                if (Equals(_start, value))
                    return;

                object before = this.start;
                _start = value;
                object after = this.start;

                this.OnPropertyChanged(nameof(start), before, after);
            }
        }

        private DailySchedule _end;
        public DailySchedule end
        {
            get { return _end; }
            set
            {
                if (Equals(_end, value))
                    return;

                object before = this.end;
                _end = value;
                object after = this.end;

                this.OnPropertyChanged(nameof(end), before, after);
            }
        }

        public Schedule() {
            // Each end gets its own DailySchedule, so adding days to start does not change the
            // days collection of end.
            this.start = new DailySchedule();
            this.end = new DailySchedule();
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
