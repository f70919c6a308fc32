/*
 * Two data-contract classes hold a device's status flags and firmware strings as observable
 * properties. Each setter compares the incoming value with the stored one and raises
 * PropertyChanged only when the value really changes, with event args taken from
 * PropertyChangeArgs. Each Copy pushes another instance's values through these same setters, so
 * copying notifies only for the properties that differ. The DataMember names are short keys, so
 * the serialized form uses those keys rather than the property names.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace BrivaTia.Communication.Concretes
{
    [DataContract]
    public class AutoDiscoveryStatus : INotifyPropertyChanged
    {
        private bool alarmStatus;
        private bool flowStatus;
        private bool laserStatus;
        private string runningStatus;
        private bool sensorStatus;
        /// <summary>
        /// Nullable, so null is a third state distinct from false and true.
        /// </summary>
        private bool? usersEnabled;

        [DataMember(Name = "A")]
        public bool AlarmStatus {
            get => alarmStatus;
            set 
            {
                if (alarmStatus == value)
                    return;

                alarmStatus = value;
                this.OnPropertyChanged(PropertyChangeArgs.AlarmStatus);
            }
        }

        [DataMember(Name = "F")]
        public bool FlowStatus {
            get => flowStatus;
            set 
            {
                if (flowStatus == value)
                    return;

                flowStatus = value;
                this.OnPropertyChanged(PropertyChangeArgs.FlowStatus);
            }
        }

        [DataMember(Name = "L")]
        public bool LaserStatus {
            get => laserStatus;
            set 
            {
                if (laserStatus == value)
                    return;

                laserStatus = value;
                this.OnPropertyChanged(PropertyChangeArgs.LaserStatus);
            }
        }

        [DataMember(Name = "RS")]
        public string RunningStatus
        {
            get => runningStatus;
            set
            {
                // Ordinal comparison treats null and null as equal but null and "" as different,
                // so replacing null with "" still raises the event.
                if (string.Equals(runningStatus, value, StringComparison.Ordinal))
                    return;

                runningStatus = value;
                this.OnPropertyChanged(PropertyChangeArgs.RunningStatus);
            }
        }

        [DataMember(Name = "S")]
        public bool SensorStatus {
            get => sensorStatus;
            set
            {
                if (sensorStatus == value)
                    return;

                sensorStatus = value;
                this.OnPropertyChanged(PropertyChangeArgs.SensorStatus);
            }
        }

        [DataMember(Name = "UE")]
        public bool? UsersEnabled {
            get => usersEnabled;
            set
            {
                // Lifted equality on bool?: null == null returns early, while null versus false
                // counts as a change and notifies.
                if (usersEnabled == value)
                    return;

                usersEnabled = value;
                this.OnPropertyChanged(PropertyChangeArgs.UsersEnabled);
            }
        }

        /// <summary>
        /// A null currentStatus throws at the first property read. Assignments run in this order,
        /// so listeners see events as Flow, Laser, Sensor, Alarm, Running, UsersEnabled. For
        /// example, if only LaserStatus and UsersEnabled differ, exactly two events fire, Laser
        /// first.
        /// </summary>
        public void Copy(AutoDiscoveryStatus currentStatus)
        {
            this.FlowStatus = currentStatus.FlowStatus;
            this.LaserStatus = currentStatus.LaserStatus;
            this.SensorStatus = currentStatus.SensorStatus;
            this.AlarmStatus = currentStatus.AlarmStatus;
            this.RunningStatus = currentStatus.RunningStatus;
            this.UsersEnabled = currentStatus.UsersEnabled;
        }

        /// <summary>
        /// The attribute targets the compiler-generated delegate field, so subscriber lists stay
        /// out of formatter-based serialization; it has no DataMember, so the data-contract form
        /// leaves it out as well.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(PropertyChangedEventArgs eventArgs)
        {
            // With no subscribers this is a no-op. Otherwise handlers run synchronously inside the
            // setter that changed the value.
            PropertyChanged?.Invoke(this, eventArgs);
        }
    }

    [DataContract]
    public class AutoDiscoveryFirmware : INotifyPropertyChanged
    {
        private string mean;
        private string main;

        [DataMember(Name = "ME")]
        public string Mean
        {
            get => mean;
            set
            {
                if (string.Equals(mean, value, StringComparison.Ordinal))
                    return;

                mean = value;
                this.OnPropertyChanged(PropertyChangeArgs.Mean);
            }
        }

        [DataMember(Name = "MA")]
        public string Main
        {
            get => main;
            set
            {
                if (string.Equals(main, value, StringComparison.Ordinal))
                    return;

                main = value;
                this.OnPropertyChanged(PropertyChangeArgs.Main);
            }
        }

        /// <summary>
        /// A null firmware throws on the first read. Mean is assigned before Main, which fixes the
        /// order of their change events.
        /// </summary>
        public void Copy(AutoDiscoveryFirmware firmware)
        {
            this.Mean = firmware.Mean;
            this.Main = firmware.Main;
        }

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(PropertyChangedEventArgs eventArgs)
        {
            PropertyChanged?.Invoke(this, eventArgs);
        }
    }
}
