/*
 * Holds a laser's readings as doubles on a data contract that reports changes: power, current and
 * supply, each with high and low companions, a life reading with a high companion, and a reference
 * value. Each setter compares with == and returns early when the values are equal. Otherwise it
 * stores the value and passes the name with the old and new values to the three-argument
 * OnPropertyChanged. That overload routes them through PropertyChangedNotificationInterceptor with
 * a callback that raises PropertyChanged.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace BrivaTia.v200.Concretes
{
    [DataContract]
    public class LaserParam :
        INotifyPropertyChanged
    {
        private double _LaserPower;
        [DataMember(Name = "laserPower")]
        public double LaserPower
        {
            get => _LaserPower;
            set
            {
                // Double == treats NaN as unequal to itself, so assigning NaN while the value is
                // already NaN notifies every time. 0.0 and -0.0 compare equal, so switching
                // between them is silent.
                if (_LaserPower == value)
                {
                    return;
                }
                var before = LaserPower;
                _LaserPower = value;
                var after = LaserPower;
                OnPropertyChanged(nameof(LaserPower), before, after);
            }
        }

        private double _LaserPowerHigh;
        [DataMember(Name = "laserPowerHigh")]
        public double LaserPowerHigh
        {
            get => _LaserPowerHigh;
            set
            {
                // No setter compares a value with its High or Low companion. For example,
                // LaserPowerHigh may be set below LaserPowerLow, and both values are stored and
                // reported.
                if (_LaserPowerHigh == value)
                {
                    return;
                }
                var before = LaserPowerHigh;
                _LaserPowerHigh = value;
                var after = LaserPowerHigh;
                OnPropertyChanged(nameof(LaserPowerHigh), before, after);
            }
        }

        private double _LaserPowerLow;
        [DataMember(Name = "laserPowerLow")]
        public double LaserPowerLow
        {
            get => _LaserPowerLow;
            set
            {
                if (_LaserPowerLow == value)
                {
                    return;
                }
                // before is read through the getter ahead of the write and after once the write is
                // done. For a change from 2.5 to 3.0, the interceptor therefore sees 2.5 then 3.0.
                var before = LaserPowerLow;
                _LaserPowerLow = value;
                var after = LaserPowerLow;
                OnPropertyChanged(nameof(LaserPowerLow), before, after);
            }
        }

        private double _LaserCurrent;
        [DataMember(Name = "laserCurrent")]
        public double LaserCurrent
        {
            get => _LaserCurrent;
            set
            {
                // Exact equality applies, so a result computed as 0.1 + 0.2 assigned over a stored
                // 0.3 counts as a change.
                if (_LaserCurrent == value)
                {
                    return;
                }
                var before = LaserCurrent;
                _LaserCurrent = value;
                var after = LaserCurrent;
                OnPropertyChanged(nameof(LaserCurrent), before, after);
            }
        }

        private double _LaserCurrentHigh;
        [DataMember(Name = "laserCurrentHigh")]
        public double LaserCurrentHigh
        {
            get => _LaserCurrentHigh;
            set
            {
                if (_LaserCurrentHigh == value)
                {
                    return;
                }
                var before = LaserCurrentHigh;
                _LaserCurrentHigh = value;
                var after = LaserCurrentHigh;
                OnPropertyChanged(nameof(LaserCurrentHigh), before, after);
            }
        }

        private double _LaserCurrentLow;
        [DataMember(Name = "laserCurrentLow")]
        public double LaserCurrentLow
        {
            get => _LaserCurrentLow;
            set
            {
                if (_LaserCurrentLow == value)
                {
                    return;
                }
                var before = LaserCurrentLow;
                _LaserCurrentLow = value;
                var after = LaserCurrentLow;
                OnPropertyChanged(nameof(LaserCurrentLow), before, after);
            }
        }

        /// <summary>
        /// Backing fields start at 0.0, so assigning 0.0 first raises nothing.
        /// </summary>
        private double _LaserSupply;
        [DataMember(Name = "laserSupply")]
        public double LaserSupply
        {
            get => _LaserSupply;
            set
            {
                if (_LaserSupply == value)
                {
                    return;
                }
                var before = LaserSupply;
                _LaserSupply = value;
                var after = LaserSupply;
                OnPropertyChanged(nameof(LaserSupply), before, after);
            }
        }

        private double _LaserSupplyHigh;
        [DataMember(Name = "laserSupplyHigh")]
        public double LaserSupplyHigh
        {
            get => _LaserSupplyHigh;
            set
            {
                // Each notification stands alone; setting LaserSupplyHigh and then LaserSupplyLow
                // gives two separate interceptor calls, never one combined change.
                if (_LaserSupplyHigh == value)
                {
                    return;
                }
                var before = LaserSupplyHigh;
                _LaserSupplyHigh = value;
                var after = LaserSupplyHigh;
                OnPropertyChanged(nameof(LaserSupplyHigh), before, after);
            }
        }

        private double _LaserSupplyLow;
        [DataMember(Name = "laserSupplyLow")]
        public double LaserSupplyLow
        {
            get => _LaserSupplyLow;
            set
            {
                if (_LaserSupplyLow == value)
                {
                    return;
                }
                var before = LaserSupplyLow;
                _LaserSupplyLow = value;
                var after = LaserSupplyLow;
                OnPropertyChanged(nameof(LaserSupplyLow), before, after);
            }
        }

        private double _LaserReference;
        [DataMember(Name = "laserReference")]
        public double LaserReference
        {
            get => _LaserReference;
            set 
            { 
                // As in the other setters, writing the current value again sends nothing to the
                // interceptor.
                if (_LaserReference == value)
                {
                    return;
                }
                var before = LaserReference;
                _LaserReference = value;
                var after = LaserReference;
                OnPropertyChanged(nameof(LaserReference), before, after);
            }
        }

        /// <summary>
        /// LaserLife is paired only with LaserLifeHigh; there is no low-bound property for it.
        /// </summary>
        private double _LaserLife;
        [DataMember(Name = "laserLife")]
        public double LaserLife
        {
            get => _LaserLife;
            set 
            {
                if (_LaserLife == value)
                {
                    return;
                }
                var before = LaserLife;
                _LaserLife = value;
                var after = LaserLife;
                OnPropertyChanged(nameof(LaserLife), before, after);
            }
        }

        private double _LaserLifeHigh;
        [DataMember(Name = "laserLifeHigh")]
        public double LaserLifeHigh
        {
            get => _LaserLifeHigh;
            set 
            {
                if (_LaserLifeHigh == value)
                {
                    return;
                }
                var before = LaserLifeHigh;
                _LaserLifeHigh = value;
                var after = LaserLifeHigh;
                OnPropertyChanged(nameof(LaserLifeHigh), before, after);
            }
        }

        /// <summary>
        /// The attribute targets the compiler-generated delegate field, so handlers are not carried
        /// by serializers that honour NonSerialized. The data contract serializer skips the event
        /// anyway, since it has no DataMember.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// This overload raises PropertyChanged directly and is the callback the interceptor
        /// receives.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = "") => this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

        protected void OnPropertyChanged(string propertyName, object before, object after)
        {
            // The lambda captures propertyName, so the interceptor can run it later and still
            // raise the right name. Whether it runs at all is up to the interceptor.
            PropertyChangedNotificationInterceptor.Intercept(this, () => OnPropertyChanged(propertyName), propertyName, before, after);
        }
    }
}
