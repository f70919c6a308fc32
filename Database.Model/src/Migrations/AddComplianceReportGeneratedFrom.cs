/*
 * Adds a nullable GeneratedFrom text column to ComplianceReports, drops it on rollback, and
 * records the resulting entity model. Its migration ID sorts after the ID of
 * AddAuditLogConfigType, so EF Core applies this migration second and reverts it first. The
 * snapshot in BuildTargetModel matches the one kept by AddAuditLogConfigType except for the new
 * ComplianceReport property. AuditLogs.ConfigurationType therefore already appears here as part of
 * the existing model.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Database.Model.Migrations
{
	using System ;
	using Microsoft.EntityFrameworkCore ;
	using Microsoft.EntityFrameworkCore.Infrastructure ;
	using Microsoft.EntityFrameworkCore.Migrations ;

	[DbContext( typeof( ConfigDbContext ) )]
	[Migration( "20191003233238_AddComplianceReportGeneratedFrom" )]
	public partial class AddComplianceReportGeneratedFrom : Migration
	{
		/// <summary>
		/// Nullable with no default, so existing compliance reports stay valid and read
		/// GeneratedFrom as NULL until something writes it.
		/// </summary>
		protected override void Up(MigrationBuilder migrationBuilder)
		{
			migrationBuilder.AddColumn<string>(
				name: "GeneratedFrom",
				table: "ComplianceReports",
				nullable: true);
		}

		/// <summary>
		/// Drops only this migration's column. AuditLogs.ConfigurationType, added by the earlier
		/// migration, stays in place.
		/// </summary>
		protected override void Down(MigrationBuilder migrationBuilder)
		{
			migrationBuilder.DropColumn(
				name: "GeneratedFrom",
				table: "ComplianceReports");
		}

		/// <summary>
		/// A snapshot of the whole model after this migration. When a later migration is added, EF
		/// Core compares the new model against this one to find what changed.
		/// </summary>
		protected override void BuildTargetModel( ModelBuilder modelBuilder )
		{
			modelBuilder
				.HasAnnotation( "ProductVersion", "2.2.6-servicing-10079" );

			modelBuilder.Entity( "Database.Model.AuditLog", b =>
				 {
					 b.Property<int>( "AuditLogId" )
						  .ValueGeneratedOnAdd();

					 b.Property<string>( "After" );

					 b.Property<string>( "Before" );

					 b.Property<string>( "ConfigFileName" );

					 // Present because the earlier migration added it. This migration's Up and
					 // Down leave it untouched.
					 b.Property<string>("ConfigurationType");

					 b.Property<DateTime>( "CreatedOn" );

					 b.Property<string>( "Identifier" );

					 b.Property<int?>( "InstrumentId" );

					 b.Property<bool>( "IsCollectionModified" );

					 b.Property<string>( "PropertyName" );

					 b.Property<string>( "Username" );

					 b.HasKey( "AuditLogId" );

					 b.HasIndex( "After" );

					 b.HasIndex( "Before" );

					 b.HasIndex( "ConfigFileName" );

					 b.HasIndex( "CreatedOn" );

					 b.HasIndex( "Identifier" );

					 b.HasIndex( "InstrumentId" );

					 b.HasIndex( "IsCollectionModified" );

					 b.HasIndex( "PropertyName" );

					 b.HasIndex( "Username" );

					 b.ToTable( "AuditLogs" );
				 } );

			modelBuilder.Entity( "Database.Model.ComplianceReport", b =>
				 {
					 b.Property<int>( "ComplianceReportId" )
						  .ValueGeneratedOnAdd();

					 b.Property<string>( "CertificationClassOrGrade" );

					 b.Property<string>( "CertificationType" );

					 b.Property<string>( "CreatedByUsername" );

					 b.Property<DateTime>( "CreatedOn" );

					 b.Property<DateTime?>( "DataEndDate" );

					 b.Property<DateTime?>( "DataStartDate" );

					 // The new property. Like the other report descriptors it has no index,
					 // because CreatedOn is the only indexed ComplianceReport column.
					 b.Property<string>("GeneratedFrom");

					 b.Property<DateTime>( "GeneratedOn" );

					 // The rendered PDF is stored as bytes in the report row itself.
					 b.Property<byte[]>( "GeneratedPdf" );

					 b.Property<string>( "Name" );

					 b.Property<string>( "ParticleSizesCsv" );

					 b.Property<string>( "RoomAirFlow" );

					 b.Property<double>( "RoomArea" );

					 b.Property<string>( "RoomAreaUnits" );

					 b.Property<string>( "RoomStatus" );

					 b.Property<string>( "SampleGroupsCsv" );

					 b.Property<string>( "SampleLocationsCsv" );

					 b.HasKey( "ComplianceReportId" );

					 b.HasIndex( "CreatedOn" );

					 b.ToTable( "ComplianceReports" );
				 } );

			modelBuilder.Entity( "Database.Model.Instrument", b =>
				 {
					 b.Property<int>( "InstrumentId" )
						  .ValueGeneratedOnAdd();

					 b.Property<double>( "FlowRate" );

					 b.Property<string>( "FlowRateUnits" );

					 // An optional link from an instrument to a legacy location list. The
					 // relationship is configured near the end, with no cascade.
					 b.Property<int?>( "LegacyLocationListId" );

					 b.Property<string>( "MACAddress" );

					 b.Property<string>( "ModelName" );

					 b.Property<string>( "Name" );

					 b.Property<string>( "SerialNumber" );

					 b.HasKey( "InstrumentId" );

					 b.HasIndex( "LegacyLocationListId" );

					 b.HasIndex( "MACAddress" );

					 b.HasIndex( "Name" );

					 // Serial numbers are unique across all instruments.
					 b.HasIndex( "SerialNumber" )
						  .IsUnique();

					 b.ToTable( "Instruments" );
				 } );

			modelBuilder.Entity( "Database.Model.LegacyLocation", b =>
				 {
					 b.Property<int>( "LegacyLocationId" )
						  .ValueGeneratedOnAdd();

					 b.Property<string>( "GroupName" );

					 b.Property<int>( "LegacyLocationListId" );

					 b.Property<int>( "LocationNumber" );

					 b.Property<string>( "Name" );

					 b.Property<string>( "ShortName" );

					 b.HasKey( "LegacyLocationId" );

					 // Pairs a list with a location number as a second key, so each number appears
					 // only once per list.
					 b.HasAlternateKey( "LegacyLocationListId", "LocationNumber" );

					 b.HasIndex( "GroupName" );

					 b.HasIndex( "Name" );

					 b.HasIndex( "ShortName" );

					 b.ToTable( "LegacyLocations" );
				 } );

			modelBuilder.Entity( "Database.Model.LegacyLocationList", b =>
				 {
					 b.Property<int>( "LegacyLocationListId" )
						  .ValueGeneratedOnAdd();

					 b.Property<bool>( "IsDefault" );

					 b.Property<string>( "Name" );

					 // Inserts that leave Type unset get the database default. Because the
					 // property is required, the column is NOT NULL.
					 b.Property<string>( "Type" )
						  .IsRequired()
						  .ValueGeneratedOnAdd()
						  .HasDefaultValue( "LegacyOther" );

					 b.HasKey( "LegacyLocationListId" );

					 b.HasIndex( "Name" );

					 b.ToTable( "LegacyLocationLists" );
				 } );

			modelBuilder.Entity( "Database.Model.Sample", b =>
				 {
					 b.Property<int>( "SampleId" )
						  .ValueGeneratedOnAdd();

					 b.Property<string>( "CertificationName" );

					 // DataSource is the only required string on Sample; every other text column
					 // on Sample accepts NULL.
					 b.Property<string>( "DataSource" )
						  .IsRequired();

					 b.Property<int>( "FlowFaultStatus" );

					 b.Property<string>( "GroupName" );

					 b.Property<int>( "InstrumentId" );

					 b.Property<bool>( "IsAlarm" );

					 b.Property<bool>( "IsWarning" );

					 b.Property<int>( "LaserFaultStatus" );

					 b.Property<string>( "LocationName" );

					 b.Property<string>( "PresetName" );

					 b.Property<string>( "RecipeName" );

					 b.Property<int>( "SampleTimeSeconds" );

					 b.Property<int>( "ServiceFaultStatus" );

					 b.Property<string>( "Tag" );

					 b.Property<DateTime>( "Timestamp" );

					 b.Property<string>( "UserName" );

					 b.HasKey( "SampleId" );

					 b.HasIndex( "CertificationName" );

					 b.HasIndex( "FlowFaultStatus" );

					 b.HasIndex( "GroupName" );

					 b.HasIndex( "InstrumentId" );

					 b.HasIndex( "LaserFaultStatus" );

					 b.HasIndex( "LocationName" );

					 b.HasIndex( "PresetName" );

					 b.HasIndex( "RecipeName" );

					 b.HasIndex( "SampleTimeSeconds" );

					 b.HasIndex( "ServiceFaultStatus" );

					 b.HasIndex( "Tag" );

					 b.HasIndex( "Timestamp" );

					 b.HasIndex( "UserName" );

					 b.HasIndex( "InstrumentId", "Timestamp" );

					 // Unique across instrument, timestamp and location name. For example, two
					 // rows for the same instrument at the same timestamp are accepted only if
					 // their location names differ.
					 b.HasIndex( "InstrumentId", "Timestamp", "LocationName" )
						  .IsUnique();

					 b.ToTable( "Samples" );
				 } );

			modelBuilder.Entity( "Database.Model.SampleValue", b =>
				 {
					 b.Property<int>( "SampleValueId" )
						  .ValueGeneratedOnAdd();

					 b.Property<double?>( "Data" );

					 b.Property<string>( "DataUnit" );

					 b.Property<bool>( "IsAlarm" );

					 b.Property<bool>( "IsValid" );

					 b.Property<bool>( "IsWarning" );

					 b.Property<string>( "Label" );

					 b.Property<int>( "SampleId" );

					 b.HasKey( "SampleValueId" );

					 b.HasIndex( "Data" );

					 b.HasIndex( "IsAlarm" );

					 b.HasIndex( "IsValid" );

					 b.HasIndex( "IsWarning" );

					 b.HasIndex( "Label" );

					 b.HasIndex( "SampleId" );

					 b.HasIndex( "SampleId", "Label" );

					 // These three SampleValue indexes overlap on the SampleId prefix, and none of
					 // them enforces uniqueness.
					 b.HasIndex( "SampleId", "Label", "IsValid" );

					 b.ToTable( "SampleValues" );
				 } );

			modelBuilder.Entity( "Database.Model.Setting", b =>
				 {
					 b.Property<int>( "SettingId" )
						  .ValueGeneratedOnAdd();

					 b.Property<string>( "SettingName" )
						  .IsRequired();

					 b.Property<string>( "Username" );

					 b.Property<string>( "Value" );

					 b.HasKey( "SettingId" );

					 b.HasIndex( "Username" );

					 // Each user can have a given setting name at most once.
					 b.HasIndex( "SettingName", "Username" )
						  .IsUnique();

					 b.ToTable( "Settings" );
				 } );

			modelBuilder.Entity( "Database.Model.User", b =>
				 {
					 // Usernames are the User key and are limited to 25 characters.
					 b.Property<string>( "Username" )
						  .ValueGeneratedOnAdd()
						  .HasMaxLength( 25 );

					 b.Property<string>( "AccountType" );

					 b.Property<DateTime>( "CreatedOn" );

					 b.Property<string>( "Email" );

					 b.Property<string>( "FirstName" );

					 b.Property<string>( "HashedPassword" );

					 b.Property<string>( "HashedPasswordSalt" );

					 b.Property<DateTime>( "LastLogin" );

					 b.Property<string>( "LastName" );

					 b.Property<int>( "Level" );

					 b.Property<string>( "Roles" );

					 b.HasKey( "Username" );

					 b.ToTable( "Users" );
				 } );

			modelBuilder.Entity( "Database.Model.AuditLog", b =>
				 {
					 // Relationships are configured only after every entity above is declared. An
					 // audit entry points at an instrument optionally, with no delete behaviour
					 // specified.
					 b.HasOne("Database.Model.Instrument", "Instrument")
						  .WithMany("AuditLogs")
						  .HasForeignKey("InstrumentId");
				 } );

			modelBuilder.Entity( "Database.Model.Instrument", b =>
				 {
					 b.HasOne("Database.Model.LegacyLocationList", "LegacyLocationList")
						  .WithMany("Instruments")
						  .HasForeignKey("LegacyLocationListId");
				 } );

			modelBuilder.Entity( "Database.Model.LegacyLocation", b =>
				 {
					 // Cascade: removing a legacy location list removes all of its locations.
					 b.HasOne("Database.Model.LegacyLocationList")
						  .WithMany("LegacyLocations")
						  .HasForeignKey("LegacyLocationListId")
						  .OnDelete(DeleteBehavior.Cascade);
				 } );

			modelBuilder.Entity( "Database.Model.Sample", b =>
				 {
					 // Removing an instrument removes its samples, which in turn removes their
					 // sample values through the relationship below.
					 b.HasOne("Database.Model.Instrument", "Instrument")
						  .WithMany("Samples")
						  .HasForeignKey("InstrumentId")
						  .OnDelete(DeleteBehavior.Cascade);
				 } );

			modelBuilder.Entity( "Database.Model.SampleValue", b =>
				 {
					 b.HasOne("Database.Model.Sample", "Sample")
						  .WithMany("SampleValues")
						  .HasForeignKey("SampleId")
						  .OnDelete(DeleteBehavior.Cascade);
				 } );

			modelBuilder.Entity( "Database.Model.Setting", b =>
				 {
					 // Settings reference users by Username, and User has no collection of
					 // settings.
					 b.HasOne("Database.Model.User", "User")
						  .WithMany()
						  .HasForeignKey("Username");
				 } );
		}
	}
}
