using System;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Database.Model.Migrations
{
    /// <summary>
    /// Saved data tables and the first form of saved graphs. MoreDataTableProperties adds the
    /// filter columns to DataTables; AddGraphs later drops and recreates Graphs.
    /// </summary>
    public partial class AddDataTables : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.CreateTable(
                name: "DataTables",
                columns: table => new
                {
                    DataTableId = table.Column<int>(nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    CreatedByUsername = table.Column<string>(nullable: true),
                    CreatedOn = table.Column<DateTime>(nullable: false),
                    Name = table.Column<string>(nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_DataTables", x => x.DataTableId);
                });

            migrationBuilder.CreateTable(
                name: "Graphs",
                columns: table => new
                {
                    GraphId = table.Column<int>(nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    ChannelsCsv = table.Column<string>(nullable: true),
                    ControlLineAlarmHigh = table.Column<double>(nullable: true),
                    ControlLineAlarmLow = table.Column<double>(nullable: true),
                    ControlLineTarget = table.Column<double>(nullable: true),
                    ControlLineWarningHigh = table.Column<double>(nullable: true),
                    ControlLineWarningLow = table.Column<double>(nullable: true),
                    CreatedByUsername = table.Column<string>(nullable: true),
                    CreatedOn = table.Column<DateTime>(nullable: false),
                    DataEndDate = table.Column<DateTime>(nullable: true),
                    DataRollingTimeRangeInSeconds = table.Column<int>(nullable: true),
                    DataSamplingAggregateFunction = table.Column<string>(nullable: true),
                    DataStartDate = table.Column<DateTime>(nullable: true),
                    DisplayUnits = table.Column<string>(nullable: true),
                    GroupInstruments = table.Column<bool>(nullable: false),
                    GroupLocations = table.Column<bool>(nullable: false),
                    InstrumentsCsv = table.Column<string>(nullable: true),
                    Name = table.Column<string>(nullable: true),
                    SampleGroupsCsv = table.Column<string>(nullable: true),
                    SampleLocationsCsv = table.Column<string>(nullable: true),
                    UseDataSampling = table.Column<bool>(nullable: false),
                    UseLogarithmicVerticalAxis = table.Column<bool>(nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Graphs", x => x.GraphId);
                });

            migrationBuilder.CreateIndex(
                name: "IX_DataTables_CreatedOn",
                table: "DataTables",
                column: "CreatedOn");

            migrationBuilder.CreateIndex(
                name: "IX_Graphs_CreatedOn",
                table: "Graphs",
                column: "CreatedOn");
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropTable(
                name: "DataTables");

            migrationBuilder.DropTable(
                name: "Graphs");
        }
    }
}
