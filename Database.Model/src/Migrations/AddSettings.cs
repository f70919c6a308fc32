/*
 * Creates the Settings table, which holds named string values optionally tied to a user, together
 * with a Username index and a unique name-per-user index, and drops it again on rollback. Up must
 * create the table before its indexes, because CreateIndex refers to the table by name.
 * BuildTargetModel records the full model after this step; apart from ProductVersion it differs
 * from the AddSampleValueIsValidIndex model only by lacking the SampleId, Label and IsValid index.
 * The attributes bind the step to ConfigDbContext and supply its ordering identifier.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.Internal;

namespace Database.Model.Migrations
{
    /// <summary>
    /// This identifier sorts before AddSampleValueIsValidIndex's, so on a fresh database this step
    /// runs first and the SampleValues index is added afterwards.
    /// </summary>
    [DbContext(typeof(ConfigDbContext))]
    [Migration("20190329214246_AddSettings")]
    public class AddSettings : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // SettingName is NOT NULL, while Username and Value accept null, so a setting can
            // exist without an owning user. The Sqlite:Autoincrement annotation makes SQLite hand
            // out SettingId values that are never reused after rows are deleted, unlike a plain
            // integer primary key.
            migrationBuilder.CreateTable(
                name: "Settings",
                columns: table => new
                {
                    SettingId = table.Column<int>(nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    SettingName = table.Column<string>(nullable: false),
                    Username = table.Column<string>(nullable: true),
                    Value = table.Column<string>(nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Settings", x => x.SettingId);
                    // Restrict blocks deleting a User while any Setting still references that
                    // Username, so a user's settings must be removed or reassigned before the user
                    // can go.
                    table.ForeignKey(
                        name: "FK_Settings_Users_Username",
                        column: x => x.Username,
                        principalTable: "Users",
                        principalColumn: "Username",
                        onDelete: ReferentialAction.Restrict);
                });

            // This single-column index serves lookups of every setting for one user; the composite
            // index below cannot seek on Username alone because Username is its second column.
            migrationBuilder.CreateIndex(
                name: "IX_Settings_Username",
                table: "Settings",
                column: "Username");

            // Inserting a second row with the same SettingName and Username fails. SQLite counts
            // null values as distinct here, so the constraint does not stop duplicate names among
            // rows whose Username is null.
            migrationBuilder.CreateIndex(
                name: "IX_Settings_SettingName_Username",
                table: "Settings",
                columns: new[] { "SettingName", "Username" },
                unique: true);
        }

        /// <summary>
        /// Dropping the table also removes its indexes and foreign key, so no DropIndex calls are
        /// needed; every stored setting is lost on rollback.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropTable(
                name: "Settings");
        }

        /// <summary>
        /// Describes the model after Settings exists, for EF Core's migration tooling to compare
        /// against; it issues no commands to the database.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            modelBuilder
                .HasAnnotation("ProductVersion", "2.2.3-servicing-35854");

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

                    b.Property<string>("Name");

                    b.Property<string>("SerialNumber");

                    b.HasKey("InstrumentId");

                    b.HasIndex("MACAddress");

                    b.HasIndex("Name");

                    // The unique SerialNumber index is the only uniqueness rule on Instrument
                    // besides its key.
                    b.HasIndex("SerialNumber")
                        .IsUnique();

                    b.ToTable("Instruments");
                });

            modelBuilder.Entity("Database.Model.Sample", b =>
                {
                    b.Property<int>("SampleId")
                        .ValueGeneratedOnAdd();

                    b.Property<string>("CertificationName");

                    b.Property<string>("GroupName");

                    b.Property<int>("InstrumentId");

                    b.Property<int>("IsFaultFlow");

                    b.Property<int>("IsFaultLaser");

                    b.Property<int>("IsFaultService");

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

                    // The model here has the SampleId and Label index but not the three-column one
                    // with IsValid, which AddSampleValueIsValidIndex adds.
                    b.HasIndex("SampleId", "Label");

                    b.ToTable("SampleValues");
                });

            modelBuilder.Entity("Database.Model.Setting", b =>
                {
                    b.Property<int>("SettingId")
                        .ValueGeneratedOnAdd();

                    // IsRequired here describes the same constraint as the nullable: false
                    // SettingName column created in Up.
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
                    b.HasOne("Database.Model.Instrument", "Instrument")
                        .WithMany("Samples")
                        .HasForeignKey("InstrumentId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            // Deleting a sample deletes all of its values, so deleting an instrument reaches the
            // values through its samples.
            modelBuilder.Entity("Database.Model.SampleValue", b =>
                {
                    b.HasOne("Database.Model.Sample", "Sample")
                        .WithMany("SampleValues")
                        .HasForeignKey("SampleId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("Database.Model.Setting", b =>
                {
                    // This is the model side of the FK_Settings_Users_Username constraint that Up
                    // creates with Restrict on delete.
                    b.HasOne("Database.Model.User", "User")
                        .WithMany()
                        .HasForeignKey("Username");
                });
#pragma warning restore 612, 618
        }
    }
}
