/*
 * Creates the LegacyLocations table, fills it with 200 fixed rows and adds three lookup indexes,
 * and Down undoes all of it by dropping the table. Up runs its steps in a set order. The table,
 * with its primary key and a unique constraint on LocationNumber, comes first, because every
 * InsertData needs it to exist. Then come 200 single-row InsertData calls, each with
 * LegacyLocationId equal to LocationNumber and GroupName left null, and the non-unique indexes
 * come last. The partial declaration holding BuildTargetModel ties this class to ConfigDbContext
 * and records the model after this step, and its HasData lists the same 200 rows by key.
 */
using Database.Model;
using Microsoft.EntityFrameworkCore.Infrastructure;

namespace Database.Model.Migrations
{
    public partial class AddLegacyLocations : Microsoft.EntityFrameworkCore.Migrations.Migration
    {
        /// <summary>
        /// Applies the step. Each id from 1 through 200 appears in exactly one InsertData below,
        /// though not in numeric order. No row depends on another, so the order in which they are
        /// written changes only the order of the INSERT statements, not the contents of the
        /// finished table.
        /// </summary>
        protected override void Up(Microsoft.EntityFrameworkCore.Migrations.MigrationBuilder migrationBuilder)
        {
            // Column types and nullability match BuildTargetModel: LegacyLocationId and
            // LocationNumber are non-null ints, and the three string columns accept null. The
            // Sqlite:Autoincrement annotation makes SQLite keep a sequence for the key that never
            // hands out a value lower than the largest one stored. The seed rows supply keys 1 to
            // 200 explicitly, so on SQLite the first row added later without a key gets 201.
            migrationBuilder.CreateTable(
                name: "LegacyLocations",
                columns: table => new
                {
                    LegacyLocationId = table.Column<int>(nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    GroupName = table.Column<string>(nullable: true),
                    LocationNumber = table.Column<int>(nullable: false),
                    Name = table.Column<string>(nullable: true),
                    ShortName = table.Column<string>(nullable: true)
                },
                constraints: table =>
                {
                    // Primary key on LegacyLocationId. The seed rows below use distinct keys; a
                    // repeated key in any InsertData would make that insert, and the migration
                    // with it, fail.
                    table.PrimaryKey("PK_LegacyLocations", x => x.LegacyLocationId);
                    // Alternate key AK_LegacyLocations_LocationNumber matches HasAlternateKey in
                    // the model, which makes LocationNumber unique and lets relationships target
                    // it. Two rows with the same LocationNumber are rejected even when their ids
                    // differ. For example, adding id 201 with LocationNumber 5 would collide with
                    // seeded row 5.
                    table.UniqueConstraint("AK_LegacyLocations_LocationNumber", x => x.LocationNumber);
                });

            // Each InsertData writes one row, and its values array is matched to the columns array
            // by position: id, GroupName, LocationNumber, Name, ShortName. Swapping two entries
            // would quietly store, for example, 1 in GroupName rather than in LocationNumber. Name
            // and ShortName pad the number to three digits, so 1 gives Location 001 and LOC001.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 1, null, 1, "Location 001", "LOC001" });

            // Starts an ascending run from 128 to 148, one row per call. Every row in it has the
            // same shape: the key equals LocationNumber, GroupName is null, and the three-digit
            // number is reused in Name and ShortName.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 128, null, 128, "Location 128", "LOC128" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 129, null, 129, "Location 129", "LOC129" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 130, null, 130, "Location 130", "LOC130" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 131, null, 131, "Location 131", "LOC131" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 132, null, 132, "Location 132", "LOC132" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 133, null, 133, "Location 133", "LOC133" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 134, null, 134, "Location 134", "LOC134" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 135, null, 135, "Location 135", "LOC135" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 136, null, 136, "Location 136", "LOC136" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 137, null, 137, "Location 137", "LOC137" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 138, null, 138, "Location 138", "LOC138" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 139, null, 139, "Location 139", "LOC139" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 140, null, 140, "Location 140", "LOC140" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 141, null, 141, "Location 141", "LOC141" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 142, null, 142, "Location 142", "LOC142" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 143, null, 143, "Location 143", "LOC143" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 144, null, 144, "Location 144", "LOC144" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 145, null, 145, "Location 145", "LOC145" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 146, null, 146, "Location 146", "LOC146" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 147, null, 147, "Location 147", "LOC147" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 148, null, 148, "Location 148", "LOC148" });

            // 127 comes after 148 here. Its position has no effect, because 127 is inserted
            // nowhere else and neither the primary key nor the alternate key cares about insert
            // order.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 127, null, 127, "Location 127", "LOC127" });

            // 149 sits just above the 128 to 148 run, and no other call uses it.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 149, null, 149, "Location 149", "LOC149" });

            // 126 belongs just below the first run. It, 124 and 125 are placed apart from the 103
            // to 123 run, yet together they still fill 103 through 149 with no gap.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 126, null, 126, "Location 126", "LOC126" });

            // 124 is another lone row. 125, the value between it and 126, is written only after
            // the 103 to 123 run.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 124, null, 124, "Location 124", "LOC124" });

            // Ascending run from 103 to 123. Three-digit numbers need no padding, so 103 yields
            // Location 103 and LOC103 as they are.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 103, null, 103, "Location 103", "LOC103" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 104, null, 104, "Location 104", "LOC104" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 105, null, 105, "Location 105", "LOC105" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 106, null, 106, "Location 106", "LOC106" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 107, null, 107, "Location 107", "LOC107" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 108, null, 108, "Location 108", "LOC108" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 109, null, 109, "Location 109", "LOC109" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 110, null, 110, "Location 110", "LOC110" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 111, null, 111, "Location 111", "LOC111" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 112, null, 112, "Location 112", "LOC112" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 113, null, 113, "Location 113", "LOC113" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 114, null, 114, "Location 114", "LOC114" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 115, null, 115, "Location 115", "LOC115" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 116, null, 116, "Location 116", "LOC116" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 117, null, 117, "Location 117", "LOC117" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 118, null, 118, "Location 118", "LOC118" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 119, null, 119, "Location 119", "LOC119" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 120, null, 120, "Location 120", "LOC120" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 121, null, 121, "Location 121", "LOC121" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 122, null, 122, "Location 122", "LOC122" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 123, null, 123, "Location 123", "LOC123" });

            // 125 closes the hole between 124 and 126, so every number from 103 to 149 is now
            // present.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 125, null, 125, "Location 125", "LOC125" });

            // 102 extends the covered range downward. 101, 100 and 99 are written much later.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 102, null, 102, "Location 102", "LOC102" });

            // 150 extends the range upward. 151 is written further on, between 177 and 176.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 150, null, 150, "Location 150", "LOC150" });

            // 152 starts a stretch above 150. The values 153 to 173 appear as their own run after
            // the 178 to 198 run.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 152, null, 152, "Location 152", "LOC152" });

            // Ascending run from 178 to 198. 199 and 200, the highest numbers seeded, are written
            // near the very end of Up rather than here after 198.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 178, null, 178, "Location 178", "LOC178" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 179, null, 179, "Location 179", "LOC179" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 180, null, 180, "Location 180", "LOC180" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 181, null, 181, "Location 181", "LOC181" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 182, null, 182, "Location 182", "LOC182" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 183, null, 183, "Location 183", "LOC183" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 184, null, 184, "Location 184", "LOC184" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 185, null, 185, "Location 185", "LOC185" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 186, null, 186, "Location 186", "LOC186" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 187, null, 187, "Location 187", "LOC187" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 188, null, 188, "Location 188", "LOC188" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 189, null, 189, "Location 189", "LOC189" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 190, null, 190, "Location 190", "LOC190" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 191, null, 191, "Location 191", "LOC191" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 192, null, 192, "Location 192", "LOC192" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 193, null, 193, "Location 193", "LOC193" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 194, null, 194, "Location 194", "LOC194" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 195, null, 195, "Location 195", "LOC195" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 196, null, 196, "Location 196", "LOC196" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 197, null, 197, "Location 197", "LOC197" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 198, null, 198, "Location 198", "LOC198" });

            // 177 follows straight after the 178 to 198 run and is the row just below it.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 177, null, 177, "Location 177", "LOC177" });

            // 151 fills the gap between 150 and 152.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 151, null, 151, "Location 151", "LOC151" });

            // 176 and 174, together with 175 written later, fill the values between the 153 to 173
            // run and 177.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 176, null, 176, "Location 176", "LOC176" });

            // 174 is the row directly above 173, the last value of the run that follows.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 174, null, 174, "Location 174", "LOC174" });

            // Ascending run from 153 to 173, filling the stretch between 152 and 174.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 153, null, 153, "Location 153", "LOC153" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 154, null, 154, "Location 154", "LOC154" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 155, null, 155, "Location 155", "LOC155" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 156, null, 156, "Location 156", "LOC156" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 157, null, 157, "Location 157", "LOC157" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 158, null, 158, "Location 158", "LOC158" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 159, null, 159, "Location 159", "LOC159" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 160, null, 160, "Location 160", "LOC160" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 161, null, 161, "Location 161", "LOC161" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 162, null, 162, "Location 162", "LOC162" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 163, null, 163, "Location 163", "LOC163" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 164, null, 164, "Location 164", "LOC164" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 165, null, 165, "Location 165", "LOC165" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 166, null, 166, "Location 166", "LOC166" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 167, null, 167, "Location 167", "LOC167" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 168, null, 168, "Location 168", "LOC168" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 169, null, 169, "Location 169", "LOC169" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 170, null, 170, "Location 170", "LOC170" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 171, null, 171, "Location 171", "LOC171" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 172, null, 172, "Location 172", "LOC172" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 173, null, 173, "Location 173", "LOC173" });

            // 175 completes every number from 102 to 198. 101, 100 and 99 follow next in
            // descending order.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 175, null, 175, "Location 175", "LOC175" });

            // 101 down to 99 descend one call at a time. The descending order has no effect, since
            // no constraint relates one row to another.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 101, null, 101, "Location 101", "LOC101" });

            // 100 is the lowest number whose Name needs no zero padding: Location 100.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 100, null, 100, "Location 100", "LOC100" });

            // 99 is the first row in this stretch that needs padding to three digits, giving
            // Location 099 and LOC099. Keeping that width keeps the text order of Name the same as
            // the numeric order, so Location 099 sorts before Location 100.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 99, null, 99, "Location 099", "LOC099" });

            // Ascending run from 27 to 47. These are all two-digit numbers with one leading zero,
            // so 27 gives LOC027.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 27, null, 27, "Location 027", "LOC027" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 28, null, 28, "Location 028", "LOC028" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 29, null, 29, "Location 029", "LOC029" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 30, null, 30, "Location 030", "LOC030" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 31, null, 31, "Location 031", "LOC031" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 32, null, 32, "Location 032", "LOC032" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 33, null, 33, "Location 033", "LOC033" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 34, null, 34, "Location 034", "LOC034" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 35, null, 35, "Location 035", "LOC035" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 36, null, 36, "Location 036", "LOC036" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 37, null, 37, "Location 037", "LOC037" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 38, null, 38, "Location 038", "LOC038" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 39, null, 39, "Location 039", "LOC039" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 40, null, 40, "Location 040", "LOC040" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 41, null, 41, "Location 041", "LOC041" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 42, null, 42, "Location 042", "LOC042" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 43, null, 43, "Location 043", "LOC043" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 44, null, 44, "Location 044", "LOC044" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 45, null, 45, "Location 045", "LOC045" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 46, null, 46, "Location 046", "LOC046" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 47, null, 47, "Location 047", "LOC047" });

            // 26 falls just below the run. 25 and 23 follow shortly, and 24 comes much later.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 26, null, 26, "Location 026", "LOC026" });

            // 48 sits just above 47, the end of the preceding run. 49 to 51 come after 24.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 48, null, 48, "Location 048", "LOC048" });

            // 25 is written before 23, and 24 only after the 2 to 22 run, yet 23 to 25 all end up
            // present despite the scattered order.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 25, null, 25, "Location 025", "LOC025" });

            // 23 is the row directly above 22, where the next run ends.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 23, null, 23, "Location 023", "LOC023" });

            // Ascending run from 2 to 22. Single-digit numbers get two leading zeros, so 2 gives
            // Location 002. With row 1 inserted first, every number from 1 to 48 except 24 is
            // present by the end of this run.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 2, null, 2, "Location 002", "LOC002" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 3, null, 3, "Location 003", "LOC003" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 4, null, 4, "Location 004", "LOC004" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 5, null, 5, "Location 005", "LOC005" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 6, null, 6, "Location 006", "LOC006" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 7, null, 7, "Location 007", "LOC007" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 8, null, 8, "Location 008", "LOC008" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 9, null, 9, "Location 009", "LOC009" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 10, null, 10, "Location 010", "LOC010" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 11, null, 11, "Location 011", "LOC011" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 12, null, 12, "Location 012", "LOC012" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 13, null, 13, "Location 013", "LOC013" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 14, null, 14, "Location 014", "LOC014" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 15, null, 15, "Location 015", "LOC015" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 16, null, 16, "Location 016", "LOC016" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 17, null, 17, "Location 017", "LOC017" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 18, null, 18, "Location 018", "LOC018" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 19, null, 19, "Location 019", "LOC019" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 20, null, 20, "Location 020", "LOC020" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 21, null, 21, "Location 021", "LOC021" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 22, null, 22, "Location 022", "LOC022" });

            // 24 fills the last gap below 49, so 1 through 48 are now all present.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 24, null, 24, "Location 024", "LOC024" });

            // 49, 50 and 51 extend the range upward one at a time before the jump to 78.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 49, null, 49, "Location 049", "LOC049" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 50, null, 50, "Location 050", "LOC050" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 51, null, 51, "Location 051", "LOC051" });

            // Ascending run from 78 to 98. 99 was inserted earlier, so after this run the numbers
            // from 78 to 200 lack only 199 and 200.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 78, null, 78, "Location 078", "LOC078" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 79, null, 79, "Location 079", "LOC079" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 80, null, 80, "Location 080", "LOC080" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 81, null, 81, "Location 081", "LOC081" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 82, null, 82, "Location 082", "LOC082" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 83, null, 83, "Location 083", "LOC083" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 84, null, 84, "Location 084", "LOC084" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 85, null, 85, "Location 085", "LOC085" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 86, null, 86, "Location 086", "LOC086" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 87, null, 87, "Location 087", "LOC087" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 88, null, 88, "Location 088", "LOC088" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 89, null, 89, "Location 089", "LOC089" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 90, null, 90, "Location 090", "LOC090" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 91, null, 91, "Location 091", "LOC091" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 92, null, 92, "Location 092", "LOC092" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 93, null, 93, "Location 093", "LOC093" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 94, null, 94, "Location 094", "LOC094" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 95, null, 95, "Location 095", "LOC095" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 96, null, 96, "Location 096", "LOC096" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 97, null, 97, "Location 097", "LOC097" });

            // 98 ends the run. With 99 already present, 78 through 198 now form one unbroken
            // range.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 98, null, 98, "Location 098", "LOC098" });

            // 77 down to 74 descend one per call and fill the values just below 78.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 77, null, 77, "Location 077", "LOC077" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 76, null, 76, "Location 076", "LOC076" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 75, null, 75, "Location 075", "LOC075" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 74, null, 74, "Location 074", "LOC074" });

            // Ascending run from 52 to 61, directly above 51.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 52, null, 52, "Location 052", "LOC052" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 53, null, 53, "Location 053", "LOC053" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 54, null, 54, "Location 054", "LOC054" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 55, null, 55, "Location 055", "LOC055" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 56, null, 56, "Location 056", "LOC056" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 57, null, 57, "Location 057", "LOC057" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 58, null, 58, "Location 058", "LOC058" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 59, null, 59, "Location 059", "LOC059" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 60, null, 60, "Location 060", "LOC060" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 61, null, 61, "Location 061", "LOC061" });

            // 199 appears among the lower numbers. Its placement has no effect, and it is not
            // inserted again, so both the primary key and the unique LocationNumber constraint
            // still hold.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 199, null, 199, "Location 199", "LOC199" });

            // 62 follows 61. 63 is held back until after the 64 to 73 run.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 62, null, 62, "Location 062", "LOC062" });

            // Ascending run from 64 to 73, reaching the 74 inserted earlier.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 64, null, 64, "Location 064", "LOC064" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 65, null, 65, "Location 065", "LOC065" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 66, null, 66, "Location 066", "LOC066" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 67, null, 67, "Location 067", "LOC067" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 68, null, 68, "Location 068", "LOC068" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 69, null, 69, "Location 069", "LOC069" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 70, null, 70, "Location 070", "LOC070" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 71, null, 71, "Location 071", "LOC071" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 72, null, 72, "Location 072", "LOC072" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 73, null, 73, "Location 073", "LOC073" });

            // 63 is the last missing number below 200, so only 200 remains after it.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 63, null, 63, "Location 063", "LOC063" });

            // 200 completes the set: 200 InsertData calls, one for each number from 1 to 200 with
            // none repeated, matching the HasData rows in BuildTargetModel. Any row added or
            // changed here needs the same edit there, because later migrations are worked out by
            // comparing that seed list by LegacyLocationId.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 200, null, 200, "Location 200", "LOC200" });

            // The indexes are created after the seed rows, so each is built over all 200 rows at
            // once. GroupName is null in every seeded row, and since this index is not unique,
            // those repeated nulls are allowed.
            migrationBuilder.CreateIndex(
                name: "IX_LegacyLocations_GroupName",
                table: "LegacyLocations",
                column: "GroupName");

            // Non-unique index on Name. Unlike LocationNumber, the schema does not stop two rows
            // from sharing a Name.
            migrationBuilder.CreateIndex(
                name: "IX_LegacyLocations_Name",
                table: "LegacyLocations",
                column: "Name");

            // Non-unique index on ShortName, the last step of Up. The three indexes match the
            // HasIndex calls for LegacyLocation in BuildTargetModel.
            migrationBuilder.CreateIndex(
                name: "IX_LegacyLocations_ShortName",
                table: "LegacyLocations",
                column: "ShortName");
        }

        /// <summary>
        /// Reverses Up. No DeleteData or DropIndex calls are needed, because dropping the table
        /// also removes its rows, its indexes and its key constraints.
        /// </summary>
        protected override void Down(Microsoft.EntityFrameworkCore.Migrations.MigrationBuilder migrationBuilder)
        {
            // Nothing in BuildTargetModel points a foreign key at LegacyLocations, so dropping the
            // table leaves the other tables' relationships as they are. Any rows added after the
            // seed are lost along with the 200 seeded ones.
            migrationBuilder.DropTable(
                name: "LegacyLocations");
        }
    }
}
