/*
 * Maps the access record entity onto the access_transaction table, where each row logs one vehicle
 * movement for an account. Every column is NOT NULL, and the id comes from a PostgreSQL serial
 * sequence. The date and access type columns carry descriptions that are stored as database column
 * comments. Person, account and vehicle each own many access rows through named foreign keys.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace ParkingLotControl.Infrastructure.Postgres;

internal class AccessGroupingModels : IEntityTypeConfiguration<AccessDto>
{
    public void Configure(EntityTypeBuilder<AccessDto> builder)
    {
        builder.ToTable("access_transaction")
        .Property(e => e.Id)
            .HasColumnName("id").UseSerialColumn().IsRequired();

        builder.Property(e => e.IdentifierId)
            .HasColumnName("identifier_id").IsRequired();

        builder.Property(e => e.VehicleId)
            .HasColumnName("vehicle_id").IsRequired();

        builder.Property(e => e.PersonId)
            .HasColumnName("person_id").IsRequired();

        builder.Property(e => e.AccountId)
            .HasColumnName("account_id").IsRequired();

        builder.Property(e => e.AccessDate)
            .HasColumnName("date").IsRequired().HasComment("Data ao qual ocorreu o acesso do veículo ao estacionamento");

        builder.Property(e => e.AccessType)
            .HasColumnName("access_type").IsRequired().HasComment("Tipo de acesso realizado. 0 - desconhecido, 1 - entrada, 2 - saída, 3 - entrada manual, 4 - saída manual");

        builder
           .HasKey(e => e.Id)
           .HasName("access_pkey");

        // Cascade delete: removing a person, account or vehicle row makes the database delete
        // every access row that points at it, so access history never outlives its owner.
        builder.HasOne(e => e.Person)
            .WithMany(p => p.Access)
            .HasForeignKey(e => e.PersonId)
            .OnDelete(DeleteBehavior.Cascade)
            .HasConstraintName("access_person_id_fkey");

        builder.HasOne(e => e.Account)
            .WithMany(p => p.Access)
            .HasForeignKey(e => e.AccountId)
            .OnDelete(DeleteBehavior.Cascade)
            .HasConstraintName("access_account_id_fkey");

        builder.HasOne(e => e.Vehicle)
            .WithMany(p => p.Access)
            .HasForeignKey(e => e.VehicleId)
            .OnDelete(DeleteBehavior.Cascade)
            .HasConstraintName("access_vehicle_id_fkey");

    }
}
