/*
 * Adds a nullable VisibleColumnsCsv text column to the DataTables table and describes the whole
 * data model as it stands once that column exists. Up adds the column and Down drops it again, so
 * applying and then reverting leaves the schema as it was, though any stored values are lost.
 * BuildTargetModel rebuilds every entity, key, index and relationship of ConfigDbContext by string
 * name. EF Core exposes that rebuilt model as the migration's target model. The migration ID
 * orders this step against the other migrations of the same context.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using System;

namespace Database.Model.Migrations
{
    /// <summary>
    /// Binds the migration to ConfigDbContext, so it is only discovered and applied when migrations
    /// run for that context.
    /// </summary>
    [DbContext(typeof(ConfigDbContext))]
    [Migration("20210201233842_AddVisibleColumns")]
    public class AddVisibleColumns : Migration
    {
        /// <summary>
        /// Only one column is added. Because it is nullable, existing DataTables rows receive NULL,
        /// so no default value or data backfill is needed, but code reading the property must
        /// handle null.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // No maximum length is set, so the provider's default string column type is used.
            migrationBuilder.AddColumn<string>(
                name: "VisibleColumnsCsv",
                table: "DataTables",
                nullable: true);
        }

        /// <summary>
        /// Reverts Up. Rolling back past this migration discards every stored VisibleColumnsCsv
        /// value, and running Up again brings the column back empty.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropColumn(
                name: "VisibleColumnsCsv",
                table: "DataTables");
        }

        /// <summary>
        /// Lists the full model after this migration rather than only the change. The
        /// VisibleColumnsCsv property in the DataTable entity below is what makes this model agree
        /// with the schema that Up produces.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            // Records which EF Core version built this model. It is metadata only and changes no
            // table or column.
            modelBuilder
                .HasAnnotation("ProductVersion", "2.2.6-servicing-10079");

            // Entities are named by CLR type name strings, so this description does not depend on
            // the current shape of the entity classes.
            modelBuilder.Entity("Database.Model.ApplicationUpgrade", b =>
                {
                    // With ValueGeneratedOnAdd on an int key, the database assigns the value on
                    // insert. New entities leave it at 0 and receive the generated id after
                    // SaveChanges. Every int key below follows the same pattern.
                    b.Property<int>("ApplicationUpgradeId")
                        .ValueGeneratedOnAdd();

                    b.Property<DateTime>("FirstRunOn");

                    b.Property<string>("NewVersion");

                    b.HasKey("ApplicationUpgradeId");

                    // Non-unique index, so several upgrade rows may record the same NewVersion; it
                    // only speeds up lookups by version.
                    b.HasIndex("NewVersion");

                    b.ToTable("ApplicationUpgrades");
                });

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

                    // Nullable, so an audit entry can exist without an instrument. The foreign key
                    // to Instrument is declared in the relationship section further down.
                    b.Property<int?>("InstrumentId");

                    b.Property<bool>("IsCollectionModified");

                    b.Property<string>("PropertyName");

                    b.Property<string>("Username");

                    b.HasKey("AuditLogId");

                    // Every AuditLog column gets its own index, including the free-text Before and
                    // After values. Each insert therefore maintains ten secondary indexes besides
                    // the key.
                    b.HasIndex("After");

                    b.HasIndex("Before");

                    b.HasIndex("ConfigFileName");

                    b.HasIndex("CreatedOn");

                    b.HasIndex("Identifier");

                    b.HasIndex("InstrumentId");

                    b.HasIndex("IsCollectionModified");

                    b.HasIndex("PropertyName");

                    b.HasIndex("Username");

                    // The composite index lets one index serve queries that filter on a single
                    // instrument and range or sort on CreatedOn, such as the entries for
                    // instrument 5 between two times.
                    b.HasIndex("InstrumentId", "CreatedOn");

                    b.ToTable("AuditLogs");
                });

            // Stores a report's settings and its rendered PDF bytes in the same row. Selections
            // such as particle sizes, groups and locations are kept as CSV text rather than as
            // related tables.
            modelBuilder.Entity("Database.Model.ComplianceReport", b =>
                {
                    b.Property<int>("ComplianceReportId")
                        .ValueGeneratedOnAdd();

                    b.Property<string>("CertificationClassOrGrade");

                    b.Property<string>("CertificationType");

                    b.Property<string>("CreatedByUsername");

                    b.Property<DateTime>("CreatedOn");

                    // Both range ends are nullable, so a report can leave either end of its data
                    // range open.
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

            // Configuration files are stored as raw bytes in FileContent, with creation and
            // modification stamps that are both indexed.
            modelBuilder.Entity("Database.Model.ConfigurationFile", b =>
                {
                    b.Property<int>("ConfigurationFileId")
                        .ValueGeneratedOnAdd();

                    b.Property<string>("CreatedByUsername");

                    b.Property<DateTime>("CreatedOn");

                    b.Property<byte[]>("FileContent");

                    // IsRequired makes GeneratedFrom NOT NULL, so inserting a file whose
                    // GeneratedFrom is null is rejected by the database.
                    b.Property<string>("GeneratedFrom")
                        .IsRequired();

                    b.Property<string>("ModifiedByUsername");

                    b.Property<DateTime>("ModifiedOn");

                    b.Property<string>("Name");

                    // Type is NOT NULL like GeneratedFrom, so every stored configuration file must
                    // carry a type.
                    b.Property<string>("Type")
                        .IsRequired();

                    b.HasKey("ConfigurationFileId");

                    b.HasIndex("CreatedOn");

                    b.HasIndex("ModifiedOn");

                    b.ToTable("ConfigurationFiles");
                });

            // This is the entity whose table Up extends. Like the other CSV properties here,
            // VisibleColumnsCsv is plain text with no structure enforced by the database.
            modelBuilder.Entity("Database.Model.DataTable", b =>
                {
                    b.Property<int>("DataTableId")
                        .ValueGeneratedOnAdd();

                    b.Property<string>("AlertsCsv");

                    b.Property<string>("CertificationsCsv");

                    b.Property<string>("CreatedByUsername");

                    b.Property<DateTime>("CreatedOn");

                    b.Property<DateTime?>("DataEndDate");

                    // Holds a count of seconds, so 86400 is one day. It is nullable and sits
                    // beside the fixed start and end dates.
                    b.Property<int?>("DataRollingTimeRangeInSeconds");

                    b.Property<DateTime?>("DataStartDate");

                    b.Property<string>("GroupsCsv");

                    b.Property<string>("InstrumentsCsv");

                    b.Property<bool>("IsLpcOnly");

                    b.Property<string>("LocationsCsv");

                    b.Property<string>("ModelsCsv");

                    b.Property<string>("Name");

                    b.Property<string>("ParticleSizesCsv");

                    b.Property<string>("PresetsCsv");

                    b.Property<string>("TagsCsv");

                    b.Property<string>("UnitsCsv");

                    // This line must match the AddColumn in Up: same name, string type and
                    // nullable.
                    b.Property<string>("VisibleColumnsCsv");

                    b.HasKey("DataTableId");

                    b.HasIndex("CreatedOn");

                    b.ToTable("DataTables");
                });

            // The control-line thresholds are separate nullable doubles, so each line can be
            // present or absent on its own.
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

                    b.Property<bool>("IsLpcOnly");

                    b.Property<string>("ModelsCsv");

                    b.Property<string>("Name");

                    b.Property<string>("SampleAlertsCsv");

                    b.Property<string>("SampleCertificationsCsv");

                    b.Property<string>("SampleGroupsCsv");

                    b.Property<string>("SampleLocationsCsv");

                    b.Property<string>("SamplePresetsCsv");

                    b.Property<string>("SampleTagsCsv");

                    b.Property<bool>("UseDataSampling");

                    b.Property<bool>("UseLogarithmicVerticalAxis");

                    b.HasKey("GraphId");

                    b.HasIndex("CreatedOn");

                    b.ToTable("Graphs");
                });

            // The connection details (ComPort, IpAddress with TcpPort, and ModbusAddress) are all
            // optional columns. None of them is required at the database level.
            modelBuilder.Entity("Database.Model.Instrument", b =>
                {
                    b.Property<int>("InstrumentId")
                        .ValueGeneratedOnAdd();

                    // A nullable bool, so the column can hold true, false or no value at all.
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

                    // At most one instrument row can carry a given serial number. Inserting or
                    // updating to a duplicate fails with a constraint error.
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

                    // The alternate key makes each LocationNumber unique within one list. Through
                    // EF, the values of alternate key properties cannot be changed once the row is
                    // saved.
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

                    // Type is required and has a database default of LegacyOther.
                    // ValueGeneratedOnAdd makes EF leave the column out of an insert when the
                    // property is null, so the database supplies that default; a value set
                    // explicitly is stored as given.
                    b.Property<string>("Type")
                        .IsRequired()
                        .ValueGeneratedOnAdd()
                        .HasDefaultValue("LegacyOther");

                    b.HasKey("LegacyLocationListId");

                    b.HasIndex("Name");

                    b.ToTable("LegacyLocationLists");
                });

            // Each sample belongs to exactly one instrument, because InstrumentId is a
            // non-nullable int. Its measured values and tags live in separate tables keyed by
            // SampleId.
            modelBuilder.Entity("Database.Model.Sample", b =>
                {
                    b.Property<int>("SampleId")
                        .ValueGeneratedOnAdd();

                    b.Property<string>("CertificationName");

                    b.Property<decimal?>("ConfiguredParticleDensity");

                    // DataSource is NOT NULL, so every sample must state where it came from.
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

                    // Rejects a second sample from the same instrument with the same timestamp and
                    // location name, so importing the same sample twice fails on insert. The
                    // non-unique index above is a prefix of this one.
                    b.HasIndex("InstrumentId", "Timestamp", "LocationName")
                        .IsUnique();

                    b.ToTable("Samples");
                });

            // Holds name and value pairs attached to a sample, with one row per pair.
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

                    // This index covers lookups on all three columns. The SampleId and Name index
                    // above is a prefix of it.
                    b.HasIndex("SampleId", "Name", "Value");

                    b.ToTable("SampleDataTags");
                });

            // Stores one reading per row for a sample. Data is a nullable double, so a reading can
            // carry a label and a particle size with no number.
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

                    // IsValid is placed last in these two indexes so that filtering one sample's
                    // readings by label or particle size can also restrict to valid rows.
                    b.HasIndex("SampleId", "Label", "IsValid");

                    b.HasIndex("SampleId", "ParticleSize", "IsValid");

                    b.ToTable("SampleValues");
                });

            // Holds named setting values, either tied to a user through Username or with Username
            // left null.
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

                    // A setting name can appear once per user, so saving the same setting twice
                    // for one user fails unless the existing row is updated.
                    b.HasIndex("SettingName", "Username")
                        .IsUnique();

                    b.ToTable("Settings");
                });

            modelBuilder.Entity("Database.Model.User", b =>
                {
                    // The key is the username itself, capped at 25 characters, so a longer
                    // username cannot be stored and no two users can share one.
                    b.Property<string>("Username")
                        .ValueGeneratedOnAdd()
                        .HasMaxLength(25);

                    // Non-nullable, so this date must hold a value for every user, including those
                    // never locked. The same applies to the other DateTime columns of this entity.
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

            // Entities are declared again here only to add foreign keys. By this point every
            // entity above already exists in the model.
            modelBuilder.Entity("Database.Model.AuditLog", b =>
                {
                    // The relationship is optional because InstrumentId is nullable. No cascade is
                    // declared, so deleting an instrument does not delete its audit entries
                    // through this relationship.
                    b.HasOne("Database.Model.Instrument", "Instrument")
                        .WithMany("AuditLogs")
                        .HasForeignKey("InstrumentId");
                });

            modelBuilder.Entity("Database.Model.Instrument", b =>
                {
                    // Optional, since LegacyLocationListId on Instrument is nullable, so an
                    // instrument may belong to no list.
                    b.HasOne("Database.Model.LegacyLocationList", "LegacyLocationList")
                        .WithMany("Instruments")
                        .HasForeignKey("LegacyLocationListId");
                });

            modelBuilder.Entity("Database.Model.LegacyLocation", b =>
                {
                    // HasOne is given no navigation name, so LegacyLocation has no property
                    // pointing back to its list. The foreign key is non-nullable and cascades, so
                    // deleting a list deletes its locations.
                    b.HasOne("Database.Model.LegacyLocationList")
                        .WithMany("LegacyLocations")
                        .HasForeignKey("LegacyLocationListId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("Database.Model.Sample", b =>
                {
                    // Deleting an instrument deletes its samples. The two cascades below then
                    // delete those samples' tags and values as well.
                    b.HasOne("Database.Model.Instrument", "Instrument")
                        .WithMany("Samples")
                        .HasForeignKey("InstrumentId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("Database.Model.SampleDataTag", b =>
                {
                    b.HasOne("Database.Model.Sample", "Sample")
                        .WithMany("SampleDataTags")
                        .HasForeignKey("SampleId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("Database.Model.SampleValue", b =>
                {
                    b.HasOne("Database.Model.Sample", "Sample")
                        .WithMany("SampleValues")
                        .HasForeignKey("SampleId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("Database.Model.Setting", b =>
                {
                    // WithMany has no navigation name, so User exposes no collection of settings.
                    // Username is nullable here, so a setting row need not belong to any user.
                    b.HasOne("Database.Model.User", "User")
                        .WithMany()
                        .HasForeignKey("Username");
                });
        }
    }
}
