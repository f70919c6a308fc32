/*
 * Records a migration whose Up and Down bodies are empty, so applying or reverting it changes no
 * tables, columns or indexes; Entity Framework Core still adds or removes its ID in the migrations
 * history table. BuildTargetModel describes the full ConfigDbContext model at this migration:
 * fourteen entity types with their columns, keys and indexes, then the relationships between them.
 * Entities are named by string rather than by CLR type, so this description stays fixed when the
 * model classes are edited later.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Database.Model.Migrations
{
    /// <summary>
    /// Binds the migration to ConfigDbContext and gives its ID; Entity Framework Core sorts
    /// migrations by this ID string to decide the order in which they apply.
    /// </summary>
    [DbContext(typeof(ConfigDbContext))]
    [Migration("20220103202159_FixY2K22")]
    public class FixY2K22 : Migration
    {
        /// <summary>
        /// Nothing runs here, so the schema stays as the previous migration left it; applying this
        /// migration only adds its ID to the history table.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder) { }

        /// <summary>
        /// Reverting is likewise schema-neutral: only the history entry for this ID is removed.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder) { }

        /// <summary>
        /// Runs when Entity Framework Core reads the migration's TargetModel, not as part of Up,
        /// and yields the model the database is expected to match once this migration is applied.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            modelBuilder.HasAnnotation("ProductVersion", "2.2.6-servicing-10079");

            modelBuilder.Entity("Database.Model.ApplicationUpgrade", b =>
            {
                // Int keys marked ValueGeneratedOnAdd are filled by the database on insert, so new
                // rows leave them unset; every entity here except User follows this pattern.
                b.Property<int>("ApplicationUpgradeId")
                    .ValueGeneratedOnAdd();

                b.Property<DateTime>("FirstRunOn");

                b.Property<string>("NewVersion");

                b.HasKey("ApplicationUpgradeId");

                // The index is not unique, so several upgrade rows may carry the same NewVersion
                // text.
                b.HasIndex("NewVersion");

                b.ToTable("ApplicationUpgrades");
            });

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

                // Nullable, so an audit entry need not belong to an instrument; the relationship
                // that uses it is declared near the end of this method.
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

                // Composite index that serves queries filtering by instrument and then ranging or
                // ordering by CreatedOn, alongside the single-column indexes on both fields above.
                b.HasIndex(new[] { "InstrumentId", "CreatedOn" });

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

                // The PDF bytes are stored in the report row itself as a binary column.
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

                // IsRequired makes the column non-nullable, so saving a ConfigurationFile whose
                // GeneratedFrom is null fails; Type below has the same rule.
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

                b.Property<string>("SamplePlansCsv");

                b.Property<string>("TagsCsv");

                b.Property<string>("UnitsCsv");

                b.Property<string>("UsersCsv");

                b.Property<string>("VisibleColumnsCsv");

                b.HasKey("DataTableId");

                b.HasIndex("CreatedOn");

                b.HasIndex("LastAccessed");

                b.ToTable("DataTables");
            });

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

            modelBuilder.Entity("Database.Model.Instrument", b =>
            {
                b.Property<int>("InstrumentId")
                    .ValueGeneratedOnAdd();

                // Nullable bool, so AutoReconnect has three states: true, false and unset.
                b.Property<bool?>("AutoReconnect");

                b.Property<string>("ComPort");

                b.Property<double>("FlowRate");

                b.Property<string>("FlowRateUnits");

                b.Property<string>("IpAddress");

                b.Property<bool>("IsLiquidParticleCounter");

                // Nullable, so an instrument may exist without a location list; the matching
                // foreign key is declared below with no delete behavior given.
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

                // Unique index: a second instrument with an existing SerialNumber is rejected by
                // the database.
                b.HasIndex("SerialNumber")
                    .IsUnique();

                b.ToTable("Instruments");
            });

            modelBuilder.Entity("Database.Model.LegacyLocation", b =>
            {
                b.Property<int>("LegacyLocationId")
                    .ValueGeneratedOnAdd();

                b.Property<string>("GroupName");

                // Non-nullable, so every LegacyLocation must belong to a list; deleting that list
                // cascades to its locations, as set in the relationships below.
                b.Property<int>("LegacyLocationListId");

                b.Property<int>("LocationNumber");

                b.Property<string>("Name");

                b.Property<string>("ShortName");

                b.HasKey("LegacyLocationId");

                // Alternate key on the pair: LocationNumber must be unique within one list. For
                // example, list 3 can hold location number 1 only once, while list 4 may also have
                // a number 1.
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

                // Required, with a database default of "LegacyOther"; an insert that leaves Type
                // unset gets that value from the database instead of failing the required rule.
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

                b.Property<decimal?>("ConfiguredParticleDensity");

                b.Property<string>("DataSource")
                    .IsRequired();

                b.Property<int>("FlowFaultStatus");

                b.Property<string>("GroupName");

                // Required foreign key to Instrument with cascade delete, so a sample cannot
                // outlive its instrument.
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

                // Non-unique lookup index on instrument and time, used alongside the unique
                // three-column index that follows.
                b.HasIndex(new[] { "InstrumentId", "Timestamp" });

                // Unique across the triple. For example, instrument 7 at time T in location "A"
                // can be stored once; a second row with the same three values is rejected, while
                // the same instrument and time with location "B" is accepted.
                b.HasIndex(new[] { "InstrumentId", "Timestamp", "LocationName" })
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

                // Composite indexes support lookups of one sample's tags by Name, or by Name and
                // Value, without scanning the single-column indexes.
                b.HasIndex(new[] { "SampleId", "Name" });

                b.HasIndex(new[] { "SampleId", "Name", "Value" });

                b.ToTable("SampleDataTags");
            });

            modelBuilder.Entity("Database.Model.SampleValue", b =>
            {
                b.Property<int>("SampleValueId")
                    .ValueGeneratedOnAdd();

                // Data and ParticleSize are nullable doubles, so a value row may lack either
                // measurement.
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

                // Pairs SampleId with Label or ParticleSize, optionally narrowed by IsValid, so
                // one sample's values can be found by either identifier.
                b.HasIndex(new[] { "SampleId", "Label" });

                b.HasIndex(new[] { "SampleId", "ParticleSize" });

                b.HasIndex(new[] { "SampleId", "Label", "IsValid" });

                b.HasIndex(new[] { "SampleId", "ParticleSize", "IsValid" });

                b.ToTable("SampleValues");
            });

            modelBuilder.Entity("Database.Model.Setting", b =>
            {
                b.Property<int>("SettingId")
                    .ValueGeneratedOnAdd();

                // Required; Username below is nullable, so a setting may exist with no user
                // attached.
                b.Property<string>("SettingName")
                    .IsRequired();

                b.Property<string>("Username");

                b.Property<string>("Value");

                b.HasKey("SettingId");

                b.HasIndex("Username");

                // Unique over the pair, so each user holds at most one row per setting name.
                b.HasIndex("SettingName", "Username")
                    .IsUnique();

                b.ToTable("Settings");
            });

            modelBuilder.Entity("Database.Model.User", b =>
            {
                // The key is the username text itself, capped at 25 characters by HasMaxLength;
                // Setting.Username refers to it as a foreign key.
                b.Property<string>("Username")
                    .ValueGeneratedOnAdd()
                    .HasMaxLength(25);

                b.Property<DateTime>("AccountLockedOn");

                b.Property<string>("AccountType");

                // ConsecutiveFailedLogins and AccountLockedOn are plain columns here; the model
                // sets no rule linking them.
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

            // A second Entity call for a type already configured adds to that configuration rather
            // than replacing it; this section only declares relationships.
            modelBuilder.Entity("Database.Model.AuditLog", b =>
            {
                // Optional relationship through the nullable InstrumentId, with
                // Instrument.AuditLogs as the inverse collection; no OnDelete is given, so
                // instrument deletes do not cascade to audit entries through this model.
                b.HasOne("Database.Model.Instrument", "Instrument")
                    .WithMany("AuditLogs")
                    .HasForeignKey("InstrumentId");
            });

            modelBuilder.Entity("Database.Model.Instrument", b =>
            {
                // Optional link from Instrument to LegacyLocationList through the nullable key; no
                // OnDelete is given here either.
                b.HasOne("Database.Model.LegacyLocationList", "LegacyLocationList")
                    .WithMany("Instruments")
                    .HasForeignKey("LegacyLocationListId");
            });

            modelBuilder.Entity("Database.Model.LegacyLocation", b =>
            {
                // No navigation name is passed, so LegacyLocation has no reference back to its
                // list, while the list exposes LegacyLocations; deleting a list deletes its
                // locations.
                b.HasOne("Database.Model.LegacyLocationList")
                    .WithMany("LegacyLocations")
                    .HasForeignKey("LegacyLocationListId")
                    .OnDelete(DeleteBehavior.Cascade);
            });

            modelBuilder.Entity("Database.Model.Sample", b =>
            {
                // Cascade starts a chain with the two relationships below. For example, deleting
                // instrument 7 deletes its samples, and each deleted sample takes its
                // SampleDataTags and SampleValues with it.
                b.HasOne("Database.Model.Instrument", "Instrument")
                    .WithMany("Samples")
                    .HasForeignKey("InstrumentId")
                    .OnDelete(DeleteBehavior.Cascade);
            });

            modelBuilder.Entity("Database.Model.SampleDataTag", b =>
            {
                // Tags are removed with their sample by cascade; SampleId is non-nullable, so a
                // tag cannot be detached from its sample.
                b.HasOne("Database.Model.Sample", "Sample")
                    .WithMany("SampleDataTags")
                    .HasForeignKey("SampleId")
                    .OnDelete(DeleteBehavior.Cascade);
            });

            modelBuilder.Entity("Database.Model.SampleValue", b =>
            {
                // Values follow the same cascade rule as tags, so a sample's measurements never
                // remain without their sample row.
                b.HasOne("Database.Model.Sample", "Sample")
                    .WithMany("SampleValues")
                    .HasForeignKey("SampleId")
                    .OnDelete(DeleteBehavior.Cascade);
            });

            modelBuilder.Entity("Database.Model.Setting", b =>
            {
                // WithMany() with no argument means User exposes no collection of settings; the
                // link exists only from the Setting side, and the nullable Username keeps it
                // optional.
                b.HasOne("Database.Model.User", "User")
                    .WithMany()
                    .HasForeignKey("Username");
            });
#pragma warning restore 612, 618
        }
    }
}
