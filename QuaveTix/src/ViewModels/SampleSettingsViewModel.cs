/*
 * Holds the timing of a sample sequence: sample, hold, delay and purge times plus a cycle count.
 * Sample time is clamped to MinSampleTime through MaxSampleSetting, and hold, delay and purge to
 * MinSampleSetting through MaxSampleSetting; cycles are not limited. Clamping works by re-entering
 * the same setter with the bound, so each accepted value notifies once.
 */
using System;

namespace QuaveTix.ViewModels
{
    [Serializable]
    public class SampleSettingsViewModel : BaseViewModel
    {
        #region Fields

        /// <summary>
        /// Default bounds: 0 below hold, delay and purge, 1 below sample time, and 86399 above all
        /// four.
        /// </summary>
        private int minSampleSetting;
        private int maxSampleSetting = 86399;
        private int minSampleTime = 1;
        private int sampleTime;
        private int holdTime;
        private int delayTime;
        private int purgeTime;
        private int cycles;

        #endregion

        #region Properties

        /// <summary>
        /// MaxSampleSetting is set first, so the times are clamped against maxSampleTime. For
        /// example, sampleTime 100000 with maxSampleTime 600 leaves SampleTime at 600.
        /// </summary>
        public SampleSettingsViewModel(int sampleTime, int holdTime, int delay, int cycles, int purgeTime = 0, int maxSampleTime = 86399)
        {
            MaxSampleSetting = maxSampleTime;
            SampleTime = sampleTime;
            HoldTime = holdTime;
            DelayTime = delay;
            Cycles = cycles;
            PurgeTime = purgeTime;
        }

        /// <inheritdoc />
        public SampleSettingsViewModel() { }

        /// <summary>
        /// Cycles takes any int, zero and negatives included.
        /// </summary>
        public int Cycles
        {
            get { return cycles; }
            set
            {
                if (cycles == value) return;
                var before = Cycles;
                cycles = value;
                var after = Cycles;
                OnPropertyChanged(nameof(Cycles), before, after);
            }
        }
        /// <summary>
        /// MinSampleTime and MinSampleSetting are plain values: setting them checks nothing against
        /// MaxSampleSetting.
        /// </summary>
        public int MinSampleTime
        {
            get { return minSampleTime; }
            set
            {
                if (minSampleTime == value) return;

                var before = MinSampleTime;
                minSampleTime = value;
                var after = MinSampleTime;
                OnPropertyChanged(nameof(MinSampleTime), before, after);
            }
        }
        public int SampleTime
        {
            get { return sampleTime; }
            set
            {
                // before is read ahead of the equality check but used only when a value is stored.
                var before = SampleTime;
                // Because of this check, assigning 0 to a new parameterless instance leaves
                // SampleTime at 0, below MinSampleTime.
                if (value == sampleTime) return;
                // Each bound re-enters this setter, so MinSampleTime must not exceed
                // MaxSampleSetting; with the defaults, 100000 re-enters as 86399 and 0 as 1, and
                // only that second call notifies.
                if (value > MaxSampleSetting) SampleTime = MaxSampleSetting;
                else
                {
                    if (value < MinSampleTime) SampleTime = MinSampleTime;
                    else
                    {
                        sampleTime = value;
                        var after = SampleTime;
                        OnPropertyChanged(nameof(SampleTime), before, after);
                    }
                }
            }
        }
        public int HoldTime
        {
            get { return holdTime; }
            set
            {
                var before = HoldTime;
                if (value == holdTime) return;
                // Hold, delay and purge share this rule with MinSampleSetting as the lower bound:
                // with the defaults, -5 becomes 0 and 90000 becomes 86399.
                if (value > MaxSampleSetting) HoldTime = MaxSampleSetting;
                else
                {
                    if (value < MinSampleSetting) HoldTime = MinSampleSetting;
                    else
                    {
                        holdTime = value;
                        var after = HoldTime;
                        OnPropertyChanged(nameof(HoldTime), before, after);
                    }
                }
            }
        }
        public int DelayTime
        {
            get { return delayTime; }
            set
            {
                var before = DelayTime;
                if (value == delayTime) return;
                if (value > MaxSampleSetting) DelayTime = MaxSampleSetting;
                else
                {
                    if (value < MinSampleSetting) DelayTime = MinSampleSetting;
                    else
                    {
                        delayTime = value;
                        var after = DelayTime;
                        OnPropertyChanged(nameof(DelayTime), before, after);
                    }
                }
            }
        }
        public int PurgeTime
        {
            get { return purgeTime; }
            set
            {
                var before = PurgeTime;
                if (value == purgeTime) return;
                if (value > MaxSampleSetting) PurgeTime = MaxSampleSetting;
                else
                {
                    if (value < MinSampleSetting) PurgeTime = MinSampleSetting;
                    else
                    {
                        purgeTime = value;
                        var after = PurgeTime;
                        OnPropertyChanged(nameof(PurgeTime), before, after);
                    }
                }
            }
        }

        /// <summary>
        /// Raising this above a stored HoldTime leaves HoldTime below it; for example HoldTime 3
        /// stays 3 after MinSampleSetting becomes 5.
        /// </summary>
        public int MinSampleSetting
        {
            get { return minSampleSetting; }
            set
            {
                if (minSampleSetting == value) return;

                var before = MinSampleSetting;
                minSampleSetting = value;
                var after = MinSampleSetting;
                OnPropertyChanged(nameof(MinSampleSetting), before, after);
            }
        }
        /// <summary>
        /// Lowering this does not shrink stored times: SampleTime 600 stays 600 after
        /// MaxSampleSetting becomes 300; only the next assignment is clamped.
        /// </summary>
        public int MaxSampleSetting
        {
            get { return maxSampleSetting; }
            set
            {
                if (maxSampleSetting == value) return;

                var before = MaxSampleSetting;
                maxSampleSetting = value;
                var after = MaxSampleSetting;
                OnPropertyChanged(nameof(MaxSampleSetting), before, after);
            }
        }
        #endregion
    }
}
