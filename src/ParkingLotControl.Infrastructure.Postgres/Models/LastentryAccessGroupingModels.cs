/*
 * Maps the last-entry record onto the last_entry_access table, which links an account, driver,
 * access row and parking lot with a last_access value and an optional limit_time. Driver and
 * access relate one-to-one, so EF Core puts a unique index on each of driver_id and access_id,
 * allowing at most one row per driver and one per access. Parking lot and account relate
 * one-to-many.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace ParkingLotControl.Infrastructure.Postgres;

public class LastentryAccessGroupingModels : IEntityTypeConfiguration<LastEntryAccessDto>
{
    public void Configure(EntityTypeBuilder<LastEntryAccessDto> builder)
    {
        builder.ToTable("last_entry_access")
        .Property(e => e.Id)
            .HasColumnName("id").UseSerialColumn().IsRequired();

        builder.Property(e => e.LastAccess)
            .HasColumnName("last_access").IsRequired();

        builder.Property(e => e.IdentifierId)
        .HasColumnName("identifier_id").IsRequired();

        builder.Property(e => e.AccountId)
        .HasColumnName("account_id").IsRequired();

        builder.Property(e => e.DriverId)
            .HasColumnName("driver_id").IsRequired();

        builder.Property(e => e.AccessId)
            .HasColumnName("access_id").IsRequired();

        builder.Property(e => e.ParkingLotId)
            .HasColumnName("parking_lot_id").IsRequired();

        // limit_time is the only column not marked required, so it is nullable whenever its CLR
        // type allows null.
        builder.Property(e => e.LimitTime)
            .HasColumnName("limit_time");

        builder
           .HasKey(e => e.Id)
           .HasName("last_entry_access_pkey");

        builder.HasOne(e => e.Driver)
            .WithOne(p => p.LastEntryAccess)
            .HasForeignKey<LastEntryAccessDto>(e => e.DriverId)
            .HasConstraintName("last_entry_access_driver_id_fkey");

        builder.HasOne(e => e.Access)
            .WithOne(p => p.LastEntryAccess)
            .HasForeignKey<LastEntryAccessDto>(e => e.AccessId)
            .HasConstraintName("last_entry_access_accessId_id_fkey");

        builder.HasOne(e => e.ParkingLot)
            .WithMany(p => p.LastEntryAccesses)
            .HasForeignKey(e => e.ParkingLotId)
            .HasConstraintName("last_entry_access_parking_lot_id_fkey");

        // Only the account link sets cascade delete explicitly: deleting an account removes its
        // last-entry rows in the database.
        builder.HasOne(e => e.Account)
            .WithMany(p => p.LastEntryAccess)
            .HasForeignKey(e => e.AccountId)
            .OnDelete(DeleteBehavior.Cascade)
            .HasConstraintName("last_entry_access_id_fkey")
            .IsRequired();
    }
}
