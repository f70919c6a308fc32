/*
 * Seeds the LegacyLocations table with 799 fixed rows, one for each LegacyLocationId from 201
 * through 999, with no gaps or repeats. The Migration and DbContext attributes let EF Core's
 * migrator find this class, tie it to ConfigDbContext and place it among the other migrations by
 * its id string. The migrator calls Up, which only queues insert operations on the
 * MigrationBuilder; the provider turns them into SQL afterwards. Every row follows one pattern:
 * LocationNumber equals LegacyLocationId, GroupName is null, Name is "Location " plus the number
 * and ShortName is "LOC" plus the number. The rows are queued out of numeric order, but none
 * refers to another, so the order does not change the result.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Database.Model.Migrations
{
    [DbContext(typeof(ConfigDbContext))]
    [Migration("20190829181952_AddLegacyLocationsTo999")]
    public partial class AddLegacyLocationsTo999 : Migration
    {
        /// <summary>
        /// The migrator calls this when a database moves forward past this migration. It queues 799
        /// InsertData operations in the order written and returns without touching the database.
        /// Once the migration's id is recorded in the migrations history table, the migrator skips
        /// Up on later runs. So editing a row here only affects databases that have not yet applied
        /// it; databases that have need a later migration. If LegacyLocationId is the table's key,
        /// an existing row with any of these values makes the matching INSERT fail, and the
        /// migration stops with that error.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Queues one insert whose values array is matched to the columns array by position.
            // Here 201 goes to LegacyLocationId, null to GroupName, 201 to LocationNumber,
            // "Location 201" to Name and "LOC201" to ShortName. Reordering one array without the
            // other would put text into an integer column or swap Name and ShortName. 201 is the
            // lowest id in the set and the only value from 201 to 300 queued before the 7xx rows;
            // 202 through 300 come much further down, after the 3xx rows.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 201, null, 201, "Location 201", "LOC201" });

            // Opens a run of twenty-one consecutive ids, 727 through 747, each built like the 201
            // row: the id equals LocationNumber, GroupName is null, Name is "Location 727" and
            // ShortName is "LOC727". 726 does not come before 727; it follows 747, so look up an
            // id by its value, not by where it should sit numerically. The key is supplied
            // explicitly, so the database does not pick it. Where the key is a SQL Server identity
            // column, EF Core's SQL generator wraps such inserts in IDENTITY_INSERT.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 727, null, 727, "Location 727", "LOC727" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 728, null, 728, "Location 728", "LOC728" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 729, null, 729, "Location 729", "LOC729" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 730, null, 730, "Location 730", "LOC730" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 731, null, 731, "Location 731", "LOC731" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 732, null, 732, "Location 732", "LOC732" });

            // For 733, "Location 733" is twelve characters and "LOC733" is six. Every id in the
            // set has three digits, so those lengths hold for all 799 rows. A Name or ShortName
            // column narrower than twelve or six characters would make these inserts fail on a
            // database that enforces column length.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 733, null, 733, "Location 733", "LOC733" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 734, null, 734, "Location 734", "LOC734" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 735, null, 735, "Location 735", "LOC735" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 736, null, 736, "Location 736", "LOC736" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 737, null, 737, "Location 737", "LOC737" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 738, null, 738, "Location 738", "LOC738" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 739, null, 739, "Location 739", "LOC739" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 740, null, 740, "Location 740", "LOC740" });

            // GroupName is null for 741, as for every row in the set, so the GroupName column must
            // accept NULL. If that column were NOT NULL when this migration runs, the very first
            // insert, the 201 row, would already fail.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 741, null, 741, "Location 741", "LOC741" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 742, null, 742, "Location 742", "LOC742" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 743, null, 743, "Location 743", "LOC743" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 744, null, 744, "Location 744", "LOC744" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 745, null, 745, "Location 745", "LOC745" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 746, null, 746, "Location 746", "LOC746" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 747, null, 747, "Location 747", "LOC747" });

            // 726 comes straight after 747 instead of before 727, and 748 follows it. Where a row
            // sits in this list has no effect on what ends up in the table, because each row
            // carries its own key and none references another.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 726, null, 726, "Location 726", "LOC726" });

            // 748 completes the contiguous block from 726 to 748, twenty-three values in all,
            // while 723 to 725 follow separately. Its Name "Location 748" and ShortName "LOC748"
            // carry the same number as its id.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 748, null, 748, "Location 748", "LOC748" });

            // 725 is queued ahead of 723, and 724 does not appear until after the 702 to 722 run.
            // Checking that 700 to 799 is complete means reading the whole stretch down to 774,
            // plus 798, 700 and 799, which lie beyond it.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 725, null, 725, "Location 725", "LOC725" });

            // 723 comes just before the 702 to 722 run. With 725 above and 724 below it, the three
            // values between 722 and 726 are each queued singly rather than as part of a run.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 723, null, 723, "Location 723", "LOC723" });

            // Opens the twenty-one-row run 702 through 722. Each InsertData here becomes its own
            // single-row INSERT, so a failure belongs to one statement, for example the one for
            // 710. Where the provider runs a migration in one transaction, as EF Core does by
            // default where it can, rows queued before that statement are rolled back with it.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 702, null, 702, "Location 702", "LOC702" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 703, null, 703, "Location 703", "LOC703" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 704, null, 704, "Location 704", "LOC704" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 705, null, 705, "Location 705", "LOC705" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 706, null, 706, "Location 706", "LOC706" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 707, null, 707, "Location 707", "LOC707" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 708, null, 708, "Location 708", "LOC708" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 709, null, 709, "Location 709", "LOC709" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 710, null, 710, "Location 710", "LOC710" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 711, null, 711, "Location 711", "LOC711" });

            // 712 sits mid-run. The run is in strict numeric order, so 712 is exactly ten rows
            // after 702, and ten more, 713 to 722, follow it.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 712, null, 712, "Location 712", "LOC712" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 713, null, 713, "Location 713", "LOC713" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 714, null, 714, "Location 714", "LOC714" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 715, null, 715, "Location 715", "LOC715" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 716, null, 716, "Location 716", "LOC716" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 717, null, 717, "Location 717", "LOC717" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 718, null, 718, "Location 718", "LOC718" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 719, null, 719, "Location 719", "LOC719" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 720, null, 720, "Location 720", "LOC720" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 721, null, 721, "Location 721", "LOC721" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 722, null, 722, "Location 722", "LOC722" });

            // 724 fills the last gap below 726. With 723 and 725 queued singly above it, every
            // value from 702 through 748 has now been queued once, though not in numeric order.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 724, null, 724, "Location 724", "LOC724" });

            // 701 is queued here after 724, separate from the run that starts at 702; 700 itself
            // comes much later, right after 798.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 701, null, 701, "Location 701", "LOC701" });

            // 749 follows 701 and makes 701 to 749 contiguous. 750 is not next: it is queued only
            // after the 777 to 797 run and 776, while 751 is the very next row.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 749, null, 749, "Location 749", "LOC749" });

            // 751 is queued before 750. Because every row supplies LegacyLocationId explicitly,
            // this order has no effect on the keys stored, so values can be queued out of
            // sequence.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 751, null, 751, "Location 751", "LOC751" });

            // Opens the twenty-one-row run 777 through 797. InsertData does not skip rows that
            // already exist. If LegacyLocationId is the key and a 777 row is already present, for
            // example one added by hand, this INSERT fails and the migration stops there.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 777, null, 777, "Location 777", "LOC777" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 778, null, 778, "Location 778", "LOC778" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 779, null, 779, "Location 779", "LOC779" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 780, null, 780, "Location 780", "LOC780" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 781, null, 781, "Location 781", "LOC781" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 782, null, 782, "Location 782", "LOC782" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 783, null, 783, "Location 783", "LOC783" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 784, null, 784, "Location 784", "LOC784" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 785, null, 785, "Location 785", "LOC785" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 786, null, 786, "Location 786", "LOC786" });

            // For 787, the same value goes into both LegacyLocationId and LocationNumber, so the
            // two columns are equal as in every other row here. Neither is derived from the other:
            // both are literal copies in the values array, so changing one alone breaks that
            // equality.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 787, null, 787, "Location 787", "LOC787" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 788, null, 788, "Location 788", "LOC788" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 789, null, 789, "Location 789", "LOC789" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 790, null, 790, "Location 790", "LOC790" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 791, null, 791, "Location 791", "LOC791" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 792, null, 792, "Location 792", "LOC792" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 793, null, 793, "Location 793", "LOC793" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 794, null, 794, "Location 794", "LOC794" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 795, null, 795, "Location 795", "LOC795" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 796, null, 796, "Location 796", "LOC796" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 797, null, 797, "Location 797", "LOC797" });

            // 776 follows 797 instead of preceding 777, just as 726 followed 747. The remaining
            // values below 776 come next in this order: 750, 775, 773, then the run 752 to 772,
            // then 774.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 776, null, 776, "Location 776", "LOC776" });

            // 750 is queued only here, well after 749 and 751. Once it is in, every value from 701
            // through 751 is present.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 750, null, 750, "Location 750", "LOC750" });

            // 775 comes before 773, and both come before the 752 to 772 run. 774, the value
            // between them, is the last row of this stretch.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 775, null, 775, "Location 775", "LOC775" });

            // 773 is queued singly. Together with 775 above and 774 at the end of the stretch, it
            // covers 773 to 775, while 776 and 777 to 797 were queued earlier.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 773, null, 773, "Location 773", "LOC773" });

            // Opens the twenty-one-row run 752 through 772, the last run of the 7xx stretch. Each
            // number is boxed into the object array as an int, and the migration SQL generator
            // writes it, like the strings and the null, as a literal in an INSERT that names its
            // five target columns.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 752, null, 752, "Location 752", "LOC752" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 753, null, 753, "Location 753", "LOC753" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 754, null, 754, "Location 754", "LOC754" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 755, null, 755, "Location 755", "LOC755" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 756, null, 756, "Location 756", "LOC756" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 757, null, 757, "Location 757", "LOC757" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 758, null, 758, "Location 758", "LOC758" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 759, null, 759, "Location 759", "LOC759" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 760, null, 760, "Location 760", "LOC760" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 761, null, 761, "Location 761", "LOC761" });

            // 762 shows the string pattern again: "Location " plus 762 gives "Location 762", and
            // "LOC" plus 762 gives "LOC762". These strings are literals, so changing the naming
            // scheme means editing all 799 of them, or an UPDATE in a later migration for
            // databases that already ran this one.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 762, null, 762, "Location 762", "LOC762" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 763, null, 763, "Location 763", "LOC763" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 764, null, 764, "Location 764", "LOC764" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 765, null, 765, "Location 765", "LOC765" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 766, null, 766, "Location 766", "LOC766" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 767, null, 767, "Location 767", "LOC767" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 768, null, 768, "Location 768", "LOC768" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 769, null, 769, "Location 769", "LOC769" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 770, null, 770, "Location 770", "LOC770" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 771, null, 771, "Location 771", "LOC771" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 772, null, 772, "Location 772", "LOC772" });

            // 774 completes the stretch that began with 727: every value from 701 through 797 has
            // now been queued once. 798, 700 and 799 are still to come below, 799 only after the
            // 6xx rows.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 774, null, 774, "Location 774", "LOC774" });

            // 798 comes after 774 rather than next to 797, and it is queued just before 700.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 798, null, 798, "Location 798", "LOC798" });

            // 700 is the lowest value of 700 to 799 but one of the last of that hundred to be
            // queued. After it the order moves on to 698 and then to the 6xx values.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 700, null, 700, "Location 700", "LOC700" });

            // 698 starts the 6xx part out of place. 699 is not queued until after the 602 to 622
            // run and 624, and 697 belongs to the 677 to 697 run further down.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 698, null, 698, "Location 698", "LOC698" });

            // Opens the run 627 through 647, twenty-one rows, laid out like the 727 to 747 run
            // above. As there, 626, 648, 625 and 623 are queued singly after the run.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 627, null, 627, "Location 627", "LOC627" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 628, null, 628, "Location 628", "LOC628" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 629, null, 629, "Location 629", "LOC629" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 630, null, 630, "Location 630", "LOC630" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 631, null, 631, "Location 631", "LOC631" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 632, null, 632, "Location 632", "LOC632" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 633, null, 633, "Location 633", "LOC633" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 634, null, 634, "Location 634", "LOC634" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 635, null, 635, "Location 635", "LOC635" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 636, null, 636, "Location 636", "LOC636" });

            // For 637, the values array gives LegacyLocationId 637, GroupName null, LocationNumber
            // 637, Name "Location 637" and ShortName "LOC637". It is the eleventh row of its run,
            // and nothing in the values depends on that position.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 637, null, 637, "Location 637", "LOC637" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 638, null, 638, "Location 638", "LOC638" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 639, null, 639, "Location 639", "LOC639" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 640, null, 640, "Location 640", "LOC640" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 641, null, 641, "Location 641", "LOC641" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 642, null, 642, "Location 642", "LOC642" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 643, null, 643, "Location 643", "LOC643" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 644, null, 644, "Location 644", "LOC644" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 645, null, 645, "Location 645", "LOC645" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 646, null, 646, "Location 646", "LOC646" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 647, null, 647, "Location 647", "LOC647" });

            // 626 follows 647 and comes before 648. As in the 7xx part, the value just below a run
            // is queued after the run, not before it.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 626, null, 626, "Location 626", "LOC626" });

            // 648 makes 626 to 648 a contiguous block of twenty-three values. 649 is held back
            // until after 699.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 648, null, 648, "Location 648", "LOC648" });

            // 625 is queued ahead of 623, and 624 appears only after the 602 to 622 run, so 623 to
            // 625 are all present only once that run is queued.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 625, null, 625, "Location 625", "LOC625" });

            // 623 is the last single row before the 602 to 622 run. The generated INSERT names its
            // columns explicitly, so the table's physical column order does not matter, only the
            // pairing of the two arrays here.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 623, null, 623, "Location 623", "LOC623" });

            // Opens the run 602 through 622, twenty-one rows. 601, the lowest 6xx value after 600,
            // is held back until the end of the 6xx part, just before 799.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 602, null, 602, "Location 602", "LOC602" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 603, null, 603, "Location 603", "LOC603" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 604, null, 604, "Location 604", "LOC604" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 605, null, 605, "Location 605", "LOC605" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 606, null, 606, "Location 606", "LOC606" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 607, null, 607, "Location 607", "LOC607" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 608, null, 608, "Location 608", "LOC608" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 609, null, 609, "Location 609", "LOC609" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 610, null, 610, "Location 610", "LOC610" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 611, null, 611, "Location 611", "LOC611" });

            // 612 sits mid-run. The rows from 602 to 622 are in strict numeric order, so 612 is
            // ten rows after 602 and ten rows before 622.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 612, null, 612, "Location 612", "LOC612" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 613, null, 613, "Location 613", "LOC613" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 614, null, 614, "Location 614", "LOC614" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 615, null, 615, "Location 615", "LOC615" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 616, null, 616, "Location 616", "LOC616" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 617, null, 617, "Location 617", "LOC617" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 618, null, 618, "Location 618", "LOC618" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 619, null, 619, "Location 619", "LOC619" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 620, null, 620, "Location 620", "LOC620" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 621, null, 621, "Location 621", "LOC621" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 622, null, 622, "Location 622", "LOC622" });

            // 624 fills the last gap below 626. With it, every value from 602 through 648 has been
            // queued once.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 624, null, 624, "Location 624", "LOC624" });

            // 699 is queued here between 624 and 649, away from 698 and 700. Those three
            // neighbouring values each appear singly, in three different places.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 699, null, 699, "Location 699", "LOC699" });

            // 649 follows 699 and makes 602 to 649 contiguous. 650 waits until after the 677 to
            // 697 run and 676, while 651 is the next row.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 649, null, 649, "Location 649", "LOC649" });

            // 651 comes before 650. Again, values are not queued by number, so search for an id by
            // its literal value rather than by reading rows in order.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 651, null, 651, "Location 651", "LOC651" });

            // Opens the run 677 through 697, twenty-one rows. Like every row here, these are only
            // queued by Up. The INSERT statements run later, when the migrator executes the
            // commands it builds from the queued operations.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 677, null, 677, "Location 677", "LOC677" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 678, null, 678, "Location 678", "LOC678" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 679, null, 679, "Location 679", "LOC679" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 680, null, 680, "Location 680", "LOC680" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 681, null, 681, "Location 681", "LOC681" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 682, null, 682, "Location 682", "LOC682" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 683, null, 683, "Location 683", "LOC683" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 684, null, 684, "Location 684", "LOC684" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 685, null, 685, "Location 685", "LOC685" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 686, null, 686, "Location 686", "LOC686" });

            // For 687, the Name is "Location 687" and the ShortName is "LOC687". Each carries the
            // same three digits as the two integer columns.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 687, null, 687, "Location 687", "LOC687" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 688, null, 688, "Location 688", "LOC688" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 689, null, 689, "Location 689", "LOC689" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 690, null, 690, "Location 690", "LOC690" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 691, null, 691, "Location 691", "LOC691" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 692, null, 692, "Location 692", "LOC692" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 693, null, 693, "Location 693", "LOC693" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 694, null, 694, "Location 694", "LOC694" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 695, null, 695, "Location 695", "LOC695" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 696, null, 696, "Location 696", "LOC696" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 697, null, 697, "Location 697", "LOC697" });

            // 676 follows 697 rather than preceding 677, the same place 776 took after 797.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 676, null, 676, "Location 676", "LOC676" });

            // 650 arrives here, after 651 and 676. From now on 649, 650 and 651 are all queued.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 650, null, 650, "Location 650", "LOC650" });

            // 675 is queued before 673, and 674 waits until after the 652 to 672 run. This is the
            // same 775, 773, 774 order used for the 7xx values.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 675, null, 675, "Location 675", "LOC675" });

            // 673 is queued singly just before the 652 to 672 run; 674, between it and 675,
            // follows the run.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 673, null, 673, "Location 673", "LOC673" });

            // Opens the run 652 through 672, twenty-one rows, the last contiguous run of the 6xx
            // part. After it, only 674 and 601 remain to complete 601 to 699.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 652, null, 652, "Location 652", "LOC652" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 653, null, 653, "Location 653", "LOC653" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 654, null, 654, "Location 654", "LOC654" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 655, null, 655, "Location 655", "LOC655" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 656, null, 656, "Location 656", "LOC656" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 657, null, 657, "Location 657", "LOC657" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 658, null, 658, "Location 658", "LOC658" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 659, null, 659, "Location 659", "LOC659" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 660, null, 660, "Location 660", "LOC660" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 661, null, 661, "Location 661", "LOC661" });

            // 662 is the eleventh row of its run, and ten more follow, 663 to 672. Like each row
            // here, it is one InsertData call that adds one row.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 662, null, 662, "Location 662", "LOC662" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 663, null, 663, "Location 663", "LOC663" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 664, null, 664, "Location 664", "LOC664" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 665, null, 665, "Location 665", "LOC665" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 666, null, 666, "Location 666", "LOC666" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 667, null, 667, "Location 667", "LOC667" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 668, null, 668, "Location 668", "LOC668" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 669, null, 669, "Location 669", "LOC669" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 670, null, 670, "Location 670", "LOC670" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 671, null, 671, "Location 671", "LOC671" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 672, null, 672, "Location 672", "LOC672" });

            // 674 fills the gap between 673 and 675. Every value from 602 through 699 is now
            // queued, and 601 follows immediately.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 674, null, 674, "Location 674", "LOC674" });

            // 601 is the last value of 601 to 699 to be queued. 600 itself appears much later,
            // next to 598.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 601, null, 601, "Location 601", "LOC601" });

            // 799 completes 700 to 799: with 700, 701 and 798 already queued above, every 7xx
            // value is now present. 800 is not next; it appears only after the 9xx rows.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 799, null, 799, "Location 799", "LOC799" });

            // 801 comes before the 9xx rows, which start right below. The rest of the 8xx values
            // are queued after those rows, starting with 827.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 801, null, 801, "Location 801", "LOC801" });

            // Opens the run 927 through 947, twenty-one rows, the start of the 9xx part. The
            // layout seen for 7xx and 6xx repeats: 926, 948, 925 and 923 follow singly after the
            // run.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 927, null, 927, "Location 927", "LOC927" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 928, null, 928, "Location 928", "LOC928" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 929, null, 929, "Location 929", "LOC929" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 930, null, 930, "Location 930", "LOC930" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 931, null, 931, "Location 931", "LOC931" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 932, null, 932, "Location 932", "LOC932" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 933, null, 933, "Location 933", "LOC933" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 934, null, 934, "Location 934", "LOC934" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 935, null, 935, "Location 935", "LOC935" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 936, null, 936, "Location 936", "LOC936" });

            // 937 is mid-run, ten places after 927, since the run 927 to 947 is contiguous and in
            // order.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 937, null, 937, "Location 937", "LOC937" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 938, null, 938, "Location 938", "LOC938" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 939, null, 939, "Location 939", "LOC939" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 940, null, 940, "Location 940", "LOC940" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 941, null, 941, "Location 941", "LOC941" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 942, null, 942, "Location 942", "LOC942" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 943, null, 943, "Location 943", "LOC943" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 944, null, 944, "Location 944", "LOC944" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 945, null, 945, "Location 945", "LOC945" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 946, null, 946, "Location 946", "LOC946" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 947, null, 947, "Location 947", "LOC947" });

            // 926 is queued after 947. Together with 948 right below it, it makes 926 to 948 a
            // complete block of twenty-three values.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 926, null, 926, "Location 926", "LOC926" });

            // 948 completes that block. 949 is held back until after 901.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 948, null, 948, "Location 948", "LOC948" });

            // 925 comes before 923, and 924 only after the 902 to 922 run, so 923 to 925 are split
            // across three places.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 925, null, 925, "Location 925", "LOC925" });

            // 923 is the single value queued between 925 and the 902 to 922 run.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 923, null, 923, "Location 923", "LOC923" });

            // Opens the run 902 through 922, twenty-one rows. If the migration fails partway, its
            // history row is not written, so the next attempt runs Up again from 201. Rows left
            // behind by a failure outside a transaction would then meet these same inserts again,
            // and would collide with them if LegacyLocationId is unique.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 902, null, 902, "Location 902", "LOC902" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 903, null, 903, "Location 903", "LOC903" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 904, null, 904, "Location 904", "LOC904" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 905, null, 905, "Location 905", "LOC905" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 906, null, 906, "Location 906", "LOC906" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 907, null, 907, "Location 907", "LOC907" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 908, null, 908, "Location 908", "LOC908" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 909, null, 909, "Location 909", "LOC909" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 910, null, 910, "Location 910", "LOC910" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 911, null, 911, "Location 911", "LOC911" });

            // 912 is mid-run, ten rows after 902 and ten before 922.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 912, null, 912, "Location 912", "LOC912" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 913, null, 913, "Location 913", "LOC913" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 914, null, 914, "Location 914", "LOC914" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 915, null, 915, "Location 915", "LOC915" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 916, null, 916, "Location 916", "LOC916" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 917, null, 917, "Location 917", "LOC917" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 918, null, 918, "Location 918", "LOC918" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 919, null, 919, "Location 919", "LOC919" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 920, null, 920, "Location 920", "LOC920" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 921, null, 921, "Location 921", "LOC921" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 922, null, 922, "Location 922", "LOC922" });

            // 924 fills the last gap below 926. Every value from 902 through 948 is now queued.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 924, null, 924, "Location 924", "LOC924" });

            // 901 is queued here, right after 924, unlike 601, which waited until the end of its
            // hundred.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 901, null, 901, "Location 901", "LOC901" });

            // 949 follows 901. 950 comes only after the 977 to 997 run and 976, while 951 is next.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 949, null, 949, "Location 949", "LOC949" });

            // 951 is queued before 950. Neither row refers to the other, so their order does not
            // affect the result.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 951, null, 951, "Location 951", "LOC951" });

            // Opens the run 977 through 997, twenty-one rows. 998 and 999 are not part of it: 998
            // is queued after the 8xx rows, and 999 is the very last row of Up.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 977, null, 977, "Location 977", "LOC977" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 978, null, 978, "Location 978", "LOC978" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 979, null, 979, "Location 979", "LOC979" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 980, null, 980, "Location 980", "LOC980" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 981, null, 981, "Location 981", "LOC981" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 982, null, 982, "Location 982", "LOC982" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 983, null, 983, "Location 983", "LOC983" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 984, null, 984, "Location 984", "LOC984" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 985, null, 985, "Location 985", "LOC985" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 986, null, 986, "Location 986", "LOC986" });

            // 987 is mid-run, ten places after 977. As everywhere here, Name "Location 987" and
            // ShortName "LOC987" are written out in full rather than built from the number at run
            // time.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 987, null, 987, "Location 987", "LOC987" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 988, null, 988, "Location 988", "LOC988" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 989, null, 989, "Location 989", "LOC989" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 990, null, 990, "Location 990", "LOC990" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 991, null, 991, "Location 991", "LOC991" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 992, null, 992, "Location 992", "LOC992" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 993, null, 993, "Location 993", "LOC993" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 994, null, 994, "Location 994", "LOC994" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 995, null, 995, "Location 995", "LOC995" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 996, null, 996, "Location 996", "LOC996" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 997, null, 997, "Location 997", "LOC997" });

            // 976 follows 997, in the same place 776 and 676 took in the earlier parts.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 976, null, 976, "Location 976", "LOC976" });

            // 950 arrives after 951 and 976. From now on 949, 950 and 951 are all queued.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 950, null, 950, "Location 950", "LOC950" });

            // 975 comes before 973, and 974 comes after the 952 to 972 run.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 975, null, 975, "Location 975", "LOC975" });

            // 973 is queued singly just ahead of the 952 to 972 run; 974 waits until after that
            // run.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 973, null, 973, "Location 973", "LOC973" });

            // Opens the run 952 through 972, twenty-one rows, the last contiguous run of the 9xx
            // part. GroupName stays null here as in every row, so the column must accept NULL.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 952, null, 952, "Location 952", "LOC952" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 953, null, 953, "Location 953", "LOC953" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 954, null, 954, "Location 954", "LOC954" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 955, null, 955, "Location 955", "LOC955" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 956, null, 956, "Location 956", "LOC956" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 957, null, 957, "Location 957", "LOC957" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 958, null, 958, "Location 958", "LOC958" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 959, null, 959, "Location 959", "LOC959" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 960, null, 960, "Location 960", "LOC960" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 961, null, 961, "Location 961", "LOC961" });

            // 962 is the eleventh row of its run, with 963 to 972 following in order.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 962, null, 962, "Location 962", "LOC962" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 963, null, 963, "Location 963", "LOC963" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 964, null, 964, "Location 964", "LOC964" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 965, null, 965, "Location 965", "LOC965" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 966, null, 966, "Location 966", "LOC966" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 967, null, 967, "Location 967", "LOC967" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 968, null, 968, "Location 968", "LOC968" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 969, null, 969, "Location 969", "LOC969" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 970, null, 970, "Location 970", "LOC970" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 971, null, 971, "Location 971", "LOC971" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 972, null, 972, "Location 972", "LOC972" });

            // 974 closes the 9xx part: every value from 901 through 997 is now queued, leaving
            // 900, 998 and 999 for later.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 974, null, 974, "Location 974", "LOC974" });

            // 800 sits between the 9xx and 8xx parts, after 974 and just before 900.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 800, null, 800, "Location 800", "LOC800" });

            // 900 is queued here beside 800 and 898, not with the other 9xx values. With it, 900
            // to 997 are all present.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 900, null, 900, "Location 900", "LOC900" });

            // 898 leads into the 8xx part. 899 comes only after the 802 to 822 run and 824.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 898, null, 898, "Location 898", "LOC898" });

            // Opens the run 827 through 847, twenty-one rows, with the same layout as the other
            // hundreds: 826, 848, 825 and 823 follow singly after it.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 827, null, 827, "Location 827", "LOC827" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 828, null, 828, "Location 828", "LOC828" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 829, null, 829, "Location 829", "LOC829" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 830, null, 830, "Location 830", "LOC830" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 831, null, 831, "Location 831", "LOC831" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 832, null, 832, "Location 832", "LOC832" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 833, null, 833, "Location 833", "LOC833" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 834, null, 834, "Location 834", "LOC834" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 835, null, 835, "Location 835", "LOC835" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 836, null, 836, "Location 836", "LOC836" });

            // 837 is mid-run. Its values are 837 for both integer columns, "Location 837" for Name
            // and "LOC837" for ShortName.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 837, null, 837, "Location 837", "LOC837" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 838, null, 838, "Location 838", "LOC838" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 839, null, 839, "Location 839", "LOC839" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 840, null, 840, "Location 840", "LOC840" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 841, null, 841, "Location 841", "LOC841" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 842, null, 842, "Location 842", "LOC842" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 843, null, 843, "Location 843", "LOC843" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 844, null, 844, "Location 844", "LOC844" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 845, null, 845, "Location 845", "LOC845" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 846, null, 846, "Location 846", "LOC846" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 847, null, 847, "Location 847", "LOC847" });

            // 826 follows 847 rather than preceding 827, and 848 comes right after it.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 826, null, 826, "Location 826", "LOC826" });

            // 848 completes the contiguous block from 826 to 848. 849 is held back until after
            // 899.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 848, null, 848, "Location 848", "LOC848" });

            // 825 is queued ahead of 823, and 824 waits until after the 802 to 822 run.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 825, null, 825, "Location 825", "LOC825" });

            // 823 is the single value queued between 825 and the 802 to 822 run.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 823, null, 823, "Location 823", "LOC823" });

            // Opens the run 802 through 822, twenty-one rows. 801 was already queued above, before
            // the 9xx rows, so this run continues that hundred from 802.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 802, null, 802, "Location 802", "LOC802" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 803, null, 803, "Location 803", "LOC803" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 804, null, 804, "Location 804", "LOC804" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 805, null, 805, "Location 805", "LOC805" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 806, null, 806, "Location 806", "LOC806" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 807, null, 807, "Location 807", "LOC807" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 808, null, 808, "Location 808", "LOC808" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 809, null, 809, "Location 809", "LOC809" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 810, null, 810, "Location 810", "LOC810" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 811, null, 811, "Location 811", "LOC811" });

            // 812 is mid-run, ten rows after 802 and ten before 822.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 812, null, 812, "Location 812", "LOC812" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 813, null, 813, "Location 813", "LOC813" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 814, null, 814, "Location 814", "LOC814" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 815, null, 815, "Location 815", "LOC815" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 816, null, 816, "Location 816", "LOC816" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 817, null, 817, "Location 817", "LOC817" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 818, null, 818, "Location 818", "LOC818" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 819, null, 819, "Location 819", "LOC819" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 820, null, 820, "Location 820", "LOC820" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 821, null, 821, "Location 821", "LOC821" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 822, null, 822, "Location 822", "LOC822" });

            // 824 fills the last gap below 826. Every value from 801 through 848 is now queued.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 824, null, 824, "Location 824", "LOC824" });

            // 899 is queued here between 824 and 849, separate from 898 and 900, which appear
            // together further up.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 899, null, 899, "Location 899", "LOC899" });

            // 849 follows 899. 850 waits until after the 877 to 897 run and 876, while 851 is
            // next.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 849, null, 849, "Location 849", "LOC849" });

            // 851 comes before 850. As elsewhere, a search for an id has to use its value rather
            // than its expected position.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 851, null, 851, "Location 851", "LOC851" });

            // Opens the run 877 through 897, twenty-one rows. Once a database has applied this
            // migration, editing any of these values here changes nothing in it, because the
            // history table marks the migration as done.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 877, null, 877, "Location 877", "LOC877" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 878, null, 878, "Location 878", "LOC878" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 879, null, 879, "Location 879", "LOC879" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 880, null, 880, "Location 880", "LOC880" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 881, null, 881, "Location 881", "LOC881" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 882, null, 882, "Location 882", "LOC882" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 883, null, 883, "Location 883", "LOC883" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 884, null, 884, "Location 884", "LOC884" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 885, null, 885, "Location 885", "LOC885" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 886, null, 886, "Location 886", "LOC886" });

            // 887 is mid-run, ten places after 877 and ten before 897.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 887, null, 887, "Location 887", "LOC887" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 888, null, 888, "Location 888", "LOC888" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 889, null, 889, "Location 889", "LOC889" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 890, null, 890, "Location 890", "LOC890" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 891, null, 891, "Location 891", "LOC891" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 892, null, 892, "Location 892", "LOC892" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 893, null, 893, "Location 893", "LOC893" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 894, null, 894, "Location 894", "LOC894" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 895, null, 895, "Location 895", "LOC895" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 896, null, 896, "Location 896", "LOC896" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 897, null, 897, "Location 897", "LOC897" });

            // 876 follows 897, matching 976, 776 and 676 in the other parts.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 876, null, 876, "Location 876", "LOC876" });

            // 850 arrives after 851 and 876. From now on 849, 850 and 851 are all queued.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 850, null, 850, "Location 850", "LOC850" });

            // 875 comes before 873, and 874 comes after the 852 to 872 run.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 875, null, 875, "Location 875", "LOC875" });

            // 873 is queued singly before the 852 to 872 run; 874 between it and 875 comes after
            // the run.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 873, null, 873, "Location 873", "LOC873" });

            // Opens the run 852 through 872, twenty-one rows, the last run of the 8xx part. After
            // it only 874 remains for 800 to 899 to be complete.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 852, null, 852, "Location 852", "LOC852" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 853, null, 853, "Location 853", "LOC853" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 854, null, 854, "Location 854", "LOC854" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 855, null, 855, "Location 855", "LOC855" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 856, null, 856, "Location 856", "LOC856" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 857, null, 857, "Location 857", "LOC857" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 858, null, 858, "Location 858", "LOC858" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 859, null, 859, "Location 859", "LOC859" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 860, null, 860, "Location 860", "LOC860" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 861, null, 861, "Location 861", "LOC861" });

            // 862 is the eleventh row of its run; 863 to 872 follow in order.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 862, null, 862, "Location 862", "LOC862" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 863, null, 863, "Location 863", "LOC863" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 864, null, 864, "Location 864", "LOC864" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 865, null, 865, "Location 865", "LOC865" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 866, null, 866, "Location 866", "LOC866" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 867, null, 867, "Location 867", "LOC867" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 868, null, 868, "Location 868", "LOC868" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 869, null, 869, "Location 869", "LOC869" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 870, null, 870, "Location 870", "LOC870" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 871, null, 871, "Location 871", "LOC871" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 872, null, 872, "Location 872", "LOC872" });

            // 874 completes 800 to 899: every value in that hundred has now been queued once.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 874, null, 874, "Location 874", "LOC874" });

            // 998 is queued here, between the 8xx and 3xx parts. Only 999 is left of 998 and 999,
            // and it comes last.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 998, null, 998, "Location 998", "LOC998" });

            // 600 completes 600 to 699, whose other values were all queued earlier, ending with
            // 601.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 600, null, 600, "Location 600", "LOC600" });

            // 598 comes before the 3xx part. 599 appears after the 2xx rows, and the rest of 500
            // to 599 comes later still.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 598, null, 598, "Location 598", "LOC598" });

            // Opens the run 327 through 347, twenty-one rows, the start of the 3xx part. 326, 348,
            // 325 and 323 follow singly after it, in the same layout as the other hundreds.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 327, null, 327, "Location 327", "LOC327" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 328, null, 328, "Location 328", "LOC328" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 329, null, 329, "Location 329", "LOC329" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 330, null, 330, "Location 330", "LOC330" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 331, null, 331, "Location 331", "LOC331" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 332, null, 332, "Location 332", "LOC332" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 333, null, 333, "Location 333", "LOC333" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 334, null, 334, "Location 334", "LOC334" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 335, null, 335, "Location 335", "LOC335" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 336, null, 336, "Location 336", "LOC336" });

            // 337 is mid-run. Its key and LocationNumber are both 337, and its strings are
            // "Location 337" and "LOC337".
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 337, null, 337, "Location 337", "LOC337" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 338, null, 338, "Location 338", "LOC338" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 339, null, 339, "Location 339", "LOC339" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 340, null, 340, "Location 340", "LOC340" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 341, null, 341, "Location 341", "LOC341" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 342, null, 342, "Location 342", "LOC342" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 343, null, 343, "Location 343", "LOC343" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 344, null, 344, "Location 344", "LOC344" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 345, null, 345, "Location 345", "LOC345" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 346, null, 346, "Location 346", "LOC346" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 347, null, 347, "Location 347", "LOC347" });

            // 326 follows 347 instead of coming before 327, and 348 comes right after it.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 326, null, 326, "Location 326", "LOC326" });

            // 348 makes 326 to 348 a contiguous block of twenty-three values. 349 is held back
            // until after 301.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 348, null, 348, "Location 348", "LOC348" });

            // 325 is queued ahead of 323, and 324 waits until after the 302 to 322 run.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 325, null, 325, "Location 325", "LOC325" });

            // 323 is the single value queued between 325 and the 302 to 322 run.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 323, null, 323, "Location 323", "LOC323" });

            // Opens the run 302 through 322, twenty-one rows. Its values are stored as given; the
            // table receives these exact keys rather than ones generated by the database.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 302, null, 302, "Location 302", "LOC302" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 303, null, 303, "Location 303", "LOC303" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 304, null, 304, "Location 304", "LOC304" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 305, null, 305, "Location 305", "LOC305" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 306, null, 306, "Location 306", "LOC306" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 307, null, 307, "Location 307", "LOC307" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 308, null, 308, "Location 308", "LOC308" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 309, null, 309, "Location 309", "LOC309" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 310, null, 310, "Location 310", "LOC310" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 311, null, 311, "Location 311", "LOC311" });

            // 312 is mid-run, ten rows after 302 and ten before 322.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 312, null, 312, "Location 312", "LOC312" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 313, null, 313, "Location 313", "LOC313" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 314, null, 314, "Location 314", "LOC314" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 315, null, 315, "Location 315", "LOC315" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 316, null, 316, "Location 316", "LOC316" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 317, null, 317, "Location 317", "LOC317" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 318, null, 318, "Location 318", "LOC318" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 319, null, 319, "Location 319", "LOC319" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 320, null, 320, "Location 320", "LOC320" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 321, null, 321, "Location 321", "LOC321" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 322, null, 322, "Location 322", "LOC322" });

            // 324 fills the last gap below 326. Every value from 302 through 348 is now queued.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 324, null, 324, "Location 324", "LOC324" });

            // 301 is queued here, after 324 and apart from the run that starts at 302.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 301, null, 301, "Location 301", "LOC301" });

            // 349 follows 301. 350 waits until after the 377 to 397 run and 376, while 351 is
            // next.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 349, null, 349, "Location 349", "LOC349" });

            // 351 is queued before 350, another sign that the order is not numeric.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 351, null, 351, "Location 351", "LOC351" });

            // Opens the run 377 through 397, twenty-one rows. 398, 399 and 400 are not part of it:
            // 398 follows the 374 row, 399 comes after the 2xx part, and 400 after the 5xx part.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 377, null, 377, "Location 377", "LOC377" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 378, null, 378, "Location 378", "LOC378" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 379, null, 379, "Location 379", "LOC379" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 380, null, 380, "Location 380", "LOC380" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 381, null, 381, "Location 381", "LOC381" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 382, null, 382, "Location 382", "LOC382" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 383, null, 383, "Location 383", "LOC383" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 384, null, 384, "Location 384", "LOC384" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 385, null, 385, "Location 385", "LOC385" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 386, null, 386, "Location 386", "LOC386" });

            // 387 is mid-run, ten places after 377. Like every row, it produces one INSERT naming
            // LegacyLocationId, GroupName, LocationNumber, Name and ShortName.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 387, null, 387, "Location 387", "LOC387" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 388, null, 388, "Location 388", "LOC388" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 389, null, 389, "Location 389", "LOC389" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 390, null, 390, "Location 390", "LOC390" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 391, null, 391, "Location 391", "LOC391" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 392, null, 392, "Location 392", "LOC392" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 393, null, 393, "Location 393", "LOC393" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 394, null, 394, "Location 394", "LOC394" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 395, null, 395, "Location 395", "LOC395" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 396, null, 396, "Location 396", "LOC396" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 397, null, 397, "Location 397", "LOC397" });

            // 376 follows 397, in the same place 876 and 976 took in their hundreds.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 376, null, 376, "Location 376", "LOC376" });

            // 350 arrives after 351 and 376. From now on 349, 350 and 351 are all queued.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 350, null, 350, "Location 350", "LOC350" });

            // 375 comes before 373, and 374 comes after the 352 to 372 run.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 375, null, 375, "Location 375", "LOC375" });

            // 373 is queued singly before the 352 to 372 run.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 373, null, 373, "Location 373", "LOC373" });

            // Opens the run 352 through 372, twenty-one rows, the last run of the 3xx part. After
            // it, 374 completes 301 to 397.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 352, null, 352, "Location 352", "LOC352" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 353, null, 353, "Location 353", "LOC353" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 354, null, 354, "Location 354", "LOC354" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 355, null, 355, "Location 355", "LOC355" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 356, null, 356, "Location 356", "LOC356" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 357, null, 357, "Location 357", "LOC357" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 358, null, 358, "Location 358", "LOC358" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 359, null, 359, "Location 359", "LOC359" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 360, null, 360, "Location 360", "LOC360" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 361, null, 361, "Location 361", "LOC361" });

            // 362 is the eleventh row of its run; 363 to 372 follow in order.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 362, null, 362, "Location 362", "LOC362" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 363, null, 363, "Location 363", "LOC363" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 364, null, 364, "Location 364", "LOC364" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 365, null, 365, "Location 365", "LOC365" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 366, null, 366, "Location 366", "LOC366" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 367, null, 367, "Location 367", "LOC367" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 368, null, 368, "Location 368", "LOC368" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 369, null, 369, "Location 369", "LOC369" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 370, null, 370, "Location 370", "LOC370" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 371, null, 371, "Location 371", "LOC371" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 372, null, 372, "Location 372", "LOC372" });

            // 374 fills the gap between 373 and 375. Every value from 301 through 397 is now
            // queued.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 374, null, 374, "Location 374", "LOC374" });

            // 398 is queued after 374 rather than next to 397, and just before 300.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 398, null, 398, "Location 398", "LOC398" });

            // 300 is queued here, at the end of the 3xx part, rather than with 201 to 299. It
            // completes 300 to 398.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 300, null, 300, "Location 300", "LOC300" });

            // 298 leads into the 2xx part. 299 comes only after the 202 to 222 run and 224.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 298, null, 298, "Location 298", "LOC298" });

            // Opens the run 227 through 247, twenty-one rows, the start of the 2xx part. 201 was
            // queued first of all rows, so this part continues that hundred.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 227, null, 227, "Location 227", "LOC227" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 228, null, 228, "Location 228", "LOC228" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 229, null, 229, "Location 229", "LOC229" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 230, null, 230, "Location 230", "LOC230" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 231, null, 231, "Location 231", "LOC231" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 232, null, 232, "Location 232", "LOC232" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 233, null, 233, "Location 233", "LOC233" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 234, null, 234, "Location 234", "LOC234" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 235, null, 235, "Location 235", "LOC235" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 236, null, 236, "Location 236", "LOC236" });

            // 237 is mid-run. Its values are 237 for both integer columns, "Location 237" for Name
            // and "LOC237" for ShortName.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 237, null, 237, "Location 237", "LOC237" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 238, null, 238, "Location 238", "LOC238" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 239, null, 239, "Location 239", "LOC239" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 240, null, 240, "Location 240", "LOC240" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 241, null, 241, "Location 241", "LOC241" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 242, null, 242, "Location 242", "LOC242" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 243, null, 243, "Location 243", "LOC243" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 244, null, 244, "Location 244", "LOC244" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 245, null, 245, "Location 245", "LOC245" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 246, null, 246, "Location 246", "LOC246" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 247, null, 247, "Location 247", "LOC247" });

            // 226 follows 247 instead of preceding 227, and 248 comes right after it.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 226, null, 226, "Location 226", "LOC226" });

            // 248 makes 226 to 248 a contiguous block of twenty-three values. 249 is held back
            // until after 299.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 248, null, 248, "Location 248", "LOC248" });

            // 225 is queued ahead of 223, and 224 waits until after the 202 to 222 run.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 225, null, 225, "Location 225", "LOC225" });

            // 223 is the single value queued between 225 and the 202 to 222 run.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 223, null, 223, "Location 223", "LOC223" });

            // Opens the run 202 through 222, twenty-one rows. Together with 201 from the very
            // first row, this brings 201 to 222 into place.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 202, null, 202, "Location 202", "LOC202" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 203, null, 203, "Location 203", "LOC203" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 204, null, 204, "Location 204", "LOC204" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 205, null, 205, "Location 205", "LOC205" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 206, null, 206, "Location 206", "LOC206" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 207, null, 207, "Location 207", "LOC207" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 208, null, 208, "Location 208", "LOC208" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 209, null, 209, "Location 209", "LOC209" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 210, null, 210, "Location 210", "LOC210" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 211, null, 211, "Location 211", "LOC211" });

            // 212 is mid-run, ten rows after 202 and ten before 222.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 212, null, 212, "Location 212", "LOC212" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 213, null, 213, "Location 213", "LOC213" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 214, null, 214, "Location 214", "LOC214" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 215, null, 215, "Location 215", "LOC215" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 216, null, 216, "Location 216", "LOC216" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 217, null, 217, "Location 217", "LOC217" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 218, null, 218, "Location 218", "LOC218" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 219, null, 219, "Location 219", "LOC219" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 220, null, 220, "Location 220", "LOC220" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 221, null, 221, "Location 221", "LOC221" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 222, null, 222, "Location 222", "LOC222" });

            // 224 fills the last gap below 226. Every value from 201 through 248 is now queued.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 224, null, 224, "Location 224", "LOC224" });

            // 299 is queued here between 224 and 249, apart from 298 and 300, which were queued
            // together further up.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 299, null, 299, "Location 299", "LOC299" });

            // 249 follows 299. 250 waits until after the 277 to 297 run and 276, while 251 is
            // next.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 249, null, 249, "Location 249", "LOC249" });

            // 251 comes before 250. Neither row depends on the other, so the order changes nothing
            // in the table.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 251, null, 251, "Location 251", "LOC251" });

            // Opens the run 277 through 297, twenty-one rows. The explicit keys mean a later
            // seeding step that reuses any value between 201 and 999 would collide with these
            // rows, if LegacyLocationId is unique.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 277, null, 277, "Location 277", "LOC277" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 278, null, 278, "Location 278", "LOC278" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 279, null, 279, "Location 279", "LOC279" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 280, null, 280, "Location 280", "LOC280" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 281, null, 281, "Location 281", "LOC281" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 282, null, 282, "Location 282", "LOC282" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 283, null, 283, "Location 283", "LOC283" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 284, null, 284, "Location 284", "LOC284" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 285, null, 285, "Location 285", "LOC285" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 286, null, 286, "Location 286", "LOC286" });

            // 287 is mid-run, ten places after 277 and ten before 297.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 287, null, 287, "Location 287", "LOC287" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 288, null, 288, "Location 288", "LOC288" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 289, null, 289, "Location 289", "LOC289" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 290, null, 290, "Location 290", "LOC290" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 291, null, 291, "Location 291", "LOC291" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 292, null, 292, "Location 292", "LOC292" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 293, null, 293, "Location 293", "LOC293" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 294, null, 294, "Location 294", "LOC294" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 295, null, 295, "Location 295", "LOC295" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 296, null, 296, "Location 296", "LOC296" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 297, null, 297, "Location 297", "LOC297" });

            // 276 follows 297, matching 376 in the 3xx part.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 276, null, 276, "Location 276", "LOC276" });

            // 250 arrives after 251 and 276. From now on 249, 250 and 251 are all queued.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 250, null, 250, "Location 250", "LOC250" });

            // 275 comes before 273, and 274 comes after the 252 to 272 run.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 275, null, 275, "Location 275", "LOC275" });

            // 273 is queued singly before the 252 to 272 run.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 273, null, 273, "Location 273", "LOC273" });

            // Opens the run 252 through 272, twenty-one rows, the last run of the 2xx part. After
            // it, 274 completes 201 to 300.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 252, null, 252, "Location 252", "LOC252" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 253, null, 253, "Location 253", "LOC253" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 254, null, 254, "Location 254", "LOC254" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 255, null, 255, "Location 255", "LOC255" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 256, null, 256, "Location 256", "LOC256" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 257, null, 257, "Location 257", "LOC257" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 258, null, 258, "Location 258", "LOC258" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 259, null, 259, "Location 259", "LOC259" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 260, null, 260, "Location 260", "LOC260" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 261, null, 261, "Location 261", "LOC261" });

            // 262 is the eleventh row of its run; 263 to 272 follow in order.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 262, null, 262, "Location 262", "LOC262" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 263, null, 263, "Location 263", "LOC263" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 264, null, 264, "Location 264", "LOC264" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 265, null, 265, "Location 265", "LOC265" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 266, null, 266, "Location 266", "LOC266" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 267, null, 267, "Location 267", "LOC267" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 268, null, 268, "Location 268", "LOC268" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 269, null, 269, "Location 269", "LOC269" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 270, null, 270, "Location 270", "LOC270" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 271, null, 271, "Location 271", "LOC271" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 272, null, 272, "Location 272", "LOC272" });

            // 274 completes 201 to 300: every value in that hundred, including 298, 299 and 300
            // queued earlier, is now present.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 274, null, 274, "Location 274", "LOC274" });

            // 599 is queued here, apart from 598 and 600, which were queued together further up.
            // The other 5xx values come after 401.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 599, null, 599, "Location 599", "LOC599" });

            // 399 completes 300 to 399, whose other values were queued in the 3xx part. 400 is
            // still to come, after the 5xx rows.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 399, null, 399, "Location 399", "LOC399" });

            // 401 comes just before the 5xx part. The rest of 402 to 499 is queued after it,
            // starting at 427.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 401, null, 401, "Location 401", "LOC401" });

            // Opens the run 527 through 547, twenty-one rows, the start of the 5xx part. 526, 548,
            // 525 and 523 follow singly after it.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 527, null, 527, "Location 527", "LOC527" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 528, null, 528, "Location 528", "LOC528" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 529, null, 529, "Location 529", "LOC529" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 530, null, 530, "Location 530", "LOC530" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 531, null, 531, "Location 531", "LOC531" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 532, null, 532, "Location 532", "LOC532" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 533, null, 533, "Location 533", "LOC533" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 534, null, 534, "Location 534", "LOC534" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 535, null, 535, "Location 535", "LOC535" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 536, null, 536, "Location 536", "LOC536" });

            // 537 is mid-run. Its key and LocationNumber are both 537, and its strings are
            // "Location 537" and "LOC537".
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 537, null, 537, "Location 537", "LOC537" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 538, null, 538, "Location 538", "LOC538" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 539, null, 539, "Location 539", "LOC539" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 540, null, 540, "Location 540", "LOC540" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 541, null, 541, "Location 541", "LOC541" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 542, null, 542, "Location 542", "LOC542" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 543, null, 543, "Location 543", "LOC543" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 544, null, 544, "Location 544", "LOC544" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 545, null, 545, "Location 545", "LOC545" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 546, null, 546, "Location 546", "LOC546" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 547, null, 547, "Location 547", "LOC547" });

            // 526 follows 547 instead of preceding 527, and 548 comes right after it.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 526, null, 526, "Location 526", "LOC526" });

            // 548 makes 526 to 548 a contiguous block of twenty-three values. 549 is held back
            // until after 501.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 548, null, 548, "Location 548", "LOC548" });

            // 525 is queued ahead of 523, and 524 waits until after the 502 to 522 run.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 525, null, 525, "Location 525", "LOC525" });

            // 523 is the single value queued between 525 and the 502 to 522 run.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 523, null, 523, "Location 523", "LOC523" });

            // Opens the run 502 through 522, twenty-one rows. A failure at any of them leaves this
            // migration unrecorded in the history table, so it runs again in full on the next
            // migrate.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 502, null, 502, "Location 502", "LOC502" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 503, null, 503, "Location 503", "LOC503" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 504, null, 504, "Location 504", "LOC504" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 505, null, 505, "Location 505", "LOC505" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 506, null, 506, "Location 506", "LOC506" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 507, null, 507, "Location 507", "LOC507" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 508, null, 508, "Location 508", "LOC508" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 509, null, 509, "Location 509", "LOC509" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 510, null, 510, "Location 510", "LOC510" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 511, null, 511, "Location 511", "LOC511" });

            // 512 is mid-run, ten rows after 502 and ten before 522.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 512, null, 512, "Location 512", "LOC512" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 513, null, 513, "Location 513", "LOC513" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 514, null, 514, "Location 514", "LOC514" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 515, null, 515, "Location 515", "LOC515" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 516, null, 516, "Location 516", "LOC516" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 517, null, 517, "Location 517", "LOC517" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 518, null, 518, "Location 518", "LOC518" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 519, null, 519, "Location 519", "LOC519" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 520, null, 520, "Location 520", "LOC520" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 521, null, 521, "Location 521", "LOC521" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 522, null, 522, "Location 522", "LOC522" });

            // 524 fills the last gap below 526. Every value from 502 through 548 is now queued.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 524, null, 524, "Location 524", "LOC524" });

            // 501 is queued here after 524, separate from the run that starts at 502.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 501, null, 501, "Location 501", "LOC501" });

            // 549 follows 501. 550 waits until after the 577 to 597 run and 576, while 551 is
            // next.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 549, null, 549, "Location 549", "LOC549" });

            // 551 comes before 550, again showing that values are not queued by number.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 551, null, 551, "Location 551", "LOC551" });

            // Opens the run 577 through 597, twenty-one rows. 598 and 599 were queued earlier and
            // 600 earlier still, so this run completes 577 to 600.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 577, null, 577, "Location 577", "LOC577" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 578, null, 578, "Location 578", "LOC578" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 579, null, 579, "Location 579", "LOC579" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 580, null, 580, "Location 580", "LOC580" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 581, null, 581, "Location 581", "LOC581" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 582, null, 582, "Location 582", "LOC582" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 583, null, 583, "Location 583", "LOC583" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 584, null, 584, "Location 584", "LOC584" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 585, null, 585, "Location 585", "LOC585" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 586, null, 586, "Location 586", "LOC586" });

            // 587 is mid-run, ten places after 577. Its Name "Location 587" is twelve characters
            // and its ShortName "LOC587" six, as for every row.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 587, null, 587, "Location 587", "LOC587" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 588, null, 588, "Location 588", "LOC588" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 589, null, 589, "Location 589", "LOC589" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 590, null, 590, "Location 590", "LOC590" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 591, null, 591, "Location 591", "LOC591" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 592, null, 592, "Location 592", "LOC592" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 593, null, 593, "Location 593", "LOC593" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 594, null, 594, "Location 594", "LOC594" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 595, null, 595, "Location 595", "LOC595" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 596, null, 596, "Location 596", "LOC596" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 597, null, 597, "Location 597", "LOC597" });

            // 576 follows 597, matching 276 and 376 in the earlier parts.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 576, null, 576, "Location 576", "LOC576" });

            // 550 arrives after 551 and 576. From now on 549, 550 and 551 are all queued.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 550, null, 550, "Location 550", "LOC550" });

            // 575 comes before 573, and 574 comes after the 552 to 572 run.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 575, null, 575, "Location 575", "LOC575" });

            // 573 is queued singly before the 552 to 572 run.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 573, null, 573, "Location 573", "LOC573" });

            // Opens the run 552 through 572, twenty-one rows, the last run of the 5xx part. After
            // it, 574 completes 501 to 599.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 552, null, 552, "Location 552", "LOC552" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 553, null, 553, "Location 553", "LOC553" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 554, null, 554, "Location 554", "LOC554" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 555, null, 555, "Location 555", "LOC555" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 556, null, 556, "Location 556", "LOC556" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 557, null, 557, "Location 557", "LOC557" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 558, null, 558, "Location 558", "LOC558" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 559, null, 559, "Location 559", "LOC559" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 560, null, 560, "Location 560", "LOC560" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 561, null, 561, "Location 561", "LOC561" });

            // 562 is the eleventh row of its run; 563 to 572 follow in order.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 562, null, 562, "Location 562", "LOC562" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 563, null, 563, "Location 563", "LOC563" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 564, null, 564, "Location 564", "LOC564" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 565, null, 565, "Location 565", "LOC565" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 566, null, 566, "Location 566", "LOC566" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 567, null, 567, "Location 567", "LOC567" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 568, null, 568, "Location 568", "LOC568" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 569, null, 569, "Location 569", "LOC569" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 570, null, 570, "Location 570", "LOC570" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 571, null, 571, "Location 571", "LOC571" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 572, null, 572, "Location 572", "LOC572" });

            // 574 fills the gap between 573 and 575. Every value from 501 through 600 is now
            // queued, and only 500 is left of 500 to 599.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 574, null, 574, "Location 574", "LOC574" });

            // 400 completes 300 to 400 and comes before 500. Both are queued between the 5xx and
            // 4xx parts.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 400, null, 400, "Location 400", "LOC400" });

            // 500 completes 500 to 599. It is queued next to 400 and 498, not with the other 5xx
            // values.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 500, null, 500, "Location 500", "LOC500" });

            // 498 leads into the 4xx part. 499 comes only after the 402 to 422 run and 424.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 498, null, 498, "Location 498", "LOC498" });

            // Opens the run 427 through 447, twenty-one rows, the start of the final 4xx part.
            // 426, 448, 425 and 423 follow singly after it.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 427, null, 427, "Location 427", "LOC427" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 428, null, 428, "Location 428", "LOC428" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 429, null, 429, "Location 429", "LOC429" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 430, null, 430, "Location 430", "LOC430" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 431, null, 431, "Location 431", "LOC431" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 432, null, 432, "Location 432", "LOC432" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 433, null, 433, "Location 433", "LOC433" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 434, null, 434, "Location 434", "LOC434" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 435, null, 435, "Location 435", "LOC435" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 436, null, 436, "Location 436", "LOC436" });

            // 437 is mid-run. Its values are 437 for both integer columns, "Location 437" for Name
            // and "LOC437" for ShortName.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 437, null, 437, "Location 437", "LOC437" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 438, null, 438, "Location 438", "LOC438" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 439, null, 439, "Location 439", "LOC439" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 440, null, 440, "Location 440", "LOC440" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 441, null, 441, "Location 441", "LOC441" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 442, null, 442, "Location 442", "LOC442" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 443, null, 443, "Location 443", "LOC443" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 444, null, 444, "Location 444", "LOC444" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 445, null, 445, "Location 445", "LOC445" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 446, null, 446, "Location 446", "LOC446" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 447, null, 447, "Location 447", "LOC447" });

            // 426 follows 447 instead of preceding 427, and 448 comes right after it.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 426, null, 426, "Location 426", "LOC426" });

            // 448 makes 426 to 448 a contiguous block of twenty-three values. 449 is held back
            // until after 499.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 448, null, 448, "Location 448", "LOC448" });

            // 425 is queued ahead of 423, and 424 waits until after the 402 to 422 run.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 425, null, 425, "Location 425", "LOC425" });

            // 423 is the single value queued between 425 and the 402 to 422 run.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 423, null, 423, "Location 423", "LOC423" });

            // Opens the run 402 through 422, twenty-one rows. 401 was queued just before the 5xx
            // part, so this run continues that hundred from 402.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 402, null, 402, "Location 402", "LOC402" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 403, null, 403, "Location 403", "LOC403" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 404, null, 404, "Location 404", "LOC404" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 405, null, 405, "Location 405", "LOC405" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 406, null, 406, "Location 406", "LOC406" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 407, null, 407, "Location 407", "LOC407" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 408, null, 408, "Location 408", "LOC408" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 409, null, 409, "Location 409", "LOC409" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 410, null, 410, "Location 410", "LOC410" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 411, null, 411, "Location 411", "LOC411" });

            // 412 is mid-run, ten rows after 402 and ten before 422.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 412, null, 412, "Location 412", "LOC412" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 413, null, 413, "Location 413", "LOC413" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 414, null, 414, "Location 414", "LOC414" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 415, null, 415, "Location 415", "LOC415" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 416, null, 416, "Location 416", "LOC416" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 417, null, 417, "Location 417", "LOC417" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 418, null, 418, "Location 418", "LOC418" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 419, null, 419, "Location 419", "LOC419" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 420, null, 420, "Location 420", "LOC420" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 421, null, 421, "Location 421", "LOC421" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 422, null, 422, "Location 422", "LOC422" });

            // 424 fills the last gap below 426. Every value from 400 through 448 is now queued.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 424, null, 424, "Location 424", "LOC424" });

            // 499 is queued here between 424 and 449, apart from 498 and 500, which were queued
            // further up.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 499, null, 499, "Location 499", "LOC499" });

            // 449 follows 499. 450 waits until after the 477 to 497 run and 476, while 451 is
            // next.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 449, null, 449, "Location 449", "LOC449" });

            // 451 comes before 450. Each row still gets exactly the key written in its own values
            // array.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 451, null, 451, "Location 451", "LOC451" });

            // Opens the run 477 through 497, twenty-one rows. With 498 and 499 queued earlier,
            // this run completes 477 to 499.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 477, null, 477, "Location 477", "LOC477" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 478, null, 478, "Location 478", "LOC478" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 479, null, 479, "Location 479", "LOC479" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 480, null, 480, "Location 480", "LOC480" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 481, null, 481, "Location 481", "LOC481" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 482, null, 482, "Location 482", "LOC482" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 483, null, 483, "Location 483", "LOC483" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 484, null, 484, "Location 484", "LOC484" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 485, null, 485, "Location 485", "LOC485" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 486, null, 486, "Location 486", "LOC486" });

            // 487 is mid-run, ten places after 477 and ten before 497.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 487, null, 487, "Location 487", "LOC487" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 488, null, 488, "Location 488", "LOC488" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 489, null, 489, "Location 489", "LOC489" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 490, null, 490, "Location 490", "LOC490" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 491, null, 491, "Location 491", "LOC491" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 492, null, 492, "Location 492", "LOC492" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 493, null, 493, "Location 493", "LOC493" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 494, null, 494, "Location 494", "LOC494" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 495, null, 495, "Location 495", "LOC495" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 496, null, 496, "Location 496", "LOC496" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 497, null, 497, "Location 497", "LOC497" });

            // 476 follows 497, matching 576 and 276 in the earlier parts.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 476, null, 476, "Location 476", "LOC476" });

            // 450 arrives after 451 and 476. From now on 449, 450 and 451 are all queued.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 450, null, 450, "Location 450", "LOC450" });

            // 475 comes before 473, and 474 comes after the 452 to 472 run.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 475, null, 475, "Location 475", "LOC475" });

            // 473 is queued singly before the 452 to 472 run.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 473, null, 473, "Location 473", "LOC473" });

            // Opens the run 452 through 472, twenty-one rows, the last run of Up. After it, only
            // 474 and 999 remain to be queued.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 452, null, 452, "Location 452", "LOC452" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 453, null, 453, "Location 453", "LOC453" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 454, null, 454, "Location 454", "LOC454" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 455, null, 455, "Location 455", "LOC455" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 456, null, 456, "Location 456", "LOC456" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 457, null, 457, "Location 457", "LOC457" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 458, null, 458, "Location 458", "LOC458" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 459, null, 459, "Location 459", "LOC459" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 460, null, 460, "Location 460", "LOC460" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 461, null, 461, "Location 461", "LOC461" });

            // 462 is the eleventh row of its run; 463 to 472 follow in order.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 462, null, 462, "Location 462", "LOC462" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 463, null, 463, "Location 463", "LOC463" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 464, null, 464, "Location 464", "LOC464" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 465, null, 465, "Location 465", "LOC465" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 466, null, 466, "Location 466", "LOC466" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 467, null, 467, "Location 467", "LOC467" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 468, null, 468, "Location 468", "LOC468" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 469, null, 469, "Location 469", "LOC469" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 470, null, 470, "Location 470", "LOC470" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 471, null, 471, "Location 471", "LOC471" });

            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 472, null, 472, "Location 472", "LOC472" });

            // 474 completes 400 to 499. With it, every value from 201 through 998 has been queued
            // once.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 474, null, 474, "Location 474", "LOC474" });

            // 999 is the highest value in the set and the last row queued. After it Up returns,
            // and the migrator runs the 799 queued inserts in this order and then records the
            // migration in its history table.
            migrationBuilder.InsertData(
                table: "LegacyLocations",
                columns: new[] { "LegacyLocationId", "GroupName", "LocationNumber", "Name", "ShortName" },
                values: new object[] { 999, null, 999, "Location 999", "LOC999" });
        }
    }
}
