using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BrivaTia.v200.Concretes;
using Database.Model;
using Microsoft.EntityFrameworkCore;
using Xunit;
using ComplianceReport = QuaveTix.ComplianceReport;
using Sample = Database.Model.Sample;

namespace LMSXChange.Tests.QuaveTix.Data
{
    /// <summary>
    /// The compliance report's figures for a certification, worked out from samples stored in the
    /// test's LMSXChange.db as ComplianceReport.GenerateComplianceReportDocument does (without the
    /// Telerik layout, which reads WPF resources).
    /// </summary>
    [Collection("LMSXChange.db")]
    public class ComplianceReportTests
    {
        private static readonly DateTime Start = new DateTime(2024, 5, 6, 8, 0, 0, DateTimeKind.Utc);

        // One instrument at 100 L/min; one-minute samples, so 0.1 m³ each: a count of 300 at
        // 0.5 µm is 3000 /m³.
        private static void Seed(params (string location, long count, FlowFaultStatus flowFault)[] samples)
        {
            Directory.CreateDirectory(ConfigDbContext.AppDataPath);
            using (var db = new ConfigDbContext())
            {
                db.Database.Migrate();
                db.Instruments.RemoveRange(db.Instruments.Where(instrument => instrument.SerialNumber == "QT-COMPLIANCE"));
                db.SaveChanges();

                var instrument = new Instrument { SerialNumber = "QT-COMPLIANCE", ModelName = "Apex Z3", FlowRate = 100, FlowRateUnits = "LPM" };
                foreach (var (sample, index) in samples.Select((sample, index) => (sample, index)))
                {
                    instrument.Samples.Add(new Sample
                    {
                        Timestamp = Start.AddMinutes(index + 1), LocationName = sample.location, GroupName = "QT-COMPLIANCE", SampleTimeSeconds = 60,
                        DataSource = InstrumentDataSource.Imported, FlowFaultStatus = sample.flowFault,
                        SampleValues = { new SampleValue { ParticleSize = 0.5, Label = "0.5", Data = sample.count, IsValid = true } }
                    });
                }
                db.Instruments.Add(instrument);
                db.SaveChanges();
            }
        }

        private static Database.Model.ComplianceReport Report(string certificationType, string classOrGrade, double area) => new Database.Model.ComplianceReport
        {
            Name = "Cleanroom 1", CertificationType = certificationType, CertificationClassOrGrade = classOrGrade,
            RoomArea = area, RoomAreaUnits = "m²", RoomStatus = "at-rest", RoomAirFlow = "non-unidirectional",
            SampleGroupsCsv = "QT-COMPLIANCE", DataStartDate = Start, DataEndDate = Start.AddHours(1),
            CertificationAlarmLimits = new List<CertificationAlarmLimit> { new CertificationAlarmLimit { ChannelSize = "0.5", IsEnabled = true } },
        };

        [Fact]
        public void CountsAveragesAndThe95UclOfEachLocationComeFromTheValidSamples()
        {
            // Four locations of two samples, means 3000, 3100, 3300 and 3400 /m³; a sample with a
            // flow fault at A is left out of the figures and named as a data failure.
            Seed(("A", 290, FlowFaultStatus.None), ("A", 310, FlowFaultStatus.None), ("A", 9000, FlowFaultStatus.BadFlow),
                ("B", 300, FlowFaultStatus.None), ("B", 320, FlowFaultStatus.None),
                ("C", 330, FlowFaultStatus.None), ("C", 330, FlowFaultStatus.None),
                ("D", 330, FlowFaultStatus.None), ("D", 350, FlowFaultStatus.None));

            var datum = ComplianceReport.GetComplianceDatum(Report("ISO 14644-1: 1999", "5", 10));

            var rows = datum.Locations;
            Assert.Equal(new[] { "A", "B", "C", "D" }, rows.Select(row => row.LocationName));
            Assert.All(rows, row => Assert.Equal("0.5", row.ChannelLabel));
            Assert.Equal(new[] { 2, 2, 2, 2 }, rows.Select(row => row.SampleCount));
            Assert.Equal(new double?[] { 300, 310, 330, 340 }, rows.Select(row => row.RawSampleAverage));
            Assert.Equal(new[] { 3000d, 3100d, 3300d, 3400d }, rows.Select(row => Math.Round(row.ConcentrationAverage.Value, 6)));
            Assert.Equal(new[] { 2900d, 3000d, 3300d, 3300d }, rows.Select(row => Math.Round(row.ConcentrationMin.Value, 6)));
            Assert.Equal(100, rows[0].SampleVolume.Value, 6);
            Assert.Contains("FlowFaultStatus", rows[0].DataFailures);
            // ISO 14644-1: 1999 class 5 allows 3520 /m³ at 0.5 µm; the UCL of the four means is
            // 3200 + 2.4 × 91.29 = 3419.1, so every location and the size pass.
            Assert.All(rows, row => Assert.Equal(3520, row.TargetConcentrationLimit));
            Assert.All(rows, row => Assert.Equal(3419.1, row.Samples95Ucl.Value, 1));
            Assert.All(rows, row => Assert.False(row.IsLocationFailure.Value || row.IsParticleSizeFailure));
            Assert.Empty(datum.MissingChannels);
            Assert.Equal("QT-COMPLIANCE", Assert.Single(datum.Instruments).SerialNumber);
        }

        [Fact]
        public void ALocationOverTheLimitOrTooFewLocationsFailTheSize()
        {
            // 40 m² needs 7 locations (ISO 14644-1: 1999); B averages 3600 /m³, over 3520.
            Seed(("A", 300, FlowFaultStatus.None), ("A", 300, FlowFaultStatus.None), ("B", 350, FlowFaultStatus.None), ("B", 370, FlowFaultStatus.None));

            var rows = ComplianceReport.GetComplianceDatum(Report("ISO 14644-1: 1999", "5", 40)).Locations;

            Assert.Equal(new bool?[] { false, true }, rows.Select(row => row.IsLocationFailure));
            Assert.All(rows, row => Assert.True(row.IsParticleSizeFailure));
            Assert.Contains("IsOverLimit", rows[0].CertificationFailures);
            Assert.Contains("IsNotEnoughLocations 7", rows[0].CertificationFailures);
        }

        [Fact]
        public void AnEuGmp2022ReportJudgesByTheAlarmLimitSetInIt()
        {
            // Grade D in operation allows 3 520 000 /m³ at 0.5 µm; the report lowers it to 3000.
            Seed(("A", 290, FlowFaultStatus.None), ("A", 310, FlowFaultStatus.None), ("B", 300, FlowFaultStatus.None), ("B", 340, FlowFaultStatus.None));
            var report = Report("EU GMP: 2022", "D", 10);
            report.RoomStatus = "in-operation";
            report.CertificationAlarmLimits[0].AlarmLimit = 3000;
            report.CertificationAlarmLimits[0].IsEditable = true;

            var rows = ComplianceReport.GetComplianceDatum(report).Locations;

            Assert.All(rows, row => Assert.Equal(3000, row.TargetConcentrationLimit));
            Assert.Equal(new bool?[] { false, true }, rows.Select(row => row.IsLocationFailure));
        }
    }
}
