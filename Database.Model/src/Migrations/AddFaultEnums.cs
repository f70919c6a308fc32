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
	[Migration("20190507172712_AddFaultEnums")]
	public class AddFaultEnums : Migration
	{
		/// <inheritdoc />
		protected override void Up(MigrationBuilder migrationBuilder)
		{
			// RenameColumn changes only the column name, so each existing row keeps its stored
			// value under FlowFaultStatus; the next two calls do the same for the laser and
			// service columns.
			migrationBuilder.RenameColumn(
				name: "IsFaultFlow",
				table: "Samples",
				newName: "FlowFaultStatus");

			migrationBuilder.RenameColumn(
				name: "IsFaultLaser",
				table: "Samples",
				newName: "LaserFaultStatus");

			migrationBuilder.RenameColumn(
				name: "IsFaultService",
				table: "Samples",
				newName: "ServiceFaultStatus");

			// The SQL has no WHERE clause, so every row in Settings is removed, for every user and
			// setting name; after Up the table is empty until settings are written again.
			migrationBuilder.Sql(@"delete from Settings");
		}

		/// <inheritdoc />
		protected override void Down(MigrationBuilder migrationBuilder)
		{
			// Rolling back fails with NotSupportedException, so no Down step restores the three
			// old column names or the deleted settings.
			throw new NotSupportedException();
		}

		/// <inheritdoc />
		protected override void BuildTargetModel(ModelBuilder modelBuilder)
		{
			// The ProductVersion annotation is model metadata only and creates no table or column.
			modelBuilder
				.HasAnnotation("ProductVersion", "2.2.4-servicing-10062");

			// InstrumentId is int?, so an audit entry can exist with no instrument; every other
			// column also gets its own single-column index, which speeds lookups by any field but
			// adds an index write per column on each insert.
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

				// SerialNumber is unique, so storing two instruments with the same serial number
				// fails at the database; MACAddress and Name are indexed without that rule.
				b.HasIndex("SerialNumber")
					.IsUnique();

				b.ToTable("Instruments");
			});

			modelBuilder.Entity("Database.Model.Sample", b =>
			{
				b.Property<int>("SampleId")
					.ValueGeneratedOnAdd();

				b.Property<string>("CertificationName");

				// DataSource is the only required string on Sample; the other string columns
				// accept null.
				b.Property<string>("DataSource")
					.IsRequired();

				// The renamed fault columns appear here as int properties, one each for flow,
				// laser and service.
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

				// The pair InstrumentId and Timestamp is unique, so one instrument cannot store
				// two samples with the same timestamp; a second insert with an equal pair is
				// rejected.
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

				// Each SettingName may appear once per Username, so a second row with the same
				// name for the same user is rejected.
				b.HasIndex("SettingName", "Username")
					.IsUnique();

				b.ToTable("Settings");
			});

			modelBuilder.Entity("Database.Model.User", b =>
			{
				// Username is the User key and is capped at 25 characters.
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
				// Deleting an instrument cascades to its samples, and through the SampleValue
				// relationship below to their values, so one delete can remove a whole sample
				// history.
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
				// WithMany() names no collection on User, so settings are reached only from the
				// Setting side; the Username foreign key is optional because that column is a
				// nullable string.
				b.HasOne("Database.Model.User", "User")
					.WithMany()
					.HasForeignKey("Username");
			});
#pragma warning restore 612, 618
		}
	}
}
