/*
 * Describes the full database schema as Entity Framework Core last recorded it. Each table gets
 * one Entity block listing its columns, keys and indexes, and a second pass then adds the
 * foreign-key relationships between those tables. The migrations tooling compares the current
 * model against this snapshot to work out what the next migration must change, so edits here alter
 * what future migrations generate, not the live database. Entity types are named by strings rather
 * than typeof, so the snapshot keeps compiling even if a model class changes. Deleting an
 * Instrument cascades through its Samples to their SampleDataTags and SampleValues.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Database.Model;

namespace Database.Model.Migrations
{
    [DbContext(typeof(ConfigDbContext))]
    partial class ConfigDbContextModelSnapshot : ModelSnapshot
    {
        protected override void BuildModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            // This model annotation names the EF Core version that last wrote the snapshot; it
            // adds nothing to any table.
            modelBuilder
                .HasAnnotation("ProductVersion", "2.2.6-servicing-10079");

            // The database assigns each ValueGeneratedOnAdd int key on insert, so a new entity
            // leaves it at 0. NewVersion gets a plain index for lookups by its text.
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

            // AuditLog keeps Before and After text for a PropertyName, together with who changed
            // it and when. InstrumentId is int?, so a row may refer to no instrument; that link is
            // declared in the relationship blocks further down.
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

                    // The composite (InstrumentId, CreatedOn) index lets a query for one
                    // instrument's logs over a time range, or in time order, use a single index,
                    // which the separate single-column indexes do not give.
                    b.HasIndex("InstrumentId", "CreatedOn");

                    b.ToTable("AuditLogs");
                });

            // ComplianceReport keeps DataStartDate and DataEndDate as nullable DateTime, so either
            // may be null. RoomArea is a non-nullable double, so it reads 0 when never set.
            modelBuilder.Entity("Database.Model.ComplianceReport", b =>
                {
                    b.Property<int>("ComplianceReportId")
                        .ValueGeneratedOnAdd();

                    b.Property<string>("CertificationAlarmLimits");

                    b.Property<string>("CertificationClassOrGrade");

                    b.Property<string>("CertificationType");

                    b.Property<string>("CreatedByUsername");

                    b.Property<DateTime>("CreatedOn");

                    b.Property<DateTime?>("DataEndDate");

                    b.Property<DateTime?>("DataStartDate");

                    b.Property<string>("GeneratedFrom");

                    b.Property<DateTime>("GeneratedOn");

                    // GeneratedPdf is a byte array stored in the row itself, so loading a whole
                    // ComplianceReport entity also loads all of its PDF bytes.
                    b.Property<byte[]>("GeneratedPdf");

                    b.Property<string>("Name");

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

            // ConfigurationFile keeps its FileContent bytes in the row, and only CreatedOn and
            // ModifiedOn are indexed.
            modelBuilder.Entity("Database.Model.ConfigurationFile", b =>
                {
                    b.Property<int>("ConfigurationFileId")
                        .ValueGeneratedOnAdd();

                    b.Property<string>("CreatedByUsername");

                    b.Property<DateTime>("CreatedOn");

                    b.Property<byte[]>("FileContent");

                    // Marking GeneratedFrom required makes the column NOT NULL, so saving a
                    // ConfigurationFile with it null fails in the database; Type below follows the
                    // same rule.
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

            // DataTable holds each filter selection in its own text column and indexes only
            // CreatedOn and LastAccessed, so searching inside a text column such as ModelsCsv
            // cannot use an index.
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

            // Graph carries LastAccessed as DataTable does but, unlike it, has no index on that
            // column, so sorting graphs by it reads the whole table.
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

            // Instrument's connection fields ComPort, IpAddress, TcpPort and ModbusAddress all
            // allow null, so a row need not carry every kind of address. AutoReconnect is bool?
            // and may also be null.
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

                    // LegacyLocationListId is int?, so an instrument may have no location list;
                    // the link itself is set up in the Instrument relationship block further down.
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

                    // With this unique index, the database rejects a second Instrument whose
                    // SerialNumber already exists.
                    b.HasIndex("SerialNumber")
                        .IsUnique();

                    b.ToTable("Instruments");
                });

            // Each LegacyLocation row belongs to one LegacyLocationList through the non-nullable
            // LegacyLocationListId, so every location must name a list.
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

                    // The alternate key makes (LegacyLocationListId, LocationNumber) unique: list
                    // 3 can hold location number 1 only once, while list 4 can hold its own number
                    // 1.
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

                    // Type is required and has a database default of the text LegacyOther, so when
                    // an insert leaves the column out, the database fills in LegacyOther.
                    b.Property<string>("Type")
                        .IsRequired()
                        .ValueGeneratedOnAdd()
                        .HasDefaultValue("LegacyOther");

                    b.HasKey("LegacyLocationListId");

                    b.HasIndex("Name");

                    b.ToTable("LegacyLocationLists");
                });

            // Every Sample requires an InstrumentId, and most filterable columns carry their own
            // index, so a query by location, group, preset, recipe, tag, user or fault status can
            // each use one.
            modelBuilder.Entity("Database.Model.Sample", b =>
                {
                    b.Property<int>("SampleId")
                        .ValueGeneratedOnAdd();

                    b.Property<string>("CertificationName");

                    b.Property<decimal?>("ConfiguredParticleDensity");

                    // DataSource is required text, so a Sample saved with it null fails in the
                    // database.
                    b.Property<string>("DataSource")
                        .IsRequired();

                    b.Property<int>("FlowFaultStatus");

                    b.Property<string>("GroupName");

                    b.Property<int>("InstrumentId");

                    b.Property<int?>("IntendedSampleTimeSeconds");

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

                    // This unique index allows one Sample per instrument, timestamp and location.
                    // A second row for instrument 5 with the same Timestamp and LocationName is
                    // rejected, while the same time at another location is accepted.
                    b.HasIndex("InstrumentId", "Timestamp", "LocationName")
                        .IsUnique();

                    b.ToTable("Samples");
                });

            // SampleDataTag holds Name and Value text attached to one Sample through SampleId.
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

                    // None of the SampleId-based indexes is unique, so one Sample may carry the
                    // same tag Name more than once, even with the same Value.
                    b.HasIndex("SampleId", "Name", "Value");

                    b.ToTable("SampleDataTags");
                });

            // Each SampleValue row belongs to one Sample and carries a nullable Data value, a
            // Label, a nullable ParticleSize and the IsValid, IsAlarm and IsWarning flags.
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

                    // The composite indexes let a query fetch one sample's values by Label or by
                    // ParticleSize, optionally narrowed by IsValid, from a single index.
                    b.HasIndex("SampleId", "Label", "IsValid");

                    b.HasIndex("SampleId", "ParticleSize", "IsValid");

                    b.ToTable("SampleValues");
                });

            // A Setting row holds a required SettingName and a Value, and its Username is
            // optional, so a setting with a null Username is tied to no user.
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

                    // This unique index over (SettingName, Username) lets each user hold at most
                    // one value per setting name; the database rejects a second row with the same
                    // pair.
                    b.HasIndex("SettingName", "Username")
                        .IsUnique();

                    b.ToTable("Settings");
                });

            // User is keyed by the Username text itself, so Setting.Username refers to it
            // directly, and changing a username means changing the key.
            modelBuilder.Entity("Database.Model.User", b =>
                {
                    b.Property<string>("Username")
                        .ValueGeneratedOnAdd();

                    b.Property<DateTime>("AccountLockedOn");

                    b.Property<string>("AccountType");

                    b.Property<int>("ConsecutiveFailedLogins");

                    b.Property<DateTime>("CreatedOn");

                    b.Property<string>("Email");

                    b.Property<string>("FirstName");

                    // The password is kept as a hash, with its salt in a separate column; no
                    // column holds the plain password.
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

            // The relationships follow once every table is declared. The AuditLog-to-Instrument
            // link uses the nullable InstrumentId and sets no delete behavior, so it is optional.
            modelBuilder.Entity("Database.Model.AuditLog", b =>
                {
                    b.HasOne("Database.Model.Instrument", "Instrument")
                        .WithMany("AuditLogs")
                        .HasForeignKey("InstrumentId");
                });

            // This optional link goes through the nullable LegacyLocationListId, and no delete
            // behavior is given here.
            modelBuilder.Entity("Database.Model.Instrument", b =>
                {
                    b.HasOne("Database.Model.LegacyLocationList", "LegacyLocationList")
                        .WithMany("Instruments")
                        .HasForeignKey("LegacyLocationListId");
                });

            // No navigation name is given on the LegacyLocation side, so a location holds only the
            // foreign key while the list exposes LegacyLocations. Deleting a list cascades to its
            // locations.
            modelBuilder.Entity("Database.Model.LegacyLocation", b =>
                {
                    b.HasOne("Database.Model.LegacyLocationList")
                        .WithMany("LegacyLocations")
                        .HasForeignKey("LegacyLocationListId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            // Deleting Instrument 5 deletes its Samples, and the two blocks below then delete each
            // of those samples' SampleDataTags and SampleValues.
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

            // The link from Setting to User has no inverse collection on User, since WithMany() is
            // empty, and sets no delete behavior; its foreign key is the nullable Username.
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
