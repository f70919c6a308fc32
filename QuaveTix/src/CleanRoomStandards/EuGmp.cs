/*
 * Applies EU GMP grade limits on top of the ISO 14644-1:2015 rules it inherits, replacing that
 * class's table with one keyed by grade and, for B and C, room status.
 * GetGradeLookupWithRoomStatus turns grade and status into the table key, and GetAlarmLimit reads
 * one channel size from that row. CalculateConcentrationLimit takes the limit of the highest-index
 * enabled channel that has one. CalculateMinSampleVolume derives a volume from that limit. Grade D
 * offers only the at-rest status, and channel toggling is off for every size.
 */
using BrivaTia.v200.Concretes;
using System;
using System.Collections.Generic;
using System.Linq;

namespace QuaveTix.CleanRoomStandards
{
    public class EuGmp : Iso146441_2015
    {
        public new const string CertificationType = "EU GMP";

        public EuGmp(RoomParam roomParam, ChannelParam channelParam, SampleParam sampleParam, IEnumerable<int> locations, Calibration calibration, string model)
            : base(roomParam, channelParam, sampleParam, locations, calibration, model)
        {
            // The outer key is "A", "D", or B or C with "-IO" for in-operation and "-AR"
            // otherwise. The inner key is a channel size label, matched against
            // calibration.ChannelParam.ChannelLabels.
            AlarmLimits = new Dictionary<string, Dictionary<string, double>>
            {
                { "A", new Dictionary<string, double>
                    {
                        { "0.5", 3520 },
                        { "5.0", 20 }
                    }
                },
                { "B-IO", new Dictionary<string, double>
                    {
                        { "0.5", 352000 },
                        { "5.0", 2900 }
                    }
                },
                { "B-AR", new Dictionary<string, double>
                    {
                        { "0.5", 3520 },
                        { "5.0", 29 }
                    }
                },
                { "C-IO", new Dictionary<string, double>
                    {
                        { "0.5", 3520000 },
                        { "5.0", 29000 }
                    }
                },
                { "C-AR", new Dictionary<string, double>
                    {
                        { "0.5", 352000 },
                        { "5.0", 2900 }
                    }
                },
                { "D", new Dictionary<string, double>
                    {
                        { "0.5", 3520000 },
                        { "5.0", 29000 }
                    }
                }
            };
        }

        public override string RoomType => CertificationType;
        public override string GetClassLabel => (string)System.Windows.Application.Current.TryFindResource("Label_Grade");
        public override IEnumerable<string> GetClassOptions => new string[] { "A", "B", "C", "D" };

        /// <summary>
        /// Choosing grade D limits the status to at-rest. Every other grade offers both statuses.
        /// </summary>
        public override IEnumerable<string> RoomStatusOptions => roomParam.classOrGrade == "D" ? new[] { "at-rest" } : new[] { "at-rest", "in-operation" };

        public override Dictionary<string, Dictionary<string, double>> AlarmLimits { get; }
        protected override int SampleTimeFloor => 60;

        /// <summary>
        /// Example: a limit of 20 gives 20 / 20 × 1000 = 1000. A limit of 3520000 gives about
        /// 0.0057, so the floor of 2 applies. A NaN limit stays NaN, because Math.Max returns NaN
        /// when either argument is NaN.
        /// </summary>
        public override double CalculateMinSampleVolume()
        {
            var cl = CalculateConcentrationLimit();
            return Math.Max(20 / cl * 1000, 2);
        }

        public override double CalculateConcentrationLimit()
        {
            var grade = GetGradeLookupWithRoomStatus();
            // The row found here only gates the loop. Each channel's value is read again through
            // GetAlarmLimit.
            if (AlarmLimits.TryGetValue(grade, out var lookup))
            {
                /// Start at end of the reversed 
                /// channel list as cert uses max channel alarm
                for (int i = channelParam.channelMax - 1; i >= 0; i--)
                {
                    // Walks from channelMax − 1 down to 0. If the highest enabled channel's label
                    // is missing from the row, the next lower enabled channel is tried.
                    if (channelParam.channelEnable[i])
                    {
                        var limit = GetAlarmLimit(calibration.ChannelParam.ChannelLabels[i]);
                        if (limit != null)
                            return limit.Value;
                    }
                }
            }
            // NaN when the grade key has no row or no enabled channel has a limit in it.
            return double.NaN;
        }

        public override double? GetAlarmLimit(string channelSize)
        {
            try
            {
                // Null for an unknown grade key and for a size missing from the row. The catch
                // turns any exception into null as well.
                if (AlarmLimits.TryGetValue(GetGradeLookupWithRoomStatus(), out var lookup))
                    return lookup.TryGetValue(channelSize, out double result) ? result : (double?)null;
                return default;
            }
            catch { return default; }
        }

        public override bool IsChannelToggleEnabled(string channelSize)
        {
            return false;
        }

        /// <summary>
        /// Returns the bare grade, without the status suffix the alarm table needs.
        /// </summary>
        public override string GetGradeLookup()
        {
            return roomParam.classOrGrade;
        }

        /// <summary>
        /// Examples: "B" with "in-operation" gives "B-IO", and "C" with any other status, null
        /// included, gives "C-AR". "A" and "D" ignore status. A grade outside the table, such as
        /// "E", gives "E-AR", which has no row.
        /// </summary>
        public string GetGradeLookupWithRoomStatus()
        {
            var classOrGrade = roomParam.classOrGrade;
            if (classOrGrade is "A" or "D")
                return classOrGrade;
            return classOrGrade + (roomParam.roomStatus == "in-operation" ? "-IO" : "-AR");
        }
    }
}
