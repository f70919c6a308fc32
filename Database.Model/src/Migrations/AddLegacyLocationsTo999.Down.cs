/*
 * Reverses a migration by deleting a fixed, contiguous block of rows from the LegacyLocations
 * table, matching each row only on its LegacyLocationId key. Down only records one delete
 * operation per key, for keys 201 through 999 in ascending order, on the MigrationBuilder it is
 * given. EF Core runs that list when the database is moved back below this migration. The builder
 * collects the operations, and the provider turns them into SQL statements after the method
 * returns. The table name, key column name and key values here decide on their own which rows go
 * away.
 */
using Microsoft.EntityFrameworkCore.Migrations;

namespace Database.Model.Migrations {
    public partial class AddLegacyLocationsTo999 : Migration {
        /// <summary>
        /// EF Core calls Down when this migration is reverted, for example when the database is
        /// updated to an earlier migration or a revert script is generated. Migrations are reverted
        /// newest first, so any later migration has already been undone before this runs. The
        /// method reads no data and makes no decisions. Each DeleteData call adds one operation
        /// that targets a single key value, and the operations run in the order they are added
        /// here. The result is that every row whose LegacyLocationId falls in the range 201 to 999
        /// inclusive is removed, which is 999 - 201 + 1 = 799 rows at most.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder) {
            // This is the lower bound of the deleted range. A row with LegacyLocationId 200 or
            // below matches none of the calls in this method and stays in the table after the
            // revert. If the range must start lower, each extra key needs its own call, because
            // nothing here loops or deletes by range.
            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 201);

            // Only the key column goes into each delete's filter, so a row is removed even if its
            // other columns changed after it was inserted. For example, a row with key 202 whose
            // other values were later edited still matches this call and is deleted. The table and
            // column strings must name the table and column as they exist in the database at this
            // point in the revert, because they pass straight into the generated statement.
            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 202);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 203);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 204);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 205);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 206);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 207);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 208);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 209);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 210);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 211);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 212);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 213);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 214);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 215);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 216);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 217);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 218);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 219);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 220);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 221);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 222);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 223);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 224);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 225);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 226);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 227);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 228);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 229);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 230);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 231);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 232);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 233);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 234);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 235);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 236);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 237);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 238);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 239);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 240);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 241);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 242);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 243);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 244);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 245);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 246);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 247);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 248);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 249);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 250);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 251);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 252);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 253);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 254);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 255);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 256);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 257);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 258);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 259);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 260);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 261);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 262);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 263);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 264);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 265);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 266);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 267);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 268);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 269);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 270);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 271);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 272);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 273);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 274);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 275);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 276);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 277);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 278);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 279);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 280);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 281);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 282);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 283);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 284);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 285);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 286);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 287);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 288);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 289);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 290);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 291);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 292);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 293);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 294);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 295);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 296);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 297);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 298);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 299);

            // Key 300 is the 100th delete queued so far. The count of calls up to and including
            // key k is k - 200, so here 300 - 200 = 100. That rule holds only while the sequence
            // stays contiguous, as it does from 201 onward.
            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 300);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 301);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 302);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 303);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 304);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 305);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 306);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 307);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 308);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 309);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 310);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 311);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 312);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 313);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 314);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 315);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 316);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 317);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 318);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 319);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 320);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 321);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 322);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 323);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 324);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 325);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 326);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 327);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 328);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 329);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 330);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 331);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 332);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 333);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 334);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 335);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 336);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 337);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 338);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 339);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 340);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 341);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 342);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 343);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 344);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 345);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 346);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 347);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 348);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 349);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 350);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 351);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 352);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 353);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 354);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 355);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 356);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 357);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 358);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 359);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 360);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 361);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 362);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 363);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 364);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 365);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 366);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 367);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 368);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 369);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 370);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 371);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 372);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 373);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 374);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 375);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 376);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 377);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 378);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 379);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 380);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 381);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 382);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 383);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 384);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 385);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 386);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 387);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 388);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 389);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 390);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 391);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 392);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 393);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 394);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 395);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 396);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 397);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 398);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 399);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 400);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 401);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 402);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 403);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 404);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 405);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 406);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 407);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 408);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 409);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 410);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 411);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 412);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 413);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 414);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 415);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 416);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 417);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 418);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 419);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 420);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 421);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 422);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 423);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 424);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 425);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 426);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 427);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 428);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 429);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 430);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 431);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 432);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 433);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 434);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 435);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 436);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 437);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 438);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 439);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 440);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 441);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 442);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 443);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 444);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 445);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 446);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 447);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 448);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 449);

            // Each key appears exactly once in this method, so no row is targeted twice. The list
            // itself is the whole definition of which rows are removed. If this single call for
            // key 450 were taken out, the row with LegacyLocationId 450 would survive the revert
            // while its neighbours 449 and 451 are still deleted.
            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 450);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 451);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 452);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 453);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 454);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 455);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 456);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 457);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 458);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 459);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 460);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 461);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 462);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 463);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 464);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 465);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 466);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 467);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 468);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 469);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 470);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 471);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 472);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 473);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 474);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 475);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 476);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 477);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 478);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 479);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 480);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 481);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 482);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 483);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 484);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 485);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 486);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 487);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 488);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 489);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 490);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 491);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 492);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 493);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 494);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 495);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 496);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 497);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 498);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 499);

            // Key 500 is the 300th queued delete (500 - 200 = 300), and 499 calls remain after it
            // up to key 999.
            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 500);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 501);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 502);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 503);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 504);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 505);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 506);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 507);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 508);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 509);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 510);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 511);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 512);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 513);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 514);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 515);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 516);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 517);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 518);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 519);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 520);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 521);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 522);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 523);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 524);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 525);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 526);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 527);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 528);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 529);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 530);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 531);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 532);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 533);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 534);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 535);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 536);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 537);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 538);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 539);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 540);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 541);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 542);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 543);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 544);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 545);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 546);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 547);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 548);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 549);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 550);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 551);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 552);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 553);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 554);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 555);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 556);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 557);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 558);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 559);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 560);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 561);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 562);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 563);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 564);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 565);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 566);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 567);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 568);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 569);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 570);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 571);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 572);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 573);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 574);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 575);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 576);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 577);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 578);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 579);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 580);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 581);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 582);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 583);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 584);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 585);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 586);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 587);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 588);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 589);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 590);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 591);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 592);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 593);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 594);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 595);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 596);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 597);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 598);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 599);

            // Key 600 sits at the midpoint of the range. Halfway between 201 and 999 is (201 +
            // 999) / 2 = 600. This call is the 400th of 799, so 399 deletes follow it.
            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 600);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 601);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 602);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 603);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 604);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 605);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 606);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 607);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 608);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 609);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 610);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 611);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 612);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 613);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 614);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 615);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 616);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 617);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 618);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 619);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 620);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 621);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 622);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 623);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 624);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 625);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 626);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 627);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 628);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 629);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 630);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 631);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 632);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 633);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 634);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 635);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 636);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 637);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 638);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 639);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 640);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 641);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 642);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 643);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 644);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 645);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 646);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 647);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 648);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 649);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 650);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 651);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 652);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 653);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 654);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 655);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 656);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 657);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 658);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 659);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 660);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 661);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 662);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 663);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 664);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 665);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 666);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 667);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 668);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 669);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 670);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 671);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 672);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 673);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 674);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 675);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 676);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 677);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 678);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 679);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 680);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 681);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 682);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 683);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 684);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 685);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 686);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 687);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 688);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 689);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 690);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 691);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 692);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 693);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 694);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 695);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 696);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 697);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 698);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 699);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 700);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 701);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 702);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 703);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 704);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 705);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 706);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 707);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 708);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 709);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 710);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 711);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 712);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 713);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 714);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 715);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 716);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 717);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 718);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 719);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 720);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 721);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 722);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 723);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 724);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 725);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 726);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 727);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 728);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 729);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 730);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 731);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 732);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 733);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 734);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 735);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 736);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 737);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 738);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 739);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 740);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 741);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 742);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 743);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 744);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 745);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 746);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 747);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 748);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 749);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 750);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 751);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 752);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 753);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 754);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 755);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 756);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 757);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 758);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 759);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 760);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 761);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 762);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 763);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 764);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 765);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 766);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 767);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 768);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 769);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 770);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 771);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 772);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 773);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 774);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 775);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 776);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 777);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 778);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 779);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 780);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 781);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 782);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 783);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 784);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 785);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 786);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 787);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 788);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 789);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 790);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 791);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 792);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 793);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 794);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 795);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 796);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 797);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 798);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 799);

            // Key 800 is the 600th queued delete (800 - 200 = 600), leaving 199 calls through key
            // 999.
            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 800);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 801);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 802);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 803);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 804);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 805);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 806);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 807);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 808);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 809);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 810);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 811);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 812);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 813);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 814);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 815);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 816);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 817);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 818);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 819);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 820);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 821);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 822);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 823);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 824);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 825);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 826);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 827);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 828);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 829);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 830);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 831);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 832);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 833);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 834);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 835);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 836);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 837);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 838);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 839);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 840);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 841);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 842);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 843);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 844);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 845);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 846);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 847);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 848);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 849);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 850);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 851);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 852);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 853);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 854);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 855);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 856);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 857);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 858);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 859);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 860);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 861);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 862);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 863);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 864);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 865);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 866);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 867);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 868);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 869);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 870);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 871);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 872);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 873);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 874);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 875);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 876);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 877);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 878);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 879);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 880);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 881);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 882);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 883);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 884);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 885);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 886);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 887);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 888);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 889);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 890);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 891);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 892);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 893);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 894);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 895);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 896);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 897);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 898);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 899);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 900);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 901);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 902);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 903);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 904);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 905);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 906);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 907);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 908);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 909);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 910);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 911);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 912);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 913);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 914);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 915);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 916);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 917);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 918);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 919);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 920);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 921);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 922);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 923);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 924);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 925);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 926);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 927);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 928);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 929);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 930);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 931);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 932);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 933);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 934);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 935);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 936);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 937);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 938);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 939);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 940);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 941);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 942);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 943);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 944);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 945);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 946);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 947);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 948);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 949);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 950);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 951);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 952);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 953);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 954);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 955);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 956);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 957);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 958);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 959);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 960);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 961);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 962);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 963);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 964);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 965);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 966);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 967);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 968);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 969);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 970);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 971);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 972);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 973);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 974);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 975);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 976);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 977);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 978);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 979);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 980);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 981);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 982);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 983);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 984);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 985);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 986);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 987);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 988);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 989);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 990);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 991);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 992);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 993);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 994);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 995);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 996);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 997);

            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 998);

            // This is the upper bound and the 799th and last delete (999 - 200 = 799). A row with
            // LegacyLocationId 1000 or above matches no call here and is left in place after the
            // revert.
            migrationBuilder.DeleteData(
                table: "LegacyLocations",
                keyColumn: "LegacyLocationId",
                keyValue: 999);
        }
    }
}
