/*
 * Maps VehicleDto onto the vehicle table with the migration's names. It enforces a 15-character
 * plate and declares the vehicle side of the driver relation.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace ParkingLotControl.Infrastructure.Postgres;

internal class VehicleGroupingModel : IEntityTypeConfiguration<VehicleDto>
{
    public void Configure(EntityTypeBuilder<VehicleDto> builder)
    {
        builder.ToTable("vehicle")
        .Property(e => e.Id)
            .HasColumnName("id").UseSerialColumn().IsRequired();

        builder.Property(e => e.IdentifierId)
            .HasColumnName("identifier_id").IsRequired();

        builder.Property(e => e.AccountId)
            .HasColumnName("account_id").IsRequired();

        builder.Property(e => e.Plate)
            .HasColumnName("plate").HasMaxLength(15).HasComment("placa do veículo").IsRequired();

        builder
           .HasKey(e => e.Id)
           .HasName("vehicle_pkey");

        // Unique index on account and plate: saving a second vehicle with the same plate in one
        // account fails in the database.
        builder
           .HasIndex(e => new { e.AccountId, e.Plate }).IsUnique()
           .HasDatabaseName("vehicle_account_id_plate_ukey");

        builder.HasOne(e => e.Account)
            .WithMany(p => p.Vehicles)
            .HasForeignKey(e => e.AccountId)
            .OnDelete(DeleteBehavior.Cascade)
            .HasConstraintName("vehicle_account_id_fkey");

        // As in PersonGroupingModel, the relation has no navigations. VehicleId is the key, and
        // deleting a vehicle deletes its drivers.
        builder.HasMany<DriverDto>()
            .WithOne()
            .HasForeignKey(e => e.VehicleId)
            .OnDelete(DeleteBehavior.Cascade)
            .HasConstraintName("driver_vehicle_id_fkey");
    }
}
