/*
 * Sets ParticleSizesCsv to null on every DataTables row, and Down is empty, so rolling back leaves
 * those values null.
 */
using Microsoft.EntityFrameworkCore.Migrations;

namespace Database.Model.Migrations
{
    public partial class ClearDataTableParticleSizesCsv : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.Sql("update DataTables set ParticleSizesCsv = null");
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
        }
    }
}
