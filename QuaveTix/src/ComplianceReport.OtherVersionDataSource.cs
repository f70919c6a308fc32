/*
 * Turns the per-channel compliance results in the report options into the data the Telerik report
 * binds to. The DataSource getter combines location aggregates from AggregateSampleGroupedRowData
 * and general data from BuildReportData with each channel in detailedSampleDataWithLimits. The
 * result is one array of location rows per channel. The data can only be read. AggregateSampleData
 * keeps running sums and derives averages from them.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Linq;
using System.Collections.Generic;
using Telerik.Reporting;

namespace QuaveTix
{
    public partial class ComplianceReport : Report
    {
        /// <summary>
        /// The getter rebuilds the whole array from MyInstrument and MyReportOptions on each read,
        /// and the empty setter discards any assigned value.
        /// </summary>
        public override object DataSource
        {
            set
            {
            }
            get
            {
                // guard against null
                if (MyInstrument?.InstrumentInfo == null || MyReportOptions?.ReportData == null || MyReportOptions?.Options == null)
                    return new JArray();
                // get helper objects ready
                var reportLocationData = AggregateSampleGroupedRowData(MyReportOptions); // groups rows into location objects, averages the number-based data, indicates if there were failures
                var reportData = BuildReportData(MyReportOptions); // general report data
                // The flag sets the volume divisor in the per-sample count below: 1 when it is set
                // and 1000 otherwise. With an average volume of 2000 and a concentration of 3, the
                // result is 2000 / 1000 * 3 = 6, or 6000 when isFed209E is set. A null average
                // volume or a null concentration gives null.
                bool isFed209E = MyReportOptions.isFed209E;
                JToken detailedSampleDataWithLimits = MyReportOptions.ReportData["detailedSampleDataWithLimits"]; // ref a local object for much clearer reading of the code below
                JArray rootArray = new JArray(); // report object
                // build report data object
                foreach (JToken channelResult in detailedSampleDataWithLimits)
                {
                    // channel specific guard
                    if (channelResult["channelLabel"]?.ToString() == string.Empty)
                        continue;
                    
                    // Only an empty label is skipped, so a channel with no label still gets here.
                    // channelIndex picks this channel's entry in SamplesPerChannel,
                    // minSampleVolume and targetConcentrationLimit.
                    int channelIndex = channelResult["channelIndex"].Value<int>();
                    // build sample row
                    var reportRow = channelResult["avgConcentrationByLocation"].Select((avgConcentrationByLocation, locationIndex) =>
                    {
                        // avgConcentrationByLocation is (#/ft^3); calculate to average # count per sample
                        double? avgConcentrationBySample =
                            reportLocationData[locationIndex].SampleVolumeAverage /
                            (isFed209E ? 1 : 1000)
                            * (double?)avgConcentrationByLocation;
                        // The position in avgConcentrationByLocation is also the index into
                        // reportLocationData, so both must list locations in the same order. Pass
                        // reads overLimitByLocation in two shapes. An array is searched for the
                        // entry named LocationName plus LocationNumber, and First throws if none
                        // matches. An object is read by that key, falling back to the bare
                        // LocationName. DataErrors holds the name of each true failureStatus flag.
                        return new
                        {
                            ChannelLabel = (string)channelResult["channelLabel"],
                            LocationName = reportLocationData[locationIndex].LocationName,
                            SampleVolumeAverage = reportLocationData[locationIndex].SampleVolumeAverage,
                            SampleCount = reportLocationData[locationIndex].SamplesPerChannel[channelIndex],
                            AverageSamplesPerLocationResult = avgConcentrationBySample,
                            AvgConcentrationByLocation = (double?)avgConcentrationByLocation,
                            MinLimit = (double)reportData["calculatedLimits"]["minSampleVolume"][channelIndex],
                            MaxLimit = (double)reportData["calculatedLimits"]["targetConcentrationLimit"][channelIndex],
                            Pass = channelResult["overLimitByLocation"] is JArray
                                ? ((JArray)channelResult["overLimitByLocation"])
                                .First(overLimitByLocation => (string)overLimitByLocation["name"] == reportLocationData[locationIndex].LocationName + reportLocationData[locationIndex].LocationNumber.ToString())["overLimit"].Value<bool>()
                                : channelResult["overLimitByLocation"].Value<bool?>(reportLocationData[locationIndex].LocationName + reportLocationData[locationIndex].LocationNumber.ToString()) ?? channelResult["overLimitByLocation"].Value<bool?>(reportLocationData[locationIndex].LocationName),
                            DataErrors = new HashSet<string>(new[]{
                                    (bool)channelResult["failureStatus"]["minVolumeFail"] ? "IsSampleVolumeTooLow" : null,
                                    (bool)channelResult["failureStatus"]["minLocationsFail"] ? "IsNotEnoughLocations" : null,
                                    (bool)channelResult["failureStatus"]["minSamplesFail"] ? "IsNotEnoughRoomSamples" : null,
                                    (bool)channelResult["failureStatus"]["serviceFail"]["flow"] ? "FlowFaultStatus" : null,
                                    (bool)channelResult["failureStatus"]["serviceFail"]["laser"] ? "LaserFaultStatus" : null,
                                    (bool)channelResult["failureStatus"]["serviceFail"]["service"] ? "ServiceFaultStatus" : null,
                                    (bool)channelResult["failureStatus"]["serviceFail"]["alarm"] ? "AlarmStatus" : null,
                                    (bool)channelResult["failureStatus"]["serviceFail"]["warning"] ? "WarningStatus" : null,
                                    (bool)channelResult["failureStatus"]["overLimitFail"] ? "IsOverLimit" : null,
                                    (bool)channelResult["failureStatus"]["sampleTimeFail"] ? "IsSampleTimeTooLow" : null,
                                    (bool)channelResult["failureStatus"]["cannotClassify"] ? "CannotClassify" : null
                                }.Where(failure => failure != null)),
                            UpperControlLimit = (double?)channelResult["channelUcl"]
                        };
                    });

                    // Select is lazy, so the row lambda and all its lookups run only during this
                    // serialization. The JSON round-trip turns the anonymous rows into a JArray,
                    // which is added as one nested array per channel.
                    rootArray.Add(JArray.Parse(JsonConvert.SerializeObject(reportRow)));
                }

                // The array is empty when there are no channels or every channel label is an empty
                // string.
                return rootArray;
            }
        }

        private enum ComplianceReportFooter
        {
            None,
            Footer_EU_GMP_2022_Custom_Alarm_Limit,
            Footer_EU_GMP_2022_Grade_D
        }
    }

    /// <summary>
    /// Each average divides its sum by SampleCount and is null while SampleCount is 0. RawSampleSum
    /// is cast to double first, so a sum of 10 over 4 samples averages 2.5, not 2.
    /// </summary>
    public class AggregateSampleData
    {
        public string ParticleSize { get; set; }
        public string LocationName { get; set; }
        // AVERAGE VALUES
        public int SampleCount { get; set; } = 0;
        public long RawSampleSum { get; set; } = 0;
        public double? RawSampleAverage => SampleCount > 0 ? (double)this.RawSampleSum / SampleCount : (double?)null;
        public double SampleVolumeSum { get; set; } = 0;
        public double? SampleVolumeAverage => SampleCount > 0 ? this.SampleVolumeSum / SampleCount : (double?)null;
        /// <summary>
        /// Unlike the sums, this starts as null, so an unset minimum can be told apart from a real
        /// 0.
        /// </summary>
        public double? SampleVolumeMin { get; set; } = null;
        public double ConcentrationSum { get; set; } = 0;
        public double? ConcentrationAverage => SampleCount > 0 ? this.ConcentrationSum / SampleCount : (double?)null;
        public double TargetConcentrationLimit { get; set; } = 0;
        // MIN / MAX RANGE
        public DateTime? MinSampleTimestamp { get; set; } = null;
        public DateTime? MaxSampleTimestamp { get; set; } = null;
        // DATA ERRORS
        public HashSet<string> DataFailures { get; set; } = new HashSet<string>();
        public bool? IsLocationFailure { get; set; } = false;
    }
}
