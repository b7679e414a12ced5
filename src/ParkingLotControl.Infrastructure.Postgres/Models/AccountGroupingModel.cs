/*
 * Maps the account entity onto the account table with a serial id, a NOT NULL identifier_id, and
 * an active flag that the database sets to true when an insert leaves it out.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace ParkingLotControl.Infrastructure.Postgres;

internal class AccountGroupingModel : IEntityTypeConfiguration<AccountDto>
{
    public void Configure(EntityTypeBuilder<AccountDto> builder)
    {
        builder.ToTable("account")
        .Property(e => e.Id)
            .UseSerialColumn().HasColumnName("id").IsRequired();

        builder.Property(e => e.Active)
            .HasColumnName("active").HasDefaultValue(true).IsRequired();

        builder.Property(e => e.IdentifierId)
            .HasColumnName("identifier_id").IsRequired();

        builder
           .HasKey(e => e.Id);

    }
}
