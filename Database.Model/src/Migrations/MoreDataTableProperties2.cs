/*
 * Adds a nullable integer column DataRollingTimeRangeInSeconds to the DataTables table, and drops
 * it again on rollback.
 */
using Microsoft.EntityFrameworkCore.Migrations;

namespace Database.Model.Migrations
{
    public partial class MoreDataTableProperties2 : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Nullable, so existing rows get null and need no default value.
            migrationBuilder.AddColumn<int>(
                name: "DataRollingTimeRangeInSeconds",
                table: "DataTables",
                nullable: true);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Any values stored in this column are lost.
            migrationBuilder.DropColumn(
                name: "DataRollingTimeRangeInSeconds",
                table: "DataTables");
        }
    }
}
