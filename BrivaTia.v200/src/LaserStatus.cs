/*
 * Holds laser readings as doubles (current, power, supply) and flags as booleans (power, current
 * error, supply error, lifetime), raising PropertyChanged when one changes. Every setter returns
 * early on an equal value, reads the old value, stores the new one, and forwards the name with the
 * old and new values to PropertyChangedNotificationInterceptor. A callback that raises the event
 * travels with them, so whether and when the event fires is decided inside that interceptor call.
 */
using System;
using System.ComponentModel;

namespace BrivaTia.v200.Concretes
{
    // Contains the laser status for the machine
    public class LaserStatus : INotifyPropertyChanged
    {
        // Laser Current
        private double laserCurrentInternal = 0;
        public double laserCurrent
        {
            get => laserCurrentInternal;
            set
            {
                // Double comparison with ==: writing 0 over -0 is ignored because they compare
                // equal, while NaN never equals itself, so each write of NaN reaches the notifier.
                if (laserCurrentInternal == value) return;
                var before = laserCurrent;
                laserCurrentInternal = value;
                var after = laserCurrent;
                OnPropertyChanged(nameof(laserCurrent), before, after);
            }
        }

        // Laser Power
        private double laserPowerInternal = 0;
        public double laserPower
        {
            get => laserPowerInternal;
            set
            {
                if (laserPowerInternal == value) return;
                var before = laserPower;
                laserPowerInternal = value;
                var after = laserPower;
                OnPropertyChanged(nameof(laserPower), before, after);
            }
        }

        // Laser Supply
        private double laserSupplyInternal = 0;
        public double laserSupply
        {
            get => laserSupplyInternal;
            set
            {
                if (laserSupplyInternal == value) return;
                var before = laserSupply;
                laserSupplyInternal = value;
                var after = laserSupply;
                OnPropertyChanged(nameof(laserSupply), before, after);
            }
        }

        // Laser Power
        private bool powerInternal = false;
        /// <summary>
        /// This is a separate member from the double laserPower: it is a boolean, and its
        /// notifications carry the name "power".
        /// </summary>
        public bool power
        {
            get => powerInternal;
            set
            {
                if (powerInternal == value) return;
                var before = power;
                powerInternal = value;
                var after = power;
                OnPropertyChanged(nameof(power), before, after);
            }
        }

        // laser current error
        private bool currentInternal = false;
        /// <summary>
        /// Despite the similar name, this is a boolean error flag, separate from the double
        /// laserCurrent reading.
        /// </summary>
        public bool current
        {
            get => currentInternal;
            set
            {
                if (currentInternal == value) return;
                var before = current;
                currentInternal = value;
                var after = current;
                OnPropertyChanged(nameof(current), before, after);
            }
        }

        // laser supply error
        private bool supplyInternal = false;
        public bool supply
        {
            get => supplyInternal;
            set
            {
                if (supplyInternal == value) return;
                var before = supply;
                supplyInternal = value;
                var after = supply;
                OnPropertyChanged(nameof(supply), before, after);
            }
        }

        // laser lifetime
        private bool lifeInternal = false;
        public bool life
        {
            get => lifeInternal;
            set
            {
                if (lifeInternal == value) return;
                var before = life;
                lifeInternal = value;
                var after = life;
                OnPropertyChanged(nameof(life), before, after);
            }
        }


        /// <summary>
        /// The attribute targets the event's backing field, so the subscriber list is left out when
        /// the object is binary-serialized.
        /// </summary>
        [field: NonSerialized()]
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            // The handler is copied to a local so that unsubscribing between the null check and
            // the call cannot cause a null dereference; with no subscribers nothing is raised.
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void OnPropertyChanged(string propertyName, object before, object after)
        {
            // The lambda captures propertyName, so the interceptor can raise the plain event
            // without being told the name again.
            PropertyChangedNotificationInterceptor.Intercept(this,
                () => OnPropertyChanged(propertyName), propertyName,
                before, after);
        }

    }
}
