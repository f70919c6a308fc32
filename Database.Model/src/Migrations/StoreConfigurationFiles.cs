/*
 * Creates the ConfigurationFiles table as an Entity Framework Core migration and seeds it from
 * .lscx files already present under ConfigDbContext.AppDataPath. Up queues the table, its two date
 * indexes and one InsertData row for each file it can read. It also adds each queued path to the
 * static ImportedFiles list, which is how the code running the migration learns which files to
 * remove once the rows are saved. Down drops the table again. BuildTargetModel describes the whole
 * model as it stands after this migration, and EF Core compares against it when the next migration
 * is generated.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Database.Model.Migrations
{
    /// <summary>
    /// Binds the migration to ConfigDbContext. EF Core orders migrations by the identifier in the
    /// Migration attribute and records it once the migration is applied, so the identifier must not
    /// change after that.
    /// </summary>
    [DbContext(typeof(ConfigDbContext))]
    [Migration("20191008183623_StoreConfigurationFiles")]
    public class StoreConfigurationFiles : Migration
    {
        /// <summary>
        /// The .lscx files read in by Up, to be deleted once their rows are committed.
        /// </summary>
        public static List<string> ImportedFiles { get; } = new List<string>();

        /// <summary>
        /// Builds the operation list rather than executing anything. The CreateTable, CreateIndex
        /// and InsertData calls are only queued here and run in the order they were added, so the
        /// table exists before any seed row is inserted.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Type and GeneratedFrom are the only non-nullable string columns. Every seed row
            // below must supply them, and it does so with "GalriNor" and "XChange". The
            // Sqlite:Autoincrement annotation makes the key an AUTOINCREMENT column for later
            // inserts.
            migrationBuilder.CreateTable(
                name: "ConfigurationFiles",
                columns: table => new
                {
                    ConfigurationFileId = table.Column<int>(nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    Name = table.Column<string>(nullable: true),
                    Type = table.Column<string>(nullable: false),
                    CreatedByUsername = table.Column<string>(nullable: true),
                    CreatedOn = table.Column<DateTime>(nullable: false),
                    ModifiedByUsername = table.Column<string>(nullable: true),
                    ModifiedOn = table.Column<DateTime>(nullable: false),
                    GeneratedFrom = table.Column<string>(nullable: false),
                    FileContent = table.Column<byte[]>(nullable: true)
                },
                constraints: table =>
                {
                    // The key is the same ConfigurationFileId that the seed rows below fill in
                    // explicitly.
                    table.PrimaryKey("PK_ConfigurationFiles", x => x.ConfigurationFileId);
                });

            // This index and the ModifiedOn one must match the HasIndex calls on ConfigurationFile
            // in BuildTargetModel. Otherwise the next generated migration will try to add or drop
            // them.
            migrationBuilder.CreateIndex(
                name: "IX_ConfigurationFiles_CreatedOn",
                table: "ConfigurationFiles",
                column: "CreatedOn");

            migrationBuilder.CreateIndex(
                name: "IX_ConfigurationFiles_ModifiedOn",
                table: "ConfigurationFiles",
                column: "ModifiedOn");


            // Keys are assigned by hand from 1 upward. The table was created just above and is
            // still empty, so 1..n cannot collide with an existing row.
            int Id = 1;
            string[] GalriNorFiles = null;

            try
            {
                // Searches subfolders too, so two files with the same name in different folders
                // both become rows with the same Name. Name has no unique index, so those rows are
                // allowed.
                GalriNorFiles = Directory.GetFiles(ConfigDbContext.AppDataPath, "*.lscx", SearchOption.AllDirectories);
            }
            catch
            {
                // An unreadable or missing data folder only skips the seeding. The table and
                // indexes were already queued, so the migration still creates them with no rows.
                return;
            }

            // This reads in GalriNor .lscx files that were already on the system and inserts them into the database.           
            foreach (var FullPath in GalriNorFiles)
            {
                // Each file gets its own try block, so one bad file does not stop the others from
                // being imported.
                try
                {
                    // The column-name array and the value array are matched by position, so their
                    // orders must stay in step. The value array is evaluated left to right, and
                    // Id++ runs before File.ReadAllBytes. A file whose read throws therefore still
                    // uses up a number. For example, with three files where only the second fails,
                    // the rows get keys 1 and 3. Name drops folder and extension, so
                    // sub/Room1.lscx becomes "Room1". The two DateTime.UtcNow calls are separate,
                    // so CreatedOn and ModifiedOn can differ by a few ticks.
                    migrationBuilder.InsertData("ConfigurationFiles",
                        new[] { "ConfigurationFileId", "Name", "Type", "CreatedByUsername", "CreatedOn", "ModifiedByUsername", "ModifiedOn", "GeneratedFrom", "FileContent" },
                        new object[] { Id++, Path.GetFileNameWithoutExtension(FullPath), "GalriNor", null, DateTime.UtcNow, null, DateTime.UtcNow, "XChange", File.ReadAllBytes(FullPath) });
                    // Runs only when the read and the InsertData call did not throw. The row is
                    // only queued here, so the file is deleted by the caller once Migrate has
                    // committed it; building the operations alone (a script) deletes nothing.
                    ImportedFiles.Add(FullPath); //Old file that has been successfully read in, deleted once stored.
                }
                catch { } // If there is an issue it is ignored.
            }
        }

        /// <summary>
        /// Reverses Up by dropping the table, which discards every stored configuration file along
        /// with it. Up only queues paths in ImportedFiles and deletes nothing itself.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropTable(name: "ConfigurationFiles");
        }

        /// <summary>
        /// Snapshot of the full model after this migration, not only the part it changes. EF Core
        /// diffs against this snapshot, so it must describe exactly the schema Up leaves behind.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            // Records the EF Core tooling version that produced this snapshot.
            modelBuilder
                .HasAnnotation("ProductVersion", "2.2.6-servicing-10079");

            // AuditLog indexes almost every column, including the free-text Before and After
            // values, so each insert also updates all of these indexes.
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

            // ComplianceReport keeps the generated PDF bytes in the row itself, and CreatedOn is
            // its only index.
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

            // Mirrors the table built in Up. GeneratedFrom and Type are required here, matching
            // the nullable: false columns there.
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

            // SerialNumber has a unique index, so two instruments cannot share a serial number.
            // MACAddress and Name are indexed but may repeat.
            modelBuilder.Entity("Database.Model.Instrument", b =>
                {
                    b.Property<int>("InstrumentId")
                        .ValueGeneratedOnAdd();

                    b.Property<double>("FlowRate");

                    b.Property<string>("FlowRateUnits");

                    b.Property<int?>("LegacyLocationListId");

                    b.Property<string>("MACAddress");

                    b.Property<string>("ModelName");

                    b.Property<string>("Name");

                    b.Property<string>("SerialNumber");

                    b.HasKey("InstrumentId");

                    b.HasIndex("LegacyLocationListId");

                    b.HasIndex("MACAddress");

                    b.HasIndex("Name");

                    b.HasIndex("SerialNumber")
                        .IsUnique();

                    b.ToTable("Instruments");
                });

            // The alternate key on (LegacyLocationListId, LocationNumber) makes location numbers
            // unique within one list while allowing the same number in different lists.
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

            modelBuilder.Entity("Database.Model.LegacyLocationList", b =>
                {
                    b.Property<int>("LegacyLocationListId")
                        .ValueGeneratedOnAdd();

                    b.Property<bool>("IsDefault");

                    b.Property<string>("Name");

                    // When a LegacyLocationList is saved without a Type, the database supplies
                    // "LegacyOther". ValueGeneratedOnAdd tells EF Core to read that value back
                    // rather than insert its own.
                    b.Property<string>("Type")
                        .ValueGeneratedOnAdd()
                        .IsRequired()
                        .HasDefaultValue("LegacyOther");

                    b.HasKey("LegacyLocationListId");

                    b.HasIndex("Name");

                    b.ToTable("LegacyLocationLists");
                });

            // A sample is unique per instrument, timestamp and location name. The separate
            // non-unique (InstrumentId, Timestamp) index covers lookups that have no location.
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

                    b.HasIndex("InstrumentId", "Timestamp");

                    b.HasIndex("InstrumentId", "Timestamp", "LocationName")
                        .IsUnique();

                    b.ToTable("Samples");
                });

            // SampleValue has three overlapping indexes on SampleId, SampleId+Label and
            // SampleId+Label+IsValid, so each insert maintains all three besides the single-column
            // ones.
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

            // The unique (SettingName, Username) index allows one value per setting for each user.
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

            modelBuilder.Entity("Database.Model.User", b =>
                {
                    // Username is the primary key of Users, is limited to 25 characters, and is
                    // the target of the Setting foreign key below.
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

            // InstrumentId is nullable on AuditLog, so an audit entry need not belong to an
            // instrument. No delete behaviour is configured for this relationship.
            modelBuilder.Entity("Database.Model.AuditLog", b =>
                {
                    b.HasOne("Database.Model.Instrument", "Instrument")
                        .WithMany("AuditLogs")
                        .HasForeignKey("InstrumentId");
                });

            modelBuilder.Entity("Database.Model.Instrument", b =>
                {
                    b.HasOne("Database.Model.LegacyLocationList", "LegacyLocationList")
                        .WithMany("Instruments")
                        .HasForeignKey("LegacyLocationListId");
                });

            // This relationship has no navigation on LegacyLocation, only the LegacyLocations
            // collection on the list. Deleting a list cascades to its locations.
            modelBuilder.Entity("Database.Model.LegacyLocation", b =>
                {
                    b.HasOne("Database.Model.LegacyLocationList")
                        .WithMany("LegacyLocations")
                        .HasForeignKey("LegacyLocationListId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            // Deleting an instrument cascades to its samples. Through the SampleValue relationship
            // below, that cascade continues to their values.
            modelBuilder.Entity("Database.Model.Sample", b =>
                {
                    b.HasOne("Database.Model.Instrument", "Instrument")
                        .WithMany("Samples")
                        .HasForeignKey("InstrumentId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("Database.Model.SampleValue", b =>
                {
                    b.HasOne("Database.Model.Sample", "Sample")
                        .WithMany("SampleValues")
                        .HasForeignKey("SampleId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            // WithMany() gives User no collection of settings. The relationship is reached only
            // from Setting through Username, which is nullable.
            modelBuilder.Entity("Database.Model.Setting", b =>
                {
                    b.HasOne("Database.Model.User", "User")
                        .WithMany()
                        .HasForeignKey("Username");
                });
        }
    }
}
