/*
 * Adds flow-rate storage to each instrument: Up adds a FlowRate double column and a FlowRateUnits
 * string column to Instruments, and Down drops both again. Existing instrument rows receive 0.0
 * for FlowRate and null for FlowRateUnits, because the first column is non-nullable with that
 * default and the second accepts null. BuildTargetModel describes the entity model after Up. It
 * matches the AddFaultEnums2 model apart from these two Instrument properties.
 */
#pragma warning disable 612, 618

namespace Database.Model.Migrations
{
	using System;
	using Microsoft.EntityFrameworkCore;
	using Microsoft.EntityFrameworkCore.Infrastructure;
	using Microsoft.EntityFrameworkCore.Metadata;
	using Microsoft.EntityFrameworkCore.Migrations;

	/// <inheritdoc />
	[DbContext(typeof(ConfigDbContext))]
	[Migration("20190510164816_StoreFlowRate")]
	public class StoreFlowRate : Migration
	{
		/// <inheritdoc />
		protected override void Up(MigrationBuilder migrationBuilder)
		{
			// FlowRate is non-nullable, so rows already in Instruments need a default; each
			// existing row gets 0.0, so a migrated instrument cannot be told apart from one whose
			// rate was stored as zero.
			migrationBuilder.AddColumn<double>(
				name: "FlowRate",
				table: "Instruments",
				nullable: false,
				defaultValue: 0.0);

			// FlowRateUnits is nullable with no default, so existing instruments get null units
			// while their FlowRate holds 0.0.
			migrationBuilder.AddColumn<string>(
				name: "FlowRateUnits",
				table: "Instruments",
				nullable: true);
		}

		/// <inheritdoc />
		protected override void Down(MigrationBuilder migrationBuilder)
		{
			// Dropping the columns discards every stored flow rate and unit; applying Up again
			// afterwards brings back 0.0 and null, not the earlier values.
			migrationBuilder.DropColumn(
				name: "FlowRate",
				table: "Instruments");

			migrationBuilder.DropColumn(
				name: "FlowRateUnits",
				table: "Instruments");
		}

		/// <inheritdoc />
		protected override void BuildTargetModel(ModelBuilder modelBuilder)
		{
			// Describes the schema once Up has run; the ProductVersion annotation is metadata and
			// creates no schema object.
			modelBuilder
				.HasAnnotation("ProductVersion", "2.2.4-servicing-10062");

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

				// Matches the column added in Up: a non-nullable double, next to the nullable
				// FlowRateUnits string below.
				b.Property<double>("FlowRate");

				b.Property<string>("FlowRateUnits");

				b.Property<string>("MACAddress");

				b.Property<string>("ModelName");

				b.Property<string>("Name");

				b.Property<string>("SerialNumber");

				b.HasKey("InstrumentId");

				b.HasIndex("MACAddress");

				b.HasIndex("Name");

				// SerialNumber stays unique; neither new flow column is indexed.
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

				// The unique InstrumentId and Timestamp pair allows at most one sample per
				// instrument per timestamp.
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

				// These SampleValue indexes are not unique, so duplicate labels within one sample
				// are allowed.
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

				// A SettingName can be stored once per Username; a duplicate pair is rejected.
				b.HasIndex("SettingName", "Username")
					.IsUnique();

				b.ToTable("Settings");
			});

			modelBuilder.Entity("Database.Model.User", b =>
			{
				// The username key is limited to 25 characters.
				b.Property<string>("Username")
					.HasMaxLength(25)
					.ValueGeneratedOnAdd();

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
				// Removing an instrument cascades to its samples.
				b.HasOne("Database.Model.Instrument", "Instrument")
					.WithMany("Samples")
					.HasForeignKey("InstrumentId")
					.OnDelete(DeleteBehavior.Cascade);
			});

			modelBuilder.Entity("Database.Model.SampleValue", b =>
			{
				// Removing a sample cascades to its values, which completes the
				// instrument-to-value delete chain.
				b.HasOne("Database.Model.Sample", "Sample")
					.WithMany("SampleValues")
					.HasForeignKey("SampleId")
					.OnDelete(DeleteBehavior.Cascade);
			});

			modelBuilder.Entity("Database.Model.Setting", b =>
			{
				// Setting refers to User by Username with no collection on User, and the key is
				// optional because Username may be null.
				b.HasOne("Database.Model.User", "User")
					.WithMany()
					.HasForeignKey("Username");
			});
#pragma warning restore 612, 618
		}
	}
}
