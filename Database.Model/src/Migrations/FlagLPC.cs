/*
 * Adds a non-nullable IsLiquidParticleCounter flag to the Instruments table and fills it in for
 * existing rows from their model name and flow rate units; Down drops the column again. Up runs
 * two steps in order: the column is created with a false default so every existing row meets the
 * not-null rule, then one SQL update overwrites that default wherever the text match succeeds.
 * BuildTargetModel does not touch the database. It describes the whole entity model as it stands
 * once this migration has been applied, including the new flag.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Database.Model.Migrations
{
    /// <summary>
    /// EF Core applies migrations for ConfigDbContext in the order of the id given to the Migration
    /// attribute, and records that id in its history table once Up has run. The id must therefore
    /// stay unchanged after this migration has reached any database.
    /// </summary>
    [DbContext(typeof(ConfigDbContext))]
    [Migration("20200828180743_FlagLPC")]
    public class FlagLPC : Migration
    {
        /// <summary>
        /// Up expects Instruments to already have ModelName and FlowRateUnits columns, because the
        /// fill-in statement reads them.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The false default lets a not-null column be added to a table that already holds
            // rows. Without it, adding the column to a populated table would fail.
            migrationBuilder.AddColumn<bool>(
                name: "IsLiquidParticleCounter",
                table: "Instruments",
                nullable: false,
                defaultValue: false);

            // An instrument is marked as a liquid counter when its model name contains Vertex or
            // LPC, or its flow rate units contain mlpm. A like test on a null column yields null,
            // and an or with no true operand stays null, so coalesce turns that case into 0 to
            // keep the column valid. Example: null ModelName with FlowRateUnits 'mlpm' gives null
            // or true, which is true. Both columns null gives null, which becomes 0.
            migrationBuilder.Sql("update Instruments set IsLiquidParticleCounter = coalesce(ModelName like '%Vertex%' or ModelName like '%LPC%' or FlowRateUnits like '%mlpm%', 0)");
        }

        /// <summary>
        /// Dropping the column discards every flag value, including any changed after the fill-in.
        /// Running Up again recomputes the flags only from the name and units match.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropColumn(
                name: "IsLiquidParticleCounter",
                table: "Instruments");
        }

        /// <summary>
        /// This describes every entity of the context, not just the changed table. EF Core uses it
        /// as the starting model when working out the next migration, so editing it changes what EF
        /// believes the schema to be without altering the database.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            // Records which EF Core release built this model; it is metadata only and creates
            // nothing in the database.
            modelBuilder
                .HasAnnotation("ProductVersion", "2.2.6-servicing-10079");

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

                    // InstrumentId is nullable, so an audit entry can exist with no instrument.
                    // Its relationship is declared near the end of this method.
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

            modelBuilder.Entity("Database.Model.ConfigurationFile", b =>
                {
                    b.Property<int>("ConfigurationFileId")
                        .ValueGeneratedOnAdd();

                    b.Property<string>("CreatedByUsername");

                    b.Property<DateTime>("CreatedOn");

                    b.Property<byte[]>("FileContent");

                    // In this entity only GeneratedFrom and Type are marked required. Every other
                    // string property here maps to a nullable column.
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

            modelBuilder.Entity("Database.Model.Instrument", b =>
                {
                    b.Property<int>("InstrumentId")
                        .ValueGeneratedOnAdd();

                    b.Property<double>("FlowRate");

                    b.Property<string>("FlowRateUnits");

                    // This is the property Up adds, and it has to match the column created there:
                    // a non-nullable bool.
                    b.Property<bool>("IsLiquidParticleCounter");

                    b.Property<int?>("LegacyLocationListId");

                    b.Property<string>("MACAddress");

                    b.Property<string>("ModelName");

                    b.Property<string>("Name");

                    b.Property<string>("SerialNumber");

                    b.HasKey("InstrumentId");

                    b.HasIndex("LegacyLocationListId");

                    b.HasIndex("MACAddress");

                    b.HasIndex("Name");

                    // SerialNumber is the only unique index on Instruments, so the database
                    // rejects a second instrument with the same serial number.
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

                    // The alternate key makes each LocationNumber unique within one list. The same
                    // number may repeat across different lists but not inside one.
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

                    // Type is required, and the database supplies LegacyOther when an insert
                    // leaves it unset. ValueGeneratedOnAdd tells EF to let the database provide
                    // that value.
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

                    // The two-column index serves lookups by instrument and time. The three-column
                    // unique index stops a second sample with the same instrument, timestamp and
                    // location name from being stored.
                    b.HasIndex("InstrumentId", "Timestamp");

                    b.HasIndex("InstrumentId", "Timestamp", "LocationName")
                        .IsUnique();

                    b.ToTable("Samples");
                });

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

                    // Each user may have at most one row per SettingName. Username is nullable
                    // here because the relationship declared at the end does not require a user.
                    b.HasIndex("SettingName", "Username")
                        .IsUnique();

                    b.ToTable("Settings");
                });

            modelBuilder.Entity("Database.Model.User", b =>
                {
                    // The key is the username text itself, limited to 25 characters, so any
                    // referencing column such as Setting.Username holds that same text.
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

            // Relationships are declared in a second pass, after all entities have been defined.
            // This link from AuditLog to Instrument uses a nullable key and sets no delete
            // behaviour of its own, unlike the cascading links below.
            modelBuilder.Entity("Database.Model.AuditLog", b =>
                {
                    b.HasOne("Database.Model.Instrument", "Instrument")
                        .WithMany("AuditLogs")
                        .HasForeignKey("InstrumentId");
                });

            modelBuilder.Entity("Database.Model.Instrument", b =>
                {
                    // This is an optional link, because LegacyLocationListId on Instrument is
                    // nullable. It also sets no delete behaviour.
                    b.HasOne("Database.Model.LegacyLocationList", "LegacyLocationList")
                        .WithMany("Instruments")
                        .HasForeignKey("LegacyLocationListId");
                });

            modelBuilder.Entity("Database.Model.LegacyLocation", b =>
                {
                    // No navigation name is given on the LegacyLocation side, so a location
                    // reaches its list only through LegacyLocationListId. Deleting a list cascades
                    // to all of its locations.
                    b.HasOne("Database.Model.LegacyLocationList")
                        .WithMany("LegacyLocations")
                        .HasForeignKey("LegacyLocationListId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("Database.Model.Sample", b =>
                {
                    // The cascades chain together. Deleting an Instrument removes its Samples, and
                    // the two relationships below then remove each of those samples' data tags and
                    // values.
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
                    // WithMany() with no collection name means User has no navigation back to its
                    // settings. The foreign key is the string Username, so a setting whose
                    // Username is null belongs to no user.
                    b.HasOne("Database.Model.User", "User")
                        .WithMany()
                        .HasForeignKey("Username");
                });
        }
    }
}
