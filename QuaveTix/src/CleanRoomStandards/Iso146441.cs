/*
 * Applies ISO 14644-1:1999 class rules: per-class particle limits, a maximum room area,
 * sample-location counts and a minimum sample volume. Area entered in ft² is converted to m²
 * first. The location count is the rounded-up square root of that area, and a single location
 * demands three cycles. When the instrument model contains "z50", class 2 is left out of the
 * options. Iso146441_2015 derives from this class and replaces most of these members.
 */
using BrivaTia.v200.Concretes;
using System;
using System.Collections.Generic;
using System.Linq;

namespace QuaveTix.CleanRoomStandards
{
    public class Iso146441 : CertBase
    {
        public new const string CertificationType = "ISO 14644-1: 1999";

        public Iso146441(RoomParam roomParam, ChannelParam channelParam, SampleParam sampleParam, IEnumerable<int> locations, Calibration calibration, string model)
            : base(roomParam, channelParam, sampleParam, locations, calibration, model)
        {
            // The outer key is the class and the inner key is the particle size label. Class "1"
            // has a row but is never offered by GetClassOptions.
            AlarmLimits = new Dictionary<string, Dictionary<string, double>>() {
                {
                    "1", new Dictionary<string, double>
                    {
                        { "0.1", 10 },
                        { "0.2", 2 },
                    }
                },
                {
                    "2", new Dictionary<string, double>
                    {
                        { "0.1", 100 },
                        { "0.2", 24 },
                        { "0.3", 10 },
                        { "0.5", 4 },
                    }
                },
                {
                    "3", new Dictionary<string, double>
                    {
                        { "0.1", 1000 },
                        { "0.2", 237 },
                        { "0.3", 102 },
                        { "0.5", 35 },
                        { "1.0", 8 },
                    }
                },
                {
                    "4", new Dictionary<string, double>
                    {
                        { "0.1", 10000 },
                        { "0.2", 2370 },
                        { "0.3", 1020 },
                        { "0.5", 352 },
                        { "1.0", 83 },
                    }
                },
                {
                    "5", new Dictionary<string, double>
                    {
                        { "0.1", 100000 },
                        { "0.2", 23700 },
                        { "0.3", 10200 },
                        { "0.5", 3520 },
                        { "1.0", 832 },
                        { "5.0", 29 },
                    }
                },
                {
                    "6", new Dictionary<string, double>
                    {
                        { "0.1", 1000000 },
                        { "0.2", 237000 },
                        { "0.3", 102000 },
                        { "0.5", 35200 },
                        { "1.0", 8320 },
                        { "5.0", 293 },
                    }
                },
                {
                    "7", new Dictionary<string, double>
                    {
                        { "0.5", 352000 },
                        { "1.0", 83200 },
                        { "5.0", 2930 },
                    }
                },
                {
                    "8", new Dictionary<string, double>
                    {
                        { "0.5", 3520000 },
                        { "1.0", 832000 },
                        { "5.0", 29300 },
                    }
                },
                {
                    "9", new Dictionary<string, double>
                    {
                        { "0.5", 35200000 },
                        { "1.0", 8320000 },
                        { "5.0", 293000 },
                    }
                }
            };
        }

        public override string RoomType => CertificationType;

        /// <summary>
        /// A case-insensitive substring check. A null model falls through to the full list.
        /// </summary>
        public override IEnumerable<string> GetClassOptions => instrumentModel?.ToLowerInvariant().Contains("z50") ?? false
                                                                    ? new string[] { "3", "4", "5", "6", "7", "8", "9" }
                                                                    : new string[] { "2", "3", "4", "5", "6", "7", "8", "9" };
        /// <summary>
        /// Example: a 1 m² room needs 1 location and so 3 cycles, while any room needing more
        /// locations needs 1 cycle.
        /// </summary>
        public override int MinCycles => MinSampleLocations == 1 ? 3 : 1;

        public override double MaxRoomArea
        {
            get
            {
                /// meter has 999,000 counts max level. Using limit of 999k
                double maxArea = 998001;
                // Only "ft²" is converted, to about 10.74 million ft². Any other units value, null
                // included, keeps the figure in m².
                switch (roomParam.areaUnits)
                {
                    case "ft²":
                        maxArea /= 0.092903;
                        break;
                    default:
                        break;
                }

                // Truncates to three decimals rather than rounding.
                maxArea = Math.Floor(maxArea * 1000) / 1000;

                return maxArea;
            }
        }

        public override int MinSampleLocations
        {
            get
            {
                // Any units other than "ft²" are taken as m².
                var area = roomParam.area;
                if (roomParam.areaUnits == "ft²")
                    area *= 0.092903;

                // Example: 50 m² gives √50 ≈ 7.071, so 8 locations, and 1000 ft² becomes 92.903
                // m², giving 10. Rounding to three decimals before Ceiling stops tiny floating
                // excess over a perfect square from adding a location. Any area under 1 m²,
                // including 0, gives 1.
                return (int)Math.Ceiling(Math.Round(Math.Max(Math.Sqrt(area), 1), 3));
            }
        }

        /// <inheritdoc/>
        public override int CalculateMinRoomSamples(int locationCount) => locationCount > 1 ? locationCount : 3;
        public override Dictionary<string, Dictionary<string, double>> AlarmLimits { get; }

        /// <summary>
        ///     Sample time floor value.
        /// </summary>
        protected override int SampleTimeFloor => 60;

        /// <summary>
        /// Example: a limit of 3520 gives 20 / 3520 × 1000 ≈ 5.68. Any result below 2 is raised to
        /// 2.
        /// </summary>
        public override double CalculateMinSampleVolume()
        {
            var cl = CalculateConcentrationLimit();
            return Math.Max(20 / cl * 1000, 2);
        }

        /// <summary>
        /// Returns the class unchanged for table lookups.
        /// </summary>
        public override string GetGradeLookup()
        {
            return roomParam.classOrGrade;
        }
    }
}
