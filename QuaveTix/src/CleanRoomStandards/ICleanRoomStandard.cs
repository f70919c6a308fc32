/*
 * Describes a clean-room standard: the option lists, units, limits and defaults it offers,
 * per-channel-size alarm and toggle rules, and methods that reset and validate parameters and
 * sample settings.
 */
namespace QuaveTix.CleanRoomStandards
{
    using System.Collections.Generic;

    public interface ICleanRoomStandard
    {
        IEnumerable<string> GetAirflowStatusOptions { get; }
        string[] GetAllowedFlowUnits { get; }
        string GetClassLabel { get; }
        IEnumerable<string> GetClassOptions { get; }
        IEnumerable<string> GetRoomAreaUnitsOptions { get; }
        int MaxSampleTime { get; }
        double MaxRoomArea { get; }
        double MinRoomArea { get; }
        int MinCycles { get; }
        int DefaultCycles { get; }
        int MinSampleTime { get; }
        int MinSampleLocations { get; }
        /// <summary>
        /// Returns the minimum sample count for a room with the given number of locations.
        /// </summary>
        int CalculateMinRoomSamples(int locationCount);
        IEnumerable<string> RoomStatusOptions { get; }
        /// <summary>
        /// Error and warning message texts are keyed by ValidationRules value.
        /// </summary>
        Dictionary<ValidationRules, string> ValidationErrors { get; }
        Dictionary<ValidationRules, string> ValidationWarnings { get; }
        string CertTargetLimit { get; }
        /// <summary>
        /// Nullable, so a channel size can come back with no alarm limit.
        /// </summary>
        double? GetAlarmLimit(string channelSize);
        bool IsAlarmLimitEditable(string channelSize);
        bool IsChannelToggleEnabled(string channelSize);
        bool IsChannelEnabledByDefault(string channelSize);
        void ResetParameters();
        void ResetSample();
        void Validate();
        void ValidateSampleSettings();
    }
}
