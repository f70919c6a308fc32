/*
 * Holds the editable settings of one numbered channel (enable and display flags, label, units,
 * threshold and low/high alarm values) and reports each change through OnPropertyChanged with the
 * old and new value. Every setter returns early when the new value equals the stored one, so
 * assigning the same value raises no notification. The high alarm setter is the only one that
 * filters input: it drops text that does not parse as a number and caps values above the int
 * maximum. Name is derived from ChannelId, so changing the id also announces a Name change.
 */
using System;
using Castle.Core.Internal;

namespace QuaveTix.ViewModels
{
    [Serializable]
    public class DDTPChannelViewModel : BaseViewModel
    {
        /// <summary>
        /// Upper bound for AlarmHigh; a parsed value above it is replaced by this number's text.
        /// </summary>
        private const int maxHighAlarmLimit = 2147483647;

        private string alarmHigh;

        private int channelId;
        private bool enabled;
        private string label;
        private string units;
        private string threshold;
        private bool alarmEnable;
        private string alarmLow;
        private bool display;

        public DDTPChannelViewModel()
        {
        }

        /// <summary>
        /// Assigns through the property setters, so each value that differs from the default raises
        /// its change notification, and AlarmHigh is filtered and capped as in its setter.
        /// </summary>
        public DDTPChannelViewModel(int channelId, bool enabled, string label, bool alarmEnabled, string alarmHigh)
        {
            ChannelId = channelId;
            Enabled = enabled;
            Label = label;
            AlarmEnable = alarmEnabled;
            AlarmHigh = alarmHigh;
        }

        /// <summary>
        /// Leaves ChannelId at 0, so Name reads "000" for channels built this way.
        /// </summary>
        public DDTPChannelViewModel(string label, bool enabled, bool display)
        {
            Label = label;
            Enabled = enabled;
            Display = display;
        }

        public int ChannelId
        {
            get => channelId;
            set
            {
                if (channelId == value)
                {
                    return;
                }

                // Name is read before and after the id changes so listeners get the old and new
                // padded names; Name is announced before ChannelId.
                var old = ChannelId;
                var oldName = Name;
                channelId = value;
                var newName = Name;
                OnPropertyChanged(nameof(Name), oldName, newName);
                OnPropertyChanged(nameof(ChannelId), old, ChannelId);
            }
        }

        public bool Enabled
        {
            get => enabled;
            set
            {
                if (enabled == value)
                {
                    return;
                }

                var old = Enabled;
                enabled = value;
                OnPropertyChanged(nameof(Enabled), old, Enabled);
            }
        }

        public string Label
        {
            get => label;
            set
            {
                if (string.Equals(label, value))
                {
                    return;
                }

                var old = Label;
                label = value;
                OnPropertyChanged(nameof(Label), old, Label);
            }
        }

        public string Units
        {
            get => units;
            set
            {
                if (string.Equals(units, value))
                {
                    return;
                }

                var old = Units;
                units = value;
                OnPropertyChanged(nameof(Units), old, Units);
            }
        }

        public string Threshold
        {
            get => threshold;
            set
            {
                if (string.Equals(threshold, value))
                {
                    return;
                }

                var old = Threshold;
                threshold = value;
                OnPropertyChanged(nameof(Threshold), old, Threshold);
            }
        }

        public bool AlarmEnable
        {
            get => alarmEnable;
            set
            {
                if (alarmEnable == value)
                {
                    return;
                }

                var old = AlarmEnable;
                alarmEnable = value;
                OnPropertyChanged(nameof(AlarmEnable), old, AlarmEnable);
            }
        }

        public string AlarmLow
        {
            get => alarmLow;
            set
            {
                if (string.Equals(alarmLow, value))
                {
                    return;
                }

                var old = AlarmLow;
                alarmLow = value;
                OnPropertyChanged(nameof(AlarmLow), old, AlarmLow);
            }
        }

        public string AlarmHigh
        {
            get => alarmHigh;
            set
            {
                if (string.Equals(alarmHigh, value))
                {
                    return;
                }

                double alarmHighValue;
                // Null, empty or unparseable text is dropped without a notification and the
                // previous value is kept. The limit check uses the parsed double, but the stored
                // string is the caller's original text.
                if (!value.IsNullOrEmpty() && value != alarmHigh && double.TryParse(value, out alarmHighValue))
                {
                    // Example: "3e9" parses to 3000000000, which exceeds the limit, so the setter
                    // calls itself with "2147483647"; that string parses to exactly the limit and
                    // is stored on the second pass, raising one change event.
                    if (alarmHighValue > maxHighAlarmLimit)
                    {
                        AlarmHigh = maxHighAlarmLimit.ToString();
                    }
                    else
                    {
                        var old = AlarmHigh;
                        alarmHigh = value;
                        OnPropertyChanged(nameof(AlarmHigh), old, AlarmHigh);
                    }
                }
            }
        }

        public bool Display
        {
            get => display;
            set
            {
                if (display == value)
                {
                    return;
                }

                var old = Display;
                display = value;
                OnPropertyChanged(nameof(Display), old, Display);
            }
        }

        /// <summary>
        /// Zero-padded to at least three characters: id 7 gives "007". PadLeft never truncates, so
        /// 1234 stays "1234".
        /// </summary>
        public string Name => ChannelId.ToString().PadLeft(3, '0');
    }
}
