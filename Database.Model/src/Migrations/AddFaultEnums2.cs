/*
 * Records a migration whose Up and Down contain no operations, so applying or reverting it leaves
 * the schema and data untouched and changes only its row in the migrations history table.
 * BuildTargetModel describes the same six entity types, indexes and four relationships as the
 * AddFaultEnums model, including the int fault-status columns on Samples.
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
	[Migration("20190507175324_AddFaultEnums2")]
	public class AddFaultEnums2 : Migration
	{
		/// <inheritdoc />
		protected override void Up(MigrationBuilder migrationBuilder)
		{
		}

		/// <inheritdoc />
		protected override void Down(MigrationBuilder migrationBuilder)
		{
		}

		/// <inheritdoc />
		protected override void BuildTargetModel(ModelBuilder modelBuilder)
		{
			// This model is identical to the AddFaultEnums model, so comparing the two yields no
			// schema change, which matches the empty Up and Down.
			modelBuilder
				.HasAnnotation("ProductVersion", "2.2.4-servicing-10062");

			// AuditLog keeps a nullable InstrumentId and a single-column index on each field,
			// including the free-text Before and After values.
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

				b.Property<string>("ModelName");

				b.Property<string>("Name");

				b.Property<string>("SerialNumber");

				b.HasKey("InstrumentId");

				b.HasIndex("MACAddress");

				b.HasIndex("Name");

				// Unique serial numbers mean two instruments that share a SerialNumber cannot both
				// be stored.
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

				// FlowFaultStatus, LaserFaultStatus and ServiceFaultStatus are non-nullable ints,
				// so each sample row holds a numeric status for every fault kind.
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

				// Uniqueness on InstrumentId plus Timestamp rejects a second sample from the same
				// instrument with an equal timestamp.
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

				// Neither SampleValue composite index is unique, so a sample can hold several
				// values with the same Label; the three-column index covers lookups that filter on
				// sample, label and validity together.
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

				// One row per SettingName and Username pair; a duplicate pair fails on insert.
				b.HasIndex("SettingName", "Username")
					.IsUnique();

				b.ToTable("Settings");
			});

			modelBuilder.Entity("Database.Model.User", b =>
			{
				// The User key is the username string, capped at 25 characters.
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
				// The AuditLog to Instrument link has no OnDelete call, unlike the two cascade
				// links below.
				b.HasOne("Database.Model.Instrument", "Instrument")
					.WithMany("AuditLogs")
					.HasForeignKey("InstrumentId");
			});

			modelBuilder.Entity("Database.Model.Sample", b =>
			{
				// Deleting an instrument deletes its samples.
				b.HasOne("Database.Model.Instrument", "Instrument")
					.WithMany("Samples")
					.HasForeignKey("InstrumentId")
					.OnDelete(DeleteBehavior.Cascade);
			});

			modelBuilder.Entity("Database.Model.SampleValue", b =>
			{
				// Deleting a sample removes its SampleValues; together with the rule above,
				// deleting an instrument removes both levels.
				b.HasOne("Database.Model.Sample", "Sample")
					.WithMany("SampleValues")
					.HasForeignKey("SampleId")
					.OnDelete(DeleteBehavior.Cascade);
			});

			modelBuilder.Entity("Database.Model.Setting", b =>
			{
				// Settings point to a user through the optional Username key, with no navigation
				// collection on User.
				b.HasOne("Database.Model.User", "User")
					.WithMany()
					.HasForeignKey("Username");
			});
#pragma warning restore 612, 618
		}
	}
}
