using Microsoft.EntityFrameworkCore.Migrations;

namespace Database.Model.Migrations
{
    /// <summary>
    /// Name/value tags of a sample. Deleting a sample deletes its tags.
    /// </summary>
    public partial class AddSampleDataTags : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.CreateTable(
                name: "SampleDataTags",
                columns: table => new
                {
                    SampleDataTagId = table.Column<int>(nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    Name = table.Column<string>(nullable: true),
                    SampleId = table.Column<int>(nullable: false),
                    Value = table.Column<string>(nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_SampleDataTags", x => x.SampleDataTagId);
                    table.ForeignKey(
                        name: "FK_SampleDataTags_Samples_SampleId",
                        column: x => x.SampleId,
                        principalTable: "Samples",
                        principalColumn: "SampleId",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateIndex(
                name: "IX_SampleDataTags_Name",
                table: "SampleDataTags",
                column: "Name");

            migrationBuilder.CreateIndex(
                name: "IX_SampleDataTags_SampleId",
                table: "SampleDataTags",
                column: "SampleId");

            migrationBuilder.CreateIndex(
                name: "IX_SampleDataTags_Value",
                table: "SampleDataTags",
                column: "Value");

            migrationBuilder.CreateIndex(
                name: "IX_SampleDataTags_SampleId_Name",
                table: "SampleDataTags",
                columns: new[] { "SampleId", "Name" });

            migrationBuilder.CreateIndex(
                name: "IX_SampleDataTags_SampleId_Name_Value",
                table: "SampleDataTags",
                columns: new[] { "SampleId", "Name", "Value" });
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropTable(
                name: "SampleDataTags");
        }
    }
}
