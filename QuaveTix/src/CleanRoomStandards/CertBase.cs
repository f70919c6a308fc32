/*
 * Base for certification standards that take per-grade particle limits from a lookup table, built
 * on Custom's parameter reset and validation. A subclass supplies AlarmLimits, GetGradeLookup and
 * CalculateMinSampleVolume. The grade key returned by GetGradeLookup selects one inner dictionary
 * of channel-size limits, which GetAlarmLimit, CalculateConcentrationLimit, ResetParameters and
 * ValidateChannelAlarmSettings all read. ResetParameters first moves the room settings onto
 * offered options, then lets Custom enable every channel and reset sampling, and finally switches
 * off channels that have no limit.
 */
using BrivaTia.v200.Concretes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace QuaveTix.CleanRoomStandards
{
    // Please read if you are implementing new custom certification types with user-definable parameters:
    // You should set default values to 1 in CleanRoomStandard property if left unused so as to prevent Runtime DivideByZeroException.

    // Do not set (VS Terminology: Bookmark) default values unless they are constants defined by CRT.
    // Always reference room parameters by Modbus register names.

    public abstract class CertBase : Custom
    {
        public override string CertTargetLimit
        {
            get
            {
                return "m³";
            }
        }

        /// <summary>
        /// Equal to MinCycles, so a reset sets sampleCycles to 1 unless a subclass raises
        /// MinCycles.
        /// </summary>
        public override int DefaultCycles => MinCycles;

        /// <summary>
        /// The failure keys of a particle size that fail the classification: over the limit, over
        /// it at the 95% UCL, or too few samples in the room.
        /// </summary>
        public virtual IEnumerable<string> LocationFailures => ["IsOverLimit", "IsOverLimit95Ucl", "IsNotEnoughRoomSamples"];

        /// <summary>
        /// Only litres are allowed, so Custom.ResetSample replaces any other stored sample volume
        /// unit with "L".
        /// </summary>
        public override string[] GetAllowedFlowUnits
        {
            get
            {
                return ["L"];
            }
        }

        public override string GetClassLabel
        {
            get
            {
                return (string)Application.Current.TryFindResource("Label_Class");
            }
        }

        public override IEnumerable<string> GetRoomAreaUnitsOptions
        {
            get
            {
                return ["ft²", "m²"];
            }
        }

        public override double MaxRoomArea => 0;

        public override int MinCycles => 1;

        public override double MinRoomArea => 1;

        /// <summary>
        /// Converts the subclass's minimum sample volume into seconds using the calibrated flow
        /// rate and both units, then takes at least SampleTimeFloor, which is 0 unless a subclass
        /// overrides it. ResetSample writes this value into sampleTime, and ValidateSampleSettings
        /// flags shorter times.
        /// </summary>
        public override int MinSampleTime => Math.Max(BrivaTia.Helper.Conversion.Units.GetSampleTimeFromVolume(CalculateMinSampleVolume(), calibration.FlowParam.FlowRate, sampleParam.sampleVolumeUnits, calibration.FlowParam.FlowRateUnits), SampleTimeFloor);

        public override IEnumerable<string> RoomStatusOptions
        {
            get
            {
                return ["as-built", "at-rest", "in-operation"];
            }
        }

        protected virtual int SampleTimeFloor { get; }

        /// <summary>
        /// Walks channels from the highest index down and returns the limit of the first enabled
        /// channel that has one, so the last enabled channel in label order wins. Returns NaN when
        /// the grade key is missing from AlarmLimits or no enabled channel has a limit.
        /// </summary>
        public override double CalculateConcentrationLimit()
        {
            string limit = GetGradeLookup();

            if (AlarmLimits.TryGetValue(limit, out Dictionary<string, double> alarmLimit))
            {
                for (int i = channelParam.channelMax - 1; i >= 0; i--)
                {
                    if (channelParam.channelEnable[i])
                    {
                        double? value = GetAlarmLimit(calibration.ChannelParam.ChannelLabels[i]);

                        if (value is double val)
                        {
                            return val;
                        }
                    }
                }
            }
            return double.NaN;
        }

        /// <summary>
        /// Null means no limit: the grade key is absent, the size is absent for that grade, or the
        /// lookup threw. Callers use HasValue to decide whether a channel is governed by the
        /// standard.
        /// </summary>
        public override double? GetAlarmLimit(string channelSize)
        {
            try
            {
                if (AlarmLimits.TryGetValue(GetGradeLookup(), out Dictionary<string, double> val))
                {
                    return val.TryGetValue(channelSize, out double value) ? value : null;
                }
                return null;
            }
            catch
            {
                return null;
            }
        }

        public override void ResetParameters()
        {
            if (!GetClassOptions.Contains(roomParam.classOrGrade))
            {
                // For Fed209E an unlisted class falls back to "100" rather than the first option.
                if (this is Fed209E) // Corner case 😪
                {
                    roomParam.classOrGrade = "100";
                }
                else
                    roomParam.classOrGrade = GetClassOptions.First();
            }

            if (!RoomStatusOptions.Contains(roomParam.roomStatus))
            {
                roomParam.roomStatus = RoomStatusOptions.First();
            }

            // Airflow and area units are only changed when the standard offers options; a null
            // option list leaves the stored value as it is.
            if (GetAirflowStatusOptions is not null && !GetAirflowStatusOptions.Contains(roomParam.airflow))
            {
                roomParam.airflow = GetAirflowStatusOptions.First();
            }

            if (GetRoomAreaUnitsOptions is not null && !GetRoomAreaUnitsOptions.Contains(roomParam.areaUnits))
            {
                roomParam.areaUnits = GetRoomAreaUnitsOptions.First();
            }

            double maxRoomArea = MaxRoomArea;

            if (roomParam.area > maxRoomArea)
            {
                roomParam.area = maxRoomArea;
            }

            else
            {
                double minRoomArea = MinRoomArea;

                if (roomParam.area < minRoomArea)
                {
                    roomParam.area = minRoomArea;
                }
            }

            // base.ResetParameters() resets channel check to true by default, this is a patch for it.
            // This is required as some channels are disabled by default.
            base.ResetParameters();

            // Must run after base.ResetParameters, because SelectAllChannels there turns every
            // channel on. A channel stays on only if the grade has a limit for its label and the
            // standard enables it by default.
            for (int i = this.channelParam.channelMax - 1; i >= 0; i--)
            {
                bool hasAlarmLimit = GetAlarmLimit(this.calibration.ChannelParam.ChannelLabels[i]).HasValue;
                bool enableByDefault = IsChannelEnabledByDefault(this.calibration.ChannelParam.ChannelLabels[i]);

                if (!hasAlarmLimit || !enableByDefault)
                {
                    this.channelParam.channelEnable[i] = false;
                }
            }
        }

        /// <summary>
        /// Sets a warning when any channel that has a limit is disabled, and clears it once all
        /// such channels are on. Channels without a limit can be off without a warning.
        /// </summary>
        public override void ValidateChannelAlarmSettings()
        {
            bool somethingDisabled = false;

            for (int i = this.channelParam.channelMax - 1; i >= 0; i--)
            {
                if (!this.channelParam.channelEnable[i])
                {
                    if (GetAlarmLimit(this.calibration.ChannelParam.ChannelLabels[i]).HasValue)
                    {
                        somethingDisabled = true;
                    }
                }
            }

            if (somethingDisabled)
            {
                this.validationWarnings[ValidationRules.NotAllChannelsEnable] = (string)Application.Current.TryFindResource("Message_Error_Not_All_Channels_Enable");
            }
            else
            {
                this.validationWarnings.Remove(ValidationRules.NotAllChannelsEnable);
            }
        }

        protected CertBase(RoomParam roomParam, ChannelParam channelParam, SampleParam sampleParam, IEnumerable<int> locations, Calibration calibration, string model)
            : base(roomParam, channelParam, sampleParam, locations, calibration, model)
        {
        }

        /// <summary>
        /// Maps each grade key from GetGradeLookup to a map from channel label to limit; labels are
        /// matched exactly as the calibration lists them.
        /// </summary>
        public abstract Dictionary<string, Dictionary<string, double>> AlarmLimits { get; }

        public abstract double CalculateMinSampleVolume();

        public abstract string GetGradeLookup();
    }
}
