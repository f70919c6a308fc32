/*
 * Adds the Graphs table to the configuration database and records the whole entity model as it
 * stands once that table exists. Up first drops any Graphs table already present and then creates
 * it with an autoincrementing key and an index on CreatedOn. Down drops it again. BuildTargetModel
 * changes nothing in the database: Entity Framework Core reads it as the model this migration
 * leaves behind, and later migrations are computed against it. So the Graph entity described there
 * has to match the columns Up creates.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Database.Model.Migrations
{
  /// <summary>
  /// Binds the migration to ConfigDbContext. The Migration attribute's identifier is what Entity
  /// Framework Core stores in its history table, and it sorts by that identifier to decide the
  /// order migrations run in.
  /// </summary>
  [DbContext(typeof(ConfigDbContext))]
  [Migration("20210604152746_AddGraphs")]
  public class AddGraphs : Migration
  {
    /// <summary>
    /// Runs when the database is brought up to this migration. The steps run in order, so the table
    /// exists before the index is built on it.
    /// </summary>
    protected override void Up(MigrationBuilder migrationBuilder)
    {
      // CreateTable fails if a Graphs table already exists, so any existing one is removed first;
      // when there is none, the statement does nothing. Any rows in such a table are lost.
      migrationBuilder.Sql("drop table if exists Graphs");

      migrationBuilder.CreateTable(
        name: "Graphs",
        columns: table => new
        {
          GraphId = table.Column<int>(nullable: false)
            .Annotation("Sqlite:Autoincrement", true),
          AxisSettings = table.Column<string>(nullable: true),
          DataEndDate = table.Column<DateTime>(nullable: true),
          DataStartDate = table.Column<DateTime>(nullable: true),
          Name = table.Column<string>(nullable: true),
          CreatedOn = table.Column<DateTime>(nullable: false)
        },
        constraints: table =>
        {
          table.PrimaryKey("PK_Graphs", x => x.GraphId);
        });

      // Speeds up filtering or ordering graphs by creation time, and matches the HasIndex on
      // CreatedOn in the Graph snapshot below.
      migrationBuilder.CreateIndex(
        name: "IX_Graphs_CreatedOn",
        table: "Graphs",
        column: "CreatedOn");
    }
    
    /// <summary>
    /// Reverses Up by dropping the table with all stored graphs. A table removed by the
    /// drop-if-exists step in Up is not brought back.
    /// </summary>
    protected override void Down(MigrationBuilder migrationBuilder)
    {
      migrationBuilder.DropTable(
        name: "Graphs");
    }

    /// <summary>
    /// Entities are named by string so that this snapshot does not depend on the current CLR
    /// classes. Property types and nullability here must agree with the columns the migrations
    /// create.
    /// </summary>
    protected override void BuildTargetModel(ModelBuilder modelBuilder)
    {
      // Records which tooling version the snapshot was built with.
      modelBuilder.HasAnnotation("ProductVersion", "2.2.6-servicing-10079");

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

        b.Property<string>("Comment");

        b.Property<DateTime?>("CommentCreatedOn");

        b.Property<string>("CommentUsername");

        b.Property<string>("ConfigFileName");

        b.Property<string>("ConfigurationType");

        b.Property<DateTime>("CreatedOn");

        b.Property<string>("Identifier");

        // Nullable, so an audit entry need not belong to an instrument; the relationship is
        // declared further down.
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

        // Composite index for lookups by instrument and then time, for example the entries for one
        // instrument within a date range.
        b.HasIndex("InstrumentId", "CreatedOn");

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

        // IsRequired makes the column NOT NULL, so saving a configuration file without
        // GeneratedFrom or Type fails in the database.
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

        b.Property<string>("TagsCsv");

        b.Property<string>("UnitsCsv");

        b.Property<string>("UsersCsv");

        b.Property<string>("VisibleColumnsCsv");

        b.HasKey("DataTableId");

        b.HasIndex("CreatedOn");

        b.HasIndex("LastAccessed");

        b.ToTable("DataTables");
      });

      // Has to mirror the CreateTable call in Up column for column, including CreatedOn being the
      // only required date.
      modelBuilder.Entity("Database.Model.Graph", b =>
      {
        b.Property<int>("GraphId")
          .ValueGeneratedOnAdd();

        b.Property<string>("AxisSettings");

        b.Property<DateTime>("CreatedOn");

        b.Property<DateTime?>("DataEndDate");

        b.Property<DateTime?>("DataStartDate");

        b.Property<string>("Name");

        b.HasKey("GraphId");

        b.HasIndex("CreatedOn");

        b.ToTable("Graphs");
      });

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

        // Unique, so a second instrument with the same serial number is rejected on insert. SQLite
        // treats NULLs as distinct, so several instruments without a serial number can still
        // exist.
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

        // The pair must be unique: location number 3 may appear once in list 1 and once in list 2,
        // but not twice in list 1. An alternate key can also be the target of a foreign key.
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

        // The database supplies "LegacyOther" when the insert leaves Type unset.
        // ValueGeneratedOnAdd tells Entity Framework Core to read that value back rather than send
        // null, which would break the required constraint.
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

        // Required, so every sample row must state its data source.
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

        // Allows at most one sample per instrument, timestamp and location. A second insert with
        // all three equal fails. Because SQLite treats NULLs as distinct, rows with a null
        // LocationName do not collide.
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

        // The composite indexes let lookups by sample, name and value be answered from the index
        // alone.
        b.HasIndex("SampleId", "Name");

        b.HasIndex("SampleId", "Name", "Value");

        b.ToTable("SampleDataTags");
      });

      modelBuilder.Entity("Database.Model.SampleValue", b =>
      {
        b.Property<int>("SampleValueId")
          .ValueGeneratedOnAdd();

        // Nullable, so a sample value can be stored without a reading. IsValid is kept separately
        // from it.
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

        // Each pair covers a lookup of one sample's values by label or by particle size; the
        // three-column versions also filter on IsValid without touching the table.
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

        // Each setting name can appear once per user.
        b.HasIndex("SettingName", "Username")
          .IsUnique();

        b.ToTable("Settings");
      });

      modelBuilder.Entity("Database.Model.User", b =>
      {
        // The username is the primary key and is referenced by Settings. On SQLite the length of
        // 25 is not enforced by the database itself.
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

      // The relationships are declared after all entities so that each referenced entity is
      // already in the model. Where no OnDelete is given, deleting the parent does not cascade at
      // the database level.
      modelBuilder.Entity("Database.Model.AuditLog", b =>
      {
        b.HasOne("Database.Model.Instrument", "Instrument")
          .WithMany("AuditLogs")
          .HasForeignKey("InstrumentId");
      });

      modelBuilder.Entity("Database.Model.Instrument", b =>
      {
        // Optional link, because LegacyLocationListId on Instrument is nullable.
        b.HasOne("Database.Model.LegacyLocationList", "LegacyLocationList")
          .WithMany("Instruments")
          .HasForeignKey("LegacyLocationListId");
      });

      modelBuilder.Entity("Database.Model.LegacyLocation", b =>
      {
        // No navigation name is given, so LegacyLocation has no reference back to its list.
        // Deleting a list deletes its locations.
        b.HasOne("Database.Model.LegacyLocationList")
          .WithMany("LegacyLocations")
          .HasForeignKey("LegacyLocationListId")
          .OnDelete(DeleteBehavior.Cascade);
      });

      modelBuilder.Entity("Database.Model.Sample", b =>
      {
        // Deletes cascade down a chain: removing an instrument deletes its samples, and through
        // the two relationships below each of those samples loses its data tags and values as
        // well.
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
        // WithMany() has no argument, so User has no collection of its settings; the link goes
        // from Setting to User only.
        b.HasOne("Database.Model.User", "User")
          .WithMany()
          .HasForeignKey("Username");
      });
    }
  }
}
