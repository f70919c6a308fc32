using BrivaTia.v200.Concretes;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace QuaveTix.ViewModels
{
    /// <summary>
    /// Describes the necessary interface for ChannelSettings below or ChannelControlSettings
    /// </summary>
    public interface ICustomChannelSettings
    {
        /// <summary>
        /// Gets labels for enabled channels only
        /// </summary>
        ObservableCollection<string> ChannelLabels { get; }

        /// <summary>
        /// Gets the enable channel flag per channel
        /// </summary>
        IList<bool> ChannelIsToggleEnabled { get; }

        /// <summary>
        /// Channel parameters of the instrument that labels and enable flags are taken from.
        /// </summary>
        ChannelParam ChannelParam { get; }

        /// <summary>
        /// Alarm parameters for the measurement channels.
        /// </summary>
        AlarmParam AlarmParam { get; }

        /// <summary>
        /// Alarm parameters for the environmental sensors, kept apart from the channel alarms.
        /// </summary>
        AlarmParam EnvironmentalAlarmParam { get; }

        /// <summary>
        /// Gets units labels for enabled channels only
        /// </summary>
        string AlertUnits { get; }

        /// <summary>
        /// Gets sample time
        /// </summary>
        int SampleTime { get; }

        /// <summary>
        /// Gets the calibration
        /// </summary>
        Calibration Calibration { get; }
    }
}
