/*
 * Adds a required AccountLockedOn date column to Users on upgrade and drops it on rollback.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Database.Model.Migrations
{
    public partial class AddAccountLockedOn : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Because the column is non-nullable, existing rows are filled with DateTime.MinValue,
            // midnight on 1 January of year 1.
            migrationBuilder.AddColumn<DateTime>(
                name: "AccountLockedOn",
                table: "Users",
                nullable: false,
                defaultValue: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Any stored lock times are lost.
            migrationBuilder.DropColumn(
                name: "AccountLockedOn",
                table: "Users");
        }
    }
}
