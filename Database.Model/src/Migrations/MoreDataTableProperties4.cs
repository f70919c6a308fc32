using Microsoft.EntityFrameworkCore.Migrations;

namespace Database.Model.Migrations
{
    /// <summary>
    /// A way to rename DataTables.Unit to DataTables.UnitsCsv.
    /// </summary>
    /// <seealso cref="Microsoft.EntityFrameworkCore.Migrations.Migration" />
    public partial class MoreDataTableProperties4 : Migration
    {
        /// <summary>
        /// Builds the upgrade steps for this update.
        /// </summary>
        /// <param name="migrationBuilder">The migration builder.</param>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // RenameColumn keeps the stored per-view values; dropping and re-adding the column
            // would lose them. The target model in the designer file already lists UnitsCsv, so
            // the two must agree.
            migrationBuilder.RenameColumn(
                name: "Unit",
                table: "DataTables",
                newName: "UnitsCsv");
        }

        /// <summary>
        /// Builds the downgrade steps for this update.
        /// </summary>
        /// <param name="migrationBuilder">The migration builder.</param>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Exact inverse of Up, so rolling back restores the old column name with its data
            // intact.
            migrationBuilder.RenameColumn(
                name: "UnitsCsv",
                table: "DataTables",
                newName: "Unit");
        }
    }
}
