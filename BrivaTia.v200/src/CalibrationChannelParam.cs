/*
 * Holds a calibration channel's settings as data-contract properties that report changes: a
 * channel maximum, per-channel labels and thresholds, and a password enable flag, value and
 * channel. Each setter ignores a value equal to the current one. Otherwise it stores the value and
 * passes the property name, with the old and new values, to the three-argument OnPropertyChanged.
 * That overload hands them to PropertyChangedNotificationInterceptor along with a callback that
 * raises PropertyChanged, so listeners hear of a change only through the interceptor.
 */
using System;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace BrivaTia.v200.Concretes
{
    [DataContract]
    public class CalibrationChannelParam :
        INotifyPropertyChanged
    {
        private int _ChannelMax;
        [DataMember(Name = "channelMax")]
        public int ChannelMax
        {
            get => _ChannelMax;
            set
            {
                // An equal value returns before any notification, so setting 8 when ChannelMax is
                // already 8 raises nothing. A change from 8 to 16 sends ChannelMax, 8 and 16 to
                // the interceptor.
                if (_ChannelMax == value)
                {
                    return;
                }
                var before = ChannelMax;
                _ChannelMax = value;
                var after = ChannelMax;
                OnPropertyChanged(nameof(ChannelMax), before, after);
            }
        }

        private ObservableCollection<string> _ChannelLabels;
        [DataMember(Name = "channelLabels")]
        public ObservableCollection<string> ChannelLabels
        {
            get => _ChannelLabels;
            set
            {
                // Equals on two ObservableCollection instances compares references. Assigning a
                // different collection with the same items still notifies, and adding or removing
                // items in the current collection never passes through this setter.
                if (Equals(_ChannelLabels, value))
                {
                    return;
                }
                var before = ChannelLabels;
                _ChannelLabels = value;
                var after = ChannelLabels;
                OnPropertyChanged(nameof(ChannelLabels), before, after);
            }
        }

        /// <summary>
        /// The thresholds are held in a collection separate from ChannelLabels, and nothing here
        /// keeps the two the same length.
        /// </summary>
        private ObservableCollection<int> _ChannelThreshold;
        [DataMember(Name = "channelThreshold")]
        public ObservableCollection<int> ChannelThreshold
        {
            get => _ChannelThreshold;
            set
            {
                if (Equals(_ChannelThreshold, value))
                {
                    return;
                }
                var before = ChannelThreshold;
                _ChannelThreshold = value;
                var after = ChannelThreshold;
                OnPropertyChanged(nameof(ChannelThreshold), before, after);
            }
        }

        private bool _PwdEnable;
        [DataMember(Name = "pwdEnable")]
        public bool PwdEnable
        {
            get => _PwdEnable;
            set
            {
                if (_PwdEnable == value)
                {
                    return;
                }
                var before = PwdEnable;
                _PwdEnable = value;
                var after = PwdEnable;
                OnPropertyChanged(nameof(PwdEnable), before, after);
            }
        }

        private int _PwdValue;
        [DataMember(Name = "pwdValue")]
        public int PwdValue
        {
            get => _PwdValue;
            set
            {
                if (_PwdValue == value)
                {
                    return;
                }
                var before = PwdValue;
                _PwdValue = value;
                var after = PwdValue;
                OnPropertyChanged(nameof(PwdValue), before, after);
            }
        }

        private int _PwdChannel;
        [DataMember(Name = "pwdChannel")]
        public int PwdChannel
        {
            get => _PwdChannel;
            set
            {
                if (_PwdChannel == value)
                {
                    return;
                }
                var before = PwdChannel;
                _PwdChannel = value;
                var after = PwdChannel;
                OnPropertyChanged(nameof(PwdChannel), before, after);
            }
        }

        /// <summary>
        /// The attribute applies to the event's backing delegate field, which keeps subscribers out
        /// of serializers that honour NonSerialized.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged([CallerMemberName] string propertyName = "") => this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

        protected void OnPropertyChanged(string propertyName, object before, object after)
        {
            PropertyChangedNotificationInterceptor.Intercept(this, () => OnPropertyChanged(propertyName), propertyName, before, after);
        }
    }
}
