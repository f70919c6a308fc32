using System;

namespace QuaveTix.ViewModels
{
    /// <summary>
    /// Holds a vacuum reading plus a high and a low alarm limit, and both limits are kept within
    /// -115000..0.
    /// </summary>
    [Serializable]
    public class VacuumSettings : BaseViewModel
    {
        #region Fields

        /// <summary>
        /// The lowest value either limit may take. MinAlarmLow below is the highest.
        /// </summary>
        private const int MaxAlarmHigh = -115000;
        private const int MinAlarmLow = 0;
        private int alarmHigh;
        private int alarmLow;
        private bool alarmEnabled;
        private int cv;

        #endregion

        #region Properties

        public int CurrentValue
        {
            get { return cv; }
            set
            {
                if (cv == value) return;
                var before = CurrentValue;
                cv = value;
                var after = CurrentValue;
                OnPropertyChanged(nameof(CurrentValue), before, after);
            }
        }
        public int AlarmHigh
        {
            get { return alarmHigh; }
            set
            {
                if (alarmHigh == value) return;

                var before = AlarmHigh;
                // Out-of-range input is replaced by the nearest bound and set again, so the event
                // reports the clamped value. For example, -200000 becomes -115000 and 5 becomes 0.
                if (value < MaxAlarmHigh) AlarmHigh = (MaxAlarmHigh);
                else
                {
                    if (value > (MinAlarmLow)) AlarmHigh = (MinAlarmLow);
                    else
                    {
                        alarmHigh = (value);
                        var after = AlarmHigh;
                        OnPropertyChanged(nameof(AlarmHigh), before, after);
                    }
                }
            }
        }
        public int AlarmLow
        {
            get { return alarmLow; }
            set
            {
                if (alarmLow == value) return;

                var before = AlarmLow;
                if (value < MaxAlarmHigh) AlarmLow = (MaxAlarmHigh);
                else
                {
                    if (value > MinAlarmLow) AlarmLow = (MinAlarmLow);
                    else
                    {
                        alarmLow = value;

                        var after = AlarmLow;
                        OnPropertyChanged(nameof(AlarmLow), before, after);
                    }
                }
            }
        }
        public bool AlarmEnabled
        {
            get { return alarmEnabled; }
            set
            {
                if (alarmEnabled == value) return;
                var before = AlarmEnabled;
                alarmEnabled = value;
                var after = AlarmEnabled;
                OnPropertyChanged(nameof(AlarmEnabled), before, after);
            }
        }

        #endregion

        #region Constructor
        /// <inheritdoc />
        public VacuumSettings(int current, int alarmHigh, int alarmLow, bool enable)
        {
            // The setters run here, so construction already clamps the limits and raises change
            // events.
            CurrentValue = current;
            AlarmHigh = alarmHigh;
            AlarmLow = alarmLow;
            AlarmEnabled = enable;
        }

        public VacuumSettings()
        {
        }

        #endregion
    }
}
