/*
 * Adds the five nullable connection columns AutoReconnect, ComPort, IpAddress, ModbusAddress and
 * TcpPort to the Instruments table, and describes the whole entity model of ConfigDbContext as it
 * stands once that change is applied. Up adds the columns and Down drops the same five, so
 * applying and then reverting restores the previous schema but discards any values stored in them.
 * BuildTargetModel lists every entity, property, index and relationship at this point. Its
 * Instrument entry declares the five properties with the same nullable types that Up creates, and
 * the two must stay in step.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Database.Model.Migrations
{
    /// <summary>
    /// The DbContext attribute binds this migration to ConfigDbContext. The Migration attribute's
    /// identifier sorts lexically against the other migrations' identifiers, and that sort decides
    /// the order in which they are applied.
    /// </summary>
    [DbContext(typeof(ConfigDbContext))]
    [Migration("20191010184655_AddInstrumentConnectionColumns")]
    public class AddInstrumentConnectionColumns : Migration
    {
        /// <summary>
        /// Each column is created with nullable set to true, so rows already in Instruments receive
        /// NULL and no default value has to be supplied.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // A nullable bool column corresponds to the bool? AutoReconnect property in the target
            // model below. It is three-valued: true, false, or unset.
            migrationBuilder.AddColumn<bool>(
                name: "AutoReconnect",
                table: "Instruments",
                nullable: true);

            // ComPort and IpAddress are plain strings with no maximum length configured. Their
            // format is therefore not constrained at the database level.
            migrationBuilder.AddColumn<string>(
                name: "ComPort",
                table: "Instruments",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "IpAddress",
                table: "Instruments",
                nullable: true);

            // ModbusAddress and TcpPort are nullable ints, matching the int? properties in the
            // target model. A row may leave either one unset.
            migrationBuilder.AddColumn<int>(
                name: "ModbusAddress",
                table: "Instruments",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "TcpPort",
                table: "Instruments",
                nullable: true);
        }

        /// <summary>
        /// Reverses Up by dropping the same five columns, and their data is lost. No index or
        /// foreign key in the target model covers these columns, so no drop has to happen before
        /// the others.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropColumn(
                name: "AutoReconnect",
                table: "Instruments");

            migrationBuilder.DropColumn(
                name: "ComPort",
                table: "Instruments");

            migrationBuilder.DropColumn(
                name: "IpAddress",
                table: "Instruments");

            migrationBuilder.DropColumn(
                name: "ModbusAddress",
                table: "Instruments");

            migrationBuilder.DropColumn(
                name: "TcpPort",
                table: "Instruments");
        }

        /// <summary>
        /// Describes the full model as it is after Up has run. It must agree with the entity
        /// classes, or later migrations will be computed against the wrong starting point.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            modelBuilder
                .HasAnnotation("ProductVersion", "2.2.6-servicing-10079");

            // InstrumentId is a nullable int, so an audit entry can exist without an instrument.
            // Every other column except the key gets its own single-column index, including the
            // free-text Before and After values.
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

                    b.ToTable("AuditLogs");
                });

            // DataStartDate and DataEndDate are nullable, while CreatedOn and GeneratedOn are not.
            // GeneratedPdf holds the document bytes inline in the row.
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

            // Only GeneratedFrom and Type are marked required. The other string columns, and
            // FileContent, may be NULL.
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

            // The five connection properties added by Up appear here alongside the existing ones.
            // LegacyLocationListId is nullable, so an instrument need not belong to a location
            // list.
            modelBuilder.Entity("Database.Model.Instrument", b =>
                {
                    b.Property<int>("InstrumentId")
                        .ValueGeneratedOnAdd();

                    b.Property<bool?>("AutoReconnect");

                    b.Property<string>("ComPort");

                    b.Property<double>("FlowRate");

                    b.Property<string>("FlowRateUnits");

                    b.Property<string>("IpAddress");

                    b.Property<int?>("LegacyLocationListId");

                    b.Property<string>("MACAddress");

                    b.Property<int?>("ModbusAddress");

                    b.Property<string>("ModelName");

                    b.Property<string>("Name");

                    b.Property<string>("SerialNumber");

                    b.Property<int?>("TcpPort");

                    b.HasKey("InstrumentId");

                    b.HasIndex("LegacyLocationListId");

                    b.HasIndex("MACAddress");

                    b.HasIndex("Name");

                    // The serial number is unique across instruments. For example, inserting a
                    // second instrument with a SerialNumber already stored is rejected by the
                    // index.
                    b.HasIndex("SerialNumber")
                        .IsUnique();

                    b.ToTable("Instruments");
                });

            // LegacyLocationListId here is a non-nullable int, so each legacy location must belong
            // to a list.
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

                    // The alternate key makes LocationNumber unique within a list. For example,
                    // list 1 may hold numbers 1 and 2, and list 2 may also hold 1, but a second
                    // row with list 1 and number 1 is rejected. The key can also serve as a
                    // principal key for relationships.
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

                    // Type is required but has a database default, so an insert that omits it gets
                    // "LegacyOther" rather than failing.
                    b.Property<string>("Type")
                        .IsRequired()
                        .ValueGeneratedOnAdd()
                        .HasDefaultValue("LegacyOther");

                    b.HasKey("LegacyLocationListId");

                    b.HasIndex("Name");

                    b.ToTable("LegacyLocationLists");
                });

            modelBuilder.Entity("Database.Model.Sample", b =>
                {
                    b.Property<int>("SampleId")
                        .ValueGeneratedOnAdd();

                    b.Property<string>("CertificationName");

                    // DataSource is the only required string on Sample. The three fault-status
                    // columns are non-nullable ints.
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

                    // The two-column index serves lookups by instrument and time together, such as
                    // one instrument's samples over a time range.
                    b.HasIndex("InstrumentId", "Timestamp");

                    // The unique index allows at most one sample per instrument, timestamp and
                    // location. For example, instrument 3 at the same Timestamp may have samples
                    // for locations "A" and "B", but not two for "A".
                    b.HasIndex("InstrumentId", "Timestamp", "LocationName")
                        .IsUnique();

                    b.ToTable("Samples");
                });

            // Data is a nullable double, so a value row can exist without a number. IsValid is a
            // separate flag stored next to it.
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

                    b.Property<int>("SampleId");

                    b.HasKey("SampleValueId");

                    b.HasIndex("Data");

                    b.HasIndex("IsAlarm");

                    b.HasIndex("IsValid");

                    b.HasIndex("IsWarning");

                    b.HasIndex("Label");

                    b.HasIndex("SampleId");

                    // These composite indexes extend the single SampleId index with Label and then
                    // with IsValid. A query filtering on all three can be answered from the widest
                    // one.
                    b.HasIndex("SampleId", "Label");

                    b.HasIndex("SampleId", "Label", "IsValid");

                    b.ToTable("SampleValues");
                });

            // Username is optional, so a setting can exist with no user attached.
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

                    // The unique pair lets each user hold one value per SettingName. For example,
                    // "Theme" for user "a" and "Theme" for user "b" are both allowed, but a second
                    // "Theme" row for "a" is rejected.
                    b.HasIndex("SettingName", "Username")
                        .IsUnique();

                    b.ToTable("Settings");
                });

            // Users are keyed by their Username string rather than by a numeric id.
            modelBuilder.Entity("Database.Model.User", b =>
                {
                    // The key is limited to 25 characters. Setting.Username points at this column,
                    // so the two lengths need to stay compatible.
                    b.Property<string>("Username")
                        .ValueGeneratedOnAdd()
                        .HasMaxLength(25);

                    b.Property<string>("AccountType");

                    b.Property<DateTime>("CreatedOn");

                    b.Property<string>("Email");

                    b.Property<string>("FirstName");

                    b.Property<string>("HashedPassword");

                    b.Property<string>("HashedPasswordSalt");

                    b.Property<DateTime>("LastLogin");

                    b.Property<string>("LastName");

                    b.Property<int>("Level");

                    b.Property<string>("Roles");

                    b.HasKey("Username");

                    b.ToTable("Users");
                });

            // The relationship blocks are declared after all entities so that both ends already
            // exist. This AuditLog link uses the nullable InstrumentId and configures no OnDelete
            // behavior here.
            modelBuilder.Entity("Database.Model.AuditLog", b =>
                {
                    b.HasOne("Database.Model.Instrument", "Instrument")
                        .WithMany("AuditLogs")
                        .HasForeignKey("InstrumentId");
                });

            // The instrument-to-list link is optional through the nullable LegacyLocationListId.
            // No OnDelete behavior is configured here.
            modelBuilder.Entity("Database.Model.Instrument", b =>
                {
                    b.HasOne("Database.Model.LegacyLocationList", "LegacyLocationList")
                        .WithMany("Instruments")
                        .HasForeignKey("LegacyLocationListId");
                });

            modelBuilder.Entity("Database.Model.LegacyLocation", b =>
                {
                    // No navigation name is given on the location side, so only the list exposes
                    // LegacyLocations. Deleting a list cascades to its locations.
                    b.HasOne("Database.Model.LegacyLocationList")
                        .WithMany("LegacyLocations")
                        .HasForeignKey("LegacyLocationListId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("Database.Model.Sample", b =>
                {
                    // Deleting an instrument cascades to its samples. Together with the cascade
                    // from Sample to SampleValue below, removing one instrument also removes every
                    // value row of its samples.
                    b.HasOne("Database.Model.Instrument", "Instrument")
                        .WithMany("Samples")
                        .HasForeignKey("InstrumentId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("Database.Model.SampleValue", b =>
                {
                    // Cascading from Sample means a sample's values never outlive it. The link
                    // uses the non-nullable SampleId, so every value must belong to a sample.
                    b.HasOne("Database.Model.Sample", "Sample")
                        .WithMany("SampleValues")
                        .HasForeignKey("SampleId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("Database.Model.Setting", b =>
                {
                    // WithMany is called without a collection name, so User has no navigation back
                    // to its settings. The foreign key is the optional Setting.Username
                    // referencing the User string key.
                    b.HasOne("Database.Model.User", "User")
                        .WithMany()
                        .HasForeignKey("Username");
                });
        }
    }
}
