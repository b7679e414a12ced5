/*
 * Maps PersonDto onto the person table, with the column names, the 400-character name limit and
 * the constraint names of the migration. It also declares the person side of the driver relation.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace ParkingLotControl.Infrastructure.Postgres;

internal class PersonGroupingModel : IEntityTypeConfiguration<PersonDto>
{
    public void Configure(EntityTypeBuilder<PersonDto> builder)
    {
        builder.ToTable("person")
        .Property(e => e.Id)
            .HasColumnName("id").UseSerialColumn().IsRequired();

        builder.Property(e => e.IdentifierId)
            .HasColumnName("identifier_id").IsRequired();

        builder.Property(e => e.AccountId)
            .HasColumnName("account_id").IsRequired();

        builder.Property(e => e.Name)
            .HasColumnName("name").HasMaxLength(400).IsRequired();

        builder
           .HasKey(e => e.Id)
           .HasName("person_pkey");

        builder.HasOne(e => e.Account)
            .WithMany(p => p.People)
            .HasForeignKey(e => e.AccountId)
            .OnDelete(DeleteBehavior.Cascade)
            .HasConstraintName("person_account_id_fkey");

        // DriverDto has no Person navigation and PersonDto no driver collection, so the relation
        // is declared without navigations. PersonId is the key, and deleting a person deletes its
        // drivers.
        builder.HasMany<DriverDto>()
            .WithOne()
            .HasForeignKey(e => e.PersonId)
            .OnDelete(DeleteBehavior.Cascade)
            .HasConstraintName("driver_person_id_fkey");
    }
}
