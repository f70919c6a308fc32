/*
 * Applies FED 209E class rules: a table of particle limits per class and size, plus room-area
 * limits, sample-location counts and a minimum sample volume. These derive from the numeric class
 * and the room area. Area may be entered in ft² or m², and the location formula converts m² back
 * to ft² before computing. MinCycles is computed from MinSampleLocations, and both read the
 * current roomParam each time they are accessed, so they follow later edits to the room.
 */
using BrivaTia.v200.Concretes;
using System;
using System.Collections.Generic;
using System.Linq;

namespace QuaveTix.CleanRoomStandards
{
    public class Fed209E : CertBase
    {
        public new const string CertificationType = "FED 209E";

        public Fed209E(RoomParam roomParam, ChannelParam channelParam, SampleParam sampleParam, IEnumerable<int> locations, Calibration calibration, string model)
            : base(roomParam, channelParam, sampleParam, locations, calibration, model)
        {
            // The outer key is the class and the inner key is the particle size label. Class "1"
            // has a row but is not among the GetClassOptions choices.
            AlarmLimits = new Dictionary<string, Dictionary<string, double>>
            {
                {
                    "1", new Dictionary<string, double>
                    {
                        { "0.1", 35 },
                        { "0.2", 7.5 },
                        { "0.3", 3 },
                        { "0.5", 1 },
                    }
                },
                {
                    "10", new Dictionary<string, double>
                    {
                        { "0.1", 350 },
                        { "0.2", 75 },
                        { "0.3", 30 },
                        { "0.5", 10 },
                        { "0.7", 4.77 },
                        { "1.0", 2.18 },
                    }
                },
                {
                    "100", new Dictionary<string, double>
                    {
                        { "0.2", 750 },
                        { "0.3", 300 },
                        { "0.5", 100 },
                        { "0.7", 47.7 },
                        { "1.0", 21.8 },
                        { "3.0", 1.94 },
                    }
                },
                {
                    "1000", new Dictionary<string, double>
                    {
                        { "0.5", 1000 },
                        { "0.7", 477 },
                        { "1.0", 218 },
                        { "3.0", 19.4 },
                        { "5.0", 7 },
                    }
                },
                {
                    "10000", new Dictionary<string, double>
                    {
                        { "0.5", 10000 },
                        { "0.7", 4770 },
                        { "1.0", 2180 },
                        { "3.0", 194 },
                        { "5.0", 70 },
                    }
                },
                {
                    "100000", new Dictionary<string, double>
                    {
                        { "0.5", 100000 },
                        { "0.7", 47700 },
                        { "1.0", 21800 },
                        { "3.0", 1940 },
                        { "5.0", 700 },
                    }
                }
            };
        }

        public override string RoomType => CertificationType;

        /// <summary>
        /// Example for class 100: non-unidirectional gives 999 × √100 = 9990 ft², or 928.1 m² after
        /// conversion. Unidirectional takes the larger of 24975 and 9990, giving 24975 ft².
        /// </summary>
        public override double MaxRoomArea
        {
            get
            {
                /// Assuming the limit is the class chosen
                double maxArea = 0.0;

                // A non-numeric class leaves classvalue at 0. That gives 0 for non-unidirectional
                // airflow and 24975 ft² (or its m² equivalent) otherwise.
                int.TryParse(roomParam.classOrGrade, out int classvalue);

                if (roomParam.airflow == "non-unidirectional")
                {
                    if (roomParam.areaUnits == "m²")
                        maxArea = 999 * Math.Sqrt(classvalue) * 0.092903; // convert to m²
                    else
                        maxArea = 999 * Math.Sqrt(classvalue); // use ft²
                }
                else
                {
                    maxArea = Math.Max(24975, 999 * Math.Sqrt(classvalue));
                    // Unit conversion happens after the larger value is chosen, so the 24975 floor
                    // is always in ft².
                    maxArea = roomParam.areaUnits == "m²" ? maxArea * 0.092903 : maxArea;
                }

                // Truncates to three decimals rather than rounding.
                maxArea = Math.Floor(maxArea * 1000) / 1000;

                return maxArea;
            }
        }

        public override IEnumerable<string> GetAirflowStatusOptions => new[] { "non-unidirectional", "unidirectional" };
        public override string[] GetAllowedFlowUnits => new[] { "ft³" };
        public override IEnumerable<string> GetClassOptions => new[] { "10", "100", "1000", "10000", "100000" };
        public override IEnumerable<string> GetRoomAreaUnitsOptions => new[] { "ft²", "m²" };
        /// <summary>
        /// Example: 2 locations give ceil(2.5) = 3 cycles, and 5 or more locations give 1.
        /// </summary>
        public override int MinCycles => (int)Math.Ceiling(5.0 / MinSampleLocations);
        public override int MinSampleLocations
        {
            get
            {
                // A non-numeric class yields 0 locations.
                if (!int.TryParse(roomParam.classOrGrade, out int classValue))
                    return 0;

                var area = roomParam.area;
                if (roomParam.areaUnits == "m²")
                    area /= 0.092903; // convert to sq.ft.

                double mpl;

                // Example with 1000 ft² and class 100: unidirectional gives min(40, 100) = 40, and
                // non-unidirectional gives 1000 / 10 = 100.
                if (roomParam.airflow == "unidirectional")
                    mpl = Math.Min(area / 25, area / Math.Sqrt(classValue));
                else
                    mpl = area / Math.Sqrt(classValue);

                // At least 2 locations are always required.
                var result = Math.Max(mpl, 2);

                // A fraction above 0.001 rounds up and a smaller one rounds down, so 40.0005 gives
                // 40 and 40.2 gives 41. This absorbs floating error from the unit conversion.
                return (int)(result % 1.0 > 0.001 ? Math.Ceiling(result) : Math.Floor(result));
            }
        }

        /// <inheritdoc/>
        public override int CalculateMinRoomSamples(int locationCount) => Math.Max(locationCount, 5);

        public override IEnumerable<string> RoomStatusOptions => new[] { "as-built", "at-rest", "in-operation" };
        public override string CertTargetLimit => "ft³";
        public override Dictionary<string, Dictionary<string, double>> AlarmLimits { get; }
        /// <summary>
        /// No sample-time floor for this standard.
        /// </summary>
        protected override int SampleTimeFloor => 0;

        /// <summary>
        /// Unlike the ISO and GMP versions, there is no × 1000 factor and the floor is 0.1. For
        /// example, a limit of 100 gives 20 / 100 = 0.2.
        /// </summary>
        public override double CalculateMinSampleVolume()
        {
            var cl = CalculateConcentrationLimit();
            return Math.Max(20 / cl, 0.1);
        }
        public override string GetGradeLookup()
        {
            return roomParam.classOrGrade;
        }
    }
}
