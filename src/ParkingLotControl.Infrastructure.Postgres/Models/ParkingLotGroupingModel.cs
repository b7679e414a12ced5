/*
 * Maps the parking lot entity onto the parking_lot table. Each row states how many spaces of one
 * type an account has and how many are in use, with an optional time limit. Types are stored as
 * smallint, and their meanings live in column comments.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace ParkingLotControl.Infrastructure.Postgres;

internal class ParkingLotGroupingModel : IEntityTypeConfiguration<ParkingLotDto>
{
    public void Configure(EntityTypeBuilder<ParkingLotDto> builder)
    {
        builder.ToTable("parking_lot")
        .Property(e => e.Id)
            .HasColumnName("id").UseSerialColumn().IsRequired();

        builder.Property(e => e.IdentifierId)
            .HasColumnName("identifier_id").IsRequired();

        builder.Property(e => e.AccountId)
            .HasColumnName("account_id").IsRequired();

        builder.Property(e => e.TotalParkingLot)
            .HasColumnName("total_parking_lot").HasComment("Representa a quantidade de vagas do estacionamento").IsRequired();

        // When an insert leaves parking_lot_used at its CLR default, EF Core omits the column and
        // the database default of 0 applies.
        builder.Property(e => e.ParkingLotUsed)
            .HasColumnName("parking_lot_used").HasDefaultValue(0).HasComment("Representa a quantidade de vagas do estacionamento sendo utilizadas").IsRequired();

        builder.Property(e => e.ParkingLotType)
           .HasColumnName("parking_lot_type")
           .HasColumnType("smallint").HasComment("Representa o tipo de vagas do estacionamento. 1 vaga de morador, 2 vaga de visitante, 3 vaga rotativa.").IsRequired();

        builder.Property(e => e.LimitTime)
           .HasColumnName("limit_time").HasComment("Tempo limite que os veículos podem ficar no estacionamento");

        builder
           .HasKey(e => e.Id)
           .HasName("parking_lot_pkey");

        // Unique on (account_id, parking_lot_type): an account holds at most one row per type, so
        // adding a second type-2 lot for account 7 fails with a unique violation.
        builder
           .HasIndex(e => new { e.AccountId, e.ParkingLotType }).IsUnique()
           .HasDatabaseName("parking_lot_account_id_parking_lot_type_ukey");

        builder.HasOne(e => e.Account)
           .WithMany(p => p.ParkingLot)
           .HasForeignKey(e => e.AccountId)
           .OnDelete(DeleteBehavior.Cascade)
           .HasConstraintName("parking_lot_account_id_fkey")
           .IsRequired();
    }
}
