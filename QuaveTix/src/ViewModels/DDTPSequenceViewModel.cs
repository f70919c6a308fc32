/*
 * Holds one step of a numbered sequence, made of a location plus sample, hold and purge times, and
 * reports changes through OnPropertyChanged with old and new values. Location discards
 * out-of-range values. The three time setters clamp out-of-range values by calling themselves with
 * the nearest bound, so only an in-range value is stored or announced. Id is one more than Index
 * in the full constructor and drives the padded Name, and IsEqual compares only the four step
 * settings.
 */
using System;

namespace QuaveTix.ViewModels
{
    [Serializable]
    public class DDTPSequenceViewModel : BaseViewModel
    {
        private int location;
        private int sampleTime;
        private int holdTime;
        private int purgeTime;
        /// <summary>
        /// Upper bound for Location; the full constructor overwrites it before Location is
        /// assigned, while the parameterless one keeps 32.
        /// </summary>
        private int maxLocation = 32;
        private const int MinSampleSetting = 0;
        private const int MinSampleTime = 6;
        private const int MaxSampleTime = 86399;
        private int index;
        private int id;

        /// <summary>
        /// Order matters: Index and maxLocation are set before Location because its range check
        /// reads both. Id is index + 1, so index 0 gives Id 1 and Name "001".
        /// </summary>
        public DDTPSequenceViewModel(int index, int location, int sampleTime, int holdTime, int purgeTime, int maxLocation = 32)
        {
            Index = index;
            Id = index + 1;
            this.maxLocation = maxLocation;
            Location = location;
            SampleTime = sampleTime;
            HoldTime = holdTime;
            PurgeTime = purgeTime;
        }

        public DDTPSequenceViewModel()
        {
        }

        public int Index
        {
            get => index;
            set
            {
                if (index == value) { return; }

                var oldIndex = Index;
                index = value;
                OnPropertyChanged(nameof(Index), oldIndex, Index);
            }
        }

        public int Id
        {
            get => id;
            set
            {
                if (id == value)
                {
                    return;
                }

                var oldId = Id;
                var oldName = Name;
                id = value;
                var newName = Name;
                OnPropertyChanged(nameof(Name), oldName, newName);
                OnPropertyChanged(nameof(Id), oldId, Id);
            }
        }

        public int Location
        {
            get => location;
            set
            {
                if (location == value)
                {
                    return;
                }

                // The first step needs a location from 1 to maxLocation. Later steps may also use 0.
                var minLocation = Index == 0 ? 1 : 0;

                // A value outside the range is ignored without notification, leaving the old
                // location. The range is checked only here, so a later change to Index does not
                // recheck the stored location.
                var old = Location;
                if (value >= minLocation && value <= maxLocation)
                {
                    location = value;
                    OnPropertyChanged(nameof(Location), old, Location);
                }
            }
        }

        public int SampleTime
        {
            get => sampleTime;
            set
            {
                var old = SampleTime;
                if (value != sampleTime)
                {
                    // Example: 100000 is above the limit, so the setter reassigns 86399; that
                    // inner call stores it and raises the single change event, or returns at once
                    // if 86399 is already stored. A value of 3 is likewise raised to 6.
                    if (value > MaxSampleTime)
                    {
                        SampleTime = MaxSampleTime;
                    }
                    else if (value < MinSampleTime)
                    {
                        SampleTime = MinSampleTime;
                    }
                    else
                    {
                        sampleTime = value;
                        OnPropertyChanged(nameof(SampleTime), old, SampleTime);
                    }
                }
            }
        }

        public int HoldTime
        {
            get => holdTime;
            set
            {
                var old = HoldTime;
                if (value != holdTime)
                {
                    // Hold and purge time share the upper limit with sample time but may go down
                    // to 0.
                    if (value > MaxSampleTime)
                    {
                        HoldTime = MaxSampleTime;
                    }
                    else if (value < MinSampleSetting)
                    {
                        HoldTime = MinSampleSetting;
                    }
                    else
                    {
                        holdTime = value;
                        OnPropertyChanged(nameof(HoldTime), old, HoldTime);
                    }
                }
            }
        }

        public int PurgeTime
        {
            get => purgeTime;
            set
            {
                var old = PurgeTime;
                if (value != purgeTime)
                {
                    if (value > MaxSampleTime)
                    {
                        PurgeTime = MaxSampleTime;
                    }
                    else if (value < MinSampleSetting)
                    {
                        PurgeTime = MinSampleSetting;
                    }
                    else
                    {
                        purgeTime = value;
                        OnPropertyChanged(nameof(PurgeTime), old, PurgeTime);
                    }
                }
            }
        }

        /// <summary>
        /// Built from Id, not Index, and zero-padded to at least three characters.
        /// </summary>
        public string Name => Id.ToString().PadLeft(3, '0');

        /// <summary>
        /// Compares location and the three times only; Index, Id and the location limit are
        /// ignored. seq must not be null, since its properties are read directly.
        /// </summary>
        public bool IsEqual(DDTPSequenceViewModel seq)
        {
            if (seq.Location != Location
             || seq.SampleTime != SampleTime
             || seq.HoldTime != HoldTime
             || seq.PurgeTime != PurgeTime)
            {
                return false;
            }

            return true;
        }
    }
}
