/*
 * Adds a required double column, ViewVolume, to the Instruments table, and removes it again when
 * the migration is rolled back. Up fills every existing instrument row with 0 so the non-nullable
 * column can be added to a table that already holds data. Down drops the column and, with it, any
 * values stored there. BuildTargetModel records the whole model as it stands once this migration
 * has run. EF Core compares that snapshot with the next model change to work out what a later
 * migration must alter. Entities are named by string rather than by CLR type, so the snapshot
 * stays valid even when the model classes later change.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using System;

namespace Database.Model.Migrations
{
    /// <summary>
    /// The DbContext attribute binds this migration to ConfigDbContext. The Migration ID string
    /// sets the order in which migrations run, and it is the key written to the migrations history
    /// table once Up succeeds. Changing the ID would make the runner see this as a new migration
    /// that has not yet been applied.
    /// </summary>
    [DbContext(typeof(ConfigDbContext))]
    [Migration("20210107142743_AddViewVolume")]
    public class AddViewVolume : Migration
    {
        /// <summary>
        /// Runs when the database is migrated forward past this migration. It only adds one column,
        /// so existing rows and indexes are left as they are.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // A non-nullable column cannot be added to a table that already has rows unless it has
            // a default. The 0d default gives each existing instrument a ViewVolume of 0, which it
            // keeps until the application writes a real value.
            migrationBuilder.AddColumn<double>(
                name: "ViewVolume",
                table: "Instruments",
                nullable: false,
                defaultValue: 0d);
        }

        /// <summary>
        /// Reverses Up by dropping the column. Any ViewVolume values are lost, and applying Up
        /// again afterwards resets every instrument to 0 rather than restoring them.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropColumn(
                name: "ViewVolume",
                table: "Instruments");
        }

        /// <summary>
        /// Describes the target model after this migration. It must stay in step with Up, because
        /// editing it changes only what EF Core believes the schema to be, never the database
        /// itself.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            // Records the version of the EF Core tooling that generated this snapshot.
            modelBuilder
                .HasAnnotation("ProductVersion", "2.2.6-servicing-10079");

            // One row per application upgrade, keyed by an identity integer. The index on
            // NewVersion supports lookup by version string, but it is not unique, so the same
            // version may be recorded more than once.
            modelBuilder.Entity("Database.Model.ApplicationUpgrade", b =>
                {
                    b.Property<int>("ApplicationUpgradeId")
                        .ValueGeneratedOnAdd();

                    b.Property<DateTime>("FirstRunOn");

                    b.Property<string>("NewVersion");

                    b.HasKey("ApplicationUpgradeId");

                    b.HasIndex("NewVersion");

                    b.ToTable("ApplicationUpgrades");
                });

            // The InstrumentId column is nullable, so an audit entry can exist without any
            // instrument. Almost every column has its own single-column index so that entries can
            // be filtered by any of them.
            modelBuilder.Entity("Database.Model.AuditLog", b =>
                {
                    b.Property<int>("AuditLogId")
                        .ValueGeneratedOnAdd();

                    b.Property<string>("After");

                    b.Property<string>("Before");

                    b.Property<string>("ConfigFileName");

                    b.Property<string>("ConfigurationType");

                    b.Property<DateTime>("CreatedOn");

                    b.Property<string>("Identifier");

                    b.Property<int?>("InstrumentId");

                    b.Property<bool>("IsCollectionModified");

                    b.Property<string>("PropertyName");

                    b.Property<string>("Username");

                    b.HasKey("AuditLogId");

                    b.HasIndex("After");

                    b.HasIndex("Before");

                    b.HasIndex("ConfigFileName");

                    b.HasIndex("CreatedOn");

                    b.HasIndex("Identifier");

                    b.HasIndex("InstrumentId");

                    b.HasIndex("IsCollectionModified");

                    b.HasIndex("PropertyName");

                    b.HasIndex("Username");

                    // This composite index serves queries that pick one instrument's entries and
                    // then filter or sort them by CreatedOn. The single InstrumentId index above
                    // cannot serve the date part of such a query.
                    b.HasIndex("InstrumentId", "CreatedOn");

                    b.ToTable("AuditLogs");
                });

            // Stores the generated PDF bytes directly in the row. The start and end dates are
            // nullable, so a report can omit either bound. The columns whose names end in Csv are
            // plain strings, and the schema places no limit on what they contain.
            modelBuilder.Entity("Database.Model.ComplianceReport", b =>
                {
                    b.Property<int>("ComplianceReportId")
                        .ValueGeneratedOnAdd();

                    b.Property<string>("CertificationClassOrGrade");

                    b.Property<string>("CertificationType");

                    b.Property<string>("CreatedByUsername");

                    b.Property<DateTime>("CreatedOn");

                    b.Property<DateTime?>("DataEndDate");

                    b.Property<DateTime?>("DataStartDate");

                    b.Property<string>("GeneratedFrom");

                    b.Property<DateTime>("GeneratedOn");

                    b.Property<byte[]>("GeneratedPdf");

                    b.Property<string>("Name");

                    b.Property<string>("ParticleSizesCsv");

                    b.Property<string>("RoomAirFlow");

                    b.Property<double>("RoomArea");

                    b.Property<string>("RoomAreaUnits");

                    b.Property<string>("RoomStatus");

                    b.Property<string>("SampleGroupsCsv");

                    b.Property<string>("SampleLocationsCsv");

                    b.HasKey("ComplianceReportId");

                    b.HasIndex("CreatedOn");

                    b.ToTable("ComplianceReports");
                });

            // GeneratedFrom and Type are marked required and become NOT NULL columns, so an insert
            // that leaves either one null fails at the database. The other string columns accept
            // null.
            modelBuilder.Entity("Database.Model.ConfigurationFile", b =>
                {
                    b.Property<int>("ConfigurationFileId")
                        .ValueGeneratedOnAdd();

                    b.Property<string>("CreatedByUsername");

                    b.Property<DateTime>("CreatedOn");

                    b.Property<byte[]>("FileContent");

                    b.Property<string>("GeneratedFrom")
                        .IsRequired();

                    b.Property<string>("ModifiedByUsername");

                    b.Property<DateTime>("ModifiedOn");

                    b.Property<string>("Name");

                    b.Property<string>("Type")
                        .IsRequired();

                    b.HasKey("ConfigurationFileId");

                    b.HasIndex("CreatedOn");

                    b.HasIndex("ModifiedOn");

                    b.ToTable("ConfigurationFiles");
                });

            // DataRollingTimeRangeInSeconds sits alongside the nullable start and end dates. The
            // schema allows any mix of the three to be set, and only CreatedOn is indexed.
            modelBuilder.Entity("Database.Model.DataTable", b =>
                {
                    b.Property<int>("DataTableId")
                        .ValueGeneratedOnAdd();

                    b.Property<string>("AlertsCsv");

                    b.Property<string>("CertificationsCsv");

                    b.Property<string>("CreatedByUsername");

                    b.Property<DateTime>("CreatedOn");

                    b.Property<DateTime?>("DataEndDate");

                    b.Property<int?>("DataRollingTimeRangeInSeconds");

                    b.Property<DateTime?>("DataStartDate");

                    b.Property<string>("GroupsCsv");

                    b.Property<string>("InstrumentsCsv");

                    b.Property<string>("LocationsCsv");

                    b.Property<string>("ModelsCsv");

                    b.Property<string>("Name");

                    b.Property<string>("ParticleSizesCsv");

                    b.Property<string>("PresetsCsv");

                    b.Property<string>("TagsCsv");

                    b.Property<string>("UnitsCsv");

                    b.HasKey("DataTableId");

                    b.HasIndex("CreatedOn");

                    b.ToTable("DataTables");
                });

            // Each control-line value is a nullable double, so any of the alarm, warning or target
            // lines can be left out independently. The three booleans are non-nullable and default
            // to false.
            modelBuilder.Entity("Database.Model.Graph", b =>
                {
                    b.Property<int>("GraphId")
                        .ValueGeneratedOnAdd();

                    b.Property<string>("ChannelsCsv");

                    b.Property<double?>("ControlLineAlarmHigh");

                    b.Property<double?>("ControlLineAlarmLow");

                    b.Property<double?>("ControlLineTarget");

                    b.Property<double?>("ControlLineWarningHigh");

                    b.Property<double?>("ControlLineWarningLow");

                    b.Property<string>("CreatedByUsername");

                    b.Property<DateTime>("CreatedOn");

                    b.Property<DateTime?>("DataEndDate");

                    b.Property<int?>("DataRollingTimeRangeInSeconds");

                    b.Property<string>("DataSamplingAggregateFunction");

                    b.Property<DateTime?>("DataStartDate");

                    b.Property<string>("DisplayUnits");

                    b.Property<bool>("GroupInstruments");

                    b.Property<bool>("GroupLocations");

                    b.Property<string>("InstrumentsCsv");

                    b.Property<string>("Name");

                    b.Property<string>("SampleGroupsCsv");

                    b.Property<string>("SampleLocationsCsv");

                    b.Property<bool>("UseDataSampling");

                    b.Property<bool>("UseLogarithmicVerticalAxis");

                    b.HasKey("GraphId");

                    b.HasIndex("CreatedOn");

                    b.ToTable("Graphs");
                });

            // Instrument is the principal for Samples and AuditLogs, and in turn depends on an
            // optional LegacyLocationList through the nullable LegacyLocationListId.
            modelBuilder.Entity("Database.Model.Instrument", b =>
                {
                    b.Property<int>("InstrumentId")
                        .ValueGeneratedOnAdd();

                    b.Property<bool?>("AutoReconnect");

                    b.Property<string>("ComPort");

                    b.Property<double>("FlowRate");

                    b.Property<string>("FlowRateUnits");

                    b.Property<string>("IpAddress");

                    b.Property<bool>("IsLiquidParticleCounter");

                    b.Property<int?>("LegacyLocationListId");

                    b.Property<string>("MACAddress");

                    b.Property<int?>("ModbusAddress");

                    b.Property<string>("ModelName");

                    b.Property<string>("Name");

                    b.Property<string>("SerialNumber");

                    b.Property<int?>("TcpPort");

                    // This must match the AddColumn in Up in both type and nullability. If they
                    // differ, the next generated migration will issue an alter for this column.
                    b.Property<double>("ViewVolume");

                    b.HasKey("InstrumentId");

                    b.HasIndex("LegacyLocationListId");

                    b.HasIndex("MACAddress");

                    b.HasIndex("Name");

                    // No two instruments may share a SerialNumber, so inserting or updating to a
                    // duplicate raises a database error.
                    b.HasIndex("SerialNumber")
                        .IsUnique();

                    b.ToTable("Instruments");
                });

            // LegacyLocationListId is a non-nullable int here, so every location must belong to a
            // list.
            modelBuilder.Entity("Database.Model.LegacyLocation", b =>
                {
                    b.Property<int>("LegacyLocationId")
                        .ValueGeneratedOnAdd();

                    b.Property<string>("GroupName");

                    b.Property<int>("LegacyLocationListId");

                    b.Property<int>("LocationNumber");

                    b.Property<string>("Name");

                    b.Property<string>("ShortName");

                    b.HasKey("LegacyLocationId");

                    // The alternate key makes LocationNumber unique within each list, while the
                    // same number can appear in different lists. For example, list 1 and list 2
                    // may both have a location 5, but list 1 cannot have two. The alternate key
                    // can also serve as the target of a foreign key.
                    b.HasAlternateKey("LegacyLocationListId", "LocationNumber");

                    b.HasIndex("GroupName");

                    b.HasIndex("Name");

                    b.HasIndex("ShortName");

                    b.ToTable("LegacyLocations");
                });

            // The Type column is required but carries a database default.
            modelBuilder.Entity("Database.Model.LegacyLocationList", b =>
                {
                    b.Property<int>("LegacyLocationListId")
                        .ValueGeneratedOnAdd();

                    b.Property<bool>("IsDefault");

                    b.Property<string>("Name");

                    // ValueGeneratedOnAdd together with HasDefaultValue means that when Type is
                    // still null on insert, EF Core omits the column and the database supplies
                    // "LegacyOther". Any value that is set explicitly is written as given.
                    b.Property<string>("Type")
                        .IsRequired()
                        .ValueGeneratedOnAdd()
                        .HasDefaultValue("LegacyOther");

                    b.HasKey("LegacyLocationListId");

                    b.HasIndex("Name");

                    b.ToTable("LegacyLocationLists");
                });

            // A Sample is one reading from one instrument at one moment. Its per-size values and
            // its tags live in separate tables keyed by SampleId.
            modelBuilder.Entity("Database.Model.Sample", b =>
                {
                    b.Property<int>("SampleId")
                        .ValueGeneratedOnAdd();

                    b.Property<string>("CertificationName");

                    b.Property<decimal?>("ConfiguredParticleDensity");

                    // DataSource is the only required string in Sample. The three fault-status
                    // integers are non-nullable and indexed so that faulted samples can be
                    // filtered.
                    b.Property<string>("DataSource")
                        .IsRequired();

                    b.Property<int>("FlowFaultStatus");

                    b.Property<string>("GroupName");

                    b.Property<int>("InstrumentId");

                    b.Property<bool>("IsAlarm");

                    b.Property<bool>("IsWarning");

                    b.Property<int>("LaserFaultStatus");

                    b.Property<string>("LocationName");

                    b.Property<string>("PresetName");

                    b.Property<string>("RecipeName");

                    b.Property<int>("SampleTimeSeconds");

                    b.Property<int>("ServiceFaultStatus");

                    b.Property<string>("Tag");

                    b.Property<DateTime>("Timestamp");

                    b.Property<string>("UserName");

                    b.HasKey("SampleId");

                    b.HasIndex("CertificationName");

                    b.HasIndex("FlowFaultStatus");

                    b.HasIndex("GroupName");

                    b.HasIndex("InstrumentId");

                    b.HasIndex("LaserFaultStatus");

                    b.HasIndex("LocationName");

                    b.HasIndex("PresetName");

                    b.HasIndex("RecipeName");

                    b.HasIndex("SampleTimeSeconds");

                    b.HasIndex("ServiceFaultStatus");

                    b.HasIndex("Tag");

                    b.HasIndex("Timestamp");

                    b.HasIndex("UserName");

                    b.HasIndex("InstrumentId", "Timestamp");

                    // An instrument can store only one sample per timestamp per LocationName, so
                    // inserting a second sample with the same three values fails. The non-unique
                    // (InstrumentId, Timestamp) index above serves time-range queries that do not
                    // involve location.
                    b.HasIndex("InstrumentId", "Timestamp", "LocationName")
                        .IsUnique();

                    b.ToTable("Samples");
                });

            // Holds name/value pairs attached to a sample. None of the indexes is unique, so a
            // sample may carry the same name, or even the same name and value, more than once.
            modelBuilder.Entity("Database.Model.SampleDataTag", b =>
                {
                    b.Property<int>("SampleDataTagId")
                        .ValueGeneratedOnAdd();

                    b.Property<string>("Name");

                    b.Property<int>("SampleId");

                    b.Property<string>("Value");

                    b.HasKey("SampleDataTagId");

                    b.HasIndex("Name");

                    b.HasIndex("SampleId");

                    b.HasIndex("Value");

                    b.HasIndex("SampleId", "Name");

                    b.HasIndex("SampleId", "Name", "Value");

                    b.ToTable("SampleDataTags");
                });

            // Holds one measured value per sample and label or particle size. Data and
            // ParticleSize are nullable, so a row may carry either a size or a label without the
            // other. The composite indexes that end in IsValid let a query fetch only valid values
            // for one sample without reading the rows.
            modelBuilder.Entity("Database.Model.SampleValue", b =>
                {
                    b.Property<int>("SampleValueId")
                        .ValueGeneratedOnAdd();

                    b.Property<double?>("Data");

                    b.Property<string>("DataUnit");

                    b.Property<bool>("IsAlarm");

                    b.Property<bool>("IsValid");

                    b.Property<bool>("IsWarning");

                    b.Property<string>("Label");

                    b.Property<double?>("ParticleSize");

                    b.Property<int>("SampleId");

                    b.HasKey("SampleValueId");

                    b.HasIndex("Data");

                    b.HasIndex("IsAlarm");

                    b.HasIndex("IsValid");

                    b.HasIndex("IsWarning");

                    b.HasIndex("Label");

                    b.HasIndex("ParticleSize");

                    b.HasIndex("SampleId");

                    b.HasIndex("SampleId", "Label");

                    b.HasIndex("SampleId", "ParticleSize");

                    b.HasIndex("SampleId", "Label", "IsValid");

                    b.HasIndex("SampleId", "ParticleSize", "IsValid");

                    b.ToTable("SampleValues");
                });

            // The unique index on (SettingName, Username) allows one value per setting name for
            // each user. Because Username is nullable, a setting can also exist without any user.
            modelBuilder.Entity("Database.Model.Setting", b =>
                {
                    b.Property<int>("SettingId")
                        .ValueGeneratedOnAdd();

                    b.Property<string>("SettingName")
                        .IsRequired();

                    b.Property<string>("Username");

                    b.Property<string>("Value");

                    b.HasKey("SettingId");

                    b.HasIndex("Username");

                    b.HasIndex("SettingName", "Username")
                        .IsUnique();

                    b.ToTable("Settings");
                });

            // Users are keyed by Username itself, limited to 25 characters, so the same string is
            // what Settings.Username refers to. The lockout fields AccountLockedOn and
            // ConsecutiveFailedLogins are non-nullable and take CLR defaults until they are set.
            modelBuilder.Entity("Database.Model.User", b =>
                {
                    b.Property<string>("Username")
                        .ValueGeneratedOnAdd()
                        .HasMaxLength(25);

                    b.Property<DateTime>("AccountLockedOn");

                    b.Property<string>("AccountType");

                    b.Property<int>("ConsecutiveFailedLogins");

                    b.Property<DateTime>("CreatedOn");

                    b.Property<string>("Email");

                    b.Property<string>("FirstName");

                    b.Property<string>("HashedPassword");

                    b.Property<string>("HashedPasswordSalt");

                    b.Property<DateTime>("LastLogin");

                    b.Property<string>("LastName");

                    b.Property<int>("Level");

                    b.Property<DateTime>("PasswordCreatedOn");

                    b.Property<string>("Roles");

                    b.HasKey("Username");

                    b.ToTable("Users");
                });

            // Relationships are declared in a second pass over entities already defined above, and
            // EF Core merges this configuration with the earlier property definitions.
            modelBuilder.Entity("Database.Model.AuditLog", b =>
                {
                    // This relationship is optional because InstrumentId is nullable. No delete
                    // behaviour is set, so EF Core's default for optional relationships applies
                    // rather than cascade, and deleting an instrument does not delete its audit
                    // entries through this configuration.
                    b.HasOne("Database.Model.Instrument", "Instrument")
                        .WithMany("AuditLogs")
                        .HasForeignKey("InstrumentId");
                });

            // This relationship is optional, so an instrument need not belong to a location list.
            // No cascade is set here, unlike the LegacyLocation relationship below.
            modelBuilder.Entity("Database.Model.Instrument", b =>
                {
                    b.HasOne("Database.Model.LegacyLocationList", "LegacyLocationList")
                        .WithMany("Instruments")
                        .HasForeignKey("LegacyLocationListId");
                });

            // No navigation property is named on LegacyLocation, so the link is reachable only
            // through LegacyLocationList.LegacyLocations. Deleting a list deletes all of its
            // locations.
            modelBuilder.Entity("Database.Model.LegacyLocation", b =>
                {
                    b.HasOne("Database.Model.LegacyLocationList")
                        .WithMany("LegacyLocations")
                        .HasForeignKey("LegacyLocationListId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            // Deleting an instrument deletes its samples. Through the two cascades below, it also
            // deletes every SampleValue and SampleDataTag of those samples, so one delete can
            // remove a large number of rows.
            modelBuilder.Entity("Database.Model.Sample", b =>
                {
                    b.HasOne("Database.Model.Instrument", "Instrument")
                        .WithMany("Samples")
                        .HasForeignKey("InstrumentId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            // Cascade delete: removing a sample removes its data tags.
            modelBuilder.Entity("Database.Model.SampleDataTag", b =>
                {
                    b.HasOne("Database.Model.Sample", "Sample")
                        .WithMany("SampleDataTags")
                        .HasForeignKey("SampleId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            // Cascade delete: removing a sample removes its values.
            modelBuilder.Entity("Database.Model.SampleValue", b =>
                {
                    b.HasOne("Database.Model.Sample", "Sample")
                        .WithMany("SampleValues")
                        .HasForeignKey("SampleId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            // WithMany() is called without a collection name, so User has no navigation back to
            // its settings. The relationship is optional because Username is nullable, and
            // settings with a null Username belong to no user.
            modelBuilder.Entity("Database.Model.Setting", b =>
                {
                    b.HasOne("Database.Model.User", "User")
                        .WithMany()
                        .HasForeignKey("Username");
                });
#pragma warning restore 612, 618
        }
    }
}
