/*
 * Adds a nullable text column named UsersCsv to the DataTables table, and removes it again on
 * rollback, as an Entity Framework Core migration. The migrations runner calls Up to apply the
 * change and Down to reverse it. BuildTargetModel records the full shape of every entity, key,
 * index and relationship as it stands once this migration has been applied. It names entities by
 * strings rather than CLR types. That recorded model has to agree with what Up actually creates.
 * The two attributes tie the class to ConfigDbContext and give it the identifier under which it is
 * ordered and tracked as applied.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using System;

namespace Database.Model.Migrations
{
    /// <summary>
    /// Binds this migration to ConfigDbContext, so EF tooling only picks it up when it works
    /// against that context.
    /// </summary>
    [DbContext(typeof(ConfigDbContext))]
    [Migration("20210519135604_AddDataTableUserFilter")]
    public class AddDataTableUserFilter : Migration
    {
        /// <summary>
        /// This is the only schema change in the migration. Because the column is nullable,
        /// existing DataTables rows need no default value and read NULL for UsersCsv after the
        /// upgrade.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.AddColumn<string>(
                name: "UsersCsv",
                table: "DataTables",
                nullable: true);
        }

        /// <summary>
        /// Reverses Up. Dropping the column discards every stored UsersCsv value, so a downgrade
        /// followed by a re-upgrade leaves each row with NULL.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropColumn(
                name: "UsersCsv",
                table: "DataTables");
        }

        /// <summary>
        /// Builds metadata only. Nothing here runs against the database, and the schema change
        /// lives entirely in Up and Down.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            // An annotation recording the tooling version that produced this model. It does not
            // affect any table or column.
            modelBuilder
                .HasAnnotation("ProductVersion", "2.2.6-servicing-10079");

            // Each entity is referenced by its full type name as a string, so this model compiles
            // without depending on the current shape of those classes.
            modelBuilder.Entity("Database.Model.ApplicationUpgrade", b =>
                {
                    // ValueGeneratedOnAdd on an int key means the database generates the value on
                    // insert. A new entity leaves the key at 0 and receives the real key when it
                    // is saved.
                    b.Property<int>("ApplicationUpgradeId")
                        .ValueGeneratedOnAdd();

                    b.Property<DateTime>("FirstRunOn");

                    b.Property<string>("NewVersion");

                    b.HasKey("ApplicationUpgradeId");

                    // This index is not unique, so several upgrade rows may share the same
                    // NewVersion.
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

                    // Nullable, so an audit entry need not belong to an instrument. This is the
                    // foreign key used by the AuditLog relationship near the end.
                    b.Property<int?>("InstrumentId");

                    b.Property<bool>("IsCollectionModified");

                    b.Property<string>("PropertyName");

                    b.Property<string>("Username");

                    b.HasKey("AuditLogId");

                    // Each of these indexes covers one column and is not unique. Every audit
                    // insert has to update all of them.
                    b.HasIndex("After");

                    b.HasIndex("Before");

                    b.HasIndex("ConfigFileName");

                    b.HasIndex("CreatedOn");

                    b.HasIndex("Identifier");

                    b.HasIndex("InstrumentId");

                    b.HasIndex("IsCollectionModified");

                    b.HasIndex("PropertyName");

                    b.HasIndex("Username");

                    // InstrumentId is the leading column of this composite index, so it serves
                    // lookups by instrument that also range or sort on CreatedOn. A query on
                    // CreatedOn alone can use the separate CreatedOn index instead.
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

                    // Both data bounds are nullable, unlike CreatedOn and GeneratedOn, so a report
                    // can be stored without a data range.
                    b.Property<DateTime?>("DataEndDate");

                    b.Property<DateTime?>("DataStartDate");

                    b.Property<string>("GeneratedFrom");

                    b.Property<DateTime>("GeneratedOn");

                    // Stored as a binary column within the row, so each report row carries its
                    // whole generated document.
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

                    // IsRequired makes GeneratedFrom, and Type below, NOT NULL. The database
                    // rejects an insert that leaves either one null.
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

            // This is the entity that Up changes. Its UsersCsv property must stay in step with the
            // column added there, or EF would see a model difference that no migration covers.
            modelBuilder.Entity("Database.Model.DataTable", b =>
                {
                    b.Property<int>("DataTableId")
                        .ValueGeneratedOnAdd();

                    b.Property<string>("AlertsCsv");

                    b.Property<string>("CertificationsCsv");

                    b.Property<string>("CreatedByUsername");

                    b.Property<DateTime>("CreatedOn");

                    b.Property<DateTime?>("DataEndDate");

                    // DataStartDate, DataEndDate and this value are all nullable. The model itself
                    // sets no rule on which combination is filled in.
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

                    // A nullable string like the other Csv properties, matching nullable: true in
                    // Up. The database stores it as plain text and enforces no format on it.
                    b.Property<string>("UsersCsv");

                    b.Property<string>("VisibleColumnsCsv");

                    b.HasKey("DataTableId");

                    b.HasIndex("CreatedOn");

                    // Only CreatedOn and LastAccessed are indexed. None of the Csv columns,
                    // UsersCsv included, has an index.
                    b.HasIndex("LastAccessed");

                    b.ToTable("DataTables");
                });

            modelBuilder.Entity("Database.Model.Graph", b =>
                {
                    b.Property<int>("GraphId")
                        .ValueGeneratedOnAdd();

                    b.Property<string>("ChannelsCsv");

                    // The five control-line values are nullable doubles, so each one can be absent
                    // independently of the others.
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

                    // Non-nullable bool columns always hold a value. An entity that never sets
                    // them saves false, the CLR default.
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

                    // AutoReconnect is the only nullable bool on Instrument, so it has three
                    // states: true, false and unset.
                    b.Property<bool?>("AutoReconnect");

                    b.Property<string>("ComPort");

                    b.Property<double>("FlowRate");

                    b.Property<string>("FlowRateUnits");

                    b.Property<string>("IpAddress");

                    b.Property<bool>("IsLiquidParticleCounter");

                    // Optional link to a LegacyLocationList, wired up in the relationships
                    // section. A null value leaves the instrument without a list.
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

                    // A unique index, so the database rejects a second instrument with the same
                    // SerialNumber.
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

                    // The alternate key makes the pair (LegacyLocationListId, LocationNumber)
                    // unique. A location number can appear only once per list but may repeat
                    // across lists, and the pair can also serve as the target of a foreign key.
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

                    // Required, with a database default. When an insert leaves Type unset, the
                    // database fills in LegacyOther, and ValueGeneratedOnAdd tells EF to read that
                    // value back instead of sending null.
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

                    // DataSource is the only required string on Sample, so every sample row must
                    // name one.
                    b.Property<string>("DataSource")
                        .IsRequired();

                    b.Property<int>("FlowFaultStatus");

                    b.Property<string>("GroupName");

                    // Non-nullable, so every sample must belong to an instrument. The cascade
                    // delete on this key is configured near the end.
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

                    // This index shares its two leading columns with the unique three-column index
                    // below.
                    b.HasIndex("InstrumentId", "Timestamp");

                    // Unique across all three columns: only one sample may exist per instrument,
                    // timestamp and location name. A second insert with the same three values
                    // fails with a constraint error.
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

                    // These composite indexes extend each other by leading columns: SampleId
                    // alone, then with Name, then with Name and Value. None is unique, so one
                    // sample can hold the same tag name more than once.
                    b.HasIndex("SampleId", "Name");

                    b.HasIndex("SampleId", "Name", "Value");

                    b.ToTable("SampleDataTags");
                });

            modelBuilder.Entity("Database.Model.SampleValue", b =>
                {
                    b.Property<int>("SampleValueId")
                        .ValueGeneratedOnAdd();

                    // Data and ParticleSize are nullable, so a value row can exist without a
                    // reading or without a size.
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

                    // Paired indexes on Label and on ParticleSize, each with and without IsValid,
                    // cover lookups of a sample's values by either key. Both serve filters on
                    // validity too.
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

                    // Only SettingName is required. Username may be null.
                    b.Property<string>("SettingName")
                        .IsRequired();

                    b.Property<string>("Username");

                    b.Property<string>("Value");

                    b.HasKey("SettingId");

                    b.HasIndex("Username");

                    // A unique pair, so each setting name can appear only once for a given
                    // username.
                    b.HasIndex("SettingName", "Username")
                        .IsUnique();

                    b.ToTable("Settings");
                });

            modelBuilder.Entity("Database.Model.User", b =>
                {
                    // The primary key is the username itself, capped at 25 characters.
                    // Setting.Username refers to this key, so a longer name can be neither stored
                    // nor referenced.
                    b.Property<string>("Username")
                        .ValueGeneratedOnAdd()
                        .HasMaxLength(25);

                    // These DateTime columns are non-nullable. A user row always carries a value
                    // in each of them, the CLR default when nothing was set.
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

            // Relationships are declared in a second pass, after every entity's shape, so each
            // entity they reference already exists in the model.
            modelBuilder.Entity("Database.Model.AuditLog", b =>
                {
                    // An optional relationship, since InstrumentId is nullable. No OnDelete is
                    // given, so the convention default for optional relationships applies rather
                    // than a cascade.
                    b.HasOne("Database.Model.Instrument", "Instrument")
                        .WithMany("AuditLogs")
                        .HasForeignKey("InstrumentId");
                });

            modelBuilder.Entity("Database.Model.Instrument", b =>
                {
                    // Optional and not set to cascade, so deleting a list is not configured to
                    // remove its instruments.
                    b.HasOne("Database.Model.LegacyLocationList", "LegacyLocationList")
                        .WithMany("Instruments")
                        .HasForeignKey("LegacyLocationListId");
                });

            modelBuilder.Entity("Database.Model.LegacyLocation", b =>
                {
                    // LegacyLocation has no navigation name on its side; only the list exposes the
                    // LegacyLocations collection. Deleting a list deletes its locations.
                    b.HasOne("Database.Model.LegacyLocationList")
                        .WithMany("LegacyLocations")
                        .HasForeignKey("LegacyLocationListId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("Database.Model.Sample", b =>
                {
                    // This starts a cascade chain. Deleting an Instrument deletes its Samples, and
                    // the two relationships below then delete each sample's SampleDataTags and
                    // SampleValues. One instrument delete can therefore remove a large number of
                    // rows.
                    b.HasOne("Database.Model.Instrument", "Instrument")
                        .WithMany("Samples")
                        .HasForeignKey("InstrumentId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("Database.Model.SampleDataTag", b =>
                {
                    // Cascades from Sample, as part of the chain that starts at Instrument.
                    b.HasOne("Database.Model.Sample", "Sample")
                        .WithMany("SampleDataTags")
                        .HasForeignKey("SampleId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("Database.Model.SampleValue", b =>
                {
                    // Same cascade as SampleDataTag, so a deleted sample takes all of its values
                    // with it.
                    b.HasOne("Database.Model.Sample", "Sample")
                        .WithMany("SampleValues")
                        .HasForeignKey("SampleId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("Database.Model.Setting", b =>
                {
                    // WithMany() has no argument, so User exposes no collection of settings. The
                    // foreign key is the string Username, which matches the User key, and it is
                    // optional because Setting.Username is nullable.
                    b.HasOne("Database.Model.User", "User")
                        .WithMany()
                        .HasForeignKey("Username");
                });
        }
    }
}
