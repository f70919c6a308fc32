using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Database.Model.Migrations
{
    public partial class FormatInstrumentSerialNumber2 : Migration
    {
        /// <summary>
        /// The zero run is 9 characters long, so "12345" becomes "000012345". Null serial numbers
        /// fail the length test and stay unchanged.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Update all serial numbers less than 9 characters long:
            //  - use 0 padding to pad the start of the serial number to 9 characters
            //  - query available serial numbers to find one that isn't already used (which results in the modification to the database being rejected)            
            migrationBuilder.Sql(@"update Instruments
                set SerialNumber = substr(replace(hex(zeroblob(9)), '00', '0'), 1, 9 - length(SerialNumber)) || SerialNumber
                where length(SerialNumber) < 9 and
                not exists (select InstrumentId from Instruments innerInstruments where innerInstruments.SerialNumber = substr(replace(hex(zeroblob(9)), '00', '0'), 1, 9 - length(Instruments.SerialNumber)) || Instruments.SerialNumber)", false);
        }

        /// <summary>
        /// Rolling back leaves padded serial numbers as they are.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
        }
    }
}
