/*
 * EF entity for a webhook's delivery settings. Only Url is required, and no foreign key ties it to
 * an account.
 */
namespace ParkingLotControl.Infrastructure.Postgres;

public class WebhookDto : BaseDto
{
    public string Url { get; set; } = string.Empty;
    public string? Token { get; set; }
    public string? QueryAttribute { get; set; }
    public string? HeaderValue { get; set; }
    public string? HeaderField { get; set; }
}
