/*
 * Adds a nullable ConfigurationType text column to the AuditLogs table, removes it again on
 * rollback, and records the full entity model as it stands once the column exists. Entity
 * Framework Core calls Up when applying the migration and Down when reverting it. The DbContext
 * and Migration attributes tie the class to ConfigDbContext and place it in the migration sequence
 * by its ID. BuildTargetModel rebuilds every entity, key, index and relationship by string name,
 * giving EF Core a snapshot to compare against when the next migration is generated.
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
	[Migration( "20191002211621_AddAuditLogConfigType" )]
	public partial class AddAuditLogConfigType : Migration
	{
		/// <summary>
		/// The column is nullable, so existing audit rows simply get NULL and no default value or
		/// backfill is needed for the column to be added.
		/// </summary>
		protected override void Up(MigrationBuilder migrationBuilder)
		{
			migrationBuilder.AddColumn<string>(
				name: "ConfigurationType",
				table: "AuditLogs",
				nullable: true);
		}

		/// <summary>
		/// Reverses Up by dropping the column, so any ConfigurationType values written since the
		/// migration was applied are lost on rollback.
		/// </summary>
		protected override void Down(MigrationBuilder migrationBuilder)
		{
			migrationBuilder.DropColumn(
				name: "ConfigurationType",
				table: "AuditLogs");
		}

		/// <summary>
		/// Entities are described by name rather than by CLR type, so the snapshot stays fixed even
		/// if the model classes change later. Properties, keys and indexes for each entity come
		/// first, and the relationships are added in a separate block at the end.
		/// </summary>
		protected override void BuildTargetModel( ModelBuilder modelBuilder )
		{
			// Records which EF Core build produced this snapshot.
			modelBuilder
				.HasAnnotation( "ProductVersion", "2.2.6-servicing-10079" );

			modelBuilder.Entity( "Database.Model.AuditLog", b =>
				 {
					 b.Property<int>( "AuditLogId" )
						  .ValueGeneratedOnAdd();

					 b.Property<string>( "After" );

					 b.Property<string>( "Before" );

					 b.Property<string>( "ConfigFileName" );

					 // The column added by Up. It is a plain nullable string with no index, unlike
					 // every other AuditLog column except AuditLogId, which is the key.
					 b.Property<string>("ConfigurationType");

					 b.Property<DateTime>( "CreatedOn" );

					 b.Property<string>( "Identifier" );

					 // Nullable, so an audit entry need not belong to an instrument. The optional
					 // relationship to Instrument is configured near the end.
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

					 b.Property<DateTime>( "GeneratedOn" );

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

					 b.Property<int?>( "LegacyLocationListId" );

					 b.Property<string>( "MACAddress" );

					 b.Property<string>( "ModelName" );

					 b.Property<string>( "Name" );

					 b.Property<string>( "SerialNumber" );

					 b.HasKey( "InstrumentId" );

					 b.HasIndex( "LegacyLocationListId" );

					 b.HasIndex( "MACAddress" );

					 b.HasIndex( "Name" );

					 // Unique, so no two instruments can share a serial number. The MACAddress and
					 // Name indexes are not unique.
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

					 // Location numbers must be unique within one list. As an alternate key, the
					 // pair can also serve as the target of a foreign key.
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

					 // The value is required. When an insert supplies no value, the database fills
					 // in the default, which is why the property is marked as generated on add.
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

					 // A non-unique index for lookups by instrument and time. It sits alongside
					 // the unique three-column index below, which starts with the same two
					 // columns.
					 b.HasIndex( "InstrumentId", "Timestamp" );

					 // Allows at most one sample per instrument, timestamp and location name.
					 // Inserting a second row with the same combination fails at the database.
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

					 // None of the SampleValue indexes is unique, so a sample may hold several
					 // values with the same label.
					 b.HasIndex( "SampleId", "Label" );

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

					 // Keeps one row per setting name and user, so saving the same setting twice
					 // for a user must update the existing row rather than insert a new one.
					 b.HasIndex( "SettingName", "Username" )
						  .IsUnique();

					 b.ToTable( "Settings" );
				 } );

			modelBuilder.Entity( "Database.Model.User", b =>
				 {
					 // User keys are usernames capped at 25 characters. Setting.Username refers to
					 // this key.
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
					 // No delete behaviour is given for this optional foreign key, so EF Core's
					 // default for optional relationships applies instead of a cascade.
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
					 // No navigation is named on the LegacyLocation side. Deleting a list deletes
					 // all of its locations through the cascade.
					 b.HasOne("Database.Model.LegacyLocationList")
						  .WithMany("LegacyLocations")
						  .HasForeignKey("LegacyLocationListId")
						  .OnDelete(DeleteBehavior.Cascade);
				 } );

			modelBuilder.Entity( "Database.Model.Sample", b =>
				 {
					 // The cascades chain: deleting an instrument deletes its samples, and the
					 // next relationship then deletes each sample's values.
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
					 // WithMany is given no collection name, so User exposes no navigation to its
					 // settings.
					 b.HasOne("Database.Model.User", "User")
						  .WithMany()
						  .HasForeignKey("Username");
				 } );
		}
	}
}
