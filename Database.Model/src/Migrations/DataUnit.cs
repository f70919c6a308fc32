/*
 * Adds a nullable text column named DataUnit to the SampleValues table and can remove it again.
 * Entity Framework Core finds this migration through its attributes: DbContext binds it to
 * ConfigDbContext, and the Migration id fixes where it runs in the chain. Up applies the change
 * and Down reverses it. BuildTargetModel records the whole model as it stands once Up has run, and
 * Entity Framework compares against that snapshot when it builds the next migration.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;


namespace Database.Model.Migrations
{
	[DbContext(typeof(ConfigDbContext))]

	[Migration("20190524204456_DataUnit")]

	public class DataUnit : Migration
	{
		/// <summary>
		/// Because the column allows null, existing SampleValues rows simply hold null in it, so no
		/// default value or data backfill is needed.
		/// </summary>
		protected  override void Up(MigrationBuilder migrationBuilder)
		{
			migrationBuilder.AddColumn<string>(name : "DataUnit", table : "SampleValues", nullable : true);
		}

		/// <summary>
		/// Dropping the column deletes every stored DataUnit value, and running Up again does not
		/// bring them back.
		/// </summary>
		protected  override void Down(MigrationBuilder migrationBuilder)
		{
			migrationBuilder.DropColumn(name : "DataUnit", table : "SampleValues");
		}

		/// <summary>
		/// The snapshot names entities by string rather than by CLR type, so it stays fixed even if
		/// the entity classes change later.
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
			
			// Unique across the three columns, so one instrument may log several samples with the
			// same Timestamp only if their LocationName values differ.
			b.HasIndex("InstrumentId", "Timestamp", "LocationName")
			.IsUnique();
			
			b.ToTable("Samples");
			});

			modelBuilder.Entity("Database.Model.SampleValue", b =>
			{
			b.Property<int>("SampleValueId")
			.ValueGeneratedOnAdd();
			
			b.Property<double?>("Data");
			
			// The only SampleValue property here that the earlier SampleLocationIndex snapshot
			// lacks, which matches the column that Up adds.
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
			
			// The two composite indexes share the leading pair SampleId and Label; the wider one
			// also lets a lookup that filters on IsValid be answered from the index.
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
			
			b.HasIndex("SettingName", "Username")
			.IsUnique();
			
			b.ToTable("Settings");
			});

			modelBuilder.Entity("Database.Model.User", b =>
			{
			// The string key is limited to 25 characters, and Setting.Username refers to it as a
			// foreign key.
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
			// Deleting an Instrument deletes its Samples, and the SampleValue cascade below then
			// deletes their values, so one delete reaches all three tables.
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
			// WithMany() is given no navigation name, so User has no collection of its settings
			// and the link can be followed only from Setting.
			b.HasOne("Database.Model.User", "User")
			.WithMany()
			.HasForeignKey("Username");
			});
		}
	}
}
