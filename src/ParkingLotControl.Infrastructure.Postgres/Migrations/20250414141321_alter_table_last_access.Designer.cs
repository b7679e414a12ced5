using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;
using ParkingLotControl.Infrastructure.Postgres;

#nullable disable

namespace ParkingLotControl.Infrastructure.Postgres.Migrations
{
    [DbContext(typeof(DatabaseContext))]
    [Migration("20250414141321_alter_table_last_access")]
    partial class alter_table_last_access
    {
        /// <inheritdoc />
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            modelBuilder
                .HasAnnotation("ProductVersion", "8.0.14")
                .HasAnnotation("Relational:MaxIdentifierLength", 63);

            NpgsqlModelBuilderExtensions.UseIdentityByDefaultColumns(modelBuilder);

            modelBuilder.Entity("ParkingLotControl.Infrastructure.Postgres.AccessDto", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("integer")
                        .HasColumnName("id");

                    NpgsqlPropertyBuilderExtensions.UseSerialColumn(b.Property<int>("Id"));

                    b.Property<DateTime>("AccessDate")
                        .HasColumnType("timestamp with time zone")
                        .HasColumnName("date")
                        .HasComment("Data ao qual ocorreu o acesso do veículo ao estacionamento");

                    b.Property<int>("AccessType")
                        .HasColumnType("integer")
                        .HasColumnName("access_type")
                        .HasComment("Tipo de acesso realizado. 0 - desconhecido, 1 - entrada, 2 - saída, 3 - entrada manual, 4 - saída manual");

                    b.Property<int>("AccountId")
                        .HasColumnType("integer")
                        .HasColumnName("account_id");

                    b.Property<Guid>("IdentifierId")
                        .HasColumnType("uuid")
                        .HasColumnName("identifier_id");

                    b.Property<int>("PersonId")
                        .HasColumnType("integer")
                        .HasColumnName("person_id");

                    b.Property<int>("VehicleId")
                        .HasColumnType("integer")
                        .HasColumnName("vehicle_id");

                    b.HasKey("Id")
                        .HasName("access_pkey");

                    b.HasIndex("AccountId");

                    b.HasIndex("PersonId");

                    b.HasIndex("VehicleId");

                    b.ToTable("access", (string)null);
                });

            modelBuilder.Entity("ParkingLotControl.Infrastructure.Postgres.AccountDto", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("integer")
                        .HasColumnName("id");

                    NpgsqlPropertyBuilderExtensions.UseSerialColumn(b.Property<int>("Id"));

                    b.Property<bool>("Active")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("boolean")
                        .HasDefaultValue(true)
                        .HasColumnName("active");

                    b.Property<Guid>("IdentifierId")
                        .HasColumnType("uuid")
                        .HasColumnName("identifier_id");

                    b.HasKey("Id");

                    b.ToTable("account", (string)null);
                });

            modelBuilder.Entity("ParkingLotControl.Infrastructure.Postgres.DriverDto", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("integer")
                        .HasColumnName("id");

                    NpgsqlPropertyBuilderExtensions.UseSerialColumn(b.Property<int>("Id"));

                    b.Property<Guid>("IdentifierId")
                        .HasColumnType("uuid")
                        .HasColumnName("identifier_id");

                    b.Property<int>("PersonId")
                        .HasColumnType("integer")
                        .HasColumnName("person_id");

                    b.Property<int>("VehicleId")
                        .HasColumnType("integer")
                        .HasColumnName("vehicle_id");

                    b.HasKey("Id")
                        .HasName("driver_pkey");

                    b.HasIndex("PersonId");

                    b.HasIndex("VehicleId");

                    b.ToTable("driver", (string)null);
                });

            modelBuilder.Entity("ParkingLotControl.Infrastructure.Postgres.LastEntryAccessDto", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("integer")
                        .HasColumnName("id");

                    NpgsqlPropertyBuilderExtensions.UseSerialColumn(b.Property<int>("Id"));

                    b.Property<int>("AccessId")
                        .HasColumnType("integer")
                        .HasColumnName("access_id");

                    b.Property<int>("AccountId")
                        .HasColumnType("integer")
                        .HasColumnName("account_id");

                    b.Property<int>("DriverId")
                        .HasColumnType("integer")
                        .HasColumnName("driver_id");

                    b.Property<Guid>("IdentifierId")
                        .HasColumnType("uuid")
                        .HasColumnName("identifier_id");

                    b.Property<DateTime>("LastAccess")
                        .HasColumnType("timestamp with time zone")
                        .HasColumnName("last_access");

                    b.Property<int>("ParkingLotId")
                        .HasColumnType("integer")
                        .HasColumnName("parking_lot_id");

                    b.HasKey("Id")
                        .HasName("last_entry_access_pkey");

                    b.HasIndex("AccessId")
                        .IsUnique();

                    b.HasIndex("AccountId");

                    b.HasIndex("DriverId")
                        .IsUnique();

                    b.HasIndex("ParkingLotId");

                    b.ToTable("last_entry_access", (string)null);
                });

            modelBuilder.Entity("ParkingLotControl.Infrastructure.Postgres.ParkingLotDto", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("integer")
                        .HasColumnName("id");

                    NpgsqlPropertyBuilderExtensions.UseSerialColumn(b.Property<int>("Id"));

                    b.Property<int>("AccountId")
                        .HasColumnType("integer")
                        .HasColumnName("account_id");

                    b.Property<Guid>("IdentifierId")
                        .HasColumnType("uuid")
                        .HasColumnName("identifier_id");

                    b.Property<int>("LimitTime")
                        .HasColumnType("integer")
                        .HasColumnName("limit_time")
                        .HasComment("Tempo limite que os veículos podem ficar no estacionamento");

                    b.Property<short>("ParkingLotType")
                        .HasColumnType("smallint")
                        .HasColumnName("parking_lot_type")
                        .HasComment("Representa o tipo de vagas do estacionamento. 1 vaga de morador, 2 vaga de visitante, 3 vaga rotativa.");

                    b.Property<int>("ParkingLotUsed")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("integer")
                        .HasDefaultValue(0)
                        .HasColumnName("parking_lot_used")
                        .HasComment("Representa a quantidade de vagas do estacionamento sendo utilizadas");

                    b.Property<int>("TotalParkingLot")
                        .HasColumnType("integer")
                        .HasColumnName("total_parking_lot")
                        .HasComment("Representa a quantidade de vagas do estacionamento");

                    b.HasKey("Id")
                        .HasName("parking_lot_pkey");

                    b.HasAlternateKey("AccountId", "ParkingLotType")
                        .HasName("parking_lot_account_id_parking_lot_type_ukey");

                    b.ToTable("parking_lot", (string)null);
                });

            modelBuilder.Entity("ParkingLotControl.Infrastructure.Postgres.ParkingLotSchedulingDto", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("integer")
                        .HasColumnName("id");

                    NpgsqlPropertyBuilderExtensions.UseSerialColumn(b.Property<int>("Id"));

                    b.Property<DateTime>("BeginDate")
                        .HasColumnType("timestamp with time zone")
                        .HasColumnName("begin_date")
                        .HasComment("Data de inicio do agendamento");

                    b.Property<int>("DriverId")
                        .HasColumnType("integer")
                        .HasColumnName("driver_id");

                    b.Property<DateTime>("EndDate")
                        .HasColumnType("timestamp with time zone")
                        .HasColumnName("end_date")
                        .HasComment("Data final do agendamento");

                    b.Property<Guid>("IdentifierId")
                        .HasColumnType("uuid")
                        .HasColumnName("identifier_id");

                    b.Property<int>("ParkingLotId")
                        .HasColumnType("integer")
                        .HasColumnName("parking_lot_id");

                    b.Property<int>("VehicleId")
                        .HasColumnType("integer")
                        .HasColumnName("vehicle_id");

                    b.HasKey("Id")
                        .HasName("parking_lot_scheduling_pkey");

                    b.HasIndex("DriverId");

                    b.HasIndex("ParkingLotId");

                    b.HasIndex("VehicleId");

                    b.ToTable("parking_lot_scheduling", (string)null);
                });

            modelBuilder.Entity("ParkingLotControl.Infrastructure.Postgres.PersonDto", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("integer")
                        .HasColumnName("id");

                    NpgsqlPropertyBuilderExtensions.UseSerialColumn(b.Property<int>("Id"));

                    b.Property<int>("AccountId")
                        .HasColumnType("integer")
                        .HasColumnName("account_id");

                    b.Property<Guid>("IdentifierId")
                        .HasColumnType("uuid")
                        .HasColumnName("identifier_id");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(400)
                        .HasColumnType("character varying(400)")
                        .HasColumnName("name");

                    b.HasKey("Id")
                        .HasName("person_pkey");

                    b.HasIndex("AccountId");

                    b.ToTable("person", (string)null);
                });

            modelBuilder.Entity("ParkingLotControl.Infrastructure.Postgres.VehicleDto", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("integer")
                        .HasColumnName("id");

                    NpgsqlPropertyBuilderExtensions.UseSerialColumn(b.Property<int>("Id"));

                    b.Property<int>("AccountId")
                        .HasColumnType("integer")
                        .HasColumnName("account_id");

                    b.Property<Guid>("IdentifierId")
                        .HasColumnType("uuid")
                        .HasColumnName("identifier_id");

                    b.Property<string>("Plate")
                        .IsRequired()
                        .HasMaxLength(15)
                        .HasColumnType("character varying(15)")
                        .HasColumnName("plate")
                        .HasComment("placa do veículo");

                    b.HasKey("Id")
                        .HasName("vehicle_pkey");

                    b.HasAlternateKey("AccountId", "Plate")
                        .HasName("vehicle_account_id_plate_ukey");

                    b.ToTable("vehicle", (string)null);
                });

            modelBuilder.Entity("ParkingLotControl.Infrastructure.Postgres.AccessDto", b =>
                {
                    b.HasOne("ParkingLotControl.Infrastructure.Postgres.AccountDto", "Account")
                        .WithMany("Access")
                        .HasForeignKey("AccountId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired()
                        .HasConstraintName("access_account_id_fkey");

                    b.HasOne("ParkingLotControl.Infrastructure.Postgres.PersonDto", "Person")
                        .WithMany("Access")
                        .HasForeignKey("PersonId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired()
                        .HasConstraintName("access_person_id_fkey");

                    b.HasOne("ParkingLotControl.Infrastructure.Postgres.VehicleDto", "Vehicle")
                        .WithMany("Access")
                        .HasForeignKey("VehicleId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired()
                        .HasConstraintName("access_vehicle_id_fkey");

                    b.Navigation("Account");

                    b.Navigation("Person");

                    b.Navigation("Vehicle");
                });

            modelBuilder.Entity("ParkingLotControl.Infrastructure.Postgres.DriverDto", b =>
                {
                    b.HasOne("ParkingLotControl.Infrastructure.Postgres.PersonDto", null)
                        .WithMany()
                        .HasForeignKey("PersonId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired()
                        .HasConstraintName("driver_person_id_fkey");

                    b.HasOne("ParkingLotControl.Infrastructure.Postgres.VehicleDto", null)
                        .WithMany()
                        .HasForeignKey("VehicleId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired()
                        .HasConstraintName("driver_vehicle_id_fkey");
                });

            modelBuilder.Entity("ParkingLotControl.Infrastructure.Postgres.LastEntryAccessDto", b =>
                {
                    b.HasOne("ParkingLotControl.Infrastructure.Postgres.AccessDto", "Access")
                        .WithOne("LastEntryAccess")
                        .HasForeignKey("ParkingLotControl.Infrastructure.Postgres.LastEntryAccessDto", "AccessId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired()
                        .HasConstraintName("last_entry_access_accessId_id_fkey");

                    b.HasOne("ParkingLotControl.Infrastructure.Postgres.AccountDto", "Account")
                        .WithMany("LastEntryAccess")
                        .HasForeignKey("AccountId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired()
                        .HasConstraintName("last_entry_access_id_fkey");

                    b.HasOne("ParkingLotControl.Infrastructure.Postgres.DriverDto", "Driver")
                        .WithOne("LastEntryAccess")
                        .HasForeignKey("ParkingLotControl.Infrastructure.Postgres.LastEntryAccessDto", "DriverId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired()
                        .HasConstraintName("last_entry_access_driver_id_fkey");

                    b.HasOne("ParkingLotControl.Infrastructure.Postgres.ParkingLotDto", "ParkingLot")
                        .WithMany("LastEntryAccesses")
                        .HasForeignKey("ParkingLotId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired()
                        .HasConstraintName("last_entry_access_parking_lot_id_fkey");

                    b.Navigation("Access");

                    b.Navigation("Account");

                    b.Navigation("Driver");

                    b.Navigation("ParkingLot");
                });

            modelBuilder.Entity("ParkingLotControl.Infrastructure.Postgres.ParkingLotDto", b =>
                {
                    b.HasOne("ParkingLotControl.Infrastructure.Postgres.AccountDto", "Account")
                        .WithMany("ParkingLot")
                        .HasForeignKey("AccountId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired()
                        .HasConstraintName("parking_lot_account_id_fkey");

                    b.Navigation("Account");
                });

            modelBuilder.Entity("ParkingLotControl.Infrastructure.Postgres.ParkingLotSchedulingDto", b =>
                {
                    b.HasOne("ParkingLotControl.Infrastructure.Postgres.DriverDto", "Driver")
                        .WithMany("ParkingLotSchedulings")
                        .HasForeignKey("DriverId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired()
                        .HasConstraintName("parking_lot_scheduling_driver_id_fkey");

                    b.HasOne("ParkingLotControl.Infrastructure.Postgres.ParkingLotDto", "ParkingLot")
                        .WithMany("ParkingLotSchedulings")
                        .HasForeignKey("ParkingLotId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired()
                        .HasConstraintName("parking_lot_scheduling_parking_lot_id_fkey");

                    b.HasOne("ParkingLotControl.Infrastructure.Postgres.VehicleDto", "Vehicle")
                        .WithMany("ParkingLotSchedulings")
                        .HasForeignKey("VehicleId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired()
                        .HasConstraintName("parking_lot_scheduling_vehicle_id_fkey");

                    b.Navigation("Driver");

                    b.Navigation("ParkingLot");

                    b.Navigation("Vehicle");
                });

            modelBuilder.Entity("ParkingLotControl.Infrastructure.Postgres.PersonDto", b =>
                {
                    b.HasOne("ParkingLotControl.Infrastructure.Postgres.AccountDto", "Account")
                        .WithMany("People")
                        .HasForeignKey("AccountId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired()
                        .HasConstraintName("person_account_id_fkey");

                    b.Navigation("Account");
                });

            modelBuilder.Entity("ParkingLotControl.Infrastructure.Postgres.VehicleDto", b =>
                {
                    b.HasOne("ParkingLotControl.Infrastructure.Postgres.AccountDto", "Account")
                        .WithMany("Vehicles")
                        .HasForeignKey("AccountId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired()
                        .HasConstraintName("vehicle_account_id_fkey");

                    b.Navigation("Account");
                });

            modelBuilder.Entity("ParkingLotControl.Infrastructure.Postgres.AccessDto", b =>
                {
                    b.Navigation("LastEntryAccess");
                });

            modelBuilder.Entity("ParkingLotControl.Infrastructure.Postgres.AccountDto", b =>
                {
                    b.Navigation("Access");

                    b.Navigation("LastEntryAccess");

                    b.Navigation("ParkingLot");

                    b.Navigation("People");

                    b.Navigation("Vehicles");
                });

            modelBuilder.Entity("ParkingLotControl.Infrastructure.Postgres.DriverDto", b =>
                {
                    b.Navigation("LastEntryAccess");

                    b.Navigation("ParkingLotSchedulings");
                });

            modelBuilder.Entity("ParkingLotControl.Infrastructure.Postgres.ParkingLotDto", b =>
                {
                    b.Navigation("LastEntryAccesses");

                    b.Navigation("ParkingLotSchedulings");
                });

            modelBuilder.Entity("ParkingLotControl.Infrastructure.Postgres.PersonDto", b =>
                {
                    b.Navigation("Access");
                });

            modelBuilder.Entity("ParkingLotControl.Infrastructure.Postgres.VehicleDto", b =>
                {
                    b.Navigation("Access");

                    b.Navigation("ParkingLotSchedulings");
                });
#pragma warning restore 612, 618
        }
    }
}
