/*
 * Maps ParkingLotSchedulingDto onto the parking_lot_scheduling table. Its column, key and foreign
 * key names are the ones the migration creates. Each HasOne/WithMany pair fills both the reference
 * on the scheduling and the ParkingLotSchedulings collection on the driver, parking lot or
 * vehicle. As an IEntityTypeConfiguration it takes effect through Configure when the model is
 * built.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace ParkingLotControl.Infrastructure.Postgres;

internal class ParkingLotSchedulingGroupingModel : IEntityTypeConfiguration<ParkingLotSchedulingDto>
{
    public void Configure(EntityTypeBuilder<ParkingLotSchedulingDto> builder)
    {
        // ToTable returns the builder, so Id is configured in the same chain. UseSerialColumn
        // matches the serial id the migration creates.
        builder.ToTable("parking_lot_scheduling")
        .Property(e => e.Id)
            .HasColumnName("id").UseSerialColumn().IsRequired();

        builder.Property(e => e.IdentifierId)
            .HasColumnName("identifier_id").IsRequired();

        // HasComment stores a comment on the database column itself.
        builder.Property(e => e.BeginDate)
            .HasColumnName("begin_date").HasComment("Data de inicio do agendamento").IsRequired();

        builder.Property(e => e.EndDate)
            .HasColumnName("end_date").HasComment("Data final do agendamento").IsRequired();

        builder.Property(e => e.DriverId)
            .HasColumnName("driver_id").IsRequired();

        builder.Property(e => e.ParkingLotId)
            .HasColumnName("parking_lot_id").IsRequired();

        builder.Property(e => e.VehicleId)
            .HasColumnName("vehicle_id").IsRequired();

        builder
           .HasKey(e => e.Id)
           .HasName("parking_lot_scheduling_pkey");

        // Deleting a driver deletes its schedulings. The parking lot and vehicle relations below
        // cascade the same way.
        builder.HasOne(e => e.Driver)
            .WithMany(p => p.ParkingLotSchedulings)
            .HasForeignKey(e => e.DriverId)
            .OnDelete(DeleteBehavior.Cascade)
            .HasConstraintName("parking_lot_scheduling_driver_id_fkey");

        builder.HasOne(e => e.ParkingLot)
            .WithMany(p => p.ParkingLotSchedulings)
            .HasForeignKey(e => e.ParkingLotId)
            .OnDelete(DeleteBehavior.Cascade)
            .HasConstraintName("parking_lot_scheduling_parking_lot_id_fkey");

        builder.HasOne(e => e.Vehicle)
            .WithMany(p => p.ParkingLotSchedulings)
            .HasForeignKey(e => e.VehicleId)
            .OnDelete(DeleteBehavior.Cascade)
            .HasConstraintName("parking_lot_scheduling_vehicle_id_fkey");
    }
}
