/*
 * Holds per-channel particle limits as parallel observable collections: enable flags and integer
 * thresholds for low and high warnings and alarms, plus per-channel enable flags, alongside a
 * single channelMax count. Each setter stores a value only when it differs from the current one,
 * then raises PropertyChanged with a shared args object from PropertyChangeArgs. Bound views
 * therefore refresh once per real change. Nothing ties the collections' lengths to each other or
 * to channelMax. Recipe.CreateNewEmptyRecipe fills every list with eight entries and sets
 * channelMax to 6.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace BrivaTia.v101.Concretes
{
    /// <summary> Particle Parameters Values </summary>
    public class ParticleParam : INotifyPropertyChanged
    {
        /// <summary>
        /// All collection fields start as null and stay so until a setter or JSON deserialization
        /// assigns them, so callers must check before indexing.
        /// </summary>
        private ObservableCollection<bool> _alarmHighEnable = default;
        private ObservableCollection<int> _alarmHighThreshold = default;
        private ObservableCollection<bool> _alarmLowEnable = default;
        private ObservableCollection<int> _alarmLowThreshold = default;
        private ObservableCollection<bool> _channelEnable = default;
        private int _channelMax = default;
        private ObservableCollection<bool> _warningHighEnable = default;
        private ObservableCollection<int> _warningHighThreshold = default;
        private ObservableCollection<bool> _warningLowEnable = default;
        private ObservableCollection<int> _warningLowThreshold = default;

        /// <summary> Alarm High Enable </summary>
        public ObservableCollection<bool> alarmHighEnable
        {
            get => _alarmHighEnable;
            set
            {
                // Equals on two ObservableCollection instances is reference equality. Assigning a
                // new collection with identical contents still notifies. Changing items inside the
                // current collection raises only that collection's CollectionChanged, not this
                // PropertyChanged.
                if (Equals(_alarmHighEnable, value)) return;
                _alarmHighEnable = value;
                OnPropertyChanged(PropertyChangeArgs.alarmHighEnable);
            }
        }
        /// <summary> Alarm High Threshold </summary>
        public ObservableCollection<int> alarmHighThreshold
        {
            get => _alarmHighThreshold;
            set
            {
                if (Equals(_alarmHighThreshold, value)) return;
                _alarmHighThreshold = value;
                OnPropertyChanged(PropertyChangeArgs.alarmHighThreshold);
            }
        }
        /// <summary> Alarm Low Enable </summary>
        public ObservableCollection<bool> alarmLowEnable
        {
            get => _alarmLowEnable;
            set
            {
                if (Equals(_alarmLowEnable, value)) return;
                _alarmLowEnable = value;
                OnPropertyChanged(PropertyChangeArgs.alarmLowEnable);
            }
        }
        /// <summary> Alarm Low Threshold </summary>
        public ObservableCollection<int> alarmLowThreshold
        {
            get => _alarmLowThreshold;
            set
            {
                if (Equals(_alarmLowThreshold, value)) return;
                _alarmLowThreshold = value;
                OnPropertyChanged(PropertyChangeArgs.alarmLowThreshold);
            }
        }
        /// <summary> Channel Enable </summary>
        public ObservableCollection<bool> channelEnable
        {
            get => _channelEnable;
            set
            {
                if (Equals(_channelEnable, value)) return;
                _channelEnable = value;
                OnPropertyChanged(PropertyChangeArgs.channelEnable);
            }
        }
        /// <summary> Channel Max Setting </summary>
        public int channelMax
        {
            get => _channelMax;
            set
            {
                // Plain value comparison: writing the same count again stores nothing and raises
                // nothing.
                if (_channelMax == value) return;
                _channelMax = value;
                OnPropertyChanged(PropertyChangeArgs.channelMax);
            }
        }
        /// <summary> Warning High Enable </summary>
        public ObservableCollection<bool> warningHighEnable
        {
            get => _warningHighEnable;
            set
            {
                if (Equals(_warningHighEnable, value)) return;
                _warningHighEnable = value;
                OnPropertyChanged(PropertyChangeArgs.warningHighEnable);
            }
        }
        /// <summary> Warning High Threshold </summary>
        public ObservableCollection<int> warningHighThreshold
        {
            get => _warningHighThreshold;
            set
            {
                if (Equals(_warningHighThreshold, value)) return;
                _warningHighThreshold = value;
                OnPropertyChanged(PropertyChangeArgs.warningHighThreshold);
            }
        }
        /// <summary> Warning Low Enable </summary>
        public ObservableCollection<bool> warningLowEnable
        {
            get => _warningLowEnable;
            set
            {
                if (Equals(_warningLowEnable, value)) return;
                _warningLowEnable = value;
                OnPropertyChanged(PropertyChangeArgs.warningLowEnable);
            }
        }
        /// <summary> Warning Low Threshold </summary>
        public ObservableCollection<int> warningLowThreshold
        {
            get => _warningLowThreshold;
            set
            {
                if (Equals(_warningLowThreshold, value)) return;
                _warningLowThreshold = value;
                OnPropertyChanged(PropertyChangeArgs.warningLowThreshold);
            }
        }

        /// <summary>
        /// The field: target puts NonSerialized on the hidden backing field of the event, so
        /// serializers that honor that attribute skip the subscriber list.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The null-conditional call makes this do nothing when no handler is attached, for example
        /// while an initializer or JSON deserialization is still filling the object.
        /// </summary>
        protected void OnPropertyChanged(PropertyChangedEventArgs eventArgs)
        {
            PropertyChanged?.Invoke(this, eventArgs);
        }
    }
}
