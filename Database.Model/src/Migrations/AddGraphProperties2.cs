/*
 * Adds two columns to the Graphs table and removes them again on rollback. Up adds a nullable
 * CreatedByUsername string and a required LastAccessed DateTime. Down drops both. BuildTargetModel
 * describes the whole schema as it stands once Up has run: every entity's columns, keys, indexes
 * and relationships. It is descriptive metadata only, and running it creates or alters no tables.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Database.Model.Migrations
{
    /// <summary>
    /// The DbContext attribute ties this migration to ConfigDbContext, so only that context applies
    /// it. The Migration attribute's ID is the name EF Core stores in its history table once Up
    /// succeeds. EF Core orders migrations by sorting these IDs as strings, so the prefix must sort
    /// after every earlier migration's.
    /// </summary>
    [DbContext(typeof(ConfigDbContext))]
    [Migration("20210609135043_AddGraphProperties2")]
    public class AddGraphProperties2 : Migration
    {
        /// <summary>
        /// Only adds columns, so rows already in Graphs survive. Each existing row takes a value
        /// chosen by the nullable and default settings below.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Nullable, so existing graphs get NULL here with no backfill step. Reading code must
            // allow a graph that has no creator name.
            migrationBuilder.AddColumn<string>(
                name: "CreatedByUsername",
                table: "Graphs",
                nullable: true);

            // A non-nullable column added to a table that may already hold rows needs a default
            // for those rows. This default equals DateTime.MinValue, so any graph stored before
            // this migration reads LastAccessed as MinValue until code writes a real time. Kind is
            // Unspecified, so the value carries no time zone.
            migrationBuilder.AddColumn<DateTime>(
                name: "LastAccessed",
                table: "Graphs",
                nullable: false,
                defaultValue: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
        }

        /// <summary>
        /// Reverses Up by dropping both columns, and whatever they held is lost. Running Up again
        /// afterwards brings back NULL and the MinValue default, not the old values.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropColumn(
                name: "CreatedByUsername",
                table: "Graphs");

            migrationBuilder.DropColumn(
                name: "LastAccessed",
                table: "Graphs");
        }

        /// <summary>
        /// Entities are named by string rather than by CLR type. The model therefore stays fixed
        /// even if the current entity classes change later. The first block for each entity lists
        /// its properties, key, indexes and table; relationships follow in a second pass near the
        /// end.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            // Records the EF Core version string that produced this model description.
            modelBuilder
                .HasAnnotation("ProductVersion", "2.2.6-servicing-10079");

            // NewVersion is indexed but not unique, so the same version string may appear in more
            // than one row.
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

            // InstrumentId is a nullable int, so an audit entry need not belong to an instrument.
            // Its link to Instrument is configured in the relationship pass further down.
            modelBuilder.Entity("Database.Model.AuditLog", b =>
                {
                    b.Property<int>("AuditLogId")
                        .ValueGeneratedOnAdd();

                    b.Property<string>("After");

                    b.Property<string>("Before");

                    b.Property<string>("Comment");

                    b.Property<DateTime?>("CommentCreatedOn");

                    b.Property<string>("CommentUsername");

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

                    // This composite index serves lookups that filter on one instrument and range
                    // over or sort by CreatedOn. The single-column InstrumentId index above covers
                    // plain instrument filters.
                    b.HasIndex("InstrumentId", "CreatedOn");

                    b.ToTable("AuditLogs");
                });

            // GeneratedPdf is a byte array kept in the report row itself. The *Csv properties are
            // plain strings, so no foreign keys check the lists they hold.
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

            // GeneratedFrom and Type are marked IsRequired, so their columns reject NULL; the
            // other strings here are nullable. The byte array FileContent holds the file body in
            // the row.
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

            // Like Graph, DataTable has LastAccessed and CreatedByUsername. Unlike Graph, it also
            // indexes LastAccessed, so queries ordered by last access only have an index on this
            // table.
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

                    b.Property<DateTime>("LastAccessed");

                    b.Property<string>("LocationsCsv");

                    b.Property<string>("ModelsCsv");

                    b.Property<string>("Name");

                    b.Property<string>("ParticleSizesCsv");

                    b.Property<string>("PresetsCsv");

                    b.Property<string>("TagsCsv");

                    b.Property<string>("UnitsCsv");

                    b.Property<string>("UsersCsv");

                    b.Property<string>("VisibleColumnsCsv");

                    b.HasKey("DataTableId");

                    b.HasIndex("CreatedOn");

                    b.HasIndex("LastAccessed");

                    b.ToTable("DataTables");
                });

            // The snapshot after Up: CreatedByUsername and LastAccessed are the two columns this
            // migration adds. Only CreatedOn is indexed, so filtering or sorting by the new
            // columns scans the table.
            modelBuilder.Entity("Database.Model.Graph", b =>
                {
                    b.Property<int>("GraphId")
                        .ValueGeneratedOnAdd();

                    b.Property<string>("AxisSettings");

                    b.Property<string>("CreatedByUsername");

                    b.Property<DateTime>("CreatedOn");

                    b.Property<DateTime?>("DataEndDate");

                    b.Property<DateTime?>("DataStartDate");

                    b.Property<DateTime>("LastAccessed");

                    b.Property<string>("Name");

                    b.HasKey("GraphId");

                    b.HasIndex("CreatedOn");

                    b.ToTable("Graphs");
                });

            // Several connection fields are nullable (AutoReconnect, TcpPort, ModbusAddress), so
            // an instrument row may lack any of them.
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

                    b.Property<double>("ViewVolume");

                    b.HasKey("InstrumentId");

                    b.HasIndex("LegacyLocationListId");

                    b.HasIndex("MACAddress");

                    b.HasIndex("Name");

                    // Unique index: inserting a second instrument with an existing serial number
                    // fails in the database, not in EF Core.
                    b.HasIndex("SerialNumber")
                        .IsUnique();

                    b.ToTable("Instruments");
                });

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

                    // The alternate key makes each LocationNumber unique within one
                    // LegacyLocationListId. Two lists may both use number 1, but one list cannot
                    // hold it twice. EF Core treats alternate key values as identifying the row,
                    // so they are not meant to change after insert.
                    b.HasAlternateKey("LegacyLocationListId", "LocationNumber");

                    b.HasIndex("GroupName");

                    b.HasIndex("Name");

                    b.HasIndex("ShortName");

                    b.ToTable("LegacyLocations");
                });

            modelBuilder.Entity("Database.Model.LegacyLocationList", b =>
                {
                    b.Property<int>("LegacyLocationListId")
                        .ValueGeneratedOnAdd();

                    b.Property<bool>("IsDefault");

                    b.Property<string>("Name");

                    // Required, with a database default. Because of ValueGeneratedOnAdd, EF Core
                    // leaves the column out of the INSERT when the property still holds its CLR
                    // default (null), and the database stores "LegacyOther".
                    b.Property<string>("Type")
                        .IsRequired()
                        .ValueGeneratedOnAdd()
                        .HasDefaultValue("LegacyOther");

                    b.HasKey("LegacyLocationListId");

                    b.HasIndex("Name");

                    b.ToTable("LegacyLocationLists");
                });

            // InstrumentId is a non-nullable int, so every sample must belong to an instrument.
            // DataSource is the only required string.
            modelBuilder.Entity("Database.Model.Sample", b =>
                {
                    b.Property<int>("SampleId")
                        .ValueGeneratedOnAdd();

                    b.Property<string>("CertificationName");

                    b.Property<decimal?>("ConfiguredParticleDensity");

                    b.Property<string>("DataSource")
                        .IsRequired();

                    b.Property<int>("FlowFaultStatus");

                    b.Property<string>("GroupName");

                    b.Property<int>("InstrumentId");

                    b.Property<bool>("IsAlarm");

                    b.Property<bool>("IsAnalogAlarm");

                    b.Property<bool>("IsAnalogWarning");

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

                    // Serves range queries over one instrument's timeline. The unique index below
                    // also starts with these two columns but is kept for its uniqueness rule.
                    b.HasIndex("InstrumentId", "Timestamp");

                    // Allows at most one sample per instrument, timestamp and location name.
                    // Saving a second sample with the same three values makes the database reject
                    // the insert.
                    b.HasIndex("InstrumentId", "Timestamp", "LocationName")
                        .IsUnique();

                    b.ToTable("Samples");
                });

            // Name/value pairs attached to a sample. The composite indexes let lookups by sample
            // then name, or by sample, name and value, be answered from the index.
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

            // Data and ParticleSize are nullable doubles, so a value may carry a label but no
            // size, or no reading at all. Each composite index starts with SampleId, which matches
            // reading all values of one sample filtered by label or size, optionally restricted to
            // valid ones.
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

                    // Unique pair: one value per setting name per username. SettingName is
                    // required, but Username is nullable, so settings need not be tied to a user.
                    b.HasIndex("SettingName", "Username")
                        .IsUnique();

                    b.ToTable("Settings");
                });

            modelBuilder.Entity("Database.Model.User", b =>
                {
                    // The username string itself is the primary key, capped at 25 characters.
                    // Setting refers to users by this string. The CreatedByUsername columns
                    // elsewhere are plain strings with no relationship to this table.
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

            // Second pass: these blocks add relationships to entities already declared above, and
            // do not redeclare them.
            modelBuilder.Entity("Database.Model.AuditLog", b =>
                {
                    // Optional link on the nullable InstrumentId. No OnDelete is given here,
                    // unlike the cascading links below, so deleting an instrument does not remove
                    // its audit entries through this relationship.
                    b.HasOne("Database.Model.Instrument", "Instrument")
                        .WithMany("AuditLogs")
                        .HasForeignKey("InstrumentId");
                });

            modelBuilder.Entity("Database.Model.Instrument", b =>
                {
                    // Optional link: instruments may have no legacy location list, matching the
                    // nullable LegacyLocationListId.
                    b.HasOne("Database.Model.LegacyLocationList", "LegacyLocationList")
                        .WithMany("Instruments")
                        .HasForeignKey("LegacyLocationListId");
                });

            modelBuilder.Entity("Database.Model.LegacyLocation", b =>
                {
                    // No navigation name is given on the LegacyLocation side, so only the list
                    // exposes the collection. Cascade means deleting a list deletes all its
                    // locations.
                    b.HasOne("Database.Model.LegacyLocationList")
                        .WithMany("LegacyLocations")
                        .HasForeignKey("LegacyLocationListId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("Database.Model.Sample", b =>
                {
                    // First step of a cascade chain: deleting an instrument deletes its samples.
                    // Those deletions in turn remove each sample's data tags and values through
                    // the two relationships below.
                    b.HasOne("Database.Model.Instrument", "Instrument")
                        .WithMany("Samples")
                        .HasForeignKey("InstrumentId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("Database.Model.SampleDataTag", b =>
                {
                    // Deleting a sample removes its data tags.
                    b.HasOne("Database.Model.Sample", "Sample")
                        .WithMany("SampleDataTags")
                        .HasForeignKey("SampleId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("Database.Model.SampleValue", b =>
                {
                    // Deleting a sample removes its values; together with the rule above, no tag
                    // or value can outlive its sample.
                    b.HasOne("Database.Model.Sample", "Sample")
                        .WithMany("SampleValues")
                        .HasForeignKey("SampleId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("Database.Model.Setting", b =>
                {
                    // WithMany() with no name means User exposes no settings collection. Username
                    // is nullable on Setting, so the relationship is optional.
                    b.HasOne("Database.Model.User", "User")
                        .WithMany()
                        .HasForeignKey("Username");
                });
        }
    }
}
