/*
 * Moves the uniqueness rule on Samples from the pair InstrumentId and Timestamp to the triple
 * InstrumentId, Timestamp and LocationName, keeping a non-unique index on the pair for lookups. Up
 * drops the old index and rebuilds it under the same name, then adds the new unique index, and
 * Down reverses those steps. BuildTargetModel records the model after Up. That snapshot has no
 * DataUnit on SampleValue, and its migration id sorts before the DataUnit migration's id.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;


namespace Database.Model.Migrations
{
	[DbContext(typeof(ConfigDbContext))]

	[Migration("20190522163327_SampleLocationIndex")]

	public class SampleLocationIndex : Migration
	{
		protected  override void Up(MigrationBuilder migrationBuilder)
		{
			// The drop has to come first because the rebuilt index reuses this name, and two
			// indexes with the same name cannot exist on the table at once.
			migrationBuilder.DropIndex(name : "IX_Samples_InstrumentId_Timestamp", table : "Samples");

			// No unique flag is given here, so this index now only speeds queries by instrument
			// and time and no longer rejects rows.
			migrationBuilder.CreateIndex(name : "IX_Samples_InstrumentId_Timestamp", table : "Samples", columns : new[]
			{
				"InstrumentId",	"Timestamp"
			});

			// Example: samples with InstrumentId 1, the same Timestamp and LocationName values A
			// and B are accepted, but a second row with A is rejected.
			migrationBuilder.CreateIndex(name : "IX_Samples_InstrumentId_Timestamp_LocationName", table : "Samples", columns : new[]
			{
				"InstrumentId",	"Timestamp",	"LocationName"
			}, unique : true);
		}

		/// <summary>
		/// The same-named pair index is dropped here as well, because Up left it non-unique and it
		/// must be recreated with the unique flag.
		/// </summary>
		protected  override void Down(MigrationBuilder migrationBuilder)
		{
			migrationBuilder.DropIndex(name : "IX_Samples_InstrumentId_Timestamp", table : "Samples");

			migrationBuilder.DropIndex(name : "IX_Samples_InstrumentId_Timestamp_LocationName", table : "Samples");

			// This unique index can only be created if no two rows share InstrumentId and
			// Timestamp, so rows that differ only by LocationName will make the downgrade fail.
			migrationBuilder.CreateIndex(name : "IX_Samples_InstrumentId_Timestamp", table : "Samples", columns : new[]
			{
				"InstrumentId",	"Timestamp"
			}, unique : true);
		}

		/// <summary>
		/// Apart from the missing DataUnit property, this snapshot matches the one in the DataUnit
		/// migration, including both Samples indexes that Up creates.
		/// </summary>
		protected  override void BuildTargetModel(ModelBuilder modelBuilder)
		{
			modelBuilder.HasAnnotation("ProductVersion", "2.2.4-servicing-10062");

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
			
			b.Property<double>("FlowRate");
			
			b.Property<string>("FlowRateUnits");
			
			b.Property<string>("MACAddress");
			
			b.Property<string>("ModelName");
			
			b.Property<string>("Name");
			
			b.Property<string>("SerialNumber");
			
			b.HasKey("InstrumentId");
			
			b.HasIndex("MACAddress");
			
			b.HasIndex("Name");
			
			b.HasIndex("SerialNumber")
			.IsUnique();
			
			b.ToTable("Instruments");
			});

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
			
			// Mirrors the unique index that Up creates, so the next migration that Entity
			// Framework builds will not emit it again.
			b.HasIndex("InstrumentId", "Timestamp", "LocationName")
			.IsUnique();
			
			b.ToTable("Samples");
			});

			modelBuilder.Entity("Database.Model.SampleValue", b =>
			{
			b.Property<int>("SampleValueId")
			.ValueGeneratedOnAdd();
			
			// Data is nullable, so a SampleValue row can exist without a numeric reading.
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
			
			// Each SettingName can appear once for each Username. Username is nullable, so how
			// rows with no user are checked depends on how the database treats nulls in unique
			// indexes.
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
			// Cascade delete means removing an Instrument removes its Samples, and the SampleValue
			// rule below then removes their values too.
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

			// Setting refers to User by its string Username key, and because WithMany() has no
			// navigation name, User has no collection of settings.
			modelBuilder.Entity("Database.Model.Setting", b =>
			{
			b.HasOne("Database.Model.User", "User")
			.WithMany()
			.HasForeignKey("Username");
			});
		}
	}
}
