using System;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Database.Model.Migrations
{
    /// <summary>
    /// The first schema: users, instruments, their audit log, samples and sample values. Every
    /// later migration builds on these tables, so it must sort before AddSettings.
    /// </summary>
    public partial class InitialCreate : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.CreateTable(
                name: "Instruments",
                columns: table => new
                {
                    InstrumentId = table.Column<int>(nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    MACAddress = table.Column<string>(nullable: true),
                    Name = table.Column<string>(nullable: true),
                    SerialNumber = table.Column<string>(nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Instruments", x => x.InstrumentId);
                });

            migrationBuilder.CreateTable(
                name: "Users",
                columns: table => new
                {
                    Username = table.Column<string>(maxLength: 25, nullable: false),
                    AccountType = table.Column<string>(nullable: true),
                    CreatedOn = table.Column<DateTime>(nullable: false),
                    Email = table.Column<string>(nullable: true),
                    FirstName = table.Column<string>(nullable: true),
                    HashedPassword = table.Column<string>(nullable: true),
                    HashedPasswordSalt = table.Column<string>(nullable: true),
                    LastLogin = table.Column<DateTime>(nullable: false),
                    LastName = table.Column<string>(nullable: true),
                    Level = table.Column<int>(nullable: false),
                    Roles = table.Column<string>(nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Users", x => x.Username);
                });

            migrationBuilder.CreateTable(
                name: "AuditLogs",
                columns: table => new
                {
                    AuditLogId = table.Column<int>(nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    After = table.Column<string>(nullable: true),
                    Before = table.Column<string>(nullable: true),
                    ConfigFileName = table.Column<string>(nullable: true),
                    CreatedOn = table.Column<DateTime>(nullable: false),
                    Identifier = table.Column<string>(nullable: true),
                    InstrumentId = table.Column<int>(nullable: true),
                    IsCollectionModified = table.Column<bool>(nullable: false),
                    PropertyName = table.Column<string>(nullable: true),
                    Username = table.Column<string>(nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AuditLogs", x => x.AuditLogId);
                    table.ForeignKey(
                        name: "FK_AuditLogs_Instruments_InstrumentId",
                        column: x => x.InstrumentId,
                        principalTable: "Instruments",
                        principalColumn: "InstrumentId",
                        onDelete: ReferentialAction.Restrict);
                });

            migrationBuilder.CreateTable(
                name: "Samples",
                columns: table => new
                {
                    SampleId = table.Column<int>(nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    CertificationName = table.Column<string>(nullable: true),
                    GroupName = table.Column<string>(nullable: true),
                    InstrumentId = table.Column<int>(nullable: false),
                    IsFaultFlow = table.Column<int>(nullable: false),
                    IsFaultLaser = table.Column<int>(nullable: false),
                    IsFaultService = table.Column<int>(nullable: false),
                    LocationName = table.Column<string>(nullable: true),
                    PresetName = table.Column<string>(nullable: true),
                    RecipeName = table.Column<string>(nullable: true),
                    SampleTimeSeconds = table.Column<int>(nullable: false),
                    Tag = table.Column<string>(nullable: true),
                    Timestamp = table.Column<DateTime>(nullable: false),
                    UserName = table.Column<string>(nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Samples", x => x.SampleId);
                    table.ForeignKey(
                        name: "FK_Samples_Instruments_InstrumentId",
                        column: x => x.InstrumentId,
                        principalTable: "Instruments",
                        principalColumn: "InstrumentId",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "SampleValues",
                columns: table => new
                {
                    SampleValueId = table.Column<int>(nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    Data = table.Column<double>(nullable: true),
                    IsAlarm = table.Column<bool>(nullable: false),
                    IsValid = table.Column<bool>(nullable: false),
                    IsWarning = table.Column<bool>(nullable: false),
                    Label = table.Column<string>(nullable: true),
                    SampleId = table.Column<int>(nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_SampleValues", x => x.SampleValueId);
                    table.ForeignKey(
                        name: "FK_SampleValues_Samples_SampleId",
                        column: x => x.SampleId,
                        principalTable: "Samples",
                        principalColumn: "SampleId",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateIndex(
                name: "IX_AuditLogs_After",
                table: "AuditLogs",
                column: "After");

            migrationBuilder.CreateIndex(
                name: "IX_AuditLogs_Before",
                table: "AuditLogs",
                column: "Before");

            migrationBuilder.CreateIndex(
                name: "IX_AuditLogs_ConfigFileName",
                table: "AuditLogs",
                column: "ConfigFileName");

            migrationBuilder.CreateIndex(
                name: "IX_AuditLogs_CreatedOn",
                table: "AuditLogs",
                column: "CreatedOn");

            migrationBuilder.CreateIndex(
                name: "IX_AuditLogs_Identifier",
                table: "AuditLogs",
                column: "Identifier");

            migrationBuilder.CreateIndex(
                name: "IX_AuditLogs_InstrumentId",
                table: "AuditLogs",
                column: "InstrumentId");

            migrationBuilder.CreateIndex(
                name: "IX_AuditLogs_IsCollectionModified",
                table: "AuditLogs",
                column: "IsCollectionModified");

            migrationBuilder.CreateIndex(
                name: "IX_AuditLogs_PropertyName",
                table: "AuditLogs",
                column: "PropertyName");

            migrationBuilder.CreateIndex(
                name: "IX_AuditLogs_Username",
                table: "AuditLogs",
                column: "Username");

            migrationBuilder.CreateIndex(
                name: "IX_Instruments_MACAddress",
                table: "Instruments",
                column: "MACAddress");

            migrationBuilder.CreateIndex(
                name: "IX_Instruments_Name",
                table: "Instruments",
                column: "Name");

            migrationBuilder.CreateIndex(
                name: "IX_Instruments_SerialNumber",
                table: "Instruments",
                column: "SerialNumber",
                unique: true);

            migrationBuilder.CreateIndex(
                name: "IX_Samples_CertificationName",
                table: "Samples",
                column: "CertificationName");

            migrationBuilder.CreateIndex(
                name: "IX_Samples_GroupName",
                table: "Samples",
                column: "GroupName");

            migrationBuilder.CreateIndex(
                name: "IX_Samples_IsFaultFlow",
                table: "Samples",
                column: "IsFaultFlow");

            migrationBuilder.CreateIndex(
                name: "IX_Samples_IsFaultLaser",
                table: "Samples",
                column: "IsFaultLaser");

            migrationBuilder.CreateIndex(
                name: "IX_Samples_IsFaultService",
                table: "Samples",
                column: "IsFaultService");

            migrationBuilder.CreateIndex(
                name: "IX_Samples_LocationName",
                table: "Samples",
                column: "LocationName");

            migrationBuilder.CreateIndex(
                name: "IX_Samples_PresetName",
                table: "Samples",
                column: "PresetName");

            migrationBuilder.CreateIndex(
                name: "IX_Samples_RecipeName",
                table: "Samples",
                column: "RecipeName");

            migrationBuilder.CreateIndex(
                name: "IX_Samples_SampleTimeSeconds",
                table: "Samples",
                column: "SampleTimeSeconds");

            migrationBuilder.CreateIndex(
                name: "IX_Samples_Tag",
                table: "Samples",
                column: "Tag");

            migrationBuilder.CreateIndex(
                name: "IX_Samples_Timestamp",
                table: "Samples",
                column: "Timestamp");

            migrationBuilder.CreateIndex(
                name: "IX_Samples_UserName",
                table: "Samples",
                column: "UserName");

            // SampleLocationIndex later makes this index non-unique and adds LocationName to the
            // unique one.
            migrationBuilder.CreateIndex(
                name: "IX_Samples_InstrumentId_Timestamp",
                table: "Samples",
                columns: new[] { "InstrumentId", "Timestamp" },
                unique: true);

            migrationBuilder.CreateIndex(
                name: "IX_SampleValues_Data",
                table: "SampleValues",
                column: "Data");

            migrationBuilder.CreateIndex(
                name: "IX_SampleValues_IsAlarm",
                table: "SampleValues",
                column: "IsAlarm");

            migrationBuilder.CreateIndex(
                name: "IX_SampleValues_IsValid",
                table: "SampleValues",
                column: "IsValid");

            migrationBuilder.CreateIndex(
                name: "IX_SampleValues_IsWarning",
                table: "SampleValues",
                column: "IsWarning");

            migrationBuilder.CreateIndex(
                name: "IX_SampleValues_Label",
                table: "SampleValues",
                column: "Label");

            migrationBuilder.CreateIndex(
                name: "IX_SampleValues_SampleId_Label",
                table: "SampleValues",
                columns: new[] { "SampleId", "Label" });
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropTable(
                name: "AuditLogs");

            migrationBuilder.DropTable(
                name: "SampleValues");

            migrationBuilder.DropTable(
                name: "Users");

            migrationBuilder.DropTable(
                name: "Samples");

            migrationBuilder.DropTable(
                name: "Instruments");
        }
    }
}
