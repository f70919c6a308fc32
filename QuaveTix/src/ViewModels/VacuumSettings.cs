/*
 * Bindable vacuum alarm settings: a current reading, high and low alarm limits and an enable flag.
 * Both limits are clamped to LowestLimit through HighestLimit by re-entering the setter with the
 * bound; the current reading and the flag are stored as given. The constructor assigns through the
 * setters, so its arguments are clamped and each one that differs from the default notifies.
 */
using System;

namespace QuaveTix.ViewModels
{
    [Serializable]
    public class VacuumSettings : BaseViewModel
    {
        #region Fields

        /// <summary>
        /// The lowest value either limit may take. HighestLimit below is the highest.
        /// </summary>
        private const int LowestLimit = -115000;
        private const int HighestLimit = 0;
        private int alarmHigh;
        private int alarmLow;
        private bool alarmEnabled;
        private int currentValue;

        #endregion

        #region Properties

        /// <summary>
        /// CurrentValue has no bounds, so a reading outside the alarm range is stored as is.
        /// </summary>
        public int CurrentValue
        {
            get { return currentValue; }
            set
            {
                if (currentValue == value) return;
                var before = CurrentValue;
                currentValue = value;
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
                // With these bounds, 500 becomes 0 and -200000 becomes -115000; only the call with
                // the bound stores and notifies.
                if (value < LowestLimit) AlarmHigh = (LowestLimit);
                else
                {
                    if (value > (HighestLimit)) AlarmHigh = (HighestLimit);
                    else
                    {
                        alarmHigh = (value);
                        var after = AlarmHigh;
                        OnPropertyChanged(nameof(AlarmHigh), before, after);
                    }
                }
            }
        }
        /// <summary>
        /// Nothing ties AlarmLow to AlarmHigh: AlarmLow -10 with AlarmHigh -50 is accepted.
        /// </summary>
        public int AlarmLow
        {
            get { return alarmLow; }
            set
            {
                if (alarmLow == value) return;

                var before = AlarmLow;
                if (value < LowestLimit) AlarmLow = (LowestLimit);
                else
                {
                    if (value > HighestLimit) AlarmLow = (HighestLimit);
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
            // Arguments equal to the field defaults, 0 or false, raise nothing.
            CurrentValue = current;
            AlarmHigh = alarmHigh;
            AlarmLow = alarmLow;
            AlarmEnabled = enable;
        }

        /// <summary>
        /// Leaves every value at 0 and the flag false; 0 equals HighestLimit, so both limits are
        /// already in range.
        /// </summary>
        public VacuumSettings()
        {
        }

        #endregion
    }
}
