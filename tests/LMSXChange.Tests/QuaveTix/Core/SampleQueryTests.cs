using System;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Linq;
using BrivaTia.v200.Concretes;
using Database.Model;
using Microsoft.EntityFrameworkCore;
using QuaveTix.Helpers;
using Xunit;
using Sample = Database.Model.Sample;

namespace LMSXChange.Tests.QuaveTix.Core
{
    /// <summary>
    /// DatabaseHelper.GetSamplesDbCommand in the three forms its callers use (data table, graphs,
    /// compliance report), run on the test's LMSXChange.db as the callers run it.
    /// </summary>
    [Collection("LMSXChange.db")]
    public class SampleQueryTests
    {
        private static readonly DateTime Start = new DateTime(2024, 3, 1, 8, 0, 0, DateTimeKind.Utc);

        private static void SeedSamples()
        {
            Directory.CreateDirectory(ConfigDbContext.AppDataPath);
            using (var db = new ConfigDbContext())
            {
                db.Database.Migrate();
                db.Instruments.RemoveRange(db.Instruments.Where(instrument => instrument.SerialNumber == "QT-SAMPLES"));
                db.SaveChanges();

                var instrument = new Instrument { SerialNumber = "QT-SAMPLES", ModelName = "Apex Z3", FlowRate = 1, FlowRateUnits = "CFM" };
                // Room A at 8:00, 9:00, 10:00; room B at 9:00; 0.5 µm counts 10, 20, 30 and 40.
                var samples = new[] { ("Room A", "Grade A", 0, 10d), ("Room A", "Grade A", 1, 20d), ("Room A", "Grade A", 2, 30d), ("Room B", "Grade B", 1, 40d) };
                foreach (var (location, group, hour, count) in samples)
                {
                    instrument.Samples.Add(new Sample
                    {
                        Timestamp = Start.AddHours(hour), LocationName = location, GroupName = group, SampleTimeSeconds = 60,
                        DataSource = InstrumentDataSource.Imported,
                        SampleValues = { new SampleValue { ParticleSize = 0.5, Label = "0.5", Data = count, IsValid = true } }
                    });
                }
                db.Instruments.Add(instrument);
                db.SaveChanges();
            }
        }

        private static List<(string location, double count)> Read(DbCommand command)
        {
            var rows = new List<(string, double)>();
            using (var db = new ConfigDbContext())
            using (var connection = db.Database.GetDbConnection())
            using (command)
            {
                // The context's connection is already open, as the callers use it.
                command.Connection = connection;
                using (var reader = command.ExecuteReader())
                    while (reader.Read())
                        rows.Add(((string)reader["LocationName"], Convert.ToDouble(reader["Data0"])));
            }
            return rows;
        }

        [Fact]
        public void SamplesAreFilteredByLocationGroupAndTimeInEachCallersForm()
        {
            SeedSamples();
            var channels = new List<Channel> { new Channel { ParticleSize = 0.5 } };
            var instrument = new List<global::QuaveTix.Views.Data.DataTable.SimpleInstrument>();
            using (var db = new ConfigDbContext())
                instrument.Add(new global::QuaveTix.Views.Data.DataTable.SimpleInstrument { InstrumentId = db.Instruments.Single(i => i.SerialNumber == "QT-SAMPLES").InstrumentId });

            // Data table: the first page (2 rows) of the instrument's samples from 9:00 on, sorted by
            // the 0.5 µm column, highest first, and the total of all pages.
            var (tableCommand, total) = DatabaseHelper.GetSamplesDbCommand(channels, new List<string>(), null, null, instrument, null, null, null, null, null, null, null, null, null,
                Start.AddHours(1), null, "Data0", "desc", 2, 0, includeTotalItemCount: true, unitsSelected: new Dictionary<string, bool> { { "Air_raw", true } });
            Assert.Equal(3, total);
            Assert.Equal(new[] { ("Room B", 40d), ("Room A", 30d) }, Read(tableCommand));

            // Graphs: one location between two times, oldest first.
            var (graphCommand, _) = DatabaseHelper.GetSamplesDbCommand(distinctChannels: channels, locations: new List<string> { "Room A" },
                startDate: Start, endDate: Start.AddHours(1), sortField: "Timestamp", sortOrder: "asc");
            Assert.Equal(new[] { ("Room A", 10d), ("Room A", 20d) }, Read(graphCommand));

            // Compliance report: a group's samples in the report's time range.
            var reportCommand = DatabaseHelper.GetSamplesDbCommand(channels, sampleGroups: new List<string> { "Grade B" }, sampleLocations: null,
                dateStart: Start, dateEnd: Start.AddHours(2)).Item1;
            Assert.Equal(new[] { ("Room B", 40d) }, Read(reportCommand));
        }
    }
}
