/*
 * Represents one weekday as a toggle over a shared ScheduleDay collection. IsEnabled reads true
 * while the collection contains the day, and setting it removes or inserts that entry, so the
 * change lands directly in the collection the caller passed in. DisplayText is looked up once, at
 * construction, from application resources keyed by the day's name.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using BrivaTia.v200.Concretes;

namespace QuaveTix.ViewModels.Schedule
{
    public class ScheduleDayViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Shared with the schedule and the other day view models; this class only removes or
        /// inserts its own Day.
        /// </summary>
        private readonly ObservableCollection<ScheduleDay> days;
        private string displayText;

        public ScheduleDayViewModel(ScheduleDay day, ObservableCollection<ScheduleDay> days)
        {
            Day = day;
            this.days = days;

            // TryFindResource returns null when no resource has this key, which leaves DisplayText
            // null.
            DisplayText = (string) System.Windows.Application.Current.TryFindResource(Day.ToString());
        }

        public string DisplayText
        {
            get
            {
                return displayText;
            }
            set
            {
                if (string.Equals(displayText, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                var before = DisplayText;

                displayText = value;

                var after = DisplayText;

                OnPropertyChanged(nameof(DisplayText), before, after);
            }
        }

        public bool IsEnabled
        {
            get
            {
                // Enabled state is not stored; it is recomputed by testing every element with
                // Equals on each read.
                return days.Count(d => d.Equals(Day)) > 0;
            }
            set
            {
                if(IsEnabled == value)
                {
                    return;
                }

                var before = IsEnabled;

                // Disabling removes the first element equal to Day.
                if(!value && IsEnabled)
                {
                    try
                    {
                        days.Remove(days.First(d => d.Equals(Day)));
                    }
                    catch
                    {
                    }
                }
                else if(value && !IsEnabled)
                {
                    // Scans for the first element greater than Day and inserts before it, or
                    // appends once i reaches Count, so an ascending list stays ascending. With
                    // days holding A and C where A < Day < C, i = 0 fails, i = 1 matches and Day
                    // lands between them; an empty list inserts at index 0.
                    for (var i = 0; i <= days.Count; i++)
                    {
                        if (i == days.Count || Day < days[i])
                        {
                            days.Insert(i, Day);
                            break;
                        }
                    }
                }

                var after = IsEnabled;

                OnPropertyChanged(nameof(IsEnabled), before, after);
            }
        }

        public ScheduleDay Day { get; }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void OnPropertyChanged(string propertyName, object before, object after)
        {
            // Notification goes through PropertyChangedNotificationInterceptor.Intercept with the
            // old and new values; RaisePropertyChanged is handed over as the action that actually
            // raises PropertyChanged.
            PropertyChangedNotificationInterceptor.Intercept(this, () => RaisePropertyChanged(propertyName), propertyName, before, after);
        }
    }
}
