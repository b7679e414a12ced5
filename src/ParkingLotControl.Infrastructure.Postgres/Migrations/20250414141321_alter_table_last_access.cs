/*
 * Renames one column of the last_entry_access table to last_access, the snake_case name the target
 * model maps the LastAccess property to; Down renames it back.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;
using ParkingLotControl.Infrastructure.Postgres;

#nullable disable

namespace ParkingLotControl.Infrastructure.Postgres.Migrations
{
    /// <inheritdoc />
    public partial class alter_table_last_access : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Only the name changes; the column's type and stored rows stay as they are.
            migrationBuilder.RenameColumn(
                name: "LastAccess",
                table: "last_entry_access",
                newName: "last_access");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The case of the name matters here: Postgres treats "LastAccess" and last_access as
            // different identifiers.
            migrationBuilder.RenameColumn(
                name: "last_access",
                table: "last_entry_access",
                newName: "LastAccess");
        }
    }
}
