/*
 * Applies ISO 14644-1:2015 rules on top of the 1999 class. It swaps in a table with half-class
 * steps and requires a single cycle. It also caps the room area at a fixed size and reads
 * sample-location counts from an area table instead of a square root. Classes 8.5 and 9 allow only
 * in-operation status. EuGmp derives from this class and replaces the table again.
 */
using BrivaTia.v200.Concretes;
using System;
using System.Collections.Generic;
using System.Linq;

namespace QuaveTix.CleanRoomStandards
{
    public class Iso146441_2015 : Iso146441
    {
        public new const string CertificationType = "ISO 14644-1: 2015";

        public Iso146441_2015(RoomParam roomParam, ChannelParam channelParam, SampleParam sampleParam, IEnumerable<int> locations, Calibration calibration, string model)
            : base(roomParam, channelParam, sampleParam, locations, calibration, model)
        {
            // Adds half-class rows. Classes "1" and "1.5" have rows but are not offered by
            // GetClassOptions.
            AlarmLimits = new Dictionary<string, Dictionary<string, double>>() {
                {
                    "1", new Dictionary<string, double>
                    {
                        { "0.1", 10 },
                    }
                },
                {
                    "1.5", new Dictionary<string, double>
                    {
                        { "0.1", 32 },
                    }
                },
                {
                    "2", new Dictionary<string, double>
                    {
                        { "0.1", 100 },
                        { "0.2", 24 },
                        { "0.3", 10 },
                    }
                },
                {
                    "2.5", new Dictionary<string, double>
                    {
                        { "0.1", 316 },
                        { "0.2", 75 },
                        { "0.3", 32 },
                    }
                },
                {
                    "3", new Dictionary<string, double>
                    {
                        { "0.1", 1000 },
                        { "0.2", 237 },
                        { "0.3", 102 },
                        { "0.5", 35 },
                    }
                },
                {
                    "3.5", new Dictionary<string, double>
                    {
                        { "0.1", 3160 },
                        { "0.2", 748 },
                        { "0.3", 322 },
                        { "0.5", 111 },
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
                    "4.5", new Dictionary<string, double>
                    {
                        { "0.1", 31600 },
                        { "0.2", 7480 },
                        { "0.3", 3220 },
                        { "0.5", 1110 },
                        { "1.0", 263 },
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
                    }
                },
                {
                    "5.5", new Dictionary<string, double>
                    {
                        { "0.1", 316000 },
                        { "0.2", 74800 },
                        { "0.3", 32200 },
                        { "0.5", 11100 },
                        { "1.0", 2630 },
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
                    "6.5", new Dictionary<string, double>
                    {
                        { "0.1", 3160000 },
                        { "0.2", 748000 },
                        { "0.3", 322000 },
                        { "0.5", 111000 },
                        { "1.0", 26300 },
                        { "5.0", 925 },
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
                    "7.5", new Dictionary<string, double>
                    {
                        { "0.5", 1110000 },
                        { "1.0", 263000 },
                        { "5.0", 9250 },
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
                    "8.5", new Dictionary<string, double>
                    {
                        { "0.5", 11100000 },
                        { "1.0", 2630000 },
                        { "5.0", 92500 },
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
        /// Always one cycle, whatever the location count.
        /// </summary>
        public override int MinCycles => 1;

        /// <summary>
        /// Classes 9 and 8.5 allow only in-operation. Every other class keeps the inherited
        /// options.
        /// </summary>
        public override IEnumerable<string> RoomStatusOptions => roomParam.classOrGrade == "9" || roomParam.classOrGrade == "8.5"
                                                                    ? new[] { "in-operation" }
                                                                    : base.RoomStatusOptions;

        /// <summary>
        /// Same "z50" check as the 1999 class; here it drops classes 2 and 2.5.
        /// </summary>
        public override IEnumerable<string> GetClassOptions => instrumentModel?.ToLowerInvariant().Contains("z50") ?? false
                                                                    ? new string[] { "3", "3.5", "4", "4.5", "5", "5.5", "6", "6.5", "7", "7.5", "8", "8.5", "9" }
                                                                    : new string[] { "2", "2.5", "3", "3.5", "4", "4.5", "5", "5.5", "6", "6.5", "7", "7.5", "8", "8.5", "9" };

        public override Dictionary<string, Dictionary<string, double>> AlarmLimits { get; }

        /// <summary>
        /// 37000 m², or about 398,265 ft² after conversion and truncation.
        /// </summary>
        public override double MaxRoomArea
        {
            get
            {
                double maxArea = 0.0;
                switch (roomParam.areaUnits)
                {
                    // Null units give 0, unlike the 1999 version, which treats null as m².
                    case null:
                        break;
                    case "ft²":
                        maxArea = 37000 / 0.092903;
                        break;
                    default:
                        maxArea = 37000;
                        break;
                }

                maxArea = Math.Floor(maxArea * 1000) / 1000;

                return maxArea;
            }
        }

        public override int MinSampleLocations
        {
            get
            {
                var area = roomParam.area;
                var areaUnits = roomParam.areaUnits;
                var result = double.NaN;
                // Entry i is the largest area in m² that needs i + 1 locations. Example: 30 m²
                // exceeds 28 but not 32, so it needs 8 locations.
                var roomAreaToSituTable = new[] { 2, 4, 6, 8, 10, 24, 28, 32, 36, 52, 56, 64, 68, 72, 76, 104, 108, 116, 148, 156, 192, 232, 276, 352, 436, 636, 1000 };

                if (areaUnits == "ft²")
                    area *= 0.092903;

                // The last table entry is 1000, so every area up to 1000 m² finds a match. Zero or
                // negative areas match the first entry and give 1.
                if (area <= 1000)
                {
                    for (int i = 0; i < roomAreaToSituTable.Length; i++)
                    {
                        if (area <= roomAreaToSituTable[i])
                        {
                            result = i + 1;
                            break;
                        }
                    }
                }
                else
                {
                    // Above 1000 m² the count scales at 27 per 1000 m². Example: 1500 m² gives
                    // 40.5, rounded to 41, and 2000 m² gives exactly 54.
                    result = 27 * (area / 1000);
                    // Same near-integer rule as FED 209E: a fraction of 0.001 or less rounds down.
                    result = result % 1.0 > 0.001 ? Math.Ceiling(result) : Math.Floor(result);
                }

                return (int)result;
            }
        }

        /// <inheritdoc/>
        public override int CalculateMinRoomSamples(int locationCount) => 1;
    }
}
