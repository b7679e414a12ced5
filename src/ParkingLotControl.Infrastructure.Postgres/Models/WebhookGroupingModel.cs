/*
 * Maps WebhookDto onto the webhook table. It gives snake_case names to id, identifier_id, url,
 * header_value and query_attribute, and requires url.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace ParkingLotControl.Infrastructure.Postgres;

internal class WebhookGroupingModel : IEntityTypeConfiguration<WebhookDto>
{
    public void Configure(EntityTypeBuilder<WebhookDto> builder)
    {
        builder.ToTable("webhook")
        .Property(e => e.Id)
            .HasColumnName("id").UseSerialColumn().IsRequired();

        builder.Property(e => e.IdentifierId)
            .HasColumnName("identifier_id").IsRequired();

        builder.Property(e => e.Url)
            .HasColumnName("url").IsRequired();

        // Only HeaderValue and QueryAttribute are renamed. Token and HeaderField keep their
        // property names as column names, which is what the migration creates.
        builder.Property(e => e.HeaderValue)
            .HasColumnName("header_value");

        builder.Property(e => e.QueryAttribute)
            .HasColumnName("query_attribute");

        builder
           .HasKey(e => e.Id)
           .HasName("webhook_pkey");
    }
}
