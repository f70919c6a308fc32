/*
 * Gives this partial Entity Framework Core migration class an explicit public parameterless
 * constructor.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Database.Model.Migrations
{
    public partial class AddLegacyLocationsTo999 : Migration
    {
        /// <summary>
        /// The empty body does no setup of its own beyond the implicit Migration base constructor
        /// call.
        /// </summary>
        public AddLegacyLocationsTo999()
        {
        }
    }
}
