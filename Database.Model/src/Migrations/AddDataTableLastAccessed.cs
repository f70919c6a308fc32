/*
 * Adds a required LastAccessed date-time column to the DataTables table and indexes it, and
 * records the full entity model as it stands once that change is in place. Up adds the column with
 * a fixed default so existing rows can meet the not-null constraint, then builds the index over
 * it. Down undoes the two steps in reverse order. BuildTargetModel describes every entity, key,
 * index and relationship, including the new DataTable property and index, as the model state
 * Entity Framework Core associates with this migration. The DbContext and Migration attributes tie
 * the class to ConfigDbContext and give it the identifier by which its application is tracked.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Database.Model.Migrations
{
    /// <summary>
    /// The migration identifier orders migrations for application and is the value recorded in the
    /// history table once this one has run, so changing it makes the migration appear unapplied.
    /// </summary>
    [DbContext(typeof(ConfigDbContext))]
    [Migration("20210421171559_AddDataTableLastAccessed")]
    public class AddDataTableLastAccessed : Migration
    {
        /// <summary>
        /// The column is added before the index is created, because the index can only be built on
        /// a column that already exists.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Because the column is not nullable, rows already in DataTables need a value when it
            // is added, and each one gets this year-1 date, which equals DateTime.MinValue. Those
            // rows therefore sort before any real access time in the new index until something
            // writes a later value.
            migrationBuilder.AddColumn<DateTime>(
                name: "LastAccessed",
                table: "DataTables",
                nullable: false,
                defaultValue: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));

            // A single-column index on LastAccessed lets queries that filter or order DataTables
            // by that value, such as finding rows older than a cutoff, seek through the index
            // instead of scanning the table.
            migrationBuilder.CreateIndex(
                name: "IX_DataTables_LastAccessed",
                table: "DataTables",
                column: "LastAccessed");
        }

        /// <summary>
        /// Reverses Up in the opposite order. The index refers to the column, so it is dropped
        /// first. Any LastAccessed values stored since Up ran are lost once the column is dropped.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropIndex(
                name: "IX_DataTables_LastAccessed",
                table: "DataTables");

            migrationBuilder.DropColumn(
                name: "LastAccessed",
                table: "DataTables");
        }

        /// <summary>
        /// Describes the whole model as it is after this migration; it changes nothing in the
        /// database itself. The DataTable entry carries LastAccessed and its index, so this
        /// recorded state agrees with what Up produces.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            modelBuilder
                .HasAnnotation("ProductVersion", "2.2.6-servicing-10079");

            modelBuilder.Entity("Database.Model.ApplicationUpgrade", b =>
                {
                    // Every integer key in this model is marked ValueGeneratedOnAdd, so inserts
                    // leave the key for the database to assign.
                    b.Property<int>("ApplicationUpgradeId")
                        .ValueGeneratedOnAdd();

                    // Non-nullable value types such as this DateTime map to NOT NULL columns,
                    // while nullable ones such as int? further down allow NULL. Strings stay
                    // nullable unless marked IsRequired.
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

                    // InstrumentId is nullable, so an audit entry need not belong to any
                    // instrument; the relationship itself is declared near the end of the model.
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

                    // The composite index on InstrumentId then CreatedOn lets a lookup that fixes
                    // one instrument and ranges over time use a single index seek. The separate
                    // InstrumentId index above shares the same leading column.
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

                    // A byte array maps to a binary column, so the PDF content is stored inline in
                    // each report row.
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

                    // GeneratedFrom and Type are the only required strings on this entity, so an
                    // insert that leaves either one null breaks the NOT NULL constraint.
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

                    // Matches the column that Up adds: a DateTime that is not nullable.
                    b.Property<DateTime>("LastAccessed");

                    b.Property<string>("LocationsCsv");

                    b.Property<string>("ModelsCsv");

                    b.Property<string>("Name");

                    b.Property<string>("ParticleSizesCsv");

                    b.Property<string>("PresetsCsv");

                    b.Property<string>("TagsCsv");

                    b.Property<string>("UnitsCsv");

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

                    // LegacyLocationListId is nullable, which makes the link from an instrument to
                    // a location list optional.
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

                    // SerialNumber has the only unique index on Instruments, so saving a second
                    // instrument with the same serial number fails. MACAddress and Name are
                    // indexed but may repeat.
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

                    // The alternate key makes each LocationNumber unique within its
                    // LegacyLocationListId. For example, list 3 can hold location 1 once while
                    // list 4 holds its own location 1. The pair can also serve as a target for
                    // references from other entities.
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

                    // Type must be present but has a database default of LegacyOther. Because of
                    // ValueGeneratedOnAdd, an insert that leaves it null omits the column, and the
                    // database supplies that default instead of rejecting the row.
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

                    // This unique index rejects a second sample with the same instrument,
                    // timestamp and location name, so storing the same reading twice fails. The
                    // non-unique index on InstrumentId and Timestamp above shares its leading
                    // columns.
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

                    // The indexes on SampleId, then SampleId and Name, then SampleId, Name and
                    // Value each extend the previous one. A query that fixes all three can seek on
                    // the widest, and the narrower ones serve partial matches. None of them is
                    // unique, so one sample may carry the same tag name more than once.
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

                    // These two indexes extend the SampleId and Label pair and the SampleId and
                    // ParticleSize pair with IsValid, so a lookup inside one sample by label or
                    // particle size can also filter on validity through the index. None of the
                    // SampleValues indexes is unique.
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

                    // The unique pair of SettingName and Username keeps one row per setting per
                    // user. Username is nullable, so how rows without a user are treated under
                    // this uniqueness depends on the database provider.
                    b.HasIndex("SettingName", "Username")
                        .IsUnique();

                    b.ToTable("Settings");
                });

            modelBuilder.Entity("Database.Model.User", b =>
                {
                    // Users are keyed by Username, limited to 25 characters, and Setting rows
                    // refer to this key through their own Username column.
                    b.Property<string>("Username")
                        .ValueGeneratedOnAdd()
                        .HasMaxLength(25);

                    // AccountLockedOn, LastLogin and PasswordCreatedOn are non-nullable, so every
                    // user row must hold a value for each even before any lock or login has
                    // occurred.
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

            // No OnDelete is given for this optional link, unlike the Cascade links below, so
            // deleting an instrument does not remove its audit entries through a cascade.
            modelBuilder.Entity("Database.Model.AuditLog", b =>
                {
                    b.HasOne("Database.Model.Instrument", "Instrument")
                        .WithMany("AuditLogs")
                        .HasForeignKey("InstrumentId");
                });

            // This uses the same optional pattern: an instrument may refer to one location list, a
            // list may have many instruments, and deletes do not cascade.
            modelBuilder.Entity("Database.Model.Instrument", b =>
                {
                    b.HasOne("Database.Model.LegacyLocationList", "LegacyLocationList")
                        .WithMany("Instruments")
                        .HasForeignKey("LegacyLocationListId");
                });

            // This link has no navigation on LegacyLocation and cascades, so deleting a location
            // list deletes all of its locations. LegacyLocationListId is non-nullable there, so
            // every location belongs to a list.
            modelBuilder.Entity("Database.Model.LegacyLocation", b =>
                {
                    b.HasOne("Database.Model.LegacyLocationList")
                        .WithMany("LegacyLocations")
                        .HasForeignKey("LegacyLocationListId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            // Deleting an instrument cascades to its samples, and the two links below cascade on
            // from each sample to its data tags and values. A single instrument delete can
            // therefore remove a large tree of rows.
            modelBuilder.Entity("Database.Model.Sample", b =>
                {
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

            // Settings refer to users by Username, and User has no collection navigation back to
            // them. The foreign key is nullable, so a setting without a username is not tied to
            // any user.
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
