/*
 * Converts each compliance report's comma-separated particle sizes into a JSON list of per-size
 * certification alarm limits. Up first adds the nullable CertificationAlarmLimits text column,
 * then runs raw SQLite that fills it from the row's ParticleSizesCsv; the UPDATE needs the column
 * to exist, so this order matters. Down drops that column and adds a nullable ParticleSizesCsv
 * column. BuildTargetModel records the whole ConfigDbContext model as it stands after this
 * migration, and EF Core uses it as this migration's target model.
 */
using System;
using Database.Model;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Database.Model.Migrations
{
	/// <summary>
	/// The DbContext attribute binds this migration to ConfigDbContext. EF sorts that context's
	/// migrations by the Migration attribute's timestamp-prefixed id, which sets when this one
	/// runs.
	/// </summary>
	[DbContext(typeof(ConfigDbContext))]
	[Migration("20230130163730_SupportEditableCertificationAlarmLimits")]
	public class SupportEditableCertificationAlarmLimits : Migration
	{
		/// <summary>
		/// The recursive CTE appends a comma to the CSV. Each step takes the text before the first
		/// comma (SQLite's substr with start 0 returns one character fewer than the length, which
		/// drops the comma) and keeps the rest. For '0.3,0.5' the rows are ('', '0.3,0.5,'),
		/// ('0.3', '0.5,') and ('0.5', ''), and recursion stops at the empty remainder. The
		/// correlated subquery matches Split.Id to the row being updated and skips the empty seed
		/// piece. group_concat then builds
		/// '[{"ChannelSize":"0.3","IsEnabled":true,"IsEditable":false},{…"0.5"…}]', and SQLite does
		/// not guarantee the element order.
		/// </summary>
		protected override void Up( MigrationBuilder migrationBuilder )
		{
			// Being nullable, the column can hold the NULL the update leaves behind. A NULL
			// ParticleSizesCsv gives a NULL seed remainder, so no pieces are found, group_concat
			// returns NULL and the bracketed concatenation stays NULL. An empty string yields only
			// empty pieces, which the filter removes, so it also ends as NULL. Pieces are not
			// trimmed, so '0.3, 0.5' gives a ChannelSize of ' 0.5'. The doubled quotes in the C#
			// verbatim string reach SQLite as plain double quotes inside its single-quoted
			// literals.
			migrationBuilder.AddColumn<string>(
				name: "CertificationAlarmLimits",
				table: "ComplianceReports",
				nullable: true);

			//  The sqlite executing our queries doesn't have ordinary builtin parsing
			//  functions like split, so we use a recursive CTE to split our ParticleSizesCsv
			//  into its constituent pieces (ParticleSize), which we then combine into
			//  the CertificationAlarmLimits json using group_concat.
			migrationBuilder.Sql( @"WITH RECURSIVE Split(Id, ParticleSize, Remaining) AS (
	                SELECT
		                ComplianceReportId,
		                '', ParticleSizesCsv || ','
		                FROM ComplianceReports
		                WHERE ComplianceReportId
	                UNION ALL
	                SELECT
		                Id,
		                substr(Remaining, 0, instr(Remaining, ',')),
		                substr(Remaining, instr(Remaining, ',')+1)
		                FROM Split
		                WHERE Remaining <> '')

                update ComplianceReports set CertificationAlarmLimits = (select '[' || group_concat('{""ChannelSize"":""' || ParticleSize || '"",""IsEnabled"":true,""IsEditable"":false}') || ']' from Split where Id = ComplianceReportId and ParticleSize <> '')", false );
		}

		/// <summary>
		/// Reverses the schema change only; nothing rebuilds a CSV from the JSON.
		/// </summary>
		protected override void Down( MigrationBuilder migrationBuilder )
		{
			// Dropping the column discards every report's alarm-limit JSON, including any later
			// edits to it.
			migrationBuilder.DropColumn(
				name: "CertificationAlarmLimits",
				table: "ComplianceReports");

			// The column is added as nullable text and nothing in this method writes values into
			// it.
			migrationBuilder.AddColumn<string>(
				name: "ParticleSizesCsv",
				table: "ComplianceReports",
				nullable: true);
		}

		/// <summary>
		/// Lists the model after Up has run: each entity's columns, keys and indexes, then the
		/// relationships in a separate pass at the end.
		/// </summary>
		protected override void BuildTargetModel( ModelBuilder modelBuilder )
		{
			modelBuilder
				.HasAnnotation( "ProductVersion", "2.2.6-servicing-10079" );

			// NewVersion has a plain index, not a unique one, so the same version may be recorded
			// more than once.
			modelBuilder.Entity( "Database.Model.ApplicationUpgrade", b =>
			{
				b.Property<int>( "ApplicationUpgradeId" )
					.ValueGeneratedOnAdd();

				b.Property<DateTime>( "FirstRunOn" );

				b.Property<string>( "NewVersion" );

				b.HasKey( "ApplicationUpgradeId" );

				b.HasIndex( "NewVersion" );

				b.ToTable( "ApplicationUpgrades" );
			} );

			// Most columns carry their own index, and the composite (InstrumentId, CreatedOn)
			// index serves lookups by instrument over time. InstrumentId is nullable, so an entry
			// need not belong to an instrument.
			modelBuilder.Entity( "Database.Model.AuditLog", b =>
			{
				b.Property<int>( "AuditLogId" )
					.ValueGeneratedOnAdd();

				b.Property<string>( "After" );

				b.Property<string>( "Before" );

				b.Property<string>( "Comment" );

				b.Property<DateTime?>( "CommentCreatedOn" );

				b.Property<string>( "CommentUsername" );

				b.Property<string>( "ConfigFileName" );

				b.Property<string>( "ConfigurationType" );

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

				b.HasIndex( "InstrumentId", "CreatedOn" );

				b.ToTable( "AuditLogs" );
			} );

			// The report has no ParticleSizesCsv property here; its size list lives only in
			// CertificationAlarmLimits.
			modelBuilder.Entity( "Database.Model.ComplianceReport", b =>
			{
				b.Property<int>( "ComplianceReportId" )
					.ValueGeneratedOnAdd();

				// The alarm limits are stored as one serialized JSON string, not as a related
				// table.
				b.Property<string>( "CertificationAlarmLimits" );
				b.Property<string>( "CertificationClassOrGrade" );

				b.Property<string>( "CertificationType" );

				b.Property<string>( "CreatedByUsername" );

				b.Property<DateTime>( "CreatedOn" );

				b.Property<DateTime?>( "DataEndDate" );

				b.Property<DateTime?>( "DataStartDate" );

				b.Property<string>( "GeneratedFrom" );

				b.Property<DateTime>( "GeneratedOn" );

				b.Property<byte[]>( "GeneratedPdf" );

				b.Property<string>( "Name" );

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

			// GeneratedFrom and Type are the only required columns; every other string may be
			// null.
			modelBuilder.Entity( "Database.Model.ConfigurationFile", b =>
			{
				b.Property<int>( "ConfigurationFileId" )
					.ValueGeneratedOnAdd();

				b.Property<string>( "CreatedByUsername" );

				b.Property<DateTime>( "CreatedOn" );

				b.Property<byte[]>( "FileContent" );

				b.Property<string>( "GeneratedFrom" )
					.IsRequired();

				b.Property<string>( "ModifiedByUsername" );

				b.Property<DateTime>( "ModifiedOn" );

				b.Property<string>( "Name" );

				b.Property<string>( "Type" )
					.IsRequired();

				b.HasKey( "ConfigurationFileId" );

				b.HasIndex( "CreatedOn" );

				b.HasIndex( "ModifiedOn" );

				b.ToTable( "ConfigurationFiles" );
			} );

			// DataTable keeps its own ParticleSizesCsv, which Up neither reads nor changes.
			modelBuilder.Entity( "Database.Model.DataTable", b =>
			{
				b.Property<int>( "DataTableId" )
					.ValueGeneratedOnAdd();

				b.Property<string>( "AlertsCsv" );

				b.Property<string>( "CertificationsCsv" );

				b.Property<string>( "CreatedByUsername" );

				b.Property<DateTime>( "CreatedOn" );

				b.Property<DateTime?>( "DataEndDate" );

				b.Property<int?>( "DataRollingTimeRangeInSeconds" );

				b.Property<DateTime?>( "DataStartDate" );

				b.Property<string>( "GroupsCsv" );

				b.Property<string>( "InstrumentsCsv" );

				b.Property<DateTime>( "LastAccessed" );

				b.Property<string>( "LocationsCsv" );

				b.Property<string>( "ModelsCsv" );

				b.Property<string>( "Name" );

				b.Property<string>( "ParticleSizesCsv" );

				b.Property<string>( "PresetsCsv" );

				b.Property<string>( "SamplePlansCsv" );

				b.Property<string>( "TagsCsv" );

				b.Property<string>( "UnitsCsv" );

				b.Property<string>( "UsersCsv" );

				b.Property<string>( "VisibleColumnsCsv" );

				b.HasKey( "DataTableId" );

				b.HasIndex( "CreatedOn" );

				b.HasIndex( "LastAccessed" );

				b.ToTable( "DataTables" );
			} );

			modelBuilder.Entity( "Database.Model.Graph", b =>
			{
				b.Property<int>( "GraphId" )
					.ValueGeneratedOnAdd();

				b.Property<string>( "AxisSettings" );

				b.Property<string>( "CreatedByUsername" );

				b.Property<DateTime>( "CreatedOn" );

				b.Property<DateTime?>( "DataEndDate" );

				b.Property<DateTime?>( "DataStartDate" );

				b.Property<DateTime>( "LastAccessed" );

				b.Property<string>( "Name" );

				b.HasKey( "GraphId" );

				b.HasIndex( "CreatedOn" );

				b.ToTable( "Graphs" );
			} );

			// An instrument optionally points at a legacy location list through the nullable
			// LegacyLocationListId.
			modelBuilder.Entity( "Database.Model.Instrument", b =>
			{
				b.Property<int>( "InstrumentId" )
					.ValueGeneratedOnAdd();

				b.Property<bool?>( "AutoReconnect" );

				b.Property<string>( "ComPort" );

				b.Property<double>( "FlowRate" );

				b.Property<string>( "FlowRateUnits" );

				b.Property<string>( "IpAddress" );

				b.Property<bool>( "IsLiquidParticleCounter" );

				b.Property<int?>( "LegacyLocationListId" );

				b.Property<string>( "MACAddress" );

				b.Property<int?>( "ModbusAddress" );

				b.Property<string>( "ModelName" );

				b.Property<string>( "Name" );

				b.Property<string>( "SerialNumber" );

				b.Property<int?>( "TcpPort" );

				b.Property<double>( "ViewVolume" );

				b.HasKey( "InstrumentId" );

				b.HasIndex( "LegacyLocationListId" );

				b.HasIndex( "MACAddress" );

				b.HasIndex( "Name" );

				// The unique index stops two instruments from sharing a serial number.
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

				// The alternate key makes LocationNumber unique within one list, while different
				// lists may reuse the same numbers.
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

				// Rows inserted without a Type get the database default "LegacyOther".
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

				b.Property<decimal?>( "ConfiguredParticleDensity" );

				b.Property<string>( "DataSource" )
					.IsRequired();

				b.Property<int>( "FlowFaultStatus" );

				b.Property<string>( "GroupName" );

				b.Property<int>( "InstrumentId" );

				b.Property<bool>( "IsAlarm" );

				b.Property<bool>( "IsAnalogAlarm" );

				b.Property<bool>( "IsAnalogWarning" );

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

				// Only one sample may exist per instrument, timestamp and location name. The
				// shorter (InstrumentId, Timestamp) index above serves queries that ignore
				// location.
				b.HasIndex( "InstrumentId", "Timestamp", "LocationName" )
					.IsUnique();

				b.ToTable( "Samples" );
			} );

			// Tags are name/value pairs hanging off a sample, indexed for lookup by sample, name
			// and value together.
			modelBuilder.Entity( "Database.Model.SampleDataTag", b =>
			{
				b.Property<int>( "SampleDataTagId" )
					.ValueGeneratedOnAdd();

				b.Property<string>( "Name" );

				b.Property<int>( "SampleId" );

				b.Property<string>( "Value" );

				b.HasKey( "SampleDataTagId" );

				b.HasIndex( "Name" );

				b.HasIndex( "SampleId" );

				b.HasIndex( "Value" );

				b.HasIndex( "SampleId", "Name" );

				b.HasIndex( "SampleId", "Name", "Value" );

				b.ToTable( "SampleDataTags" );
			} );

			// Each value belongs to a sample and is found either by Label or by ParticleSize, each
			// paired with IsValid in a composite index.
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

				b.Property<double?>( "ParticleSize" );

				b.Property<int>( "SampleId" );

				b.HasKey( "SampleValueId" );

				b.HasIndex( "Data" );

				b.HasIndex( "IsAlarm" );

				b.HasIndex( "IsValid" );

				b.HasIndex( "IsWarning" );

				b.HasIndex( "Label" );

				b.HasIndex( "ParticleSize" );

				b.HasIndex( "SampleId" );

				b.HasIndex( "SampleId", "Label" );

				b.HasIndex( "SampleId", "ParticleSize" );

				b.HasIndex( "SampleId", "Label", "IsValid" );

				b.HasIndex( "SampleId", "ParticleSize", "IsValid" );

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

				// The unique pair keeps one row per setting name and user.
				b.HasIndex( "SettingName", "Username" )
					.IsUnique();

				b.ToTable( "Settings" );
			} );

			// Users are keyed by Username, which Setting refers to below.
			modelBuilder.Entity( "Database.Model.User", b =>
			{
				b.Property<string>( "Username" )
					.ValueGeneratedOnAdd();

				b.Property<DateTime>( "AccountLockedOn" );

				b.Property<string>( "AccountType" );

				b.Property<int>( "ConsecutiveFailedLogins" );

				b.Property<DateTime>( "CreatedOn" );

				b.Property<string>( "Email" );

				b.Property<string>( "FirstName" );

				b.Property<string>( "HashedPassword" );

				b.Property<string>( "HashedPasswordSalt" );

				b.Property<DateTime>( "LastLogin" );

				b.Property<string>( "LastName" );

				b.Property<int>( "Level" );

				b.Property<DateTime>( "PasswordCreatedOn" );

				b.Property<string>( "Roles" );

				b.HasKey( "Username" );

				b.ToTable( "Users" );
			} );

			// No delete behaviour is given, and the foreign key is nullable, so the relationship
			// is optional.
			modelBuilder.Entity( "Database.Model.AuditLog", b =>
			{
				b.HasOne( "Database.Model.Instrument", "Instrument" )
					.WithMany( "AuditLogs" )
					.HasForeignKey( "InstrumentId" );
			} );

			modelBuilder.Entity( "Database.Model.Instrument", b =>
			{
				b.HasOne( "Database.Model.LegacyLocationList", "LegacyLocationList" )
					.WithMany( "Instruments" )
					.HasForeignKey( "LegacyLocationListId" );
			} );

			modelBuilder.Entity( "Database.Model.LegacyLocation", b =>
			{
				// Deleting a location list removes its legacy locations with it.
				b.HasOne( "Database.Model.LegacyLocationList" )
					.WithMany( "LegacyLocations" )
					.HasForeignKey( "LegacyLocationListId" )
					.OnDelete( DeleteBehavior.Cascade );
			} );

			// Deleting an instrument cascades to its samples, and the two cascades below carry on
			// to each sample's tags and values.
			modelBuilder.Entity( "Database.Model.Sample", b =>
			{
				b.HasOne( "Database.Model.Instrument", "Instrument" )
					.WithMany( "Samples" )
					.HasForeignKey( "InstrumentId" )
					.OnDelete( DeleteBehavior.Cascade );
			} );

			modelBuilder.Entity( "Database.Model.SampleDataTag", b =>
			{
				b.HasOne( "Database.Model.Sample", "Sample" )
					.WithMany( "SampleDataTags" )
					.HasForeignKey( "SampleId" )
					.OnDelete( DeleteBehavior.Cascade );
			} );

			modelBuilder.Entity( "Database.Model.SampleValue", b =>
			{
				b.HasOne( "Database.Model.Sample", "Sample" )
					.WithMany( "SampleValues" )
					.HasForeignKey( "SampleId" )
					.OnDelete( DeleteBehavior.Cascade );
			} );

			// WithMany has no navigation argument, so User exposes no collection of its settings;
			// settings join to users only through Username.
			modelBuilder.Entity( "Database.Model.Setting", b =>
			{
				b.HasOne( "Database.Model.User", "User" )
					.WithMany()
					.HasForeignKey( "Username" );
			} );
		}
	}
}
