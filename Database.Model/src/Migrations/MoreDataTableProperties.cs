/*
 * Adds twelve nullable columns to the DataTables table and drops them again, as one step in the EF
 * Core migration chain for ConfigDbContext. Up runs when the database is moved forward past this
 * migration, and Down runs when it is rolled back. Down drops exactly the columns that Up adds, so
 * the two methods must be edited together. BuildTargetModel describes every entity, key, index and
 * relationship as they stand once Up has run, and it alters no tables itself. The DataTable entry
 * in that model has to match the columns added here, down to each column's type and nullability.
 */
using System;
using Database.Model;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Database.Model.Migrations
{
    /// <summary>
    /// The DbContext attribute binds this migration to ConfigDbContext, so it is applied only when
    /// that context is migrated. The Migration attribute supplies the ID that EF sorts migrations
    /// by and records in its migrations history table once Up succeeds.
    /// </summary>
    [DbContext(typeof(ConfigDbContext))]
    [Migration("20200616163043_MoreDataTableProperties")]
    public class MoreDataTableProperties : Migration
    {
        /// <summary>
        /// Every column is added with nullable set to true, so rows already in DataTables need no
        /// default value and hold NULL in each new column after this step. A non-nullable column
        /// here would need a default value for those existing rows.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Ten of the twelve new columns are strings. None of them is given a max length, which
            // matches the unconstrained string properties in the DataTable model below.
            migrationBuilder.AddColumn<string>(
                name: "AlertsCsv",
                table: "DataTables",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "CertificationsCsv",
                table: "DataTables",
                nullable: true);

            // DataEndDate and DataStartDate are DateTime columns but are still nullable, matching
            // the DateTime? properties in the target model. A row can therefore store no date
            // range at all.
            migrationBuilder.AddColumn<DateTime>(
                name: "DataEndDate",
                table: "DataTables",
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "DataStartDate",
                table: "DataTables",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "GroupsCsv",
                table: "DataTables",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "InstrumentsCsv",
                table: "DataTables",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "LocationsCsv",
                table: "DataTables",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "ModelsCsv",
                table: "DataTables",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "ParticleSizesCsv",
                table: "DataTables",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "PresetsCsv",
                table: "DataTables",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "TagsCsv",
                table: "DataTables",
                nullable: true);

            // Each AddColumn call stands alone and none refers to another, so these operations
            // could be reordered without changing the resulting columns.
            migrationBuilder.AddColumn<string>(
                name: "Unit",
                table: "DataTables",
                nullable: true);
        }

        /// <summary>
        /// Down removes the same twelve columns that Up adds. Any values stored in them are lost
        /// when the migration is rolled back.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropColumn(
                name: "AlertsCsv",
                table: "DataTables");

            migrationBuilder.DropColumn(
                name: "CertificationsCsv",
                table: "DataTables");

            // Dropping the two date columns discards any date ranges that rows stored after Up
            // ran.
            migrationBuilder.DropColumn(
                name: "DataEndDate",
                table: "DataTables");

            migrationBuilder.DropColumn(
                name: "DataStartDate",
                table: "DataTables");

            migrationBuilder.DropColumn(
                name: "GroupsCsv",
                table: "DataTables");

            migrationBuilder.DropColumn(
                name: "InstrumentsCsv",
                table: "DataTables");

            migrationBuilder.DropColumn(
                name: "LocationsCsv",
                table: "DataTables");

            migrationBuilder.DropColumn(
                name: "ModelsCsv",
                table: "DataTables");

            migrationBuilder.DropColumn(
                name: "ParticleSizesCsv",
                table: "DataTables");

            migrationBuilder.DropColumn(
                name: "PresetsCsv",
                table: "DataTables");

            migrationBuilder.DropColumn(
                name: "TagsCsv",
                table: "DataTables");

            migrationBuilder.DropColumn(
                name: "Unit",
                table: "DataTables");
        }

        /// <summary>
        /// Entity types are named by string here instead of by CLR type. This model stays a fixed
        /// description of the schema at this step, whatever later happens to the entity classes.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            modelBuilder
                .HasAnnotation("ProductVersion", "2.2.6-servicing-10079");

            // ApplicationUpgradeId is an int key whose value the database generates on insert. The
            // index on NewVersion is not unique, so several rows may share a version string.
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

            // AuditLog gets its own single-column index on every column except the key and
            // ConfigurationType. Each insert therefore also updates nine indexes.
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

                    // InstrumentId is an int?, so an audit entry may have no instrument. It is the
                    // optional foreign key that is wired up in the relationship block further
                    // down.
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

            // ComplianceReport stores its rendered PDF as a byte array in the row itself. Its date
            // range is nullable in the same way as the DataTable columns, and only CreatedOn is
            // indexed.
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

            // GeneratedFrom and Type are marked IsRequired, so their columns reject NULL. The
            // other string properties of ConfigurationFile accept NULL.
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

            // DataTable describes the table after Up has run. Twelve of its properties are the
            // columns added above, and the rest are DataTableId, CreatedByUsername, CreatedOn and
            // Name.
            modelBuilder.Entity("Database.Model.DataTable", b =>
                {
                    b.Property<int>("DataTableId")
                        .ValueGeneratedOnAdd();

                    b.Property<string>("AlertsCsv");

                    b.Property<string>("CertificationsCsv");

                    b.Property<string>("CreatedByUsername");

                    b.Property<DateTime>("CreatedOn");

                    // The DateTime? type here is what matches the nullable columns added in Up. If
                    // the entity were changed to a non-nullable DateTime without a new migration,
                    // the model and the database would disagree.
                    b.Property<DateTime?>("DataEndDate");

                    b.Property<DateTime?>("DataStartDate");

                    b.Property<string>("GroupsCsv");

                    b.Property<string>("InstrumentsCsv");

                    b.Property<string>("LocationsCsv");

                    b.Property<string>("ModelsCsv");

                    b.Property<string>("Name");

                    b.Property<string>("ParticleSizesCsv");

                    b.Property<string>("PresetsCsv");

                    b.Property<string>("TagsCsv");

                    b.Property<string>("Unit");

                    b.HasKey("DataTableId");

                    // CreatedOn is the only indexed column of DataTables. None of the new columns
                    // gets an index.
                    b.HasIndex("CreatedOn");

                    b.ToTable("DataTables");
                });

            // The control line limits of Graph are nullable doubles, so each limit can be left
            // unset. DataRollingTimeRangeInSeconds is likewise optional.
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

            // The index on SerialNumber is unique, so saving a second instrument with an existing
            // serial number fails at the database. The MACAddress and Name indexes are not unique.
            modelBuilder.Entity("Database.Model.Instrument", b =>
                {
                    b.Property<int>("InstrumentId")
                        .ValueGeneratedOnAdd();

                    b.Property<bool?>("AutoReconnect");

                    b.Property<string>("ComPort");

                    b.Property<double>("FlowRate");

                    b.Property<string>("FlowRateUnits");

                    b.Property<string>("IpAddress");

                    // LegacyLocationListId is an int?, which makes the link to a location list
                    // optional. Its relationship is declared in the Instrument relationship block
                    // below.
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

                    b.HasIndex("SerialNumber")
                        .IsUnique();

                    b.ToTable("Instruments");
                });

            // LegacyLocation has an alternate key on the pair of LegacyLocationListId and
            // LocationNumber. For example, list 3 may hold location numbers 1 and 2 once each, but
            // a second row with list 3 and number 1 breaks the key.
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

                    b.HasAlternateKey("LegacyLocationListId", "LocationNumber");

                    b.HasIndex("GroupName");

                    b.HasIndex("Name");

                    b.HasIndex("ShortName");

                    b.ToTable("LegacyLocations");
                });

            // Type is required and has the database default LegacyOther. ValueGeneratedOnAdd tells
            // EF that the database fills this column when an insert leaves it unset.
            modelBuilder.Entity("Database.Model.LegacyLocationList", b =>
                {
                    b.Property<int>("LegacyLocationListId")
                        .ValueGeneratedOnAdd();

                    b.Property<bool>("IsDefault");

                    b.Property<string>("Name");

                    b.Property<string>("Type")
                        .IsRequired()
                        .ValueGeneratedOnAdd()
                        .HasDefaultValue("LegacyOther");

                    b.HasKey("LegacyLocationListId");

                    b.HasIndex("Name");

                    b.ToTable("LegacyLocationLists");
                });

            // The unique index on InstrumentId, Timestamp and LocationName allows only one sample
            // per instrument, time and location. For example, instrument 7 at one timestamp may
            // have one row for each of two locations, but not two rows for the same location.
            modelBuilder.Entity("Database.Model.Sample", b =>
                {
                    b.Property<int>("SampleId")
                        .ValueGeneratedOnAdd();

                    b.Property<string>("CertificationName");

                    b.Property<decimal?>("ConfiguredParticleDensity");

                    // DataSource is the only required string on Sample.
                    b.Property<string>("DataSource")
                        .IsRequired();

                    // The three fault statuses are stored as ints, and each has its own index.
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

                    // The non-unique InstrumentId and Timestamp index sits next to the unique
                    // three-column index that follows it.
                    b.HasIndex("InstrumentId", "Timestamp");

                    b.HasIndex("InstrumentId", "Timestamp", "LocationName")
                        .IsUnique();

                    b.ToTable("Samples");
                });

            // SampleDataTag rows attach name and value pairs to a sample. Its composite indexes
            // are not unique, so one sample may carry the same name more than once.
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

            // Data is a nullable double, so a value row can exist without a number. Its IsValid,
            // IsAlarm and IsWarning flags are each indexed.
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

                    b.HasIndex("SampleId", "Label");

                    b.HasIndex("SampleId", "Label", "IsValid");

                    b.ToTable("SampleValues");
                });

            // The unique index on SettingName and Username keeps one stored value per setting name
            // for each username. SettingName is required, while Username may be NULL.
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

            // User is keyed by a string Username with a max length of 25. Setting.Username refers
            // to this key.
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

            // The relationship blocks come after every entity has been described. This one makes
            // Instrument the optional principal of AuditLog, with the Instrument navigation on one
            // side and the AuditLogs collection on the other.
            modelBuilder.Entity("Database.Model.AuditLog", b =>
                {
                    b.HasOne("Database.Model.Instrument", "Instrument")
                        .WithMany("AuditLogs")
                        .HasForeignKey("InstrumentId");
                });

            // No delete behavior is given for this optional relationship, so EF's default for
            // optional relationships applies.
            modelBuilder.Entity("Database.Model.Instrument", b =>
                {
                    b.HasOne("Database.Model.LegacyLocationList", "LegacyLocationList")
                        .WithMany("Instruments")
                        .HasForeignKey("LegacyLocationListId");
                });

            // HasOne names no navigation, so LegacyLocation reaches its list only through the
            // foreign key. Deleting a LegacyLocationList cascades and removes all of its
            // locations.
            modelBuilder.Entity("Database.Model.LegacyLocation", b =>
                {
                    b.HasOne("Database.Model.LegacyLocationList")
                        .WithMany("LegacyLocations")
                        .HasForeignKey("LegacyLocationListId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            // Deleting an instrument cascades to its samples. Through the two blocks below, it
            // then removes each sample's data tags and values as well.
            modelBuilder.Entity("Database.Model.Sample", b =>
                {
                    b.HasOne("Database.Model.Instrument", "Instrument")
                        .WithMany("Samples")
                        .HasForeignKey("InstrumentId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            // A data tag cannot outlive its sample, because this cascade removes the tag when the
            // sample is deleted.
            modelBuilder.Entity("Database.Model.SampleDataTag", b =>
                {
                    b.HasOne("Database.Model.Sample", "Sample")
                        .WithMany("SampleDataTags")
                        .HasForeignKey("SampleId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            // Values are removed together with their sample through this cascade, just as the data
            // tags are.
            modelBuilder.Entity("Database.Model.SampleValue", b =>
                {
                    b.HasOne("Database.Model.Sample", "Sample")
                        .WithMany("SampleValues")
                        .HasForeignKey("SampleId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            // WithMany is called without a collection name, so User has no navigation listing its
            // settings. The link runs through Username, which is nullable on Setting.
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
