using System;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Linq;
using Database.Model;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Xunit;

namespace LMSXChange.Tests.DatabaseModel
{
    /// <summary>
    /// ConfigDbContext on the test's own LMSXChange.db (the AppDataPath app setting of the test
    /// project). All tests share that one file, so they run one after the other.
    /// </summary>
    [Collection("LMSXChange.db")]
    public class ConfigDbContextTests
    {
        private static ConfigDbContext MigratedContext()
        {
            Directory.CreateDirectory(ConfigDbContext.AppDataPath);
            var db = new ConfigDbContext();
            db.Database.Migrate();
            return db;
        }

        private static List<string[]> Rows(DbConnection connection, string sql, params object[] values)
        {
            var rows = new List<string[]>();
            using (var command = connection.CreateCommand())
            {
                command.CommandText = sql;
                for (var i = 0; i < values.Length; i++)
                {
                    var parameter = command.CreateParameter();
                    parameter.ParameterName = "@p" + i;
                    parameter.Value = values[i];
                    command.Parameters.Add(parameter);
                }
                using (var reader = command.ExecuteReader())
                    while (reader.Read())
                        rows.Add(Enumerable.Range(0, reader.FieldCount).Select(i => Convert.ToString(reader.GetValue(i))).ToArray());
            }
            return rows;
        }

        private static SortedSet<string> DatabaseSchema(DbConnection connection)
        {
            var schema = new SortedSet<string>();
            foreach (var table in Rows(connection, "select name from sqlite_master where type = 'table' and name not like 'sqlite_%' and name <> '__EFMigrationsHistory'").Select(row => row[0]))
            {
                foreach (var column in Rows(connection, "select * from pragma_table_info(@p0)", table))
                    schema.Add($"{table}.{column[1]} {column[2]}{(column[3] == "1" ? " not null" : "")}");
                foreach (var index in Rows(connection, "select * from pragma_index_list(@p0)", table).Where(index => index[3] != "pk"))
                    schema.Add($"{table} index ({string.Join(",", Rows(connection, "select * from pragma_index_info(@p0)", index[1]).Select(column => column[2]))}){(index[2] == "1" ? " unique" : "")}");
                foreach (var foreignKey in Rows(connection, "select * from pragma_foreign_key_list(@p0)", table))
                    schema.Add($"{table}.{foreignKey[3]} -> {foreignKey[2]}.{foreignKey[4]}");
            }
            return schema;
        }

        private static SortedSet<string> ModelSchema(IModel model)
        {
            var schema = new SortedSet<string>();
            foreach (var entity in model.GetEntityTypes())
            {
                var table = entity.GetTableName();
                foreach (var property in entity.GetProperties())
                    schema.Add($"{table}.{property.GetColumnName()} {property.GetRelationalTypeMapping().StoreType}{(property.IsNullable ? "" : " not null")}");
                foreach (var index in entity.GetIndexes())
                    schema.Add($"{table} index ({string.Join(",", index.Properties.Select(p => p.GetColumnName()))}){(index.IsUnique ? " unique" : "")}");
                foreach (var key in entity.GetKeys().Where(key => !key.IsPrimaryKey()))
                    schema.Add($"{table} index ({string.Join(",", key.Properties.Select(p => p.GetColumnName()))}) unique");
                foreach (var foreignKey in entity.GetForeignKeys())
                    schema.Add($"{table}.{foreignKey.Properties[0].GetColumnName()} -> {foreignKey.PrincipalEntityType.GetTableName()}.{foreignKey.PrincipalKey.Properties[0].GetColumnName()}");
            }
            return schema;
        }

        [Fact]
        public void MigrateCreatesAFreshDatabaseWithTheSnapshotSchema()
        {
            File.Delete(ConfigDbContext.AppDataPath + "\\LMSXChange.db");

            using (var db = MigratedContext())
            {
                // The model the program runs with is the one the migrations were generated to.
                var snapshot = db.GetService<IMigrationsAssembly>().ModelSnapshot.Model;
                Assert.False(db.GetService<IMigrationsModelDiffer>().HasDifferences(snapshot, db.Model));

                Assert.Equal(db.Database.GetMigrations(), db.Database.GetAppliedMigrations());

                var expected = ModelSchema(db.Model);
                // Two leftovers of the given migrations: SQLite cannot drop a column, so the CSV
                // that SupportEditableCertificationAlarmLimits converted stays; AddLegacyLocationList
                // creates one index by its own SQL that the model does not name.
                expected.Add("ComplianceReports.ParticleSizesCsv TEXT");
                expected.Add("LegacyLocations index (LocationNumber,ShortName)");
                var actual = DatabaseSchema(db.Database.GetDbConnection());
                Assert.Empty(expected.Except(actual));
                Assert.Empty(actual.Except(expected));
            }
        }

        [Fact]
        public void GeneratingTheMigrationScriptKeepsTheConfigurationFiles()
        {
            var folder = Path.Combine(ConfigDbContext.AppDataPath, Guid.NewGuid().ToString("N"));
            var file = Path.Combine(folder, "Cleanroom.lscx");
            Directory.CreateDirectory(folder);
            File.WriteAllText(file, "{}");
            try
            {
                using (var db = new ConfigDbContext())
                    Assert.Contains("INSERT INTO \"ConfigurationFiles\"", db.GetService<IMigrator>().GenerateScript());

                Assert.True(File.Exists(file));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void UniqueIndexesRefuseADuplicate()
        {
            var serialNumber = Guid.NewGuid().ToString("N");
            var timestamp = new DateTime(2024, 1, 2, 3, 4, 5, DateTimeKind.Utc);
            var username = "u" + Guid.NewGuid().ToString("N").Substring(0, 12);
            int instrumentId;
            using (var db = MigratedContext())
            {
                var instrument = new Instrument { SerialNumber = serialNumber };
                instrument.Samples.Add(new Sample { Timestamp = timestamp, LocationName = "LOC001" });
                // The same instrument and time may repeat with another location.
                instrument.Samples.Add(new Sample { Timestamp = timestamp, LocationName = "LOC002" });
                db.Instruments.Add(instrument);
                db.Users.Add(new User { Username = username });
                db.Settings.Add(new Setting { SettingName = "Language", Username = username, Value = "\"en\"" });
                db.SaveChanges();
                instrumentId = instrument.InstrumentId;
            }

            var duplicates = new Action<ConfigDbContext>[]
            {
                db => db.Instruments.Add(new Instrument { SerialNumber = serialNumber }),
                db => db.Samples.Add(new Sample { InstrumentId = instrumentId, Timestamp = timestamp, LocationName = "LOC001" }),
                db => db.Settings.Add(new Setting { SettingName = "Language", Username = username, Value = "\"de\"" })
            };
            foreach (var addDuplicate in duplicates)
            {
                using (var db = new ConfigDbContext())
                {
                    addDuplicate(db);
                    var exception = Assert.Throws<DbUpdateException>(() => db.SaveChanges());
                    Assert.Contains("UNIQUE", exception.InnerException.Message);
                }
            }
        }

        [Fact]
        public void LocationListKeepsItsFirstEnumType()
        {
            int listId;
            using (var db = MigratedContext())
            {
                var list = new LegacyLocationList { Name = "Apex Z3 list", Type = ConfigurationType.GalriNor3 };
                db.LegacyLocationLists.Add(list);
                db.SaveChanges();
                listId = list.LegacyLocationListId;
            }

            using (var db = new ConfigDbContext())
                Assert.Equal(ConfigurationType.GalriNor3, db.LegacyLocationLists.Single(list => list.LegacyLocationListId == listId).Type);
        }
    }
}
