/*
 * Adds a nullable SamplePlansCsv text column to the DataTables table for ConfigDbContext and
 * removes it again when the migration is rolled back. Up and Down are exact inverses: one adds the
 * column, the other drops it, and each touches only that single column. BuildTargetModel describes
 * every entity, index and relationship as they stand once Up has run. That description must match
 * the DataTable entity as it now exists, including the new column, or later model comparisons will
 * report changes that do not exist.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using System;

namespace Database.Model.Migrations
{
    /// <summary>
    /// Ties the migration to ConfigDbContext, so only that context's migrator picks it up and
    /// applies it against that context's database.
    /// </summary>
    [DbContext(typeof(ConfigDbContext))]
    [Migration("20210615165320_AddDataTableSamplePlanFilter")]
    public class AddDataTableSamplePlanFilter : Migration
    {

		/// <summary>
		/// Runs when the database is brought forward past this migration; the change is additive,
		/// so existing rows and queries keep working.
		/// </summary>
		protected override void Up(MigrationBuilder migrationBuilder)
		{
			// The column is created nullable, so rows already in DataTables get NULL rather than
			// needing a default value. Reading code must therefore treat a missing value the same
			// as an empty filter list.
			migrationBuilder.AddColumn<string>("SamplePlansCsv", "DataTables", nullable: true);
		}

		/// <summary>
		/// Runs when the database is rolled back below this migration, and restores the DataTables
		/// schema to what it was before Up.
		/// </summary>
		protected override void Down(MigrationBuilder migrationBuilder)
		{
			// Dropping the column discards every stored value in it, so a rollback followed by a
			// reapply leaves SamplePlansCsv NULL on every row.
			migrationBuilder.DropColumn("SamplePlansCsv", "DataTables");
		}

		/// <summary>
		/// Builds the full entity model as it should look after Up. Entities are referenced by
		/// type-name strings rather than CLR types, so renaming a class does not change this
		/// description.
		/// </summary>
		protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            modelBuilder
                .HasAnnotation("ProductVersion", "2.2.6-servicing-10079");

            // Keys declared with ValueGeneratedOnAdd are filled in by the database on insert, so
            // new entities are saved with the key left at its default value.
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

            // AuditLog carries single-column indexes on most of its fields, and each one adds
            // write cost to every insert into the log.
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

                    // Nullable, so an audit entry may exist with no instrument; the optional
                    // relationship to Instrument is declared further down.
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

                    // The composite index serves lookups that filter on an instrument and then
                    // range over or sort by creation time, such as InstrumentId = 3 ordered by
                    // CreatedOn.
                    b.HasIndex("InstrumentId", "CreatedOn");

                    b.ToTable("AuditLogs");
                });

            // Particle sizes, sample groups and sample locations are stored as single text columns
            // ending in Csv rather than as child tables, so they cannot be joined or indexed per
            // item.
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

            // GeneratedFrom and Type are required, so inserting a ConfigurationFile with either
            // left null fails at the database.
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

            // DataTable holds its filter choices as Csv text columns; SamplePlansCsv is the column
            // Up adds, and it must stay listed here so the model matches the schema after this
            // migration.
            modelBuilder.Entity("Database.Model.DataTable", b =>
                {
                    b.Property<int>("DataTableId")
                        .ValueGeneratedOnAdd();

                    b.Property<string>("AlertsCsv");

                    b.Property<string>("CertificationsCsv");

                    b.Property<string>("CreatedByUsername");

                    b.Property<DateTime>("CreatedOn");

                    b.Property<DateTime?>("DataEndDate");

                    // Nullable int next to the nullable start and end dates, so a table can carry
                    // a rolling window in seconds, a fixed date range, or neither.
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

					// Must keep the same name and string type as the column that Up adds and Down
					// drops.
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

            // Several Instrument connection fields are nullable ints (ModbusAddress, TcpPort), so
            // an instrument can be saved without them.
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

                    // Unique index: saving a second instrument with a SerialNumber already in use
                    // fails at the database.
                    b.HasIndex("SerialNumber")
                        .IsUnique();

                    b.ToTable("Instruments");
                });

            // LegacyLocationListId here is a non-nullable int, so every LegacyLocation must belong
            // to a list; the relationship is configured with cascade delete further down.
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

                    // The alternate key makes each LocationNumber unique within one list, so list
                    // 1 can hold location 5 once while list 2 can also hold its own location 5.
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

                    // Required, with a database default of LegacyOther, so a row inserted without
                    // a Type value gets that text instead of failing the required check.
                    b.Property<string>("Type")
                        .IsRequired()
                        .ValueGeneratedOnAdd()
                        .HasDefaultValue("LegacyOther");

                    b.HasKey("LegacyLocationListId");

                    b.HasIndex("Name");

                    b.ToTable("LegacyLocationLists");
                });

            // Sample's InstrumentId is a non-nullable int, so every sample must reference an
            // instrument.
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

                    b.HasIndex("InstrumentId", "Timestamp");

                    // Unique on InstrumentId, Timestamp and LocationName together, so a second
                    // sample from the same instrument at the same time and location is rejected,
                    // while the same time at a different location is allowed.
                    b.HasIndex("InstrumentId", "Timestamp", "LocationName")
                        .IsUnique();

                    b.ToTable("Samples");
                });

            // Name and Value pairs attached to a sample; the three indexes that start with
            // SampleId support looking up one sample's tags by name and then by value.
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

            // Data and ParticleSize are nullable doubles, so a value row can be stored without a
            // reading or without a size.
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

                    // Paired indexes lead with SampleId and then Label or ParticleSize, with
                    // IsValid variants, so per-sample reads that filter by label or size and valid
                    // rows can be satisfied from the index.
                    b.HasIndex("SampleId", "Label");

                    b.HasIndex("SampleId", "ParticleSize");

                    b.HasIndex("SampleId", "Label", "IsValid");

                    b.HasIndex("SampleId", "ParticleSize", "IsValid");

                    b.ToTable("SampleValues");
                });

            // SettingName is required while Username is optional, so a setting may belong to one
            // user or to no user.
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

                    // Unique on SettingName plus Username, so each user can hold only one row per
                    // setting name.
                    b.HasIndex("SettingName", "Username")
                        .IsUnique();

                    b.ToTable("Settings");
                });

            // User is keyed by Username itself, limited to 25 characters, rather than by a numeric
            // id, and Setting points at that string.
            modelBuilder.Entity("Database.Model.User", b =>
                {
                    b.Property<string>("Username")
                        .HasMaxLength(25)
                        .ValueGeneratedOnAdd();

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

            // Relationships are declared in a second pass over entities already described above;
            // calling Entity again with the same name configures the same entity.
            modelBuilder.Entity("Database.Model.AuditLog", b =>
                {
                    // Optional link, since InstrumentId on AuditLog is nullable; no delete
                    // behavior is set here, so it is not cascade like the Sample link.
                    b.HasOne("Database.Model.Instrument", "Instrument")
                        .WithMany("AuditLogs")
                        .HasForeignKey("InstrumentId");
                });

            // Optional link from Instrument to LegacyLocationList through the nullable
            // LegacyLocationListId.
            modelBuilder.Entity("Database.Model.Instrument", b =>
                {
                    b.HasOne("Database.Model.LegacyLocationList", "LegacyLocationList")
                        .WithMany("Instruments")
                        .HasForeignKey("LegacyLocationListId");
                });

            // No navigation name is given on the LegacyLocation side, so only the list exposes its
            // LegacyLocations collection.
            modelBuilder.Entity("Database.Model.LegacyLocation", b =>
                {
                    // Cascade delete: removing a LegacyLocationList removes all of its
                    // LegacyLocations with it.
                    b.HasOne("Database.Model.LegacyLocationList")
                        .WithMany("LegacyLocations")
                        .HasForeignKey("LegacyLocationListId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            // Cascade delete: removing an Instrument removes its Samples, and through the two
            // cascades below, their SampleDataTags and SampleValues as well.
            modelBuilder.Entity("Database.Model.Sample", b =>
                {
                    b.HasOne("Database.Model.Instrument", "Instrument")
                        .WithMany("Samples")
                        .HasForeignKey("InstrumentId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            // Cascade delete: a Sample's tags are removed with the Sample.
            modelBuilder.Entity("Database.Model.SampleDataTag", b =>
                {
                    b.HasOne("Database.Model.Sample", "Sample")
                        .WithMany("SampleDataTags")
                        .HasForeignKey("SampleId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            // Cascade delete: a Sample's values are removed with the Sample, so a single
            // instrument delete can remove a large number of rows.
            modelBuilder.Entity("Database.Model.SampleValue", b =>
                {
                    b.HasOne("Database.Model.Sample", "Sample")
                        .WithMany("SampleValues")
                        .HasForeignKey("SampleId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            // WithMany has no collection name, so User exposes no Settings navigation; the link is
            // reached only from Setting through its Username foreign key.
            modelBuilder.Entity("Database.Model.Setting", b =>
                {
                    b.HasOne("Database.Model.User", "User")
                        .WithMany()
                        .HasForeignKey("Username");
                });
        }
    }
}
