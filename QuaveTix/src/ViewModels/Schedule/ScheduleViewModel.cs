/*
 * Adapts a BrivaTia Schedule for editing. The constructor fills in any missing start or end block
 * and day collection, then builds seven ScheduleDayViewModel toggles, Monday to Sunday, that all
 * share schedule.start.days. Toggling a day therefore edits the schedule's own start-day
 * collection, while StartTime and EndTime read and write the start and end time fields directly.
 * Each setter skips unchanged values and otherwise passes its before and after values to
 * OnPropertyChanged.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using BrivaTia.v200.Concretes;

namespace QuaveTix.ViewModels.Schedule
{
    public class ScheduleViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Held by reference, so every edit goes straight into the caller's schedule object.
        /// </summary>
        private readonly BrivaTia.v200.Concretes.Schedule schedule;
        private ObservableCollection<ScheduleDayViewModel> startDays;

        public ScheduleViewModel(BrivaTia.v200.Concretes.Schedule schedule)
        {
            // Missing pieces are created on the passed-in schedule itself, so the caller's object
            // gains them too; afterwards start, end and both days collections are non-null, which
            // the getters below rely on when they dereference them.
            if (schedule.start == null)
            {
                schedule.start = new DailySchedule();
            }

            if (schedule.end == null)
            {
                schedule.end = new DailySchedule();
            }

            if (schedule.start.days == null)
            {
                schedule.start.days = new ObservableCollection<ScheduleDay>();
            }

            if (schedule.end.days == null)
            {
                schedule.end.days = new ObservableCollection<ScheduleDay>();
            }

            // Must be assigned before StartDays is built, because ScheduleStartDays reads this
            // field and would otherwise dereference null.
            this.schedule = schedule;

            // Every toggle receives the same collection, so enabling Tuesday inserts Tuesday into
            // schedule.start.days in sorted position.
            StartDays = new ObservableCollection<ScheduleDayViewModel>
            {
                new ScheduleDayViewModel(ScheduleDay.Monday, ScheduleStartDays),
                new ScheduleDayViewModel(ScheduleDay.Tuesday, ScheduleStartDays),
                new ScheduleDayViewModel(ScheduleDay.Wednesday, ScheduleStartDays),
                new ScheduleDayViewModel(ScheduleDay.Thursday, ScheduleStartDays),
                new ScheduleDayViewModel(ScheduleDay.Friday, ScheduleStartDays),
                new ScheduleDayViewModel(ScheduleDay.Saturday, ScheduleStartDays),
                new ScheduleDayViewModel(ScheduleDay.Sunday, ScheduleStartDays)
            };
        }

        public ObservableCollection<ScheduleDay> ScheduleStartDays
        {
            get
            {
                return schedule.start.days;
            }
        }

        public int StartTime
        {
            get
            {
                // Returned as the raw stored integer with no unit conversion, unlike EndTime.
                return schedule.start.time;
            }
            set
            {
                if (StartTime == value)
                {
                    return;
                }

                var before = StartTime;

                schedule.start.time = value;

                var after = StartTime;

                OnPropertyChanged(nameof(StartTime), before, after);
            }
        }

        /// <summary>
        /// End days get no toggle view models here; the collection is exposed as is.
        /// </summary>
        public ObservableCollection<ScheduleDay> ScheduleEndDays
        {
            get
            {
                return schedule.end.days;
            }
        }

        public TimeSpan EndTime
        {
            get
            {
                // The stored integer is read as seconds: 5400 becomes a TimeSpan of 1 hour 30
                // minutes.
                return new TimeSpan(0, 0, 0, schedule.end.time);
            }
            set
            {
                if (EndTime == value)
                {
                    return;
                }

                var before = EndTime;

                // The cast truncates TotalSeconds toward zero, so 90.7 seconds is stored as 90;
                // because such a value never equals the whole-second EndTime, it always passes the
                // equality check and is written and notified.
                schedule.end.time = (int) value.TotalSeconds;

                var after = EndTime;

                OnPropertyChanged(nameof(EndTime), before, after);
            }
        }

        public ObservableCollection<ScheduleDayViewModel> StartDays
        {
            get
            {
                return startDays;
            }
            protected set
            {
                // ObservableCollection does not override Equals, so this is a reference
                // comparison: assigning the same instance is a no-op.
                if (Equals(startDays, value))
                {
                    return;
                }

                var before = StartDays;

                startDays = value;

                var after = StartDays;

                OnPropertyChanged(nameof(StartDays), before, after);
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void OnPropertyChanged(string propertyName, object before, object after)
        {
            // Routes through PropertyChangedNotificationInterceptor.Intercept with old and new
            // values; RaisePropertyChanged is the action that fires the event.
            PropertyChangedNotificationInterceptor.Intercept(this, () => RaisePropertyChanged(propertyName), propertyName, before, after);
        }
    }
}
