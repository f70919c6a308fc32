using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Database.Model.Migrations
{
    public partial class AddParticleSizeField : Migration
    {
        /// <summary>
        /// Step order matters: ParticleSize must be filled before the first delete groups by it,
        /// and the keep-latest rule treats the highest SampleValueId as the latest reading.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Nullable because the Label conversion below leaves a row null when its Label has no
            // numeric size; both deletes rely on that.
            migrationBuilder.AddColumn<double>(
                name: "ParticleSize",
                table: "SampleValues",
                nullable: true);

            // convert sample value label to particle size (remove the L from the label)
            migrationBuilder.Sql(@"update SampleValues set ParticleSize = nullif(cast(replace(Label, 'L', '') as real), 0)");

            // remove earlier instances of particle size measurements when there are later
            // measurements with same time & particle size (older data allowed a change of
            // status, latest data uses single measurement)
            migrationBuilder.Sql(@"delete from SampleValues
                where ParticleSize is not null
                and SampleValueId not in
	                (select max(SampleValueId)
	                from SampleValues
	                where ParticleSize is not null
	                group by SampleId, ParticleSize)");

            // remove earlier instances of measurements when there are later measurements
            // with same time & label (older data allowed a change of status, latest data
            // uses single measurement)
            migrationBuilder.Sql(@"delete from SampleValues
                where SampleValueId not in
                    (select max(SampleValueId)
                    from SampleValues
                    group by SampleId, Label)");
        }

        /// <summary>
        /// Leaves the remaining SampleValues rows in place; only the added field goes.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Undoes only the column; rows deleted by Up are not restored.
            migrationBuilder.DropColumn(
                name: "ParticleSize",
                table: "SampleValues");

        }
    }
}
