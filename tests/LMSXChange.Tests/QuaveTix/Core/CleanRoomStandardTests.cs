using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using BrivaTia.v200.Concretes;
using QuaveTix.CleanRoomStandards;
using QuaveTix.Helpers;
using Xunit;

namespace LMSXChange.Tests.QuaveTix.Core
{
    /// <summary>
    /// The clean-room standards as the compliance report builds them (ComplianceReport.DocumentFromStoredReport): a room,
    /// the report's particle sizes as calibrated channels, all enabled. Only members that do not
    /// read WPF resources are called (labels and validation messages do).
    /// </summary>
    public class CleanRoomStandardTests
    {
        private static CertBase Standard(string certificationType, string classOrGrade, string roomStatus = "at-rest",
            double area = 10, string areaUnits = "m²", string airflow = "non-unidirectional", params string[] sizes)
        {
            sizes = sizes.Length == 0 ? new[] { "0.3", "0.5", "1.0", "5.0" } : sizes;
            var roomParam = new RoomParam { roomType = certificationType, classOrGrade = classOrGrade, area = area, areaUnits = areaUnits, roomStatus = roomStatus, airflow = airflow };
            var calibration = new Calibration { ChannelParam = new CalibrationChannelParam { ChannelLabels = new ObservableCollection<string>(sizes), ChannelMax = sizes.Length }, FlowParam = new FlowParam { FlowRate = 28.3, FlowRateUnits = "LPM" } };
            var channelParam = new ChannelParam { channelEnable = new ObservableCollection<bool>(sizes.Select(size => true)), channelMax = sizes.Length };
            var sampleParam = SampleParam.CreateDefault();
            var locations = Enumerable.Range(1, 4);

            switch (certificationType)
            {
                case Iso146441.CertificationType: return new Iso146441(roomParam, channelParam, sampleParam, locations, calibration, "Apex Z3");
                case Iso146441_2015.CertificationType: return new Iso146441_2015(roomParam, channelParam, sampleParam, locations, calibration, "Apex Z3");
                case EuGmp.CertificationType: return new EuGmp(roomParam, channelParam, sampleParam, locations, calibration, "Apex Z3");
                case EuGmp2022.CertificationType: return new EuGmp2022(roomParam, channelParam, sampleParam, locations, calibration, "Apex Z3");
                default: return new Fed209E(roomParam, channelParam, sampleParam, locations, calibration, "Apex Z3");
            }
        }

        // Limits per m³ (FED 209E per ft³) from each standard's table; null where the standard sets none.
        [Theory]
        [InlineData(Iso146441.CertificationType, "5", "at-rest", "5.0", 29d)]
        [InlineData(Iso146441_2015.CertificationType, "5", "at-rest", "5.0", null)]      // 2015 dropped class 5 at 5 µm
        [InlineData(EuGmp.CertificationType, "B", "at-rest", "5.0", 29d)]
        [InlineData(EuGmp.CertificationType, "B", "in-operation", "5.0", 2900d)]
        [InlineData(EuGmp2022.CertificationType, "A", "in-operation", "5.0", 29d)]       // 2022: 29, 2008: 20
        [InlineData("FED 209E", "100", "at-rest", "0.5", 100d)]
        public void ClassOrGradeLimitsFollowTheStandard(string certificationType, string classOrGrade, string roomStatus, string size, double? limit)
        {
            Assert.Equal(limit, Standard(certificationType, classOrGrade, roomStatus).GetAlarmLimit(size));
        }

        // EU GMP 2022 grade D in operation has user-set limits: a reset keeps the status, both limits are editable.
        [Fact]
        public void EuGmp2022GradeDKeepsInOperation()
        {
            var standard = Standard(EuGmp2022.CertificationType, "D", "in-operation");
            standard.ResetParameters();

            Assert.Equal("in-operation", standard.RoomState);
            Assert.True(standard.IsAlarmLimitEditable("0.5"));
        }

        // The t table of the one-sided 95% UCL is read by location count; outside 2..9 it gives 0.
        // (Pass/fail of counts on the limits and the UCL through the report: QuaveTix/Data/ComplianceReportTests.)
        [Fact]
        public void The95UclUsesStudentsTForTheLocationCount()
        {
            Assert.Equal(10 + 2.40 * 0.5, MathHelper.Calculate95UCL1Decimal(10, 0.5, 4), 10);
            Assert.Equal(10 + 6.31 * 0.5, MathHelper.Calculate95UCL2Decimal(10, 0.5, 2), 10);
            Assert.Equal(0, MathHelper.Calculate95UCL2Decimal(10, 0.5, 1));
            Assert.Equal(0, MathHelper.Calculate95UCL2Decimal(10, 0.5, 10));
        }

        // Locations without a mean are left out of the count as well as the mean and deviation.
        [Fact]
        public void The95UclCountsOnlyLocationsWithAMean()
        {
            var means = new List<double?> { 10, 12, null };
            Assert.Equal(11 + 6.31, MathHelper.Calculate95UCL2Decimal(means), 10);
            Assert.Equal(11 + 6.30, MathHelper.Calculate95UCL1Decimal(means), 10);
        }

        // Minimum locations and samples of the room, and the volume each sample needs.
        [Theory]
        [InlineData(Iso146441.CertificationType, "5", 10d, "m²", "non-unidirectional", 4, 1, 4, 689.655)]       // √10 → 4; 20/29 × 1000 L
        [InlineData(Iso146441.CertificationType, "5", 1d, "m²", "non-unidirectional", 1, 3, 3, 689.655)]        // one location: 3 cycles, 3 samples
        [InlineData(Iso146441_2015.CertificationType, "5", 30d, "m²", "non-unidirectional", 8, 1, 1, 24.038)]   // Table A.1: ≤ 32 m² → 8; 20/832 × 1000 L (1.0 µm)
        [InlineData(Iso146441_2015.CertificationType, "5", 1500d, "m²", "non-unidirectional", 41, 1, 1, 24.038)]  // 27 × 1.5 = 40.5 → 41
        [InlineData(EuGmp.CertificationType, "A", 10d, "m²", "non-unidirectional", 5, 1, 1, 1000d)]           // 20/20 × 1000 L
        [InlineData("FED 209E", "100", 1000d, "ft²", "non-unidirectional", 100, 1, 100, 0.917)]                 // 1000/√100; 20/21.8 ft³ (1.0 µm, the largest size with a limit)
        [InlineData("FED 209E", "100", 40d, "ft²", "unidirectional", 2, 3, 5, 0.917)]                            // at least 2 locations, 5 samples
        public void RoomNeedsItsMinimumLocationsSamplesAndVolume(string certificationType, string classOrGrade, double area, string areaUnits, string airflow,
            int minLocations, int minCycles, int minRoomSamples, double minSampleVolume)
        {
            var standard = Standard(certificationType, classOrGrade, "at-rest", area, areaUnits, airflow);

            Assert.Equal(minLocations, standard.MinSampleLocations);
            Assert.Equal(minCycles, standard.MinCycles);
            Assert.Equal(minRoomSamples, standard.CalculateMinRoomSamples(minLocations));
            Assert.Equal(minSampleVolume, standard.CalculateMinSampleVolume(), 3);
        }
    }
}
