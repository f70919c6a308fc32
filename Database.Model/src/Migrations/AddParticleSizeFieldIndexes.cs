/*
 * Adds three indexes to the SampleValues table, on ParticleSize alone, on SampleId with
 * ParticleSize, and on SampleId, ParticleSize and IsValid, and Down drops the same three by name.
 */
using Microsoft.EntityFrameworkCore.Migrations;

namespace Database.Model.Migrations
{
    public partial class AddParticleSizeFieldIndexes : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.CreateIndex(
                name: "IX_SampleValues_ParticleSize",
                table: "SampleValues",
                column: "ParticleSize");

            // SampleId leads this composite key, so the index can serve queries filtered by
            // SampleId alone or by SampleId and ParticleSize together.
            migrationBuilder.CreateIndex(
                name: "IX_SampleValues_SampleId_ParticleSize",
                table: "SampleValues",
                columns: new[] { "SampleId", "ParticleSize" });

            migrationBuilder.CreateIndex(
                name: "IX_SampleValues_SampleId_ParticleSize_IsValid",
                table: "SampleValues",
                columns: new[] { "SampleId", "ParticleSize", "IsValid" });
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Each dropped name must match the one Up created, because DropIndex finds the index
            // by name and table.
            migrationBuilder.DropIndex(
                name: "IX_SampleValues_ParticleSize",
                table: "SampleValues");

            migrationBuilder.DropIndex(
                name: "IX_SampleValues_SampleId_ParticleSize",
                table: "SampleValues");

            migrationBuilder.DropIndex(
                name: "IX_SampleValues_SampleId_ParticleSize_IsValid",
                table: "SampleValues");
        }
    }
}
