/*
 * Builds the initial PostgreSQL schema in a single Up step. It creates nine tables, each with a
 * serial integer id and a uuid identifier_id, plus their foreign keys and the indexes on those
 * keys. Tables are created in dependency order, so every table referenced by a foreign key exists
 * before the table that references it. Every foreign key cascades on delete: removing an account
 * removes its people, vehicles, parking lots, accesses and last entry rows, and through people and
 * vehicles their drivers and schedulings. Column names here are the ones the grouping models map
 * to.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;

#nullable disable

namespace ParkingLotControl.Infrastructure.Postgres.Migrations
{
    /// <summary>
    /// Cria as tabelas que as migrações seguintes renomeiam (access, last_entry_access."LastAccess"),
    /// junto com o que os modelos seguintes pedem e nenhuma migração cria: webhook e last_entry_access.limit_time.
    /// </summary>
    [DbContext(typeof(DatabaseContext))]
    [Migration("20250410120000_create_tables")]
    public class create_tables : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // account comes first because every account_id below points at it. The SerialColumn
            // strategy fills id from a PostgreSQL sequence. active defaults to true in the
            // database, while identifier_id has no default and must come from the insert.
            migrationBuilder.CreateTable(
                name: "account",
                columns: table => new
                {
                    id = table.Column<int>(type: "integer", nullable: false)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.SerialColumn),
                    active = table.Column<bool>(type: "boolean", nullable: false, defaultValue: true),
                    identifier_id = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_account", x => x.id);
                });

            // webhook has no foreign key, so deleting an account leaves webhooks in place. Token
            // and HeaderField keep the names EF gives properties that WebhookGroupingModel leaves
            // unmapped; the other columns use the snake_case names it configures.
            migrationBuilder.CreateTable(
                name: "webhook",
                columns: table => new
                {
                    id = table.Column<int>(type: "integer", nullable: false)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.SerialColumn),
                    identifier_id = table.Column<Guid>(type: "uuid", nullable: false),
                    url = table.Column<string>(type: "text", nullable: false),
                    Token = table.Column<string>(type: "text", nullable: true),
                    query_attribute = table.Column<string>(type: "text", nullable: true),
                    header_value = table.Column<string>(type: "text", nullable: true),
                    HeaderField = table.Column<string>(type: "text", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("webhook_pkey", x => x.id);
                });

            // parking_lot_used defaults to 0 in the database, so a lot inserted without it starts
            // at zero. parking_lot_type is stored as smallint, and limit_time is required.
            migrationBuilder.CreateTable(
                name: "parking_lot",
                columns: table => new
                {
                    id = table.Column<int>(type: "integer", nullable: false)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.SerialColumn),
                    identifier_id = table.Column<Guid>(type: "uuid", nullable: false),
                    account_id = table.Column<int>(type: "integer", nullable: false),
                    total_parking_lot = table.Column<int>(type: "integer", nullable: false),
                    parking_lot_used = table.Column<int>(type: "integer", nullable: false, defaultValue: 0),
                    parking_lot_type = table.Column<short>(type: "smallint", nullable: false),
                    limit_time = table.Column<int>(type: "integer", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("parking_lot_pkey", x => x.id);
                    // An account may have one lot of each type. Inserting a second lot with the
                    // same account_id and parking_lot_type fails with a unique violation.
                    table.UniqueConstraint("parking_lot_account_id_parking_lot_type_ukey", x => new { x.account_id, x.parking_lot_type });
                    // Deleting an account deletes its lots, and through the cascades on
                    // parking_lot_id their schedulings and last entry rows.
                    table.ForeignKey("parking_lot_account_id_fkey", x => x.account_id, "account", "id", onDelete: ReferentialAction.Cascade);
                });

            // name is limited to 400 characters, the same limit PersonGroupingModel sets with
            // HasMaxLength.
            migrationBuilder.CreateTable(
                name: "person",
                columns: table => new
                {
                    id = table.Column<int>(type: "integer", nullable: false)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.SerialColumn),
                    identifier_id = table.Column<Guid>(type: "uuid", nullable: false),
                    account_id = table.Column<int>(type: "integer", nullable: false),
                    name = table.Column<string>(type: "character varying(400)", maxLength: 400, nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("person_pkey", x => x.id);
                    // Deleting an account deletes its people, and through driver and access their
                    // dependent rows.
                    table.ForeignKey("person_account_id_fkey", x => x.account_id, "account", "id", onDelete: ReferentialAction.Cascade);
                });

            // plate holds up to 15 characters, matching VehicleGroupingModel.
            migrationBuilder.CreateTable(
                name: "vehicle",
                columns: table => new
                {
                    id = table.Column<int>(type: "integer", nullable: false)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.SerialColumn),
                    identifier_id = table.Column<Guid>(type: "uuid", nullable: false),
                    account_id = table.Column<int>(type: "integer", nullable: false),
                    plate = table.Column<string>(type: "character varying(15)", maxLength: 15, nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("vehicle_pkey", x => x.id);
                    // Plates are unique per account, not across accounts. Two accounts may each
                    // hold the same plate, but one account cannot hold it twice.
                    table.UniqueConstraint("vehicle_account_id_plate_ukey", x => new { x.account_id, x.plate });
                    // Deleting an account deletes its vehicles, and through them their drivers,
                    // accesses and schedulings.
                    table.ForeignKey("vehicle_account_id_fkey", x => x.account_id, "account", "id", onDelete: ReferentialAction.Cascade);
                });

            // driver joins one person to one vehicle. It is created after person and vehicle
            // because both of its foreign keys point at them.
            migrationBuilder.CreateTable(
                name: "driver",
                columns: table => new
                {
                    id = table.Column<int>(type: "integer", nullable: false)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.SerialColumn),
                    identifier_id = table.Column<Guid>(type: "uuid", nullable: false),
                    vehicle_id = table.Column<int>(type: "integer", nullable: false),
                    person_id = table.Column<int>(type: "integer", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("driver_pkey", x => x.id);
                    // Deleting a person or a vehicle deletes its driver rows, which in turn
                    // removes their schedulings and last entry rows.
                    table.ForeignKey("driver_person_id_fkey", x => x.person_id, "person", "id", onDelete: ReferentialAction.Cascade);
                    table.ForeignKey("driver_vehicle_id_fkey", x => x.vehicle_id, "vehicle", "id", onDelete: ReferentialAction.Cascade);
                });

            // access references account, person and vehicle directly rather than a driver row.
            // date is a timestamp with time zone, and access_type is stored as integer.
            migrationBuilder.CreateTable(
                name: "access",
                columns: table => new
                {
                    id = table.Column<int>(type: "integer", nullable: false)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.SerialColumn),
                    identifier_id = table.Column<Guid>(type: "uuid", nullable: false),
                    vehicle_id = table.Column<int>(type: "integer", nullable: false),
                    person_id = table.Column<int>(type: "integer", nullable: false),
                    account_id = table.Column<int>(type: "integer", nullable: false),
                    date = table.Column<DateTime>(type: "timestamp with time zone", nullable: false),
                    access_type = table.Column<int>(type: "integer", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("access_pkey", x => x.id);
                    // Each referenced row deletes its accesses, and those deletes reach
                    // last_entry_access through access_id.
                    table.ForeignKey("access_account_id_fkey", x => x.account_id, "account", "id", onDelete: ReferentialAction.Cascade);
                    table.ForeignKey("access_person_id_fkey", x => x.person_id, "person", "id", onDelete: ReferentialAction.Cascade);
                    table.ForeignKey("access_vehicle_id_fkey", x => x.vehicle_id, "vehicle", "id", onDelete: ReferentialAction.Cascade);
                });

            // scheduling is created after driver, parking_lot and vehicle, which its three foreign
            // keys reference. begin_date and end_date are both required.
            migrationBuilder.CreateTable(
                name: "parking_lot_scheduling",
                columns: table => new
                {
                    id = table.Column<int>(type: "integer", nullable: false)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.SerialColumn),
                    identifier_id = table.Column<Guid>(type: "uuid", nullable: false),
                    begin_date = table.Column<DateTime>(type: "timestamp with time zone", nullable: false),
                    end_date = table.Column<DateTime>(type: "timestamp with time zone", nullable: false),
                    driver_id = table.Column<int>(type: "integer", nullable: false),
                    parking_lot_id = table.Column<int>(type: "integer", nullable: false),
                    vehicle_id = table.Column<int>(type: "integer", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("parking_lot_scheduling_pkey", x => x.id);
                    // A scheduling disappears when its driver, its lot or its vehicle is deleted,
                    // whichever happens first.
                    table.ForeignKey("parking_lot_scheduling_driver_id_fkey", x => x.driver_id, "driver", "id", onDelete: ReferentialAction.Cascade);
                    table.ForeignKey("parking_lot_scheduling_parking_lot_id_fkey", x => x.parking_lot_id, "parking_lot", "id", onDelete: ReferentialAction.Cascade);
                    table.ForeignKey("parking_lot_scheduling_vehicle_id_fkey", x => x.vehicle_id, "vehicle", "id", onDelete: ReferentialAction.Cascade);
                });

            // last_entry_access is created last because it references access, account, driver and
            // parking_lot. LastAccess keeps its mixed-case name here.
            migrationBuilder.CreateTable(
                name: "last_entry_access",
                columns: table => new
                {
                    id = table.Column<int>(type: "integer", nullable: false)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.SerialColumn),
                    LastAccess = table.Column<DateTime>(type: "timestamp with time zone", nullable: false),
                    identifier_id = table.Column<Guid>(type: "uuid", nullable: false),
                    account_id = table.Column<int>(type: "integer", nullable: false),
                    driver_id = table.Column<int>(type: "integer", nullable: false),
                    access_id = table.Column<int>(type: "integer", nullable: false),
                    parking_lot_id = table.Column<int>(type: "integer", nullable: false),
                    limit_time = table.Column<int>(type: "integer", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("last_entry_access_pkey", x => x.id);
                    // Deleting the access a last entry points at deletes that last entry too; the
                    // three keys below behave the same way.
                    table.ForeignKey("last_entry_access_accessId_id_fkey", x => x.access_id, "access", "id", onDelete: ReferentialAction.Cascade);
                    table.ForeignKey("last_entry_access_id_fkey", x => x.account_id, "account", "id", onDelete: ReferentialAction.Cascade);
                    table.ForeignKey("last_entry_access_driver_id_fkey", x => x.driver_id, "driver", "id", onDelete: ReferentialAction.Cascade);
                    table.ForeignKey("last_entry_access_parking_lot_id_fkey", x => x.parking_lot_id, "parking_lot", "id", onDelete: ReferentialAction.Cascade);
                });

            // Plain indexes on the foreign key columns let joins and cascading deletes find child
            // rows without scanning each table.
            migrationBuilder.CreateIndex(name: "IX_access_account_id", table: "access", column: "account_id");
            migrationBuilder.CreateIndex(name: "IX_access_person_id", table: "access", column: "person_id");
            migrationBuilder.CreateIndex(name: "IX_access_vehicle_id", table: "access", column: "vehicle_id");
            migrationBuilder.CreateIndex(name: "IX_driver_person_id", table: "driver", column: "person_id");
            migrationBuilder.CreateIndex(name: "IX_driver_vehicle_id", table: "driver", column: "vehicle_id");
            // Unique: an access can back at most one last entry row.
            migrationBuilder.CreateIndex(name: "IX_last_entry_access_access_id", table: "last_entry_access", column: "access_id", unique: true);
            migrationBuilder.CreateIndex(name: "IX_last_entry_access_account_id", table: "last_entry_access", column: "account_id");
            // Unique: a driver has at most one last entry row. Inserting a second one for the same
            // driver fails unless the first is removed or changed first.
            migrationBuilder.CreateIndex(name: "IX_last_entry_access_driver_id", table: "last_entry_access", column: "driver_id", unique: true);
            migrationBuilder.CreateIndex(name: "IX_last_entry_access_parking_lot_id", table: "last_entry_access", column: "parking_lot_id");
            migrationBuilder.CreateIndex(name: "IX_parking_lot_scheduling_driver_id", table: "parking_lot_scheduling", column: "driver_id");
            migrationBuilder.CreateIndex(name: "IX_parking_lot_scheduling_parking_lot_id", table: "parking_lot_scheduling", column: "parking_lot_id");
            migrationBuilder.CreateIndex(name: "IX_parking_lot_scheduling_vehicle_id", table: "parking_lot_scheduling", column: "vehicle_id");
            migrationBuilder.CreateIndex(name: "IX_person_account_id", table: "person", column: "account_id");
        }
    }
}
