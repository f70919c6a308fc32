/*
 * Builds a Telerik compliance report from a stored compliance report record. It reads the enabled
 * channel sizes and the optional group and location filters, runs the sample query, and folds each
 * returned row into one AggregateSampleData per particle size and sample location. Each instrument
 * gets its own certification, built from its flow rate and model and cached by instrument id. A
 * reference certification with no flow or model judges the location averages, the 95% UCL, the
 * location count and the room sample count. The aggregates are then flattened into sorted
 * ComplianceDatum.Location rows and bound to a new ComplianceReport, whose pass/fail status, date
 * range, instrument subreport and global error text are set from those rows.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using Telerik.Reporting;
using QuaveTix.Helpers;
using BrivaTia.v200.Concretes;
using System.Data.Common;
using Database.Model;
using Microsoft.EntityFrameworkCore;
using Telerik.Reporting.Drawing;
using QuaveTix.CleanRoomStandards;

namespace QuaveTix
{
    public partial class ComplianceReport : Report
    {
        /// <summary>
        /// Returns the filled report. Enabled channel sizes are kept in their stored order, and the
        /// position of each size in that list is the index the reader loop uses for the
        /// Data{index}, DataNormalizedM3{index} and DataNormalizedFT3{index} columns. An
        /// unrecognised certification type throws NotSupportedException before any data is read,
        /// because the reference certification is built first.
        /// </summary>
        public static IReportDocument GenerateComplianceReportDocument(Database.Model.ComplianceReport complianceReport)
        {
            // Get the particle sizes from the report
            List<string> channelSizes = complianceReport.CertificationAlarmLimits
                .Where(i => i.IsEnabled)
                .Select(i => i.ChannelSize)
                .ToList();
            // Parsing with the invariant culture reads "0.3" as 0.3 whatever the user's locale is;
            // a size that isn't a number throws FormatException here.
            var channels = channelSizes
                .Select(particleSizeForStandard => new Channel
                {
                    ParticleSize = double.Parse(particleSizeForStandard, CultureInfo.InvariantCulture),
                })
                .ToList();

            // Get any sample groups from the report
            var sampleGroups = complianceReport.SampleGroupsCsv
                ?.Split(',')
                .Where(i => !string.IsNullOrWhiteSpace(i))
                .ToList();

            // Get any sample locations from the report
            var sampleLocations = complianceReport.SampleLocationsCsv
                ?.Split(',')
                .Where(i => !string.IsNullOrWhiteSpace(i))
                .ToList();

            // Get only the samples data from the database that we need
            var dbCommand = DatabaseHelper.GetSamplesDbCommand(
                channels,
                sampleGroups: sampleGroups,
                sampleLocations: sampleLocations,
                dateStart: complianceReport.DataStartDate,
                dateEnd: complianceReport.DataEndDate).Item1;

            // One RoomParam is shared by every certification built below, so the reference and
            // each per-instrument certification judge the same room type, class, area, status and
            // airflow.
            var roomParam = new RoomParam
            {
                roomType = complianceReport.CertificationType,
                classOrGrade = complianceReport.CertificationClassOrGrade,
                area = complianceReport.RoomArea,
                areaUnits = complianceReport.RoomAreaUnits,
                roomStatus = complianceReport.RoomStatus,
                airflow = complianceReport.RoomAirFlow,
            };

            // Labels keep the order of channelSizes, and ChannelMax is their count; for example,
            // three enabled sizes give ChannelMax 3.
            var calibrationChannelParam = new CalibrationChannelParam
            {
                ChannelLabels = new ObservableCollection<string>(channelSizes),
                ChannelMax = channelSizes.Count,
            };

            // Every channel is marked enabled (one true per label) because disabled sizes were
            // already dropped from channelSizes.
            var channelParam = new ChannelParam
            {
                channelEnable = new ObservableCollection<bool>(calibrationChannelParam.ChannelLabels.Select(i => true)),
                channelMax = calibrationChannelParam.ChannelLabels.Count,
            };

            // Unused, but required for some of the method calls
            var sampleParam = SampleParam.CreateDefault();

            // The standard the report names, for the flow rate and model of one instrument (or
            // for none, the reference that judges the limits).
            CertBase GetCertification(FlowParam roomFlowParam, string instrumentModelName)
            {
                // The calibration pairs the shared channel settings with the given flow; for the
                // reference certification that flow is null.
                var calibration = new Calibration { ChannelParam = calibrationChannelParam, FlowParam = roomFlowParam };
                // The concrete standard is chosen by the report's certification type, and every
                // branch receives the same room, channel and sample parameters together with the
                // instrument model name.
                CertBase certification = roomParam.roomType switch
                {
                    Iso146441_2015.CertificationType => new Iso146441_2015(roomParam, channelParam, sampleParam, null, calibration, instrumentModelName),
                    Iso146441.CertificationType => new Iso146441(roomParam, channelParam, sampleParam, null, calibration, instrumentModelName),
                    EuGmp.CertificationType => new EuGmp(roomParam, channelParam, sampleParam, null, calibration, instrumentModelName),
                    EuGmp2022.CertificationType => new EuGmp2022(roomParam, channelParam, sampleParam, null, calibration, instrumentModelName),
                    Fed209E.CertificationType => new Fed209E(roomParam, channelParam, sampleParam, null, calibration, instrumentModelName),
                    _ => throw new NotSupportedException("New certification type needs to be implemented"),
                };
                // EU GMP 2022 takes the editable alarm limits set in the report (as .3 takes the instrument's).
                if (certification is EuGmp2022 euGmp2022 && euGmp2022.AlarmLimits.TryGetValue(euGmp2022.GetGradeLookupWithRoomStatus(), out var alarmLimits))
                {
                    // Only limits that are enabled, editable and have a value override the
                    // standard; any other size keeps the limit that EuGmp2022 already holds for
                    // this grade and room status.
                    foreach (var alarmLimit in complianceReport.CertificationAlarmLimits.Where(i => i.IsEnabled && i.IsEditable && i.AlarmLimit.HasValue))
                    {
                        // Limits are keyed by the channel size text, so the report's entry for
                        // "0.5" replaces the standard's entry for "0.5", and the indexer adds the
                        // key if it is absent.
                        alarmLimits[alarmLimit.ChannelSize] = alarmLimit.AlarmLimit.Value;
                    }
                }
                // Non-EU GMP 2022 certifications are returned without any limit overrides.
                return certification;
            }

            // Filled lazily inside the reader loop the first time an instrument id appears; its
            // values also supply the instrument subreport at the end.
            var instrumentIdToCertification = new Dictionary<int, (Instrument instrument, CertBase certification)>();
            // Built with no flow and no model; its alarm limits, minimum locations, minimum room
            // samples and LocationFailures set the room-level verdict.
            var referenceCertification = GetCertification(null, null);
            // Computed once from the reference certification and compared with every row's volume,
            // whichever instrument took the sample.
            double minSampleVolume = referenceCertification.CalculateMinSampleVolume();

            // key 1: particle size (string). ex: '0.3', '0.5'
            // key 2: sample location (string). ex: 'Above TV-19', 'Below TV-19'
            // value: Handles all aggregation for this particle size and sample location
            // Temporary lookup so we can group everything by highest level first.
            var particleSizeAndSampleLocationToAggregateSampleData = new Dictionary<string, Dictionary<string, AggregateSampleData>>();

            // Extract the relevant report data into the above structure
            using (var configDbContext = new ConfigDbContext())
            {
                // The connection comes from the EF context, so the prebuilt command runs against
                // the same database that the context queries for instruments.
                using (var dbConnection = configDbContext.Database.GetDbConnection())
                {
                    // The using declaration disposes the command when this block ends.
                    using var cmd = dbCommand;
                    cmd.Connection = dbConnection;
                    using var reader = cmd.ExecuteReader();
                    while (reader.Read())
                    {
                        // Unboxing needs the stored value to be exactly a long before it is
                        // narrowed to int; any other boxed type throws InvalidCastException.
                        int instrumentId = (int)(long)reader["InstrumentId"];

                        // Cache this instrument's certification
                        if (!instrumentIdToCertification.ContainsKey(instrumentId))
                        {
                            // Single throws if no instrument row, or more than one, has this id;
                            // AsNoTracking keeps the loaded instrument out of the context's change
                            // tracker.
                            var instrument = configDbContext.Instruments.AsNoTracking().Single(i => i.InstrumentId == instrumentId);
                            // Each instrument's certification uses that instrument's own flow
                            // rate, units and model name, and the report's editable alarm limits
                            // are applied again inside GetCertification.
                            instrumentIdToCertification[instrumentId] = (
                                instrument: instrument,
                                certification: GetCertification(
                                    roomFlowParam: new FlowParam
                                    {
                                        FlowRate = instrument.FlowRate,
                                        FlowRateUnits = instrument.FlowRateUnits,
                                    },
                                    instrumentModelName: instrument.ModelName));
                        }

                        // The cache guarantees an entry exists here, created on this row or an
                        // earlier one.
                        var certification = instrumentIdToCertification[instrumentId].certification;
                        // Rows with a null location name are all grouped under an empty location
                        // name.
                        var sampleLocation = reader["LocationName"] is DBNull ? string.Empty : (string)reader["LocationName"];
                        // Pairs each size with its position; for example, sizes ["0.3","0.5"] read
                        // Data0 for 0.3 and Data1 for 0.5.
                        foreach (var tup in channelSizes.Select((particleSize, index) => (particleSize, index)))
                        {
                            var particleSize = tup.particleSize;
                            var index = tup.index;

                            // Skip invalid samples
                            if (reader[$"Data{index}"] is DBNull || reader["SampleVolumeL"] is DBNull)
                            {
                                // The row is skipped for this size only, and it leaves no
                                // aggregate and no data failure; a size skipped on every row ends
                                // up in missingChannels.
                                continue;
                            }

                            // The inner dictionaries are created on first use, so a size gets a
                            // key only once at least one of its rows passes the null check.
                            if (!particleSizeAndSampleLocationToAggregateSampleData.ContainsKey(particleSize))
                            {
                                particleSizeAndSampleLocationToAggregateSampleData[particleSize] = new Dictionary<string, AggregateSampleData>();
                            }

                            if (!particleSizeAndSampleLocationToAggregateSampleData[particleSize].ContainsKey(sampleLocation))
                            {
                                // The target limit comes from the certification of the instrument
                                // whose row first reached this size and location; rows from other
                                // instruments don't change it.
                                particleSizeAndSampleLocationToAggregateSampleData[particleSize][sampleLocation] = new AggregateSampleData
                                {
                                    ParticleSize = particleSize,
                                    LocationName = sampleLocation,
                                    TargetConcentrationLimit = certification.GetAlarmLimit(particleSize).Value,
                                };
                            }
                            var location = particleSizeAndSampleLocationToAggregateSampleData[particleSize][sampleLocation];

                            // Fed209E works in cubic feet, every other standard in litres, and
                            // this volume is what minSampleVolume and SampleVolumeMin compare
                            // against.
                            double sampleVolume = certification.GetType() == typeof(Fed209E) ? (double)reader["SampleVolumeFT3"] : (double)reader["SampleVolumeL"];

                            // Any positive fault status counts as a fault.
                            bool isFlowError = (long)reader["FlowFaultStatus"] > 0;
                            bool isLaserError = (long)reader["LaserFaultStatus"] > 0;
                            bool isServiceError = (long)reader["ServiceFaultStatus"] > 0;
                            // The minimum sample time comes from the certification of the
                            // instrument that took the row, so it can differ between instruments.
                            bool isSampleTimeSecondsInvalid = (long)reader["SampleTimeSeconds"] < certification.MinSampleTime;
                            bool isSampleVolumeInvalid = sampleVolume < minSampleVolume;

                            // Each failure name is recorded at most once per location, so
                            // DataFailures shows which kinds of failure happened, not how often.
                            if (isFlowError && !location.DataFailures.Contains("FlowFaultStatus")) location.DataFailures.Add("FlowFaultStatus");
                            if (isLaserError && !location.DataFailures.Contains("LaserFaultStatus")) location.DataFailures.Add("LaserFaultStatus");
                            if (isServiceError && !location.DataFailures.Contains("ServiceFaultStatus")) location.DataFailures.Add("ServiceFaultStatus");
                            if (isSampleTimeSecondsInvalid && !location.DataFailures.Contains("IsSampleTimeTooLow")) location.DataFailures.Add("IsSampleTimeTooLow");
                            if (isSampleVolumeInvalid && !location.DataFailures.Contains("IsSampleVolumeTooLow")) location.DataFailures.Add("IsSampleVolumeTooLow");

                            // A row is counted only if all five checks pass; a failing row still
                            // leaves its failure names, so a location can end up with SampleCount
                            // 0.
                            if (!(isFlowError || isLaserError || isServiceError ||
                                isSampleTimeSecondsInvalid ||
                                isSampleVolumeInvalid))
                            {
                                location.SampleCount++;
                                location.RawSampleSum += (long)reader[$"Data{index}"];
                                location.SampleVolumeSum += sampleVolume;
                                // SampleVolumeMin tracks the smallest accepted volume, and that
                                // value is what the report shows as SampleVolume.
                                if (location.SampleVolumeMin == null || sampleVolume < location.SampleVolumeMin)
                                {
                                    location.SampleVolumeMin = sampleVolume;
                                }
                                // The concentration is read per cubic foot for Fed209E and per
                                // cubic metre otherwise, matching the volume unit chosen above.
                                location.ConcentrationSum += certification.GetType() == typeof(Fed209E) ? (double)reader[$"DataNormalizedFT3{index}"] : (double)reader[$"DataNormalizedM3{index}"];

                                // Track min sample timestamps
                                // Get the sample timestamp from the database
                                DateTime sampleTimeStamp = DateTime.Parse((string)reader["Timestamp"], CultureInfo.InvariantCulture);
                                // Calculate the actual start time for this sample by subtracting the sample time seconds
                                TimeSpan sampleTimeSpan = TimeSpan.FromSeconds((long)reader["SampleTimeSeconds"]);
                                // The sample start is its timestamp minus its duration; for
                                // example, a timestamp of 10:05:00 with 300 seconds gives a start
                                // of 10:00:00, which is kept if it is earlier than the current
                                // minimum.
                                if (location.MinSampleTimestamp == null || sampleTimeStamp - sampleTimeSpan < location.MinSampleTimestamp) location.MinSampleTimestamp = sampleTimeStamp - sampleTimeSpan;
                                // The latest end uses the timestamp itself, which this code treats
                                // as the end of the sample.
                                if (location.MaxSampleTimestamp == null || sampleTimeStamp > location.MaxSampleTimestamp) location.MaxSampleTimestamp = sampleTimeStamp;
                            }
                        }
                    }
                }
            }

            // Builds the room-level result for each size: a set of certification failure names
            // plus an optional 95% UCL, read later as Item1 and Item2.
            var particleSizeToExtraData = particleSizeAndSampleLocationToAggregateSampleData
                .Where(particleSizeGroup => particleSizeGroup.Value.Any()).ToDictionary(particleSizeGroup => particleSizeGroup.Key, particleSizeGroup =>
                {
                    // A HashSet keeps each failure name only once per size.
                    var extraDataFailures = new HashSet<string>();

                    foreach (var location in particleSizeGroup.Value.Values)
                    {
                        // A location with no accepted samples gets IsLocationFailure null, meaning
                        // it is not judged, and it is left out of numSampleLocations and the UCL.
                        if (location.SampleCount == 0)
                        {
                            location.IsLocationFailure = null;
                            continue;
                        }
                        // Checks to see if we are over our target
                        var isOverLimit = location.ConcentrationAverage > referenceCertification.GetAlarmLimit(particleSizeGroup.Key);
                        // The average is compared with the reference certification's limit, not
                        // with the per-location TargetConcentrationLimit.
                        if (isOverLimit)
                        {
                            location.IsLocationFailure = true;
                            if (!extraDataFailures.Contains("IsOverLimit"))
                                extraDataFailures.Add("IsOverLimit");
                        }
                    }

                    // Only locations with at least one accepted sample count toward the location
                    // and UCL checks.
                    int numSampleLocations = particleSizeGroup.Value.Values.Count(location => location.SampleCount > 0);
                    // 95 Ucl check
                    double? ucl95 = null;
                    // The UCL is computed only for 2 to 9 locations; with 1 location, or 10 or
                    // more, ucl95 stays null and no UCL failure can be raised.
                    if (numSampleLocations >= 2 && numSampleLocations <= 9)
                    {
                        // The exact-type comparison means only Fed209E itself takes this branch,
                        // using Calculate95UCL2Decimal over the per-location averages.
                        if (referenceCertification.GetType() == typeof(Fed209E))
                        {
                            // 209E
                            ucl95 = MathHelper.Calculate95UCL2Decimal(particleSizeGroup.Value.Values.Where(location => location.SampleCount > 0).Select(location => location.ConcentrationAverage).ToList());

                            var isOverLimit = ucl95 > referenceCertification.GetAlarmLimit(particleSizeGroup.Key);

                            if (isOverLimit)
                            {
                                extraDataFailures.Add("IsOverLimit95Ucl");
                            }
                        }

                        // Only Iso146441 takes this branch; Iso146441_2015, EuGmp and EuGmp2022
                        // never get a UCL.
                        if (referenceCertification.GetType() == typeof(Iso146441))
                        {
                            // ISO
                            ucl95 = MathHelper.Calculate95UCL1Decimal(particleSizeGroup.Value.Values.Where(location => location.SampleCount > 0).Select(location => location.ConcentrationAverage).ToList());

                            var isOverLimit = ucl95 > referenceCertification.GetAlarmLimit(particleSizeGroup.Key);

                            if (isOverLimit)
                            {
                                extraDataFailures.Add("IsOverLimit95Ucl");
                            }
                        }
                    }

                    // Check to see if we have enough sample locations
                    if (numSampleLocations < referenceCertification.MinSampleLocations)
                    {
                        // The failure name carries the required count; for example, a minimum of 3
                        // gives "IsNotEnoughLocations 3".
                        extraDataFailures.Add($"IsNotEnoughLocations {referenceCertification.MinSampleLocations}");
                    }
                    // Check to see if we have enough samples
                    if (particleSizeGroup.Value.Values.Sum(location => location.SampleCount) < referenceCertification.CalculateMinRoomSamples(numSampleLocations))
                    {
                        // Accepted samples summed over all locations of this size are compared
                        // with the minimum the reference certification derives from the location
                        // count.
                        extraDataFailures.Add("IsNotEnoughRoomSamples");
                    }

                    return (extraDataFailures: extraDataFailures, ucl95: ucl95);
                });

            // Every location becomes a row, including those with no accepted samples, ordered by
            // particle size as text and then by location name.
            var channelData = particleSizeAndSampleLocationToAggregateSampleData.SelectMany(particleSizeGroup => particleSizeGroup.Value
                .Select(i => new ComplianceDatum.Location
                {
                    ParticleSize = particleSizeGroup.Key,
                    ChannelLabel = particleSizeGroup.Key,
                    LocationName = i.Value.LocationName,
                    ConcentrationAverage = i.Value.ConcentrationAverage,
                    SampleCount = i.Value.SampleCount,
                    SampleVolume = i.Value.SampleVolumeMin,
                    RawSampleAverage = i.Value.RawSampleAverage,
                    MinSampleVolumeLimit = minSampleVolume,
                    ConcentrationMin = i.Value.ConcentrationMin,
                    ConcentrationMax = i.Value.ConcentrationMax,
                    ConcentrationSum = i.Value.ConcentrationSum,
                    TargetConcentrationLimit = i.Value.TargetConcentrationLimit,
                    IsLocationFailure = i.Value.IsLocationFailure,
                    IsParticleSizeFailure = particleSizeToExtraData[particleSizeGroup.Key].Item1.Intersect(referenceCertification.LocationFailures).Any(),
                    CertificationFailures = particleSizeToExtraData[particleSizeGroup.Key].Item1,
                    DataFailures = i.Value.DataFailures,
                    Samples95Ucl = particleSizeToExtraData[particleSizeGroup.Key].Item2,
                    MinSampleTimestamp = i.Value.MinSampleTimestamp,
                    MaxSampleTimestamp = i.Value.MaxSampleTimestamp,
                }))
                .OrderBy(i => i.ParticleSize)
                .ThenBy(i => i.LocationName)
                .ToList();

            // An enabled size with no row at all means the query returned no usable data for it.
            var missingChannels = channelSizes.Where(particleSize => !channelData.Any(location => location.ParticleSize == particleSize)).ToList();

            // The report is constructed around the reference certification, and its name is set
            // through the nested initializer.
            var reportTelerik = new ComplianceReport(referenceCertification)
            {
                ReportName = { Value = complianceReport.Name },
            };
            // Passing needs at least one row, no location failure (a null failure counts as not
            // failed), no particle-size failure and no missing size; the label text comes from the
            // application's resources.
            reportTelerik.CertificationStatus.Value = (channelData.Any())
                && !(channelData.Any() && channelData.Any(location => location.IsLocationFailure.GetValueOrDefault() || location.IsParticleSizeFailure))
                && !missingChannels.Any() ? (string)Application.Current.TryFindResource("Label_Compliance_Report_Pass") : (string)Application.Current.TryFindResource("Label_Compliance_Report_Fail");
            reportTelerik.CreatedBy.Value = complianceReport.CreatedByUsername;
            // The creation time is shown in local time, formatted for the current culture.
            reportTelerik.ReportDateValue.Value = (complianceReport.CreatedOn.ToLocalTime()).ToString(CultureInfo.CurrentCulture);
            // A stored start date wins; otherwise the earliest sample start across the rows is
            // used, with null starts ignored by Min, and no rows gives null.
            reportTelerik.SampleDataStart.Value = complianceReport.DataStartDate != null ? complianceReport.DataStartDate.Value.ToLocalTime().ToString(CultureInfo.CurrentCulture) : channelData.Any() ? channelData.Min(locationData => locationData.MinSampleTimestamp)?.ToLocalTime().ToString(CultureInfo.CurrentCulture) : null;
            // Mirrors the start date: the stored end date wins, otherwise the latest sample end
            // across the rows is used, and no rows gives null.
            reportTelerik.SampleDataEnd.Value = complianceReport.DataEndDate != null ? complianceReport.DataEndDate.Value.ToLocalTime().ToString(CultureInfo.CurrentCulture) : channelData.Any() ? channelData.Max(locationData => locationData.MaxSampleTimestamp)?.ToLocalTime().ToString(CultureInfo.CurrentCulture) : null;
            // The subreport lists each instrument met in the query, once, sorted by serial number.
            reportTelerik.SubReportInstruments.ReportSource = new InstanceReportSource()
            {
                ReportDocument = new Reports.InstrumentsReport
                {
                    DataSource = instrumentIdToCertification.Values.Select(i => i.instrument).OrderBy(i => i.SerialNumber).ToList(),
                },
            };
            // Each ComplianceDatum.Location row becomes one record of the main report's data
            // source.
            reportTelerik.DataSource = channelData;
            // The no-data message takes precedence, so the missing-size message appears only when
            // some data exists.
            if (!channelData.Any())
            {
                reportTelerik.Label_Global_Error.Value = (string)Application.Current.TryFindResource("Label_Errors");
                reportTelerik.GlobalError.Value = (string)Application.Current.TryFindResource("Tooltip_Compliance_Report_No_Data");
            }
            else if (missingChannels.Any())
            {
                reportTelerik.Label_Global_Error.Value = (string)Application.Current.TryFindResource("Label_Errors");
                // The missing sizes are joined with commas into the resource's format string, for
                // example "0.5,1.0".
                reportTelerik.GlobalError.Value = string.Format((string)Application.Current.TryFindResource("Tooltip_Particle_Sizes_No_Data"),
                    string.Join(",", missingChannels));
            }

            // The filled report is returned as an IReportDocument, with its data source, status,
            // dates, subreport and any global error already set.
            return reportTelerik;
        }
    }
}
