/*
 * Adds two non-nullable boolean columns, IsAlarm and IsWarning, to the Samples table, and drops
 * both on rollback. Existing sample rows get false in each, so every row meets the NOT NULL rule
 * as soon as the columns exist. BuildTargetModel gives the full model after Up. That model has the
 * new flags on Sample, but no DataSource on Sample and no ModelName on Instrument. Those columns
 * come from AddSampleDataSource and AddModelName, whose IDs sort after this one, so EF Core runs
 * them later.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Database.Model.Migrations
{
    [DbContext(typeof(ConfigDbContext))]
    [Migration("20190423205703_AddRecordAlarmAndWarning")]
    public partial class AddRecordAlarmAndWarning : Migration
    {
        /// <summary>
        /// The false default is what lets a NOT NULL column be added to a Samples table that
        /// already has rows; without it the database would have no value to put in them. Old
        /// samples thus read as not in alarm.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.AddColumn<bool>(
                name: "IsAlarm",
                table: "Samples",
                nullable: false,
                defaultValue: false);

            // Same treatment as IsAlarm: every sample that existed before this migration reads as
            // not in warning.
            migrationBuilder.AddColumn<bool>(
                name: "IsWarning",
                table: "Samples",
                nullable: false,
                defaultValue: false);
        }

        /// <summary>
        /// The two drops are independent, so their order does not matter. After Down, alarm and
        /// warning state at sample level is gone; SampleValues keeps its own IsAlarm and IsWarning
        /// columns, which this migration does not touch.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropColumn(
                name: "IsAlarm",
                table: "Samples");

            migrationBuilder.DropColumn(
                name: "IsWarning",
                table: "Samples");
        }

        /// <summary>
        /// Describes the model as it is after Up. EF Core uses this, and not the current entity
        /// classes, when it needs the schema at this point in the migration chain.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            modelBuilder
                .HasAnnotation("ProductVersion", "2.2.4-servicing-10062");

            // Each non-key AuditLog column is indexed on its own, including the free-text Before
            // and After columns.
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

            // Instrument has no ModelName column at this point; AddModelName adds it later.
            modelBuilder.Entity("Database.Model.Instrument", b =>
                {
                    b.Property<int>("InstrumentId")
                        .ValueGeneratedOnAdd();

                    b.Property<string>("MACAddress");

                    b.Property<string>("Name");

                    b.Property<string>("SerialNumber");

                    b.HasKey("InstrumentId");

                    b.HasIndex("MACAddress");

                    b.HasIndex("Name");

                    b.HasIndex("SerialNumber")
                        .IsUnique();

                    b.ToTable("Instruments");
                });

            // Sample here has no DataSource property; AddSampleDataSource adds it later.
            modelBuilder.Entity("Database.Model.Sample", b =>
                {
                    b.Property<int>("SampleId")
                        .ValueGeneratedOnAdd();

                    b.Property<string>("CertificationName");

                    b.Property<string>("GroupName");

                    b.Property<int>("InstrumentId");

                    // Mirrors the bool column Up adds. IsFaultFlow, IsFaultLaser and
                    // IsFaultService below are ints instead.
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

                    // Only the three fault columns are indexed among the status fields, so a query
                    // filtering samples on IsAlarm or IsWarning has no index to use.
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

                    // Unique pair: two samples for the same instrument with an identical Timestamp
                    // cannot both be stored, and the second insert fails.
                    b.HasIndex("InstrumentId", "Timestamp")
                        .IsUnique();

                    b.ToTable("Samples");
                });

            modelBuilder.Entity("Database.Model.SampleValue", b =>
                {
                    b.Property<int>("SampleValueId")
                        .ValueGeneratedOnAdd();

                    // Data is double?, so a value row can exist with no number recorded.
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

                    // Both composite indexes lead with SampleId and Label, for reading one
                    // sample's values by label, optionally narrowed by IsValid.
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

                    // One row per setting name per user; saving the same name for the same user
                    // twice violates this index.
                    b.HasIndex("SettingName", "Username")
                        .IsUnique();

                    b.ToTable("Settings");
                });

            modelBuilder.Entity("Database.Model.User", b =>
                {
                    // Username is the string primary key of Users, capped at 25 characters;
                    // Setting refers to users through it.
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
                    // InstrumentId is optional and no OnDelete is given, so EF Core's convention
                    // for optional relationships applies here rather than the cascade used for
                    // samples.
                    b.HasOne("Database.Model.Instrument", "Instrument")
                        .WithMany("AuditLogs")
                        .HasForeignKey("InstrumentId");
                });

            modelBuilder.Entity("Database.Model.Sample", b =>
                {
                    // Cascade: deleting an instrument deletes its samples, and through the
                    // SampleValue relationship below, their values too.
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
                    // WithMany() without a name means User carries no collection of settings in
                    // the model; the link is only navigable from Setting.
                    b.HasOne("Database.Model.User", "User")
                        .WithMany()
                        .HasForeignKey("Username");
                });
#pragma warning restore 612, 618
        }
    }
}
