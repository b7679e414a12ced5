/*
 * Maps the driver entity onto the driver table: a serial id under driver_pkey, plus NOT NULL
 * identifier, vehicle and person columns.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace ParkingLotControl.Infrastructure.Postgres;

internal class DriverGroupingModel : IEntityTypeConfiguration<DriverDto>
{
    public void Configure(EntityTypeBuilder<DriverDto> builder)
    {
        builder.ToTable("driver")
        .Property(e => e.Id)
            .HasColumnName("id").UseSerialColumn().IsRequired();

        builder.Property(e => e.IdentifierId)
            .HasColumnName("identifier_id").IsRequired();

        builder.Property(e => e.VehicleId)
            .HasColumnName("vehicle_id").IsRequired();

        builder.Property(e => e.PersonId)
            .HasColumnName("person_id").IsRequired();

        // No foreign keys are declared here; the one-to-one link to last_entry_access is
        // configured from that entity's side.
        builder
           .HasKey(e => e.Id)
           .HasName("driver_pkey");

    }
}
