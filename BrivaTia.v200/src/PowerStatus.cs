/*
 * Holds power state: an AC-present error flag, a battery count, and string collections for fuel,
 * time to charge, time to discharge, charge cycles and temperature. Each setter skips an equal
 * value and passes the name with its old and new values to PropertyChangedNotificationInterceptor,
 * along with a callback that raises PropertyChanged. The collection properties notify only when
 * the collection object itself is replaced; edits to an existing collection show up only through
 * its own CollectionChanged event.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;

namespace BrivaTia.v200.Concretes
{
    // contains the power status
    public class PowerStatus : INotifyPropertyChanged
    {
        // AC present error
        private bool acPresentInternal = false;
        public bool acPresent
        {
            get => acPresentInternal;
            set
            {
                if (acPresentInternal == value) return;
                var before = acPresent;
                acPresentInternal = value;
                var after = acPresent;
                OnPropertyChanged(nameof(acPresent), before, after);
            }
        }

        // count of batteries
        private double batteryCountInternal = 0;
        public double batteryCount
        {
            get => batteryCountInternal;
            set
            {
                if (batteryCountInternal == value) return;
                var before = batteryCount;
                batteryCountInternal = value;
                var after = batteryCount;
                OnPropertyChanged(nameof(batteryCount), before, after);
            }
        }

        // Battery Fuel
        private ObservableCollection<string> batteryFuelInternal;
        public ObservableCollection<string> batteryFuel
        {
            get => batteryFuelInternal;
            set
            {
                // Because ObservableCollection does not override Equals, object.Equals falls back
                // to reference equality: assigning a new collection with the same strings still
                // notifies, reassigning the same instance does not, and null over null is skipped.
                if (Equals(batteryFuelInternal, value)) return;
                // before is the replaced collection object itself, not a copy of its strings.
                var before = batteryFuel;
                batteryFuelInternal = value;
                var after = batteryFuel;
                OnPropertyChanged(nameof(batteryFuel), before, after);
            }
        }

        // Time until battery is charged
        private ObservableCollection<string> batteryTimeToChargeInternal;
        public ObservableCollection<string> batteryTimeToCharge
        {
            get => batteryTimeToChargeInternal;
            set
            {
                if (Equals(batteryTimeToChargeInternal, value)) return;
                var before = batteryTimeToCharge;
                batteryTimeToChargeInternal = value;
                var after = batteryTimeToCharge;
                OnPropertyChanged(nameof(batteryTimeToCharge), before, after);
            }
        }

        // Time until battery is discharge
        private ObservableCollection<string> batteryTimeToDischargeInternal;
        public ObservableCollection<string> batteryTimeToDischarge
        {
            get => batteryTimeToDischargeInternal;
            set
            {
                if (Equals(batteryTimeToDischargeInternal, value)) return;
                var before = batteryTimeToDischarge;
                batteryTimeToDischargeInternal = value;
                var after = batteryTimeToDischarge;
                OnPropertyChanged(nameof(batteryTimeToDischarge), before, after);
            }
        }

        // number of charge cycles on the batteries
        private ObservableCollection<string> batteryChargeCyclesInternal;
        public ObservableCollection<string> batteryChargeCycles
        {
            get => batteryChargeCyclesInternal;
            set
            {
                if (Equals(batteryChargeCyclesInternal, value)) return;
                var before = batteryChargeCycles;
                batteryChargeCyclesInternal = value;
                var after = batteryChargeCycles;
                OnPropertyChanged(nameof(batteryChargeCycles), before, after);
            }
        }

        // The Battery temperature
        private ObservableCollection<string> batteryTemperatureInternal;
        public ObservableCollection<string> batteryTemperature
        {
            get => batteryTemperatureInternal;
            set
            {
                if (Equals(batteryTemperatureInternal, value)) return;
                var before = batteryTemperature;
                batteryTemperatureInternal = value;
                var after = batteryTemperature;
                OnPropertyChanged(nameof(batteryTemperature), before, after);
            }
        }

        /// <summary>
        /// Targets the compiler-generated backing field so subscriber delegates are excluded from
        /// binary serialization.
        /// </summary>
        [field: NonSerialized()]
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            // The local copy guards against the delegate becoming null between the check and the
            // invocation.
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void OnPropertyChanged(string propertyName, object before, object after)
        {
            // Setters reach the one-argument raiser only through the callback passed here.
            PropertyChangedNotificationInterceptor.Intercept(this,
                () => OnPropertyChanged(propertyName), propertyName,
                before, after);
        }
    }
}
