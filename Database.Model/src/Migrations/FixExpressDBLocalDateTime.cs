/*
 * Rewrites the stored timestamps of imported samples from host-local time to UTC text with a
 * trailing Z, and records the entity model as it stands once that rewrite has been applied. Up
 * runs a single SQL update on the Samples table. It touches only rows whose DataSource is
 * 'ImportFromExpress' and whose Timestamp text does not already end in Z. Down does nothing, so
 * rolling back leaves converted rows as they are. BuildTargetModel declares every entity, key,
 * index, seed row and relationship by string name, and EF Core compares it with the next
 * migration's model to work out schema and seed-data changes.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Database.Model.Migrations
{
    /// <summary>
    /// Binds this migration to ConfigDbContext, so it is listed and applied only for that context.
    /// EF Core orders migrations by the id in the Migration attribute and writes that id to its
    /// history table once Up succeeds. Renaming the id makes the migration look new, so it would
    /// run again on databases that already have it; the Z filter in the SQL then leaves already
    /// converted rows alone.
    /// </summary>
    [DbContext(typeof(ConfigDbContext))]
    [Migration("20190812203831_FixExpressDBLocalDateTime")]
    public class FixExpressDBLocalDateTime : Migration
    {
        /// <summary>
        /// Changes data only: it adds, drops or alters no table, column or index.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // SQLite's datetime(x, 'utc') reads x as local time on the machine running the
            // migration, shifts it to UTC and formats it as YYYY-MM-DD HH:MM:SS, which drops
            // fractional seconds; appending Z then marks the text as UTC. For example, on a host
            // two hours ahead of UTC, a stored time of 10:30:00.500 becomes 08:30:00Z. The NOT
            // LIKE '%Z' test makes a rerun skip rows already converted, and because LIKE ignores
            // ASCII case, a trailing lowercase z also counts as converted. Text that datetime()
            // cannot parse gives NULL, and NULL || 'Z' stays NULL.
            migrationBuilder.Sql("update Samples set Timestamp = datetime(Timestamp, 'utc') || 'Z' where Timestamp not like '%Z' and DataSource = 'ImportFromExpress'");
        }

        /// <summary>
        /// Left empty, so reverting past this migration keeps the UTC text and Z suffix on
        /// converted rows. The original local values cannot be rebuilt from them anyway, because
        /// the offset applied came from the host's time zone when Up ran and the fractional seconds
        /// were discarded.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
        }

        /// <summary>
        /// Declares the complete model as of this migration. It names entity types by string rather
        /// than by CLR type, so the snapshot keeps compiling after the classes change. EF Core
        /// diffs this model against the next one it scaffolds, so hand edits here change what the
        /// next generated migration adds or drops.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            // Records which EF Core tooling version produced this snapshot; it is metadata for the
            // model diff and creates nothing in the database.
            modelBuilder
                .HasAnnotation("ProductVersion", "2.2.4-servicing-10062");

            // Audit rows hold text columns for prior and new values, the property and config file
            // they relate to, and a user name, plus a creation time and an optional link to an
            // instrument.
            modelBuilder.Entity("Database.Model.AuditLog", b =>
                {
                    // Integer key generated by the database on insert; a new AuditLog leaves it at
                    // 0 and receives the assigned value when saved.
                    b.Property<int>("AuditLogId")
                        .ValueGeneratedOnAdd();

                    b.Property<string>("After");

                    b.Property<string>("Before");

                    b.Property<string>("ConfigFileName");

                    // A non-nullable DateTime, which the SQLite provider stores as text like
                    // Sample.Timestamp. The Up update rewrites only Samples rows, so audit times
                    // keep whatever form they were written in.
                    b.Property<DateTime>("CreatedOn");

                    b.Property<string>("Identifier");

                    // Nullable, which makes the Instrument relationship declared near the end
                    // optional: an audit row may belong to no instrument.
                    b.Property<int?>("InstrumentId");

                    b.Property<bool>("IsCollectionModified");

                    b.Property<string>("PropertyName");

                    b.Property<string>("Username");

                    b.HasKey("AuditLogId");

                    // Every AuditLog column other than the key gets its own non-unique
                    // single-column index, including the free-text Before and After values. Each
                    // index is maintained on every insert, and adding or removing one here shows
                    // up as a CreateIndex or DropIndex in the next migration.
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

            // Instruments are the parent of samples and audit rows through the relationships
            // declared at the end of the model.
            modelBuilder.Entity("Database.Model.Instrument", b =>
                {
                    b.Property<int>("InstrumentId")
                        .ValueGeneratedOnAdd();

                    // The flow rate number and its units are separate columns; the double carries
                    // no unit of its own.
                    b.Property<double>("FlowRate");

                    b.Property<string>("FlowRateUnits");

                    b.Property<string>("MACAddress");

                    b.Property<string>("ModelName");

                    b.Property<string>("Name");

                    b.Property<string>("SerialNumber");

                    b.HasKey("InstrumentId");

                    b.HasIndex("MACAddress");

                    b.HasIndex("Name");

                    // Unique, so the database rejects a second instrument with the same serial
                    // number. SQLite treats each NULL as distinct, so several instruments with no
                    // serial number can coexist. MACAddress and Name have only plain indexes and
                    // may repeat.
                    b.HasIndex("SerialNumber")
                        .IsUnique();

                    b.ToTable("Instruments");
                });

            // Lookup table of numbered locations, seeded with the rows below.
            modelBuilder.Entity("Database.Model.LegacyLocation", b =>
                {
                    b.Property<int>("LegacyLocationId")
                        .ValueGeneratedOnAdd();

                    b.Property<string>("GroupName");

                    b.Property<int>("LocationNumber");

                    b.Property<string>("Name");

                    b.Property<string>("ShortName");

                    b.HasKey("LegacyLocationId");

                    // LocationNumber is an alternate key: it must be unique and non-null, and
                    // other entities could point a foreign key at it instead of at
                    // LegacyLocationId. Turning it into a plain index would drop that constraint
                    // in the next migration.
                    b.HasAlternateKey("LocationNumber");

                    b.HasIndex("GroupName");

                    b.HasIndex("Name");

                    b.HasIndex("ShortName");

                    b.ToTable("LegacyLocations");

                    // Seeds 200 rows numbered 1 through 200. In each row LegacyLocationId equals
                    // LocationNumber, Name is 'Location ' plus the number padded to three digits,
                    // and ShortName is 'LOC' plus the same digits, so row 7 has Name 'Location
                    // 007' and ShortName 'LOC007'. GroupName is not given, so it stays NULL. EF
                    // Core compares seed rows by key between snapshots, so editing, adding or
                    // removing an entry here makes the next migration emit the matching UPDATE,
                    // INSERT or DELETE.
                    b.HasData(
                        new { LegacyLocationId = 1, LocationNumber = 1, Name = "Location 001", ShortName = "LOC001" },
                        new { LegacyLocationId = 2, LocationNumber = 2, Name = "Location 002", ShortName = "LOC002" },
                        new { LegacyLocationId = 3, LocationNumber = 3, Name = "Location 003", ShortName = "LOC003" },
                        new { LegacyLocationId = 4, LocationNumber = 4, Name = "Location 004", ShortName = "LOC004" },
                        new { LegacyLocationId = 5, LocationNumber = 5, Name = "Location 005", ShortName = "LOC005" },
                        new { LegacyLocationId = 6, LocationNumber = 6, Name = "Location 006", ShortName = "LOC006" },
                        new { LegacyLocationId = 7, LocationNumber = 7, Name = "Location 007", ShortName = "LOC007" },
                        new { LegacyLocationId = 8, LocationNumber = 8, Name = "Location 008", ShortName = "LOC008" },
                        new { LegacyLocationId = 9, LocationNumber = 9, Name = "Location 009", ShortName = "LOC009" },
                        new { LegacyLocationId = 10, LocationNumber = 10, Name = "Location 010", ShortName = "LOC010" },
                        new { LegacyLocationId = 11, LocationNumber = 11, Name = "Location 011", ShortName = "LOC011" },
                        new { LegacyLocationId = 12, LocationNumber = 12, Name = "Location 012", ShortName = "LOC012" },
                        new { LegacyLocationId = 13, LocationNumber = 13, Name = "Location 013", ShortName = "LOC013" },
                        new { LegacyLocationId = 14, LocationNumber = 14, Name = "Location 014", ShortName = "LOC014" },
                        new { LegacyLocationId = 15, LocationNumber = 15, Name = "Location 015", ShortName = "LOC015" },
                        new { LegacyLocationId = 16, LocationNumber = 16, Name = "Location 016", ShortName = "LOC016" },
                        new { LegacyLocationId = 17, LocationNumber = 17, Name = "Location 017", ShortName = "LOC017" },
                        new { LegacyLocationId = 18, LocationNumber = 18, Name = "Location 018", ShortName = "LOC018" },
                        new { LegacyLocationId = 19, LocationNumber = 19, Name = "Location 019", ShortName = "LOC019" },
                        new { LegacyLocationId = 20, LocationNumber = 20, Name = "Location 020", ShortName = "LOC020" },
                        new { LegacyLocationId = 21, LocationNumber = 21, Name = "Location 021", ShortName = "LOC021" },
                        new { LegacyLocationId = 22, LocationNumber = 22, Name = "Location 022", ShortName = "LOC022" },
                        new { LegacyLocationId = 23, LocationNumber = 23, Name = "Location 023", ShortName = "LOC023" },
                        new { LegacyLocationId = 24, LocationNumber = 24, Name = "Location 024", ShortName = "LOC024" },
                        new { LegacyLocationId = 25, LocationNumber = 25, Name = "Location 025", ShortName = "LOC025" },
                        new { LegacyLocationId = 26, LocationNumber = 26, Name = "Location 026", ShortName = "LOC026" },
                        new { LegacyLocationId = 27, LocationNumber = 27, Name = "Location 027", ShortName = "LOC027" },
                        new { LegacyLocationId = 28, LocationNumber = 28, Name = "Location 028", ShortName = "LOC028" },
                        new { LegacyLocationId = 29, LocationNumber = 29, Name = "Location 029", ShortName = "LOC029" },
                        new { LegacyLocationId = 30, LocationNumber = 30, Name = "Location 030", ShortName = "LOC030" },
                        new { LegacyLocationId = 31, LocationNumber = 31, Name = "Location 031", ShortName = "LOC031" },
                        new { LegacyLocationId = 32, LocationNumber = 32, Name = "Location 032", ShortName = "LOC032" },
                        new { LegacyLocationId = 33, LocationNumber = 33, Name = "Location 033", ShortName = "LOC033" },
                        new { LegacyLocationId = 34, LocationNumber = 34, Name = "Location 034", ShortName = "LOC034" },
                        new { LegacyLocationId = 35, LocationNumber = 35, Name = "Location 035", ShortName = "LOC035" },
                        new { LegacyLocationId = 36, LocationNumber = 36, Name = "Location 036", ShortName = "LOC036" },
                        new { LegacyLocationId = 37, LocationNumber = 37, Name = "Location 037", ShortName = "LOC037" },
                        new { LegacyLocationId = 38, LocationNumber = 38, Name = "Location 038", ShortName = "LOC038" },
                        new { LegacyLocationId = 39, LocationNumber = 39, Name = "Location 039", ShortName = "LOC039" },
                        new { LegacyLocationId = 40, LocationNumber = 40, Name = "Location 040", ShortName = "LOC040" },
                        new { LegacyLocationId = 41, LocationNumber = 41, Name = "Location 041", ShortName = "LOC041" },
                        new { LegacyLocationId = 42, LocationNumber = 42, Name = "Location 042", ShortName = "LOC042" },
                        new { LegacyLocationId = 43, LocationNumber = 43, Name = "Location 043", ShortName = "LOC043" },
                        new { LegacyLocationId = 44, LocationNumber = 44, Name = "Location 044", ShortName = "LOC044" },
                        new { LegacyLocationId = 45, LocationNumber = 45, Name = "Location 045", ShortName = "LOC045" },
                        new { LegacyLocationId = 46, LocationNumber = 46, Name = "Location 046", ShortName = "LOC046" },
                        new { LegacyLocationId = 47, LocationNumber = 47, Name = "Location 047", ShortName = "LOC047" },
                        new { LegacyLocationId = 48, LocationNumber = 48, Name = "Location 048", ShortName = "LOC048" },
                        new { LegacyLocationId = 49, LocationNumber = 49, Name = "Location 049", ShortName = "LOC049" },
                        new { LegacyLocationId = 50, LocationNumber = 50, Name = "Location 050", ShortName = "LOC050" },
                        new { LegacyLocationId = 51, LocationNumber = 51, Name = "Location 051", ShortName = "LOC051" },
                        new { LegacyLocationId = 52, LocationNumber = 52, Name = "Location 052", ShortName = "LOC052" },
                        new { LegacyLocationId = 53, LocationNumber = 53, Name = "Location 053", ShortName = "LOC053" },
                        new { LegacyLocationId = 54, LocationNumber = 54, Name = "Location 054", ShortName = "LOC054" },
                        new { LegacyLocationId = 55, LocationNumber = 55, Name = "Location 055", ShortName = "LOC055" },
                        new { LegacyLocationId = 56, LocationNumber = 56, Name = "Location 056", ShortName = "LOC056" },
                        new { LegacyLocationId = 57, LocationNumber = 57, Name = "Location 057", ShortName = "LOC057" },
                        new { LegacyLocationId = 58, LocationNumber = 58, Name = "Location 058", ShortName = "LOC058" },
                        new { LegacyLocationId = 59, LocationNumber = 59, Name = "Location 059", ShortName = "LOC059" },
                        new { LegacyLocationId = 60, LocationNumber = 60, Name = "Location 060", ShortName = "LOC060" },
                        new { LegacyLocationId = 61, LocationNumber = 61, Name = "Location 061", ShortName = "LOC061" },
                        new { LegacyLocationId = 62, LocationNumber = 62, Name = "Location 062", ShortName = "LOC062" },
                        new { LegacyLocationId = 63, LocationNumber = 63, Name = "Location 063", ShortName = "LOC063" },
                        new { LegacyLocationId = 64, LocationNumber = 64, Name = "Location 064", ShortName = "LOC064" },
                        new { LegacyLocationId = 65, LocationNumber = 65, Name = "Location 065", ShortName = "LOC065" },
                        new { LegacyLocationId = 66, LocationNumber = 66, Name = "Location 066", ShortName = "LOC066" },
                        new { LegacyLocationId = 67, LocationNumber = 67, Name = "Location 067", ShortName = "LOC067" },
                        new { LegacyLocationId = 68, LocationNumber = 68, Name = "Location 068", ShortName = "LOC068" },
                        new { LegacyLocationId = 69, LocationNumber = 69, Name = "Location 069", ShortName = "LOC069" },
                        new { LegacyLocationId = 70, LocationNumber = 70, Name = "Location 070", ShortName = "LOC070" },
                        new { LegacyLocationId = 71, LocationNumber = 71, Name = "Location 071", ShortName = "LOC071" },
                        new { LegacyLocationId = 72, LocationNumber = 72, Name = "Location 072", ShortName = "LOC072" },
                        new { LegacyLocationId = 73, LocationNumber = 73, Name = "Location 073", ShortName = "LOC073" },
                        new { LegacyLocationId = 74, LocationNumber = 74, Name = "Location 074", ShortName = "LOC074" },
                        new { LegacyLocationId = 75, LocationNumber = 75, Name = "Location 075", ShortName = "LOC075" },
                        new { LegacyLocationId = 76, LocationNumber = 76, Name = "Location 076", ShortName = "LOC076" },
                        new { LegacyLocationId = 77, LocationNumber = 77, Name = "Location 077", ShortName = "LOC077" },
                        new { LegacyLocationId = 78, LocationNumber = 78, Name = "Location 078", ShortName = "LOC078" },
                        new { LegacyLocationId = 79, LocationNumber = 79, Name = "Location 079", ShortName = "LOC079" },
                        new { LegacyLocationId = 80, LocationNumber = 80, Name = "Location 080", ShortName = "LOC080" },
                        new { LegacyLocationId = 81, LocationNumber = 81, Name = "Location 081", ShortName = "LOC081" },
                        new { LegacyLocationId = 82, LocationNumber = 82, Name = "Location 082", ShortName = "LOC082" },
                        new { LegacyLocationId = 83, LocationNumber = 83, Name = "Location 083", ShortName = "LOC083" },
                        new { LegacyLocationId = 84, LocationNumber = 84, Name = "Location 084", ShortName = "LOC084" },
                        new { LegacyLocationId = 85, LocationNumber = 85, Name = "Location 085", ShortName = "LOC085" },
                        new { LegacyLocationId = 86, LocationNumber = 86, Name = "Location 086", ShortName = "LOC086" },
                        new { LegacyLocationId = 87, LocationNumber = 87, Name = "Location 087", ShortName = "LOC087" },
                        new { LegacyLocationId = 88, LocationNumber = 88, Name = "Location 088", ShortName = "LOC088" },
                        new { LegacyLocationId = 89, LocationNumber = 89, Name = "Location 089", ShortName = "LOC089" },
                        new { LegacyLocationId = 90, LocationNumber = 90, Name = "Location 090", ShortName = "LOC090" },
                        new { LegacyLocationId = 91, LocationNumber = 91, Name = "Location 091", ShortName = "LOC091" },
                        new { LegacyLocationId = 92, LocationNumber = 92, Name = "Location 092", ShortName = "LOC092" },
                        new { LegacyLocationId = 93, LocationNumber = 93, Name = "Location 093", ShortName = "LOC093" },
                        new { LegacyLocationId = 94, LocationNumber = 94, Name = "Location 094", ShortName = "LOC094" },
                        new { LegacyLocationId = 95, LocationNumber = 95, Name = "Location 095", ShortName = "LOC095" },
                        new { LegacyLocationId = 96, LocationNumber = 96, Name = "Location 096", ShortName = "LOC096" },
                        new { LegacyLocationId = 97, LocationNumber = 97, Name = "Location 097", ShortName = "LOC097" },
                        new { LegacyLocationId = 98, LocationNumber = 98, Name = "Location 098", ShortName = "LOC098" },
                        new { LegacyLocationId = 99, LocationNumber = 99, Name = "Location 099", ShortName = "LOC099" },
                        new { LegacyLocationId = 100, LocationNumber = 100, Name = "Location 100", ShortName = "LOC100" },
                        new { LegacyLocationId = 101, LocationNumber = 101, Name = "Location 101", ShortName = "LOC101" },
                        new { LegacyLocationId = 102, LocationNumber = 102, Name = "Location 102", ShortName = "LOC102" },
                        new { LegacyLocationId = 103, LocationNumber = 103, Name = "Location 103", ShortName = "LOC103" },
                        new { LegacyLocationId = 104, LocationNumber = 104, Name = "Location 104", ShortName = "LOC104" },
                        new { LegacyLocationId = 105, LocationNumber = 105, Name = "Location 105", ShortName = "LOC105" },
                        new { LegacyLocationId = 106, LocationNumber = 106, Name = "Location 106", ShortName = "LOC106" },
                        new { LegacyLocationId = 107, LocationNumber = 107, Name = "Location 107", ShortName = "LOC107" },
                        new { LegacyLocationId = 108, LocationNumber = 108, Name = "Location 108", ShortName = "LOC108" },
                        new { LegacyLocationId = 109, LocationNumber = 109, Name = "Location 109", ShortName = "LOC109" },
                        new { LegacyLocationId = 110, LocationNumber = 110, Name = "Location 110", ShortName = "LOC110" },
                        new { LegacyLocationId = 111, LocationNumber = 111, Name = "Location 111", ShortName = "LOC111" },
                        new { LegacyLocationId = 112, LocationNumber = 112, Name = "Location 112", ShortName = "LOC112" },
                        new { LegacyLocationId = 113, LocationNumber = 113, Name = "Location 113", ShortName = "LOC113" },
                        new { LegacyLocationId = 114, LocationNumber = 114, Name = "Location 114", ShortName = "LOC114" },
                        new { LegacyLocationId = 115, LocationNumber = 115, Name = "Location 115", ShortName = "LOC115" },
                        new { LegacyLocationId = 116, LocationNumber = 116, Name = "Location 116", ShortName = "LOC116" },
                        new { LegacyLocationId = 117, LocationNumber = 117, Name = "Location 117", ShortName = "LOC117" },
                        new { LegacyLocationId = 118, LocationNumber = 118, Name = "Location 118", ShortName = "LOC118" },
                        new { LegacyLocationId = 119, LocationNumber = 119, Name = "Location 119", ShortName = "LOC119" },
                        new { LegacyLocationId = 120, LocationNumber = 120, Name = "Location 120", ShortName = "LOC120" },
                        new { LegacyLocationId = 121, LocationNumber = 121, Name = "Location 121", ShortName = "LOC121" },
                        new { LegacyLocationId = 122, LocationNumber = 122, Name = "Location 122", ShortName = "LOC122" },
                        new { LegacyLocationId = 123, LocationNumber = 123, Name = "Location 123", ShortName = "LOC123" },
                        new { LegacyLocationId = 124, LocationNumber = 124, Name = "Location 124", ShortName = "LOC124" },
                        new { LegacyLocationId = 125, LocationNumber = 125, Name = "Location 125", ShortName = "LOC125" },
                        new { LegacyLocationId = 126, LocationNumber = 126, Name = "Location 126", ShortName = "LOC126" },
                        new { LegacyLocationId = 127, LocationNumber = 127, Name = "Location 127", ShortName = "LOC127" },
                        new { LegacyLocationId = 128, LocationNumber = 128, Name = "Location 128", ShortName = "LOC128" },
                        new { LegacyLocationId = 129, LocationNumber = 129, Name = "Location 129", ShortName = "LOC129" },
                        new { LegacyLocationId = 130, LocationNumber = 130, Name = "Location 130", ShortName = "LOC130" },
                        new { LegacyLocationId = 131, LocationNumber = 131, Name = "Location 131", ShortName = "LOC131" },
                        new { LegacyLocationId = 132, LocationNumber = 132, Name = "Location 132", ShortName = "LOC132" },
                        new { LegacyLocationId = 133, LocationNumber = 133, Name = "Location 133", ShortName = "LOC133" },
                        new { LegacyLocationId = 134, LocationNumber = 134, Name = "Location 134", ShortName = "LOC134" },
                        new { LegacyLocationId = 135, LocationNumber = 135, Name = "Location 135", ShortName = "LOC135" },
                        new { LegacyLocationId = 136, LocationNumber = 136, Name = "Location 136", ShortName = "LOC136" },
                        new { LegacyLocationId = 137, LocationNumber = 137, Name = "Location 137", ShortName = "LOC137" },
                        new { LegacyLocationId = 138, LocationNumber = 138, Name = "Location 138", ShortName = "LOC138" },
                        new { LegacyLocationId = 139, LocationNumber = 139, Name = "Location 139", ShortName = "LOC139" },
                        new { LegacyLocationId = 140, LocationNumber = 140, Name = "Location 140", ShortName = "LOC140" },
                        new { LegacyLocationId = 141, LocationNumber = 141, Name = "Location 141", ShortName = "LOC141" },
                        new { LegacyLocationId = 142, LocationNumber = 142, Name = "Location 142", ShortName = "LOC142" },
                        new { LegacyLocationId = 143, LocationNumber = 143, Name = "Location 143", ShortName = "LOC143" },
                        new { LegacyLocationId = 144, LocationNumber = 144, Name = "Location 144", ShortName = "LOC144" },
                        new { LegacyLocationId = 145, LocationNumber = 145, Name = "Location 145", ShortName = "LOC145" },
                        new { LegacyLocationId = 146, LocationNumber = 146, Name = "Location 146", ShortName = "LOC146" },
                        new { LegacyLocationId = 147, LocationNumber = 147, Name = "Location 147", ShortName = "LOC147" },
                        new { LegacyLocationId = 148, LocationNumber = 148, Name = "Location 148", ShortName = "LOC148" },
                        new { LegacyLocationId = 149, LocationNumber = 149, Name = "Location 149", ShortName = "LOC149" },
                        new { LegacyLocationId = 150, LocationNumber = 150, Name = "Location 150", ShortName = "LOC150" },
                        new { LegacyLocationId = 151, LocationNumber = 151, Name = "Location 151", ShortName = "LOC151" },
                        new { LegacyLocationId = 152, LocationNumber = 152, Name = "Location 152", ShortName = "LOC152" },
                        new { LegacyLocationId = 153, LocationNumber = 153, Name = "Location 153", ShortName = "LOC153" },
                        new { LegacyLocationId = 154, LocationNumber = 154, Name = "Location 154", ShortName = "LOC154" },
                        new { LegacyLocationId = 155, LocationNumber = 155, Name = "Location 155", ShortName = "LOC155" },
                        new { LegacyLocationId = 156, LocationNumber = 156, Name = "Location 156", ShortName = "LOC156" },
                        new { LegacyLocationId = 157, LocationNumber = 157, Name = "Location 157", ShortName = "LOC157" },
                        new { LegacyLocationId = 158, LocationNumber = 158, Name = "Location 158", ShortName = "LOC158" },
                        new { LegacyLocationId = 159, LocationNumber = 159, Name = "Location 159", ShortName = "LOC159" },
                        new { LegacyLocationId = 160, LocationNumber = 160, Name = "Location 160", ShortName = "LOC160" },
                        new { LegacyLocationId = 161, LocationNumber = 161, Name = "Location 161", ShortName = "LOC161" },
                        new { LegacyLocationId = 162, LocationNumber = 162, Name = "Location 162", ShortName = "LOC162" },
                        new { LegacyLocationId = 163, LocationNumber = 163, Name = "Location 163", ShortName = "LOC163" },
                        new { LegacyLocationId = 164, LocationNumber = 164, Name = "Location 164", ShortName = "LOC164" },
                        new { LegacyLocationId = 165, LocationNumber = 165, Name = "Location 165", ShortName = "LOC165" },
                        new { LegacyLocationId = 166, LocationNumber = 166, Name = "Location 166", ShortName = "LOC166" },
                        new { LegacyLocationId = 167, LocationNumber = 167, Name = "Location 167", ShortName = "LOC167" },
                        new { LegacyLocationId = 168, LocationNumber = 168, Name = "Location 168", ShortName = "LOC168" },
                        new { LegacyLocationId = 169, LocationNumber = 169, Name = "Location 169", ShortName = "LOC169" },
                        new { LegacyLocationId = 170, LocationNumber = 170, Name = "Location 170", ShortName = "LOC170" },
                        new { LegacyLocationId = 171, LocationNumber = 171, Name = "Location 171", ShortName = "LOC171" },
                        new { LegacyLocationId = 172, LocationNumber = 172, Name = "Location 172", ShortName = "LOC172" },
                        new { LegacyLocationId = 173, LocationNumber = 173, Name = "Location 173", ShortName = "LOC173" },
                        new { LegacyLocationId = 174, LocationNumber = 174, Name = "Location 174", ShortName = "LOC174" },
                        new { LegacyLocationId = 175, LocationNumber = 175, Name = "Location 175", ShortName = "LOC175" },
                        new { LegacyLocationId = 176, LocationNumber = 176, Name = "Location 176", ShortName = "LOC176" },
                        new { LegacyLocationId = 177, LocationNumber = 177, Name = "Location 177", ShortName = "LOC177" },
                        new { LegacyLocationId = 178, LocationNumber = 178, Name = "Location 178", ShortName = "LOC178" },
                        new { LegacyLocationId = 179, LocationNumber = 179, Name = "Location 179", ShortName = "LOC179" },
                        new { LegacyLocationId = 180, LocationNumber = 180, Name = "Location 180", ShortName = "LOC180" },
                        new { LegacyLocationId = 181, LocationNumber = 181, Name = "Location 181", ShortName = "LOC181" },
                        new { LegacyLocationId = 182, LocationNumber = 182, Name = "Location 182", ShortName = "LOC182" },
                        new { LegacyLocationId = 183, LocationNumber = 183, Name = "Location 183", ShortName = "LOC183" },
                        new { LegacyLocationId = 184, LocationNumber = 184, Name = "Location 184", ShortName = "LOC184" },
                        new { LegacyLocationId = 185, LocationNumber = 185, Name = "Location 185", ShortName = "LOC185" },
                        new { LegacyLocationId = 186, LocationNumber = 186, Name = "Location 186", ShortName = "LOC186" },
                        new { LegacyLocationId = 187, LocationNumber = 187, Name = "Location 187", ShortName = "LOC187" },
                        new { LegacyLocationId = 188, LocationNumber = 188, Name = "Location 188", ShortName = "LOC188" },
                        new { LegacyLocationId = 189, LocationNumber = 189, Name = "Location 189", ShortName = "LOC189" },
                        new { LegacyLocationId = 190, LocationNumber = 190, Name = "Location 190", ShortName = "LOC190" },
                        new { LegacyLocationId = 191, LocationNumber = 191, Name = "Location 191", ShortName = "LOC191" },
                        new { LegacyLocationId = 192, LocationNumber = 192, Name = "Location 192", ShortName = "LOC192" },
                        new { LegacyLocationId = 193, LocationNumber = 193, Name = "Location 193", ShortName = "LOC193" },
                        new { LegacyLocationId = 194, LocationNumber = 194, Name = "Location 194", ShortName = "LOC194" },
                        new { LegacyLocationId = 195, LocationNumber = 195, Name = "Location 195", ShortName = "LOC195" },
                        new { LegacyLocationId = 196, LocationNumber = 196, Name = "Location 196", ShortName = "LOC196" },
                        new { LegacyLocationId = 197, LocationNumber = 197, Name = "Location 197", ShortName = "LOC197" },
                        new { LegacyLocationId = 198, LocationNumber = 198, Name = "Location 198", ShortName = "LOC198" },
                        new { LegacyLocationId = 199, LocationNumber = 199, Name = "Location 199", ShortName = "LOC199" },
                        new { LegacyLocationId = 200, LocationNumber = 200, Name = "Location 200", ShortName = "LOC200" }
                    );
                });

            // Each sample belongs to one instrument and owns any number of SampleValues rows; this
            // is the table whose Timestamp column Up rewrites.
            modelBuilder.Entity("Database.Model.Sample", b =>
                {
                    b.Property<int>("SampleId")
                        .ValueGeneratedOnAdd();

                    b.Property<string>("CertificationName");

                    // Required. Up selects rows by this column: only rows equal to
                    // 'ImportFromExpress' are converted, and samples from any other source keep
                    // their timestamps unchanged.
                    b.Property<string>("DataSource")
                        .IsRequired();

                    b.Property<int>("FlowFaultStatus");

                    b.Property<string>("GroupName");

                    // Non-nullable, so every sample must reference an existing instrument; the
                    // relationship at the end makes this a required foreign key with cascade
                    // delete.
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

                    // A non-nullable DateTime, which the SQLite provider keeps as text. Because
                    // the value is text, Up can test for a trailing Z and append one with plain
                    // string operations. Rows from other sources keep whatever format they already
                    // had, so both forms can sit in this column together.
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

                    // Non-unique index on instrument and time. It matches the leading columns of
                    // the unique index below, so queries that filter by instrument and time range
                    // can use either one.
                    b.HasIndex("InstrumentId", "Timestamp");

                    // Unique across instrument, timestamp and location, so an instrument cannot
                    // have two samples at one location with identical Timestamp text. The
                    // comparison is on text, so values ending in 08:30:00Z and 08:30:00 count as
                    // different keys. Because Up rewrites Timestamp, a converted value that equals
                    // another row's text for the same instrument and location makes the whole
                    // update statement fail with a constraint error.
                    b.HasIndex("InstrumentId", "Timestamp", "LocationName")
                        .IsUnique();

                    // The SQL in Up refers to this table by the literal name Samples, and EF Core
                    // does not rewrite that SQL if the mapping changes.
                    b.ToTable("Samples");
                });

            // Sample values are labelled entries of a sample, each with an optional number, a unit
            // text, and valid, warning and alarm flags.
            modelBuilder.Entity("Database.Model.SampleValue", b =>
                {
                    b.Property<int>("SampleValueId")
                        .ValueGeneratedOnAdd();

                    // Nullable, so a row can carry a label, a unit and flags with no number at
                    // all.
                    b.Property<double?>("Data");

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

                    // This index and the next are non-unique composites that start with SampleId
                    // and then Label; the second adds IsValid. Lookups of one sample's values by
                    // label, optionally limited to valid ones, can therefore be served from an
                    // index. Nothing here makes a label unique within a sample, so duplicates are
                    // allowed.
                    b.HasIndex("SampleId", "Label");

                    b.HasIndex("SampleId", "Label", "IsValid");

                    b.ToTable("SampleValues");
                });

            // Settings are name and value text pairs, optionally tied to a user through Username.
            modelBuilder.Entity("Database.Model.Setting", b =>
                {
                    b.Property<int>("SettingId")
                        .ValueGeneratedOnAdd();

                    // SettingName is required, while Username is nullable; the relationship at the
                    // end makes Username an optional foreign key to Users.
                    b.Property<string>("SettingName")
                        .IsRequired();

                    b.Property<string>("Username");

                    b.Property<string>("Value");

                    b.HasKey("SettingId");

                    b.HasIndex("Username");

                    // Unique on name plus user, so each user has at most one row per setting.
                    // SQLite treats NULLs as distinct in unique indexes, so this index does not
                    // limit rows with a NULL Username to one per SettingName.
                    b.HasIndex("SettingName", "Username")
                        .IsUnique();

                    b.ToTable("Settings");
                });

            // Users are keyed by their username string rather than by a generated integer.
            modelBuilder.Entity("Database.Model.User", b =>
                {
                    // The primary key, limited to 25 characters in the model. SQLite does not
                    // enforce declared text lengths, so the limit is part of the model rather than
                    // a check made by the database.
                    b.Property<string>("Username")
                        .ValueGeneratedOnAdd()
                        .HasMaxLength(25);

                    b.Property<string>("AccountType");

                    b.Property<DateTime>("CreatedOn");

                    b.Property<string>("Email");

                    b.Property<string>("FirstName");

                    // The password hash and its salt are kept in two separate text columns, and
                    // both are nullable in this model.
                    b.Property<string>("HashedPassword");

                    b.Property<string>("HashedPasswordSalt");

                    // LastLogin and CreatedOn are non-nullable DateTimes, so a user row always
                    // holds a value for each, even before any login has happened.
                    b.Property<DateTime>("LastLogin");

                    b.Property<string>("LastName");

                    b.Property<int>("Level");

                    b.Property<string>("Roles");

                    b.HasKey("Username");

                    b.ToTable("Users");
                });

            // The remaining blocks add relationships only after every entity has been declared, so
            // each HasOne names an entity that is already in the model.
            modelBuilder.Entity("Database.Model.AuditLog", b =>
                {
                    // Optional many-to-one link from audit rows to an instrument through the
                    // nullable InstrumentId. No delete behavior is set here, unlike the Sample
                    // relationship, so deleting an instrument does not cascade to its audit rows.
                    b.HasOne("Database.Model.Instrument", "Instrument")
                        .WithMany("AuditLogs")
                        .HasForeignKey("InstrumentId");
                });

            modelBuilder.Entity("Database.Model.Sample", b =>
                {
                    // Required relationship with cascade delete: removing an instrument removes
                    // its samples and, through the next relationship, their sample values too.
                    b.HasOne("Database.Model.Instrument", "Instrument")
                        .WithMany("Samples")
                        .HasForeignKey("InstrumentId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("Database.Model.SampleValue", b =>
                {
                    // Cascades from a sample to its values, so deleting a sample deletes every
                    // SampleValues row whose SampleId points to it.
                    b.HasOne("Database.Model.Sample", "Sample")
                        .WithMany("SampleValues")
                        .HasForeignKey("SampleId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("Database.Model.Setting", b =>
                {
                    // Links a setting to a user by Username. WithMany() is called with no
                    // argument, so User has no navigation collection for its settings. Because
                    // Username is nullable, the link is optional.
                    b.HasOne("Database.Model.User", "User")
                        .WithMany()
                        .HasForeignKey("Username");
                });
        }
    }
}
