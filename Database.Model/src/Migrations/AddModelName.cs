/*
 * Adds a nullable ModelName text column to the Instruments table, and removes it again on
 * rollback. Up and Down are exact opposites: applying and then reverting leaves the schema as it
 * was, but Down discards any ModelName values stored in the meantime. BuildTargetModel restates
 * the whole model as it stands after Up, now with ModelName on Instrument. EF Core reads that
 * snapshot, rather than the live entity classes, when it needs the schema at this migration. The
 * ID in the Migration attribute sorts after the IDs of AddRecordAlarmAndWarning and
 * AddSampleDataSource. EF Core therefore applies this migration after both, and its snapshot
 * already carries their Sample columns.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Database.Model.Migrations
{
    [DbContext(typeof(ConfigDbContext))]
    [Migration("20190506225832_AddModelName")]
    public partial class AddModelName : Migration
    {
        /// <summary>
        /// The column is nullable with a null default, so existing instrument rows simply read NULL
        /// and no value has to be supplied for them. No maximum length is given, so the provider
        /// picks its default string column type.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.AddColumn<string>(
                name: "ModelName",
                table: "Instruments",
                nullable: true,
                defaultValue: null);
        }

        /// <summary>
        /// Reverts to the schema of the previous migration by dropping the column; every model name
        /// stored since Up ran is lost and cannot be recovered by running Up again.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropColumn(
                name: "ModelName",
                table: "Instruments");
        }

        /// <summary>
        /// Entity types are named by string rather than by typeof. This snapshot therefore keeps
        /// describing the schema at this migration even after the entity classes themselves change.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            // Only records the EF Core version that built the snapshot; it changes nothing in the
            // database.
            modelBuilder
                .HasAnnotation("ProductVersion", "2.2.4-servicing-10062");

            // Every non-key AuditLog column gets its own single-column index. InstrumentId is
            // int?, so an audit entry need not belong to any instrument.
            modelBuilder.Entity("Database.Model.AuditLog", b =>
                {
                    b.Property<int>("AuditLogId")
                        .ValueGeneratedOnAdd();

                    b.Property<string>("After");

                    b.Property<string>("Before");

                    b.Property<string>("ConfigFileName");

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

            modelBuilder.Entity("Database.Model.Instrument", b =>
                {
                    b.Property<int>("InstrumentId")
                        .ValueGeneratedOnAdd();

                    b.Property<string>("MACAddress");

                    // ModelName is the only change from the AddSampleDataSource snapshot. Unlike
                    // MACAddress, Name and SerialNumber, it has no index, so filtering instruments
                    // by model name scans the table.
                    b.Property<string>("ModelName");

                    b.Property<string>("Name");

                    b.Property<string>("SerialNumber");

                    b.HasKey("InstrumentId");

                    b.HasIndex("MACAddress");

                    b.HasIndex("Name");

                    // The database rejects an insert or update that would give a second instrument
                    // an existing serial number.
                    b.HasIndex("SerialNumber")
                        .IsUnique();

                    b.ToTable("Instruments");
                });

            modelBuilder.Entity("Database.Model.Sample", b =>
                {
                    b.Property<int>("SampleId")
                        .ValueGeneratedOnAdd();

                    b.Property<string>("CertificationName");

                    // Required because AddSampleDataSource created the column as NOT NULL; the
                    // snapshot has to agree with the real column.
                    b.Property<string>("DataSource")
                        .IsRequired();

                    b.Property<string>("GroupName");

                    b.Property<int>("InstrumentId");

                    b.Property<bool>("IsAlarm");

                    b.Property<int>("IsFaultFlow");

                    b.Property<int>("IsFaultLaser");

                    b.Property<int>("IsFaultService");

                    b.Property<bool>("IsWarning");

                    b.Property<string>("LocationName");

                    b.Property<string>("PresetName");

                    b.Property<string>("RecipeName");

                    b.Property<int>("SampleTimeSeconds");

                    b.Property<string>("Tag");

                    b.Property<DateTime>("Timestamp");

                    b.Property<string>("UserName");

                    b.HasKey("SampleId");

                    b.HasIndex("CertificationName");

                    b.HasIndex("GroupName");

                    b.HasIndex("IsFaultFlow");

                    b.HasIndex("IsFaultLaser");

                    b.HasIndex("IsFaultService");

                    b.HasIndex("LocationName");

                    b.HasIndex("PresetName");

                    b.HasIndex("RecipeName");

                    b.HasIndex("SampleTimeSeconds");

                    b.HasIndex("Tag");

                    b.HasIndex("Timestamp");

                    b.HasIndex("UserName");

                    // Allows at most one sample per instrument per Timestamp, so storing a second
                    // reading for the same instrument at the same instant fails with a constraint
                    // violation. With InstrumentId leading, it can also serve lookups by
                    // instrument alone.
                    b.HasIndex("InstrumentId", "Timestamp")
                        .IsUnique();

                    b.ToTable("Samples");
                });

            modelBuilder.Entity("Database.Model.SampleValue", b =>
                {
                    b.Property<int>("SampleValueId")
                        .ValueGeneratedOnAdd();

                    b.Property<double?>("Data");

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

                    // Composite indexes for fetching a sample's values by label; the second one
                    // also covers filtering those values on IsValid.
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

                    // A given user holds at most one row for each setting name, so changing a
                    // setting means updating that row rather than inserting another.
                    b.HasIndex("SettingName", "Username")
                        .IsUnique();

                    b.ToTable("Settings");
                });

            modelBuilder.Entity("Database.Model.User", b =>
                {
                    // Username is the primary key and is limited to 25 characters.
                    // Setting.Username refers to it, so it must match a user key of that size.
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

            modelBuilder.Entity("Database.Model.AuditLog", b =>
                {
                    b.HasOne("Database.Model.Instrument", "Instrument")
                        .WithMany("AuditLogs")
                        .HasForeignKey("InstrumentId");
                });

            modelBuilder.Entity("Database.Model.Sample", b =>
                {
                    // Cascade delete: removing an instrument removes all its samples, and through
                    // the SampleValue relationship below, all their values as well.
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

            modelBuilder.Entity("Database.Model.Setting", b =>
                {
                    // WithMany() has no argument, so User has no collection of settings in the
                    // model; the relationship can only be navigated from Setting. Username is
                    // nullable here, so a setting may belong to no user.
                    b.HasOne("Database.Model.User", "User")
                        .WithMany()
                        .HasForeignKey("Username");
                });
#pragma warning restore 612, 618
        }
    }
}
